using System;
using RENDALOR.Extensions.Linq;
using RENDALOR.Extensions;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Permutation {
    /// <summary>
    ///     Class performing a minimal permutation search
    /// </summary>
    public class MinimumPermutation : IAtomConteinerOrder {
        /// <summary>
        /// The default reordering (gives a deterministic permutation)
        /// </summary>
        /// <param name="mol">The molecule to reorder</param>
        /// <param name="comparer">The deterministic comparer to use</param>
        /// <returns>The array of permutation indexes</returns>
        public static int[] FindMinimumPermutation(IEditableAtomsGraph mol, Comparison<IConnectedAtom> comparer) {
            var nodeInhelper = new NodeHelperCanonize(mol);
            // Start atoms are then tried in comparer order, and each search starts from the first
            // remaining atom in that order.
            mol.Sort(comparer);
            int r = 0;
            foreach (IEditableConnectedAtom node in mol) {
                // A nonzero FinalSym marks an atom whose symmetry class already served as a start,
                // so it is not searched again.
                if (nodeInhelper.GetInfo(node.Number).FinalSym != 0) {
                    continue;
                }
                r++;
                node.Canonize(comparer, nodeInhelper);
                // Marks this start atom's whole symmetry class as done, so equivalent atoms later
                // in the sorted order are skipped above.
                nodeInhelper.GetInfo(nodeInhelper.GetSymIndex(node.Number)).FinalSym = -1;
            }
            var permutation = new int[mol.Count];
            for (int i = 0; i < nodeInhelper.Count; i++) {
                // Entry i belongs to the atom at sorted position i, not to the atom whose Number
                // is i.
                permutation[i] = (nodeInhelper.GetPermutationIndex((mol[i]).Number));
            }
            return permutation;
        }

        /// <summary>
        ///     Performs permutation search
        /// </summary>
        /// <param name="molecule">Molecule to reorder</param>
        /// <returns>
        ///     Array of permutation indexes
        /// </returns>
        public int[] OrderedAtoms(IEditableAtomsGraph molecule) {
            return FindMinimumPermutation(molecule, NodeComparer.ByAtomChargeValenceAromacityNeihbours);
        }
    }
}
