using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.EndpointTree.Endpoint
{
    /// <summary>
    /// Interface designed to be implemented by node of <see cref="EndpointTreeNodeDirectory"/> - end points.
    /// </summary>
    public interface ITreeNodePredefinedEndpoint : ITreeNodePredefined, ITreeNodeEndpoint
    {
        /// <summary>
        /// A flag designed to show if <see cref="EnumTreeNode"/> or <see cref="MixtureTreeNode"/> are having dynamic relation to parent node.
        /// </summary>
        bool DynamicTreeHierarchySet { get; set; }
    }
}
