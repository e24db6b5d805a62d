using System.Collections.Generic;

namespace Toolbox.General.Server
{
    /// <summary>
    /// Interface that represents result operation of searching chemical by user search query
    /// </summary>
    public interface ISearchChemResult : IEnumerable<IChem>
    {
        /// <summary>
        /// Gets conclusion of the search query.
        /// <see langword="true">When SmileQuiter successfully gets smile and converts it in canonic format</see>
        /// <see langword="false">When SmileQuiter fails to get smile and convert it in canonic format</see>
        /// </summary>
        bool Result { get; }

        /// <summary>
        /// Gets the message describing the outcome of the search query.
        /// </summary>
        string Message { get; }
    }
}
