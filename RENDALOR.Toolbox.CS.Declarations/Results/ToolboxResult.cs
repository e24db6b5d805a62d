using System.Runtime.Serialization;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Transport form of one result shown in a cell of the data matrix (a chemical and a tree node).
    /// </summary>
    [DataContract]
    public abstract class ToolboxResult
    {
        /// <summary>
        /// The text of the result of <paramref name="structure"/> at <paramref name="node"/>, made by <paramref name="formatter"/>.
        /// </summary>
        public string GetText(IStructure structure, ITreeNode node, IResultFormatter formatter)
        {
            return formatter.FormatResult(this, structure, node);
        }
    }
}
