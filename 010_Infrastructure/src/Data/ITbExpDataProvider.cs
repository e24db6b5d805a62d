using System;
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;
using Toolbox.Declarations;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.Data
{
	/// <summary>
	/// Provides interface for getting experimental data
	/// from HWDB/Toolbox database.
	/// </summary>
	public interface ITbExpDataProvider: IDisposable
	{
		/// <summary>
		/// Queries for data according to the given parameters
		/// </summary>
		IEnumerable<DataPointResult> GetData(IWorkBasket target, DataPointQuery query);

		/// <summary>
		/// Returns only ids of the matching data points. GetData(IEnumerable&lt;DataPointID&gt;)
		/// loads the full results for them.
		/// </summary>
		IEnumerable<DataPointID> GetDataPointIds(IWorkBasket target, DataPointQuery query);

		/// <summary>
		/// Takes no basket, so the sources depend on the query alone, not on a target.
		/// </summary>
		IEnumerable<ISubstanceSource> GetDataSourcesOf(DataPointQuery query);

		/// <summary>
		/// Queries for data for the given list of ids
		/// </summary>
		IEnumerable<DataPointResult> GetData(IEnumerable<DataPointID> dataIds);
	}
}
