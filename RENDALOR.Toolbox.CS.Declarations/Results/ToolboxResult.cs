using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Transport form of one result shown in a cell of the data matrix (a chemical and a tree node).
    /// </summary>
    [DataContract]
    public abstract class ToolboxResult
    {
    }
}
