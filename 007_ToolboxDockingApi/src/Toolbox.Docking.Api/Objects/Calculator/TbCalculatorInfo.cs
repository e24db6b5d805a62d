using System;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Objects.Calculator
{
    /// <summary>
    /// Information for calculators.
    /// </summary>
    [Serializable]
    public sealed class TbCalculatorInfo : TbObjectInfo
    {
        /// <summary>
        /// A unique family and length unit.
        /// </summary>
        public readonly TbUnit Unit;

        /// <summary>
        /// Flags describing the calculator.
        /// </summary>
        public readonly CalculatorFlags Flags;

        /// <summary>
        /// Calculator specific constructor.
        /// </summary>
        /// <param name="objFlags">Management flags.</param>
        /// <param name="unit">A unique family and length unit.</param>
        /// <param name="flags">Flags describing the calculator.</param>
        public TbCalculatorInfo(TbObjectInfoFlags objFlags, TbUnit unit, CalculatorFlags flags)
            : base(objFlags)
        {
            // Unit and Flags are public readonly fields, not properties. They are set after the
            // base constructor has stored ObjectFlags, and Unit is not checked for null.
            Unit = unit;
            Flags = flags;
        }
    }
}
