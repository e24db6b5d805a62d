using System;
using System.Collections.Generic;
using System.Drawing;


namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// The basic category node object, containing a category label and a version number.
    /// </summary>
    [Serializable]
    public class ProfilingCategoryNode : IProfilingCategoryNode
    {
        /// <summary>
        /// Cached results of CategoryToString, computed on first request. ParentNode stays
        /// settable, so a parent changed after that call is not reflected in the cached strings.
        /// </summary>
        private string _versioned = null;
        private string _unversioned = null;

        /// <summary>
        /// Default constructor given a category label and a version number.
        /// </summary>
        /// <param name="nodeCaption">The node caption (label) to be displayed</param>
        /// <param name="version">The node version</param>
        /// <param name="childList">A list with the child nodes of this node</param>
        /// <param name="parent">The parent node</param>
        /// <param name="color">The color assigned to this node</param>
        /// <param name="toxProfilerDefinition">The definition of the toxicological profiler request</param>
        public ProfilingCategoryNode(string nodeCaption, int version, IReadOnlyList<IProfilingCategoryNode> childList, IProfilingCategoryNode parent, Color color, IReadOnlyList<ToxicologicalProfilerExtraInfoItem> toxProfilerDefinition)
        {
            NodeCaption = nodeCaption;
            // The child list is stored as given, without copying.
            ChildList = childList;
            Version = version;
            ParentNode = parent;
            Color = color;
            // A null definition is replaced by an empty list, so ToxProfilerDefinition is never
            // null.
            ToxProfilerDefinition = toxProfilerDefinition ?? new List<ToxicologicalProfilerExtraInfoItem>();
        }

        /// <summary>
        /// Constructor given a category label and a version number for the tree construction.
        /// </summary>
        /// <param name="nodeCaption">The node caption (label) to be displayed</param>
        /// <param name="version">The node version</param>
        /// <param name="parent">The parent node</param>
        /// <param name="color">The assigned color</param>
        /// <param name="toxProfilerDefinition">The info of the toxicological profile data request</param>
        public ProfilingCategoryNode(string nodeCaption, int version, IProfilingCategoryNode parent, Color color, IReadOnlyList<ToxicologicalProfilerExtraInfoItem> toxProfilerDefinition)
        {
            NodeCaption = nodeCaption;
            Version = version;
            ChildList = new List<IProfilingCategoryNode>();
            ParentNode = parent;
            Color = color;
            ToxProfilerDefinition = toxProfilerDefinition ?? new List<ToxicologicalProfilerExtraInfoItem>();
        }

        /// <summary>
        /// Gets the node caption.
        /// </summary>
        public string NodeCaption { get; }

        /// <summary>
        /// Gets the children of this node.
        /// </summary>
        public IReadOnlyList<IProfilingCategoryNode> ChildList { get; }

        /// <summary>
        /// Gets the node version.
        /// </summary>
        public int Version { get; }

        /// <summary>
        /// The parent node
        /// </summary>
        public IProfilingCategoryNode ParentNode { get; set; }

        /// <summary>
        /// Converts the category to string
        /// </summary>
        /// <param name="addVersion">Flag to add the version</param>
        /// <returns></returns>
        public string CategoryToString(bool addVersion = false)
        {
            // Separate caches for the versioned and unversioned forms. Each is built once from an
            // empty list and reused afterwards.
            return addVersion ? _versioned ?? (_versioned = HierarchicalCategoryFormatter.VersionedCategoryString(this,new List<string>())) : _unversioned ?? (_unversioned = HierarchicalCategoryFormatter.UnversionedCategoryString(this,new List<string>()));
        }

        /// <summary>
        /// Explicit interface member that returns the same settable property.
        /// </summary>
        IProfilingCategoryNode IProfilingCategoryNode.ParentNode => ParentNode;

        /// <summary>
        /// Gets the full hierarchical node title.
        /// </summary>
        public string FullCaption => HierarchicalCategoryFormatter.CategoryString(this);

        /// <summary>
        /// Gets the color assigned to this profiling object
        /// </summary>
        public Color Color { get; }

        /// <summary>
        /// Gets the extra toxicological profile information
        /// </summary>
        public IReadOnlyList<ToxicologicalProfilerExtraInfoItem> ToxProfilerDefinition { get; }
    }
}
