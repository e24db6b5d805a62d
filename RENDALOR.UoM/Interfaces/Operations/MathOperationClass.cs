namespace RENDALOR.UoM.Interfaces.Operations
{
    public static class MathOperationClass
    {
        /// <summary>
        /// Whether converting between units with these operations reverses the order of values (min becomes max).
        /// </summary>
        public static bool ShouldSwapMinMax(this UnitFormatOptions a, UnitFormatOptions b)
        {
            return a.HasFlag(UnitFormatOptions.Negative) != b.HasFlag(UnitFormatOptions.Negative);
        }
    }
}
