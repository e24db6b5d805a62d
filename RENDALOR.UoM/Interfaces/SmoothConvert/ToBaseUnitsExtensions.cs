using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    public static class ToBaseUnitsExtensions
    {
        /// <summary>
        /// The data in the base unit of the unit's family, min and max in order; nothing if it cannot be converted.
        /// </summary>
        public static IEnumerable<ConvertData> ToBaseUnits(this IUnitInfo unit, ConvertData data, string structure)
        {
            if (unit?.Family != null && unit.Family.ToBaseUnit(data, out ConvertData converted, structure))
            {
                converted.CheckOrderOfValues();
                yield return converted;
            }
        }
    }
}
