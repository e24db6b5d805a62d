/*
 * Collects, in graph order, the atoms of a screen with positive free covalent valence, so reactant
 * and product attachment points can be paired by position.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Collections;

namespace RENDALOR.MolGraph.Reactions
{
    public class FreeValence : AtomAdjacentContainer

    {
        public FreeValence(IEditableAtomsGraph screen)
        {
            foreach (IEditableConnectedAtom atom in screen)
                if (atom.FreeCovalentValence() > 0)
                    Add(atom, false);
        }
        /// <summary>
        /// Rebuilds the set by filtering this container's own atoms again.
        /// </summary>
        public override IEditableAtomsGraph Clone()
        {
            return new FreeValence(this);
        }
    }
}
