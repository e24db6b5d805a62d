using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree.Endpoint
{
    /// <summary>
    /// Definition of node participating in tree hierarchy, and holding metadata of <see cref="INumMetaData"/>. 
    /// </summary>
    public interface ITreeNodeNumMetadata : ITreeNodeFlexibleEndpoint
    {
        /// <summary>
        /// Instance of <see cref="INumMetaData"/>
        /// </summary>
        IDataMetaData NumMetaData { get; }
    }
}
