/*
 * Scalar result for a failed calculation; its values still come from the origin data, and
 * ErrorType keeps the given description.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public class ErrorScalar : IncompleteScalarCalculation, IErrorCalculation
    {
        public ErrorScalar(IScalarData data, string errorDescription)
            : base(data)
        {
            ErrorType = errorDescription;
        }

        public string ErrorType { get; }
    }
}
