/*
 * A SMARTS query bond. The base link gets the concept's bond type, while matching and both SMILES
 * outputs go to the concept, so the SMILES text is its SMARTS text whatever the notation or start
 * atom. Both clones reuse the same concept object, so a change to it, such as
 * SimpleBond.SetInvert, shows in every clone.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// Bond of a SMARTS query: matches the target bonds its bond expression allows.
    /// </summary>
    public class SmartAtomLink : AtomLink
    {
        public SmartAtomLink(IEditableConnectedAtom atom, BondConcept concept) : base(atom, concept.Bond)
        {
            Concept = concept;
        }

        public BondConcept Concept { get; }

        public override bool CanMatchBond(BondType other, bool cyclic)
        {
            return Concept.CanMatch(other, cyclic);
        }

        public override string ToDaylightSMILES()
        {
            return Concept.ToDaylightSmiles();
        }

        public override string ToSMILES(IAtom fromNode, SMILESNotationType notation)
        {
            return Concept.ToDaylightSmiles();
        }

        public override IEditableAtomLink CloneLink()
        {
            return new SmartAtomLink(ToAtom, Concept);
        }

        public override IEditableAtomLink CloneToAtom(IConnectedAtom atom)
        {
            return new SmartAtomLink((IEditableConnectedAtom)atom, Concept);
        }
    }
}
