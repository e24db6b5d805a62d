using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// Older reading of atoms: an atom counts as fully written (no implicit hydrogens) only when it has a charge
    /// or explicit hydrogens, not for its brackets alone; every other atom gets hydrogens up to its valent state.
    /// </summary>
    public class LegacyValenceModifier : IDefineAtomImplicitQualifiers
    {
        private readonly ImplicitValenceModifier _modifier;

        public LegacyValenceModifier(IAromaticAtomSingleBonds aromaticAtomDef, bool countChargeAsUsedValence)
        {
            _modifier = new ImplicitValenceModifier(aromaticAtomDef, countChargeAsUsedValence, false);
        }

        public void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false)
        {
            _modifier.DefineAtom(atom, atom.Charge != Charges.None || atom.HydrogensExplicit > 0);
        }
    }
}
