/*
 * Contains checks both ends inclusively, so Range(3, 5) holds both 3 and 5. A range with Minimum
 * above Maximum, which IsValid reports as false, holds nothing.
 */
using System;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// Closed range [Minimum..Maximum]; a single value has Minimum == Maximum.
    /// </summary>
    public class Range<T> where T : IComparable<T>
    {
        public T Minimum { get; }

        public T Maximum { get; }

        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public bool IsValid() => Minimum.CompareTo(Maximum) <= 0;

        public bool Contains(T value) => Minimum.CompareTo(value) <= 0 && value.CompareTo(Maximum) <= 0;
    }
}
