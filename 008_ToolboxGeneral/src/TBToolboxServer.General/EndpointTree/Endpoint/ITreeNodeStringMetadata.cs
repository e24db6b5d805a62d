using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree.Endpoint
{
    /// <summary>
    /// Definition of node participating in tree hierarchy, and holding metadata of <see cref="IStringMetaData"/>. 
    /// </summary>
    public interface ITreeNodeStringMetadata : ITreeNodeFlexibleEndpoint
    {
        /// <summary>
        /// Instance of <see cref="IStringMetaData"/>
        /// </summary>
        IStringMetaData StringMetaData { get; }
    }
}
