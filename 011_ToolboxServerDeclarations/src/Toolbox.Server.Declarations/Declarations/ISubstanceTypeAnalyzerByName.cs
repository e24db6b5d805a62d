namespace RENDALOR.Toolbox.Server.Declarations
{
    using global::Toolbox.General.Chemical;

    using System.Collections.Generic;
    using global::Toolbox.General.Substance;

    /// <summary>
    /// Detects substance type based on information like text entered in search dialog
    /// </summary>
    public interface ISubstanceTypeAnalyzerByName
    {
        /// <summary>
        /// Tells the best matching SubstanceType
        /// </summary>
        /// <param name="name">String to test (part of name, formula, SMILES or even InChI)</param>
        /// <returns></returns>
        SubstanceType Analyze(string name);

        /// <summary>
        /// Searches the given strings and detemines SubstanceType of the first one that's analyzable to other than empty. 
        /// </summary>
        /// <param name="substanceNames">
        /// All strings of substanceNames are evaluated in natural order. When the first non empty substance type is found, 
        /// return true. It's the event from the first analyzable string only what's important. Others are ignored.         
        /// </param>
        /// <param name="substanceType">Determined substance type of the substance given its name</param>
        /// <returns>quality flag - false if there are ambiguities</returns>
        bool AnalyzeSubstaneType(IEnumerable<string> substanceNames, out SubstanceType substanceType);

        /// <summary>
        /// Tries to guess SubstanceType from it's types in its documents.
        /// </summary>
        /// <param name="substance"></param>
        /// <param name="substanceType">leave it empty - will be overwritten anyway</param>
        /// <returns>quality flag - false if there are ambiguities</returns>
        bool AnalyzeSubstaneType(InputSubstance substance, out SubstanceType substanceType);

        /// <summary>
        /// Tells which term was used to auto set SubstanceType.
        /// </summary>
        /// <param name="name">name to analyze</param>
        /// <param name="term">term that induces SubstanceType</param>
        /// <returns></returns>
        SubstanceType Matched(string name, out string term);
    }
}
