/*
 * Clears the explicit hydrogen count of each atom in a graph when that count would not lift the
 * atom's covalence past its first allowed valent state. The count is kept on stereo atoms, on
 * atoms with a chemical class and on atoms the preserve check flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.RingModel;

namespace RENDALOR.MolGraph.Normalization.Hydrogens
{
    public class HydrogensExplicitRemoval : HydrogenTransform
    {
        readonly IAtomValentStates _freeValenceChecker;

        private bool ModifyAtom(IEditableConnectedAtom atom)
        {
            if (atom.HydrogensExplicit == 0)
            {
                return false;
            }

            if (atom.AAtomWSBondsPreserveHydrogen()) return false;
            if ((int)atom.ValentState <= 0) return false;
            var normalValence = _freeValenceChecker.NormalValence(atom);
            // Atoms with no known normal valence, or already above it, are left alone.
            if (normalValence == null || (int)atom.ValentState > normalValence) return false;

            var atomValentStates = _freeValenceChecker.AtomValentStates(atom);
            var usedCovalentBondsCode = atom.UsedCovalentBondsCode();

            // Example: a bond code of 6 with one explicit and no implicit hydrogens gives (6+2)/2
            // = 4 and (6+0)/2 = 3, so covalence is 4.
            var numCurrentlyExplicit = (usedCovalentBondsCode + atom.HydrogensExplicit * 2) / 2;
            var numCurrentlyImplicit = (usedCovalentBondsCode + atom.HydrogensImplicit * 2) / 2;

            var covalence = System.Math.Max(numCurrentlyExplicit, numCurrentlyImplicit);
            var gNewValence = atomValentStates.FirstOrDefault(x => x >= covalence);

            // Gives up when the smallest fitting valent state is not the first in the list; when
            // none fits, FirstOrDefault yields 0 and that value is looked up instead.
            if (atomValentStates.ToList().IndexOf(gNewValence) > 0) return false;

            if (atom.Parity != Declarations.AtomQualifiers.Parity.None && atom.Parity != Declarations.AtomQualifiers.Parity.Unspecified)
            {
                return false;
            }

            if (atom.ChemicalClass != 0)
            {
                return false;
            }

            // Only the explicit count is reset; HydrogensImplicit keeps its value.
            atom.HydrogensExplicit = 0;
            return false;
        }

        public HydrogensExplicitRemoval(IAtomValentStates valenceChecker) : base("Hydrogens.Explicit.Remover", 1)
        {
            _freeValenceChecker = valenceChecker;
        }

        private void RemoveUnusedImplicitHydrogens(IEnumerable<IEditableConnectedAtom> container)
        {
            foreach (var atom in container)
            {
                ModifyAtom(atom);
            }
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            RemoveUnusedImplicitHydrogens(container);
        }

        public override string Description()
        {
            return "Remove explicit hydrogens if they do not change current valence.";
        }
    }
}
