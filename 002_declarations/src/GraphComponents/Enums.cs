using RENDALOR.MolGraph.Declarations.Exceptions;
using System;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{

    /// <summary>
    /// Used on smiles to parse aromatic atom from a aliphatic one in the subset of the atom it can belong, 
    /// </summary>
    public static class AromaticExtension
    {
        /// <summary>
        /// Check if its an aromatic type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsAromatic(this Aromatic value) => value >= Aromatic.Cbracket;

        /// <summary>
        /// Returns true if it is declared aromatic despite he position in the subset
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsParsable(this Aromatic value) => value > Aromatic.False;

        /// <summary>
        /// SMILES Simple Molecular-Input Line-Entry System is specification in form of a line notation for describing the structure of chemical molecules using short ASCII strings.
        /// </summary>
        /// <param name="value">Smiles subset reference</param>
        /// <returns></returns>
        public static string ToOasisQualifier(this Aromatic value)
        {
            var text = value.ToOasis();
            // Braces are added only around non-empty text, so Undefined yields nothing at all.
            if (!string.IsNullOrEmpty(text)) return "{" + text + "}";
            return string.Empty;
        }

        public static string ToOasis(this Aromatic value)
        {
            // "G" gives the member name, or the number itself for a value that is not a defined
            // member.
            return value == Aromatic.Undefined ? string.Empty : value.ToString("G");
        }

        public static string ToDayligth(this Aromatic value)
        {
            // Daylight has no such qualifier; always empty.
            return string.Empty;
        }
    }

    /// <summary>
    /// Extensions to cover some of the manipulation in SDF processin
    /// </summary>
    public static class ChargesExtensions
    {
        /// <summary>
        /// Compute the next value towards the zero.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>If the value is zero or negative it adds one. If its positive it subtracts one</returns>
        public static Charges TowardsZero(this Charges value)
        {
            int val = value.ToInt();
            int sign;
            // Only sign is returned; the reassigned val is not used. Examples: -2 gives -1, 3
            // gives 2, and 0 gives +1 rather than staying at zero. The enum cast does not check
            // that the result is a defined Charges member.
            if (val <= 0) val = (sign = val + 1) - 1; else val = (sign = val - 1) + 1;
            return (Charges)sign;
        }

        /// <summary>
        /// Returns the absolute value of a charge
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int AbsValue(this Charges value)
        {
            int val = value.ToInt();
            return val < 0 ? val * -1 : val;
        }

        /// <summary>
        /// Indicates if a value is neutralized or not
        /// </summary>
        /// <param name="value">Value to check agains the neighbors</param>
        /// <param name="neighbors">The charges of the neighborhood</param>
        /// <returns></returns>
        public static bool IsNeutralized(this Charges value, System.Collections.Generic.IEnumerable<Charges> neighbors)
        {
            // Sums this charge with the neighbour charges. With no neighbours, the result is true
            // only when value is Zero.
            int total = value.ToInt();
            foreach (var neigh in neighbors)
            {
                total += neigh.ToInt();
            }
            return total == 0;
        }

        /// <summary>
        /// Returns true if the value is negative
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNegative(this Charges value) => value < Charges.Zero;

        /// <summary>
        /// Returns true it the value is positive
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsPositive(this Charges value) => value > Charges.Zero;

        /// <summary>
        /// Returns true if the value is cero
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNeutral(this Charges value) => value == Charges.Zero;

        /// <summary>
        /// Returns the value of charge en Oasis smiles format. Returns empty if the value is Zero
        /// </summary>
        /// <param name="value">Value to parse</param>
        /// <returns>Caracter (including denciters) o string empty</returns>
        public static string ToOasisQualifier(this Charges value)
        {
            var textvalue = value.ToOasis();
            if (textvalue != string.Empty) return '{' + textvalue + '}';
            return string.Empty;
        }

        /// <summary>
        /// Transform the value to day smiles qualifier (the same)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToOasis(this Charges value)
        {
            int charge = (int)value;
            if (charge > 0)
            {
                // Oasis writes the magnitude before the sign: 2 gives "2+", -3 gives "3-". A
                // charge of ±1 is a bare sign.
                return charge == 1 ? "+" : $"{charge}+";
            }
            else if (charge < 0)
            {
                return charge == -1 ? "-" : $"{System.Math.Abs(charge)}-";
            }
            return "";
        }

        /// <summary>
        /// Transform the value to day smiles qualifier (the same)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDaylight(this Charges value)
        {
            int charge = (int)value;
            if (charge > 0)
            {
                // Daylight writes the sign first: 2 gives "+2". For negatives, the interpolated
                // int already carries the minus: -3 gives "-3".
                return charge == 1 ? "+" : $"+{charge}";
            }
            else if (charge < 0)
            {
                return charge == -1 ? "-" : $"{charge}";
            }
            return "";
        }

        /// <summary>
        /// Converts the value to an int (it is obtained by the enum) 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToInt(this Charges value)
        {
            return (int)value;
        }

        /// <summary>
        /// Returns the sign of the value
        /// </summary>
        /// <param name="value">The charge</param>
        /// <returns>- when is negative,+ when is positive and blank when is zero</returns>
        public static char Sign(this Charges value)
        {
            // Zero returns a space character, not an empty value.
            if (value < 0) return '-';
            else if (value > 0) return '+';
            return ' ';
        }

        /// <summary>
        /// Repeats the sign the proper number of times
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToRepeatingSign(this Charges value)
        {
            if (value == Charges.Zero) return string.Empty;
            // The sign is repeated |charge| times, for example -3 gives "---".
            return new string(Sign(value), System.Math.Abs(value.ToInt()));
        }

        /// <summary>
        /// Check if two charges are equal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static bool Match(this Charges value, Charges other) => value == other;


        /// <summary>
        /// Same result as IsPositive; Negative and Neutral likewise mirror IsNegative and
        /// IsNeutral.
        /// </summary>
        public static bool Positive(this Charges value) => value > Charges.Zero;

        public static bool Negative(this Charges value) => value < Charges.Zero;

        public static bool Neutral(this Charges value) => value == Charges.Zero;
    }

    /// <summary>
    /// Extensions for enum CyclicMembership to support SMILES IO
    /// </summary>
    public static class CyclicMembershipExtensions
    {
        /// <summary>
        /// Checks if a membership is defined
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsParsable(this CyclicMembership value)
        {
            return value != CyclicMembership.Undefined;
        }
        /// <summary>
        /// Transforms an integer into a cyclic membership
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static CyclicMembership ToOasis(this int value)
        {
            // 0 and anything below -1 give Undefined, and anything above 2 gives DoubleAndMore.
            // SingleAndMore is never produced from an int.
            switch (value)
            {
                case 0: return CyclicMembership.Undefined;
                case -1: return CyclicMembership.NotCyclic;
                case 1: return CyclicMembership.StrictSingleCycle;
                case 2: return CyclicMembership.DoubleAndMore;
                default:
                    if (value > 2) return CyclicMembership.DoubleAndMore;
                    return CyclicMembership.Undefined;
            }
        }

        /// <summary>
        /// Indicates if the selector is undefined or equals the match
        /// </summary>
        /// <param name="screen">Selector</param>
        /// <param name="target">Match to check</param>
        /// <returns></returns>
        public static bool Match(this CyclicMembership screen, CyclicMembership target)
        {
            // Undefined on the screen side is a wildcard. An Undefined target matches only an
            // Undefined screen.
            return screen == CyclicMembership.Undefined || screen == target;
        }
        /// <summary>
        /// Transfroms the value into the oasis smiles of the value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToOasisQualifier(this CyclicMembership value)
        {
            string text = ToOasis(value);
            if (text != string.Empty) return '{' + text + '}';
            return string.Empty;
        }
        /// <summary>
        /// Transforms a value into Oasis smiles expression
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToOasis(this CyclicMembership value)
        {
            // Undefined and any unlisted value give empty text, so ToOasisQualifier emits no
            // braces for them.
            switch (value)
            {
                case CyclicMembership.NotCyclic:
                    return "ncy";
                case CyclicMembership.StrictSingleCycle:
                    return "sscy";
                case CyclicMembership.DoubleAndMore:
                    return "dcy";
                case CyclicMembership.SingleAndMore:
                    return "scy";
            }

            return string.Empty;
        }
        /// <summary>
        /// Transforms a value into Daylight smiles expression. Unexixting so always an EMpty is returned
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDayligth(this CyclicMembership value)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Extensions for MS SDF to offer manipulation and format
    /// </summary>
    public static class HeavyAtomsExtensions
    {
        /// <summary>
        /// Verifies if the value is not None
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsParsable(this HeavyAtom value)
        {
            return value != HeavyAtom.None;
        }
        /// <summary>
        /// Returns if an string representation representation for the SMILES Oasis encoding. If is HeavyAtom.None it returns EMPTY
        /// </summary>
        /// <param name="value">The oasis alogenos </param>
        /// <returns>String with the text representation</returns>
        public static string ToOasis(this HeavyAtom value)
        {
            // "G" gives the member name, or the number for a value that is not a defined member.
            if (value == HeavyAtom.None) return string.Empty;
            return value.ToString("G");
        }

        /// <summary>
        /// Returns the SMILES OASIS representation with qualifiers {..}
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToOasisQualifier(this HeavyAtom value)
        {
            if (IsParsable(value)) return '{' + value.ToOasis() + '}';
            return string.Empty;
        }
        /// <summary>
        /// Returns the SMILES Dayligth representation. It returns always EMPTy as this qualifier doesn't exists
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDaylight(this HeavyAtom value)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Extensions over the hybridization expresion
    /// </summary>
    public static class HybridizationExtension
    {
        /// <summary>
        /// Defines the hybridization with the actual number of links, hydrogens and lone pairs
        /// </summary>
        /// <returns></returns>
        public static Hybridization DefineHybridization(this IConnectedAtom atom)
        {
            //The aromaticity gives always sp2. It is standarded
            if (atom.Aromatic) return Hybridization.sp2;
            // capacity = links + implicit hydrogens + a per-element count (1 for group 15, 2 for
            // group 16, 3 for halogens). Each link counts once whatever its bond order. Unlisted
            // elements, carbon included, add nothing here.
            int capacity = atom.Links.Count;
            capacity += atom.HydrogensImplicit;
            switch (atom.Element)
            {
                case ChemicalElement.N:
                case ChemicalElement.P:
                case ChemicalElement.As:
                case ChemicalElement.Sb:
                case ChemicalElement.Bi:
                    capacity += 1; break;
                case ChemicalElement.O:
                case ChemicalElement.S:
                case ChemicalElement.Se:
                case ChemicalElement.Te:
                    capacity += 2; break;
                case ChemicalElement.F:
                case ChemicalElement.Cl:
                case ChemicalElement.Br:
                case ChemicalElement.I:
                    capacity += 3; break;
                default: break;
            }
            //Add the charge sign to the capacity as this gives more links
            if (atom.Charge.IsNegative()) capacity += 1;
            else if (atom.Charge.IsPositive()) capacity -= 1;

            // Examples: N with 3 implicit H and no links gives 0+3+1 = 4, sp3. Carbonyl O with one
            // link gives 1+2 = 3, sp2. Nitrile N with one link gives 1+1 = 2, sp1. Only the sign
            // of the charge counts, so N+ with 4 H gives 4+1-1 = 4. Every other capacity yields
            // undefined.
            switch (capacity)
            {
                case 4: return Hybridization.sp3; //means a fully saturated atom`
                case 3: return Hybridization.sp2; //Means a double bond and a Fully unsaturated atom triple or double bond and a lone pair and unsaturated atom
                case 2: return Hybridization.sp1; //Means a simple bond and 2 lone pairs and not saturated or a single bond and no lone pairs
                default: break;
            }
            return Hybridization.undefined;
        }

        /// <summary>
        /// Returns the hybridization expresion as a oasis qualifier
        /// </summary>
        /// <param name="value">the hybridization</param>
        /// <returns></returns>
        public static string ToOasisQualifier(this Hybridization value)
        {
            string text = ToOasis(value);
            if (text != string.Empty) return '{' + text + '}';
            return string.Empty;
        }
        /// <summary>
        /// Returns the Oasis smiles value
        /// </summary>
        /// <param name="value">the hybridization</param>
        /// <returns></returns>
        public static string ToOasis(this Hybridization value)
        {
            // Relies on enum order: any value above sp3 is written as empty, just as for
            // undefined. IsParsable applies the same bounds, and the two must stay consistent.
            if (value == Hybridization.undefined || value > Hybridization.sp3)
            {
                return "";
            }
            else
            {
                return value.ToString();
            }
        }
        /// <summary>
        /// Returns the Daylight smiles value. It's not contemplated so STRING Empty
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDaylight(this Hybridization value)
        {
            return "";
        }

        /// <summary>
        /// Check if the value given matches or at least this value is undefined
        /// </summary>
        /// <param name="value">Vlaue to check</param>
        /// <param name="other">The destination</param>
        /// <returns>True when this value  is undefined or exactly.</returns>
        public static bool Match(this Hybridization value, Hybridization other)
        {
            // Undefined on this side acts as a wildcard; an undefined other matches only an
            // undefined value.
            return value == Hybridization.undefined || value == other;
        }

        /// <summary>
        /// Check if the value is defined or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsParsable(this Hybridization value)
        {
            return value != Hybridization.undefined && value <= Hybridization.sp3;
        }
    }



    /// <summary>
    /// Extensnions to support the Hydrogens enum
    /// </summary>
    public static class HydrogensExtensions
    {
        public static bool IsParsable(this Hydrogens value)
        {
            return value != Hydrogens.Undefined;
        }
        public static string ToOasisQualifier(this Hydrogens value)
        {
            if (value == Hydrogens.Undefined) return string.Empty;
            // Oasis writes the same text as Daylight, wrapped in braces.
            return "{" + ToDayligth(value) + "}";
        }
        /// <summary>
        /// Creates the OASIS encoded value. For undefined return an empty string
        /// </summary>
        /// <returns></returns>
        public static string ToOasis(this Hydrogens value)
        {
            return value.ToDayligth();
        }
        /// <summary>
        /// Creates the Daylight encoded value. For undefined return an empty string
        /// </summary>
        /// <returns></returns>
        public static string ToDayligth(this Hydrogens value)
        {
            // H1 is written as a bare "H"; every other defined count uses its member name.
            return value == Hydrogens.Undefined ? string.Empty : value == Hydrogens.H1 ? "H" : value.ToString("G");
        }
    }

    /// <summary>
    /// Extensions for Highlitedastom enumeration
    /// Extensions for MS SDF to offerr manipulation and format
    /// </summary>
    public static class HighlitedAtomsExtension
    {
        /// <summary>
        /// A label assigned over an atom reference
        /// </summary>
        /// <param name="value"></param>
        /// <returns>True if the value is diferent of undefined</returns>
        public static bool IsParsable(this Isotope value)
        {
            return value != Isotope.undefined;
        }
        /// <summary>
        /// Returns if an string representation as OASIS qualifier {..}
        /// </summary>
        /// <returns>"" if lbl is None empty "{i....}"</returns>
        /// 
        public static string ToOasisQualifier(this Isotope value)
        {
            string text = ToOasis(value);
            if (text != string.Empty)
            {
                return '{' + text + '}';
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns if an string representation representation for the SMILES Oasis encoding. If is None it return EMPTY
        /// </summary>
        /// <returns></returns>
        public static string ToOasis(this Isotope value)
        {
            // The weight is the enum's numeric value. A positive weight is written as the name of
            // member lbl followed by the number; zero or negative gives empty.
            int weight = (int)value;
            if (weight > 0)
            {
                return Isotope.lbl.ToString("G") + weight.ToString();
            }
            return string.Empty;
        }
        public static string ToDayligth(this Isotope value)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Extension to handle some aspect of enum thios is Qualifier flags
    /// </summary>
    public static class FlagQualifierExtension
    {
        /// <summary>
        /// Check if the value is Empty (none) value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsEmpty(this FlagQualifier value) => value == FlagQualifier.Empty;

        /// <summary>
        /// Returns the Oasis smiles qualifier interior.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToQualifier(this FlagQualifier value) => value.ToString();
    }

    /// <summary>
    /// Extensions for parity to support SMILES encodeing 
    /// </summary>
    public static class ParityExtensions
    {
        /// <summary>
        /// Check if a parity value is eather postive or negative.
        /// </summary>
        /// <param name="value">The parity to check</param>
        /// <returns>False for undefined types as 3 Links</returns>
        public static bool IsParsable(this Parity value)
        {
            // The 3-neighbour tetrahedral forms, the allene-to-tetrahedral forms, double stereo,
            // None and Unspecified are not parsable. Every other value, including undefined
            // numbers, is.
            switch (value)
            {
                case Parity.Thetraedral3A:
                case Parity.Thetraedral3AA:
                case Parity.AleneToTetraedralA:
                case Parity.AleneToTetraedralAA:
                case Parity.DoubleStereoUP:
                case Parity.DoubleStereoDown:
                case Parity.None:
                case Parity.Unspecified:
                    return false;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Transform a Daylight 4 neighbours tetraedral into a 3 neighbours when the explicit hydrogens is 1
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="explicitHydrogens">Number of explicit hydrogens</param>
        /// <returns>An update Parity</returns>
        public static Parity Dayligth4NeigboursTo3Neighbours(this Parity value, int explicitHydrogens)
        {
            // Converted only with exactly one explicit hydrogen. Any other count, or a
            // non-tetrahedral value, is returned unchanged.
            if (explicitHydrogens == 1)
            {
                switch (value)
                {
                    case Parity.ThetraedralAA:
                        return Parity.Thetraedral3AA;
                    case Parity.ThetraedralA:
                        return Parity.Thetraedral3A;
                }
            }
            return value;
        }
        /// <summary>
        /// Return the SMILES nomenclatura qualifier after a atom as: P-, P+, @, @@, etc.
        /// </summary>
        /// <param name="value">Value to transform</param>
        /// <param name="notation">Choice beetwen Oasis/OasisExt</param>
        /// <returns></returns>
        public static string ToSMILES(this Parity value, SMILESNotationType notation)
        {
            // DayligthExt is not listed here and falls through to an empty string. Unknown
            // notations also return empty instead of throwing.
            switch (notation)
            {
                case SMILESNotationType.Oasis:
                case SMILESNotationType.OasisExt:
                case SMILESNotationType.OasisSMILES:
                    // Goes through ToLine rather than ToOasis, so ThetraedralA is written as "{@}"
                    // and not dropped.
                    return value.ToOasisQualifier();
                case SMILESNotationType.Dayligth:
                    return value.ToDayligth();
            }
            return string.Empty;
        }
        /// <summary>
        /// Return the Oasis SMILES qualifier after, a given atom es: {P-}, {P+}, {@}, {@@}
        /// </summary>
        /// <param name="value">Vlaue to descripe</param>
        /// <returns>Empty if it is a non parsable parity value</returns>
        public static string ToOasisQualifier(this Parity value)
        {
            var lKnownParity = value.ToLine();
            if (lKnownParity != string.Empty) return '{' + lKnownParity + '}';
            return string.Empty;
        }
        /// <summary>
        /// Returns the SMILES Oasis qualifier
        /// </summary>
        /// <param name="value">The value to descripbe</param>
        /// <returns>E.g. P- (parity negative; P+ parity positive)</returns>
        public static string ToOasis(this Parity value)
        {
            // @ and @@ are not listed here, so ThetraedralA and ThetraedralAA give empty text in
            // Oasis.
            switch (value)
            {
                case Parity.ThetraedralNegative: return "P-";
                case Parity.ThetraedralPositive: return "P+";
                case Parity.AleneA: return "@AL1";
                case Parity.AleneAA: return "@AL2";
                case Parity.SqPlanarUShape: return "@SP1";
                case Parity.SqPlanar4Shape: return "@SP2";
                case Parity.SqPlanarZShape: return "@SP3";
                case Parity.BipiramydalA: return "@TB1";
                case Parity.BipiramydalAA: return "@TB2";
                case Parity.OctaedralA: return "@OH1";
                case Parity.OctaedralAA: return "@OH2";
            }
            return "";
        }
        /// <summary>
        /// Expresses the order of the neighborhood in compliance with Daylight SMILES reference
        /// </summary>
        /// <param name="value">Initial vew reference reference</param>
        /// <returns>E.g: @TB1, @AL2 etc...</returns>
        public static string ToDayligth(this Parity value)
        {
            // P- and P+ have no Daylight form and give empty text here.
            switch (value)
            {
                case Parity.ThetraedralAA:
                    return "@@";
                case Parity.ThetraedralA:
                    return "@";
                case Parity.AleneA:
                    return "@AL1";
                case Parity.AleneAA:
                    return "@AL2";
                case Parity.SqPlanarUShape:
                    return "@SP1";
                case Parity.SqPlanar4Shape:
                    return "@SP2";
                case Parity.SqPlanarZShape:
                    return "@SP3";
                case Parity.BipiramydalA:
                    return "@TB1";
                case Parity.BipiramydalAA:
                    return "@TB2";
                case Parity.OctaedralA:
                    return "@OH1";
                case Parity.OctaedralAA:
                    return "@OH2";
            }
            return "";
        }
        /// <summary>
        /// Check if the value is of this type. Its making sure there borders the standard
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>True if the values are defined in Daylight SMILES semantics, false otherwise</returns>
        public static bool IsDayligth(this Parity value)
        {
            // This excludes only the Oasis-only tetrahedral pair. None, Unspecified and the other
            // non-parsable values still return true.
            if (value == Parity.ThetraedralPositive || value == Parity.ThetraedralNegative) return false;
            return true;
        }
        /// <summary>
        /// Check if the value is of this type. Its making sure there borders the standard
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>True if the values are defined in Oasis SMILES semantics, false otherwise</returns>
        public static bool IsOasis(this Parity value)
        {
            // This excludes only the Daylight-only tetrahedral pair; every other value returns
            // true.
            if (value == Parity.ThetraedralA || value == Parity.ThetraedralAA) return false;
            return true;
        }
        /// <summary>
        /// Check wheter is it a parity well known defined parity
        /// </summary>
        /// <param name="value"></param>
        /// <returns>True when it is a known parity, false for the rest</returns>
        public static bool IsDefined(this Parity value)
        {
            return IsParsable(value);
        }

        /// <summary>
        /// Expresses the semantical parity value to the convenient internal expresions
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToLine(this Parity value)
        {
            // The union of ToOasis and ToDayligth. A parity added to either of them must also be
            // added here, or its qualifier becomes empty.
            switch (value)
            {
                case Parity.ThetraedralNegative: return "P-"; //Defined later according the order in graph of the atom
                case Parity.ThetraedralPositive: return "P+"; //Defined later according the order in graph of the atom
                case Parity.ThetraedralAA: return "@@";
                case Parity.ThetraedralA: return "@";
                case Parity.AleneA: return "@AL1";
                case Parity.AleneAA: return "@AL2";
                case Parity.SqPlanarUShape: return "@SP1";
                case Parity.SqPlanar4Shape: return "@SP2";
                case Parity.SqPlanarZShape: return "@SP3";
                case Parity.BipiramydalA: return "@TB1";
                case Parity.BipiramydalAA: return "@TB2";
                case Parity.OctaedralA: return "@OH1";
                case Parity.OctaedralAA: return "@OH2";
            }
            return "";
        }
        /// <summary>
        /// A double up/down stereo is set
        /// </summary>
        /// <param name="parity"></param>
        /// <returns></returns>
        public static bool IsDoubleStereo(this Parity parity)
        {
            switch (parity)
            {
                case Parity.DoubleStereoUP:
                case Parity.DoubleStereoDown:
                    return true;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// A thetraedral type is given as parity. The actual order of the topology is innary to this class.
        /// </summary>
        /// <param name="parity"></param>
        /// <returns></returns>
        public static bool IsThetraedral(this Parity parity)
        {
            switch (parity)
            {
                case Parity.ThetraedralA:
                case Parity.Thetraedral3A:
                case Parity.ThetraedralAA:
                case Parity.ThetraedralNegative:
                case Parity.ThetraedralPositive:
                case Parity.Thetraedral3AA:
                    return true;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Inverts the values of a previous parity setting
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Parity Invert(this Parity value)
        {
            // Negates the underlying number. It yields the opposite parity only where the enum
            // defines values as ± pairs, and the cast does not check that the result is a defined
            // member.
            return (Parity)((int)value * -1);
        }
        /// <summary>
        /// Evaluate the sign atop the Actual parity and returns accordingly 1 for possitive being the first enumeration, -1 for negative and 0 for none
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int RotateSign(this Parity value)
        {
            // None is tested first, so it gives 0 whatever its numeric value. Every other value is
            // classified by the sign of its underlying number.
            if (value == Parity.None) return 0;
            if (value > 0) return 1;
            return -1;
        }
    }

    /// <summary>
    /// Extensions for extending the PibondsEnum
    /// </summary>
    public static class PiBondsExtension
    {
        /// <summary>
        /// Check if tha data stored is not none
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsParsable(this PiBonds value) => value != PiBonds.None;

        /// <summary>
        /// Return the number of peripherical pi hang from the atom according to the Oasis SMILES Syntax: {pi}
        /// </summary>
        /// <returns>"" if none of {pi...}</returns>
        public static string ToOasisQualifier(this PiBonds value)
        {
            if (IsParsable(value)) return '{' + value.ToOasis() + '}';
            return string.Empty;
        }
        /// <summary>
        /// Return the Oasis SMILES value
        /// </summary>
        /// <returns></returns>
        public static string ToOasis(this PiBonds value)
        {
            // "G" gives the member name, or the number for a value that is not a defined member.
            return value == PiBonds.None ? string.Empty : value.ToString("G");
        }

        public static string ToDaylight(this PiBonds value)
        {
            return string.Empty;
        }
    }
}
