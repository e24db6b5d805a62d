using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.DataContainers;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    /// <summary>
    /// States how a mixture prediction was obtained. Unspecified is first, so it is the default
    /// value.
    /// </summary>
    public enum ToolboxMixturePredictionType
    {
        Unspecified,
        Simulated,
        DirectlySupported,
    }

	/// <summary>
	/// MixtureComponentsWeights holds only manifestly defined weights, so it may have fewer entries
	/// than MixtureComponents.
	/// </summary>
	public interface IToolboxMixturePrediction: IToolboxPrediction
	{
        ToolboxMixturePredictionType MixtureType { get; }
        /// <summary>
        /// Chemicals, that constitute the mixture, for which the prediction is done.
        /// </summary>
        IReadOnlyList<IStructure> MixtureComponents { get; }
        /// <summary>
        /// Manifestly defined weights of the mixture components.
        /// </summary>
        IReadOnlyDictionary<IStructure, IScalarData> MixtureComponentsWeights { get; }
        /// <summary>
        /// Container of data for mixture chemicals.
        /// </summary>
        IDescriptorsDataContainer MixtureComponentsData { get; }
		/// <summary>
		/// List of databases that were used in the evaluation.
		/// </summary>
		IReadOnlyList<string> SelectedDatabases { get; }
	}
}
