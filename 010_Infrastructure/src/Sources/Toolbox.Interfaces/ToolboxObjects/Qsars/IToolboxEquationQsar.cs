using Toolbox.Declarations;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public interface IToolboxEquationQsar : IToolboxQsar
    {
        /// <summary>
        /// Calculates the value
        /// </summary>
        /// <remarks>
        /// In logarithmic scale, the value is always in log scale! You need to transform it!
        /// </remarks>
        double? Calculate(double[] parameterValues);

        /// <summary>
        /// Takes no argument. IToolboxRegressionQsar adds an overload that takes a confidence
        /// level.
        /// </summary>
        string GetEquation();
    }
}
