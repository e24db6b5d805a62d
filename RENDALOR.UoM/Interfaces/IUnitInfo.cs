namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A unit of a unit family; equal units have the same family and expression.
    /// </summary>
    public interface IUnitInfo : IUnit
    {
        IUnitFamily Family { get; }

        string FamilyName { get; }

        DataValueType ValueType { get; }

        /// <summary>
        /// Operations applied to the values of this unit (logarithm, negation).
        /// </summary>
        UnitFormatOptions Operations { get; }

        /// <summary>
        /// Short form of the unit.
        /// </summary>
        string Abreviation { get; }

        /// <summary>
        /// Unambiguous form "InvCode^Unit" that <see cref="IFamilyGroup.Unit(string)"/> reads back.
        /// </summary>
        string FullString { get; }

        /// <summary>
        /// Converts a value to another unit; null when it cannot be converted.
        /// </summary>
        /// <param name="value">Value in this unit.</param>
        /// <param name="to">Destination unit.</param>
        /// <param name="structure">SMILES of the chemical, for conversions between mass and amount of substance.</param>
        double? ConvertTo(double? value, IUnitInfo to, string structure = null);

        /// <summary>
        /// Converts a value to a unit (label) of a qualitative family.
        /// </summary>
        bool ConvertTo(double? value, IQualitativeFamily to, out IUnitInfo unit, string structure = null);

        bool CanConvertTo(IUnitInfo to);
    }
}
