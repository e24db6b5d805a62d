/*
 * Identity ordering that gives each atom its own position, so the result is 1, 2, …, Count.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization
{
    public class DummyOrder : IAtomConteinerOrder
    {
        public int[] OrderedAtoms(IEditableAtomsGraph molecule)
        {
            var molecules = new int[molecule.Count];

            for (int i = 0; i < molecule.Count; i++)
            {
                // Positions are 1-based: for three atoms the result is [1, 2, 3].
                molecules[i] = i+1;
            }

            return molecules;
        }
    }
}
