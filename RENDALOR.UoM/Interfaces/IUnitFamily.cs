using System;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A family of mutually convertible units (a scale).
    /// </summary>
    public interface IUnitFamily
    {
        string Name { get; }

        /// <summary>
        /// Code of the family used in serialized units ("InvCode^Unit").
        /// </summary>
        string InvCode { get; }

        Guid Identity { get; }

        IUnitInfo BaseUnit { get; }

        string BaseUnitString { get; }

        DataValueType UnitType { get; }

        /// <summary>
        /// Whether values of this family can be converted to the other family
        /// (mass and amount of substance families through the molecular weight of the structure).
        /// </summary>
        bool CanConvertTo(IUnitFamily family, string structure = null);

        ScaleDeclaration GetDeclaration();

        /// <summary>
        /// Finds a unit of this family by its expression or name ("h", "Hours").
        /// </summary>
        bool Unit(string name, out IUnitInfo unit);

        /// <summary>
        /// Converts data to the base unit of the family.
        /// </summary>
        bool ToBaseUnit(ConvertData data, out ConvertData converted, string structure);
    }
}
