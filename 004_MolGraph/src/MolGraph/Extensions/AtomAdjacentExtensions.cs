/*
 * Derives bond-based facts about one connected atom: counts of its links per bond kind, its
 * covalent radius from the atom properties library, a formal charge inferred from periodic group
 * and bond orders, and a plausibility check of its connectivity. ConnectivityMakesSense ties these
 * together. It uses BondDistribution for its triple-bond, phosphorus and chalcogen rules. For
 * atoms no earlier rule settles, it compares GetFormalChargeBasedOnConnectivity with the atom's
 * own charge.
 */
using System;
using System.Linq;
using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Exceptions;
using RENDALOR.MolGraph.Smart.SearchNodes;

namespace RENDALOR.MolGraph.Extensions
{
    /// <summary>
    /// Per-kind tallies of an atom's links; BondDistribution adds each link to exactly one counter.
    /// </summary>
    public struct BondDistributionData
    {
        public int SingleBonds { get; set; }
        public int DoubleBonds { get; set; }
        public int TripleBonds { get; set; }
        public int IonicBonds { get; set; }
        public int AromaticBonds { get; set; }
        public int OtherBonds { get; set; }
    }
    
    public static class AtomAdjacentExtensions
    {
        public static bool HasTripleBond(this IConnectedAtom atom) => atom.Links.Any(link => link.Bond == BondType.Triple);

        public static BondDistributionData BondDistribution(this IConnectedAtom atom)
        {
            BondDistributionData result = new BondDistributionData();
            foreach (IAtomLink link in atom.Links)
            {
                // Up and down bonds count as single, and the double-or-aromatic and any-non-zero
                // bond types count as double. Every type not listed goes to OtherBonds, so the
                // counters always sum to Links.Count.
                switch (link.Bond)
                {
                    case BondType.Single:
                    case BondType.UpBond:
                    case BondType.DownBond:
                        result.SingleBonds++;
                        break;
                    case BondType.Double:
                    case BondType.DoubleOrAromatic:
                    case BondType.AnyNonZeroBond:
                        result.DoubleBonds++;
                        break;
                    case BondType.Triple:
                        result.TripleBonds++;
                        break;
                    case BondType.Aromatic:
                        result.AromaticBonds++;
                        break;
                    default:
                        result.OtherBonds++;
                        break;
                }
            }

            return result;
        }

        public static int DoubleBondsCount(this IConnectedAtom atom) => atom.Links.Count(link => link.Bond.IsDouble());

        /// <summary>
        /// Throws CalculationException instead of returning a default when the library has no
        /// radius for the atom's element.
        /// </summary>
        public static double GetCovalentRadius(this IConnectedAtom atom)
        {
            double? r0 = AtomPropertiesFactory.GetLibrary().GetCovalentRadius(atom);
            if (!r0.HasValue)
            {
                throw new CalculationException($"Unknown covalent radius for element {atom.Element}");
            }

            return r0.Value;
        }

        /// <summary>
        /// Estimates formal charge from valence: the group is folded to a valence count, and every
        /// hydrogen, implicit or explicit, adds one to the bond total. Each link adds its bond
        /// order, and lone pairs left unused are subtracted twice.
        /// </summary>
        public static int GetFormalChargeBasedOnConnectivity(this IConnectedAtom atom)
        {
            PeriodicTablePositionType position = atom.Element.PeriodicTablePosition();
            
            int group = position.Group;
            // Groups 8 and 9 collapse to 8, and groups above 10 drop by ten, so carbon's 14
            // becomes 4 and nitrogen's 15 becomes 5.
            if (7 < group && group < 10)
            {
                group = 8;
            }

            if (group > 10)
            {
                group -= 10;
            }

            // For groups above 4, concreteCharge starts as the lone-pair count and
            // implicitHydrogens as the neutral valence: nitrogen gives 1 and 3, oxygen gives 2 and
            // 2.
            int concreteCharge = (group > 4) ? group - 4 : 0;
            int implicitHydrogens = (group > 4) ? group - 2 * concreteCharge : 0;
            int numberOfExplicitBonds = atom.HydrogensImplicit + atom.HydrogensExplicit;
            foreach (IAtomLink atomLink in atom.Links)
            {
                switch (atomLink.Bond)
                {
                        case BondType.Single:
                        case BondType.Aromatic:
                        case BondType.UpBond:
                        case BondType.DownBond:
                            numberOfExplicitBonds++;
                            break;
                        case BondType.Double:
                        case BondType.DoubleOrAromatic:
                        case BondType.AnyNonZeroBond:
                            numberOfExplicitBonds += 2;
                            break;
                        case BondType.Triple:
                            numberOfExplicitBonds += 3;
                            break;
                }
            }

            // Each bond beyond the neutral valence uses up one lone pair, and the count is clamped
            // at zero below. NH3: 3 bonds leave 1 pair, so 5 - 2 - 3 = 0. NH4: 4 bonds leave 0
            // pairs, so 5 - 0 - 4 = +1. Methane: 4 - 0 - 4 = 0.
            concreteCharge -= numberOfExplicitBonds - implicitHydrogens;
            
            if (concreteCharge < 0)
            {
                concreteCharge = 0;
            }

            int charge = group - 2 * concreteCharge - numberOfExplicitBonds;
            
            return charge;
        }

        /// <summary>
        /// Query R nodes are accepted without checks. Sulfur, selenium and tellurium in a listed
        /// shape return true early. Anything else that survives the rejections must have a charge
        /// equal to the computed formal charge.
        /// </summary>
        public static bool ConnectivityMakesSense(this IConnectedAtom atom)
        {
            if (atom is RNode)
            {
                return true;
            }

            BondDistributionData distribution = atom.BondDistribution();
            
            //  More than one triple bond exist
            if (distribution.TripleBonds > 1 || (distribution.TripleBonds == 1 && atom.Links.Count > 2))
            {
                return false;
            }
            
            //  Triple bond on element which can't create multiple bonds
            if (atom.Links.Any(link => link.Bond.IsTriple() && atom.Element != ChemicalElement.Carbon && atom.Element != ChemicalElement.Nitrogen))
            {
                return false;
            }

            //  Triple bond then second bond should be single or we're breaking octet rule
            if (atom.Links.Any(link => link.Bond.IsTriple() && (atom.Links.Count > 2 ||
                    atom.Links.Any(otherLink => otherLink.Bond.IsDouble()))))
            {
                return false;
            }

            //  Non-carbon tetravalent
            int hydrogens = atom.HydrogensImplicit + atom.HydrogensExplicit;
            // Phosphorus passes only in three shapes, counting hydrogens as partners: one double
            // plus three single-or-H, three single-or-H, or four single-or-H. Other shapes return
            // false, and passing shapes still face the charge check.
            if (atom.Element == ChemicalElement.Phosphorus && !((atom.Links.Count + hydrogens == 4 && distribution.DoubleBonds == 1 && distribution.SingleBonds + hydrogens == 3) ||
                                                   (atom.Links.Count + hydrogens == 3 && distribution.SingleBonds + hydrogens == 3) ||
                                                   (atom.Links.Count + hydrogens == 4 && distribution.SingleBonds + hydrogens == 4)))
            {
                return false;
            }

            // Accepted outright: all links single (including no links), one double with two
            // singles, or one double with one single and exactly one implicit hydrogen. Other
            // shapes fall through to the charge comparison.
            if (atom.Element == ChemicalElement.Sulfur || atom.Element == ChemicalElement.Selenium ||
                atom.Element == ChemicalElement.Tellurium)
            {
                if (atom.Links.Count == distribution.SingleBonds ||
                    (atom.Links.Count == 3 && distribution.DoubleBonds == 1 && distribution.SingleBonds == 2) ||
                    (atom.Links.Count == 2 && distribution.DoubleBonds == 1 && distribution.SingleBonds == 1 &&
                     atom.HydrogensImplicit == 1))
                {
                    return true;
                }
            }
            
            return atom.GetFormalChargeBasedOnConnectivity() == (int)atom.Charge;
        }
    }
}
