using System;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Permutation
{
    /// <summary>
    /// Orders of atoms used by the permutation search.
    /// </summary>
    public static class NodeComparer
    {
        /// <summary>
        /// By element, charge, number of bonds, aromaticity, then the elements of the neighbours.
        /// </summary>
        public static readonly Comparison<IConnectedAtom> ByAtomChargeValenceAromacityNeihbours = (x, y) =>
        {
            // Elements compare by their enum order.
            int c = x.Element.CompareTo(y.Element);
            if (c == 0) c = x.Charge.CompareTo(y.Charge);
            if (c == 0) c = x.Links.Count.CompareTo(y.Links.Count);
            if (c == 0) c = x.Aromatic.CompareTo(y.Aromatic);
            // Compares sums of neighbour element values, so different neighbour sets with the same
            // sum compare equal.
            if (c == 0) c = x.Links.Sum(l => (int)l.ToAtom.Element).CompareTo(y.Links.Sum(l => (int)l.ToAtom.Element));
            return c;
        };
    }
}
