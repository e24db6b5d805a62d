using MathNet.Numerics.Distributions;

namespace RENDALOR.Math.Statistics
{
    /// <summary>
    /// Statistical distributions.
    /// </summary>
    public static class Statistic
    {
        /// <summary>
        /// The inverse of the cumulative Student t distribution: the t below which the probability is <paramref name="p"/>
        /// with <paramref name="degreesOfFreedom"/> degrees of freedom.
        /// </summary>
        public static double CumulativeDistribution_T_Inverse(double p, int degreesOfFreedom)
        {
            return StudentT.InvCDF(0.0, 1.0, degreesOfFreedom, p);
        }
    }
}
