/*
 * Stores and reads substance data points through NPoco. Each point is one datapoint row joined to
 * its endpoint path, with its textual metadata and numerical descriptors as ordered datapointmeta
 * rows; rows with a null unit are textual metadata. Add writes a point and its meta rows, and
 * LoadData reads all points of one substance. Get and GetDataById read points by structure SMILES
 * or by id through the shared Fetch, then filter them in memory with Meets and pick metadata with
 * Loaded. Stored unit strings are resolved back through the family group, which also supplies the
 * units used when comparing values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Domain.DataRepository
{
    /// <summary>
    /// Data points of the substances (table <c>datapoint</c>, their metadata in <c>datapointmeta</c>); units are kept as
    /// <c>InvCode^Unit</c> and read back through the family group.
    /// </summary>
    public class DataRepository : IDataRepository
    {
        /// <summary>
        /// The connection every query runs on; this class neither opens nor closes it.
        /// </summary>
        private readonly NPoco.Database _db;
        /// <summary>
        /// Resolves stored unit strings, and query units by family and name.
        /// </summary>
        private readonly IFamilyGroup _familyGroup;
        private readonly StereoMode _stereoMode;

        public DataRepository(NPoco.Database db, IFamilyGroup familyGroup, StereoMode stereoMode)
        {
            _db = db;
            _familyGroup = familyGroup;
            _stereoMode = stereoMode;
        }

        /// <summary>Writes a data point of substance <see cref="DataPoint.SubstanceId"/> on the path of id <see cref="EndpointPath.Id"/>.</summary>
        public void Add(DataPoint entity)
        {
            // The insert returns the new id, which is written into entity.ID before the meta rows
            // that reference it are inserted. SubstanceId and EndpointPath.Id are read with
            // .Value, so both must be set. Qualifiers are stored as their enum integers.
            entity.ID = _db.ExecuteScalar<int>("insert into datapoint (substanceid, endpointpathid, parameter, value, qualifier, minvalue, minqualifier, " +
                                               "maxvalue, maxqualifier, unit) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9) returning id",
                entity.SubstanceId.Value, entity.EndpointPath.Id.Value, entity.Parameter, entity.OwnValue, (int)entity.Qualifier,
                entity.MinValue, (int)entity.MinQualifier, entity.MaxValue, (int)entity.MaxQualifier, entity.Unit?.FullString);
            // One counter numbers the meta rows across both loops, textual metadata first and then
            // descriptors. Two metadata and one descriptor get positions 0, 1 and 2, and reads
            // order by position to restore this order.
            var position = 0;
            foreach (var meta in entity.MetaData)
                _db.Execute("insert into datapointmeta (datapointid, position, name, textvalue) values (@0, @1, @2, @3)",
                    entity.ID, position++, meta.Name, meta.Value);
            // Readers treat a meta row with a null unit as textual metadata and any other row as a
            // descriptor. A descriptor without a unit is therefore stored with an empty unit
            // string instead of null, which Unit reads back as NoUnit.UnknownDataType.
            foreach (var descriptor in entity.DataDescriptors)
                _db.Execute("insert into datapointmeta (datapointid, position, name, value, qualifier, minvalue, minqualifier, maxvalue, maxqualifier, unit) " +
                            "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                    entity.ID, position++, descriptor.Name, descriptor.OwnValue, (int)descriptor.Qualifier, descriptor.MinValue, (int)descriptor.MinQualifier,
                    descriptor.MaxValue, (int)descriptor.MaxQualifier, descriptor.Unit?.FullString ?? "");
        }

        /// <summary>Adds the stored data points of the substance to its <see cref="InventorySubstance2.DataPoints"/>; gives their number.</summary>
        public int LoadData(InventorySubstance2 substance)
        {
            // Only the substance's own points, in id order. This select leaves out substanceid and
            // endpointpathid, and the path is built from its string alone.
            var rows = _db.Fetch<DataRow>("select d.id, p.path, d.parameter, d.value, d.qualifier, d.minvalue, d.minqualifier, d.maxvalue, d.maxqualifier, d.unit " +
                                          "from datapoint d join endpointpath p on p.id = d.endpointpathid where d.substanceid = @0 order by d.id", substance.Id);
            // All meta rows of the substance are read in one query and grouped by point id. A
            // point without meta rows gets an empty group from the lookup, not an error.
            var metas = _db.Fetch<MetaRow>("select m.datapointid, m.name, m.textvalue, m.value, m.qualifier, m.minvalue, m.minqualifier, m.maxvalue, m.maxqualifier, m.unit " +
                                           "from datapointmeta m " +
                                           "join datapoint d on d.id = m.datapointid where d.substanceid = @0 order by m.datapointid, m.position", substance.Id)
                .ToLookup(x => x.DataPointId);
            foreach (var row in rows)
            {
                // x => true attaches every meta row, so loaded points carry all their metadata and
                // descriptors.
                var dataPoint = ToDataPoint(row, new EndpointPath(row.Path), metas[row.Id], x => true);
                // The select did not fetch substanceid, so ToDataPoint left SubstanceId null; it
                // is set here from the substance.
                dataPoint.SubstanceId = substance.Id;
                substance.DataPoints.Add(dataPoint);
            }
            // The number of points read and appended; points already in DataPoints are not
            // counted.
            return rows.Count;
        }

        private DataPoint ToDataPoint(DataRow row, EndpointPath path, IEnumerable<MetaRow> metas, Func<MetaRow, bool> loaded)
        {
            // The main value comes from the row's own columns, with row.Parameter as its name.
            // SubstanceId is copied from the row and is null when the query did not select that
            // column.
            var dataPoint = new DataPoint(path, ToData(row.Parameter, row.Value, row.Qualifier, row.MinValue, row.MinQualifier, row.MaxValue, row.MaxQualifier, row.Unit), row.Id)
                { SubstanceId = row.SubstanceId };
            // loaded decides for each meta row whether it is attached. A null unit makes the row
            // textual metadata; any other value, including an empty string, makes it a descriptor.
            foreach (var meta in metas.Where(loaded))
            {
                if (meta.Unit == null)
                    dataPoint.AddMetadata(meta.Name, meta.TextValue);
                else
                    dataPoint.AddDataDescriptor(ToData(meta));
            }
            return dataPoint;
        }

        /// <summary>
        /// Reached only for rows with a non-null unit, which Add writes with all qualifier columns,
        /// so the .Value reads rely on those columns being filled.
        /// </summary>
        private MeasuredData ToData(MetaRow meta) =>
            ToData(meta.Name, meta.Value, meta.Qualifier.Value, meta.MinValue, meta.MinQualifier.Value, meta.MaxValue, meta.MaxQualifier.Value, meta.Unit);

        /// <summary>
        /// Integer qualifiers are cast back to DataQualifier, undoing the casts in Add.
        /// </summary>
        private MeasuredData ToData(string name, double? value, int qualifier, double? minValue, int minQualifier, double? maxValue, int maxQualifier, string unit) =>
            new MeasuredData(name, new ToolboxData(value, (DataQualifier)qualifier, Unit(unit), minValue, (DataQualifier)minQualifier, maxValue, (DataQualifier)maxQualifier));

        /// <summary>
        /// Null or empty strings give NoUnit.UnknownDataType; any other string goes to the family
        /// group as a full string, matching FullString in Add.
        /// </summary>
        private IUnitInfo Unit(string fullString) => string.IsNullOrEmpty(fullString) ? NoUnit.UnknownDataType : _familyGroup.Unit(fullString);

        public DataPoint GetByID(int id) => throw new NotSupportedException();

        public IEnumerable<DataPoint> Get(Smiles entity) => throw new NotSupportedException();

        public IEnumerable<DataPoint> Get(RegisteredSubstance entity) => throw new NotSupportedException();

        public IDictionary<RegisteredSubstance, ICollection<DataPoint>> Get(IToolboxTask tbTask, IEnumerable<RegisteredSubstance> pairList) => throw new NotSupportedException();

        /// <summary>
        /// The data points of the substances stored with the structures' SMILES (<see cref="ITypedChemical.RSmiles"/>, the
        /// unified SMILES, against column <c>smiles</c>; the same for each substance mode) that lie in one of the data spaces:
        /// on one of its endpoint paths, of a substance of one of its sources, with each of its textual metadata of given values
        /// having one of them, and with its data point and descriptors meeting their queried values, compared in the query's
        /// unit. A data point comes once, with the metadata its first space asks for (<see cref="DataSpace.WhatToQuery"/>:
        /// none for <see cref="DataFetchType.IDandDP"/>, those the space names for <see cref="DataFetchType.SpecifiedMetadataOnly"/>,
        /// else all) and its source as <see cref="DataPoint.Origin"/>.
        /// </summary>
        public IEnumerable<Tuple<IStructure, DataPoint>> Get(IToolboxTask tbTask, IEnumerable<IStructure> structures, SubstanceMode substanceMode, params DataSpace[] targetDataDescription)
        {
            // Structures without RSmiles are dropped. The lookup groups structures that share a
            // SMILES, so one stored row can be reported for each of them.
            var bySmiles = structures.Where(x => !string.IsNullOrEmpty(x.RSmiles)).ToLookup(x => x.RSmiles);
            var result = new List<Tuple<IStructure, DataPoint>>();
            // Ids of points already reported, across all spaces. A point matching several spaces
            // therefore comes once, with the metadata choice of the first space it met.
            var found = new HashSet<int>();
            foreach (var space in targetDataDescription)
            {
                // Paths that are null or lack an id are dropped and the ids deduplicated. The
                // query needs at least one SMILES, path and source, else the space is skipped; a
                // space whose sources all lack ids adds nothing.
                var pathIds = space.EndpointPaths.Where(x => x?.Id != null).Select(x => x.Id.Value).Distinct().ToList();
                var sources = space.Source.Where(x => x.Id != null).ToList();
                if (bySmiles.Count == 0 || pathIds.Count == 0 || sources.Count == 0)
                    continue;
                // SQL narrows the rows by SMILES, path and source; metadata, descriptor and value
                // conditions are checked in memory by Meets. Lists are passed so that NPoco
                // expands each in (@n) into a parameter list.
                var rows = Fetch("where s.smiles in (@0) and d.endpointpathid in (@1) and s.sourceid in (@2)",
                    bySmiles.Select(x => x.Key).ToList(), pathIds, sources.Select(x => x.Id.Value).Distinct().ToList());
                foreach (var (row, metas) in rows)
                {
                    // A point already reported is skipped before Meets runs, so its conditions in
                    // later spaces are never checked.
                    if (found.Contains(row.Id) || !Meets(space, row, metas))
                        continue;
                    found.Add(row.Id);
                    // The path is rebuilt from the '#'-separated stored path plus its id, and
                    // Loaded selects which meta rows to attach for this space.
                    var dataPoint = ToDataPoint(row, new EndpointPath(row.Path.Split('#'), row.EndpointPathId), metas, x => Loaded(space, x));
                    // The space's source with the row's source id, cast to Database; Origin is
                    // null if no source matches or the match is not a Database.
                    dataPoint.Origin = sources.FirstOrDefault(x => x.Id == row.SourceId) as Declarations.Sources.Database;
                    // The same DataPoint instance is paired with every structure of that SMILES,
                    // so changes to it show in every pair.
                    foreach (var structure in bySmiles[row.Smiles])
                        result.Add(Tuple.Create(structure, dataPoint));
                }
            }
            return result;
        }

        /// <summary>
        /// The stored data points of the ids, in id order, with their source as <see cref="DataPoint.Origin"/>. Path and data
        /// point come always (they are one row); the textual and numerical metadata when <paramref name="dataComponents"/> asks.
        /// </summary>
        public IEnumerable<DataPoint> GetDataById(IEnumerable<int> dataIds, DataComponents dataComponents)
        {
            // Duplicate ids are dropped, and an empty list returns at once without a query.
            var ids = dataIds.Distinct().ToList();
            if (ids.Count == 0)
                return new List<DataPoint>();
            // A source repository on the same connection resolves the source ids.
            var sources = new DAL.Postgree.Repository.SourceRepository(_db);
            return Fetch("where d.id in (@0)", ids).Select(x =>
            {
                // A meta row with a null unit needs the TextualMetadata flag, any other needs
                // NumericalMetadata. For example, flags without NumericalMetadata drop all
                // descriptors.
                var dataPoint = ToDataPoint(x.Item1, new EndpointPath(x.Item1.Path.Split('#'), x.Item1.EndpointPathId), x.Item2,
                    m => dataComponents.HasFlag(m.Unit == null ? DataComponents.TextualMetadata : DataComponents.NumericalMetadata));
                // One GetByID call for each point with a source id; a null source id gives a null
                // Origin.
                dataPoint.Origin = x.Item1.SourceId == null ? null : sources.GetByID(x.Item1.SourceId.Value) as Declarations.Sources.Database;
                return dataPoint;
            }).ToList();
        }

        public IEnumerable<ISubstanceSource> GetDataSources(IEnumerable<DataSpace> description) => throw new NotSupportedException();

        public IEnumerable<DataPointSmiles> GetData(ISubstanceSource description) => throw new NotSupportedException();

        public IEnumerable<DataPointSmiles> GetDataNotPreparedForSearch(ISubstanceSource description) => throw new NotSupportedException();

        public ISubstanceSource GetDataSource(int dataId) => throw new NotSupportedException();

        public IEnumerable<RegisteredSubstance> GetGroup(IToolboxTask tbTask, bool invertResult, ICollection<DataSpace> targetDataDescription, IEnumerable<IStructure> structures) => throw new NotSupportedException();

        public void Dispose()
        {
        }

        private List<Tuple<DataRow, List<MetaRow>>> Fetch(string where, params object[] args)
        {
            var rows = _db.Fetch<DataRow>("select d.id, d.substanceid, s.sourceid, s.smiles, d.endpointpathid, p.path, d.parameter, d.value, d.qualifier, " +
                                          "d.minvalue, d.minqualifier, d.maxvalue, d.maxqualifier, d.unit " +
                                          "from datapoint d join substance s on s.id = d.substanceid join endpointpath p on p.id = d.endpointpathid " +
                                          where + " order by d.id", args);
            // Meta rows of all fetched points come from one second query, in position order; with
            // no rows that query is skipped and an empty lookup used.
            var metas = rows.Count == 0
                ? Enumerable.Empty<MetaRow>().ToLookup(x => x.DataPointId)
                : _db.Fetch<MetaRow>("select m.datapointid, m.name, m.textvalue, m.value, m.qualifier, m.minvalue, m.minqualifier, m.maxvalue, m.maxqualifier, m.unit " +
                                     "from datapointmeta m where m.datapointid in (@0) order by m.datapointid, m.position", rows.Select(x => x.Id).ToList())
                    .ToLookup(x => x.DataPointId);
            // Each row is paired with its own meta list, which is empty for a point without meta
            // rows.
            return rows.Select(x => Tuple.Create(x, metas[x.Id].ToList())).ToList();
        }

        /// <summary>
        /// IDandDP attaches no meta rows. SpecifiedMetadataOnly attaches a row only if the space
        /// names it, ignoring case, among textual metadata for a null unit or among descriptors
        /// otherwise. Any other fetch type attaches all rows.
        /// </summary>
        private static bool Loaded(DataSpace space, MetaRow meta)
        {
            switch (space.WhatToQuery)
            {
                case DataFetchType.IDandDP:
                    return false;
                case DataFetchType.SpecifiedMetadataOnly:
                    return meta.Unit == null
                        ? space.TextualMetadata.Any(x => SameName(x.Name, meta.Name))
                        : space.Descriptors.Any(x => SameName(x.Name, meta.Name));
                default:
                    return true;
            }
        }

        /// <summary>
        /// Ordinal comparison ignoring case; two nulls count as equal.
        /// </summary>
        private static bool SameName(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>Whether the stored data point meets the space's textual metadata, descriptors and data point query.</summary>
        private bool Meets(DataSpace space, DataRow row, List<MetaRow> metas)
        {
            // Only textual conditions that list values count. For each, the point needs a textual
            // meta row of that name whose text equals one of the labels, ignoring case. Conditions
            // combine with AND and a condition's values with OR, so Species with values Rat and
            // Mouse accepts a stored "rat".
            foreach (var text in space.TextualMetadata.Where(x => x.Values.Count > 0))
                if (!metas.Any(m => m.Unit == null && SameName(m.Name, text.Name) && text.Values.Any(v => SameName(v.Label, m.TextValue))))
                    return false;
            // Only defined descriptor conditions count; some descriptor row of that name must meet
            // each one, with the row's SMILES passed for unit conversion.
            foreach (var descriptor in space.Descriptors.Where(x => x.Value != null && x.Value.IsDefined()))
                if (!metas.Any(m => m.Unit != null && SameName(m.Name, descriptor.Name) && Meets(descriptor.Value, ToData(m), row.Smiles)))
                    return false;
            // A space without a data point query accepts any main value.
            return space.DataPoint == null ||
                   Meets(space.DataPoint, ToData(row.Parameter, row.Value, row.Qualifier, row.MinValue, row.MinQualifier, row.MaxValue, row.MaxQualifier, row.Unit), row.Smiles);
        }

        /// <summary>
        /// Whether the data meet the query: a label of a qualitative scale is the same label; mean, minimum and maximum
        /// values are converted to the query's unit (through the structure for mass and amount of substance) and compared.
        /// </summary>
        private bool Meets(ExperimentalValueQuery query, ToolboxData data, string structure)
        {
            // The query unit is found by family and name; an empty unit name leaves it null, and
            // values are then compared as stored.
            var unit = string.IsNullOrEmpty(query.Unit) ? null : _familyGroup.Unit(query.UnitFamily, query.Unit);
            // For a qualitative scale only the query unit and the data unit are compared, through
            // Equals. This check comes before IsDefined, so no values are compared.
            if (unit?.Family is IQualitativeFamily)
                return Equals(unit, data.Unit);
            // An undefined query sets no condition.
            if (!query.IsDefined())
                return true;
            // If the family group gives no unit for a named unit, the query fails rather than
            // comparing unconverted values.
            if (unit == null && !string.IsNullOrEmpty(query.Unit))
                return false;
            // Mean, minimum and maximum must each meet their own queried value; a missing or
            // undefined one passes.
            return Meets(query.MeanValue, data.Value, data.Unit, unit, structure) &&
                   Meets(query.MinValue, data.MinValue, data.Unit, unit, structure) &&
                   Meets(query.MaxValue, data.MaxValue, data.Unit, unit, structure);
        }

        /// <summary>
        /// The value against one queried value: equal (or circa), not equal, lower, greater (or equal); a range holds its
        /// boundaries (a missing one does not bound), the lower one left out for <see cref="QualifierType.LowerExclRange"/>, the higher one for
        /// <see cref="QualifierType.HigherExclRange"/>, both for <see cref="QualifierType.LowerEqualExclRange"/>.
        /// </summary>
        private static bool Meets(ValueDefinition query, double? value, IUnitInfo from, IUnitInfo to, string structure)
        {
            // No query, an undefined query or qualifier None accepts any value.
            if (query == null || !query.IsDefined() || query.Qualifier == QualifierType.None)
                return true;
            // Without a target unit the value is used as stored. Otherwise it is converted from
            // the data's unit with the SMILES as structure; a null source unit or a null result
            // makes the check fail.
            var converted = to == null ? value : from?.ConvertTo(value, to, structure);
            if (converted == null)
                return false;
            var v = converted.Value;
            // Range bounds exist only on ValueQueryDefinition; for other definitions both are
            // null, and a range qualifier then accepts any value.
            var min = (query as ValueQueryDefinition)?.MinBoundary;
            var max = (query as ValueQueryDefinition)?.MaxBoundary;
            // With no query.Value, Compare gives null. Equal, Circa and the ordering checks then
            // fail, while NotEqual passes, since null != 0 is true.
            switch (query.Qualifier)
            {
                case QualifierType.Equal:
                case QualifierType.Circa:
                    return Compare(v, query.Value) == 0;
                case QualifierType.NotEqual:
                    return Compare(v, query.Value) != 0;
                case QualifierType.Lower:
                    return Compare(v, query.Value) < 0;
                case QualifierType.LowerOrEqual:
                    return Compare(v, query.Value) <= 0;
                case QualifierType.Greater:
                    return Compare(v, query.Value) > 0;
                case QualifierType.GreaterOrEqual:
                    return Compare(v, query.Value) >= 0;
                // With bounds 5 and 10, ClosedRange takes both 5 and 10, LowerExclRange rejects 5,
                // HigherExclRange rejects 10 and LowerEqualExclRange rejects both.
                case QualifierType.ClosedRange:
                    return (min == null || Compare(v, min) >= 0) && (max == null || Compare(v, max) <= 0);
                case QualifierType.LowerExclRange:
                    return (min == null || Compare(v, min) > 0) && (max == null || Compare(v, max) <= 0);
                case QualifierType.HigherExclRange:
                    return (min == null || Compare(v, min) >= 0) && (max == null || Compare(v, max) < 0);
                case QualifierType.LowerEqualExclRange:
                    return (min == null || Compare(v, min) > 0) && (max == null || Compare(v, max) < 0);
                // Qualifiers not listed set no condition.
                default:
                    return true;
            }
        }

        /// <summary>
        /// The sign of <paramref name="value"/> - <paramref name="bound"/>, values within a relative 1e-9 counting as equal;
        /// none without a bound.
        /// </summary>
        private static int? Compare(double value, double? bound)
        {
            if (bound == null)
                return null;
            // Values count as equal when they differ by at most 1e-9 of the larger magnitude: 1000
            // and 1000.0000005 differ by 5e-7, within 1e-6, so they are equal. At zero the
            // tolerance is zero, so 0 equals only 0.
            return System.Math.Abs(value - bound.Value) <= 1e-9 * System.Math.Max(System.Math.Abs(value), System.Math.Abs(bound.Value))
                ? 0
                : value.CompareTo(bound.Value);
        }

        /// <summary>
        /// Row shape of the datapoint queries, filled by column name. Columns a query does not
        /// select keep their defaults; in LoadData, for example, SubstanceId and SourceId stay
        /// null.
        /// </summary>
        private class DataRow
        {
            public int Id { get; set; }
            public int? SubstanceId { get; set; }
            public int? SourceId { get; set; }
            public string Smiles { get; set; }
            public int EndpointPathId { get; set; }
            public string Path { get; set; }
            public string Parameter { get; set; }
            public double? Value { get; set; }
            public int Qualifier { get; set; }
            public double? MinValue { get; set; }
            public int MinQualifier { get; set; }
            public double? MaxValue { get; set; }
            public int MaxQualifier { get; set; }
            public string Unit { get; set; }
        }

        /// <summary>
        /// Value and qualifier columns are nullable because Add writes textual metadata rows
        /// without them; a null Unit marks such a row.
        /// </summary>
        private class MetaRow
        {
            public int DataPointId { get; set; }
            public string Name { get; set; }
            public string TextValue { get; set; }
            public double? Value { get; set; }
            public int? Qualifier { get; set; }
            public double? MinValue { get; set; }
            public int? MinQualifier { get; set; }
            public double? MaxValue { get; set; }
            public int? MaxQualifier { get; set; }
            public string Unit { get; set; }
        }
    }
}
