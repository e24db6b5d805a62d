using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    /// <summary>
    /// Describes a Profiling category presentable in UI from the Profiling categories of C2PKI.
    /// </summary>
    [Serializable]
    public sealed class TbProfilingCategoryNode
    {
        /// <summary>
        /// Creates a new object instance of TbProfilingCategoryNode.
        /// </summary>
        /// <param name="nodeCaption">Role and position of this category in the tree structure.</param>
        /// <param name="version">Categories version.</param>
        /// <param name="color">Color for this node.</param>
        /// <param name="parentNodeCaption">Node caption of the parent category.</param>
        /// <param name="childList">Child nodes</param>
        /// <param name="toxProfilerDefinition">The toxicological profiler definition</param>
        public TbProfilingCategoryNode(string nodeCaption, int version, Color color, string parentNodeCaption, IEnumerable<TbProfilingCategoryNode> childList, IEnumerable<TbToxicologicalProfilerInfoItem> toxProfilerDefinition=null)
        {
            // The parent is held only as a caption string, not as a node reference. Nothing checks
            // it against the node that actually lists this one in its ChildList.
            this.NodeCaption = nodeCaption;
            this.ParentCategory = parentNodeCaption;
            // Null child and definition sequences become empty lists, so both properties are never
            // null. Given sequences are copied in order, but the nodes and items inside them are
            // shared, not cloned.
            ChildList = childList != null ? new List<TbProfilingCategoryNode>(childList) : new List<TbProfilingCategoryNode>();
            Version = version;
            Color = color;
            ToxProfilerDefinition = toxProfilerDefinition != null ? new List<TbToxicologicalProfilerInfoItem>(toxProfilerDefinition)
                : new List<TbToxicologicalProfilerInfoItem>();
        }


        /// <summary>
        /// Maybe a parent node.
        /// </summary>
        public string ParentCategory { get; }
        /// <summary>
        /// Maybe the caption describing the statistics category.
        /// </summary>
        public string NodeCaption { get; }
        /// <summary>
        /// categories version
        /// </summary>
        public int Version { get; }
        /// <summary>
        /// Color of this node.
        /// </summary>
        public Color Color { get; }
        /// <summary>
        /// Maybe some next level node objects.
        /// </summary>
        public IReadOnlyList<TbProfilingCategoryNode> ChildList { get; }
        /// <summary>
        /// Toxicopofiler "make pretty" definition
        /// </summary>
        public IReadOnlyList<TbToxicologicalProfilerInfoItem> ToxProfilerDefinition { get; }
    }

    /// <summary>
    /// Represents an toxicological profiler info item
    /// </summary>
    [Serializable]
    public sealed class TbToxicologicalProfilerInfoItem
    {
        /// <summary>
        /// The label.
        /// </summary>
        public string Label { get; }
        /// <summary>
        /// The value
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// The instance constructor.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="value">The value</param>
        /// <param name="childs">Maybe child items</param>
        public TbToxicologicalProfilerInfoItem(string label, string value, IEnumerable<TbToxicologicalProfilerInfoItem> childs)
        {
            // As with category nodes, a null childs argument becomes an empty Children list, so
            // Children is never null. Label and Value are stored as given and may be null.
            Label = label;
            Value = value;
            Children = childs == null ? new List<TbToxicologicalProfilerInfoItem>() : new List<TbToxicologicalProfilerInfoItem>(childs);
        }

        /// <summary>
        /// Child nodes.
        /// </summary>
        public IReadOnlyList<TbToxicologicalProfilerInfoItem> Children { get; }
    }
}
