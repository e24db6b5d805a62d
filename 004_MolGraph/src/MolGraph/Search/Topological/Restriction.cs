using System;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// Restriction on a value: it must lie in one of InRange (when any is given) and in none of NotInRange.
    /// </summary>
    public class Restriction<T> where T : IComparable<T>
    {
        public Ranges<T> InRange { get; }

        public Ranges<T> NotInRange { get; }

        public Restriction(Ranges<T> inRange, Ranges<T> notInRange)
        {
            // Null stands for no ranges, so later calls never meet a null set.
            InRange = inRange ?? new Ranges<T>();
            NotInRange = notInRange ?? new Ranges<T>();
        }

        public bool Defined() => !InRange.Empty() || !NotInRange.Empty();

        /// <summary>
        /// NotInRange wins over InRange: InRange [1..6] with NotInRange 4 rejects 4 and accepts 5.
        /// </summary>
        public bool Satisfy(T value) => (InRange.Empty() || InRange.Contains(value)) && !NotInRange.Contains(value);
    }
}
