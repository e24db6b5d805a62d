/*
 * Converts prediction approaches into display text and short abbreviations, and answers which data
 * each approach needs loaded and which kind of approach it is. Each method is an extension on the
 * approach enum, so callers write, for example, approach.ToText(). The two QSAR values share one
 * label and one abbreviation. Values that no switch names map to an empty string.
 */
using System;

namespace Toolbox.General.Predictions
{
    public static class PredictionApproachHelper
    {
        /// <summary>
        /// Both QSAR variants collapse to the same label "QSAR", so the label cannot tell them
        /// apart. Any value without a case, including an unnamed integer cast to the enum, returns
        /// "".
        /// </summary>
        public static string ToText(this ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    return "Read-across";

                case ToolboxPredictionApproach.TrendAnalysis:
                    return "Trend analysis";

                case ToolboxPredictionApproach.RegressionQsar:
				case ToolboxPredictionApproach.ExternalQsar:
					return "QSAR";

                case ToolboxPredictionApproach.IndependentMoa:
                    return "Independent Mode of Action";

                case ToolboxPredictionApproach.SimilarMoa:
                    return "Similar Mode of Action";

                default:
                    return "";
            }
        }

        /// <summary>
        /// The mixture approaches get four-letter codes, while the others get a single letter.
        /// Unknown values give "".
        /// </summary>
        public static string ToAbbreviation(this ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    return "R";

                case ToolboxPredictionApproach.TrendAnalysis:
                    return "T";

                case ToolboxPredictionApproach.RegressionQsar:
				case ToolboxPredictionApproach.ExternalQsar:
					return "Q";

                case ToolboxPredictionApproach.IndependentMoa:
                    return "IMOA";

                case ToolboxPredictionApproach.SimilarMoa:
                    return "SMOA";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns true for every approach because the argument is never read.
        /// </summary>
        public static bool LoadDbData(this ToolboxPredictionApproach approach)
        {
            return true;
        }

		/// <summary> Determines whether QSAR result data should be loaded.
		/// </summary>
		public static bool LoadQsarData(this ToolboxPredictionApproach approach)
		{
			return approach == ToolboxPredictionApproach.ExternalQsar
							|| approach == ToolboxPredictionApproach.RegressionQsar;
		}

		/// <summary> Determines whether toxicity prediction data (from previous predictions) should be loaded.
		/// </summary>
		public static bool LoadPredictions(this ToolboxPredictionApproach approach)
        {
            // Selects the same two mixture approaches as IsMixtureApproach, so for each value the
            // two methods give the same answer.
            return approach == ToolboxPredictionApproach.IndependentMoa ||
                   approach == ToolboxPredictionApproach.SimilarMoa;
        }

        public static bool IsMixtureApproach(this ToolboxPredictionApproach approach)
        {
            return approach == ToolboxPredictionApproach.IndependentMoa ||
                   approach == ToolboxPredictionApproach.SimilarMoa;
        }

        /// <summary>
        /// Nullable overload: a null approach returns false, because a lifted equality between null
        /// and an enum value is false.
        /// </summary>
        public static bool IsMixtureApproach(this ToolboxPredictionApproach? approach)
        {
            return approach == ToolboxPredictionApproach.IndependentMoa ||
                   approach == ToolboxPredictionApproach.SimilarMoa;
        }

        /// <summary>
        /// ExternalQsar is not in this set while RegressionQsar is, so the two QSAR variants differ
        /// here even though they share text and abbreviation.
        /// </summary>
        public static bool IsContinuousApproachOnly(this ToolboxPredictionApproach approach)
        {
            return approach == ToolboxPredictionApproach.TrendAnalysis ||
                approach == ToolboxPredictionApproach.RegressionQsar || 
                approach == ToolboxPredictionApproach.SimilarMoa;
        }
    }
    
    
}
