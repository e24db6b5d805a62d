using System;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Structure for various data types.
    /// </summary>
    [Serializable]
    public sealed class TbData : TbScalarData
    {

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="scalarData">A copy.</param>
        public TbData(TbScalarData scalarData)
            : base(scalarData)
        {
        }

        /// <summary>
        /// A constructor for a non-qualified data.
        /// </summary>
        /// <param name="unit">The relevant natural unit, which fully describes the semantic
        /// of the value, together with the context it is presented in.</param>
        /// <param name="value">A number representing the value in the specified natural unit.</param>
        public TbData(TbUnit unit, double? value)
            : base(unit, value)
        {
        }

        /// <summary>
        /// A constructor for a qualified data.
        /// </summary>
        /// <param name="unit">The relevant natural unit, which fully describes the semantic
        /// of the value, together with the context it is presented in.</param>
        /// <param name="value">A number representing the value in the specified natural unit.</param>
        /// <param name="qualifier">Qualification as of > and &lt;, or simple denial (none).</param>
        public TbData(TbUnit unit, double? value, TbDataQualifier qualifier)
            : base(unit, value, qualifier)
        {
        }

        /// <summary>
        /// A constructor for a qualified data.
        /// </summary>
        /// <param name="unit">The relevant natural unit, which fully describes the semantic
        /// of the value, together with the context it is presented in.</param>
        /// <param name="value">A number representing the value in the specified natural unit.</param>
        /// <param name="qualifier">Qualification as of > and &lt;, or simple denial (none).</param>
        /// <param name="minValue">A confident lower boundary for the exact value.</param>
        /// <param name="minQualifier">Qualifier for the confident lower boundary for the exact value.</param>
        /// <param name="maxValue">A confident upper boundary for the exact value.</param>
        /// <param name="maxQualifier">Qualifier for the confident upper boundary for the exact value.</param>
        public TbData(TbUnit unit, double? value, TbDataQualifier qualifier, double? minValue, TbDataQualifier minQualifier, double? maxValue, TbDataQualifier maxQualifier)
            : base(unit, value, qualifier)
        {
            // The bounds and their qualifiers are stored as given, and nothing orders MinValue,
            // Value and MaxValue against each other; any of them may be null. The other
            // constructors leave these four at null and the zero value of TbDataQualifier. Because
            // the copy constructor takes a TbScalarData, passing a TbData to it copies only Unit,
            // Value and Qualifier and drops these bounds.
            MinValue = minValue;
            MinQualifier = minQualifier;
            MaxValue = maxValue;
            MaxQualifier = maxQualifier;
        }

        /// <summary>
        /// A confident lower boundary for the exact value.
        /// </summary>
        public double? MinValue { get; }

        /// <summary>
        /// Qualifier for the confident lower boundary for the exact value.
        /// </summary>
        public TbDataQualifier MinQualifier { get; }

        /// <summary>
        /// A confident upper boundary for the exact value.
        /// </summary>
        public double? MaxValue { get; }

        /// <summary>
        /// Qualifier for the confident upper boundary for the exact value.
        /// </summary>
        public TbDataQualifier MaxQualifier { get; }
    }
}
