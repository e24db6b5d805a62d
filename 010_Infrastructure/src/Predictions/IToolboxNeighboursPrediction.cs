using RENDALOR.Toolbox.Interfaces.Chemicals;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.DataContainers;

// ReSharper disable once CheckNamespace
namespace RENDALOR.Toolbox.Interfaces.Predictions
{
	/// <summary>
	/// Adds neighbours beside the inherited analogues, each set with its own data container.
	/// </summary>
	public interface IToolboxNeighboursPrediction : IToolboxAnaloguesPrediction
	{
		/// <summary>
		/// List of neighbour chemicals for the predicted chemical
		/// </summary>
		IReadOnlyList<IStructure> NeighbourChemicals { get; }
		/// <summary>
		/// Container of data for neighbour chemicals.
		/// </summary>
		IDescriptorsDataContainer NeighbourChemicalsData { get; }
	}
}
