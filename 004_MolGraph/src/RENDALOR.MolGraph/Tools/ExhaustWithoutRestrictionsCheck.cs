/*
 * Reports which top-level masks and queries of a ComplexSearch contain an ExhaustNode whose total
 * and per-item usage counts are both unrestricted. Nested complex searches and the item graphs of
 * ItemsNode are searched recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Search;
using RENDALOR.MolGraph.Search.Topological;
using RENDALOR.MolGraph.Smart;
using RENDALOR.MolGraph.Smart.SearchNodes;

namespace RENDALOR.MolGraph.Tools
{

    public class ExhaustWithoutRestrictionsCheck
    {
        /// <summary>
        /// Finds 'Exhaust' without its usage count and width
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public string GetReport(ComplexSearch target)
        {
            // Positions are 1-based: masks 1 and 3 and query 2 flagged give "mask(s):
            // 1,3;query(s): 2", and nothing flagged gives an empty string.
            var result = new List<string>();

            var masks = new List<int>();
            for (int i = 0; i < target.Masks.Count; i++)
            {
                if (HasExhaustWithoutRestrictions(target.Masks[i])) masks.Add(i + 1);
            }
            if (masks.Any()) result.Add("mask(s): " + string.Join(",", masks));

            var queries = new List<int>();
            for (int i = 0; i < target.Queries.Count; i++)
            {
                if (HasExhaustWithoutRestrictions(target.Queries[i])) queries.Add(i + 1);
            }
            if (queries.Any()) result.Add("query(s): " + string.Join(",", queries));

            return string.Join(";", result);
        }

        private bool HasExhaustWithoutRestrictions(IFragmentSearch search)
        {
            switch (search)
            {
                // A nested ComplexSearch is flagged as a whole if any of its masks or queries is,
                // so its hits are reported under the parent's position.
                case ComplexSearch complex: return complex.Masks.Any(HasExhaustWithoutRestrictions) || complex.Queries.Any(HasExhaustWithoutRestrictions);
                case CyclesSearch _: return false;
                case PredefinedSearch _: return false;
                case RSmart smartS: return HasExhaustWithoutRest(smartS);
            }

            // Any other implementation throws instead of returning false.
            throw new ArgumentException($"Unknown IFragmentSearch implementation: {search.GetType()}");
        }

        bool HasExhaustWithoutRest(RSmart smartS)
        {
            foreach (var node in smartS)
            {
                if (node is ExhaustNode exhaustNode)
                {
                    // Both AllPossible flags must be set; a limit on either count is enough for
                    // the node to pass.
                    if (exhaustNode.UsedTotalCount.AllPossible && exhaustNode.UsedItemsCount.AllPossible)
                        return true;
                }

                if (node is ItemsNode itemNode)
                {
                    if (itemNode.Items.Any(HasExhaustWithoutRest)) return true;
                }
            }

            return false;
        }
    }
}
