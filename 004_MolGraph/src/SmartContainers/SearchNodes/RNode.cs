using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Atom of a SMARTS query: an element (X for any) with a SMARTS aromaticity and dangling bonds to other query parts.
    /// </summary>
    public class RNode : AtomAdjacent, ISmartConnectedAtom
    {
        private readonly List<RBond> _bondsLeft = new List<RBond>();
        private readonly List<RBond> _bondsRight = new List<RBond>();

        /// <summary>
        /// Parity of the query atom with the order of the neighbours it was given for (atom numbers).
        /// </summary>
        public class StoredParity
        {
            public List<int> LinkOrder { get; set; }

            public Parity Parity { get; set; }
        }

        public RNode(ChemicalElement element, SmartAtomAromacity aromacity) : base(element)
        {
            Aromacity = aromacity;
            Aromatic = aromacity == SmartAtomAromacity.Aromatic;
        }

        public RNode(RNode node) : base(node)
        {
            Aromacity = node.Aromacity;
            _bondsLeft.AddRange(node._bondsLeft);
            _bondsRight.AddRange(node._bondsRight);
            PartialParity = node.PartialParity;
        }

        public SmartAtomAromacity Aromacity { get; set; }

        /// <summary> Parity stored before the neighbours were completed (null when none). </summary>
        public StoredParity PartialParity { get; private set; }

        /// <summary> Stores the parity with the current neighbour order. </summary>
        public void StorePrivateParity()
        {
            PartialParity = new StoredParity { LinkOrder = Links.Select(x => x.ToAtom.Number).ToList(), Parity = Parity };
        }

        public int LBondsCount => _bondsLeft.Count;

        public int RBondsCount => _bondsRight.Count;

        public bool HasDanglingBonds => _bondsLeft.Count > 0 || _bondsRight.Count > 0;

        public IEnumerable<RBond> BondsLeft() => _bondsLeft;

        public IEnumerable<RBond> BondsRight() => _bondsRight;

        public void AddBond(RBond bond)
        {
            (bond.Direction == BindingDirection.Left ? _bondsLeft : _bondsRight).Add(bond);
        }

        public override bool CanMatch(IAtom other)
        {
            if (Element != ChemicalElement.X && Element != other.Element) return false;
            return Aromacity.Match(other.Aromatic);
        }

        /// <summary> Whether the node matches an atom of the target graph (recursive SMARTS need the graph). </summary>
        public virtual bool CanMatch(IAtom other, IAtomsGraph<IConnectedAtom> target)
        {
            return CanMatch(other);
        }

        /// <summary> Target graph of the running search, for the nodes that search in it. </summary>
        protected IAtomsGraph<IConnectedAtom> SearchTarget { get; private set; }

        public override IEnumerable<MatchState> GetMatchStates(IConnectedAtom targetAtom, MatchState matchState)
        {
            SearchTarget = matchState.Target;
            return base.GetMatchStates(targetAtom, matchState);
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new RNode(this);
        }
    }
}
