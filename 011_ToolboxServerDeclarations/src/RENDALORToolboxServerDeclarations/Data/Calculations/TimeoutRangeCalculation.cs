/*
 * Range result for a calculation that timed out. Values are empty as in the base, Milliseconds
 * stores the given number unchecked, and ToString returns fixed text.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public class TimeoutRangeCalculation : IncompleteRangeCalculation, ITimeOutCalculation
    {
        public TimeoutRangeCalculation(IScalarData data, int miliseconds) : base(data)
        {
            Milliseconds = miliseconds;
        }

        public int Milliseconds { get; private set; }

        public override string ToString()
        {
            return "Timeout";
        }
    }
}
