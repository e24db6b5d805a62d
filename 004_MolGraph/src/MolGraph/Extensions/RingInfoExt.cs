/*
 * Compares the ring memberships of ring info objects through their ring index sets.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Extensions
{
    public static class RingInfoExt
    {
        /// <summary>
        /// True when each given ring shares at least one index with this one, not necessarily the
        /// same index; with no arguments, true.
        /// </summary>
        public static bool OnSameCycle(this IRingInfo ring, params IRingInfo[] rings)
        {
            HashSet<int> common = new HashSet<int>(ring.RingIndexes);
            return rings.All(ringInfo => common.Overlaps(ringInfo.RingIndexes));
        }
        /// <summary>
        /// Counts the indexes common to all; with no arguments, this ring's distinct indexes.
        /// </summary>
        public static int CommonCycles(this IRingInfo ring, params IRingInfo[] rings)
        {
            HashSet<int> common = new HashSet<int>(ring.RingIndexes);
            foreach (IRingInfo ringInfo in rings)
            {
                common.IntersectWith(ringInfo.RingIndexes);
            }
            return common.Count;
        }
    }
}
