/*
 * Random ordering that draws the 1-based atom positions one at a time, without replacement, from a
 * shrinking pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Algorithms.Cannonization.Permutation;


namespace RENDALOR.MolGraph.Algorithms.Cannonization
{
    internal class RandomOrder : IAtomConteinerOrder
    {
        public int[] OrderedAtoms(IEditableAtomsGraph molecule)
        {
            var molecules = new int[molecule.Count];

            // Pool of candidates 1..Count; each draw removes one, so every position appears
            // exactly once in the result.
            var index = new List<int>();
            for (int i = 0; i < molecules.Length; i++)
            {
                index.Add(i + 1);
            }

            // Seeded by the runtime default, so repeated calls give different orders.
            var rnd = new Random();

            var d = 0;

            do
            {
                // For example, with pool [1, 2, 3], a draw of 1 writes 2 and leaves [1, 3].
                var indexmol = rnd.Next(index.Count);

                molecules[d++] = index[indexmol];

                index.RemoveAt(indexmol);

            } while (index.Count > 0);

            return molecules;
        }
    }
}
