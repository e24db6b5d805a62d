/*
 * Implements the name-based substance type analyzer so that every member reports
 * SubstanceType.NotAssigned and no name is ever recognized.
 */
namespace RENDALOR.Toolbox.Server.Declarations
{
    /// <summary>
    /// For tests only
    /// </summary>
    public sealed class DummyNameAnalyzer : ISubstanceTypeAnalyzerByName
    {
        public global::Toolbox.General.Chemical.SubstanceType Analyze(string name)
        {
            return global::Toolbox.General.Chemical.SubstanceType.NotAssigned;
        }

        public global::Toolbox.General.Chemical.SubstanceType Matched(string name, out string term)
        {
            // The out term is an empty string, so a caller that reads the matched text after a
            // call gets nothing.
            term = string.Empty;
            return global::Toolbox.General.Chemical.SubstanceType.NotAssigned;
        }

        public bool AnalyzeSubstaneType(System.Collections.Generic.IEnumerable<string> substanceNames,
            out global::Toolbox.General.Chemical.SubstanceType substanceType)
        {
            substanceType = global::Toolbox.General.Chemical.SubstanceType.NotAssigned;
            // False with NotAssigned whatever the input, so callers treat every name list as
            // unresolved; the enumerable is never read, so null or empty input raises no error.
            return false;
        }

        public bool AnalyzeSubstaneType(global::Toolbox.General.Substance.InputSubstance substance,
            out global::Toolbox.General.Chemical.SubstanceType substanceType)
        {
            substanceType = global::Toolbox.General.Chemical.SubstanceType.NotAssigned;
            // The substance is never read, so a null substance also just yields false.
            return false;
        }
    }
}
