using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    /// <summary>
    /// Information about categories (tree structure).
    /// Response to the Categories procedure request to a profiling system web service.
    /// </summary>
    [Serializable]
    public sealed class TbProfilingCategories
    {
        private readonly List<TbProfilingCategoryNode> _childList;

        /// <summary>
        /// Creates a new immutable instance of TbProfilingCategories by interpreting arguments.
        /// </summary>
        /// <param name="categories">Tree of categories.</param>
        /// <param name="isSorted">Maybe an information about the sorted category list.</param>
        /// <param name="counterCategory">Maybe a counter category.</param>
        public TbProfilingCategories(IEnumerable<TbProfilingCategoryNode> categories, bool isSorted, string counterCategory)
        {
            // The list is always created, so ChildList is never null even when categories is null.
            // The second constructor relies on this: it passes null and then adds to this list.
            _childList = new List<TbProfilingCategoryNode>();
            if (categories != null) _childList.AddRange(categories);
            IsSorted = isSorted;
            CounterCategory = counterCategory;
        }
        /// <summary>
        /// Creates a new immutable instance of TbProfilingCategories by interpreting arguments.
        /// </summary>
        /// <param name="categories">Tree of categories of homogenous version (compatible with profiler annotator).</param>
        /// <param name="version">Version of all categories in the enumerable.</param>
        /// <param name="isSorted">Maybe an information about the sorted category list.</param>
        /// <param name="counterCategory">Maybe a counter category.</param>
        public TbProfilingCategories(IEnumerable<string> categories, int version, bool isSorted, string counterCategory)
            : this(null, isSorted, counterCategory)
        {
            // Each string becomes a root node with the shared version, a black color, an empty
            // parent caption and no children, in the given order. Unlike the first constructor, a
            // null categories argument throws ArgumentNullException from Select.
            _childList.AddRange(categories.Select(cat => new TbProfilingCategoryNode(cat, version, System.Drawing.Color.Black, "", null)));
        }

        /// <summary>
        /// Maybe an information about the sorted category list.
        /// </summary>
        public bool IsSorted { get; }
        /// <summary>
        /// Maybe a counter category.
        /// </summary>
        public string CounterCategory { get; }
        /// <summary>
        /// Root nodes of the category structure.
        /// </summary>
        public IReadOnlyList<TbProfilingCategoryNode> ChildList => _childList;
    }
}
