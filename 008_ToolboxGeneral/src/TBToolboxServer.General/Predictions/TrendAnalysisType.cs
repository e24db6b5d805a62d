using System;

namespace Toolbox.General.Predictions
{
    /// <summary>
    /// The kind of trend an analysis should perform by an algorithm supporting trend analysis (such as <seealso cref="ToolboxPredictionApproach.TrendAnalysis"/>)
    /// </summary>
    [Serializable]
    public enum TrendAnalysisType
    {
        /// <summary>
        /// Linear analysis
        /// </summary>
        Linear,
        /// <summary>
        /// Qadratic analysis
        /// </summary>
        Quadratic
    }
}
