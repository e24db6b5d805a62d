using System.Collections.Generic;

namespace RENDALOR.Math.Base
{
    /// <summary>
    /// Compares and groups doubles, taking values within a tolerance as equal.
    /// </summary>
    public class DoubleEqualityComparer : IEqualityComparer<double>, IComparer<double>
    {
        private readonly double _epsilon;

        public DoubleEqualityComparer(double epsilon)
        {
            _epsilon = epsilon;
        }

        public bool Equals(double x, double y)
        {
            return MathBase.EqualValues(x, y, _epsilon);
        }

        /// <summary>
        /// One hash for all values: values within the tolerance must fall together, so no finer hash is safe.
        /// </summary>
        public int GetHashCode(double obj)
        {
            return 0;
        }

        public int Compare(double x, double y)
        {
            return Equals(x, y) ? 0 : x.CompareTo(y);
        }
    }
}
