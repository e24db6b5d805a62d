/*
 * Immutable holder pairing a ToolboxResult with an optional unit and number, all fixed by the
 * constructor.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
    public class ImpersonationResult
    {
        public ToolboxResult Result { get; }
        public double Value { get; }
        public IUnitInfo Unit { get; }

        /// <summary>
        /// Omitted arguments leave Unit null and Value 0.
        /// </summary>
        public ImpersonationResult(ToolboxResult res, IUnitInfo unit = null, double value = 0)
        {
            Result = res;
            Value = value;
            Unit = unit;
        }
    }
}
