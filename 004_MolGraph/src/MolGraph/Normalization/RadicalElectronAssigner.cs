using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// Marks as radical a non-aromatic atom whose bonds and hydrogens leave free valence (e.g. [CH3], [CH2], [O]):
    /// one free valence gives one unpaired electron, two or more give two.
    /// </summary>
    public class RadicalElectronAssigner : ModifierBaseImplcs
    {
        public RadicalElectronAssigner() : base("Atom.Radical.Assign", 1)
        {
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            var freeValence = FactoryAtomConfig.GetAtomFreeValenceDef();
            foreach (var atom in container)
            {
                if (atom.Aromatic || atom.Radical != Radical.none) continue;
                var free = freeValence.GetFreeValence(atom, atom.UsedCovalentBondsCode(), atom.HydrogensImplicit);
                if (free > 0)
                    atom.Radical = free == 1 ? Radical.one : Radical.two;
            }
        }

        public override string Description()
        {
            return "Assigns radical electrons to atoms with free valence.";
        }
    }
}
