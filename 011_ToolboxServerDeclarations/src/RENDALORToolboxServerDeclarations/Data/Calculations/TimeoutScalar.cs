/*
 * Scalar result for a timed-out calculation; values come from the origin data, and Milliseconds
 * stores the given number as is.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public class TimeOutScalar : IncompleteScalarCalculation, ITimeOutCalculation
    {
        public TimeOutScalar(IScalarData data, int miliseconds) : base(data)
        {
            Milliseconds = miliseconds;
        }

        public int Milliseconds { get; }
    }
}
