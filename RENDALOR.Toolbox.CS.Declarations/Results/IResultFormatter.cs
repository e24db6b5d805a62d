using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Turns a result into text, with the units and number format it was made with.
    /// </summary>
    public interface IResultFormatter
    {
        /// <summary>
        /// The text of <paramref name="result"/> of <paramref name="structure"/> at <paramref name="node"/>.
        /// </summary>
        string FormatResult(ToolboxResult result, IStructure structure, ITreeNode node);
    }

    public static class ResultsToTextExtension
    {
        /// <summary>
        /// The texts of the results of a cell, one per result.
        /// </summary>
        public static IEnumerable<string> ResultsToText(this List<ToolboxResult> results, IStructure structure, ITreeNode node, IResultFormatter formatter)
        {
            return results.Select(r => r.GetText(structure, node, formatter));
        }
    }
}
