/*
 * Undirected edge between two atoms. The atoms are stored with the lower Number first, so (a, b)
 * and (b, a) are equal and hash the same when used as dictionary keys.
 */
using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Data
{
     internal class SimpleEdge : IEquatable<SimpleEdge>
    {
        public IConnectedAtom Item1 { get; }
        public IConnectedAtom Item2 { get; }

        public SimpleEdge(IConnectedAtom a1, IConnectedAtom a2)
        {
            if (a1.Number > a2.Number)
            {
                Item1 = a2;
                Item2 = a1;
            }
            else
            {
                Item1 = a1;
                Item2 = a2;
            }
        }

        public override int GetHashCode()
        {
            // Packs the two numbers into one int. For numbers 3 and 5: (3 << 16) | 5 = 196613.
            return (Item1.Number << 16) | (Item2.Number);
        }

        public bool Equals(SimpleEdge other)
        {
            // Compares atom Numbers, not object identity, so different atom objects with the same
            // numbers count as the same edge.
            return other != null && Item1.Number == other.Item1.Number && Item2.Number == other.Item2.Number;
        }
    }
}
