using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Topological
{
    /// <summary>
    /// Ranks of atoms refined over their neighbourhoods (extended connectivity).
    /// </summary>
    public static class TopologicalOrder
    {
        /// <summary>
        /// Symmetry classes: atoms with the same rank cannot be told apart in the graph.
        /// </summary>
        public static long[] Symmetry(IEditableAtomsGraph molecule, IInvariantCalculator calculator)
        {
            // Each invariant becomes a one-element key, so equal invariants share a starting rank.
            return Refine(molecule, Rank(calculator.Determine(molecule).Select(x => new[] { x }).ToList()));
        }

        /// <summary>
        /// Refines ranks (1 = lowest) by the ranks of the neighbours and the bonds to them until no class splits.
        /// </summary>
        internal static long[] Refine(IEditableAtomsGraph molecule, long[] ranks)
        {
            // Maps each atom to its position so neighbour ranks can be looked up; a repeated atom
            // makes Add throw.
            var index = new Dictionary<IConnectedAtom, int>();
            for (int i = 0; i < molecule.Count; i++)
                index.Add(molecule[i], i);
            int classes = ranks.Distinct().Count();
            while (true)
            {
                var keys = new List<long[]>();
                for (int i = 0; i < molecule.Count; i++)
                {
                    // Rank times 16 plus bond code: the rank dominates while bond codes stay below
                    // 16, e.g. rank 3 with code 2 gives 50.
                    var neighbours = molecule[i].Links
                        .Select(x => ranks[index[x.ToAtom]] * 16 + x.Bond.BondCode())
                        .OrderBy(x => x);
                    // The atom's own rank leads the key, so refinement only splits classes and
                    // never merges or reorders them.
                    keys.Add(new[] { ranks[i] }.Concat(neighbours).ToArray());
                }
                var refined = Rank(keys);
                int refinedClasses = refined.Distinct().Count();
                // Because classes only split, an unchanged class count means an unchanged
                // partition.
                if (refinedClasses == classes)
                    return ranks;
                ranks = refined;
                classes = refinedClasses;
            }
        }

        /// <summary> Dense ranks (from 1) of keys compared element by element. </summary>
        internal static long[] Rank(IList<long[]> keys)
        {
            // OrderBy is stable, so equal keys keep their index order.
            var order = Enumerable.Range(0, keys.Count).OrderBy(i => keys[i], KeyComparer.Instance).ToList();
            var ranks = new long[keys.Count];
            long rank = 0;
            for (int k = 0; k < order.Count; k++)
            {
                // Equal keys share a rank and the next distinct key gets one more: keys [5], [2],
                // [5] give 2, 1, 2.
                if (k == 0 || KeyComparer.Instance.Compare(keys[order[k - 1]], keys[order[k]]) != 0)
                    rank++;
                ranks[order[k]] = rank;
            }
            return ranks;
        }

        internal sealed class KeyComparer : IComparer<long[]>
        {
            public static readonly KeyComparer Instance = new KeyComparer();

            public int Compare(long[] x, long[] y)
            {
                // Compares element by element; when one key is a prefix of the other, the shorter
                // comes first.
                for (int i = 0; i < System.Math.Min(x.Length, y.Length); i++)
                {
                    int c = x[i].CompareTo(y[i]);
                    if (c != 0) return c;
                }
                return x.Length.CompareTo(y.Length);
            }
        }
    }

    /// <summary>
    /// Canonical atom order: invariants refined over the graph; ties broken one at a time, each followed by refinement.
    /// </summary>
    public class Topological2 : IAtomConteinerOrder
    {
        private readonly IInvariantCalculator _calculator;

        public Topological2(IInvariantCalculator calculator)
        {
            _calculator = calculator;
        }

        /// <returns>Rank of each atom, 1 = first.</returns>
        public int[] OrderedAtoms(IEditableAtomsGraph molecule)
        {
            var ranks = TopologicalOrder.Symmetry(molecule, _calculator);
            // The costlier stereo path runs only when some atom has a defined parity.
            bool stereo = molecule.Any(x => x.Parity != Parity.None && x.Parity != Parity.Unspecified);
            return (stereo ? StereoComplete(molecule, ranks) : Complete(molecule, ranks)).Select(x => (int)x).ToArray();
        }

        /// <summary>
        /// Ranks with each remaining tie broken so that the parities read in the final order are lowest: where the atoms
        /// of the lowest tied class give different parities (symmetric atoms of opposite parities, meso compounds),
        /// each is followed to its end; else the first is taken.
        /// </summary>
        private static long[] StereoComplete(IEditableAtomsGraph molecule, long[] ranks)
        {
            while (ranks.Distinct().Count() < ranks.Length)
            {
                long tied = ranks.GroupBy(x => x).Where(g => g.Count() > 1).Min(g => g.Key);
                var splits = Enumerable.Range(0, ranks.Length).Where(i => ranks[i] == tied).Select(i => Split(molecule, ranks, i)).ToList();
                var keys = splits.Select(x => ParitiesInOrder(molecule, Complete(molecule, x))).ToList();
                // When every candidate gives the same parity sequence the choice is irrelevant and
                // the first is kept. Otherwise each branch is completed recursively, so work
                // multiplies with every such class.
                if (keys.Any(x => TopologicalOrder.KeyComparer.Instance.Compare(x, keys[0]) != 0))
                    return splits.Select(x => StereoComplete(molecule, x)).MinBy(x => ParitiesInOrder(molecule, x), TopologicalOrder.KeyComparer.Instance);
                ranks = splits[0];
            }
            return ranks;
        }

        /// <summary> Ranks with one atom put before the others of its class, refined. </summary>
        private static long[] Split(IEditableAtomsGraph molecule, long[] ranks, int chosen)
        {
            // Doubling opens a gap below each class, so the chosen atom alone sits between its
            // class and the one before: ranks 1, 2, 2 become 2, 4, 4, then 2, 3, 4 with the chosen
            // atom at 3.
            var split = ranks.Select(x => x * 2).ToArray();
            split[chosen] -= 1;
            return TopologicalOrder.Refine(molecule, TopologicalOrder.Rank(split.Select(x => new[] { x }).ToList()));
        }

        /// <summary> Ranks with each remaining tie broken by the first atom of the lowest tied class. </summary>
        private static long[] Complete(IEditableAtomsGraph molecule, long[] ranks)
        {
            while (ranks.Distinct().Count() < ranks.Length)
            {
                long tied = ranks.GroupBy(x => x).Where(g => g.Count() > 1).Min(g => g.Key);
                // Array.IndexOf picks the atom of lowest index in the tied class.
                ranks = Split(molecule, ranks, Array.IndexOf(ranks, tied));
            }
            return ranks;
        }

        /// <summary> Parities of the atoms of a copy sorted by the ranks (each parity turned to the new order). </summary>
        private static long[] ParitiesInOrder(IEditableAtomsGraph molecule, long[] ranks)
        {
            // Sorts a clone so the caller's atom order is untouched; the ranks must be distinct
            // for the order to be definite.
            var copy = molecule.Clone();
            var rank = new Dictionary<IConnectedAtom, long>();
            for (int i = 0; i < copy.Count; i++)
                rank.Add(copy[i], ranks[i]);
            copy.Sort((x, y) => rank[x].CompareTo(rank[y]));
            return copy.Select(x => (long)x.Parity).ToArray();
        }
    }
}
