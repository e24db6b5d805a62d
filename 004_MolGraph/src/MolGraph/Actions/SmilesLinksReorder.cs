/*
 * Rewrites a list of neighbour numbers in place into sort keys that order ring-closing neighbours
 * around the visited atom. Entries that do not form a cycle are multiplied by a large factor.
 * Cycle-forming entries become the visited index times that factor plus a running counter: first
 * those numbered above the visited index, in connection order, then those numbered below it, in
 * cycle-index order.
 */
#region Using Directives

#region Using Directives

using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.SMILES.Data;

#endregion

#endregion

namespace RENDALOR.MolGraph.Stereo
{
    public class SmilesLinksReorder
    { /// <summary>
      /// Sorting node connection list considering cycles, cycles must exist in node links for this method
      /// </summary>
      /// <param name="cycle"></param>
      /// <param name="negarray"></param>
        public static void ReorderAccountingCycles(CycleInfo<int> cycle, List<int> negarray)
        {
            const int tenth = 100000;
            var first = cycle.VistedIndex;
            // With no cyclic neighbours the list is left untouched, so callers keep the raw
            // numbers.
            if (!cycle.ConnectedCyclicNodes.Any())
            {
                return;
            }

            // Example with visited index 3 and list [1,5,2], where 5 and 2 form cycles: 1 becomes
            // 100000 here, 5 becomes 300001 in the next loop, and 2 becomes 300002 in the last
            // loop.
            for (var y = 0; y < negarray.Count; y++)
            {
                if (cycle.AreFormingCycle(negarray[y]))
                {
                    continue;
                }

                negarray[y] = negarray[y] * tenth;
            }

            var counter = 0;
            foreach (var cyclenode in cycle.ConnectedCyclicNodes)
            {
                for (var y = 0; y < negarray.Count; y++)
                {
                    if (negarray[y] == cyclenode.Node)
                    {
                        // Only neighbours above the visited index are rewritten in this pass. The
                        // counter keeps rising across both passes, so the keys stay distinct.
                        if (first < cyclenode.Node)
                            negarray[y] = first * tenth + ++counter;
                        break;
                    }
                }
            }
            foreach (var cyclenode in cycle.ConnectedCyclicNodes.OrderBy(x => x.CycleIndex))
            {
                for (var y = 0; y < negarray.Count; y++)
                {
                    if (negarray[y] == cyclenode.Node)
                    {
                        if (first > cyclenode.Node)
                            negarray[y] = first * tenth + ++counter;
                        break;
                    }
                }
            }


        }
    }
}
