/*
 * Holds one profiler's categories keyed by label and turns bit arrays or label lists into category
 * sets. The constructor fills the label dictionary. When every category has a substance-mode index
 * of at least zero, it also builds a list ordered by that index, and GetCategoriesByBits reads
 * that list by position. CategoryIds resolves labels either alone or together with their
 * ancestors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache
{
    /// <summary>
    /// Helper class carring information of profile categories
    /// </summary>
    public class ProfileCategories
    {
        /// <summary>
        /// Ordered by substance-mode index; position i matches bit i in GetCategoriesByBits.
        /// </summary>
        private readonly List<CategoryInfo> _bitCategories = new List<CategoryInfo>();
        private readonly Dictionary<string, CategoryInfo> _dictionary = new Dictionary<string, CategoryInfo>();

        public ProfileModeIndex ProfilerId { get; }
        public IProfilerToolboxObjectInfo ProfilerInfo { get; }
        public IReadOnlyDictionary<string, CategoryInfo> CategoryInfo => _dictionary;

        public IReadOnlyList<CategoryInfo> GetCategoriesByBits( BitArray bitarray)
        {

            // The bit array must be exactly as long as the ordered list. If the list was never
            // built it is empty, so any non-empty array throws.
            if( !(_bitCategories.Count == bitarray.Count)) throw new ArgumentException($"Incorrect bit array length. There is difference of registered: {bitarray.Count} vs profile {_bitCategories.Count} indexes");
            // Example: categories with indexes 0, 4 and 9 and bits [true,false,true] give the
            // categories indexed 0 and 9, because bits map to list positions, not to index values.
            return _bitCategories.Where((t, i) => bitarray[i]).ToList();
        }

        public void RebuildBitIndexCache()
        {
            _bitCategories.Clear();
            var list = _dictionary.Values.OrderBy(x => x.Indexes.GetIndex(ProfileMode.BySubstance));
            var bitIndexes = _dictionary.Values.GroupBy(x => x.Indexes.GetIndex(ProfileMode.BySubstance)  );
            // Duplicate substance-mode indexes are rejected, naming the first clashing group. The
            // check runs after Clear, so a failure leaves the list empty.
            var duplicitBitIndexes = bitIndexes.Where(x => x.Count() > 1).ToList();
            if(duplicitBitIndexes.Any())
            {
                var group = duplicitBitIndexes.First();
                throw new ArgumentException($"Duplicate bit index :{group.Key}  for categories : {string.Join(";", group.Select(x => x.CategoryLabel))} of profile: {ProfilerInfo.Caption}");
            }
            foreach (var category in list)
            {
                _bitCategories.Add(category);
            }
        }

        public ProfileCategories(IProfilerToolboxObjectInfo pinfo, ProfileModeIndex profilerId, IEnumerable<CategoryInfo> categoryInfos )
        {
            ProfilerId = profilerId;
            ProfilerInfo = pinfo;
            var list = categoryInfos as CategoryInfo[] ?? categoryInfos.ToArray();
            foreach (var info in list)
            {
                // A later category with the same label replaces an earlier one.
                _dictionary[info.CategoryLabel] = info;
            }

            // -1 marks an unset index. An empty input also passes All and leaves an empty list.
            if (list.All(x => x.Indexes.SubstanceModeIndex > -1)) RebuildBitIndexCache();
        }

        public ProfileModeIndex CategoryByLabel(string profileLabel)
        {
            return this.CategoryInfo[profileLabel].Indexes;
        }

        private void FillCategoryIDs(string label, List<CategoryInfo> categories, HashSet<string> hashSet)
        {
            // Walks up the parent chain by full caption. It stops at a label already seen, a label
            // not in the dictionary, or a node without a parent.
            if (!hashSet.Contains(label) && this.CategoryInfo.TryGetValue(label, out var cidx))
            {
                categories.Add(cidx);
                hashSet.Add(label);
                if (cidx.CategoryNode.ParentNode != null && !hashSet.Contains(cidx.CategoryNode.ParentNode.FullCaption))
                {
                    FillCategoryIDs(cidx.CategoryNode.ParentNode.FullCaption, categories, hashSet);
                }
            }
        }
        /// <summary>
        /// Creates an array of category indices for corresponding category paths
        /// </summary>
        /// <param name="recursiveCat">recursivita kategorii</param>
        public IReadOnlyList<CategoryInfo> CategoryIds(IReadOnlyList<string> profileLabels, bool recursiveCat = true)
        {
            var result = new List<CategoryInfo>(profileLabels.Count);
            foreach (var label in profileLabels)
            {
                if (recursiveCat)
                {
                    // A fresh set is made for each label, so an ancestor shared by two labels is
                    // added once for each of them.
                    var hashSet = new HashSet<string>();
                    FillCategoryIDs(label, result, hashSet);
                }
                else
                {
                    // The recursive branch skips unknown labels silently, but this one throws.
                    if (this.CategoryInfo.TryGetValue(label, out var cidx))
                        result.Add(cidx);
                    else throw new ArgumentException("Category \"" + label + "\" is missing in AllCategories of profile");
                }
            }
            return result;
        }


        public IReadOnlyList<int> CategoryIds(ProfileMode mode, IReadOnlyList<string> profileLabels)
        {
            // Returns indexes in label order. An unknown label throws from the dictionary indexer,
            // and an unsupported mode throws from GetIndex.
            return profileLabels.Select(label => this.CategoryInfo[label].Indexes.GetIndex(mode)).ToList();
        }
    }
}
