/*
 * Maps bond types to and from their SMILES text in two notations, Oasis and Daylight. Two tables
 * of BondStrings, one with every bond written out and one where plain single and aromatic bonds
 * are left implicit, supply the text for output. Parse scans the explicit table to read a bond
 * symbol at a position in a string. The smaller Daylight-only dictionaries map single symbols in
 * each direction.
 */
using RENDALOR.MolGraph.Declarations.Exceptions;
using System;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations.Extesions
{
    public static class BondTypeSMILESExtensions
    {
        /// <summary>
        /// One Daylight symbol per bond type; DoubleCis and DoubleTrans share "=" with Double, so
        /// cis/trans is lost in this mapping.
        /// </summary>
        static Dictionary<BondType, string> daylightBonds = new Dictionary<BondType, string>()
        {
            { BondType.Single, "-"},
            { BondType.Double, "=" },
            { BondType.DoubleCis, "="},
            { BondType.DoubleTrans, "="},
            { BondType.Triple, "#"},
            { BondType.Aromatic, ":"},
            { BondType.Any, "~"},
            { BondType.SingleUp, "/"},
            { BondType.SingleDown, "\\"},
            { BondType.None, "."},
            { BondType.AnyRingBond, "@"},
            { BondType.SmartSingleOrAromatic, ""},
        };

        /// <summary>
        /// Reverse lookup for single Daylight symbols; a key must match the whole string.
        /// </summary>
        static Dictionary<string, BondType> daylightChar = new Dictionary<string, BondType>()
        {
            { ".", BondType.None },
            { "-", BondType.Single },
            { "=", BondType.Double },
            { "#", BondType.Triple },
            { ":", BondType.Aromatic},
            { "~", BondType.Any},
            { "/", BondType.SingleUp },
            { "\\", BondType.SingleDown },
            { "@", BondType.AnyRingBond},
        };

        /// <summary>
        /// Looks up the entire string, so "#" gives Triple while "==" or any unlisted text gives
        /// Unspecified.
        /// </summary>
        public static BondType FromDylightString(this string bstr)
        {
            if(!daylightChar.TryGetValue(bstr, out BondType btype)) btype = BondType.Unspecified;
            return btype;
        }

        /// <summary>
        /// Returns the bond whose text is the longest match at the position, for example Oasis
        /// "={c}C" at 0 matches both "=" (Double) and "={c}" (DoubleCis), and the longer DoubleCis
        /// wins.
        /// </summary>
        public static bool Parse(this string text, int position, bool daylight, out BondType btype)
        {
            bool found = false;
            int bestLength = 0;
            // Left as None when nothing matches, so callers must check the return value.
            btype = BondType.None;
            foreach(var regb in _registeredBonds.Values)
            {
                // For AnyRingBond and Unspecified keys the stored Bond is BondType.Any, and that
                // is what a match on their text yields.
                var value = regb.Value(daylight);
                // Ties keep the entry reached first. An empty text matches anywhere with length 0,
                // so such an entry can make this return true with no symbol consumed. A position
                // past the end makes AtPosition throw.
                if((found && value.Length <= bestLength) || !text.AtPosition(value,position,true))
                {
                    continue;
                }
                btype = regb.Bond;
                bestLength = value.Length;
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Returns the string of SMILES corrresponding to the bond type
        /// </summary>
        /// <param name="value">Bond type</param>
        /// <param name="implicitBond">Type of notation: implicits bonds are represented by a spaces and harder syntax efficient</param>
        /// <param name="notationtype">Type of notation: new extended or Daylight</param>
        /// <returns></returns>
        public static string ToSMILES(this BondType value, bool implicitBond, SMILESNotationType notationtype)
        {
            // Every Oasis variant is written in OasisSMILES form, and both Daylight variants share
            // one path; any other notation throws ArgumentException.
            switch (notationtype)
            {
                case SMILESNotationType.Oasis:
                case SMILESNotationType.OasisExt:
                case SMILESNotationType.OasisSMILES:
                    return SmilesBond(value, implicitBond, SMILESNotationType.OasisSMILES);
                case SMILESNotationType.Dayligth:
                case SMILESNotationType.DayligthExt:
                    return DayligthSmilesBond(value, implicitBond);
                default:
                    throw new ArgumentException("Unknown SMILESNotationType:" + notationtype.ToString());
            }
        }

        /// <summary>
        /// Returns the SMILES string derived from a given bond
        /// </summary>
        /// <param name="value">The bond type</param>
        /// <param name="implicitBond">Use daylight format (no explicit bond symbol for implicit bonds)</param>
        /// <param name="notation">Notation: Oasis o Daylight</param>
        /// <returns></returns>
        public static string SmilesBond(this BondType value, bool implicitBond = false, SMILESNotationType notation = SMILESNotationType.OasisSMILES)
        {
            // Plain Daylight ignores implicitBond and always uses the implicit table, so Single
            // gives "" here.
            if (notation == SMILESNotationType.Dayligth)
            {
                return _registeredBondsImplicit[value].DaylightText;
            }
            // Oasis output: Single gives "-" explicitly and "" implicitly, Aromatic gives "*" or
            // "". A key missing from the table makes the indexer throw KeyNotFoundException.
            return implicitBond ? _registeredBondsImplicit[value].OasisText : _registeredBonds[value].OasisText;
        }

        /// <summary>
        /// Returns the SMILES string derived from a given bond
        /// </summary>
        /// <param name="value">The bond type</param>
        /// <param name="implicitBond">Use daylight format (no explicit bond symbol for single bonds)</param>
        /// <returns></returns>
        public static string DayligthSmilesBond(this BondType value, bool implicitBond = false)
        {
            // Only the implicit flag picks the table; for example Aromatic gives ":" explicitly
            // and "" implicitly.
            if (implicitBond)
            {
                return _registeredBondsImplicit[value].DaylightText;
            }
            return _registeredBonds[value].DaylightText;
        }

        /// <summary>
        /// Couples a bond type with its text in each notation so one table serves reading and
        /// writing.
        /// </summary>
        private struct BondStrings
        {
            public readonly BondType Bond;
            public readonly string OasisText;
            public readonly string DaylightText;
            public BondStrings(BondType bond, string oasisText, string daylightText)
            {
                this.Bond = bond;
                this.OasisText = oasisText;
                this.DaylightText = daylightText;
            }
            /// <summary>
            /// Chooses the notation used by Parse when comparing text.
            /// </summary>
            public string Value(bool daylight)
            {
                return daylight ? DaylightText : OasisText;
            }
        }

        /// <summary>
        /// Explicit table used for output and by Parse; None is "_" in Oasis and "." in Daylight.
        /// </summary>
        static readonly Dictionary<BondType, BondStrings> _registeredBonds = new Dictionary<BondType, BondStrings>()
        {
            {BondType.None, new BondStrings(BondType.None,"_",".") },
            { BondType.Single,new BondStrings(BondType.Single,"-","-") },
            { BondType.SingleUp4Edral,new BondStrings(BondType.SingleUp4Edral,"-","-") },
            { BondType.SingleDown4Edral,new BondStrings(BondType.SingleDown4Edral,"-","-") },
            { BondType.SingleUp,new BondStrings(BondType.SingleUp,"/","/") },
            { BondType.SingleDown, new BondStrings(BondType.SingleDown,@"\",@"\") },
            { BondType.Double, new BondStrings(BondType.Double, "=","=") },
            { BondType.DoubleCis, new BondStrings(BondType.DoubleCis,"={c}", "=") },
            { BondType.DoubleTrans, new BondStrings(BondType.DoubleTrans,"={t}","=") },
            { BondType.Triple,new BondStrings(BondType.Triple,"#","#") },
            { BondType.Aromatic,new BondStrings(BondType.Aromatic,"*",":") },
            { BondType.Any,new BondStrings(BondType.Any,"&","~") },
            { BondType.AnyRingBond, new BondStrings(BondType.Any,"","@") },
            { BondType.Unspecified, new BondStrings(BondType.Any,"?","") },
            { BondType.SmartSingleOrAromatic,new BondStrings(BondType.SmartSingleOrAromatic,"","") },
        };


        /// <summary>
        /// Same keys as the explicit table; it differs where a bond may be omitted, with empty text
        /// for Single, both four-edral singles and Aromatic.
        /// </summary>
        static readonly Dictionary<BondType, BondStrings> _registeredBondsImplicit = new Dictionary<BondType, BondStrings>()
        {
            {BondType.None, new BondStrings(BondType.Single,"_",".") },
            { BondType.Single,new BondStrings(BondType.Single,"","") },
            { BondType.SingleUp4Edral,new BondStrings(BondType.SingleUp4Edral,"","") },
            { BondType.SingleDown4Edral,new BondStrings(BondType.SingleDown4Edral,"","") },
            { BondType.SingleUp,new BondStrings(BondType.SingleUp,"/","/") },
            { BondType.SingleDown, new BondStrings(BondType.SingleDown,@"\",@"\") },
            { BondType.Double, new BondStrings(BondType.Double, "=","=") },
            { BondType.DoubleCis, new BondStrings(BondType.DoubleCis,"={c}", "=") },
            { BondType.DoubleTrans, new BondStrings(BondType.DoubleTrans,"={t}","=") },
            { BondType.Triple,new BondStrings(BondType.Triple,"#","#") },
            { BondType.Aromatic,new BondStrings(BondType.Aromatic,"","") },
            { BondType.Any,new BondStrings(BondType.Any,"&","~") },
            { BondType.AnyRingBond, new BondStrings(BondType.Any,"","@") },
            { BondType.Unspecified, new BondStrings(BondType.Any,"?","") },
            { BondType.SmartSingleOrAromatic,new BondStrings(BondType.SmartSingleOrAromatic,"","") },
        };
    }
}
