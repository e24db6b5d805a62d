using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.Utilities;
using Toolbox.General.Objects;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// Contains the common constants of toolbox similarity
    /// </summary>
    public static class SimilarityHelper
    {
        /// <summary>
        /// Similarity profile unique id
        /// </summary>
        public static readonly Guid SimilarityProfGuid = new Guid("AC82ED8D-A156-42D4-83E2-AC420B748304");
        
        /// <summary>
        /// Similarity calculator guid
        /// </summary>
        public static readonly Guid SimilarityCalcGuid = new Guid("7ad07f45-3232-4c9e-abbd-aa13eea1f0f9");

        /// <summary>
        /// Similarity calculator name
        /// </summary>
        public const string SimilarityCalculatorName = "Similarity";
        /// <summary>
        /// Structure similarity evaluator guid
        /// </summary>
        public const string StrucSimilarityEvaluator = "StrucSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";

        /// <summary>
        /// Parametric similarity evaluator guid
        /// </summary>
        public const string ParametricSimilarityEvaluator = "ParametricSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";

        /// <summary>
        /// Exact similarity evaluator guid
        /// </summary>
        public const string ExactSimilarityEvaluator = "ExactSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";

        /// <summary>
        /// Profile similarity evaluator guid
        /// </summary>
        public const string ProfileSimilarityEvaluator = "ProfileSimilarity_8D57722E-6F99-4CF6-8447-8ED39492E1DC";

        /// <summary>
        /// Name of the structure similarity profiler
        /// </summary>
        public const string StructureSimilarityProfilerName = "Structure similarity";

        /// <summary>
        /// Fixed categories for the similarity algorithm
        /// </summary>
        public static readonly IReadOnlyList<string> SimilarityProfilerCategories;
        /// <summary>
        /// low range values for similarity categories
        /// </summary>
        public static readonly IReadOnlyList<int> SimilarityProfilerCategoriesLowRange;
        /// <summary>
        /// high range values for similarity categories
        /// </summary>
        public static readonly IReadOnlyList<int> SimilarityProfilerCategoriesHighRange;

        /// <summary>
        /// Builds ten bands of 10 points. Low bounds run 0..90, high bounds 10..100, and the labels
        /// run "[0%,10%)" to "[90%,100%]". The three lists share indexes, so index i means the same
        /// band in each.
        /// </summary>
        static SimilarityHelper()
        {
            List<string> list = new List<string>();
            List<int> list2 = new List<int>();
            List<int> list3 = new List<int>();
            for (int i = 0; i < 100; i += 10)
            {
                list2.Add(i);
                list3.Add(i + 10);
                // Only the last band is closed, so that 100% belongs to a band.
                list.Add((i < 90) ? $"[{i}%,{i + 10}%)" : $"[{i}%,{i + 10}%]");
            }

            SimilarityProfilerCategories = list;
            SimilarityProfilerCategoriesLowRange = list2;
            SimilarityProfilerCategoriesHighRange = list3;
        }

        /// <summary>
        /// returns the dissimilarity categories which are similar with the given max threshold value
        /// threshold = 76 -> ["[0%,10%)", "[10%,20%)", "[20%,30%)", "[30%,40%)", "[40%,50%)", "[50%,60%)", "[60%,70%)", "[70%,80%)"]
        /// </summary>
        public static IReadOnlyList<string> DissimilaritySimilarCategories(int threshold)
        {
            // Each band is added before the test, so the band whose high bound reaches the
            // threshold is included. For example, 70 stops after "[60%,70%)", any threshold up to
            // 10 returns only the first band, and one above 100 returns all ten.
            var categories = new List<string>();
            for (int i = 0; i < SimilarityProfilerCategoriesLowRange.Count; i++)
            {
                categories.Add(SimilarityProfilerCategories[i]);
                if (threshold <= SimilarityProfilerCategoriesHighRange[i])
                {
                    break;
                }
            }

            return categories;
        }

        /// <summary>
        /// Checks if categories has gaps, considering those in the list allPossible (if any)
        /// </summary>
        /// <param name="categories">The categories. They can be unordered.</param>
        /// <param name="allPossible">The ordered list with all possible categories.</param>
        /// <returns></returns>
        public static bool HasSimilarityCategoriesGap(IEnumerable<string> categories, IEnumerable<string> allPossible = null)
        {

            // Names not among the fixed bands are ignored. Matching against the bands ignores
            // case.
            var categoriesList = categories.ToList();
            if (categoriesList.Count == 0)
                return false;

            var indexes = new HashSet<int>(categoriesList.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0));
            if (indexes.Count == 0)
                return false; // should not happen: no valid categories: perhaps the categories have other name conventions

            var iMin = indexes.Min();
            var iMax = indexes.Max();
            // This set uses the default comparer, so allPossible is matched case-sensitively,
            // unlike the band lookup above.
            var allPossibleHashSet = allPossible == null ? null : new HashSet<string>(allPossible);
            // Only bands strictly between the lowest and highest selected are checked. A missing
            // band counts as a gap only if allPossible is null or lists it. For example,
            // {[10%,20%), [40%,50%)} has no gap when allPossible lacks both 20–40 bands.
            for (int i = iMin + 1; i < iMax; ++i)
            {
                if (!indexes.Contains(i))
                {
                    if (allPossibleHashSet == null || allPossibleHashSet.Contains(SimilarityProfilerCategories[i]))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if the last (most similar) category index is in categories
        /// </summary>
        public static bool MostSimilarIsSelected(IEnumerable<string> categories)
        {
            // Empty input, or input with no recognised band, returns true.
            var categoriesList = categories.ToList();
            if (categoriesList.Count == 0)
                return true;

            var indexes = categoriesList.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            if (indexes.Count == 0)
                return true; // should not happen: no valid categories: perhaps the categories have other name conventions

            var iMax = indexes.Max();
            return iMax == SimilarityProfilerCategories.Count - 1;
        }
        
        /// <summary>
        /// Checks if the first (most dissimilar) category index is in categories
        /// </summary>
        public static bool MostDissimilarIsSelected(IEnumerable<string> categories)
        {
            // Empty input, or input with no recognised band, returns true.
            var categoriesList = categories.ToList();
            if (categoriesList.Count == 0)
                return true;

            var indexes = categoriesList.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            if (indexes.Count == 0)
                return true; // should not happen: no valid categories: perhaps the categories have other name conventions

            var iMin = indexes.Min();
            return iMin == 0;
        }

        /// <summary>
        /// Returns a list with "similarity profiler" categories first, and "not similarity profiler" categories last
        /// </summary>
        public static IEnumerable<string> PrepareGroupingCategories(IEnumerable<string> categories)
        {
            var categoriesList = categories.ToList();
            if (categoriesList.Count == 0)
                return categoriesList;

            // Where captured the original list object, so reassigning categoriesList below does
            // not change it. It is enumerated only at AddRange.
            var notSimilarityCategories = categoriesList.Where(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase) == -1);
            var indexes = categoriesList.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            categoriesList = new List<string>();
            if (indexes.Count > 0)
            {
                var min = indexes.Min();
                var max = indexes.Max();
                // Every band from the lowest to the highest selected is emitted, which closes gaps
                // and collapses duplicates. {[10%,20%), [40%,50%)} yields the four bands from 10%
                // to 50%.
                for (int i = min; i <= max; i++)
                    categoriesList.Add(SimilarityProfilerCategories[i]);
            }

            categoriesList.AddRange(notSimilarityCategories);
            return categoriesList;
        }
        
        /// <summary>
        /// Returns a list with "similarity profiler" categories first, and "not similarity profiler" categories last
        /// </summary>
        public static IEnumerable<string> PrepareSubGroupingCategories(IEnumerable<string> categories)
        {
            var categoriesList = categories.ToList();
            if (categoriesList.Count == 0)
                return categoriesList;

            var notSimilarityCategories = categoriesList.Where(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase) == -1);
            var indexes = categoriesList.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            categoriesList = new List<string>();
            if (indexes.Count > 0)
            {
                var max = indexes.Max();
                // Starts at band 0, so every band less similar than the highest selected one is
                // included.
                for (int i = 0; i <= max; i++)
                    categoriesList.Add(SimilarityProfilerCategories[i]);
            }
            categoriesList.AddRange(notSimilarityCategories);
            return categoriesList;
        }

        /// <summary>
        /// Indicates if dissimilarities categories contain less similar groups than selected, which have not been selected
        /// </summary>
        /// <param name="selectedCategories">Sorted categories selected by the user</param>
        /// <param name="allAvailableCategories">All sorted categories with results</param>
        public static bool HasNotSelectedLessSimilar(IReadOnlyList<string> selectedCategories, IReadOnlyList<string> allAvailableCategories)
        {
            // Returns false when either list is empty or has no recognised band.
            if (selectedCategories.Count == 0 || allAvailableCategories.Count == 0)
                return false;

            var selectedIdx = selectedCategories.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            if (selectedIdx.Count == 0)
                return false;

            var allIdx = allAvailableCategories.Select(s => s.IndexOfItem(SimilarityProfilerCategories, StringComparer.InvariantCultureIgnoreCase)).Where(i => i >= 0).ToList();
            if (allIdx.Count == 0)
                return false;

            // Example: with [30%,40%) and [50%,60%) selected and [20%,30%) available, this returns
            // true, because index 2 is below 5 and not selected.
            int maxSelected = selectedIdx.Max();
            // all available that are previous (more dissimilar) to any selected (are more similar)
            return allIdx.Any(a => a < maxSelected && !selectedIdx.Contains(a));
        }
    }
}
