using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.DataContainers;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.Filters
{
	/// <summary>
	/// Interface for chemicals filter. It decides whether a given
	/// chemical should be ignored during data-processing procedures (i.e. it does not
	/// belong to the training set).
	/// </summary>
	public interface IChemicalsFilter : IToolboxFilter
	{
		/// <summary>
		/// interprets FilterReason object and returns true if the
		/// input chemical is acceptable for the given settings.
		/// </summary>
		bool FilterChemical(IChemicalsFilterSettings filterSettings, IStructure entryChemical, out bool markedByFilter);
	}
	
	/// <summary>
	/// Interface for chemicals filter. It decides whether a given
	/// chemical should be ignored during data-processing procedures (i.e. it does not
	/// belong to the training set).
	/// </summary>
	public interface IChemicalsFilter_ByData : IToolboxFilter
	{
		/// <summary>
		/// Requests a list of additional data checked by a chemical filter
		/// </summary>
		IReadOnlyList<DataContainers.IDataDescriptor> RequiredDataDescriptors();

		/// <summary>
		/// interprets FilterReason object and returns true if the
		/// input chemical is acceptable for the given settings.
		/// </summary>
		bool FilterChemical(IChemicalsFilterSettings_ByData filterSettings, IStructure entryChemical,
			IDescriptorsDataContainer entryData, out bool markedByFilter);
	}

	/// <summary>
	/// Interface for data filter. It decides whether a given
	/// data should be ignored during data-processing procedures (if returns false).
	/// </summary>
	public interface IDataFilter : IToolboxFilter
	{
		/// <summary>
		/// Returns true to indicate that the given data value should be accepted,
		/// otherwise returns false.
		/// </summary>
		/// <param name="filterSettings">
		/// One of supported data filter settings.
		/// </param>
		/// <param name="entryData">
		/// Data value to be tested.
		/// </param>
		/// <param name="markedByFilter">
		/// The filter could mark the chemical but not rejects it. E.g. leading
		/// to out of scope prediction.
		/// </param>
		bool FilterData(IDataFilterSettings filterSettings, IScalarData entryData, out bool markedByFilter);
	}

	/// <summary>
	/// Interface for data filter. It decides whether a given
	/// data should be ignored during data-processing procedures (if returns false).
	/// </summary>
	public interface IDataFilter_ByData : IToolboxFilter
	{
		/// <summary>
		/// Requests a list of additional data checked by a chemical filter
		/// </summary>
		IReadOnlyList<DataContainers.IDataDescriptor> RequiredDataDescriptors();

		/// <summary>
		/// Returns true to indicate that the given data value should be accepted,
		/// otherwise returns false.
		/// </summary>
		/// <param name="filterSettings">
		/// One of supported data filter settings.
		/// </param>
		/// <param name="entryData">
		/// Data value to be tested.
		/// </param>
		/// <param name="entryChemical">
		/// Chemical data container.
		/// </param>
		/// <param name="markedByFilter">
		/// The filter could mark the chemical but not rejects it. E.g. leading
		/// to out of scope prediction.
		/// </param>
		bool FilterData(IDataFilterSettings_ByData filterSettings, IScalarData entryData, IStructure entryChemical,
			IDescriptorsDataContainer entryDataContainer, out bool markedByFilter);
	}
}
