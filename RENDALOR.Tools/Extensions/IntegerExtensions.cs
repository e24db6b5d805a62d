using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Extensions
{
    /// <summary>
    /// Small helpers on integers and integer lists.
    /// </summary>
    public static class IntegerExtensions
    {
        /// <summary>
        /// True when the value lies between <paramref name="min"/> and <paramref name="max"/>, both included.
        /// </summary>
        public static bool In(this int value, int min, int max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// True when the value is one of <paramref name="values"/>.
        /// </summary>
        public static bool In(this int value, params int[] values)
        {
            return values.Contains(value);
        }

        /// <summary>
        /// True for an odd number.
        /// </summary>
        public static bool Odd(this int value)
        {
            return (value & 1) != 0;
        }

        /// <summary>
        /// -1, 0 or 1 after the sign of the value.
        /// </summary>
        public static int SignOf(this int value)
        {
            return System.Math.Sign(value);
        }

        /// <summary>
        /// The ring-closure label of a SMILES string: a digit below 10, else '%' and two digits.
        /// </summary>
        public static string SMILESRing(this int value)
        {
            return value < 10 ? value.ToString() : "%" + value.ToString("00");
        }

        /// <summary>
        /// True when the items stand in an odd permutation of their sorted order, that is when an odd number of
        /// swaps of neighbours sorts them.
        /// </summary>
        public static bool PermutationOrder(this List<int> order)
        {
            int inversions = 0;
            for (int i = 0; i < order.Count; i++)
                for (int j = i + 1; j < order.Count; j++)
                    if (order[i] > order[j])
                        inversions++;
            return inversions.Odd();
        }
    }
}
