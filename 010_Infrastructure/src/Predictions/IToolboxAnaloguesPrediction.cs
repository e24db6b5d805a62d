using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.Data;
using RENDALOR.Toolbox.Interfaces.DataContainers;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
	/// <summary>
	/// Prediction based on analogue chemicals, with their data in AnalogueChemicalsData.
	/// IToolboxNeighboursPrediction adds a separate neighbour set on top of this.
	/// </summary>
	public interface IToolboxAnaloguesPrediction: IToolboxPrediction
	{
		/// <summary>
		/// List of analogue chemicals for the predicted chemical
		/// </summary>
		IReadOnlyList<IStructure> AnalogueChemicals { get; }
		/// <summary>
		/// Container of data for analogue chemicals.
		/// </summary>
		IDescriptorsDataContainer AnalogueChemicalsData { get; }
		/// <summary>
		/// List of databases that were used in the evaluation.
		/// </summary>
		IReadOnlyList<string> SelectedDatabases { get; }
	}
}
