using System;
using System.Collections.Generic;
using System.Linq;

using RENDALOR.Extensions.Linq;
using RENDALOR.Extensions;

using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Permutation {
    /// <summary>
    ///     Executor of permutation node comparison
    /// </summary>
    internal static class NodePermutationExtension {
        /// <summary>
        /// Compares two atom bonds to known permutation
        /// </summary>
        /// <param name="bondList">the bond list to compare</param>
        /// <param name="maxIndex">The max index of the bond range</param>
        /// <param name="stateStore">Database of canonical search</param>
        /// <returns>Result of comparison</returns>
        public static int CompareNeigboursByPerm(IReadOnlyList<IAtomLink> bondList, int maxIndex, NodeHelperCanonize stateStore) {
            // Returns the list position of the neighbour with the highest Permutation rank within
            // 1..maxIndex - 1 per In, or -1 if none. Rank 0 never qualifies.
            int minLink = 0;
            int minLink2 = -1;
            for (int k = bondList.Count - 1; k >= 0; k--) {
                int bondNumber = bondList[k].ToAtom.Number;
                int permutation = stateStore.GetInfo(bondNumber).Permutation;
                if (permutation.In(1, maxIndex - 1) && permutation > minLink) {
                    minLink = permutation;
                    minLink2 = k;
                }
            }
            return minLink2;
        }

        /// <summary>
        /// Compares atom bond to LANLAREL index
        /// </summary>
        /// <param name="bondList">The atom bond list</param>
        /// <param name="maxIndex">The max index of the bond range</param>
        /// <param name="stateStore">Database of current bond search state</param>
        /// <returns>Result of comparison</returns>
        public static int CompareNeigboursByLANLARELIndex(IReadOnlyList<IAtomLink> bondList, int maxIndex, NodeHelperCanonize stateStore) {
            // Same scan as CompareNeigboursByPerm but over VistedIndex. Unvisited neighbours hold
            // 0 and never qualify.
            int minLink = 0;
            int minLink2 = -1;
            for (int k = bondList.Count - 1; k >= 0; k--) {
                int bondNumber = bondList[k].ToAtom.Number;
                int visIndex = stateStore.GetInfo(bondNumber).VistedIndex;
                if (visIndex.In(1, maxIndex - 1) && visIndex > minLink) {
                    minLink = visIndex;
                    minLink2 = k;
                }
            }
            return minLink2;
        }

        /// <summary>
        /// Compares the atom neighbours
        /// </summary>
        /// <param name="bondLANLAREL">The neighbours using LANLAREL search</param>
        /// <param name="bondPerm">The neighbours using known permutation</param>
        /// <param name="stateStore">Database of the current process of the search</param>
        /// <returns>Result of comparison</returns>
        public static int CompareNeighbours(IReadOnlyList<IAtomLink> bondLANLAREL, IReadOnlyList<IAtomLink> bondPerm, NodeHelperCanonize stateStore) {
            // Walks both neighbour lists from the highest rank downward, pairing the current visit
            // order with the optimum's permutation order. Example: current neighbours visited at 5
            // and 2, optimum neighbours ranked 5 and 3, same bond codes. 5 matches, the bound
            // drops to 5, then 2 versus 3 returns -1.
            int max2 = stateStore.CountStack;

            int minLink = CompareNeigboursByLANLARELIndex(bondLANLAREL, max2, stateStore);
            int minLink2 = CompareNeigboursByPerm(bondPerm, max2, stateStore);

            //Finding min from max to min
            while (minLink >= 0 && minLink2 >= 0) {
                int visIndex = stateStore.GetInfo(bondPerm[minLink2].ToAtom.Number).Permutation;
                int perIndex = stateStore.GetInfo(bondLANLAREL[minLink].ToAtom.Number).VistedIndex;
                if (visIndex == perIndex) {
                    if (bondPerm[minLink2].Bond.BondCode() == bondLANLAREL[minLink].Bond.BondCode()) {
                        // Lowering the bound to the matched rank makes the next scans find only
                        // the next lower neighbour on each side.
                        max2 = visIndex;
                        minLink = CompareNeigboursByLANLARELIndex(bondLANLAREL, max2, stateStore);
                        minLink2 = CompareNeigboursByPerm(bondPerm, max2, stateStore);
                    } else {
                        // Same rank but a different bond, so the bond code difference decides.
                        return -bondPerm[minLink2].Bond.BondCode() + bondLANLAREL[minLink].Bond.BondCode();
                    }
                } else {
                    return -visIndex + perIndex;
                }
            }
            if (minLink < 0 || minLink2 < 0) {
                // One side ran out first. An empty current side gives minLink2 + 1 > 0, an empty
                // optimum side gives -(minLink + 1) < 0, and both empty gives 0.
                return -minLink + minLink2;
            }

            return 0;
        }

        /// <summary>
        /// Compares the neighbours using LINQ syntax
        /// </summary>
        /// <param name="currentBond">The current bond in DSF search</param>
        /// <param name="bestBond">The optimal solution bond</param>
        /// <param name="stateStore">The state of solution</param>
        /// <returns>Result of comparison</returns>
        public static int CompareNeighboursLinq(IReadOnlyList<AtomLink> currentBond, IReadOnlyList<AtomLink> bestBond, NodeHelperCanonize stateStore) {
            int maxIndex = stateStore.Current.Count + 1; //The maxIndex to search 
            var DFSorder = currentBond //products a byte for bond index and position in the LANLAREL
            .Select(x => new { Link = x.Bond.BondCode(), CurrentPosition = stateStore.GetInfo(x.ToAtom.Number).VistedIndex })
            .Where(x => x.CurrentPosition.In(1, maxIndex)) //only valid to compare position i.e. the other atoms is already matched in previous 
            .DefaultIfEmpty(new { Link = 0, CurrentPosition = -1 }) // if empy list, set it default 
            .OrderByDescending(x => x.CurrentPosition).ToList(); //order the chare of each bond ans its indexes

            //produces a list of bond codes and the remairing solution that can be matched with the first molecule bond
            var bestDFSorder = bestBond
            .Select(x => new { Link = x.Bond.BondCode(), OptimalPosition = stateStore.GetInfo(x.ToAtom.Number).Permutation })
            .Where(x => x.OptimalPosition.In(1, maxIndex)).ToList(); //only greated than the maxindex because only highest solution exists i.e. 

            int result = 0;

            foreach (var currIter in DFSorder) {
                var bestPermIter = bestDFSorder.MaxBy((x) => x.OptimalPosition <= currIter.CurrentPosition, new { Link = 0, OptimalPosition = -1 });

                if (currIter.CurrentPosition != bestPermIter.OptimalPosition || currIter.Link != bestPermIter.Link) {
                    // A -1 sentinel on either side means that list has no matched neighbour, and
                    // the position difference then carries the sign.
                    if (bestPermIter.OptimalPosition < 0 || currIter.CurrentPosition < 0) {
                        return -currIter.CurrentPosition + bestPermIter.OptimalPosition;
                    }
                    // The position difference decides first, and the bond code difference only
                    // breaks a tie.
                    result = -bestPermIter.OptimalPosition + currIter.CurrentPosition;

                    if (result == 0) {
                        result = -currIter.Link + bestPermIter.Link;
                    }


                    if (result != 0) {
                        return result;
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Function for symmetry perception
        /// </summary>
        /// <param name="listNodesToCheck">Nodes that shoult be check to symmetry</param>
        /// <param name="comparer">Molecule comparer</param>
        /// <param name="statestore">State of current molecule permutation search as current index, optimum index etc.</param>
        private static void FindSymillarNodes(IEnumerable<IEditableConnectedAtom> listNodesToCheck, Comparison<IConnectedAtom> comparer, NodeHelperCanonize statestore) {
            // Tries each unvisited node as the next step, skipping a node whose Sym equals that of
            // the last node tried, so symmetric alternatives lying next to each other are searched
            // once. previousSym starts at 0, so nodes with Sym 0 are skipped until another class
            // has been tried.
            int previousSym = 0;

            foreach (IEditableConnectedAtom symNext in listNodesToCheck) {
                var symInfo = statestore.GetInfo(symNext.Number);
                if (symInfo.Sym != previousSym && symInfo.VistedIndex == 0) {
                    symNext.Canonize(comparer, statestore);
                    previousSym = statestore.GetInfo(symNext.Number).Sym;
                }
            }
        }

        /// <summary>
        /// Determes a canonical solution using depth searching approach tehnique
        /// </summary>
        /// <param name="node">The node to start a search process with</param>
        /// <param name="comparer">The comparing function</param>
        /// <param name="stateStore">The state of the permutation search</param>
        public static void Canonize(this IEditableConnectedAtom node, Comparison<IConnectedAtom> comparer, NodeHelperCanonize stateStore) {
            // Branch-and-bound step: a node extends the current order only if it is not worse than
            // the optimum's node at the same position.
            int result = 0;
            if (!stateStore.OptimumFound) {
                IEditableConnectedAtom optimumNode = stateStore.GetNodeFromOptimumToCompareWithCurrent();
                result = comparer(node, optimumNode);
                if (result == 0) {
                    result = CompareNeighbours(node.Links, optimumNode.Links, stateStore);
                    if (result < 0) {
                        stateStore.Counter++;
                    }
                }

            } else {
                // The current prefix already beats the optimum, so every node is accepted without
                // comparison.
                result = -1;
            }



            // A positive result prunes this branch, because the node would make the order worse
            // than the optimum.
            if (result <= 0) {
                // Equality keeps comparing against the optimum at deeper levels, while a strict
                // win stops further comparisons in this branch.
                stateStore.OptimumFound = (result < 0);
                stateStore.PushCurrent(node);
                // Stores a 1-based position in the current order. 0 is reserved for unvisited,
                // which the neighbour scans and FindSymillarNodes rely on.
                stateStore.GetInfo(node.Number).VistedIndex = stateStore.Current.Count;
                if (stateStore.AllAtomsAreVisited()) {
                    stateStore.CheckSolution();
                } else {
                    var listNodesToCheck = stateStore.GetUnvisitedNeighboursFromCurrentSolution();
                    if (listNodesToCheck != null) {
                        FindSymillarNodes(listNodesToCheck, comparer, stateStore);
                    } else {
                        // On null, falls back to scanning every atom of the molecule.
                        // FindSymillarNodes still tries only unvisited ones.
                        FindSymillarNodes(stateStore.Molecule, comparer, stateStore);
                    }
                }
                // Undoes the push in reverse order, so the store is back to its earlier state
                // before the caller tries its next candidate.
                stateStore.GetInfo(node.Number).VistedIndex = 0;
                stateStore.PopCurrent();
            }
        }
    }
}
