/*
 * Supplies an ordering of a graph's atoms as an integer array.
 */
namespace RENDALOR.MolGraph.Declarations
{
    public interface IAtomConteinerOrder
    {
        int[] OrderedAtoms(IEditableAtomsGraph molecule);
    }
}
