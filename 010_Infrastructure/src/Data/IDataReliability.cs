using System;
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Queries.Definitions.DataQuery.Reliability;
using RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes;
using RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes.ChemicalLabels;
using Toolbox.General;

namespace RENDALOR.Toolbox.Interfaces.Data
{
	/// <summary>
	/// Interface handles reliability related queries
	/// </summary>
	public interface IDataReliability : IDisposable
	{
		/// <summary>
		/// Queries related quality scales
		/// </summary>
		ICollection<ScaleResult> GetRelatedScales(DataPointQuery filter);

		/// <summary>
		/// Queries contextory stats
		/// </summary>
		ICollection<GroupedResult<string, int, MetaDataVariation>> GetConteptoryData(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Queries distribution by metadata
		/// </summary>
		ICollection<GroupedResult<string, int, MetaDataVariation>> GetDistributionByMetadata(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Qeries qualifier types and variation
		/// </summary>
		ICollection<GroupedResult<string, int, QualifierVariation>> GetQualifierVariation(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Queries data format completeness
		/// </summary>
		ICollection<GroupedResult<string, int, DataFormatCompletness>> GetDataFormatCompletness(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Queries convertablility between different scales
		/// </summary>
		ICollection<GroupedResult<string, int, ScaleResult>> GetDataConvertability(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Queries for substance completness
		/// </summary>
		ICollection<GroupedResult<string, int, ChemicalID>> GetSubstanceCompletnes(StereoMode mode, DataPointQuery filter);
		/// <summary>
		/// Queries for substance consistency
		/// </summary>
		ICollection<GroupedSubstanceResult<string, int, ChemicalID>> GetSubstanceConsistency(DataPointQuery filter);
		/// <summary>
		/// Queries for data variation
		/// </summary>
		ICollection<GroupedResult<string, int, CategoricalDataGroupResult>> GetDataVariation(StereoMode mode, DataPointQuery filter, ScaleResult scale);
	}
}
