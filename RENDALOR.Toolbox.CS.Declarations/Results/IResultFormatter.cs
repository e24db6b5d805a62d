using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Turns the results of a cell into text, with the separator, order, count and units it was made with.
    /// </summary>
    public interface IResultFormatter
    {
        /// <summary>
        /// The texts of <paramref name="results"/> of <paramref name="structure"/> at <paramref name="node"/>.
        /// </summary>
        IEnumerable<string> Format(IEnumerable<ToolboxResult> results, IStructure structure, ITreeNode node);
    }

    public static class ResultsToTextExtension
    {
        /// <summary>
        /// The texts of the results of a cell, made by <paramref name="formatter"/>.
        /// </summary>
        public static IEnumerable<string> ResultsToText(this List<ToolboxResult> results, IStructure structure, ITreeNode node, IResultFormatter formatter)
        {
            return formatter.Format(results, structure, node);
        }
    }
}
