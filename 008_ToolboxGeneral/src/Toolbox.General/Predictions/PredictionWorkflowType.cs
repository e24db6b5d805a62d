/*
 * Defines the prediction workflow kinds and maps each one to a two-letter abbreviation. Default is
 * marked obsolete.
 */
using System;

namespace Toolbox.General.Predictions
{
	public enum PredictionWorkflowType
	{
		[Obsolete("Устаревший элемент. Use Standard or Automated.")]
		Default,
		Standard,
		Automated
	}

	public static class PredictionWorkflowTypeHelper
	{
		public static string Abbrevition(this PredictionWorkflowType wf)
		{
			// Default and any undefined value fall through to the empty string.
			switch (wf)
			{
				case PredictionWorkflowType.Automated:
					return "AW";
				case PredictionWorkflowType.Standard:
					return "SW";

			}
			return string.Empty;
		}
	}
}
