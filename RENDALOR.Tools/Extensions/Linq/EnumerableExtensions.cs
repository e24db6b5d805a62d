using System;
using System.Collections.Generic;

namespace RENDALOR.Extensions.Linq
{
    /// <summary>
    /// Linq helpers.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The first item with the greatest key, or <paramref name="defaultValue"/> for an empty sequence.
        /// </summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector, T defaultValue)
        {
            var comparer = Comparer<TKey>.Default;
            T best = defaultValue;
            TKey bestKey = default(TKey);
            bool any = false;
            foreach (var item in source)
            {
                var key = selector(item);
                if (!any || comparer.Compare(key, bestKey) > 0)
                {
                    best = item;
                    bestKey = key;
                    any = true;
                }
            }
            return best;
        }
    }
}
