using System.Collections.Generic;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Main interface designed to be implemented for concrete instance of a profiling categories <see cref="IToolboxObjectInfo.ObjectGuid"/>. 
    /// </summary>
    public interface IProfilingCategoryNode:IProfilingCategoryNodeBase
    {
        /// <summary>
        /// Parent of this node in the category tree; top-level nodes are listed in
        /// IProfilingCategories.ChildList.
        /// </summary>
        IProfilingCategoryNode ParentNode { get; }

        /// <summary>
        /// All child views
        /// </summary>
        IReadOnlyList<IProfilingCategoryNode> ChildList { get; }
    }
}
