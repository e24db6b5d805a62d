/*
 * Keeps each atom's stereo parity consistent with the order of its neighbour links. Routines for
 * tetrahedral, trigonal bipyramidal, octahedral, square planar and double bond/allene centres
 * bubble-sort the links and invert Parity whenever a swap reverses handedness.
 * ToInternalRepresentation runs ClearUpDnBonds, ReorderParityAtoms and StereoAdjust in that order:
 * it turns up/down bond pointers into double-bond parities, reorders links, and checks each parity
 * against the atom's bond pattern. SetUpDnBonds and ReplaceParityWithCisTrans go the other way and
 * write stereo bond types back from parities. Match compares a molecule with a query graph atom by
 * atom at equal index, under a Correspondence.
 */
using RENDALOR.Extensions;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.PriorityOrder;
using RENDALOR.MolGraph.Reactions;
using RENDALOR.MolGraph.SMILES.Data;
using RENDALOR.MolGraph.Smart.SearchNodes;
using RENDALOR.Tools.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Stereo
{
    /// <summary>
    /// Holds no fields, and every member is static. All state lives in the atoms and links passed
    /// in, and most methods change those atoms' Links order or Parity in place.
    /// </summary>
    public class StereoHelper
    {
        /// <summary>
        /// Intercambia x1 y x2 con el bond y el atomo destino.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        private static bool Swap(IEditableConnectedAtom atomAdjacent, int x1, int x2)
        {
            // Both indices must fall inside Links. Otherwise nothing is touched and false is
            // returned, which the sort loops store in their change flag.
            if (x1 < atomAdjacent.Links.Count && x1 >= 0 && x2 < atomAdjacent.Links.Count && x2 >= 0)
            {
                // The first link's neighbour and bond are saved before being overwritten so they
                // can be moved into the second link. The link objects stay in place and only their
                // contents are exchanged.
                var a = atomAdjacent.Links[x1].ToAtom;
                var bond = atomAdjacent.Links[x1].Bond;

                // Only this atom's own links are changed. The neighbour's link back to this atom
                // is left as it is.
                atomAdjacent.Links[x1].SetBond(atomAdjacent.Links[x2].Bond);
                atomAdjacent.Links[x1].SetAtom(atomAdjacent.Links[x2].ToAtom);

                atomAdjacent.Links[x2].SetAtom(a);
                atomAdjacent.Links[x2].SetBond(bond);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detect odd permutations.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        /// <returns></returns>
        private static bool OddPermutation(IConnectedAtom atomAdjacent)
        {
            // Passes Compare, which orders links by neighbour Number, to
            // NodeStereoRelatedExtension.Permutations and reports the result of Odd on it.
            return NodeStereoRelatedExtension.Permutations(atomAdjacent, Compare).Odd();
        }

        /// <summary>
        /// Remove unmatched =Y.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        private static bool RemoveUnMatched2(IEditableConnectedAtom atomAdjacent)
        {
            // Becomes true once a double-bond-coded link (BondCode 2) with a positive neighbour
            // Number has been seen. Because the scan runs from the end, this marks a kept link
            // that lies after the current index.
            bool flag = false;
            // Runs backwards so that RemoveLink does not shift the indices still to be visited.
            for (int i = atomAdjacent.Links.Count - 1; i >= 0; i--)
            {
                IEditableAtomLink atom = atomAdjacent.Links[i];
                if (atom.Bond.BondCode() != 2)
                {
                    continue;
                }
                // A neighbour Number above zero counts as matched and the link is kept. A Number
                // of 0 or below means the link is removed.
                if (atom.ToAtom.Number > 0)
                {
                    flag = true;
                    continue;
                }
                atomAdjacent.RemoveLink(atom);
                // Removing a link that sits before an already kept code-2 link moves that link one
                // place, so the parity is inverted for each such removal.
                if (flag)
                {
                    atomAdjacent.Parity = atomAdjacent.Parity.Invert();
                }
            }
            // Reports whether a matched code-2 link was found, not whether anything was removed.
            return flag;
        }

        /// <summary>
        /// Detect a BiPyramidal Axis
        /// Compare every link and get
        /// the max and the min value
        /// the index and compare it.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        /// <returns></returns>
        private static int HasBiPyramidalAxis(IEditableConnectedAtom atomAdjacent)
        {
            // The scan starts with both indices at link 0. Because Compare(a, b) > 0 means a has
            // the higher Number, axisMax ends at the index of the lowest neighbour Number and
            // axisMin at the highest. Strict comparisons keep the first of any ties.
            int axisMax = 0;
            int axisMin = 0;

            for (int i = 1; i < atomAdjacent.Links.Count; i++)
            {
                if (Compare(atomAdjacent.Links[axisMax], atomAdjacent.Links[i]) > 0) axisMax = i;
                if (Compare(atomAdjacent.Links[axisMin], atomAdjacent.Links[i]) < 0) axisMin = i;
            }

            // Example with Numbers 1,5,3,4,9: the lowest is at 0 and the highest at 4, giving 1.
            // Numbers 9,5,3,4,1 give -1. Numbers 3,7,5,9,1 give 0, meaning there is no axis at the
            // two ends.
            if (axisMax == 0 && axisMin == atomAdjacent.Links.Count - 1) return 1;
            else if (axisMin == 0 && axisMax == atomAdjacent.Links.Count - 1) return -1;
            return 0;
        }

        /// <summary>
        /// Equatorial order of 3 elements.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        /// <returns></returns>
        private static int EquatorialOrder(IEditableConnectedAtom atomAdjacent)
        {
            // Compares each middle link (indices 1 to Count-2, leaving out the two axial ends)
            // with the next middle link cyclically, counting ascents in a and descents in b.
            // Example with middle Numbers 4,6,8: the pairs (4,6), (6,8) and (8,4) give a=2 and
            // b=1, so the result is 1. The order 8,6,4 gives a=1, so the result is -1. Anything
            // else gives 0.
            int a = 0;
            int b = 0;
            for (int i = 0; i < atomAdjacent.Links.Count - 2; i++)
            {
                int j = (i + 1) % (atomAdjacent.Links.Count - 2);
                if (Compare(atomAdjacent.Links[i + 1], atomAdjacent.Links[j + 1]) < 0) a++;
                else if (Compare(atomAdjacent.Links[i + 1], atomAdjacent.Links[j + 1]) > 0) b++;
            }

            // b is tested first, so a cyclic rotation with exactly one descent wins even if a is
            // also 1.
            if (b == 1) return 1;
            else if (a == 1) return -1;
            return 0;
        }

        /// <summary>
        /// Returns the difference of the neighbour Numbers, so the sign orders links by ascending
        /// Number. Match, ReorderParityAtoms and OddPermutation use it as the default ordering.
        /// </summary>
        internal static int Compare(IAtomLink node1, IAtomLink node2)
        {
            return node1.ToAtom.Number - node2.ToAtom.Number;
        }

        /// <summary>
        /// Get best combination of labels.
        /// </summary>
        /// <param name="atomAdjacent"></param>
        /// <returns></returns>
        private static int AdjLabel(IEditableConnectedAtom atomAdjacent)
        {
            // Packs each link's BondCode as one decimal digit, with the first link most
            // significant. For example, codes 2,2,2 give 222 and codes 2,4 give 24. A leading code
            // 0 adds no digit.
            int num = 0;
            foreach (IAtomLink itr in atomAdjacent.Links)
            {
                num = 10 * num + itr.Bond.BondCode();
            }
            return num;
        }

        /// <summary>
        /// Get best combination of labels.
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        private static int AdjLabel(IReadOnlyList<IEditableAtomLink> link)
        {
            // Same packing over a supplied list. SetUpDnBonds uses it on the copy that
            // DoubleBondParityOrder has reordered, so the label follows that order and not the
            // atom's own.
            int num = 0;
            foreach (IAtomLink itr in link)
            {
                num = 10 * num + itr.Bond.BondCode();
            }
            return num;
        }

        private static bool OctaedralSort(IEditableConnectedAtom atomAdjacent, Comparison<IEditableAtomLink> compare)
        {
            // The atom needs both a recognised axis and a recognised equatorial rotation. If
            // either test gives 0, the method returns false and leaves the links untouched.
            if (HasBiPyramidalAxis(atomAdjacent) * EquatorialOrder(atomAdjacent) == 0) return false;

            // A negative product means the axis and rotation senses disagree. The parity is
            // inverted once here, and the sort below then leaves it alone.
            if (HasBiPyramidalAxis(atomAdjacent) * EquatorialOrder(atomAdjacent) < 0)
            {
                atomAdjacent.Parity = atomAdjacent.Parity.Invert();
            }

            // A plain bubble sort over all links by compare. Swaps here never touch Parity,
            // because the correction was made above.
            bool change;
            do
            {
                change = false;
                for (int i = 1; i < atomAdjacent.Links.Count; i++)
                {
                    if (compare(atomAdjacent.Links[i - 1], atomAdjacent.Links[i]) > 0)
                        change = Swap(atomAdjacent, i - 1, i);
                }
            } while (change);

            return true;
        }

        private static bool BipiramidalSort(IEditableConnectedAtom atomAdjacent, Comparison<IEditableAtomLink> compare)
        {
            // Returns false unless the lowest and highest neighbours sit at the two ends, in
            // either order.
            if (HasBiPyramidalAxis(atomAdjacent) == 0) return false;

            bool change;
            do
            {
                // The axial pair is put in order first. Swapping the two ends is one
                // transposition, so the parity flips.
                if (compare(atomAdjacent.Links[0], atomAdjacent.Links[atomAdjacent.Links.Count - 1]) > 0)
                {
                    Swap(atomAdjacent, 0, atomAdjacent.Links.Count - 1);
                    atomAdjacent.Parity = atomAdjacent.Parity.Invert();
                }

                change = false;

                // Bubble passes run over the equatorial links only, at indices 1 to Count-2. Each
                // adjacent swap flips the parity, and the passes repeat together with the axial
                // check until nothing moves.
                for (int i = 2; i < atomAdjacent.Links.Count - 1; i++)
                    if (compare(atomAdjacent.Links[i-1], atomAdjacent.Links[i]) > 0)
                    {
                        change = Swap(atomAdjacent, i - 1, i);
                        atomAdjacent.Parity = atomAdjacent.Parity.Invert();
                    }

            } while (change);

            return true;
        }

        /// <summary>
        /// Needs at least four links, since indices 0 to 3 are read, and null throws before any
        /// access. Swapping links 0-1 or 2-3 exchanges Sp1 and Sp3 and keeps Sp2. Swapping links
        /// 1-2 exchanges Sp1 and Sp2 and keeps Sp3.
        /// </summary>
        private static void SquarePlanarSort(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare)
        {
            bool change;
            if (atomAdjacent == null)
            {
                throw new ArgumentNullException("atomAdjacent");
            }
            // The three adjacent checks are repeated until one full pass makes no swap. That
            // leaves links 0 to 3 ordered by compare, with the Sp label tracking each swap.
            do
            {
                change = false;
                if (compare(atomAdjacent.Links[0], atomAdjacent.Links[1]) > 0)
                {
                    change = Swap(atomAdjacent, 0, 1);
                    switch (atomAdjacent.Parity)
                    {
                        case Parity.Sp1:
                            atomAdjacent.Parity = Parity.Sp3;
                            break;
                        case Parity.Sp2:
                            break;
                        case Parity.Sp3:
                            atomAdjacent.Parity = Parity.Sp1;
                            break;
                    }
                }

                if (compare(atomAdjacent.Links[1], atomAdjacent.Links[2]) > 0)
                {
                    change = Swap(atomAdjacent, 1, 2);
                    switch (atomAdjacent.Parity)
                    {
                        case Parity.Sp1:
                            atomAdjacent.Parity = Parity.Sp2;
                            break;
                        case Parity.Sp2:
                            atomAdjacent.Parity = Parity.Sp1;
                            break;
                        case Parity.Sp3:
                            break;
                    }
                }

                if (compare(atomAdjacent.Links[2], atomAdjacent.Links[3]) > 0)
                {
                    change = Swap(atomAdjacent, 2, 3);
                    switch (atomAdjacent.Parity)
                    {
                        case Parity.Sp1:
                            atomAdjacent.Parity = Parity.Sp3;
                            break;
                        case Parity.Sp2:
                            break;
                        case Parity.Sp3:
                            atomAdjacent.Parity = Parity.Sp1;
                            break;
                    }
                }
            } while (change);
        }

        /// <summary>
        /// Bubble-sorts the links. The parity flips only when the two links just exchanged both
        /// have BondCode 2, so moving a code-2 link past the other bond does not change it.
        /// Example: codes 2,4,2 sorted so that the two code-2 links pass each other flip once.
        /// </summary>
        private static void DoubleBondAlleneEZSort(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare)
        {
            bool change;
            do
            {
                change = false;
                for (int n = 1; n < atomAdjacent.Links.Count; n++)
                {
                    if (compare(atomAdjacent.Links[n - 1], atomAdjacent.Links[n]) > 0)
                    {
                        change = Swap(atomAdjacent, n - 1, n);
                        // Tested after Swap, so positions n-1 and n already hold the exchanged
                        // contents. Both codes are checked, so the order of the test does not
                        // matter.
                        if (atomAdjacent.Links[n - 1].Bond.BondCode() == 2 && atomAdjacent.Links[n].Bond.BondCode() == 2)
                            atomAdjacent.Parity = atomAdjacent.Parity.Invert();
                    }
                }
            } while (change);
        }

        /// <summary>
        /// Applies the same rule as DoubleBondAlleneEZSort to a caller's list, ordered by the
        /// neighbour atoms. It returns the adjusted parity instead of storing it, and the atom's
        /// own Links are untouched.
        /// </summary>
        private static Parity DoubleBondParityOrder(Parity atomParity, IList<IEditableAtomLink> neg, Comparison<IConnectedAtom> compare)
        {
            var change = false;
            do
            {
                change = false;
                for (int n = 1; n < neg.Count; n++)
                {
                    if (compare(neg[n - 1].ToAtom, neg[n].ToAtom) > 0)
                    {
                        change = true;
                        if (neg[n - 1].Bond.BondCode() == 2 && neg[n].Bond.BondCode() == 2)
                        {
                            atomParity = atomParity.Invert();
                        }

                        // Exchanges entries in the list only. No bond or atom in the graph is
                        // changed.
                        var temp = neg[n];
                        neg[n] = neg[n - 1];
                        neg[n - 1] = temp;
                    }
                }

            } while (change);

            return atomParity;
        }

        /// <summary>
        /// Every neighbour Number must be a key in indexes, and so must the atom's own Number when
        /// there are three links. A missing key makes the dictionary lookup throw.
        /// </summary>
        private static void ThetraedralSort(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare, IDictionary<int, int> indexes)
        {
            List<int> originalOrder = atomAdjacent.Links.Select(x => x.ToAtom.Number).ToList();
            List<int> alternateOrder = atomAdjacent.Links.Select(x => indexes[x.ToAtom.Number]).ToList();


            if (atomAdjacent.Links.Count == 3)
            {
                // With three neighbours the centre is added as the fourth member. It goes at
                // position 1 when the first neighbour has a lower Number, otherwise at position 0.
                // Example: neighbours 2,7,9 around atom 5 give 2,5,7,9.
                if (atomAdjacent.Links.First().ToAtom.Number < atomAdjacent.Number)
                {
                    originalOrder.Insert(1, atomAdjacent.Number);
                    alternateOrder.Insert(1, indexes[atomAdjacent.Number]);
                }
                else
                {
                    originalOrder.Insert(0, atomAdjacent.Number);
                    alternateOrder.Insert(0, indexes[atomAdjacent.Number]);
                }
            }

            // Only whether the two orders have the same permutation result matters. A mismatch
            // means the index map reverses handedness, so the parity is inverted once.
            bool PermutationOriginal = originalOrder.PermutationOrder();
            bool PermutationAlternate = alternateOrder.PermutationOrder();
            if (PermutationOriginal != PermutationAlternate)
                atomAdjacent.Parity = atomAdjacent.Parity.Invert();

            bool change;

            // The final sort by compare makes no parity changes, because the index-map correction
            // above already fixed the parity.
            do
            {
                change = false;
                for (int n = 1; n < atomAdjacent.Links.Count; n++)
                {
                    if (compare(atomAdjacent.Links[n - 1], atomAdjacent.Links[n]) > 0)
                    {
                        change = Swap(atomAdjacent, n - 1, n);
                    }
                }
            } while (change);
        }
        /// <summary>
        /// Without an index map, each adjacent swap is one transposition and flips the parity.
        /// Example: Numbers 3,1,2 become 1,3,2 (one flip) and then 1,2,3 (a second flip), leaving
        /// the parity unchanged, as an even permutation should.
        /// </summary>
        private static void ThetraedralSort(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare)
        {
            var change = false;

            do
            {
                change = false;
                for (int n = 1; n < atomAdjacent.Links.Count; n++)
                {
                    if (compare(atomAdjacent.Links[n - 1], atomAdjacent.Links[n]) > 0)
                    {
                        change = Swap(atomAdjacent, n - 1, n);
                        atomAdjacent.Parity = atomAdjacent.Parity.Invert();
                    }
                }
            } while (change);
        }

        /// <summary>
        /// True as soon as any link carries a single stereo bond type.
        /// </summary>
        private static bool HasUpDnBond(IEditableConnectedAtom atomAdjacent)
        {
            var hasBond = false;
            foreach (var atom in atomAdjacent.Links)
            {
                hasBond = hasBond || atom.Bond.IsSingleStereo();
            }
            return hasBond;
        }

        /// <summary>
        /// Resets single stereo bonds to SingleBond and double stereo bonds to DoubleBond. Both
        /// this atom's link and the neighbour's link back are set, so the bond reads the same from
        /// either end.
        /// </summary>
        private static void ClearUpDnBond(IEditableConnectedAtom atom)
        {
            foreach (var atomLink in atom.Links)
            {
                if(atomLink.Bond.IsSingleStereo())
                {
                    atomLink.SetBond(BondType.SingleBond);
                    atomLink.ToAtom.GetLink(atom).SetBond(BondType.SingleBond);
                }
                else if(atomLink.Bond.IsDoubleStereo())
                {
                    atomLink.SetBond(BondType.DoubleBond);
                    atomLink.ToAtom.GetLink(atom).SetBond(BondType.DoubleBond);
                }
            }
        }

        /// <summary>
        /// The graph must already hold double-stereo parities on both ends of each double bond.
        /// Afterwards the relation is carried by the bond type and those parities are cleared.
        /// </summary>
        public static void ReplaceParityWithCisTrans(IEditableAtomsGraph atomContainer)
        {
            CahnIngoldPrelogRule order = new CahnIngoldPrelogRule();
            foreach (var db1atom in atomContainer)
            {
                if (!db1atom.Parity.IsDoubleStereo())
                {
                    continue;
                }
                // Only the end with the lower Number handles the pair, so each double bond is
                // processed once.
                IEditableAtomLink linkDouble = db1atom.Links.FirstOrDefault(x => x.Bond == BondType.DoubleBond && x.ToAtom.Parity.IsDoubleStereo() && x.ToAtom.Number > db1atom.Number);
                if (linkDouble == null)
                {
                    continue;
                }
                IEditableConnectedAtom db2atom = linkDouble.ToAtom;
                // Each end's parity is inverted when the neighbour chosen by
                // CahnIngoldPrelogRule.GetNeighbour is not its first link. Both parities then
                // refer to that chosen neighbour.
                IAtomLink nDb1 = order.GetNeighbour(db1atom);
                IAtomLink nDb2 = order.GetNeighbour(db2atom);

                Parity par1 = db1atom.Parity;
                Parity par2 = db2atom.Parity;
                if (db1atom.Links.First() != nDb1)
                {
                    par1 = par1.Invert();
                }
                if (db2atom.Links.First() != nDb2)
                {
                    par2 = par2.Invert();
                }


                var bond2atom1 = db1atom.GetLink(db2atom);
                // If the two adjusted parity values cancel to zero, the bond becomes
                // FourTopStereo, otherwise ThreeTopStereo. The reverse link is then given the same
                // type.
                bond2atom1.SetBond((int)par1 + (int)par2 == 0 ? BondType.FourTopStereo : BondType.ThreeTopStereo);
                var bond1atom2 = db2atom.GetLink(db1atom);
                bond1atom2.SetBond(bond2atom1.Bond);
            }

            // This runs as a separate pass so that partner parities are still readable while pairs
            // are being processed. It clears every double-stereo parity, including atoms that had
            // no qualifying partner.
            foreach (var z in atomContainer)
            {
                if (z.Parity.IsDoubleStereo())
                {
                    z.Parity = Parity.Np;
                }
            }
        }

        /// <summary>
        /// Encodes each link as one digit: DownBondPointer 5, UpBondPointer 1, ThreeTopStereo 7,
        /// FourTopStereo 8, any other bond its BondCode, or 9 when that code is 0. Example: links
        /// Up then code 4 give 14, which returns 2. Down then code 4 give 54, which returns -2.
        /// </summary>
        private static int DblBondParity(IEditableConnectedAtom atomAdjacent)
        {
            int num = 0;
            foreach (IEditableAtomLink itr in atomAdjacent.Links)
            {
                switch (itr.Bond)
                {
                    case BondType.DownBondPointer:
                        num = 10 * num + 5;
                        break;
                    case BondType.UpBondPointer:
                        num = 10 * num + 1;
                        break;
                    case BondType.ThreeTopStereo:
                        num = 10 * num + 7;
                        break;
                    case BondType.FourTopStereo:
                        num = 10 * num + 8;
                        break;
                    default:
                        if (itr.Bond.BondCode() != 0)
                            num = 10 * num + itr.Bond.BondCode();
                        else
                            num = 10 * num + 9;
                        break;
                }
            }
            // Any sequence not listed returns 0, which ClearUpDnBonds treats as undefined and
            // skips. This includes any atom with more than three links.
            switch (num)
            {
                case 14:
                case 41:
                case 124:
                case 142:
                case 145:
                case 154:
                case 245:
                case 254:
                case 412:
                case 415:
                case 425:
                    return 2;
                case 45:
                case 54:
                case 214:
                case 241:
                case 421:
                case 451:
                case 452:
                case 514:
                case 524:
                case 541:
                case 542:
                    return -2;
                case 27:
                case 72:
                case 227:
                case 272:
                case 722:
                    return 2;
                case 28:
                case 82:
                case 228:
                case 282:
                case 822:
                    return -2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Parity for up/dn bonds is set for two atoms relating the 
        /// atom that has double bond signed with "n"
        /// only affects to bonds of first one.
        /// if bond of second atom  (=n) has at least one bond up
        /// or down, parity is not considered so has not to set down.
        /// </summary>
        /// <param name="atomAdjacentContainer"></param>
        /// <returns></returns>
        public static bool ClearUpDnBonds(IEditableAtomsGraph atomAdjacentContainer)
        {
            // Atom Numbers are renumbered first, and the comparisons below that pick the
            // lower-numbered end of each pair depend on them.
            Reaction.ReNumber(atomAdjacentContainer);

            foreach (var itrAtom in atomAdjacentContainer)
            {
                foreach (var itrAdj in itrAtom.Links)
                {
                    // Only pairs where both ends still have Np are handled, each once from its
                    // lower-numbered end.
                    if (itrAtom.Parity == Parity.Np && itrAdj.ToAtom.Parity == Parity.Np && itrAdj.ToAtom.Number > itrAtom.Number)
                    {
                        // A plain DoubleBond with an up or down bond at either end gets a parity
                        // on each end, but only if both ends encode to a nonzero value.
                        if (itrAdj.Bond == BondType.DoubleBond && (HasUpDnBond(itrAtom) || HasUpDnBond(itrAdj.ToAtom)))
                        {
                            if (DblBondParity(itrAtom) != 0 && DblBondParity(itrAdj.ToAtom) != 0)
                            {
                                itrAtom.Parity = (Parity)DblBondParity(itrAtom);
                                itrAdj.ToAtom.Parity = (Parity)DblBondParity(itrAdj.ToAtom);
                            }
                        }

                        // For a bond already typed ThreeTopStereo or FourTopStereo, the lower end
                        // is fixed to Db and the other end takes its own encoded value. This
                        // branch and the one above cannot both apply to the same link.
                        if (itrAdj.Bond == BondType.ThreeTopStereo || itrAdj.Bond == BondType.FourTopStereo)
                        {
                            if (DblBondParity(itrAtom) != 0 && DblBondParity(itrAdj.ToAtom) != 0)
                            {
                                itrAtom.Parity = Parity.Db;
                                itrAdj.ToAtom.Parity = (Parity)DblBondParity(itrAdj.ToAtom);
                            }
                        }
                    }
                }
            }

            // al generar nodos, este es el tratamiento del up y down.            
            // Clear UpDnBond
            foreach (var itr in atomAdjacentContainer)
                ClearUpDnBond(itr);

            // Always returns true. The reset loop above runs only after every pair has been read,
            // so DblBondParity still saw the up and down pointers.
            return true;
        }

        /// <summary>
        /// Visits the neighbours in keysSelector order and inverts each unused double-stereo
        /// neighbour with a higher key than this atom, then continues from it. This carries one
        /// flip along a chain. The used set stops an atom from being inverted twice and ends the
        /// recursion.
        /// </summary>
        private static void InvertLikedParity(IEditableConnectedAtom atom, IReadOnlyDictionary<IConnectedAtom, int> keysSelector, ICollection<int> used)
        {
            var atoms = atom.Links.OrderBy(x => keysSelector[x.ToAtom]);
            foreach (var eAtom in atoms)
            {
                if (used.Contains(eAtom.ToAtom.Number))
                    continue;

                if (keysSelector[eAtom.ToAtom] > keysSelector[atom] && eAtom.ToAtom.Parity.IsDoubleStereo())
                {
                    eAtom.ToAtom.Parity = eAtom.ToAtom.Parity.Invert();
                    used.Add(eAtom.ToAtom.Number);
                    InvertLikedParity(eAtom.ToAtom, keysSelector, used);
                }
            }
        }

        /// <summary>
        /// For each tetrahedral atom, compares the neighbour order by Number with the order in
        /// which SMILES generation visited them. The parity is inverted when the two differ in
        /// permutation result.
        /// </summary>
        public static void SetUpTetraedralParity(IEditableAtomsGraph container, NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>> visitedNodes)
        {
            foreach (var atom in container)
            {
                if (!atom.Parity.IsThetraedral())
                    continue;

                List<int> originalOrder = new List<int>();
                List<int> alternateOrder = new List<int>();
                var atomInfo = visitedNodes.GetInfo(atom);

                foreach (var atomLink in atom.Links)
                {
                    originalOrder.Add(atomLink.ToAtom.Number);
                    alternateOrder.Add(visitedNodes.GetInfo(atomLink.ToAtom).VistedIndex);
                }

                // With three neighbours the centre is inserted before the first neighbour with a
                // larger Number, and at the same spot in both lists. Example: neighbours 2,9,4
                // around atom 5 give 2,5,9,4.
                if (atom.Links.Count == 3)
                {
                    int index = 0;
                    for (index = 0; index < originalOrder.Count; index++)
                    {
                        if (originalOrder[index] > atom.Number)
                        {
                            break;
                        }
                    }
                    originalOrder.Insert(index, atom.Number);
                    alternateOrder.Insert(index, visitedNodes.GetInfo(atom).VistedIndex);
                }

                // Only alternateOrder is adjusted for ring closures. Only equality of the two
                // permutation results is used, so which variable holds which list does not affect
                // the outcome.
                SmilesLinksReorder.ReorderAccountingCycles(atomInfo, alternateOrder);
                bool PermutationOriginal = alternateOrder.PermutationOrder();
                bool PermutationAlternate = originalOrder.PermutationOrder();
                if (PermutationOriginal != PermutationAlternate)
                    atom.Parity = atom.Parity.Invert();
            }
        }

        /// <summary>
        /// errors starts true and is set to false when a double-bond pattern or allene centre is
        /// not recognised. A true return therefore means every such atom was handled.
        /// </summary>
        public static bool SetUpDnBonds(IEditableAtomsGraph molgraph, IReadOnlyDictionary<IConnectedAtom, int> keysSelector)
        {
            bool errors = true;
            HashSet<int> usedCache = new HashSet<int>();

            // Every atom, and below every neighbour, must have a key in keysSelector, or the
            // lookup throws.
            var atoms = molgraph.OrderBy(x => keysSelector[x]).ToList();

            for (int i = 0; i < atoms.Count; i++)
            {
                var atom = atoms[i];
                if (!atom.Parity.IsDoubleStereo())
                    continue;

                // firstDoubleBond is the double-bond neighbour with the lowest key.
                var links = atom.Links.OrderBy(x => keysSelector[x.ToAtom]).ToList();
                var firstDoubleBond = links.FirstOrDefault(x => x.Bond.IsDouble());

                // A Dbi atom not yet used, whose double-bond partner has a higher key and a
                // double-stereo parity, becomes Db. The partner is inverted to compensate, and the
                // flip is passed on to linked atoms.
                if (atom.Parity == Parity.Dbi && !usedCache.Contains(atom.Number))
                {
                    if(firstDoubleBond is not null)
                    {
                        if (keysSelector[firstDoubleBond.ToAtom] > keysSelector[atom]
                            && firstDoubleBond.ToAtom.Parity.IsDoubleStereo())
                        {
                            atom.Parity = Parity.Db;
                            firstDoubleBond.ToAtom.Parity = firstDoubleBond.ToAtom.Parity.Invert();

                            // Recursive call because this swap may cause
                            // other atoms parity flips
                            InvertLikedParity(firstDoubleBond.ToAtom, keysSelector, usedCache);
                        }

                        usedCache.Add(atom.Number);
                        usedCache.Add(firstDoubleBond.ToAtom.Number);
                    }
                }
                else
                {
                    // For other double-stereo atoms, and for Dbi atoms already used, the partner
                    // and its double-stereo neighbours are marked used. Later Dbi atoms in that
                    // chain are then not flipped again.
                    usedCache.Add(firstDoubleBond.ToAtom.Number);

                    var atom2 = firstDoubleBond.ToAtom;
                    foreach (var alate in atom2.Links.Where(x => x.ToAtom.Parity.IsDoubleStereo() && !usedCache.Contains(x.ToAtom.Number)))
                    {
                        usedCache.Add(alate.ToAtom.Number);
                    }
                }
            }

            // Second pass over the same key order, writing bond pointers from the parities settled
            // above.
            foreach (var itr in atoms)
            {
                if (itr.Parity.IsDoubleStereo())
                {
                    // An atom that already has a single stereo bond keeps those bonds and only
                    // loses its parity.
                    if (itr.Links.Any(x => x.Bond.IsSingleStereo()))
                    {
                        itr.Parity = Parity.Np;
                        continue;
                    }

                    var nItr = itr.Links.Select(x => (IEditableAtomLink)x).ToList();

                    // Works on a copy of the links sorted by key. Swapping two code-2 links
                    // inverts the parity, so the parity now refers to the key order.
                    itr.Parity = DoubleBondParityOrder(itr.Parity, nItr, (x, y) => keysSelector[x] - keysSelector[y]);

                    // In each listed label the pointer goes on the lowest-keyed code-2 link. For
                    // 24, 224 and 242 that is index 0, and for 42 and 422 it is index 1. Example:
                    // 422 puts it on nItr[1].
                    switch (AdjLabel(nItr))
                    {
                        case 24:
                        case 224:
                        case 242:
                            {
                                var hoso = nItr[0];
                                // Db gives UpBondPointer on this side and DownBondPointer on the
                                // neighbour's reverse link. Any other double parity gives the
                                // opposite pair.
                                if (itr.Parity == Parity.Db)
                                {
                                    hoso.SetBond(BondType.UpBondPointer);
                                    var atomHoso = hoso.ToAtom;
                                    atomHoso.GetLink(itr).SetBond(BondType.DownBondPointer);
                                }
                                else
                                {
                                    hoso.SetBond(BondType.DownBondPointer);
                                    var atomHoso = hoso.ToAtom;
                                    atomHoso.GetLink(itr).SetBond(BondType.UpBondPointer);
                                }
                                break;
                            }
                        case 42:
                        case 422:
                            {
                                var hoso = nItr[1];
                                if (itr.Parity == Parity.Db)
                                {
                                    hoso.SetBond(BondType.UpBondPointer);
                                    var atomHoso = hoso.ToAtom;
                                    atomHoso.GetLink(itr).SetBond(BondType.DownBondPointer);
                                }
                                else
                                {
                                    hoso.SetBond(BondType.DownBondPointer);
                                    var atomHoso = hoso.ToAtom;
                                    atomHoso.GetLink(itr).SetBond(BondType.UpBondPointer);
                                }
                                break;
                            }
                        // An unrecognised pattern writes no pointer and fails the run, but the
                        // parity is still cleared just below.
                        default:
                            errors = false;
                            break;
                    }
                    itr.Parity = Parity.Np;
                }

                // An allene centre must have label 44. It is inverted when its two ends have
                // different parities, and then both ends are set to Ae. A double-stereo atom
                // handled above is already Np here, so it cannot enter this branch.
                if (itr.Parity == Parity.Aci || itr.Parity == Parity.Ac)
                {

                    if (AdjLabel(itr) == 44)
                    {
                        if (!(itr.Links[0].ToAtom.Parity == itr.Links[1].ToAtom.Parity))
                            itr.Parity = itr.Parity.Invert();

                        itr.Links[0].ToAtom.Parity = Parity.Ae;
                        itr.Links[1].ToAtom.Parity = Parity.Ae;
                    }
                    else
                        errors = false;
                }
            }

            return errors;
        }

        /// <summary>
        /// Returns the index of the first link whose bond is exactly DoubleBond, or -1 when there
        /// is none.
        /// </summary>
        private static int DoubleBondIdx(IConnectedAtom atomAdjacent)
        {
            for (int i = 0; i < atomAdjacent.Links.Count; i++)
            {
                if (atomAdjacent.Links[i].Bond == BondType.DoubleBond)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Sorts a clone, so the real atom's link order is left unchanged and only the resulting
        /// parity is copied back. Np atoms are skipped, and the null index map selects the
        /// tetrahedral sort without a map.
        /// </summary>
        internal static void StereoSortReflectOnlyParity(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare)
        {
            if (atomAdjacent.Parity == Parity.Np)
                return;

            var cloned = atomAdjacent.CloneAtom();
            StereoSort(cloned, compare, null);
            atomAdjacent.Parity = cloned.Parity;
        }

        /// <summary>
        /// Dispatches on the current parity. Only the bipyramidal and octahedral sorts can return
        /// false. Np just sorts the links, and any unlisted parity leaves the atom as it is and
        /// returns true.
        /// </summary>
        public static bool StereoSort(IEditableConnectedAtom atomAdjacent, Comparison<IAtomLink> compare, IDictionary<int, int> indexes)
        {
            bool result = true;
            var atomToSort = atomAdjacent;

            Parity num = atomToSort.Parity;
            switch (num)
            {
                case Parity.Tdi:
                case Parity.Thi:
                case Parity.Th:
                case Parity.Td:
                    if (indexes is null)
                        ThetraedralSort(atomToSort, compare);
                    else
                        ThetraedralSort(atomToSort, compare, indexes);
                    break;
                case Parity.Tbi:
                case Parity.Tb:
                    result = BipiramidalSort(atomToSort, compare);
                    break;
                case Parity.Ohi:
                case Parity.Oh:
                    result = OctaedralSort(atomToSort, compare);
                    break;
                case Parity.Aei:
                case Parity.Dbi:
                case Parity.Db:
                case Parity.Ae:
                    DoubleBondAlleneEZSort(atomToSort, compare);
                    break;
                case Parity.Np:
                    atomToSort.SortBondsBy(compare);
                    break;
                case Parity.Sp1:
                case Parity.Sp2:
                case Parity.Sp3:
                    SquarePlanarSort(atomToSort, compare);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Each cloned neighbour is renumbered to its 1-based position in mappedAtoms, found by
        /// reference, so Compare then orders by mapping position. This relies on the clone keeping
        /// the original link order.
        /// </summary>
        private static IEditableConnectedAtom CloneWithMatchOrder(IConnectedAtom atom, IReadOnlyList<IConnectedAtom> mappedAtoms)
        {
            IEditableConnectedAtom atomClon = atom.DeepClone(true);
            for (int c = 0; c < atom.Links.Count; c++)
            {
                int index = mappedAtoms.IndexOfItem<object>(atom.Links[c].ToAtom, ObjectReferenceComparer.Default);
                atomClon.Links[c].ToAtom.Number = index + 1;
            }
            return atomClon;
        }

        /// <summary>
        /// Copies the graph into a list so that atoms can be addressed by index.
        /// </summary>
        public static bool Match(IAtomsGraph<IConnectedAtom> molecule, IAtomsGraph<IConnectedAtom> screen, Correspondence correspondence)
        {
            var mappedAtoms = new List<IConnectedAtom>(molecule);
            return Match(mappedAtoms, screen, correspondence);
        }

        /// <summary>
        /// Screen atom i is checked against molecule atom i, and the first disagreement returns
        /// false. The molecule needs at least screen.Count atoms.
        /// </summary>
        public static bool Match(IReadOnlyList<IConnectedAtom> molecule, IAtomsGraph<IConnectedAtom> screen, Correspondence correspondence)
        {
            for (int atomIdx = 0; atomIdx < screen.Count; atomIdx++)
            {
                IEditableConnectedAtom clon;
                IEditableConnectedAtom atomAdjacent;
                switch (screen[atomIdx].Parity)
                {
                    case Parity.Tdi:
                    case Parity.Thi:
                    case Parity.Th:
                    case Parity.Td:
                        // A tetrahedral query cannot match a molecule atom that has no parity.
                        if (molecule[atomIdx].Parity == Parity.Np)
                        {
                            return false;
                        }

                        var molAtomParity = molecule[atomIdx].Parity;
                        var screenAtomParity = screen[atomIdx].Parity;

                        var links = new List<int>();
                        // Each molecule neighbour is replaced by the Number of its first matching
                        // query atom. Neighbours with no list are skipped, and an empty list fails
                        // the match.
                        foreach (var link in molecule[atomIdx].Links)
                        {
                            var matchedList = correspondence.GetQueryAtomsThatMatch(link.ToAtom);

                            if (matchedList is null)
                            {
                                continue;
                            }

                            IConnectedAtom matched = matchedList.FirstOrDefault();
                            if (matched is null)
                            {
                                return false;
                            }

                            links.Add(matched.Number);
                        }

                        // For a query node with partial parity, neighbours outside LinkOrder
                        // become 10000 plus twice their Number, and the partial parity is used
                        // instead. Example: 3 becomes 10006, which sorts after the plain Numbers.
                        if(screen[atomIdx] is RNode aux && aux.PartialParity is not null)
                        {
                            for (int i = 0; i < links.Count; i++)
                            {
                                var nHydrogen = 10000 + links[i];
                                if (!aux.PartialParity.LinkOrder.Contains(links[i]))
                                {
                                    links[i] = nHydrogen + links[i];
                                    screenAtomParity = aux.PartialParity.Parity;
                                }
                            }
                        }

                        var originalOrder = molecule[atomIdx].Links.Select(z => z.ToAtom.Number).ToList();
                        // With three neighbours the centre is inserted at the same position in
                        // both lists. On the query side it is the first query atom matching the
                        // centre.
                        if (molecule[atomIdx].Links.Count == 3)
                        {
                            int index = 0;
                            for (index = 0; index < originalOrder.Count; index++)
                            {
                                if(originalOrder[index] > molecule[atomIdx].Number)
                                {
                                    break;
                                }
                            }
                            originalOrder.Insert(index, molecule[atomIdx].Number);
                            links.Insert(index, correspondence.GetQueryAtomsThatMatch(molecule[atomIdx]).First().Number);
                        }

                        // Each side's parity is inverted when its own list is an odd arrangement,
                        // so both are compared in a common reference order.
                        if (links.PermutationOrder())
                            screenAtomParity = screenAtomParity.Invert();

                        if (originalOrder.PermutationOrder())
                            molAtomParity = molAtomParity.Invert();

                        if (screenAtomParity != molAtomParity)
                        {
                            return false;
                        }
                        break;
                    case Parity.Sp1:
                    case Parity.Sp2:
                    case Parity.Sp3:
                        // The clone carries mapping positions as Numbers, so sorting it gives the
                        // parity in mapping order, which must equal the query's.
                        clon = CloneWithMatchOrder(molecule[atomIdx], molecule);
                        SquarePlanarSort(clon, Compare);
                        if (clon.Parity != screen[atomIdx].Parity)
                        {
                            return false;
                        }
                        break;
                    case Parity.Dbi:
                    case Parity.Db:
                        // If either side lacks a plain DoubleBond link, this atom is not checked
                        // and does not fail.
                        int screenDoubleIdx = DoubleBondIdx(screen[atomIdx]);
                        int moleculeDoubleIdx = DoubleBondIdx(molecule[atomIdx]);
                        if (screenDoubleIdx >= 0 && moleculeDoubleIdx >= 0)
                        {
                            clon = CloneWithMatchOrder(molecule[atomIdx], molecule);
                            atomAdjacent = CloneWithMatchOrder(molecule[atomIdx].Links[moleculeDoubleIdx].ToAtom, molecule);
                            // Unmatched links are removed from both ends and both ends are sorted.
                            // Comparing the product of the two end parities ignores a flip applied
                            // to both ends at once.
                            RemoveUnMatched2(clon);
                            RemoveUnMatched2(atomAdjacent);
                            StereoSort(clon, Compare, null);
                            StereoSort(atomAdjacent, Compare, null);
                            if ((int)atomAdjacent.Parity * (int)clon.Parity != (int)screen[atomIdx].Parity * (int)screen[atomIdx].Links[screenDoubleIdx].ToAtom.Parity)
                            {
                                return false;
                            }
                        }
                        break;
                    case Parity.Aci:
                    case Parity.Ac:
                        // The molecule atom must also be an allene centre. The sign of its two
                        // sorted ends' product, times the centre parity, must equal the query
                        // parity.
                        if (molecule[atomIdx].Parity == Parity.Ac || molecule[atomIdx].Parity == Parity.Aci)
                        {
                            clon = CloneWithMatchOrder(molecule[atomIdx].Links[0].ToAtom, molecule);
                            atomAdjacent = CloneWithMatchOrder(molecule[atomIdx].Links[1].ToAtom, molecule);
                            StereoSort(clon, Compare, null);
                            StereoSort(atomAdjacent, Compare, null);
                            int alleneParity = (int)molecule[atomIdx].Parity * ((int)clon.Parity * (int)atomAdjacent.Parity).SignOf();
                            if (alleneParity != (int)screen[atomIdx].Parity)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case Parity.Tbi:
                    case Parity.Ohi:
                    case Parity.Oh:
                    case Parity.Tb:
                        // The sort must succeed, which needs a recognised geometry, and the
                        // resulting parity must equal the query's.
                        clon = CloneWithMatchOrder(molecule[atomIdx], molecule);
                        if (!StereoSort(clon, Compare, null) || clon.Parity != screen[atomIdx].Parity)
                        {
                            return false;
                        }
                        break;
                    // Any only requires that the molecule atom carries some parity.
                    case Parity.Any:
                        if (molecule[atomIdx].Parity == Parity.Np)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// These are the labels of a double-bond atom, one code-4 link among code-2 links, as
        /// AdjLabel builds them.
        /// </summary>
        private static bool IsDoubleBondLabel(int label)
        {
            return label == 24 || label == 42 || label == 224 || label == 242 || label == 422;
        }

        /// <summary>
        /// Checks each atom's parity against its AdjLabel pattern and resets to Np any combination
        /// that is not listed. The result is never changed, so the method always returns true.
        /// </summary>
        public static bool StereoAdjust(IEditableAtomsGraph atomAdjacentContainer) 
        {
            bool result = true;
            foreach (var itr in atomAdjacentContainer)
            {
                if (itr.Parity != Parity.Np)
                {
                    var mol = itr;
                    var stereoLabel = AdjLabel(mol);

                    switch (stereoLabel)
                    {
                        case 222:
                            switch (itr.Parity)
                            {
                                case Parity.Tdi:
                                case Parity.Tpi:
                                case Parity.Tp:
                                case Parity.Td:
                                    itr.Parity = (Parity)itr.Parity.RotateSign();
                                    break;
                                case Parity.Thi:
                                case Parity.Th:
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                        case 2222:
                            switch (itr.Parity)
                            {
                                case Parity.Tdi:
                                case Parity.Td:
                                    itr.Parity = (Parity)itr.Parity.RotateSign();
                                    break;
                                case Parity.Thi:
                                case Parity.Th:
                                    OddPermutation(itr);
                                    break;
                                case Parity.Sp1:
                                case Parity.Sp2:
                                case Parity.Sp3:
                                    itr.Parity = itr.Parity;
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                        case 22222:
                            switch (itr.Parity)
                            {
                                case Parity.Tbi:
                                case Parity.Thi:
                                case Parity.Th:
                                case Parity.Tb:
                                    // A five-link atom keeps a bipyramidal or tetrahedral-type
                                    // parity only through the RotateSign result scaled by 9. Every
                                    // other parity becomes Np.
                                    itr.Parity = (Parity)(itr.Parity.RotateSign() * 9);
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                        case 222222:
                            switch (itr.Parity)
                            {
                                case Parity.Ohi:
                                case Parity.Thi:
                                case Parity.Th:
                                case Parity.Oh:
                                    itr.Parity = (Parity)(itr.Parity.RotateSign() * 8);
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                        case 24:
                        case 42:
                        case 224:
                        case 242:
                        case 422:
                            switch (itr.Parity)
                            {
                                case Parity.Aei:
                                case Parity.Dbi:
                                case Parity.Db:
                                case Parity.Ae:
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                        // Label 44 means two code-4 links. The centre keeps its parity only if
                        // both neighbours carry double-bond labels. In that case those ends become
                        // Ae, otherwise the centre becomes Np.
                        case 44:
                            switch (itr.Parity)
                            {
                                case Parity.Aci:
                                case Parity.Thi:
                                case Parity.Th:
                                case Parity.Ac:
                                    int firstLabel = AdjLabel(itr.Links[0].ToAtom);
                                    if (IsDoubleBondLabel(firstLabel))
                                    {
                                        int secondLabel = AdjLabel(itr.Links[1].ToAtom);
                                        if (IsDoubleBondLabel(secondLabel))
                                        {
                                            itr.Parity = (Parity)(itr.Parity.RotateSign() * 4);
                                            itr.Links[0].ToAtom.Parity = Parity.Ae;
                                            itr.Links[1].ToAtom.Parity = Parity.Ae;
                                        }
                                        else
                                        {
                                            itr.Parity = Parity.Np;
                                        }
                                    }
                                    else
                                    {
                                        itr.Parity = Parity.Np;
                                    }
                                    break;
                                default:
                                    itr.Parity = Parity.Np;
                                    break;
                            }
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The &amp;&amp; chain runs the steps in order. Each step returns true as shown, so all
        /// three always run.
        /// </summary>
        public static bool ToInternalRepresentation(IEditableAtomsGraph nodes)
        {
            return ClearUpDnBonds(nodes) && ReorderParityAtoms(nodes) && StereoAdjust(nodes);
        }

        /// <summary>
        /// The link count, plus RBondsCount and LBondsCount for ISmartConnectedAtom atoms, so query
        /// atoms with open bonds count those too.
        /// </summary>
        private static int Coordination(IConnectedAtom atom)
        {
            var degrees = atom.Links.Count;
            if (atom is ISmartConnectedAtom substructMatchAtom)
                degrees += substructMatchAtom.RBondsCount + substructMatchAtom.LBondsCount;

            return degrees;
        }

        /// <summary>
        /// With a coordination of 3, the centre is inserted at position 1 when its first neighbour
        /// has a lower Number, otherwise at 0. Example: neighbours 3,8,6 around 5 give 3,5,8,6, and
        /// an odd result inverts the parity.
        /// </summary>
        private static void DefineParity(IEditableConnectedAtom atom)
        {
            List<int> order = atom.Links.Select(x => x.ToAtom.Number).ToList();
            if (Coordination(atom) == 3)
            {
                if (atom.Links.First().ToAtom.Number < atom.Number)
                    order.Insert(1, atom.Number);
                else
                    order.Insert(0, atom.Number);
            }
            bool permutesOrder = order.PermutationOrder();
            if(permutesOrder)
                atom.Parity = atom.Parity.Invert();
            // Afterwards the links run in ascending neighbour Number and the parity describes that
            // order.
            atom.SortBondsBy((x, y) => x.Number - y.Number);
        }

        /// <summary>
        /// Tetrahedral RNode atoms store their parity before DefineParity may invert it.
        /// Double-stereo atoms are EZ-sorted by Number, and all others are sorted without any
        /// parity change. Always returns true.
        /// </summary>
        public static bool ReorderParityAtoms(IEditableAtomsGraph nodes)
        {
            foreach (var atom in nodes)
            {
                if (atom.Parity.IsThetraedral())
                {
                    if (atom is RNode query)
                    {
                        query.StorePrivateParity();
                    }
                    DefineParity(atom);
                }
                else if (atom.Parity.IsDoubleStereo())
                {
                    DoubleBondAlleneEZSort(atom, Compare);
                }
                else
                    atom.SortBondsBy(static (x, y) => x.Number - y.Number);
            }

            return true;
        }

        /// <summary>
        /// Looks at each DoubleBond whose ends both carry double-stereo parities, once from the
        /// lower-numbered end. Equal parities count toward the first value and different parities
        /// toward the second.
        /// </summary>
        public static (int EquimericPairs, int NonEquimericPairs) CountUpDownConfigurations(IEditableAtomsGraph mol)
        {
            var nDefined = 0;
            var nUndefined = 0;
            IEditableConnectedAtom other;
            foreach (var atom in mol)
            {
                if (!atom.Parity.IsDoubleStereo())
                    continue;
                
                var dbLink = atom.Links
                    .FirstOrDefault(x => x.ToAtom.Parity.IsDoubleStereo() 
                    && x.ToAtom.Number > atom.Number && x.Bond == BondType.DoubleBond);
                if (dbLink is null)
                    continue;

                other = dbLink.ToAtom;
                
                if (atom.Parity == other.Parity)
                    nDefined++;
                else
                    nUndefined++;
            }

            return (nDefined, nUndefined);
        }
    }
}
