/*
 * Extension methods for DataQualifier that rank qualifiers on a fixed scale to pick the lowest or
 * highest of a set, map them one-to-one to and from TbDataQualifier, parse and print symbolic
 * text, and mirror inequality qualifiers. Two lookup tables drive the text side: one maps accepted
 * input tokens to qualifiers, and the other maps each qualifier to a single display string. The
 * static constructor reads the display table for every enum member. A member without display text
 * therefore makes the type fail on first use, not later at some call to ToText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.Docking.Api.Data;

namespace Toolbox.General.Data
{
    public static  class DataQualifierExtensions
    {
        /// <summary>
        /// Ordering used by Min and Max. A qualifier's rank is its index here, from
        /// LowerThanMinimum (0) through None (5) to GreaterThanMaximum (10), so None sits between
        /// NotEqual and Equal.
        /// </summary>
        private static readonly List<DataQualifier> MinToMax =
            new List<DataQualifier>
                {
                    DataQualifier.LowerThanMinimum,
                    DataQualifier.Lower,
                    DataQualifier.LessOrEqual,
                    DataQualifier.Circa,
                    DataQualifier.NotEqual,
                    DataQualifier.None,
                    DataQualifier.Equal,
                    DataQualifier.ClosedRange,
                    DataQualifier.GreaterOrEqual,
                    DataQualifier.Greater,
                    DataQualifier.GreaterThanMaximum
                };

        /// <summary>
        /// Returns the qualifier with the lowest rank in MinToMax, and None for a null or empty
        /// sequence. For example, {Greater, None, Lower} ranks as 9, 5, 1, so the result is Lower.
        /// The sequence is materialized once so it is enumerated a single time.
        /// </summary>
        public static DataQualifier Min(this IEnumerable<DataQualifier> qualifiers)
        {
            var count = qualifiers?.ToList();
            if (count == null || !count.Any())
                return DataQualifier.None;
            var ind = count.Min(q => MinToMax.IndexOf(q));
            return MinToMax[ind];
        }

        /// <summary>
        /// Mirror of Min that takes the highest rank: {Greater, None, Lower} gives Greater. A null
        /// or empty sequence gives None.
        /// </summary>
        public static DataQualifier Max(this IEnumerable<DataQualifier> qualifiers)
        {
            var count = qualifiers?.ToList();
            if (count == null || !count.Any())
                return DataQualifier.None;
            var ind = count.Max(q => MinToMax.IndexOf(q));
            return MinToMax[ind];
        }

        /// <summary>
        /// Maps each TbDataQualifier member to the DataQualifier of the same name. A value without
        /// a case throws ArgumentOutOfRangeException.
        /// </summary>
        public static DataQualifier ToDataQualifier(this TbDataQualifier tbDataQualifier)
        {
            switch (tbDataQualifier)
            {
                case TbDataQualifier.None:
                    return DataQualifier.None;
                case TbDataQualifier.Equal:
                    return DataQualifier.Equal;
                case TbDataQualifier.LessOrEqual:
                    return DataQualifier.LessOrEqual;
                case TbDataQualifier.Lower:
                    return DataQualifier.Lower;
                case TbDataQualifier.Greater:
                    return DataQualifier.Greater;
                case TbDataQualifier.GreaterOrEqual:
                    return DataQualifier.GreaterOrEqual;
                case TbDataQualifier.NotEqual:
                    return DataQualifier.NotEqual;
                case TbDataQualifier.Circa:
                    return DataQualifier.Circa;
                case TbDataQualifier.ClosedRange:
                    return DataQualifier.ClosedRange;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tbDataQualifier), tbDataQualifier, null);
            }
        }
        /// <summary>
        /// Reverse of ToDataQualifier. LowerThanMinimum and GreaterThanMaximum have no case, so
        /// they throw ArgumentOutOfRangeException instead of converting.
        /// </summary>
        public static TbDataQualifier ToTbDataQualifier(this DataQualifier dataQualifier)
        {
            switch (dataQualifier)
            {
                case DataQualifier.None:
                    return TbDataQualifier.None;
                case DataQualifier.Equal:
                    return TbDataQualifier.Equal;
                case DataQualifier.LessOrEqual:
                    return TbDataQualifier.LessOrEqual;
                case DataQualifier.Lower:
                    return TbDataQualifier.Lower;
                case DataQualifier.Greater:
                    return TbDataQualifier.Greater;
                case DataQualifier.GreaterOrEqual:
                    return TbDataQualifier.GreaterOrEqual;
                case DataQualifier.NotEqual:
                    return TbDataQualifier.NotEqual;
                case DataQualifier.Circa:
                    return TbDataQualifier.Circa;
                case DataQualifier.ClosedRange:
                    return TbDataQualifier.ClosedRange;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataQualifier), dataQualifier, null);
            }
        }

        #region String <-> enum

        /// <summary>
        /// Tokens accepted by FromString, matched exactly with the dictionary's default
        /// case-sensitive comparison. Several spellings share a qualifier: "=" and "==" give Equal,
        /// and "!=", "&lt;&gt;" and "≠" give NotEqual. None, ClosedRange and the two out-of-bounds
        /// members have no token.
        /// </summary>
        private static readonly Dictionary<string, DataQualifier> Corespondace =
            new Dictionary<string, DataQualifier>
                {
                    {"<", DataQualifier.Lower},
                    {">", DataQualifier.Greater},
                    {"=", DataQualifier.Equal},
                    {"==", DataQualifier.Equal},
                    {"~", DataQualifier.Circa},
                    {"ca.", DataQualifier.Circa},
                    {">=", DataQualifier.GreaterOrEqual},
                    {"<=", DataQualifier.LessOrEqual},
                    {"≤", DataQualifier.LessOrEqual},
                    {"≥", DataQualifier.GreaterOrEqual},
                    {"≠", DataQualifier.NotEqual},
                    {"!=", DataQualifier.NotEqual},
                    {"<>", DataQualifier.NotEqual}
                };
        /// <summary>
        /// Holds one display string per qualifier for ToText and ToSearchLabel, and None prints as
        /// an empty string. Every enum member needs an entry, which the static constructor checks.
        /// </summary>
        private static readonly Dictionary<DataQualifier, string> DefaultRepresentation =
            new Dictionary<DataQualifier, string>
                {
                    {DataQualifier.Lower, "<"},
                    {DataQualifier.Greater, ">"},
                    {DataQualifier.Equal, "="},
                    {DataQualifier.Circa, "ca."},
                    {DataQualifier.LessOrEqual, "≤"},
                    {DataQualifier.GreaterOrEqual, "≥"},
                    {DataQualifier.NotEqual, "≠"},
                    {DataQualifier.None, ""},
                    {DataQualifier.ClosedRange, "in range"},
                    {DataQualifier.LowerThanMinimum, "< min"},
                    {DataQualifier.GreaterThanMaximum, "> max"}
                };

        /// <summary>
        /// Static field initializers run before this body, so both tables are already filled. A
        /// missing DefaultRepresentation entry throws here and surfaces as a
        /// TypeInitializationException on the first use of the class.
        /// </summary>
        static DataQualifierExtensions()
        {
            foreach (var q in Enum.GetValues(typeof (DataQualifier)).Cast<DataQualifier>())
                q.ToText();
        }

        #region Equal values

        /// <summary>
        /// Zisti, či dáta sa modelujú tým istým qualifierom
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool EqualQualifiers(this DataQualifier a, DataQualifier b)
        {
            // Obidva sú rovnaké.
            if (a == b)
                return true;
            // Jeden je identický na druhý
            if (a == DataQualifier.Equal && b == DataQualifier.None)
                return true;
            // A druhý
            return b == DataQualifier.Equal && a == DataQualifier.None;
            
        }

        #endregion
        /// <summary>
        /// Converts a qualifier from string representation to its enum representation.
        /// </summary>
        /// <param name="stringQualifier"></param>
        /// <returns>Ak je neparsovateľné, vráti <c>DataQualifier.None</c></returns>
        public static DataQualifier FromString(this string stringQualifier)
        {
            // Null and empty input give None without touching either table.
            if (string.IsNullOrEmpty(stringQualifier))
                return DataQualifier.None;

            DataQualifier parsedQualifier;

            // Symbolic tokens come first, e.g. "<=" or "≤" gives LessOrEqual.
            if (Corespondace.TryGetValue(stringQualifier, out parsedQualifier))
                return parsedQualifier;

            // Member names are then accepted case-insensitively, so "greaterorequal" gives
            // GreaterOrEqual. Enum.TryParse also accepts numeric strings, so IsDefined rejects
            // numbers that match no member and they fall through to None.
            if (Enum.TryParse(stringQualifier, true, out parsedQualifier) && Enum.IsDefined(typeof(DataQualifier), parsedQualifier))
                return parsedQualifier;

            return DataQualifier.None;
        }

        public static IEnumerable<DataQualifier> GetSearchRelated(
            this DataQualifier qualifier)
        {
            return new[] {
                DataQualifier.Lower,
                DataQualifier.Greater,
                DataQualifier.Equal,
                DataQualifier.GreaterOrEqual,
                DataQualifier.LessOrEqual,
                DataQualifier.NotEqual,
                DataQualifier.ClosedRange
            };
        }

        #endregion



        #region Textual Representation

        /// <summary>
        /// Looks the qualifier up in DefaultRepresentation, e.g. GreaterOrEqual gives "≥" and Circa
        /// gives "ca.". A value with no entry throws KeyNotFoundException.
        /// </summary>
        public static string ToText(this DataQualifier qualifier)
            => DefaultRepresentation[qualifier];

        /// <summary>
        /// Returns the same string as ToText, read from the same table.
        /// </summary>
        public static string ToSearchLabel(this DataQualifier qualifier)
            => DefaultRepresentation[qualifier];

        #endregion

        #region Binary representation

        /// <summary>
        /// Returns the enum's underlying numeric value narrowed to short, so stored numbers follow
        /// the enum's member values.
        /// </summary>
        public static short ToSmallInt(this DataQualifier qualifier)
        {
            return (short)qualifier;
        }

        /// <summary>
        /// Změní hodnotu qualifieru pro případ, že je jednotka přepočítavána směrem, který je považován jako opačný. 
        /// Např. v API je uvedeno, že DataQualifier.GreaterOrEqual, ale pokud jednotka je v require_increment be, 
        /// tak se originalQualifier změní na DataQualifier.LessOrEqual.
        /// </summary>
        /// <param name="originalQualifier">původní qualifier</param>
        /// <returns>Opačný DataQualifier nebo původní DataQualifier, pokud není definován DataQualifier.</returns>
        public static DataQualifier GetReversedDataQualifier(this DataQualifier originalQualifier)
        {
            // Swaps the direction of the four inequality qualifiers. Equal, Circa, ClosedRange and
            // every other qualifier come back unchanged.
            switch (originalQualifier)
            {
                case DataQualifier.LessOrEqual:     return DataQualifier.GreaterOrEqual;
                case DataQualifier.Lower:           return DataQualifier.Greater;
                case DataQualifier.Greater:         return DataQualifier.Lower;
                case DataQualifier.GreaterOrEqual:  return DataQualifier.LessOrEqual;
                default:                            return originalQualifier;
            }
        }

        #endregion
    }
}
