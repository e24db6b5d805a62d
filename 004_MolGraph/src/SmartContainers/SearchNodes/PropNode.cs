using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Query atom with SMARTS bracket primitives (charge, H count, ...).
    /// </summary>
    public class PropNode : RNode
    {
        public PropNode(ChemicalElement element, SmartAtomAromacity aromacity) : base(element, aromacity)
        {
            Properties = new SmartPropertyBucket();
        }

        public PropNode(PropNode node) : base(node)
        {
            Properties = (SmartPropertyBucket)node.Properties.Clone();
            PutSelfBracket = node.PutSelfBracket;
        }

        public SmartPropertyBucket Properties { get; set; }

        /// <summary> The atom is written in brackets. </summary>
        public bool PutSelfBracket { get; set; }

        /// <summary> SMARTS of the atom alone: [prefix symbol suffix]. </summary>
        public virtual string DaylightSMILESWithoutBonds()
        {
            string text = Properties.GetPrefix() + Element.Symbol(Aromatic) + Properties.GetSuffix();
            return PutSelfBracket || Properties.Count > 0 ? "[" + text + "]" : text;
        }

        public override bool CanMatch(IAtom other)
        {
            return base.CanMatch(other) && Properties.CanMatch(other);
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new PropNode(this);
        }
    }
}
