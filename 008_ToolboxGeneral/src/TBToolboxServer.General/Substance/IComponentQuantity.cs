using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Interface representing ordered collection of data with specified <see cref="DataQualifier"/>. 
    /// </summary>
    /// <remarks>
    /// <see cref="Min"/>, <see cref="Max"/> and <see cref="TypicalValue"/>  are of the same <see cref="IUnitInfo"/>
    /// </remarks>
    public interface IComponentQuantity : IQuantitativeRange
    {
        /// <summary>
        /// Get the qualifier characterizing the minimal value, allowed in the context
        /// </summary>
        DataQualifier MinQualifier { get; }

        /// <summary>
        /// Get the qualifier characterizing the maximal value, allowed in the context
        /// </summary>
        DataQualifier MaxQualifier { get; }

        /// <summary>
        /// Get the qualifier characterizing the typical value
        /// </summary>
        DataQualifier TypicalQualifier { get; }

        /// <summary>
        /// Get the typical value, commonly between <see cref="Min"/> and max <see cref="Max"/> value
        /// </summary>
        float? TypicalValue { get; }

        /// <summary>
        /// Get the common unit information for both <see cref="TypicalValue"/> property
        /// </summary>
        string UnitTypicalAsText { get; }
    }
}
