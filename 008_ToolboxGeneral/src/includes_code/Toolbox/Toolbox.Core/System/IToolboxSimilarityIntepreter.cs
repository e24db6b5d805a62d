using RENDALOR.Tools;

namespace Toolbox.General.System
{
    /// <summary>
    /// Provides similarity interpreter
    /// </summary>
    [ToolboxServerModule(true, false, "Similarity intepreter")]
    public interface IToolboxSimilarityIntepreter
    {
        /// <summary>
        /// Converts the options definition used in the module to the specified class
        /// </summary>
        /// <param name="xmlObject">serialized xml element</param>
        /// <returns>conveted options</returns>
        object OptionsToObject(string xmlObject);

        /// <summary>
        /// Calculate the similarity distance of the molecule
        /// </summary>
        /// <param name="targetSmiles">target molecule</param>
        /// <param name="otherSmiles">other molecule</param>
        /// <param name="xmloptions">options</param>
        /// <returns>similarity distance of this molecules within the definition</returns>
        double? CalculateSimilarity(string targetSmiles, string otherSmiles, string xmloptions);

        /// <summary>
        /// Calculate the similarity distance of the molecule
        /// </summary>
        /// <param name="otherSmiles">other molecule</param>
        /// <param name="options">options</param>
        /// <returns>similarity distance of this molecules within the definition</returns>
        double? CalculateSimilarity(string otherSmiles, object options);

        /// <summary>
        /// Determine whether the passed smiles match the assigned requirements
        /// </summary>
        /// <param name="otherSmiles">other molecule</param>
        /// <param name="options">options</param>
        /// <returns>true whether the passed smiles satisfies the similarity requirement</returns>
        bool SatisfySimilarity(string otherSmiles, object options);
    }
}
