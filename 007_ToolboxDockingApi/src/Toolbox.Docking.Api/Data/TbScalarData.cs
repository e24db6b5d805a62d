using System;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Value of some property or property description of some Chemical.
    /// </summary>
    [Serializable]
    public class TbScalarData
    {

        /// <summary>
        /// TbUnit for this data.
        /// </summary>
        public TbUnit Unit { get; }
        /// <summary>
        /// The actual value.
        /// </summary>
        public double? Value { get; }
        /// <summary>
        /// Qualifier.
        /// </summary>
        public TbDataQualifier Qualifier { get; }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="data">A copy.</param>
        public TbScalarData(TbScalarData data)
        {
            // A null data throws NullReferenceException here. Unit is shared, not cloned; TbUnit
            // has only get-only properties.
            Unit = data.Unit;
            Value = data.Value;
            Qualifier = data.Qualifier;
        }

        /// <summary>
        /// A constructor for a non-qualified data.
        /// </summary>
        /// <param name="unit">The relevant natural unit, which fully describes the semantic
        /// of the value, together with the context it is presented in.</param>
        /// <param name="value">A number representing the value in the specified natural unit.</param>
        public TbScalarData(TbUnit unit, double? value)
        {
            Unit = unit;
            Value = value;
            // Unqualified data is explicitly marked with TbDataQualifier.None instead of being
            // left at the enum's zero value.
            Qualifier = TbDataQualifier.None;
        }

        /// <summary>
        /// A constructor for a qualified data.
        /// </summary>
        /// <param name="unit">The relevant natural unit, which fully describes the semantic
        /// of the value, together with the context it is presented in.</param>
        /// <param name="value">A number representing the value in the specified natural unit.</param>
        /// <param name="qualifier">Qualification as of > and &lt;, or simple denial (none).</param>
        public TbScalarData(TbUnit unit, double? value, TbDataQualifier qualifier)
        {
            // Stored without checks, so both Unit and Value may be null.
            Unit = unit;
            Value = value;
            Qualifier = qualifier;
        }
    }
}
