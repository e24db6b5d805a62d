namespace Toolbox.General.EndpointTree.Endpoint
{
    /// <summary>
    /// Base interface designed to be implemented by flexible path nodes, which regard metadata.
    /// </summary>
    public interface ITreeNodeFlexibleEndpoint : ITreeNodeEndpoint
    {
        /// <summary>
        /// In case the calling node hold metadata, possible in the form of <see cref="INumMetaData"/> or <see cref="IStringMetaData"/>, it will be returned by this method, otherwise - null. 
        /// </summary>
        Metadata.IMetaData GetMetaData();
    }
}
