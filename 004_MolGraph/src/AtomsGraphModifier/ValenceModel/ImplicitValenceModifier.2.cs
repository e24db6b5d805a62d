using System;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.ValenceModel
{
    public partial class ImplicitValenceModifier : IAtomFreeValence
    {
        /// <summary>
        /// Valence the bonds and explicit hydrogens of an atom use. An aromatic atom that has only single bonds
        /// in a Kekule form (pyrrole N-H, furan O, thiophene S, pyridone C=O) counts its aromatic bonds as single,
        /// other aromatic atoms count them as 1.5.
        /// </summary>
        private int ExplicitValence(IEditableConnectedAtom atom)
        {
            if (!atom.Aromatic || _aromaticAtomSingleB == null || !_aromaticAtomSingleB.AromaticAtomWithSingleBonds(atom))
            {
                return CalculateExplicitValence(atom);
            }
            int valence = atom.HydrogensExplicit;
            foreach (var link in atom.Links)
            {
                valence += link.Bond == BondType.Aromatic ? 1 : System.Math.Max(0, link.Bond.BondCode()) / 2;
            }
            return valence;
        }

        /// <summary>
        /// Sets implicit hydrogens and valent state of the atom: the lowest valent state of its element at its charge
        /// that holds its bonds; the hydrogens fill the rest. An explicitly defined atom (a bracket atom) keeps the
        /// hydrogens written with it, except silicon without written hydrogens.
        /// </summary>
        /// <exception cref="ValenceException">The bonds fit no valent state</exception>
        public void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false)
        {
            if (DefineOnlyExplictyDefinedAtom && !explicitlyDefinedAtom)
            {
                return;
            }
            int explicitValence = ExplicitValence(atom);
            if (!GetCalculator(atom, out var calculator))
            {
                atom.HydrogensImplicit = 0;
                atom.ValentState = (ValentStates)explicitValence;
                return;
            }

            int valence = calculator.Calculate(atom, explicitValence);
            bool assignHydrogens = !explicitlyDefinedAtom
                                   || ShouldAssignImplicitHydrogens(atom.Element) && atom.HydrogensExplicit == 0 && atom.Charge == Charges.None;
            atom.HydrogensImplicit = assignHydrogens ? valence - explicitValence : 0;
            atom.ValentState = (ValentStates)(assignHydrogens ? valence : explicitValence);
        }

        /// <summary>
        /// Bonds the atom can still form: its valent state (or the lowest one that holds its bonds and explicit hydrogens)
        /// less the bonds it has.
        /// </summary>
        public int GetFreeValence(IConnectedAtom atom, int usedCode, int hExplicit)
        {
            int used = usedCode / 2;
            int valence = (int)atom.ValentState;
            if (valence <= 0)
            {
                if (!GetCalculator(atom, out var calculator))
                {
                    return 0;
                }
                try
                {
                    valence = calculator.Calculate(atom, used + hExplicit);
                }
                catch (ValenceException)
                {
                    return 0;
                }
            }
            return System.Math.Max(0, valence - used);
        }
    }
}
