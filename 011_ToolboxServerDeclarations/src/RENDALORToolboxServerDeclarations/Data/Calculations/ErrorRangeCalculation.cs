/*
 * Range result for a failed calculation: all values are empty, ErrorType keeps the given
 * description, and ToString returns fixed text without it.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public class ErrorRangeCalculation : IncompleteRangeCalculation, IErrorCalculation
    {
        public ErrorRangeCalculation(IScalarData data, string errorDescription) : base(data)
        {
            ErrorType = errorDescription;
        }

        public string ErrorType { get; private set; }

        public override string ToString()
        {
            return "Error while calculation";
        }


    }
}
