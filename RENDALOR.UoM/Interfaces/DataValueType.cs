namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// Kind of the values a unit family holds.
    /// </summary>
    public enum DataValueType
    {
        Unknown,
        ContinousData,
        DiscreteData,
        QualitativeData,
        Nom,
        Text,
        String,
        Category
    }

    public static class DataValueTypeExtensions
    {
        /// <summary>
        /// Whether the values are not on a continuous scale (categories, texts, discrete values).
        /// </summary>
        public static bool IsNotContinuous(this DataValueType valueType)
        {
            return valueType != DataValueType.ContinousData && valueType != DataValueType.Unknown;
        }
    }
}
