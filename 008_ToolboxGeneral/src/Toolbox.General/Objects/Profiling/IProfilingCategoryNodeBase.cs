using System.Collections.Generic;
using System.Drawing;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Basic interface for profiling categories.
    /// </summary>
    public interface IProfilingCategoryNodeBase
    {
        /// <summary>
        /// The caption of the current node
        /// </summary>
        string NodeCaption { get; }

        /// <summary>
        /// A version of the profiler, in case this node is about dynamic categorization containing version information
        /// </summary>
        int Version { get; }

        /// <summary>
        /// A full hierarchical path to the node, such as 1/2/3 where 1 is the category name of the parent, 2 is the parent of the parent, and 3 is the caption of the node.  
        /// </summary>
        string FullCaption{ get; }

        /// <summary>
        /// The color associated with the node
        /// </summary>
        Color Color { get; }

        /// <summary>
        /// In case the profiler has predreined <see cref="ToxicologicalProfilerExtraInfoItem"/>, this is the retrieval from the <see cref="EndpointTreeNodeProfilerDefintion"/> of the profler 
        /// </summary>
        IReadOnlyList<ToxicologicalProfilerExtraInfoItem> ToxProfilerDefinition { get; }
    }
}
