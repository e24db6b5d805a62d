/*
 * Returns true for any atom whose element is outside ChemicalElementsConsts.InOrganicSet. For an
 * element in that set, it returns true only for an aromatic nitrogen with exactly two links,
 * neither of them double.
 */
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel
{
    public static class  PreserveExplicitHydrogen
    {
        public static bool AAtomWSBondsPreserveHydrogen(this IConnectedAtom atom)
        {
            var inorganicAtoms = ChemicalElementsConsts.InOrganicSet;
            if (!inorganicAtoms.Contains(atom.Element))
            {
                return true;
            }
            if (!atom.Aromatic)
            {
                return false;
            }
            return atom.Links.Count == 2 && atom.Element == ChemicalElement.N && atom.Links.FirstOrDefault(x => x.Bond == BondType.Double) == null;
        }
    }
}
