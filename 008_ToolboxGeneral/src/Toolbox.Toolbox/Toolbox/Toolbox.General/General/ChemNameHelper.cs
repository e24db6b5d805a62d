using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Toolbox.General.Helper
{
    public static class ChemNameHelper
    {
        /// <summary>
        /// Returns a new filtered chem name <see cref="string"/> whith control codes (tab, cr, lf, etc.) removed, runs of white spaces replaced with a single space and extremes white spaces deleted
        /// </summary>
        public static string FilterControlChars(this string name)
        {
            // Control characters, tab, CR and LF included, are deleted rather than turned into
            // spaces, so "a\tb" becomes "ab" and not "a b".
            string noControlChars = new string(name.Where(c => !char.IsControl(c)).ToArray());
            Regex r = new Regex(@"\s+");
            string s = r.Replace(noControlChars, " ");
            return s.Trim();
        }

        /// <summary>
        /// Returns an <see cref="IEnumerable{T}"/> with filtered names (strings enclosed in ("") character are preserved, so they are to not be splitted
        /// Also filters empty names
        /// </summary>
        public static IEnumerable<string> FilterChemName(this string aName, string listSeparator)
        {
            // listSeparator goes inside a regex character class, so each of its characters splits.
            // A quoted run, with "" as an escaped quote, matches as one token and keeps its
            // quotes.
            var stringsSplitted = (from Match m in Regex.Matches(aName, "\\\"(\\\"\\\"|[^\\\"])+\\\"|[^" + listSeparator + "]+", RegexOptions.ExplicitCapture) select m.Value).ToList();
            var stringsWithoutControlChars = stringsSplitted.FilterControlChars();
            return stringsWithoutControlChars.Distinct(global::System.StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns an <see cref="IEnumerable{T}"/> with filtered names without control chars
        /// Also filters empty names
        /// </summary>
        public static IEnumerable<string> FilterControlChars(this IEnumerable<string> names)
        {
            // Names that trim to empty are dropped. Duplicates are compared ignoring case, and the
            // first spelling is kept.
            return names.Select(n => n.FilterControlChars()).Where(n => n.Length > 0).Distinct(global::System.StringComparer.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Returns an <see cref="IEnumerable{T}"/> with filtered names splitting the names by the specified separator
        /// Also filters empty names
        /// </summary>
        public static IEnumerable<string> FilterChemNames(this IEnumerable<string> names, string listSeparator)
        {
            List<string> namesList = new List<string>();
            foreach (string name in names)
            {
                namesList.AddRange(name.FilterChemName(listSeparator));
            }
            // Distinct again, because each input name is only deduplicated within itself.
            return namesList.Distinct(global::System.StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
