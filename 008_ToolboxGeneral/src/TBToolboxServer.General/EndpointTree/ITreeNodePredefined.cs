namespace Toolbox.General.EndpointTree
{
    /// <summary>
    /// Node of <see cref="EndpointTreeNodeDirectory"/> with a predefined (rigid) place in the tree.
    /// </summary>
    public interface ITreeNodePredefined : ITreeNode
    {
    }
}
