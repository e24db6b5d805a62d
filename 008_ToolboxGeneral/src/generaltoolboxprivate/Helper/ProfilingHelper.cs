using System;
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// Static class containing helper methods for the profiling classes
    /// </summary>
    public static class ProfilingHelper
    {
        /// <summary>
        /// Sorts categories using the default profiler to ensure consistent ordering of data.
        /// </summary>
        /// <param name="profiler">The profiler used to sort the categories</param>
        /// <param name="categories"></param>
        public static void SortCategories(this IProfilerToolboxObjectInfo profiler, List<string> categories)
        {
            // Sorts in place. The comparison below must stay consistent, because List.Sort does
            // not keep the order of equal elements.
            categories.Sort((a, b) => CompareStrings(profiler, a, b));
        }

        /// <summary>
        /// Compares two strings using the default sorting method and the counter profile as exception so it's always last
        /// </summary>
        /// <param name="profiler">The profiler used to sort the categories</param>
        /// <param name="r1">The first string to compare</param>
        /// <param name="r2">The second string to compare</param>
        /// <returns></returns>
        public static int CompareStrings(this IProfilerToolboxObjectInfo profiler, string r1, string r2)
        {
            // if the profiler returns the categories ordered, return the number in which the two categories were found
            if (profiler.ReturnsPreorderedResults)
            {
                // Preordered profilers define the order by category position, and names are not
                // compared at all.
                int order1 = profiler.IndexOfCategory(r1);
                int order2 = profiler.IndexOfCategory(r2);
                return order1.CompareTo(order2);
            }
            // enforce the counter profile to be always last:
            else if (profiler.CounterProfile == r1)
                return profiler.CounterProfile == r2 ? 0 : 1;
            else if (profiler.CounterProfile == r2)
                return -1;
            else
                return string.Compare(r1, r2, StringComparison.InvariantCulture);
        }
    }
}
