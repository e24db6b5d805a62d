using System;

namespace Toolbox.Docking.Api.Data
{
    // ReSharper disable once InconsistentNaming
    [Serializable]
    public enum TbDataQualifier : int
    {
        /// <summary>
        /// class TbDataQualifier::none Data does not have any qualifier.
        /// </summary>
        None = 0,

        /// <summary>
        /// class TbDataQualifier::equal Means X = toolbox.data.Quantity.
        /// </summary>
        Equal = 1,

        /// <summary>
        /// class TbDataQualifier::lessThanOrEquals Means X =&lt; toolbox.data.Quantity.
        /// </summary>
        LessOrEqual = 3,

        /// <summary>
        /// class TbDataQualifier::lessThan Means X &lt; toolbox.data.Quantity.
        /// </summary>
        Lower = 4,

        /// <summary>
        /// class TbDataQualifier::greaterThan Means X &gt; toolbox.data.Quantity.
        /// </summary>
        Greater = 5,

        /// <summary>
        /// class TbDataQualifier::greaterThanOrEquals Means X &gt;= toolbox.data.Quantity.
        /// </summary>
        GreaterOrEqual = 6,

        /// <summary>
        /// class TbDataQualifier::notEqual Means X &lt;&gt; toolbox.data.Quantity.
        /// </summary>
        NotEqual = 7,

        /// <summary>
        /// class TbDataQualifier::circa Means X ~= toolbox.data.Quantity.
        /// </summary>
        Circa = 8,

        /// <summary>
        /// class TbDataQualifier::closedRange Means toolbox.data.Quantity &lt;= X &lt;= second toolbox.data.Quantity.
        /// </summary>
        ClosedRange = 10
    }
}
