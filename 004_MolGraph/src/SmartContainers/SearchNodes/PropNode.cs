using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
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
            bool anyAtom = Element == ChemicalElement.X && Aromacity == SmartAtomAromacity.Any && Properties.Count > 0;
            string text = Properties.GetPrefix() + (anyAtom ? "" : SmartSymbol()) + Parity.ToDayligth() + Properties.GetSuffix() + (ChemicalClass > 0 ? ":" + ChemicalClass : "");
            return PutSelfBracket || Properties.Count > 0 || text != SmartSymbol() || text.StartsWith("#") ? "[" + text + "]" : text;
        }

        /// <summary> The element as SMARTS writes it: *, A, a for any atom, #n when aromaticity is open. </summary>
        internal string SmartSymbol()
        {
            if (Element == ChemicalElement.X)
                return Aromacity == SmartAtomAromacity.Aromatic ? "a" : Aromacity == SmartAtomAromacity.Aliphatic ? "A" : "*";
            if (Aromacity == SmartAtomAromacity.Any)
                return "#" + (int)Element;
            return Element.Symbol(Aromatic);
        }

        public override string ToDaylightSMILES()
        {
            return DaylightSMILESWithoutBonds();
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
