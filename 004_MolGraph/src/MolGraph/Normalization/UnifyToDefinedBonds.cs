using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// Gives every bond a defined order: an implicit (single or aromatic) bond becomes aromatic between two aromatic atoms,
    /// else single; the alternating double bonds of a Kekule form become double; a bond between single and double becomes aromatic.
    /// </summary>
    public class UnifyToDefinedBonds : ModifierBaseImplcs
    {
        public UnifyToDefinedBonds() : base("Bonds.Unify.Defined", 1)
        {
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            foreach (var atom in container)
            {
                foreach (var link in atom.Links.ToList())
                {
                    switch (link.Bond)
                    {
                        case BondType.SmartSingleOrAromatic:
                            atom.SetBond(link.ToAtom, atom.Aromatic && link.ToAtom.Aromatic ? BondType.Aromatic : BondType.Single);
                            break;
                        case BondType.DoubleAromatic:
                        case BondType.AltenativeDouble:
                            atom.SetBond(link.ToAtom, BondType.Double);
                            break;
                        case BondType.BetweenSingleAndDouble:
                            atom.SetBond(link.ToAtom, BondType.Aromatic);
                            break;
                    }
                }
            }
        }

        public override string Description()
        {
            return "Replaces implicit and alternating bonds with defined bond orders.";
        }
    }
}
