/*
 * Collects measured data for chemical structures from a data repository. For each target endpoint
 * path it builds a DataSpace query that fixes which metadata to fetch and which values are
 * mandatory. It then streams (structure, data point) pairs from the repository for duplicate-free
 * structures, adds ontology, species and qualifier metadata to each point, and drops points that
 * fail the option restrictions. The pairs are either gathered in parallel into a result bucket or
 * handed back as a lazy sequence. Separate entry points load and enrich data points directly by
 * database id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets;
using RENDALOR.Toolbox.Server.Declarations.Service;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Control;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class GatherDataHelper
    {
        /// <summary>
        /// Maps a chemical list type to the substance matching mode. All, Other, ByName and
        /// NoStruct lists match by name; every other list type matches by SMILES.
        /// </summary>
        public static SubstanceMode ChemicalListTypeToGatherDataType(
            this ChemicalList.ChemListType chemListType)
        {
            switch (chemListType)
            {
                case ChemicalList.ChemListType.All:
                case ChemicalList.ChemListType.Other:
                case ChemicalList.ChemListType.ByName:
                case ChemicalList.ChemListType.NoStruct:
                    return SubstanceMode.ByName;
                default:
                    return SubstanceMode.BySmiles;
            }
        }

        #region PrepareTargetDataSpace
        /// <summary>
        /// Uses every root path the endpoint repository reports as a target. The roots are copied
        /// into a list at the start of PrepareTargetDataSpaceDefinedPaths, so the sequence is read
        /// while this repository is still open.
        /// </summary>
        private static IReadOnlyList<DataSpace> PrepareTargetDataSpaceAllPaths(IDomainTask aTask, GatherDataOptions gatherOptions)
        {
            using (var endpointPathRepository = aTask.DomainObjectSource.Container.GetInstance<IEndpointPathRepository>())
            {
                var roots = endpointPathRepository.GetRoots();
                return PrepareTargetDataSpaceDefinedPaths(aTask, gatherOptions, roots);
            }
        }

        /// <summary>
        /// Builds one DataSpace per given path that the repository can resolve to an id. Paths for
        /// which SetID returns false are skipped and produce no DataSpace. The input is copied into
        /// a list first so its count can size the progress subtask.
        /// </summary>
        private static IReadOnlyList<DataSpace> PrepareTargetDataSpaceDefinedPaths(IDomainTask aTask, GatherDataOptions gatherOptions, IEnumerable<IRigidPath> specificPositions)
        {
            var allPaths = new List<IRigidPath>(specificPositions);
            var dataSpaces = new List<DataSpace>();
            using (var endpointPathRepository = aTask.DomainObjectSource.Container.GetInstance<IEndpointPathRepository>())
            {
                using (var subTask = ((IToolboxTask)aTask).CreateSubTask("Processing endpoints...", allPaths.Count))
                {
                    foreach (IRigidPath path in allPaths)
                    {
                        endpointPathRepository.GetExistingPath(path, out EndpointPath possiblePath);
                        if (!endpointPathRepository.SetID(possiblePath)) continue;
                        // If neither metadata loader delegate is set, every metadata item is
                        // fetched. Setting either one switches to fetching only the names gathered
                        // below.
                        DataFetchType fetchType = gatherOptions.LoadTextMetadata == null
                                                  && gatherOptions.LoadNumericalMetadata == null
                                                      ? DataFetchType.AllMetadata
                                                      : DataFetchType.SpecifiedMetadataOnly;
                        var dataSpace = new DataSpace(possiblePath, gatherOptions.Databases,
                            aTask.WokSpaceMode, fetchType);

                        //MandatoryMetadata
                        IEnumerable<IDescription> mandatoryList = gatherOptions.MandatoryMetadata?.Invoke(possiblePath);
                        // Each mandatory description becomes a required condition. Every string
                        // entry becomes a text query matching its exact value as a label. Every
                        // numeric entry becomes a parameter query whose mean must fall between its
                        // MinValue and MaxValue.
                        if (mandatoryList != null)
                            foreach (IDescription mandatoryMetadata in mandatoryList)
                            {
                                foreach (KeyValuePair<string, IStringMetaData> stringInfo in mandatoryMetadata.StringDescription)
                                {
                                    var query = new TextQuery(stringInfo.Value.Name);
                                    var item = new TextQueryItem {Label = stringInfo.Value.Value};
                                    query.AddValue(item);
                                    dataSpace.TextualMetadata.Add(query);
                                }
                                foreach (KeyValuePair<string, IDataMetaData> numInfo in mandatoryMetadata.ValueDescription)
                                {
                                    var query = new ParameterQuery(numInfo.Value.Name)
                                                {
                                                    Value = new ExperimentalValueQuery
                                                            {
                                                                MeanValue = new ValueQueryDefinition
                                                                            {
                                                                                MinBoundary = numInfo.Value.MinValue,
                                                                                MaxBoundary = numInfo.Value.MaxValue
                                                                            }
                                                            }
                                                };
                                    dataSpace.Descriptors.Add(query);
                                }
                            }

                        //LoadedMetadata
                        if (fetchType == DataFetchType.SpecifiedMetadataOnly)
                        {
                            // The restriction keys are added to each name list before the loader
                            // output. They become queries only when the matching loader is set:
                            // with only LoadNumericalMetadata set, restriction string keys produce
                            // no text queries.
                            var restrictedMetadata = new List<string>();
                            var restrictedNumMetadata = new List<string>();
                            if (gatherOptions.HasDataRestriction)
                            {
                                IEnumerable<IDescription> castedList = gatherOptions.GetAllRestriction(possiblePath);
                                foreach (IDescription kv in castedList)
                                {
                                    restrictedMetadata.AddRange(kv.StringDescription.Keys);
                                    restrictedNumMetadata.AddRange(kv.ValueDescription.Keys);
                                }
                            }

                            if (gatherOptions.LoadTextMetadata != null)
                            {
                                IReadOnlyList<string> loadLabels = gatherOptions.LoadTextMetadata(possiblePath);
                                if (loadLabels != null)
                                    restrictedMetadata.AddRange(loadLabels);
                                // Distinct keeps each name once. For example, restriction keys
                                // "A","B" plus loader labels "B","C" yield three queries: A, B and
                                // C.
                                IEnumerable<string> distinctList = restrictedMetadata.Distinct();
                                foreach (string add in distinctList)
                                {
                                    dataSpace.TextualMetadata.Add(new TextQuery(add));
                                }
                            }

                            if (gatherOptions.LoadNumericalMetadata != null)
                            {
                                IReadOnlyList<string> loadLabels = gatherOptions.LoadNumericalMetadata(possiblePath);
                                if (loadLabels != null)
                                    restrictedNumMetadata.AddRange(loadLabels);
                                IEnumerable<string> distinctList = restrictedNumMetadata.Distinct();
                                foreach (string add in distinctList)
                                {
                                    dataSpace.Descriptors.Add(new ParameterQuery(add));
                                }
                            }
                        }
                        dataSpaces.Add(dataSpace);

                        subTask.WorkItemDone();
                    }
                }
            }

            return dataSpaces;
        }
        #endregion

        /// <summary>
        /// Drops repeated structures by UniqueId, keeping the first occurrence and the input order.
        /// Progress advances for every input item, duplicates included. The result is a fully built
        /// list, so the source sequence is read only once.
        /// </summary>
        private static IEnumerable<IStructure> UniqueStructures(IToolboxTask aTask, IEnumerable<IStructure> list)
        {
            var data = new List<IStructure>();
            var unique = new HashSet<Guid>();
            using (IToolboxTask subTask = aTask.CreateSubTask("Preparing chemicals...", data.Count))
            {
                foreach (IStructure structure in list)
                {
                    subTask.WorkItemDone();
                    if (unique.Contains(structure.UniqueId)) continue;
                    data.Add(structure);
                    unique.Add(structure.UniqueId);
                }
            }

            return data;
        }

        /// <summary>
        /// Enriches a raw data point in a fixed order. It is first mapped to the domain ontology,
        /// then given species metadata, and then given the "Qualifier" text entry. The object the
        /// bio library returns is the one that gets the qualifier and is returned.
        /// </summary>
        public static IPositionalData AugmentData(IPositionalData data, IDomainOntologyService domainOntologyService, IBiolibraryService svcBioLibraryService)
        {
            IPositionalData ontologized = domainOntologyService.OntologizeDataPoint(data);
            IPositionalData augmentedData = svcBioLibraryService.AugmentMetadataForSpecies(ontologized);
            AddServiceMetaData(augmentedData);
            return augmentedData;
        }

        /// <summary>
        /// Writes a "Qualifier" text entry only for non-qualitative units whose description is a
        /// Description. A single value gets its qualifier text, or "No qualifier" when that text is
        /// empty. Without a single value, the text depends on the bounds: both give "Data in
        /// range", only max gives "Only MAX value", only min gives "Only MIN value", and neither
        /// gives "Empty data!".
        /// </summary>
        private static void AddServiceMetaData(IPositionalData data)
        {
            if (data.Unit.Family is IQualitativeFamily) return;
            if (!(data.Description is Description description)) return;
            if (data.OwnValue.HasValue)
            {
                string qualifierText = data.Qualifier.ToText();
                description.AddStringMetaData("Qualifier", string.IsNullOrEmpty(qualifierText) ? "No qualifier" : qualifierText);
                return;
            }
            if (!data.MinValue.HasValue)
            {
                description.AddStringMetaData("Qualifier", data.MaxValue.HasValue ? "Only MAX value" : "Empty data!");
                return;
            }
            description.AddStringMetaData("Qualifier", data.MaxValue.HasValue ? "Data in range" : "Only MIN value");
        }


        /// <summary>
        /// Returns null, not an empty bucket, when there are no data spaces. Callers of the public
        /// GatherData methods must handle that case.
        /// </summary>
        private static IResultsBucket<IPositionalData> GatherData(IDomainTask aTask,
            IEnumerable<IStructure> strcList, IReadOnlyCollection<DataSpace> dataSpace, GatherDataOptions gatherOptions)
        {
            if (dataSpace.Count == 0) return null;
            IEnumerable<Tuple<IStructure, IPositionalData>> resultEnumerator = GetDataEnumerator(aTask, strcList,
                dataSpace, gatherOptions);
            var result = new MultiValueResultBucket<IPositionalData>(ServerConst.GatherDataGuid);
            int dataCount = 0;
            // The lazy enumerator is consumed by parallel workers, so repository reading and
            // enrichment run while results are being added. dataCount is updated with Interlocked
            // because several iterations increment it at once.
            Parallel.ForEach(resultEnumerator, aTask.ParallelOptions,
                (strucDataPear, state) =>
                {
                    // Break stops new iterations from starting but does not leave the current one.
                    // The item being processed is still added to the bucket, and no cancellation
                    // exception is raised.
                    if (aTask.Token.IsCancellationRequested)
                    {
                        state.Break();
                    }
                    result.AddResult(strucDataPear.Item1, strucDataPear.Item2);
                    Interlocked.Increment(ref dataCount);
                    aTask.Status = $"{dataCount:#,0} data points loaded...";
                });

            return result;
        }



        /// <summary>
        /// Runs the gathering against every root endpoint path and blocks until all results are in
        /// the bucket.
        /// </summary>
        public static IResultsBucket<IPositionalData> GatherDataAllPaths(IDomainTask aTask,
            GatherDataOptions gatherOptions, IEnumerable<IStructure> strcList)
        {
            IReadOnlyList<DataSpace> dataSpace = PrepareTargetDataSpaceAllPaths(aTask, gatherOptions);

            IResultsBucket<IPositionalData> result = GatherData(aTask, strcList, dataSpace, gatherOptions);
            return result;
        }

        /// <summary>
        /// Same as GatherDataAllPaths, but only for the given paths. Paths the repository cannot
        /// resolve are ignored.
        /// </summary>
        public static IResultsBucket<IPositionalData> GatherDataDefinePaths(IDomainTask aTask,
            GatherDataOptions gatherOptions, IEnumerable<IStructure> strcList, IEnumerable<IRigidPath> specificPositions)
        {
            IReadOnlyList<DataSpace> dataSpace = PrepareTargetDataSpaceDefinedPaths(aTask, gatherOptions, specificPositions);

            IResultsBucket<IPositionalData> result = GatherData(aTask, strcList, dataSpace, gatherOptions);
            return result;
        }

        /// <summary>
        /// Builds the data spaces at once, when this method is called. Repository access only
        /// begins when the returned sequence is enumerated, because GetDataEnumerator is an
        /// iterator.
        /// </summary>
        public static IEnumerable<Tuple<IStructure, IPositionalData>> GetDataEnumeratorAllPaths(IDomainTask aTask,
            GatherDataOptions gatherOptions, IEnumerable<IStructure> strcList)
        {
            IReadOnlyList<DataSpace> dataSpace = PrepareTargetDataSpaceAllPaths(aTask, gatherOptions);
            IEnumerable<Tuple<IStructure, IPositionalData>> enumerator =
                GetDataEnumerator(aTask, strcList, dataSpace, gatherOptions);
            return enumerator;
        }

        /// <summary>
        /// Builds data spaces for the given paths right away and returns the data sequence lazily,
        /// as GetDataEnumeratorAllPaths does.
        /// </summary>
        public static IEnumerable<Tuple<IStructure, IPositionalData>> GetDataEnumeratorDefinePaths(IDomainTask aTask,
            GatherDataOptions gatherOptions, IEnumerable<IStructure> strcList, IEnumerable<IRigidPath> specificPositions)
        {
            IReadOnlyList<DataSpace> dataSpace = PrepareTargetDataSpaceDefinedPaths(aTask, gatherOptions, specificPositions);
            IEnumerable<Tuple<IStructure, IPositionalData>> enumerator =
                GetDataEnumerator(aTask, strcList, dataSpace, gatherOptions);
            return enumerator;
        }

        /// <summary>
        /// Iterator that streams enriched (structure, data point) pairs. The data repository stays
        /// open for the whole enumeration and is disposed when enumeration finishes or the
        /// enumerator is disposed. If there are no data spaces, it yields nothing and creates no
        /// services.
        /// </summary>
        private static IEnumerable<Tuple<IStructure, IPositionalData>> GetDataEnumerator(IDomainTask aTask,
            IEnumerable<IStructure> strcList, IReadOnlyCollection<DataSpace> dataSpace, GatherDataOptions gatherOptions)
        {
            if (dataSpace.Count == 0) yield break;

            IEnumerable<IStructure> structureList = UniqueStructures(aTask, strcList);


            IDomainOntologyService ontologyService = aTask.DomainObjectSource.DomainOntologyService;

            var svcBioLibraryService = aTask.Container.GetInstance<IBiolibraryService>();
            using (IDataRepository dataRepository = aTask.Container.GetInstance<IDataRepository>())
            {
                // All data spaces are passed in one call, so the repository receives every target
                // path at once instead of one query per path.
                IEnumerable<Tuple<IStructure, DataPoint>> rawDataPears = dataRepository.Get(aTask, structureList, gatherOptions.SubstanceMode, dataSpace.ToArray());
                foreach (var (structure, dataPoint) in rawDataPears)
                {
                    IPositionalData augDataPoint = AugmentData(dataPoint, ontologyService, svcBioLibraryService);
                    // Filtering runs after enrichment, so restrictions are checked against the
                    // augmented description, including the added "Qualifier" entry.
                    if (PassFilter(augDataPoint, gatherOptions) == false) continue;
                    yield return new Tuple<IStructure, IPositionalData>(structure, augDataPoint);
                }
            }
        }



        /// <summary>
        /// A point passes if no restriction is set. Otherwise at least one restriction description
        /// for its path must be satisfied by the point's description. An empty restriction list for
        /// that path rejects the point, because Any is false on an empty sequence.
        /// </summary>
        private static bool PassFilter(IDesignation data, GatherDataOptions gatherOptions)
        {
            if (gatherOptions.HasDataRestriction == false) return true;
            IEnumerable<IDescription> allowedList = gatherOptions.GetAllRestriction(data.RigidPath);
            return allowedList.Any(allowD => allowD.Satisfied(data.Description));
        }

        /// <summary>
        /// Loads and enriches one data point by id. First throws if the repository returns nothing
        /// for that id. The repository is disposed before the point is returned.
        /// </summary>
        public static IPositionalData LoadSingleData(IDomainTask task, int id, DataComponents dataComponents = DataComponents.All)
        {
            IDomainOntologyService ontologyService = task.DomainObjectSource.DomainOntologyService;

            var svcBioLibraryService = task.DomainObjectSource.Container.GetInstance<IBiolibraryService>();
            using (IDataRepository dataRepository = task.DomainObjectSource.Container.GetInstance<IDataRepository>())
            {
                IEnumerable<DataPoint> dataPoints = dataRepository.GetDataById(new[] {id}, dataComponents);
                var augDataPoint = AugmentData(dataPoints.First(), ontologyService, svcBioLibraryService);
                return augDataPoint;
            }
        }

        /// <summary>
        /// Iterator that pairs each structure with fully loaded data. Items that are not database
        /// data are yielded at once, as they are read, with the same object as designation and
        /// existing data. Database items are grouped by Id and loaded in one batch only after the
        /// whole input has been read.
        /// </summary>
        public static IEnumerable<Tuple<IStructure, IDesignation, IDataWithId>> LoadDataDetails(IDomainTask task, IEnumerable<Tuple<IStructure, IDataWithId, SubstanceMode>> dataBucket)
        {
            var dataStrucDic = new Dictionary<int, List<Tuple<IStructure, SubstanceMode>>>();
            var dataId2ExistingData = new Dictionary<int, IDataWithId>();
            foreach (var (structure, existingData, bySmiles) in dataBucket)
            {
                if (existingData is INonDbPositionalData nonDbData)
                {
                    yield return new Tuple<IStructure, IDesignation, IDataWithId>(structure, nonDbData, existingData);
                    continue;
                }
                // Only the first existing-data object seen for an id is kept. Every structure that
                // shares that id is still recorded, so one load can serve several structures.
                if (!dataId2ExistingData.ContainsKey(existingData.Id))
                    dataId2ExistingData.Add(existingData.Id, existingData);
                if (!dataStrucDic.TryGetValue(existingData.Id, out List<Tuple<IStructure, SubstanceMode>> strucList))
                {
                    strucList = new List<Tuple<IStructure, SubstanceMode>>();
                    dataStrucDic.Add(existingData.Id, strucList);
                }
                strucList.Add(new Tuple<IStructure, SubstanceMode>(structure, bySmiles));
            }


            // Each id is loaded once, and the loaded point is yielded once per structure that
            // referenced it. For example, inputs (S1,#7),(S2,#7) give one load of #7 and two
            // tuples, (S1,L7,e7) and (S2,L7,e7). Output order follows the order in which the
            // repository returns data.
            if (dataStrucDic.Keys.Count > 0)
                foreach (IPositionalData loadedData in LoadDataByIds(task, dataStrucDic.Keys,
                    DataComponents.PredefinedPath | DataComponents.NumericalMetadata |
                    DataComponents.TextualMetadata))
                {
                    IDataWithId existData = dataId2ExistingData[loadedData.Id];
                    List<Tuple<IStructure, SubstanceMode>> structList = dataStrucDic[loadedData.Id];
                    foreach (var (structure, bySmiles) in structList)
                    {
                        yield return new Tuple<IStructure, IDesignation, IDataWithId>(structure, loadedData, existData);
                    }
                }
        }

        /// <summary>
        /// Loads points by id with path, numeric and text metadata only, leaving out the other data
        /// components. Loading is deferred until the result is enumerated.
        /// </summary>
        public static IEnumerable<IDesignation> LoadDataDetailsByIds(IDomainTask task, IEnumerable<int> ids)
        {
            return LoadDataByIds(task, ids,
                DataComponents.PredefinedPath | DataComponents.NumericalMetadata |
                DataComponents.TextualMetadata);
        }

        /// <summary>
        /// Iterator that yields each repository point after enrichment. The repository stays open
        /// until enumeration ends, and the requested components default to All.
        /// </summary>
        public static IEnumerable<IPositionalData> LoadDataByIds(IDomainTask task, IEnumerable<int> ids,
            DataComponents dataComponents = DataComponents.All)
        {
            IDomainOntologyService ontologyService = task.DomainObjectSource.DomainOntologyService;

            var svcBioLibraryService = task.Container.GetInstance<IBiolibraryService>();
            using (IDataRepository dataRepository = task.Container.GetInstance<IDataRepository>())
            {
                IEnumerable<DataPoint> dbDataPoints = dataRepository.GetDataById(ids, dataComponents);
                foreach (DataPoint dbDataPoint in dbDataPoints)
                {
                    IPositionalData augDataPoint = AugmentData(dbDataPoint, ontologyService, svcBioLibraryService);
                    yield return augDataPoint;
                }
            }
        }
    }
}
