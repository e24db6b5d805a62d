/*
 * Carries a calculator's description across the service boundary: the id part from the base class
 * plus the unit of its results and two flags. It can be copied from any calculator info, which
 * takes over id, unit and flags, or built from separate values.
 */
using System.Runtime.Serialization;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Information about a calculator.
    /// </summary>
    [DataContract]
    public class CalculatorToolboxObjectInfo : ToolboxObjectInfo, IToolboxCalculatorInfo
    {
        /// <summary>
        /// Reads members of calc before anything else, so calc must not be null; the id part is
        /// copied through the base constructors.
        /// </summary>
        public CalculatorToolboxObjectInfo(IToolboxCalculatorInfo calc) : this(calc, calc.Unit, calc.Is3D, calc.IsExperimental)
        {
        }

        public CalculatorToolboxObjectInfo(IToolboxObjectId id, IUnitInfo unit, bool is3D, bool isExperimental) : base(id)
        {
            Unit = unit;
            Is3D = is3D;
            IsExperimental = isExperimental;
        }

        [DataMember]
        public IUnitInfo Unit { get; private set; }

        /// <summary>
        /// Unlike Unit, this flag and IsExperimental have public setters and can be changed after
        /// construction.
        /// </summary>
        [DataMember]
        public bool Is3D { get; set; }

        [DataMember]
        public bool IsExperimental { get; set; }
    }
}
