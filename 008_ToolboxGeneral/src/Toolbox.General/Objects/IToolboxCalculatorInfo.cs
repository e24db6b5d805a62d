using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information dedicated to concrete instance of a calculator.
    /// </summary>
    public interface IToolboxCalculatorInfo:IToolboxObjectInfo
    {
        /// <summary>
        /// Output unit information
        /// </summary>
        IUnitInfo Unit { get; }

        /// <summary>
        /// Flag indicating whether the calculator uses three dimensional objects
        /// </summary>
        bool Is3D { get; }


        /// <summary>
        /// A flag indicating whether the calculator is Experimental, which may affect the calculations.
        /// </summary>
        bool IsExperimental { get; }     
    }
}
