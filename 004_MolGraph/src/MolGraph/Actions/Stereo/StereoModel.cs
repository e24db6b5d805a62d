/*
 * Computes tetrahedral parity for one atom from a 2D drawing with wedge bonds. The constructor
 * wraps the atom and its neighbours, sorted by atom number, as new adjacency nodes. DefineStereo
 * first runs InitStereoModel, which lifts wedge neighbours to z = +1 or -1 and may add a second
 * wedge. It then reads the handedness of the first three neighbours from a cross product and a dot
 * product.
 */
#region Using Directives

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using JetBrains.Annotations;
using RENDALOR.Math.Vectors;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using static System.Math;

#endregion

#endregion

namespace RENDALOR.MolGraph.Stereo
{
    internal class StereoModel : AtomAdjacent
    {
        public StereoModel([NotNull] IConnectedAtom atomAdjacent) : base(atomAdjacent)
        {
            Number = atomAdjacent.Number;
            Position = atomAdjacent.Position;

            // apply sorting of links according to atom number
            var otherAtoms = atomAdjacent.Links.OrderBy(x => x.ToAtom.Number);
            // The sort matters: DefineStereo uses the first three links as its reference triple,
            // and the first link is the lowest-numbered neighbour.
            foreach (var link in otherAtoms)
            {
                var connectedAtom = new AtomAdjacent(link.ToAtom) { Number = link.ToAtom.Number };
                connectedAtom.Position = link.ToAtom.Position;
                AddLink(connectedAtom, link.Bond);
            }
        }



        [JetBrains.Annotations.NotNull]
        public Declarations.AtomQualifiers.Parity DefineStereo()
        {
            var chirable = InitStereoModel();

            // inconvenient neighbours
            if (chirable == false) return Declarations.AtomQualifiers.Parity.Unspecified;

            // Define if neighbourns nodes are clockwise or counter clockwise
            var nei1 = Links.First().ToAtom;
            var nei2 = Links[1].ToAtom;

            // Example: with the centre at the origin, the first two neighbours at (1,0,0) and
            // (0,1,0) and the third at (0,0,1), cross is (0,0,1) and d is 1, so the parity is
            // Clockwiese. A d of zero gives Counter_Clockwises.
            var cross = Vector3D.CrossProduct(nei1.Position - Position, nei2.Position - Position);
            var d = Vector3D.DotProduct(cross, Links[2].ToAtom.Position - Position);

            var parity = d > 0 ? Declarations.AtomQualifiers.Parity.Clockwiese : Declarations.AtomQualifiers.Parity.Counter_Clockwises;

            if (Links.Count == 3)
            {
                // With three neighbours, the parity flips when the lowest-numbered neighbour has a
                // higher number than the centre.
                if (nei1.Number > Number)
                {
                    parity = parity.Invert();
                }
            }
            return parity;
        }

        private bool InitStereoModel()
        {
            var sbb = new List<BondType>();
            // Holds the position of the last wedge neighbour seen, taken before its z is changed,
            // for the collinearity test.
            var firscroylnode = VectorTools.ZeroVector();

            foreach (var link in Links)
            {
                switch (link.Bond)
                {
                    case BondType.Up:
                        firscroylnode = link.ToAtom.Position;
                        link.ToAtom.Position = new Vector3D(link.ToAtom.Position.X, link.ToAtom.Position.Y, 1.0);
                        sbb.Add(BondType.Up);
                        break;

                    case BondType.Down:
                        firscroylnode = link.ToAtom.Position;
                        link.ToAtom.Position = new Vector3D(link.ToAtom.Position.X, link.ToAtom.Position.Y, -1);
                        sbb.Add(BondType.Down);
                        break;
                }
            }

            if (Links.Count == 4)
            {
                // With four neighbours and one wedge, the non-wedge neighbour with the most links
                // gets the opposite wedge. If that neighbour lies on a line with the centre and
                // the wedge atom, the method returns false instead. The neighbour with the fewest
                // links is moved to the new wedge's z.
                if (sbb.Count == 1)
                {
                    var ordered = Links.OrderByDescending(x => x.ToAtom.Links.Count).ToList();

                    var linksToHydrogens = ordered.First(x => x.Bond != BondType.Up && x.Bond != BondType.Down);

                    if (VectorTools.Collinear(Position, linksToHydrogens.ToAtom.Position, firscroylnode))
                        return false;

                    var otherBond = sbb.First().Invert();
                    linksToHydrogens.SetBond(otherBond);
                    sbb.Add(otherBond);
                    var minusok = otherBond == BondType.Down ? -1 : 1;
                    var hydrogen = ordered.Last();

                    hydrogen.ToAtom.Position = new Vector3D(hydrogen.ToAtom.Position.X, hydrogen.ToAtom.Position.Y, minusok);
                }
            }

            // Three neighbours need exactly one wedge; four neighbours pass with any wedge count.
            if (Links.Count == 3 && sbb.Count != 1)
                return false;
            return true;
        }
    }
}
