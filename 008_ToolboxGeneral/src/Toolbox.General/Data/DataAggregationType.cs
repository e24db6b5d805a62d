using System;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Enumerates the way how to select one value out of measured ranges.
    /// </summary>
    [Serializable]
    public enum DataAggregationType
    {
        /// <summary>
        /// No aggregation takes place in the data. 
        /// </summary>
        None = 0,

        /// <summary>
        /// Aggregates the minimal value out of a range.
        /// </summary>
        Minimal = 1,

        /// <summary>
        /// Aggregates to the maximal value out of a range.
        /// </summary>
        Maximal = 2,

        /// <summary>
        /// Aggregates to the arithmetic mean of the minimal and the maximal values.
        /// </summary>
        ArithmeticMean = 3,

        /// <summary>
        /// Aggreagates to the geometric mean of minimal and maximal values.
        /// </summary>
        GeometricMean = 4,

        /// <summary>
        /// Aggregates to the median of a list of values.
        /// </summary>
        Median = 5,

        /// <summary>
        /// The enum is Serializable and its values are explicit. Binary serialization stores the
        /// number, so existing values should keep their numbers.
        /// </summary>
        LowerMedian = 6,
        HigherMedian = 7,

        /// <summary>
        /// Aggregates to the most frequently found value.
        /// </summary>
        Mode = 8,
        /// <summary>
        /// Mode, LowestMode and HighestMode are 8, 9 and 10. A new member needs a number above 10,
        /// or it becomes an alias of an existing one.
        /// </summary>
        LowestMode = 9,
        HighestMode = 10
    }
}
