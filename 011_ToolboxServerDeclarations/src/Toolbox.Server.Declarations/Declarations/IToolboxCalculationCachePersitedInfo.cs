using Newtonsoft.Json;

namespace RENDALOR.Toolbox.Server.Declarations
{
    using global::Toolbox.General.Objects;

    /// <summary>
    /// Interface reprezenting calculator persistens as well as calculator identification info.
    /// </summary>
    public interface IToolboxCalculationCachePersitedInfo : RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators.IToolboxCachedCalculatorInfo
    {
        /// <summary>
        /// DBCalculator 
        /// </summary>
        int? Identity { get; set; }
    }

}
