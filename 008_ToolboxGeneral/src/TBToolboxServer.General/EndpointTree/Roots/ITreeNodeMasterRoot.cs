using System;

namespace Toolbox.General.EndpointTree.Roots
{
    /// <summary>
    /// The top node of a tree; paths are counted below it.
    /// </summary>
    public interface ITreeNodeMasterRoot : ITreeNode
    {
    }

    /// <summary>
    /// The master root of the data (endpoint) nodes.
    /// </summary>
    public interface ITreeNodeDataMasterRoot : ITreeNodeMasterRoot
    {
    }

    /// <summary>
    /// The master root of the nodes without data: substance identity, parameters and profiling.
    /// </summary>
    public interface ITreeNodeNonDataMasterRoot : ITreeNodeMasterRoot
    {
    }

    /// <summary>
    /// Node carrying <see cref="TreeNodeFlags"/>.
    /// </summary>
    public interface ITreeNodeWithFlags
    {
        /// <summary>
        /// The flags of the node.
        /// </summary>
        TreeNodeFlags Flags { get; }
    }

    /// <summary>
    /// Flags of a tree node.
    /// </summary>
    [Flags]
    public enum TreeNodeFlags
    {
        None = 0,
        CanCover = 1,
        CategoryMode = 2,
        DynamicHierarchy = 4,
        FilterExperimental = 8,
        FilterEstimated = 16,
        FilterExperimentalAndEstimated = 32,
        FilterAverage = 64,
        FilterMinimum = 128,
        FilterMaximum = 256
    }
}
