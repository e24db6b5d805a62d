using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators
{
    /// <summary>
    /// Definition of the search target
    /// </summary>
    public interface ICalculatorSearchDefinition
    {
        /// <summary>
        /// True if chemical should be calculate automatically (if not found in cache)
        /// </summary>
        bool CalculateIfNotCalculated { get; }

        /// <summary>
        /// Inverts the result of searching inside database
        /// </summary>
        bool InvertResult { get; }

        /// <summary>
        /// Comparrison operator - when used, this value is set
        /// </summary>
        double? Value { get; }

        /// <summary>
        /// Comparisson operator - when opperator is some kind of interval, this value is used for the comparrison. Otherwise, it is NULL
        /// </summary>
        double? OtherValue { get; }

        /// <summary>
        /// Unit of the value - if not set, calculator unit will be used
        /// </summary>
        IUnitInfo Unit { get; }

        /// <summary>
        /// Qualifier
        /// </summary>
        DataQualifier Operator { get; }

        /// <summary>
        /// Used to get all results in range inside a delta, e.g. value plus/minus delta
        /// </summary>
        double DeltaValue { get; set; }
        /// <summary>
        /// Only this member and DeltaValue have setters. Every other search field is read-only once
        /// the definition exists.
        /// </summary>
        bool SkipMixturesFromCache { get; set; }
    }
}
