/*
 * Converts the QA flag enum to and from integer weights, free text and readable descriptions.
 * Weight and FromWeight round-trip through the enum's underlying integer, and FromWeight rejects
 * numbers that are not declared members. ToSourceQaFlag normalizes text and looks it up in
 * StringFlags. ExplainSourceQA turns a flag into a display sentence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Substance.QA
{ 
    public static class SourceQaFlagHelpers
    {
        /// <summary>
        /// Keys are lowercase with no spaces because ToSourceQaFlag strips spaces and lowercases
        /// its input before looking it up.
        /// </summary>
        private static readonly Dictionary<string, SubstanceSourceQaFlag> StringFlags =
            new Dictionary<string, SubstanceSourceQaFlag>()
            {
                { "notdistribute",SubstanceSourceQaFlag.NotDistribute},
                {"distribute",SubstanceSourceQaFlag.Distribute},
                {"distributetoqa",SubstanceSourceQaFlag.Distribute},
                { "high",SubstanceSourceQaFlag.High},
                { "highqa",SubstanceSourceQaFlag.High},
                { "low",SubstanceSourceQaFlag.Distribute},
                {"lowqa",SubstanceSourceQaFlag.Distribute},
            };

        private static Dictionary<SubstanceSourceQaFlag, string> _flags =
            new Dictionary<SubstanceSourceQaFlag, string>()
            {
                { SubstanceSourceQaFlag.NotDistribute,"Not Distribute"},
                {SubstanceSourceQaFlag.Distribute,"Distribute"},
                { SubstanceSourceQaFlag.High,"High"}
            };
        
        public static int Weight( this SubstanceSourceQaFlag flag)
        {
            return (int) flag;
        }

        public static void FromWeight(this ref SubstanceSourceQaFlag flag, int weight)
        {
           
            // The caller's variable is assigned before validation, so on an undeclared weight it
            // already holds the cast value when ArgumentException is thrown.
            flag = (SubstanceSourceQaFlag) weight;
            var flags= (SubstanceSourceQaFlag[])Enum.GetValues(typeof(SubstanceSourceQaFlag));
            if (!flags.Contains(flag)) throw new ArgumentException();
                
        }

        

        public static SubstanceSourceQaFlag ToSourceQaFlag(string flag)
        {
           // Only space characters are removed: "Distribute To QA" becomes "distributetoqa", which
           // maps to Distribute.
           string flst= flag.Replace(" ", string.Empty);
            SubstanceSourceQaFlag result = SubstanceSourceQaFlag.None;
            // On a miss TryGetValue overwrites result with the enum's default value, not
            // necessarily None.
            StringFlags.TryGetValue(flst.ToLower(), out result);

            return result;
        }
        

        public static string ExplainSourceQA(this SubstanceSourceQaFlag flag)
        {
            switch (flag)
            {
                case SubstanceSourceQaFlag.None:
                    return "None QA";
                case SubstanceSourceQaFlag.NotDistribute:
                    return "Does not distribute to QA";
                case SubstanceSourceQaFlag.Distribute:
                    return "Distribute to QA";
                case SubstanceSourceQaFlag.High:
                    return "High quality source";
                default:
                    // Any value outside the four declared cases, such as an integer cast to the
                    // enum, ends here.
                    throw new ArgumentOutOfRangeException(nameof(flag), flag, null);
            }
        }
    }
}
