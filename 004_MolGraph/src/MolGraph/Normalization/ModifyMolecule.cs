using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.RingModel;
using RENDALOR.MolGraph.RingModel.HuckelRules;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// First step of the input flows: defines the valent state and implicit hydrogens of every atom
    /// (<see cref="DefineValenceAndHydrogens"/>); an atom given explicitly (bracket atom) keeps the hydrogens written for it,
    /// also when an earlier pass of a flow has dropped them as redundant. Then the rings are put in their aromatic form, so
    /// that a Kekulé and an aromatic text of one structure give one molecule.
    /// </summary>
    public class ModifyMolecule : DefineValenceAndHydrogens
    {
        public ModifyMolecule() : base(new HuckelRuleRevised(true), true)
        {
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            foreach (var atom in container)
            {
                if (atom.ExplicitlyDefinedAtom == true)
                    atom.HydrogensExplicit = System.Math.Max(atom.HydrogensExplicit, atom.HydrogensImplicit);
                DefineAtom(atom, atom.ExplicitlyDefinedAtom == true);
            }
            FactoryRingModel.DefaultRingModel().Aromatize(container);
        }
    }
}
