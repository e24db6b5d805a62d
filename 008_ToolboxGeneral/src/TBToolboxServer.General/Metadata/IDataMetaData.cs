using System;
using Toolbox.General.Data;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Interface that represents numeric metadata, used in <see cref="EndpointTreeNodeDirectory.EdpData"/>
    /// </summary>
    public interface IDataMetaData : IData, IScalarData, IMetaData, IEquatable<IDataMetaData>
    {
        /// <summary>
        /// Checks whether a given numeric metadata can be covered by this presenting instance
        /// </summary>
        bool Cover(IDataMetaData other);
    }

}
