/*
 * Applies the inherited DefineAtom step of the implicit valence model to each atom, setting its
 * valence and hydrogens in place. It works either over a whole editable graph or over an
 * adjacent-atom container, where each atom's flag comes from a NodeHelper lookup.
 */
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Collections;
using RENDALOR.MolGraph.ValenceModel;

namespace RENDALOR.MolGraph.Normalization

{
    public class DefineValenceAndHydrogens : RENDALOR.MolGraph.ValenceModel.ImplicitValenceModifier
    {
        public DefineValenceAndHydrogens(IAromaticAtomSingleBonds aromaticAtomDef, bool countChargeAsUsedValence = false) : base(aromaticAtomDef, countChargeAsUsedValence, false)
        {
        }
        public override void Modify(RENDALOR.MolGraph.Declarations.IEditableAtomsGraph container)
        {
            foreach (var atom in container)
            {
                // Every atom gets false here, while the adjacent-container overload takes the flag
                // per atom.
                DefineAtom(atom, false);
            }
        }
        private bool IsDefined(RENDALOR.MolGraph.Declarations.IEditAtom atom)
        {
            return atom.HydrogensExplicit > 0 || atom.Charge != 0;
        }
        public RENDALOR.MolGraph.Declarations.Collections.AtomAdjacentContainer Modify(RENDALOR.MolGraph.Declarations.Collections.AtomAdjacentContainer container, NodeHelper<RENDALOR.MolGraph.Declarations.IEditableConnectedAtom, bool> nodeInfo)
        {
            foreach (RENDALOR.MolGraph.Declarations.IEditableConnectedAtom atom in container)
            {
                // The same container instance is returned, with its atoms changed in place.
                DefineAtom(atom, nodeInfo.GetInfo(atom));
            }
            return container;
        }
    }
}
