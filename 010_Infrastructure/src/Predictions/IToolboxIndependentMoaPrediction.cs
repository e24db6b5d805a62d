using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
	/// <summary>
	/// A mixture prediction combined from the component predictions as AggregationType states.
	/// </summary>
	public interface IToolboxIndependentMoaPrediction : IToolboxMixturePrediction
	{
		/// <summary>
		/// Returns the information, how the prediction is aggregated from
		/// the prediction of individual components.
		/// </summary>
		DataAggregationType AggregationType { get; }
	}
}
