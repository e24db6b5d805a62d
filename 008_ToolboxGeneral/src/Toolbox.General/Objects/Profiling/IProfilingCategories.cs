using System.Collections.Generic;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// The categorization as a whole and its categories as a list
    /// </summary>
    public interface IProfilingCategories
    {
        /// <summary>
        /// A property that prevents the chaning of the order of unsorted categories
        /// </summary>
        bool IsSorted { get; }

        /// <summary>
        /// The category to be used as a counter, such as for profiler OECD HPVC category counter for chemical counting per category
        /// </summary>
        string CounterCategory { get; }

        /// <summary>
        /// All first level categories
        /// </summary>
        IReadOnlyList<IProfilingCategoryNode> ChildList { get; }
    }
}
