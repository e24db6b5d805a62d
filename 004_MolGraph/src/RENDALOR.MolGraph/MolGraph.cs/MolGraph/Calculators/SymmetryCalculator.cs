/*
 * Converts the symmetry classes from TopologicalOrder.Symmetry into one label per atom, in
 * molecule order. Each class is labelled by one plus the index of the first atom seen in it.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Algorithms.Cannonization.Topological;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Calculators
{
    public static class SymmetryCalculator
    {
        public static int[] Symmetry(this IEditableAtomsGraph molecule,
            IInvariantCalculator iCalculator = null)
        {
            var result = new int[molecule.Count];

            // Falls back to DefaultInvariantCalculator when no calculator is passed.
            iCalculator = iCalculator ?? new DefaultInvariantCalculator();
            var sym = TopologicalOrder.Symmetry(molecule, iCalculator);
            var dict = new Dictionary<int, int>();
            for (var i = 0; i < sym.Length; i++)
            {
                var subIndex = (int) sym[i];
                int index;
                if (dict.ContainsKey(subIndex))
                {
                    index = dict[subIndex];
                }
                else
                {
                    // Labels need not be consecutive: classes {5,3,5} give {1,2,1}, while {3,3,7}
                    // give {1,1,3}.
                    index = i + 1;
                    dict.Add((int) sym[i], index);
                }

                result[i] = index;
            }

            return result;
        }
    }
}
