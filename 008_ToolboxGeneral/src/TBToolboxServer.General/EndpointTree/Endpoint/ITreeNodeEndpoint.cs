using System.Collections.Generic;

namespace Toolbox.General.EndpointTree.Endpoint
{
    /// <summary>
    /// Definition of tree node, regarding the endpoint.
    /// </summary>
    public interface ITreeNodeEndpoint : ITreeNode, IDesignation
    {
        /// <summary>
        /// Set of values defining endpoint relevance to its confirmation. 
        /// </summary>
        IReadOnlyList<string> FlexPathValues { get; }

        /// <summary>
        /// The names of the flexible path parts. <see cref="FlexPathValues"/>
        /// </summary>
        IReadOnlyList<string> FlexPathNames { get; }
    }
}
