/*
 * Helpers that test and rewrite SMILES strings: matching text at a position, stripping stereo
 * marks, and recognising mixtures and bracketed polymers. The symbols come from
 * BondTypeSMILESExtensions and the Parity extensions rather than literals, so changing those
 * tables changes what is stripped or split here.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Extesions
{
    /// <summary>
    /// Extensions over string for SMILES processing
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Compares substring with sequence starting at position, optionally ignoring case. For
        /// example "C={c}C", "={c}", 1 gives true.
        /// </summary>
        public static bool AtPosition(this string sequence, string substring, int position = 0, bool caseSensitive = true)
        {
            // Position equal to the length is allowed, so an empty substring matches at the end.
            if (position > sequence.Length)
                throw new System.IndexOutOfRangeException("IndexAtPosition");

            // A substring that would run past the end cannot match.
            if (substring.Length + position > sequence.Length)
                return false;

            for (int xsearch = 0, xtarget = position; xsearch < substring.Length && xtarget < sequence.Length; xsearch++, xtarget++)
            {
                if (caseSensitive)
                {
                    if (!sequence[xtarget].Equals(substring[xsearch]))
                        return false;
                }
                else
                {
                    if (!System.Char.ToLowerInvariant(sequence[xtarget]).Equals(System.Char.ToLowerInvariant(substring[xsearch])))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes up and down bonds "/" and "\", the whole "={c}" and "={t}" texts, and the parity
        /// qualifiers "{P-}" and "{P+}", in that order.
        /// </summary>
        public static string RemoveStereoOasis(this string smiles)
        {
            string destsmile = smiles;
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleUp, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleDown, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.DoubleCis, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.DoubleTrans, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(Parity.ThetraedralNegative.ToOasisQualifier(), "");
            destsmile = destsmile.Replace(Parity.ThetraedralPositive.ToOasisQualifier(), "");
            return destsmile;
        }

        /// <summary>
        /// "{P" catches both Oasis parity qualifiers, and "@" catches any Daylight chirality.
        /// </summary>
        static readonly string[] stereodef = new string[] { "@", "/", "\\", "{t}", "{c}", "{P" };

        public static bool IsStereo(this string smiles)
        {
            // True if any marker appears anywhere as a substring.
            return stereodef.Any(smiles.Contains);
        }

        /// <summary>
        /// Same bond replacements as RemoveStereoOasis, but parity qualifiers are kept.
        /// </summary>
        public static string RemoveStereoUpDownBonds(this string smiles)
        {
            string destsmile = smiles;
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleUp, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleDown, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.DoubleCis, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.DoubleTrans, false, SMILESNotationType.OasisSMILES), "");
            return destsmile;
        }

        /// <summary>
        /// It assumes that in the actual string the left hand is already processed
        /// </summary>
        /// <param name="smiles"></param>
        /// <returns></returns>
        public static string RemoveStereoDaylight(this string smiles)
        {
            string destsmile = smiles;
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleUp, false, SMILESNotationType.OasisSMILES), "");
            destsmile = destsmile.Replace(BondTypeSMILESExtensions.SmilesBond(BondType.SingleDown, false, SMILESNotationType.OasisSMILES), "");
            // Replacing "@" first also removes both characters of every "@@", so the next
            // replacement finds nothing left.
            destsmile = destsmile.Replace(Parity.ThetraedralA.ToDayligth(), "");
            destsmile = destsmile.Replace(Parity.ThetraedralAA.ToDayligth(), "");
            return destsmile;
        }

        public static bool IsOasisMixture(this string smiles)
        {
            // Polymers are excluded first, so a bracketed string containing "_" is not treated as
            // a mixture.
            if (IsPolymer(smiles)) return false;
            // The Oasis text for BondType.None is "_", for example "CC_O" is a mixture.
            return smiles.Contains(BondTypeSMILESExtensions.SmilesBond(BondType.None, false, SMILESNotationType.OasisSMILES));
        }

        public static bool IsPolymer(this string smiles)
        {
            // Null, empty and any string with '$' are rejected outright.
            if (smiles == null || smiles.Length == 0 || smiles.Contains('$')) return false;
            // Rejected only when neither the first character is '[' nor the last is ']'.
            if ((smiles[0] != '[' && smiles[smiles.Length - 1] != ']')) return false;

            // Depth starts at 1 for the opening bracket; reaching 0 before the last two characters
            // means that bracket closed early. For example "[CC][O]" hits 0 at index 3 and gives
            // false, while "[C[O]C]" gives true.
            int xok = 1;
            for (int xsearch = 1; xsearch < smiles.Length - 2; xsearch++)
            {
                if (smiles[xsearch] == '[') xok++;
                if (smiles[xsearch] == ']') xok--;
                if (xok == 0) return false;
            }
            return true;
        }

        public static bool HasDaylightDotComponents(this string smiles)
        {
            // Daylight separates components with ".".
            return smiles.Contains(BondTypeSMILESExtensions.DayligthSmilesBond(BondType.None, false));
        }

        public static IEnumerable<string> SplitOasisMixture(this string smiles)
        {
            // Splits on "_" keeping empty pieces, so "CC__O" gives "CC", "" and "O".
            return smiles.Split(new string[] { BondTypeSMILESExtensions.SmilesBond(BondType.None, false, SMILESNotationType.OasisSMILES) },
                System.StringSplitOptions.None);

        }
    }
}
