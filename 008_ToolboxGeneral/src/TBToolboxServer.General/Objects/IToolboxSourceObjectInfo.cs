using Toolbox.General.Substance.QA;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information dedicated to concrete instance of a source of chemical data.
    /// </summary>
    public interface IToolboxSourceObjectInfo:IToolboxObjectInfo
    {
        /// <summary>
        /// Quality flag for the data of this source.
        /// </summary>
        SubstanceSourceQaFlag QaFlag { get; }
        /// <summary>
        /// Whether the source is an inventory.
        /// </summary>
        bool IsInventory { get; }
    }
}
