using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General.Statistics;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// Regression-based QSAR factory
    /// </summary>
    public interface ITbRegressionQsarFactory : ITbEquationQsarFactory
    {
        /// <summary>
        /// Gets the statistics of the training set used to train this.
        /// </summary>
        IToolboxRatioModelStatistics RatioModelStatistics { get; }

        /// <summary>
        /// Gets a value indicating if this regression equation directly uses the equation intercepts.
        /// </summary>
        bool UsesModelIntercept { get; }

        /// <summary>
        /// Makes a prediction based off the provided target and confidence level.
        /// </summary>
        /// <param name="target">Basket containing the molecules we wish to predict for.</param>
        /// <param name="confidenceLevel">The confidence level to predict at.</param>
        /// <seealso cref="GetParameterStatistics"/>
        /// <seealso cref="GetEquation(double)"/>
        ITbPrediction Predict(ITbBasket target, double confidenceLevel);

        /// <summary>
        /// Gets the equation as string-based math after applying the given confidence level.
        /// </summary>
        /// <param name="confidenceLevel">Confidence limit to apply</param>
        string GetEquation(double confidenceLevel);

        /// <summary>
        /// Gets the statistics that apply to a specific parameter of the regression.
        /// </summary>
        /// <param name="qsarDescriptor">The descriptor we wish to seek statistics for.</param>
        /// <param name="confidenceLevel">The confidence level that these would apply at.</param>
        /// <seealso cref="Predict"/>
        ParameterStatistics GetParameterStatistics(TbObjectId qsarDescriptor, double confidenceLevel);
    }
}
