using System.Collections.Generic;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Interface that represents multiple string metadata, used in <see cref="EndpointTreeNodeDirectory.EdpData"/>
    /// </summary>
    public interface IMultiValueStringMetaData : IStringMetaData
    {
        /// <summary>
        /// Get all string values of the stored metadata
        /// </summary>
        IReadOnlyList<string> Values { get; }
    }
}
