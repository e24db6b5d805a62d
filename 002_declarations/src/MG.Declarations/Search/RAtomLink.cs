/*
 * Pairs a node with the RBond leading to it; ToString prints the bond in braces followed by its
 * PassiveBonding flag in square brackets.
 */
namespace RENDALOR.MolGraph.Declarations.Search
{
    public class RAtomLink
    {
        public ISmartConnectedAtom ToAtom { get; }
        public RBond Bond { get; }

        public override string ToString()
        {
            return Bond.ToSMILES() + "[" + Bond.PassiveBonding + "]";
        }

        public RAtomLink(ISmartConnectedAtom rNode, RBond bond)
        {
            ToAtom = rNode;
            Bond = bond;
        }
    }
}
