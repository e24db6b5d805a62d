using System.Collections.Generic;
using System.Linq;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Data;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Interfaces.DataContainers
{
    /// <summary>
    /// Maps each descriptor to the chemicals data stored for it. AddData returns the index of the
    /// new entry.
    /// </summary>
    public interface IDescriptorsDataContainer
    {
		/// <summary>
		/// Returns list of all descriptors handled by this data container.
		/// </summary>
		IReadOnlyList<IDataDescriptor> Descriptors();

		/// <summary>
		/// Returns chemicals data for a given data descriptor.
		/// </summary>
		IChemicalsDataContainer ChemicalsData(IDataDescriptor descriptor);

		/// <summary>
		/// Add descriptor to this container, returns index of the created entry.
		/// </summary>
	    int AddData(IDataDescriptor descriptor, IChemicalsDataContainer descriptorData);

		/// <summary>
		/// Removes the data element of a given descriptor from the container.
		/// </summary>
		void RemoveData(IDataDescriptor descriptor);

	    /// <summary>
	    /// Changes the descriptor key of an existing entry and keeps its chemicals data.
	    /// </summary>
	    void ReplaceDescriptor(IDataDescriptor oldDescriptor, IDataDescriptor newDescriptor);
	}
}
