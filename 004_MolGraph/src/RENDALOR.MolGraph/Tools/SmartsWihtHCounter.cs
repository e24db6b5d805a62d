/*
 * Counts how many RSmart searches within a ComplexSearch, including those in nested complex
 * searches, involve hydrogen, either as a direct hydrogen atom node or inside the expression,
 * smart or items nodes they hold.
 */
using System;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Search;
using RENDALOR.MolGraph.Search.Topological;
using RENDALOR.MolGraph.Smart;
using RENDALOR.MolGraph.Smart.SearchNodes;

namespace RENDALOR.MolGraph.Tools
{
    public class SmartsWihtHCounter
    {
        /// <summary>
        /// Counts smarts with H atom
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public int Count(ComplexSearch target)
        {
            int count = target.Masks.Sum(CountSmartsWithHAtom);
            count += target.Queries.Sum(CountSmartsWithHAtom);

            return count;
        }

        private int CountSmartsWithHAtom(IFragmentSearch search)
        {
            switch (search)
            {
                case ComplexSearch complex: return Count(complex);
                case CyclesSearch _: return 0;
                case PredefinedSearch _: return 0;
                // Each RSmart adds at most 1, however many hydrogens it holds.
                case RSmart smartS: return CountFromRSmart(smartS) > 0 ? 1 : 0;
                default:
                    throw new ArgumentException($"Unknown IFragmentSearch implementation: {search.GetType()}");
            }
        }

        /// <summary>
        /// Returns the number of nested containers with hydrogen, plus 1 if any direct node is a
        /// hydrogen atom. Example: two direct H atoms and an ItemsNode whose one item has an H give
        /// 1 + 1 = 2.
        /// </summary>
        private int CountFromRSmart(RSmart smartS)
        {
            var hydrogenAtomPresent = false;
            var hydrogenContainers = 0;

            foreach (var node in smartS)
            {
                if(NodeIsHydrogen(node, out var hContainers)) hydrogenAtomPresent = true;
                hydrogenContainers += hContainers;
            }

            if (hydrogenAtomPresent) hydrogenContainers++;

            return hydrogenContainers;
        }

        private bool NodeIsHydrogen(IAtom node, out int hydrogenContainers)
        {
            hydrogenContainers = 0;

            // Only the default branch reports the node itself as hydrogen; container nodes return
            // false and pass their findings through hydrogenContainers.
            switch (node)
            {
                // BondReplaceNode is answered before the default branch, so its IsHydrogenAtom is
                // never consulted.
                case BondReplaceNode _:
                    return false;
                case SmartNode smartNode:
                    hydrogenContainers = CountFromRSmart(smartNode.RSmart);
                    return false;
                case ExpressionNode expressionNode:
                {
                    foreach (var rNode in expressionNode.Nodes)
                    {
                        // Each hydrogen sub-node counts as one container, and nested counts are
                        // added on top.
                        if (NodeIsHydrogen(rNode, out var hydrogenContains)) hydrogenContainers++;
                        hydrogenContainers += hydrogenContains;
                    }

                    return false;
                }
                case ItemsNode itemsNode:
                {
                    foreach (var rSmart in itemsNode.Items)
                    {
                        hydrogenContainers += CountFromRSmart(rSmart);
                    }

                    return false;
                }
                default:
                    return node.IsHydrogenAtom;
            }
        }
    }
}
