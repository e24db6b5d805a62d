using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.Utilities;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// Provides methods for taxonomy metadata operations
    /// </summary>
    public static partial class TaxonomyHelper
    {
        /// <summary>
        /// Appends the specified names keeping the correct order of the taxonomy rank names. So if already has k_phyla, -> k_phyla, k_superkingdom, stays as k_phyla, k_superkingdom, and not {k_phyla, superkingdom, k_phyla}
        /// </summary>
        public static void AppendMetadataNamesKeepingTheTaxonomyOrder(List<string> namesOrdered, IEnumerable<string> namesToAppend)
        {
            // Maps each rank already in namesOrdered to its order, so new ranks can find their
            // successor.
            IEnumerable<string> ranksExisting = ExtractTaxonomy(namesOrdered);

            OrderedDictionary<int, string> dict = new OrderedDictionary<int, string>();
            foreach (string rank in ranksExisting)
                dict.Add(GetRankOrder(rank), rank);

            foreach (string name in namesToAppend)
            {
                // Names that are not ranks are appended in arrival order, with no reordering.
                if (!IsTaxonomyRank(name))
                {
                    namesOrdered.Add(name);
                    continue;
                }

                string rank = name;
                int rankOrder = GetRankOrder(rank);
                // A rank is inserted before the nearest existing rank of higher order, which keeps
                // ranks ascending. For example, order 2 goes before an existing order 5. With no
                // higher rank present, it is appended.
                if (dict.Keys.Any(o => o > rankOrder))
                {
                    string nextItem = dict.Where(o => o.Key > rankOrder).OrderBy(o => o.Key).First().Value;
                    int idxNextItem = namesOrdered.IndexOf(nextItem);
                    namesOrdered.Insert(idxNextItem, rank);
                }
                else
                    namesOrdered.Add(rank);
                // Recorded so that later ranks in namesToAppend also position themselves relative
                // to this one.
                dict.Add(rankOrder, rank);
            }
        }

        /// <summary>
        /// Merges 2 ragged taxonomies (ranks) and returns the result ordered
        /// </summary>
        public static List<string> MergeTaxonomies(IEnumerable<string> ranks1, IEnumerable<string> ranks2)
        {
            HashSet<string> set = new HashSet<string>(ranks1);
            foreach (string rank in ranks2)
                set.Add(rank);
            // The set removes exact duplicates only, since its comparer is case-sensitive.
            return OrderTaxonomy(set);
        }

        /// <summary>
        /// Orders the taxonomical names by rank, from kingdom to sub_species. Names with no taxonomical origin are with lower order.
        /// </summary>
        public static List<string> OrderTaxonomy(IEnumerable<string> ranks)
        {
            var ordered = ToolboxConsts.ToolboxTaxonomyRanks.ToList();
            // Names not in ToolboxTaxonomyRanks get -1 and sort first. OrderBy is stable, so equal
            // keys keep their input order.
            return ranks.OrderBy(ordered.IndexOf).ToList();
        }

        /// <summary>
        /// Returns the ordered position of the specified taxonomical ranking name. Returns -1 if it is not va valid name
        /// </summary>
        public static int GetRankOrder(string rank)
        {
            return rank.IndexOfItem(ToolboxConsts.ToolboxTaxonomyRanks, global::System.StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True if it is a Toolbox valid taxonomical ranking name
        /// </summary>
        public static bool IsTaxonomyRank(string metadataName)
        {
            return ToolboxConsts.ToolboxTaxonomyRanks.Contains(metadataName);
        }
    }
}
