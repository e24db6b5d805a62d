/*
 * Declares DataPoint access on top of the Add and GetByID that ITBRepository<DataPoint> provides.
 * It covers lookups by Smiles or RegisteredSubstance, task-scoped batch queries, fetching by data
 * IDs with chosen DataComponents, per-source reads, group selection and loading of an
 * InventorySubstance2.
 */
using RENDALOR.Toolbox.Server.Declarations.Data;
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Substance.QA;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IDataRepository : ITBRepository<DataPoint>
    {
        IEnumerable<DataPoint> Get(Smiles entity);
        IEnumerable<DataPoint> Get(RegisteredSubstance entity);
        /// <summary>
        /// The result is a dictionary keyed by RegisteredSubstance, so repeated entries in pairList
        /// can only yield one key each.
        /// </summary>
        IDictionary<RegisteredSubstance,ICollection<DataPoint>> Get(IToolboxTask tbTask, IEnumerable<RegisteredSubstance> pairList);
        /// <summary>
        /// Because the parameter is params, callers may pass zero or more DataSpace descriptions.
        /// The result is a sequence of structure and data point tuples, so one structure can occur
        /// in several tuples.
        /// </summary>
        IEnumerable<Tuple<IStructure,DataPoint>> Get(IToolboxTask tbTask, IEnumerable<IStructure> structures, SubstanceMode substanceMode, params DataSpace[] targetDataDescription);

        IEnumerable<DataPoint> GetDataById(IEnumerable<int> dataIds, DataComponents dataComponents);

        IEnumerable<ISubstanceSource> GetDataSources(IEnumerable<DataSpace> description);
        IEnumerable<DataPointSmiles> GetData(ISubstanceSource description);
        /// <summary>
        /// Same input and output types as GetData, but the name marks it as the variant for data
        /// not prepared for search.
        /// </summary>
        IEnumerable<DataPointSmiles> GetDataNotPreparedForSearch(ISubstanceSource description);
        ISubstanceSource GetDataSource(int dataId);

        /// <summary>
        /// Returns RegisteredSubstance rather than DataPoint, and invertResult is a separate flag
        /// beside the target descriptions.
        /// </summary>
        IEnumerable<RegisteredSubstance> GetGroup(IToolboxTask tbTask, bool invertResult, ICollection<DataSpace> targetDataDescription, IEnumerable<IStructure> structures);
        /// <summary>
        /// Returns an int rather than the loaded data points.
        /// </summary>
        int LoadData(InventorySubstance2 substance);
    }
}
