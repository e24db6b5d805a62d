/*
 * Turns a DataPointQuery into DataSpace objects. Each root of the query's path tree is walked
 * depth first by FillTreeInfo, which pushes and pops nodes into a TreeToInfo; that collector calls
 * Transformer.TransformToRawInfo to resolve path names and database names through repositories
 * taken from a StructureMap container. One DataSpace is built for each resolved path entry,
 * carrying the query's text metadata, descriptors and value, or a single path-less DataSpace is
 * built when only database names were collected. When requested, numeric values are moved to the
 * base unit of their family through UnifyValue and Unify, and range qualifiers are inverted if the
 * conversion reverses the order of bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using StructureMap;

using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Substance.QA;

using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    /// <summary>
    /// Collects the result for one tree path: the resolved paths, an optional endpoint name and the
    /// matching databases.
    /// </summary>
    public class RawPathInfo<T, K>
    {
        public T EndpointPath { get; set; }

        public EndpointDefinition Endpoint { get; private set; }

        public ICollection<K> Databases = new List<K>();

        public RawPathInfo()
        {
            Endpoint = new EndpointDefinition();
        }
    }

    /// <summary>
    /// Remembers whether an endpoint name was ever assigned, so an assigned null still counts as
    /// defined until Reset.
    /// </summary>
    public class EndpointDefinition
    {
        private bool _isDefined = false;
        public bool IsDefined { get { return _isDefined; } private set { _isDefined = value; } }

        private string _endpoint = null;
        public string Endpoint { get { return _endpoint; } set { SetEndpoint(value); } }

        void SetEndpoint(string value)
        {
            _endpoint = value;
            _isDefined = true;
        }

        public void Reset()
        {
            _endpoint = null;
            _isDefined = false;
        }
    }

    public static class DataPointQueryToDBSpace
    {
        /// <summary>
        /// Owns both repositories for one conversion run and must stay alive until the tree walk
        /// ends, since TreeToInfo calls TransformToRawInfo during that walk.
        /// </summary>
        private class Transformer : IDisposable
        {
            private readonly ISourceRepositoryReadOnly _sourceRepo;
            private readonly IEndpointPathRepository _endpointRepo;
            private readonly bool _extractSubPaths;

            public RawPathInfo<List<EndpointPath>, Source> TransformToRawInfo(
                IEnumerable<string> endpointPath,
                EndpointDefinition endpoint,
                IEnumerable<string> dbNames)
            {
                // An unknown path yields null for the whole entry.
                bool success = _endpointRepo.GetExistingPath(endpointPath, out EndpointPath path);
                if (!success)
                    return null;

                List<EndpointPath> fullPath = new List<EndpointPath>() { path };
                // With sub-path expansion on, the found path is replaced by its full sub-paths,
                // and a null or empty result also yields null.
                if (_extractSubPaths)
                {
                    var subPath = _endpointRepo.GetFullPaths(path);
                    if (subPath == null)
                        return null;

                    var enumerable = subPath as EndpointPath[] ?? subPath.ToArray();
                    if (!enumerable.Any())
                        return null;

                    fullPath = enumerable.ToList();
                }

                var info = new RawPathInfo<List<EndpointPath>, Source>() { EndpointPath = fullPath };
                if (endpoint.IsDefined)
                {
                    info.Endpoint.Endpoint = endpoint.Endpoint;
                }

                // One unknown database name empties the list and stops: for names A, X, B with X
                // unknown, Databases ends up empty even though A was found.
                foreach (var name in dbNames)
                {
                    var db = _sourceRepo.GetByName(name);
                    if (db == null)
                    {
                        info.Databases.Clear();
                        break;
                    }

                    info.Databases.Add(db);
                }

                return info;
            }

            public Transformer(IContainer container, bool extractSubPaths)
            {
                _extractSubPaths = extractSubPaths;

                _sourceRepo = container.GetInstance<ISourceRepositoryReadOnly>();
                _endpointRepo = container.GetInstance<IEndpointPathRepository>();
            }

            /// <summary>
            /// Unlike TransformToRawInfo, unknown names are skipped here, so A, X, B with X unknown
            /// gives A and B.
            /// </summary>
            public List<Source> GetSources(IEnumerable<string> dbNames)
            {
                var result = new List<Source>();
                foreach (var db in dbNames)
                {
                    var source = _sourceRepo.GetByName(db);
                    if (source != null)
                        result.Add(source);
                }
                return result;
            }

            public void Dispose()
            {
                _sourceRepo.Dispose();
                _endpointRepo.Dispose();
            }
        }

        /// <summary>
        /// Uses fixed options (IDandDP, AccountStereo, no sub-paths, no endpoint metadata) and
        /// flattens the sources of every resulting space.
        /// </summary>
        public static IEnumerable<ISubstanceSource> ToSubstanceSources(
            this DataPointQuery query, IContainer container)
        {
            ICollection<DataSpace> spaceCollection = query.ToDataSpaceCollection(
                new DataSpaceConversionOptions(DataFetchType.IDandDP, StereoMode.AccountStereo) { ExtractSubPaths = false, IncludeEndpointPathAsMetaData = false },
                                                container);

            return spaceCollection.SelectMany(x => x.Source);
        }

        public static ICollection<DataSpace> ToDataSpaceCollection(
            this DataPointQuery query,
            DataSpaceConversionOptions options,
            IContainer container)
        {
            // The cast to object makes this a reference null check; a null query gives null rather
            // than an empty collection.
            if ((object)query == null) return null;

            var result = new List<DataSpace>();

            var path = query.DataPath;

            var familyGroup = container.GetInstance<IFamilyGroup>();
            var infoExtractor = new Transformer(container, options.ExtractSubPaths);
            var treeToInfoExtractor = new TreeToInfo<RawPathInfo<List<EndpointPath>, Source>>(
                                        infoExtractor.TransformToRawInfo);

            // Each root is walked with the same collector, so paths and databases from all roots
            // end up together in it.
            foreach (var root in path)
                FillTreeInfo(root, treeToInfoExtractor);

            // A query naming databases but no resolvable paths becomes one DataSpace over those
            // sources with an empty path list; with neither, the loop below runs zero times and
            // the result is empty.
            if (!treeToInfoExtractor.Paths.Any() && treeToInfoExtractor.Databases.Any())
            {
                List<Source> sourceList = infoExtractor.GetSources(treeToInfoExtractor.Databases);
                DataSpace dataSpace = new DataSpace(new List<EndpointPath>(), sourceList, options.StereoMode, options.FetchType);
                result.Add(dataSpace);
            }
            else
            {
                foreach (var rawPathInfo in treeToInfoExtractor.Paths)
                {
                    DataSpace dataSpace =
                        new DataSpace(
                            rawPathInfo.EndpointPath,
                            rawPathInfo.Databases,
                            options.StereoMode,
                            options.FetchType);

                    #region Include info

                    // The endpoint name is added as a text query only when the tree set one and
                    // the options ask for it.
                    if (rawPathInfo.Endpoint.IsDefined && options.IncludeEndpointPathAsMetaData)
                    {
                        var endpoint = new TextQuery("Endpoint");
                        endpoint.AddValue(new TextQueryItem(rawPathInfo.Endpoint.Endpoint));
                        dataSpace.TextualMetadata.Add(endpoint);
                    }

                    #endregion

                    foreach (var meta in query.TextMetadata)
                    {
                        dataSpace.TextualMetadata.Add(meta);
                    }

                    foreach (var descriptor in query.Descriptors)
                    {
                        // Without unification the query's own descriptor object is added to every
                        // space.
                        ParameterQuery desc = descriptor;
                        if (options.UnifyNumericalData)
                        {
                            desc = new ParameterQuery(descriptor.Name)
                            {
                                Value = UnifyValue(descriptor.Value, familyGroup)
                            };
                        }

                        dataSpace.Descriptors.Add(desc);
                    }

                    dataSpace.DataPoint = options.UnifyNumericalData ? UnifyValue(query.Data, familyGroup) : query.Data;

                    // UnifyValue builds a new query that carries only unit and values, so the
                    // evaluation method is copied back from the original data.
                    dataSpace.DataPoint.EvaluationMethod = query.Data.EvaluationMethod;

                    result.Add(dataSpace);
                }
            }

            // Both repositories are released only after every path entry has been turned into a
            // DataSpace.
            infoExtractor.Dispose();

            return result;
        }

        /// <summary>
        /// Mirrors a one-sided qualifier when converting swaps the lower and upper ends: Lower
        /// becomes Higher, HigherEqual becomes LowerEqual; Equal, Range and LowerEqualExclRange
        /// stay as they are, and any other value throws.
        /// </summary>
        private static QualifierType InvertDueMinMaxChange(QualifierType qualifier)
        {
            switch (qualifier)
            {
                case QualifierType.Equal:
                    return QualifierType.Equal;
                case QualifierType.Lower:
                    return QualifierType.Higher;
                case QualifierType.LowerEqual:
                    return QualifierType.HigherEqual;
                case QualifierType.LowerExclRange:
                    return QualifierType.HigherExclRange;
                case QualifierType.Higher:
                    return QualifierType.Lower;
                case QualifierType.HigherExclRange:
                    return QualifierType.LowerExclRange;
                case QualifierType.HigherEqual:
                    return QualifierType.LowerEqual;
                case QualifierType.LowerEqualExclRange:
                    return QualifierType.LowerEqualExclRange;
                case QualifierType.Range:
                    return QualifierType.Range;
                default:
                    throw new ArgumentOutOfRangeException(nameof(qualifier));
            }
        }

        /// <summary>
        /// Queries that are not defined come back as the same instance; otherwise a new T is
        /// filled. A unit whose family is qualitative stops after setting family name and unit
        /// abbreviation, with no values copied. For other families each defined mean, min and max
        /// is converted, and if any conversion succeeded the unit becomes the family's base unit
        /// string; otherwise the query's unit is kept.
        /// </summary>
        public static T UnifyValue<T>(
            T query, IFamilyGroup familyGroup) where T : ExperimentalValueQuery, new()
        {

            if (!query.IsDefined())
                return query;

            T unifiedQuery = new T();

            bool changed = false;

            var unit = familyGroup.Unit(query.UnitFamily, query.Unit);

            var family = unit?.Family as ICustomFamily;
            if (family != null)
            {
                unifiedQuery.UnitFamily = family.Name;
                unifiedQuery.Unit = unit.Abreviation;

                if (unit.Family is IQualitativeFamily)
                    return unifiedQuery;
            }

            if (query.MeanValue != null && query.MeanValue.IsDefined())
            {
                ValueQueryDefinition mean;
                // The first conversion assigns changed and the later ones OR into it, so one
                // successful bound is enough to switch the unit.
                changed = Unify((ValueQueryDefinition)query.MeanValue, out mean, unit);
                unifiedQuery.MeanValue = mean;
            }

            if (query.MinValue != null && query.MinValue.IsDefined())
            {
                ValueQueryDefinition min;
                changed |= Unify((ValueQueryDefinition)query.MinValue, out min, unit);

                unifiedQuery.MinValue = min;
            }

            if (query.MaxValue != null && query.MaxValue.IsDefined())
            {
                ValueQueryDefinition max;
                changed |= Unify((ValueQueryDefinition)query.MaxValue, out max, unit);
                unifiedQuery.MaxValue = max;
            }

            // The family name always comes from the original query at this point, replacing any
            // name set for a custom family above.
            unifiedQuery.UnitFamily = query.UnitFamily;
            unifiedQuery.Unit = changed ? unit.Family.BaseUnitString: query.Unit;

            return unifiedQuery;
        }

        /// <summary>
        /// Returns false and hands back the same instance when the unit is unknown or conversion
        /// fails; on success a new definition is returned. Range qualifiers convert the min and max
        /// boundaries, all others convert the single value.
        /// </summary>
        public static bool Unify(
            ValueQueryDefinition data,
            out ValueQueryDefinition unifiedData,
            IUnitInfo unit)
        {
            if (unit == null)
            {
                unifiedData = data;
                return false;
            }

            ConvertData to2ConvertBase = new ConvertData(data.Qualifier.IsRange() ? null : data.Value,
                                                     data.Qualifier.IsRange() ? data.MinBoundary : null,
                                                     data.Qualifier.IsRange() ? data.MaxBoundary : null,
                                                     unit);

            ConvertData converted;
            // Conversion goes to the base unit of the original unit's family.
            bool isSuccess = to2ConvertBase.Unit.Family.ToBaseUnit(to2ConvertBase, out converted, "");

            if (!isSuccess)
            {
                unifiedData = data;
                return false;
            }

            converted.CheckOrderOfValues();
            var newData = new ValueQueryDefinition();

            if (data.Qualifier.IsRange())
            {
                newData.MinBoundary = converted.MinValue;
                newData.MaxBoundary = converted.MaxValue;
            }
            else
            {
                newData.Value = converted.MeanValue;
            }

            // The qualifier is mirrored when the original and converted units' operations report
            // that min and max swap.
            if (unit != null &&
                to2ConvertBase.Unit != null &&
                unit.Operations.ShouldSwapMinMax(converted.Unit.Operations))
                newData.Qualifier = InvertDueMinMaxChange(data.Qualifier);
            else
                newData.Qualifier = data.Qualifier;

            unifiedData = newData;

            return true;
        }

        /// <summary>
        /// Pushes a node before visiting its children and pops it after, so the collector sees each
        /// node with its ancestors still pushed, as a path from the root.
        /// </summary>
        public static void FillTreeInfo(this PathTreeNode treeNode, TreeToInfo pathTreeToInfo)
        {
            pathTreeToInfo.PushNode(treeNode);

            foreach (var child in treeNode.Children)
            {
                child.FillTreeInfo(pathTreeToInfo);
            }

            pathTreeToInfo.PopNode(treeNode);
        }
    }
}

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public static class StripDataHelper
    {
        /// <summary>
        /// QSAR points and predictions come back unchanged, a wrapper with existing data returns
        /// that inner data, and anything else is reduced by ToSimpleDataWithId using the substance
        /// mode.
        /// </summary>
        public static IDataWithId StripData(this IPositionalData data,
            SubstanceMode dataGatherMode)
        {
            switch (data)
            {
                case QsarDataPoint _:
                    return data;
                case IToolboxPrediction _:
                    return data;
                case DetailedDataWithExistingData ex:
                    return ex.ExistingData;
            }

            return data.ToSimpleDataWithId(dataGatherMode);
        }
    }
}
