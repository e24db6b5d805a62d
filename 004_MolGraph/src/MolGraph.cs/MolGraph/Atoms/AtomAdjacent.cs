using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    ///     Atom of a molecule graph, with its bonds.
    /// </summary>
    public class AtomAdjacent : ConnectedAtom
    {
        public AtomAdjacent()
        {
        }

        public AtomAdjacent(ChemicalElement element)
        {
            Element = element;
        }

        /// <summary> Atom of a parsed SMILES symbol. </summary>
        public AtomAdjacent(IAtomParsable atomType)
        {
            Element = atomType.Element;
            Aromatic = atomType.Aromatic;
        }

        /// <summary> Copy of the qualifiers of an atom, without bonds. </summary>
        public AtomAdjacent(IAtom atom) : base(atom)
        {
        }

        /// <summary> Copy of a graph atom with its ring data, without bonds. </summary>
        public AtomAdjacent(IEditableConnectedAtom atom) : base(atom)
        {
            Number = atom.Number;
            Position = atom.Position;
            ConnectedComponent = atom.ConnectedComponent;
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new AtomAdjacent(this);
        }

        protected override IEditableAtomLink CreateBond(IEditableConnectedAtom connectTo, BondType bond)
        {
            return new AtomLink(connectTo, bond);
        }
    }
}
