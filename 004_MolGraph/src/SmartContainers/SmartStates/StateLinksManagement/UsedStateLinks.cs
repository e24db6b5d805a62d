/*
 * Records, for each fragment index, the state links of the bond sets used at each search level. It
 * answers whether an equal link sequence was already registered at a shallower level.
 */
using RENDALOR.MolGraph.Declarations.Search;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Smart.SubSearch
{
    public class UsedStateLinks
    {
        /// <summary>
        /// Each fragment index maps to a list of (level, state links) entries. Entries are only
        /// appended, so duplicates stay.
        /// </summary>
        Dictionary<int, List<(int levelOfUse, List<RAtomLink>)>> RegisteredUsages = new Dictionary<int, List<(int levelOfUse, List<RAtomLink>)>>();

        /// <summary>
        /// Creates the list for a new fragment index on first use, then appends the level together
        /// with the set's state links.
        /// </summary>
        public void AddUsed(int fragIndex, MathcBondsSet usedMatchSet, int levelOfUse)
        {
            if (!RegisteredUsages.TryGetValue(fragIndex, out var list))
            {
                list = new List<(int levelOfUse, List<RAtomLink>)>();
                RegisteredUsages.Add(fragIndex, list);
            }

            List<RAtomLink> registerLinks = usedMatchSet.GetStateLinks();
            (int levelOfUse, List<RAtomLink>) newEntry = (levelOfUse, registerLinks);
            list.Add(newEntry);
        }

        /// <summary>
        /// Only entries registered at a level strictly below the given level count. For example, an
        /// entry at level 2 is skipped when checking level 2 and compared when checking level 3. An
        /// unknown fragment index gives false.
        /// </summary>
        public bool CheckUsed(int fragIndex, MathcBondsSet usedMatchSet, int level)
        {
            if (!RegisteredUsages.TryGetValue(fragIndex, out var levelFragments))
                return false;
            List<RAtomLink> checkedLinks = usedMatchSet.GetStateLinks();

            foreach (var registeredFragment in levelFragments)
            {
                if (registeredFragment.levelOfUse >= level)
                    continue;

                if(SameAtomLinks(registeredFragment.Item2, checkedLinks))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Order-sensitive: the same links in a different order do not match.
        /// </summary>
        private static bool SameAtomLinks(IReadOnlyList<RAtomLink> links1, IReadOnlyList<RAtomLink> links2)
        {
            if (links1.Count != links2.Count)
                return false;

            for (int i = 0; i < links1.Count; i++)
            {
                if (links1[i] != links2[i])
                    return false;
            }
            return true;
        }
    }
}
