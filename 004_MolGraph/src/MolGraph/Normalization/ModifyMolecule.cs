using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.RingModel.HuckelRules;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// First step of the input flows: defines the valent state and implicit hydrogens of every atom
    /// (<see cref="DefineValenceAndHydrogens"/>); an atom given explicitly (bracket atom) keeps the hydrogens written for it.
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
                DefineAtom(atom, atom.ExplicitlyDefinedAtom == true);
            }
        }
    }
}
