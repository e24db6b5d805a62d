using System.Collections.Generic;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.DataContainers
{
    /// <summary>
    /// Interface to object storing values of a given descriptor for a set of chemicals.
    /// </summary>
    public interface IChemicalsDataContainer
    {
		/// <summary>
		/// Returns list of chemicals handled by this data container.
		/// </summary>
	    IReadOnlyList<Chemicals.IStructure> Chemicals();
		/// <summary>
		/// Returns all the data of a given chemical handled by this data container.
		/// </summary>
	    IReadOnlyList<IScalarData> ChemicalData(Chemicals.IStructure chemical);

		/// <summary>
		/// Number of data values in the container. 
		/// </summary>
		int DataCount { get; }

		/// <summary>
		/// Returns the chemicals together with their data values.
		/// </summary>
		IReadOnlyDictionary<Chemicals.IStructure, List<double>> ChemicalsValues();

		/// <summary>
		/// Returns the chemicals together with their data values.
		/// </summary>
		IReadOnlyDictionary<Chemicals.IStructure, List<IScalarData>> ChemicalsData();
    }
}
