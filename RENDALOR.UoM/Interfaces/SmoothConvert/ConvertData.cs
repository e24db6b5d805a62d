namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>
    /// Mean, min and max values in one unit.
    /// </summary>
    public class ConvertData
    {
        public ConvertData() { }

        public ConvertData(double? meanValue, double? minValue, double? maxValue, IUnitInfo unit)
        {
            MeanValue = meanValue;
            MinValue = minValue;
            MaxValue = maxValue;
            Unit = unit;
        }

        public double? MeanValue { get; set; }

        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }

        public IUnitInfo Unit { get; set; }

        /// <summary>
        /// Has a unit and a value; qualitative data need no value (the label is the unit).
        /// </summary>
        public bool IsValid => Unit != null && !(Unit is NoUnit) &&
                               (MeanValue.HasValue || MinValue.HasValue || MaxValue.HasValue || Unit.Family is IQualitativeFamily);

        /// <summary>
        /// Swaps min and max when min is greater than max.
        /// </summary>
        /// <returns>False if they were swapped.</returns>
        public bool CheckOrderOfValues()
        {
            if (MinValue.HasValue && MaxValue.HasValue && MinValue.Value > MaxValue.Value)
            {
                var min = MinValue;
                MinValue = MaxValue;
                MaxValue = min;
                return false;
            }
            return true;
        }
    }
}
