using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Qsar;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// Provides access to the value calculation for equations, as well as the display
    /// of the equation as text.
    /// </summary>
    public interface ITbEquationQsarFactory : ITbQsarFactory
    {
        /// <summary>
        /// Gets the equation as string-based math.
        /// </summary>
        string GetEquation();

        /// <summary>
        /// Performs a calculation from the given parameter values.
        /// </summary>
        /// <param name="parameterValues">Parameter values (X) in the equation </param>
        double? Calculate(double[] parameterValues);
    }
}
