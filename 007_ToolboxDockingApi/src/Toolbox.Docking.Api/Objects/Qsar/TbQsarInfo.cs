using System;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    /// <summary>
    /// Information for Qsar simulators.
    /// </summary>
    [Serializable]
    public sealed class TbQsarInfo : TbObjectInfo
    {
        /// <summary>
        /// A unique family and length unit.
        /// </summary>
        public readonly TbUnit Unit;

        /// <summary>
        /// Qsar specific constructor.
        /// </summary>
        /// <param name="objFlags">Management flags.</param>
        /// <param name="unit">A unique family and length unit.</param>
        public TbQsarInfo(TbObjectInfoFlags objFlags, TbUnit unit)
            : base(objFlags)
        {
            // A public readonly field, set after the base constructor has stored ObjectFlags. It
            // is not checked for null.
            Unit = unit;
        }
    }
}
