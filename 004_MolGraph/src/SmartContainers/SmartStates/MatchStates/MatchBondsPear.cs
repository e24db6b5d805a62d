/*
 * Pairs a bond link from the match state with a bond link from the fragment, under two integer
 * indices. Equality and hashing use only the indices, while SameAtomAndBond compares the linked
 * atoms and bond types instead.
 */
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SubSearch
{
    public struct MatchBondsPear
    {
        readonly int _idx1;
        readonly int _idx2;
        public readonly RAtomLink StateLink;
        public readonly RAtomLink FragmentLink;
        int Id1 => _idx1;
        int Id2 => _idx2;

        public MatchBondsPear(RAtomLink stateLink, RAtomLink fragmentLink, int idx1, int idx2)
        {
            StateLink = stateLink;
            FragmentLink = fragmentLink;
            _idx1 = idx1;
            _idx2 = idx2;
        }

        /// <summary>
        /// Compares only _idx1 and _idx2, and expects obj to be a MatchBondsPear. The links do not
        /// take part.
        /// </summary>
        public override bool Equals(object obj)
        {
            return _idx1 == ((MatchBondsPear)obj)._idx1 && _idx2 == ((MatchBondsPear)obj)._idx2;
        }

        public override int GetHashCode()
        {
            // Example: indices (1, 2) hash to 1*8+2 = 10. The pair (0, 10) also hashes to 10, and
            // Equals separates them.
            return _idx1 * 8 + _idx2;
        }

        public override string ToString()
        {
            // Prints the state bond as SMILES between the two indices, such as 3=5 for a double
            // bond.
            return _idx1.ToString() + StateLink.Bond.Bond.SmilesBond() + _idx2.ToString();
        }

        public static bool operator ==(MatchBondsPear a, MatchBondsPear b)
        {
            return a.Id1 == b.Id1 && a.Id2 == b.Id2;
        }
        public static bool operator !=(MatchBondsPear a, MatchBondsPear b)
        {
            return !(a.Id1 == b.Id1 && a.Id2 == b.Id2);
        }

        /// <summary>
        /// Unlike ==, this ignores the indices and requires the same target atoms and the same bond
        /// types on both the state and the fragment links.
        /// </summary>
        public bool SameAtomAndBond(MatchBondsPear matchBondsPear)
        {
            if (StateLink.ToAtom != matchBondsPear.StateLink.ToAtom)
                return false;

            if (StateLink.Bond.Bond != matchBondsPear.StateLink.Bond.Bond)
                return false;

            if (FragmentLink.ToAtom != matchBondsPear.FragmentLink.ToAtom)
                return false;

            if (FragmentLink.Bond.Bond != matchBondsPear.FragmentLink.Bond.Bond)
                return false;

            return true;
        }
    }
}
