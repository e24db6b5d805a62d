namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A family that converts between mass and amount of substance with a given molecular weight.
    /// </summary>
    public interface IConvertToGramScaleOverrideMolW
    {
        /// <param name="from">Unit of the value.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="to">Destination unit.</param>
        /// <param name="result">Converted value.</param>
        /// <param name="molWeight">Molecular weight in g/mol.</param>
        bool ConvertToWithOverrideMolWeight(IUnitInfo from, double? value, IUnitInfo to, out double? result, double molWeight);
    }
}
