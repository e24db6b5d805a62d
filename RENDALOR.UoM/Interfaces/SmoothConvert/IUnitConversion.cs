namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>
    /// Converts data to the preferred units of the user.
    /// </summary>
    public interface IUnitConversion
    {
        /// <summary>
        /// Converts mean, min and max to the preferred unit of <paramref name="unit"/>; false if there is none or it fails.
        /// </summary>
        bool Data(double? mean, double? min, double? max, IUnitInfo unit, string smiles, out ConvertData converted);

        /// <summary>
        /// Converts one value to the preferred unit of <paramref name="unit"/>; false if there is none or it fails.
        /// </summary>
        bool Scallar(double? value, IUnitInfo unit, out double? convertedValue, out IUnitInfo convertedUnit, string smiles);

        bool GetPreferredUnit(IUnitInfo unit, out IUnitInfo preferred);

        bool GetPreferredFamily(IUnitInfo unit, out IQualitativeFamily preferred);
    }
}
