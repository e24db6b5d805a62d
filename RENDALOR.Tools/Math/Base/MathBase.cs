namespace RENDALOR.Math.Base
{
    /// <summary>
    /// Comparisons of doubles within a small tolerance.
    /// </summary>
    public static class MathBase
    {
        /// <summary>
        /// The tolerance: absolute near zero, relative to the larger value beyond 1.
        /// </summary>
        public const double Epsilon = 1e-10;

        /// <summary>
        /// True when <paramref name="a"/> and <paramref name="b"/> differ by no more than <paramref name="epsilon"/>
        /// (times the larger of their magnitudes when that is above 1).
        /// </summary>
        public static bool EqualValues(double a, double b, double epsilon = Epsilon)
        {
            if (a == b)
                return true;
            var scale = System.Math.Max(1.0, System.Math.Max(System.Math.Abs(a), System.Math.Abs(b)));
            return System.Math.Abs(a - b) <= epsilon * scale;
        }

        /// <summary>
        /// True when the value is zero within the tolerance.
        /// </summary>
        public static bool EqualToZero(double value)
        {
            return System.Math.Abs(value) <= Epsilon;
        }

        /// <summary>
        /// True when the value is above zero by more than the tolerance.
        /// </summary>
        public static bool GreaterThanZero(double value)
        {
            return value > Epsilon;
        }
    }
}
