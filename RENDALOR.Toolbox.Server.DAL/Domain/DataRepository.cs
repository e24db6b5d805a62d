using System;
using System.Collections.Generic;
using System.Linq;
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
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Domain.DataRepository
{
    /// <summary>
    /// Data points of the substances (table <c>datapoint</c>, their metadata in <c>datapointmeta</c>); units are kept as
    /// <c>InvCode^Unit</c> and read back through the family group.
    /// </summary>
    public class DataRepository : IDataRepository
    {
        private readonly NPoco.Database _db;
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
            entity.ID = _db.ExecuteScalar<int>("insert into datapoint (substanceid, endpointpathid, parameter, value, qualifier, minvalue, minqualifier, " +
                                               "maxvalue, maxqualifier, unit) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9) returning id",
                entity.SubstanceId.Value, entity.EndpointPath.Id.Value, entity.Parameter, entity.OwnValue, (int)entity.Qualifier,
                entity.MinValue, (int)entity.MinQualifier, entity.MaxValue, (int)entity.MaxQualifier, entity.Unit?.FullString);
            var position = 0;
            foreach (var meta in entity.MetaData)
                _db.Execute("insert into datapointmeta (datapointid, position, name, textvalue) values (@0, @1, @2, @3)",
                    entity.ID, position++, meta.Name, meta.Value);
            foreach (var descriptor in entity.DataDescriptors)
                _db.Execute("insert into datapointmeta (datapointid, position, name, value, qualifier, minvalue, minqualifier, maxvalue, maxqualifier, unit) " +
                            "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                    entity.ID, position++, descriptor.Name, descriptor.OwnValue, (int)descriptor.Qualifier, descriptor.MinValue, (int)descriptor.MinQualifier,
                    descriptor.MaxValue, (int)descriptor.MaxQualifier, descriptor.Unit?.FullString ?? "");
        }

        /// <summary>Adds the stored data points of the substance to its <see cref="InventorySubstance2.DataPoints"/>; gives their number.</summary>
        public int LoadData(InventorySubstance2 substance)
        {
            var rows = _db.Fetch<DataRow>("select d.id, p.path, d.parameter, d.value, d.qualifier, d.minvalue, d.minqualifier, d.maxvalue, d.maxqualifier, d.unit " +
                                          "from datapoint d join endpointpath p on p.id = d.endpointpathid where d.substanceid = @0 order by d.id", substance.Id);
            var metas = _db.Fetch<MetaRow>("select m.datapointid, m.name, m.textvalue, m.value, m.qualifier, m.minvalue, m.minqualifier, m.maxvalue, m.maxqualifier, m.unit " +
                                           "from datapointmeta m " +
                                           "join datapoint d on d.id = m.datapointid where d.substanceid = @0 order by m.datapointid, m.position", substance.Id)
                .ToLookup(x => x.DataPointId);
            foreach (var row in rows)
            {
                var data = new MeasuredData(row.Parameter, new ToolboxData(row.Value, (DataQualifier)row.Qualifier, Unit(row.Unit),
                    row.MinValue, (DataQualifier)row.MinQualifier, row.MaxValue, (DataQualifier)row.MaxQualifier));
                var dataPoint = new DataPoint(new EndpointPath(row.Path), data, row.Id) { SubstanceId = substance.Id };
                foreach (var meta in metas[row.Id])
                {
                    if (meta.Unit == null)
                        dataPoint.AddMetadata(meta.Name, meta.TextValue);
                    else
                        dataPoint.AddDataDescriptor(new MeasuredData(meta.Name, new ToolboxData(meta.Value, (DataQualifier)meta.Qualifier.Value, Unit(meta.Unit),
                            meta.MinValue, (DataQualifier)meta.MinQualifier.Value, meta.MaxValue, (DataQualifier)meta.MaxQualifier.Value)));
                }
                substance.DataPoints.Add(dataPoint);
            }
            return rows.Count;
        }

        private IUnitInfo Unit(string fullString) => string.IsNullOrEmpty(fullString) ? NoUnit.UnknownDataType : _familyGroup.Unit(fullString);

        public DataPoint GetByID(int id) => throw new NotSupportedException();

        public IEnumerable<DataPoint> Get(Smiles entity) => throw new NotSupportedException();

        public IEnumerable<DataPoint> Get(RegisteredSubstance entity) => throw new NotSupportedException();

        public IDictionary<RegisteredSubstance, ICollection<DataPoint>> Get(IToolboxTask tbTask, IEnumerable<RegisteredSubstance> pairList) => throw new NotSupportedException();

        public IEnumerable<Tuple<IStructure, DataPoint>> Get(IToolboxTask tbTask, IEnumerable<IStructure> structures, SubstanceMode substanceMode, params DataSpace[] targetDataDescription) => throw new NotSupportedException();

        public IEnumerable<DataPoint> GetDataById(IEnumerable<int> dataIds, DataComponents dataComponents) => throw new NotSupportedException();

        public IEnumerable<ISubstanceSource> GetDataSources(IEnumerable<DataSpace> description) => throw new NotSupportedException();

        public IEnumerable<DataPointSmiles> GetData(ISubstanceSource description) => throw new NotSupportedException();

        public IEnumerable<DataPointSmiles> GetDataNotPreparedForSearch(ISubstanceSource description) => throw new NotSupportedException();

        public ISubstanceSource GetDataSource(int dataId) => throw new NotSupportedException();

        public IEnumerable<RegisteredSubstance> GetGroup(IToolboxTask tbTask, bool invertResult, ICollection<DataSpace> targetDataDescription, IEnumerable<IStructure> structures) => throw new NotSupportedException();

        public void Dispose()
        {
        }

        private class DataRow
        {
            public int Id { get; set; }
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
