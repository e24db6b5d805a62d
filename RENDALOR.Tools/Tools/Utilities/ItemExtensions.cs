using System.Collections.Generic;

namespace RENDALOR.Tools.Utilities
{
    /// <summary>
    /// Helpers to find an item in a list.
    /// </summary>
    public static class ItemExtensions
    {
        /// <summary>
        /// The index of the first element of <paramref name="list"/> equal to the item, or -1.
        /// </summary>
        public static int IndexOfItem<T>(this T item, IEnumerable<T> list, IEqualityComparer<T> comparer)
        {
            int index = 0;
            foreach (var other in list)
            {
                if (comparer.Equals(item, other))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// The index of the first element of the list equal to <paramref name="item"/>, or -1.
        /// </summary>
        public static int IndexOfItem<T>(this IEnumerable<T> list, T item, IEqualityComparer<T> comparer)
        {
            return item.IndexOfItem(list, comparer);
        }
    }

    /// <summary>
    /// Compares objects by reference only.
    /// </summary>
    public sealed class ObjectReferenceComparer : IEqualityComparer<object>
    {
        public static readonly ObjectReferenceComparer Default = new ObjectReferenceComparer();

        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
