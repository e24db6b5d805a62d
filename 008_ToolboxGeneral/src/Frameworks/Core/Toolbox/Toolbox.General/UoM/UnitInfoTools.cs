using System.Linq;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.UoM
{
    public static class UnitInfoTools
    {
        /// <summary>
        /// Replaces incompatible types for serialization.
        /// </summary>
        public static DataValueType ConvertToKnownValueType(DataValueType valueType)
        {
            // Only Text is replaced, by Nom. Every other value is returned unchanged.
            if (valueType == DataValueType.Text)
                return DataValueType.Nom;
            return valueType;
        }

        /// <summary>
        /// Gets first unit in family that has a valid unit expression defined.
        /// </summary>
        /// <param name="unitFamily">Family of units to be searched for a valid unit expression.</param>
        /// <returns>Unit with a valid unit expression.</returns>
        public static IUnitInfo GetValidForSerializationUnit(IQualitativeFamily unitFamily)
        {
            if (unitFamily == null)
                return null;

            // Each unit is cast to IUnit, so a unit that does not implement it throws
            // InvalidCastException. Returns null when no unit has a non-empty expression.
            return unitFamily.Units.FirstOrDefault(u =>
                    !string.IsNullOrEmpty(((IUnit)u).Unit)); // Unit expression for the selected unit is not null
        }
    }
}
