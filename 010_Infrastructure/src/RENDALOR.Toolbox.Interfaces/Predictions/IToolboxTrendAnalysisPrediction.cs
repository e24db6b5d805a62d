/*
 * Regression prediction with an optional trend analysis type and ratio model statistics.
 */
using Toolbox.General.Predictions;
using Toolbox.General.Statistics;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public interface IToolboxTrendAnalysisPrediction : IToolboxRegressionPrediction
    {
        TrendAnalysisType? TrendType { get; }
        ToolboxRatioModelStatistics Statistics { get; }
    }
}
