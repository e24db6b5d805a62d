using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Interface representing ordered collection of data. 
    /// </summary>
    /// <remarks>
    /// <see cref="Min"/> and <see cref="Max"/> are of the same <see cref="IUnitInfo"/>
    /// </remarks>
    public interface IQuantitativeRange
    {
        /// <summary>
        /// Get the minimal allowed value
        /// </summary>
        float? Min { get; }

        /// <summary>
        /// Get the maximal allowed value
        /// </summary>
        float? Max { get; }

        /// <summary>
        /// Get the common unit information for both <see cref="Min"/> and <see cref="Max"/> properties
        /// </summary>
        string UnitRangeAsText { get; }
   
    }
}
