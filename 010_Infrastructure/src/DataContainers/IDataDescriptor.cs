using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.Declarations;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.DataContainers
{
	/// <summary>
	/// Contains full information about one specific descriptor.
	/// </summary>
	public interface IDataDescriptor : IEquatable<IDataDescriptor>
	{
		string UniqueName { get; }
		string Caption { get; }
		SpecificOptions SpecificOptions { get; }
		DataValueType DataType { get; }
		IUnitInfo Unit { get; }
		IUnitFamily UnitFamily { get; }

		/// <summary>
		/// Returns main data aggregation type, or null, if data do not support aggregation
		/// </summary>
		DataAggregationType? DataAggregation { get; }
		/// <summary>
		/// Returns information, whether the aggregation ought to be weighted by the number of occurences.
		/// </summary>
		bool? WeightedAggregation { get; }

		/// <summary>
		/// Returns a new descriptor instance. Because of IEquatable, the copy may still compare
		/// equal to its source.
		/// </summary>
		IDataDescriptor Clone();

		/// <summary>
		/// Resolves the calculator for this descriptor within the given task.
		/// </summary>
		TbObjectId GetCalculatorObjectId(IToolboxTask task);
	}
}
