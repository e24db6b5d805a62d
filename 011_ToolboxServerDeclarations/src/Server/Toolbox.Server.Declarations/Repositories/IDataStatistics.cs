/*
 * Declares disposable analyses of a single DataSpace. Most of them return collections of
 * GroupedResult<string, int, T>, where T is the kind of result: metadata or qualifier variation,
 * format completeness, convertibility, substance completeness or categorical variation.
 */
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery.Reliability;
using RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes;
using RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes.ChemicalLabels;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IDataStatistics : System.IDisposable
    {
        ICollection<GroupedResult<string, int, MetaDataVariation>> GroupByMetaData(DataSpace filter);
        ICollection<GroupedResult<string, int, QualifierVariation>> GroupByQualifiers(DataSpace space);

        ICollection<GroupedResult<string, int, DataFormatCompletness>> GetDataFormatCompletness(DataSpace space);
        /// <summary>
        /// This one returns GroupedSubstanceResult rather than the GroupedResult used by its
        /// neighbours.
        /// </summary>
        ICollection<GroupedSubstanceResult<string, int, ChemicalID>> GetSubstanceConsistency(DataSpace space);

        /// <summary>
        /// The unit-related queries take an IFamilyGroup in addition to the space.
        /// </summary>
        ICollection<GroupedResult<string, int, ScaleResult>> GetDataConvertability(DataSpace space, IFamilyGroup familyGroup);
        ICollection<GroupedResult<string, int, ChemicalID>> GetSubstanceCompletnes(DataSpace space);
        ICollection<ScaleResult> GetRelatedScales(DataSpace space, IFamilyGroup familyGroup);

        /// <summary>
        /// Its scale parameter has the ScaleResult type that GetRelatedScales returns, so that
        /// result can be passed straight in here.
        /// </summary>
        ICollection<GroupedResult<string, int, CategoricalDataGroupResult>> GetDataVariation(DataSpace space, ScaleResult scale, IFamilyGroup familyGroup);
    }
}
