using System;
using System.Linq;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.ValenceModel
{
    public partial class ImplicitValenceModifier : IAtomFreeValence
    {
        /// <summary>
        /// Sets the implicit hydrogens and the valent state of an atom from its bonds and charge (the valent states of each
        /// charge are in the element table). A bracket atom keeps the
        /// hydrogens written for it. An aromatic atom that gives a lone pair to its ring counts its ring bonds as single.
        /// </summary>
        /// <exception cref="ValenceException">The bonds fit no valent state of the element at its charge.</exception>
        public void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false)
        {
            // The flag is stored before any early return, so it is set even for an element with no
            // calculator.
            atom.ExplicitlyDefinedAtom = explicitlyDefinedAtom;
            // An element with no calculator takes its written hydrogens as implicit, and its
            // valent state is left unchanged.
            if (!_calculators.TryGetValue(atom.Element, out var calculator))
            {
                atom.HydrogensImplicit = atom.HydrogensExplicit;
                return;
            }

            // For a lone pair donor, each aromatic bond counts 1 and any other bond counts half
            // its code, with negative codes counted as 0.
            int explicitValence = atom.Aromatic && _aromaticAtomSingleB != null && _aromaticAtomSingleB.AromaticAtomWithSingleBonds(atom)
                ? atom.Links.Sum(x => x.Bond == BondType.Aromatic ? 1 : System.Math.Max(0, x.Bond.BondCode()) / 2) + atom.HydrogensExplicit
                : CalculateExplicitValence(atom);

            int valence = calculator.Calculate(atom, explicitValence);
            atom.ValentState = (ValentStates)valence;
            // An explicitly defined atom keeps its written hydrogens. Any other atom adds the
            // missing valence, never a negative amount.
            if (explicitlyDefinedAtom || (DefineOnlyExplictyDefinedAtom && atom.ExplicitlyDefinedAtom == true))
                atom.HydrogensImplicit = atom.HydrogensExplicit;
            else
                atom.HydrogensImplicit = atom.HydrogensExplicit + System.Math.Max(0, valence - explicitValence);
        }

        /// <summary>
        /// Valence left to an atom: its valent state for the bonds it has, less those bonds and its given hydrogens.
        /// </summary>
        public int GetFreeValence(IConnectedAtom atom, int usedCode, int hExplicit)
        {
            // Rounds half units up, e.g. a code of 3 gives 2.
            int used = (usedCode + 1) / 2;
            if (!_calculators.TryGetValue(atom.Element, out var calculator))
                return 0;
            int valence;
            try
            {
                valence = calculator.Calculate(atom, used + hExplicit);
            }
            catch (ValenceException)
            {
                return 0;
            }
            return valence - used - hExplicit;
        }
    }
}
