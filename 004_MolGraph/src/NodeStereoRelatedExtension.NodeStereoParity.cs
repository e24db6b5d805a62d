/*
 * Helpers for recomputing an atom's stored parity. Permutations counts inversions in the link list
 * under a comparison, and MinimumNeibour returns the lowest neighbour number. The obsolete
 * ParityReorder combines both: a three-link atom flips when all its neighbours outnumber it, and
 * any chiral atom flips again when the inversion count under StereoHelper.Compare is odd.
 */
#region Using Directives

#region Using Directives

using RENDALOR.Extensions;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

#endregion

#endregion

namespace RENDALOR.MolGraph.Stereo
{
    public static class NodeStereoRelatedExtension
    {
        /// <summary>
        /// Counts pairs j &lt; i where compare places Links[j] after Links[i]. For neighbours
        /// numbered 3, 1, 2 compared by number, the pairs (3,1) and (3,2) give 2, an even
        /// permutation.
        /// </summary>
        public static int Permutations(this IConnectedAtom value, System.Comparison<IAtomLink> compare)
        {
            var all = 0;
            for (var i = 1; i < value.Links.Count; i++)
            {
                for (var j = 0; j < i; j++)
                {
                    if (compare(value.Links[j], value.Links[i]) > 0)
                    {
                        all++;
                    }
                }
            }
            return all;
        }

        public static int MinimumNeibour(this IConnectedAtom atomAdjacent)
        {
            // Starts from the first link, so the node needs at least one link.
            var minimal = atomAdjacent.Links[0].ToAtom.Number;
            for (var i = 1; i < atomAdjacent.Links.Count; i++)
            { if (atomAdjacent.Links[i].ToAtom.Number < minimal)
                   minimal = atomAdjacent.Links[i].ToAtom.Number;
            }
            return minimal;
        }


        [System.Obsolete]
        public static Declarations.AtomQualifiers.Parity ParityReorder(this IConnectedAtom node)
        {
            switch (node.Parity)
            {
                case Declarations.AtomQualifiers.Parity.Unspecified:
                    return Declarations.AtomQualifiers.Parity.Unspecified;

                case Declarations.AtomQualifiers.Parity.Counter_Clockwises:
                case Declarations.AtomQualifiers.Parity.Clockwiese:
                    var altered = node.Parity;

                    if (node.Links.Count == 3)
                    {
                        if (node.MinimumNeibour() > node.Number)
                        {
                            altered = node.Parity.Invert();
                        }
                    }

                    if (Permutations(node, StereoHelper.Compare).Odd())
                    {
                        altered = altered.Invert();
                    }

                    return altered;
            }
            // Parity values other than the three handled cases are returned unchanged.
            return node.Parity;
        }
    }
}
