/*
 * Produces the SMILES text for one atom. Atoms with an isotope, charge, radical, defined parity or
 * explicit hydrogens get a bracket form built from isotope, element symbol, charge, parity and
 * implicit hydrogen count, with no atom-class suffix. All other atoms get the plain element
 * symbol.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.SMILES
{
    public class DaylightSmilesSkipChemicalClass : ISMILESCodeProvider
    {
        public DaylightSmilesSkipChemicalClass()
        {
        }
        public string GetSMILESCode(IConnectedAtom atom)
        {
            var isMarkedAtom = atom.Isotope > 0 || atom.Charge.ToInt() != 0 || atom.Radical != Radical.Undefined || atom.Parity.IsDefined() || atom.HydrogensExplicit != 0;
            if (isMarkedAtom)
            { return "[" + ((Isotope)(int)atom.Isotope).ToOasisQualifier() + atom.Element.Symbol(atom.Aromatic) + atom.Charge.ToDaylight() + atom.Parity.ToDayligth() + ((Hydrogens)atom.HydrogensImplicit).ToDayligth() + "]"; }

            return atom.Element.ToSMILES(atom.Aromatic);
        }
    }
}
