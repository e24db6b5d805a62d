/*
 * Turns profiler category enum values into display strings and back, and fixes the order in which
 * categories are shown. It also handles hierarchical category paths whose parts are joined by " >>
 * ". The hierarchy tools shorten full paths to suffixes that tell them apart, and filter profiling
 * result lists down to their leaf entries or their top-level entries. ProfilingCategories holds
 * the root-level nodes, built from nodes, plain strings or base nodes.
 * HierarchicalCategoryFormatter rebuilds a path string by walking ParentNode links up to the root.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    public static class EnCategoryHelper
    {
        /// <summary>
        /// Maps each listed value to its resource string; CtToxicological maps to CT_EXTENDED. Any
        /// value not listed, such as an integer cast to the enum, falls through to
        /// EnCategoryType_Else.
        /// </summary>
        public static string AsString(this EnCategoryType index)
        {
            switch (index)
            {
                case EnCategoryType.CtPredefined:
                    return Resource1.CT_PREDEFINED;
                case EnCategoryType.CtMechanistic:
                    return Resource1.CT_MECHANISTIC;
                case EnCategoryType.CtEmpiric:
                    return Resource1.CT_EMPIRIC;
                case EnCategoryType.CtCustom:
                    return Resource1.CT_CUSTOM;
                case EnCategoryType.CtToxicological:
                    return Resource1.CT_EXTENDED;
                case EnCategoryType.CtEndpointSpecific:
                    return Resource1.CT_ENDPOINT_SPECIFIC;
                case EnCategoryType.CtExperimentalData:
                    return Resource1.CT_EXPERIMENTAL_DATA;
                case EnCategoryType.CtUnknown:
                    return Resource1.CT_Unknown;
            }

            return Resource1.EnCategoryType_Else;
        }

        /// <summary>
        /// Reverse of AsString. It tests every enum value in Enum.GetValues order, which is by
        /// underlying value, and compares with ordinal, case-sensitive ==. If several values share
        /// one display string, the first one wins. If nothing matches, including a null input, it
        /// throws a plain Exception.
        /// </summary>
        public static EnCategoryType FromString(this string category)
        {
            foreach (var match in Enum.GetValues(typeof(EnCategoryType))
                .Cast<EnCategoryType>()
                .Where(catType => catType.AsString() == category))
            {
                return match;
            }

            throw new Exception("Could not parse category string!");
        }
    }

    public static class ProfilingMethodsVisualOrder
    {
        /// <summary>
        /// Shared by all callers and built once in the static constructor.
        /// </summary>
        private static readonly List<EnCategoryType> Order;
        /// <summary>
        /// Hands out the shared list itself, so any change a caller makes to it changes the order
        /// for everyone.
        /// </summary>
        public static List<EnCategoryType> ProfilersCategoriesOrder => Order;
        /// <summary>
        /// Builds a new list on each call with the display string of each entry in Order, keeping
        /// the same order.
        /// </summary>
        public static IReadOnlyList<string> ProfilerCategoryNamesOrder()
        {
            var profilerCategoryNamesOrder = new List<string>(Order.Count);
            profilerCategoryNamesOrder.AddRange(Order.Select(enCategoryType => enCategoryType.AsString()));

            return profilerCategoryNamesOrder;
        }

        static ProfilingMethodsVisualOrder()
        {
            // The fixed display order comes first.
            Order = new List<EnCategoryType> { EnCategoryType.CtPredefined, EnCategoryType.CtMechanistic, EnCategoryType.CtEndpointSpecific, EnCategoryType.CtEmpiric, EnCategoryType.CtToxicological, EnCategoryType.CtExperimentalData, EnCategoryType.CtCustom, EnCategoryType.CtUnknown };
            // Appends every enum value missing from the fixed list, in Enum.GetValues order, so an
            // enum member added later still appears at the end.
            Order.AddRange(Enum.GetValues(typeof(EnCategoryType)).Cast<EnCategoryType>().Where(x => !Order.Contains(x)));
        }
    }

    public static class HierarchicalProfilerCategoriesTools
    {
        public const string HierarchicalCategorySeparator = " >> ";
        /// <summary>
        /// For example {"A", "B"} gives "A &gt;&gt; B".
        /// </summary>
        public static string CategoryString(this IEnumerable<string> category)
        {
            return string.Join(HierarchicalCategorySeparator, category.ToArray());
        }

        /// <summary>
        /// Pairs the position of an input category with its current suffix string. Its constructor
        /// also counts that suffix in the shared accounting dictionary, so every construction
        /// registers one more use.
        /// </summary>
        private class SplitCategoryIndex
        {
            public readonly int Index;
            public readonly string AsString;
            public SplitCategoryIndex(IEnumerable<string> cat, int ind, IDictionary<string, int> accounting)
            {
                Index = ind;
                AsString = SplitToString(cat);
                if (accounting.ContainsKey(AsString))
                    accounting[AsString]++;
                else
                    accounting.Add(AsString, 1);
            }
        }

        /// <summary>
        /// Returns the last count parts, or all parts when count exceeds the size: ["A","B","C"]
        /// with 2 gives ["B","C"].
        /// </summary>
        private static IEnumerable<string> TakeLast(IReadOnlyCollection<string> categories, int count)
        {
            return categories.Skip(Math.Max(0, categories.Count - count)).ToList();
        }

        private static string SplitToString(IEnumerable<string> cat)
        {
            return string.Join(HierarchicalCategorySeparator, cat);
        }

        /// <summary>
        /// Starts every category at its last part. For each depth j from 2 to the maximum depth,
        /// every suffix used more than once is dropped from the counts, and the categories using it
        /// are re-registered with their last j parts. Example: "A &gt;&gt; X", "B &gt;&gt; X", "C
        /// &gt;&gt; Y" first give X, X, Y. At j = 2, X has a count of 2, so the result is "A
        /// &gt;&gt; X", "B &gt;&gt; X" and "Y". An empty list makes Max throw, and duplicate input
        /// strings make the final ToDictionary throw.
        /// </summary>
        public static Dictionary<string, string> RemoveLessInformativeHierarchy(List<string> allCategoriesContext)
        {
            var splitCategories = allCategoriesContext
                .Select(category => category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList())
                .ToList();

            var maxHierarchyDepth = splitCategories.Select(x => x.Count).Max();

            var accounting = new Dictionary<string, int>();

            var splitCategoryIndexes = splitCategories
                .Select((c, ind) => new SplitCategoryIndex(TakeLast(c, 1), ind, accounting))
                .ToList();

            const int minCategoryPartCountLimit = 2;

            for (int j = minCategoryPartCountLimit; j <= maxHierarchyDepth; j++)
            {
                // The snapshot is needed because accounting is changed inside the loop, and
                // changing a Dictionary while enumerating it throws.
                var toAdd = accounting.Where(kvp => kvp.Value > 1).ToList();

                foreach (var kvp in toAdd)
                {
                    accounting.Remove(kvp.Key);
                    for (int i = 0; i < splitCategoryIndexes.Count; i++)
                    {
                        if (kvp.Key == splitCategoryIndexes[i].AsString)
                        {
                            // Keeps the original index so the result can still map back to the
                            // input string. A category shorter than j gets all of its parts back
                            // and may stay duplicated.
                            splitCategoryIndexes[i] = new SplitCategoryIndex(TakeLast(splitCategories[i], j), splitCategoryIndexes[i].Index, accounting);
                        }
                    }
                }
            }

            var result = splitCategoryIndexes.ToDictionary(key => allCategoriesContext[key.Index], value => value.AsString);
            return result;
        }

        /// <summary>
        /// Joins the last size parts, or returns null when size exceeds the part count. "A &gt;&gt;
        /// B &gt;&gt; C" with 2 gives "B &gt;&gt; C"; with 4 it gives null.
        /// </summary>
        private static string RemoveLessInformativeHierarchy(string category, int size)
        {
            var splitCategory = category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList();
            if (size > splitCategory.Count)
                return null;

            var allParts = splitCategory.GetRange(splitCategory.Count - size, size);
            var splitCategoryString = string.Join(HierarchicalCategorySeparator, allParts);

            return splitCategoryString;
        }

        /// <summary>
        /// For each category, tries depths 1 up to its part count. At each depth it returns the
        /// first suffix that occurs exactly once among the suffixes of all categories at that
        /// depth. Categories that are too short map to null and never match a real suffix. Example:
        /// "X" and "A &gt;&gt; X" both have suffix X at depth 1. "A &gt;&gt; X" becomes unique at
        /// depth 2, because "X" gives null there. "X" has no depth 2, so it falls back to itself.
        /// </summary>
        public static Dictionary<string, string> PrepareLessInformativeHierarchyStrippedDown(List<string> categories)
        {
            // Cache from depth to the suffix map of every category, shared across all categories
            // so each depth is computed once.
            var splitCategory = new Dictionary<int, Dictionary<string, string>>();
            return categories.ToDictionary(
                category => category,
                category =>
                {
                    var splitCategories = category.Split(new[] { HierarchicalCategorySeparator }, StringSplitOptions.None).ToList();
                    for (int i = 1; i <= splitCategories.Count; i++)
                    {
                        if (!splitCategory.TryGetValue(i, out var records))
                        {
                            // each category to its less informative version for current hierarchy depth
                            records = categories.ToDictionary(
                                cat => cat,
                                cat => RemoveLessInformativeHierarchy(cat, i));

                            // store the dict for subsequent requests
                            splitCategory.Add(i, records);
                        }

                        // less informative hierarchical categories for certain hierarchy depth
                        var distinctSplitStrings = records.Select(kvp => kvp.Value).ToList();

                        // check if current less informative categories contain the original category only once
                        if (distinctSplitStrings.Count(s => s == splitCategory[i][category]) == 1)
                        {
                            return records[category];
                        }
                    }

                    // Reached when no depth gives a unique suffix, as for "X" when "A >> X" is
                    // also present.
                    return category;
                });
        }

        // removes cn.set, cn.set >> Info when cn.set >> Info >> iUclidInfo exists
        public static IReadOnlyList<string> StripUpperLevelProfilingResults(IReadOnlyList<string> profilingResults)
        {
            // Keeps only entries that have no descendant in the list, in the input order.
            // Appending the separator stops "cn.set" from being taken as the parent of "cn.setX".
            // Equal strings are skipped by the != test, so duplicates are both kept. Each entry
            // scans the whole list, so the cost grows with the square of the count.
            var processedResults = new List<string>();

            foreach (var item in profilingResults)
            {
                var childNodes = profilingResults.Where(r => r != item && r.StartsWith(item + HierarchicalCategorySeparator));
                if (!childNodes.Any())
                    processedResults.Add(item);
            }

            return processedResults;
        }

        // removes cn.set >> Info, cn.set >> Info >> iUclidInfo when cn.set exists
        public static IReadOnlyList<string> StripLowerLevelProfilingResults(IReadOnlyList<string> profilingResults)
        {
            // Keeps only entries that have no ancestor in the list, preserving input order.
            return profilingResults
                .Where(item => !profilingResults.Any(lesserNode => lesserNode.Length < item.Length && item.StartsWith(lesserNode + HierarchicalCategorySeparator)))
                .ToList();
        }

        /// <summary>
        /// True when any entry is the parent path of another entry. An empty list gives false.
        /// </summary>
        public static bool ContainsLevelProfilingResults(IReadOnlyList<string> profilingResults)
        {
            return profilingResults.Any(p =>
            {
                var lowP = p + HierarchicalCategorySeparator;
                return profilingResults.Any(x => x.StartsWith(lowP));
            });
        }
    }

    /// <summary>
    /// The root itself has no caption, and ChildList holds its first-level nodes.
    /// </summary>
    [Serializable]
    public class ProfilingCategories : IProfilingCategories
    {
        private readonly List<IProfilingCategoryNode> _childList;
        public IReadOnlyList<IProfilingCategoryNode> ChildList => _childList;

        public ProfilingCategories(IEnumerable<IProfilingCategoryNode> categories = null, bool isSorted = false, string counterCategory = null)
        {
            _childList = new List<IProfilingCategoryNode>();
            // A null categories argument leaves the list empty.
            if (categories != null)
                _childList.AddRange(categories);

            IsSorted = isSorted;
            CounterCategory = counterCategory;
        }

        public ProfilingCategories(IEnumerable<string> categories, int hashModifier = 0, bool isSorted = false, string counterCategory = null)
            : this(null, isSorted, counterCategory)
        {
            // do NOT increase depth here -> root is "empty" node and depth is therefore counted from zero
            _childList.AddRange(categories.Select(cat => new ProfilingCategoryNode(cat, 3 + hashModifier, null, counterCategory == null || cat.Equals(counterCategory) ? Color.Black : Color.Red, null)));
        }

        public ProfilingCategories(IEnumerable<IProfilingCategoryNodeBase> categories, bool isSorted = false, string counterCategory = null)
            : this(null, isSorted, counterCategory)
        {
            foreach (var cat in categories)
            {
                // Builds new nodes from caption, version, color and definition and adds those, not
                // the passed objects.
                var node = new ProfilingCategoryNode(cat.NodeCaption, cat.Version, null, cat.Color, cat.ToxProfilerDefinition);
                _childList.Add(node);
            }
        }

        public bool IsSorted { get; }
        public string CounterCategory { get; }
    }

    public static class HierarchicalCategoryFormatter
    {
        public static string CategoryString(this IProfilingCategoryNode category)
        {
            // Only one element is joined, so no separator is added and the result equals
            // NodeCaption.
            var cat = new List<string> { category.NodeCaption };
            return HierarchicalProfilerCategoriesTools.CategoryString(cat);
        }

        /// <summary>
        /// The category path from the root down to <paramref name="category"/>, each caption with its version, as "caption (v1) >> caption (v2)".
        /// </summary>
        public static string VersionedCategoryString(IProfilingCategoryNode category, List<string> path)
        {
            // Prepends each ancestor and recurses until ParentNode is null. The list passed in is
            // mutated and should start empty, or its items end up after the path. Example: node
            // "C" v2 under root "P" v1 gives "P (v1) >> C (v2)".
            path.Insert(0, $"{category.NodeCaption} (v{category.Version})");
            return category.ParentNode == null ? path.CategoryString() : VersionedCategoryString(category.ParentNode, path);
        }

        /// <summary>
        /// The category path from the root down to <paramref name="category"/>, as "caption >> caption".
        /// </summary>
        public static string UnversionedCategoryString(IProfilingCategoryNode category, List<string> path)
        {
            // Same walk as the versioned form, without versions: "P >> C".
            path.Insert(0, category.NodeCaption);
            return category.ParentNode == null ? path.CategoryString() : UnversionedCategoryString(category.ParentNode, path);
        }
    }
}
