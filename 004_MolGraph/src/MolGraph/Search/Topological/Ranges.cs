/*
 * Stores a single value as the range [v, v] and keeps ranges in insertion order, with overlaps and
 * repeats left as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// Set of values given as single values and ranges.
    /// </summary>
    public class Ranges<T> : IEnumerable<Range<T>> where T : IComparable<T>
    {
        private readonly List<Range<T>> _ranges = new List<Range<T>>();

        public bool Empty() => _ranges.Count == 0;

        public void AddScallar(T value) => _ranges.Add(new Range<T>(value, value));

        public void AddRange(T minimum, T maximum) => _ranges.Add(new Range<T>(minimum, maximum));

        /// <summary>
        /// An empty set contains nothing, so Restriction checks Empty itself to treat an empty
        /// InRange as no limit.
        /// </summary>
        public bool Contains(T value) => _ranges.Any(r => r.Contains(value));

        public IEnumerator<Range<T>> GetEnumerator() => _ranges.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
