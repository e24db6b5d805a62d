using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace Toolbox.General.Helper
{
    /// <summary>
    /// Static class containing helper methods and static members to harmonize metadata
    /// </summary>
    public static class MetaDataUnifyHelper
    {
        /// <summary>
        /// Give meta data the expected formatting.
        /// i.e. capitalize certain types of words that are not already capitalized.
        /// </summary>
        /// <param name="str">String to be formatted</param>
        /// <returns>The modified string</returns>
        private static string AdjustString(string str)
        {
            // Splitting on spaces with empty entries dropped collapses runs of spaces and trims
            // the ends. Tabs stay inside words.
            string[] words = str.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", words.Select(x =>
            {
                // The set ignores case, so "and", "And" and "AND" all become "and". Other words
                // get an upper-cased first character and keep the rest unchanged. Example: "in
                // vitro AND vivo" becomes "in Vitro and Vivo".
                if (NotCapitalizedStrings.Contains(x))
                    return x.ToLower();
                else
                    return x.First().ToString().ToUpper() + x.Substring(1);
            }));
        }

        /// <summary>
        /// Returns a cleaned version of a string.
        /// </summary>
        /// <param name="str">The string to Clean</param>
        /// <returns>The cleaned string</returns>
        private static string SimpleClean(string str)
        {
            // Repeats until no double space remains. Example: four spaces become two, then one.
            // Trim then removes all whitespace at the ends.
            while (str.Contains("  "))
                str = str.Replace("  ", " ");
            return str.Trim();
        }

        /// <summary>
        /// Cleans a rigid path string.
        /// </summary>
        /// <param name="str">The string to be cleaned</param>
        /// <returns>The cleaned string</returns>
        public static string UnifyRigidPath(string str)
        {
            return str;
        }

        /// <summary>
        /// Given a Caption, ensure final formatting.
        /// </summary>
        /// <param name="str">The caption string</param>
        /// <returns>The formatted string</returns>
        public static string UnifyCaption(this string str)
        {
            return str;
        }

        /// <summary>
        /// Given a caption label and its value, ensure all values are properly formatted.
        /// </summary>
        /// <param name="caption">The label name</param>
        /// <param name="str">The metadata value</param>
        /// <returns>The formatted value</returns>
        public static string UnifyValue(string caption, string str)
        {
            string cleanedCaption = SimpleClean(caption);
            // The caption is cleaned before the case-insensitive lookup, so " Test  type " still
            // matches "Test type".
            return UnifyMetaDataValueCaptions.Contains(cleanedCaption) ? AdjustString(str) : SimpleClean(str);
        }

        /// <summary>
        /// Returns an adequate string format for a metadata label
        /// </summary>
        /// <param name="metadataLabel">The metadata label</param>
        /// <returns></returns>
        public static Func<string, string> GetFormatter(string metadataLabel)
        {
            // The label is looked up as given, without SimpleClean, although the lookup ignores
            // case. UnifyMetaDataValueCaptions is a public mutable collection, so entries added to
            // it change the formatter chosen for every caller.
            return UnifyMetaDataValueCaptions.Contains(metadataLabel) ? new Func<string, string>(AdjustString) : new Func<string, string>(SimpleClean);
        }

        /// <summary>
        /// List containing a set of strings that should not be capitalized during the metadata 'beautification'/cleansing.
        /// </summary>
        private static readonly HashSet<string> NotCapitalizedStrings = new HashSet<string>(new[] { "TO", "ON", "OF", "IN", "OR", "AND" }, StringComparer.InvariantCultureIgnoreCase);



        /// <summary>
        /// List Containing string that need to be capitalized when generating reports.
        /// </summary>
        public static readonly ICollection<string> UnifyMetaDataValueCaptions = new HashSet<string>(new[] { "Metabolic activation", "Test type", "Type of method", "Assay", "Type of genotoxicity", "Strain", "Route of administration", "Effect", "Test guideline" },
                                                                                           StringComparer.InvariantCultureIgnoreCase);
    }
}
