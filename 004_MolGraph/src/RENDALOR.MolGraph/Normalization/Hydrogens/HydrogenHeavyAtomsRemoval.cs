/*
 * Folds uncharged hydrogen atoms bonded to heavier atoms into those atoms' hydrogen counts and
 * deletes them from the graph; Modify leaves RSmart query graphs untouched.
 */
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.Smart;

namespace RENDALOR.MolGraph.Normalization.Hydrogens
{
    public class HydrogenHeavyAtomsRemoval : HydrogenTransform
    {
        private void RemoveHeavyHydrogens(IEditableAtomsGraph container)
        {
            // Leaves the graph as is when every atom is an H, H_P, H_M or H_2 element, so a graph
            // made only of hydrogens is not changed.
            if (container.All(atom =>
                !(atom.Element != ChemicalElement.H && atom.Element != ChemicalElement.H_P &&
                  atom.Element != ChemicalElement.H_M) || (atom.Element == ChemicalElement.H_2))) return;

            for (int i = container.Count - 1; i >= 0; i--)
            {
                var atom = container[i];

                if (atom.Element == ChemicalElement.H)
                    continue;

                for (int j = atom.Links.Count - 1; j >= 0; j--)
                {
                    var link = atom.Links[j];

                    if (link.ToAtom.Element != ChemicalElement.H || link.ToAtom.Charge != Declarations.AtomQualifiers.Charges.None) continue;

                    // Only the heavy atom's side of the link is removed; the hydrogen's link back
                    // remains and marks it for the removal after the loop.
                    atom.RemoveLink(link);

                    atom.HydrogensExplicit++;
                    atom.HydrogensImplicit++;
                }
            }

            // Hydrogens bonded only to other hydrogens, and charged ones, survive this filter.
            container.Remove(x => x.Element == ChemicalElement.H && x.Charge == Declarations.AtomQualifiers.Charges.None &&
                                  x.Links.Any(y => y.ToAtom.Element != ChemicalElement.H));
        }

        public IEditableAtomsGraph Remove(IEditableAtomsGraph container)
        {
            RemoveHeavyHydrogens(container);
            return container;
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            switch (container)
            {
                case RSmart _:
                    return;
                default:
                    RemoveHeavyHydrogens(container);
                    break;
            }
        }

        public override string Description()
        {
            return "Moves heavy hydrogens as explicit hydrogens.";
        }

        public HydrogenHeavyAtomsRemoval() : base("Hydrogens.Discrete.Remover", 1)
        {
        }
    }
}
