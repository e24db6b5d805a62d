using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Node standing for a bond of a query: it carries the bond and matches no atom.
    /// </summary>
    public class BondReplaceNode : RNode
    {
        public BondReplaceNode(BondConcept bond) : base(ChemicalElement.X, SmartAtomAromacity.Any)
        {
            Bond = bond;
        }

        public BondReplaceNode(BondReplaceNode node) : base(node)
        {
            Bond = node.Bond;
        }

        public BondConcept Bond { get; }

        public override bool CanMatch(IAtom other)
        {
            return false;
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new BondReplaceNode(this);
        }
    }
}
