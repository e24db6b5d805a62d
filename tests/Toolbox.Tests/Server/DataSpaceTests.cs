using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Service;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.UoM.Interfaces;
using StructureMap;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Extensions;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using Toolbox.General.Substance.QA;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The endpoint paths of a database, kept in memory.</summary>
    internal sealed class InMemoryEndpointPathRepository : IEndpointPathRepository
    {
        private readonly List<EndpointPath> _paths = new List<EndpointPath>();

        public void Add(EndpointPath entity)
        {
            entity.Id = _paths.Count + 1;
            _paths.Add(entity);
        }

        public EndpointPath GetByID(int id) => _paths.FirstOrDefault(p => p.Id == id);
        public int? GetID(IEnumerable<string> nodes) => Find(nodes)?.Id;
        public int? Contains(IEnumerable<string> epath) => GetID(epath);
        public bool SetID(EndpointPath epath) => (epath.Id = GetID(epath)) != null;
        public IEnumerable<EndpointPath> GetFullPaths(EndpointPath path) => _paths.Where(p => p.Take(path.Count).SequenceEqual(path));
        public IEnumerable<int> GetSubPathLeafIDs(EndpointPath path) => GetFullPaths(path).Select(p => p.Id.Value);
        public IReadOnlyList<EndpointPath> GetRoots() => _paths;
        public IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree() => new List<IPathTreeNode>();

        public bool GetExistingPath(string endpointPath, out EndpointPath path, char delimiter = '#') =>
            GetExistingPath(endpointPath.Split(delimiter), out path);

        public bool GetExistingPath(IEnumerable<string> endpointPath, out EndpointPath path)
        {
            path = Find(endpointPath);
            return path != null;
        }

        private EndpointPath Find(IEnumerable<string> nodes) => _paths.FirstOrDefault(p => p.SequenceEqual(nodes));

        public void Dispose() { }
    }

    /// <summary>The registered sources of a database, kept in memory.</summary>
    internal sealed class InMemorySourceRepository : ISourceRepositoryReadOnly
    {
        private readonly List<RegisteredSource> _sources = new List<RegisteredSource>();

        public ICollection<T> GetAll<T>() where T : RegisteredSource => _sources.OfType<T>().ToList();
        public Source GetByID(int id) => _sources.FirstOrDefault(s => s.Id == id);
        public bool Contains(int id) => GetByID(id) != null;
        public Source GetByName(string name) => _sources.FirstOrDefault(s => s.Name == name);
        public void Add(RegisteredSource source) => _sources.Add(source);
        public void Remove(RegisteredSource source) => _sources.Remove(source);
        public void Dispose() { }
    }

    /// <summary>Job S4 of the server declarations: data points, data spaces and the query to data-space conversion.</summary>
    public class DataSpaceTests
    {
        private const string Lc50 =
            "Ecotoxicological Information#Aquatic Toxicity#[s]Endpoint:LC50#[s]Effect:Mortality#[v]Duration:96 h";

        private readonly Database _aquatic = new Database("Aquatic OASIS", SubstanceSourceQaFlag.None);
        private readonly IContainer _container;

        public DataSpaceTests()
        {
            var paths = new InMemoryEndpointPathRepository();
            paths.Add(new EndpointPath("Ecotoxicological Information#Aquatic Toxicity"));
            var sources = new InMemorySourceRepository();
            sources.Add(_aquatic);
            _container = new Container(x =>
            {
                x.For<IEndpointPathRepository>().Use(paths);
                x.For<ISourceRepositoryReadOnly>().Use(sources);
                x.For<IFamilyGroup>().Use(UnitsContainer.Group);
            });
        }

        private static DataPointQuery Query(params string[] databases)
        {
            var query = DesignationHelper.FromREF17(Lc50).ToDataPointQuery(true, databases);
            query.Data.MeanValue = new ValueQueryDefinition(QualifierType.Lower, 0.005);
            query.Data.Unit = "g/L";
            return query;
        }

        [Fact]
        public void S4_QueryToDataSpacesAndDataPointToResult()
        {
            var options = new DataSpaceConversionOptions(DataFetchType.IDandDP, StereoMode.AccountStereo)
            {
                UnifyNumericalData = true,
                IncludeEndpointPathAsMetaData = true,
            };

            var space = Assert.Single(Query("Aquatic OASIS").ToDataSpaceCollection(options, _container));

            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, Assert.Single(space.EndpointPaths));
            Assert.Equal(1, space.EPath.Id);
            Assert.Same(_aquatic, Assert.Single(space.Source));
            Assert.Equal(new[] { ("Endpoint", "LC50"), ("Effect", "Mortality") },
                space.TextualMetadata.Select(t => (t.Name, Assert.Single(t.Values).Label)));
            Assert.Equal((QualifierType.Lower, 5d), (space.DataPoint.MeanValue.Qualifier, space.DataPoint.MeanValue.Value.Value));
            Assert.Equal(UnitsContainer.Group.Unit("g/m3"), UnitsContainer.Group.Unit(space.DataPoint.Unit));
            var duration = Assert.Single(space.Descriptors);
            Assert.Equal("Duration", duration.Name);
            Assert.Equal(96, UnitsContainer.Group.Unit(duration.Value.Unit).ConvertTo(duration.Value.MeanValue.Value, UnitsContainer.Group.Unit("h")).Value, 9);
            var pQuery = Query("Aquatic OASIS");
            (pQuery.Data.MeanValue, pQuery.Data.Unit) = (new ValueQueryDefinition(QualifierType.Greater, 3), "-log(mol/L)");
            var pUnified = Assert.Single(pQuery.ToDataSpaceCollection(options, _container)).DataPoint.MeanValue;
            Assert.Contains(pUnified.Qualifier, new[] { QualifierType.Lower, QualifierType.LowerEqual });
            Assert.Equal(1, pUnified.Value.Value, 9);

            var designation = DesignationHelper.FromREF17(Lc50);
            var point = new DataPoint(12, space.EPath,
                new MeasuredData("LC50", new ToolboxData(0.004, DataQualifier.LowerOrEqual, UnitsContainer.Group.Unit("g/L"))),
                designation.Description.StringDescription.Values, designation.Description.ValueDescription.Values);
            IPositionalData positional = point;
            Assert.Equal(space.EPath, positional.RigidPath);

            var result = point.ToDataPointResult();
            Assert.Equal(12, result.Id);
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, result.EndpointPath);
            Assert.Equal((QualifierType.LowerEqual, 0.004), (result.Data.MeanValue.Qualifier, result.Data.MeanValue.Value.Value));
            Assert.Contains(result.TextMetadata, t => t.Name == "Effect" && t.Value == "Mortality");
            Assert.Equal(96, Assert.Single(result.Descriptors).Value.MeanValue.Value);
        }

        [Fact]
        public void DataSpaces_UnknownPathsAndDatabasesAreDropped()
        {
            var options = new DataSpaceConversionOptions(DataFetchType.AllMetadata, StereoMode.AccountStereo);

            var space = Assert.Single(Query("Unknown database").ToDataSpaceCollection(options, _container));
            Assert.Empty(space.Source);
            Assert.Equal((QualifierType.Lower, 0.005, "g/L"),
                (space.DataPoint.MeanValue.Qualifier, space.DataPoint.MeanValue.Value.Value, space.DataPoint.Unit));
            Assert.DoesNotContain(space.TextualMetadata, t => t.Name == "Endpoint");

            var elsewhere = Query("Aquatic OASIS");
            elsewhere.DataPath[0].Children[0].Children.Clear();
            elsewhere.DataPath[0].Children[0].Children.Add(new EndpointPathTreeNode("Chronic Toxicity"));
            Assert.Empty(elsewhere.ToDataSpaceCollection(options, _container));

            var databasesOnly = new DataPointQuery();
            databasesOnly.DataPath.Add(new DatabaseTreeNode("Aquatic OASIS"));
            databasesOnly.DataPath.Add(new DatabaseTreeNode("Unknown database"));
            Assert.Same(_aquatic, Assert.Single(databasesOnly.ToSubstanceSources(_container)));
        }
    }

    /// <summary>Job S5 of the server declarations: gathering database data for the chemicals of a list.</summary>
    public class GatherDataTests
    {
        private readonly Database _aquatic = new Database("Aquatic OASIS", SubstanceSourceQaFlag.None);
        private readonly List<Tuple<IStructure, DataPoint>> _stored = new List<Tuple<IStructure, DataPoint>>();
        private readonly IDomainTask _task;

        private static IStructure Structure()
        {
            var id = Guid.NewGuid();
            return Mock.Of<IStructure>(s => s.UniqueId == id);
        }

        private DataPoint Store(IStructure structure, int id, string path, double value, string effect)
        {
            var point = new DataPoint(id, new EndpointPath(path),
                new MeasuredData("LC50", new ToolboxData(value, DataQualifier.Lower, UnitsContainer.Group.Unit("mg/L"))),
                new[] { new MetaDText("Effect", effect) }, new IDataMetaData[0]) { Origin = _aquatic };
            _stored.Add(Tuple.Create(structure, point));
            return point;
        }

        public GatherDataTests()
        {
            var paths = new InMemoryEndpointPathRepository();
            paths.Add(new EndpointPath("Ecotoxicological Information#Aquatic Toxicity"));
            paths.Add(new EndpointPath("Human Health Hazards#Skin Sensitisation"));

            // the data repository the caller hands in, over the stored data points
            var data = new Mock<IDataRepository>();
            data.Setup(r => r.Get(It.IsAny<IToolboxTask>(), It.IsAny<IEnumerable<IStructure>>(), It.IsAny<SubstanceMode>(), It.IsAny<DataSpace[]>()))
                .Returns((IToolboxTask t, IEnumerable<IStructure> structures, SubstanceMode m, DataSpace[] spaces) =>
                    _stored.Where(x => structures.Contains(x.Item1)
                                       && spaces.Any(s => s.EndpointPaths.Contains(x.Item2.EndpointPath) && s.Source.Contains(x.Item2.Origin))).ToList());
            data.Setup(r => r.GetDataById(It.IsAny<IEnumerable<int>>(), It.IsAny<DataComponents>()))
                .Returns((IEnumerable<int> ids, DataComponents c) => _stored.Select(x => x.Item2).Where(p => ids.Contains(p.Id)).ToList());
            var biolibrary = new Mock<IBiolibraryService>();
            biolibrary.Setup(b => b.AugmentMetadataForSpecies(It.IsAny<IPositionalData>(), null)).Returns((IPositionalData p, IReadOnlyList<string> r) => p);
            var container = new Container(x =>
            {
                x.For<IEndpointPathRepository>().Use(paths);
                x.For<IDataRepository>().Use(data.Object);
                x.For<IBiolibraryService>().Use(biolibrary.Object);
            });

            var ontology = new Mock<IDomainOntologyService>();
            ontology.Setup(o => o.OntologizeDataPoint(It.IsAny<IPositionalData>())).Returns((IPositionalData p) => p);
            var source = Mock.Of<IDomainObjectSource>(s => s.Container == container && s.DomainOntologyService == ontology.Object);
            var task = new Mock<IDomainTask> { DefaultValue = DefaultValue.Mock };
            task.Setup(t => t.Container).Returns(container);
            task.Setup(t => t.DomainObjectSource).Returns(source);
            task.Setup(t => t.ParallelOptions).Returns(new ParallelOptions());
            task.Setup(t => t.WokSpaceMode).Returns(StereoMode.AccountStereo);
            _task = task.Object;
        }

        [Fact]
        public void S5_GatherDataOfTheListChemicals()
        {
            IStructure fish = Structure(), other = Structure();
            Store(fish, 1, "Ecotoxicological Information#Aquatic Toxicity", 4.2, "Mortality");
            Store(fish, 2, "Ecotoxicological Information#Aquatic Toxicity", 7.5, "Growth");
            Store(other, 3, "Human Health Hazards#Skin Sensitisation", 1, "Mortality");

            var options = new GatherDataOptions(new[] { _aquatic }, SubstanceMode.BySmiles, null, null);
            var mortality = new Description();
            mortality.AddStringMetaData("Effect", "Mortality");
            options.AddGlobalMandatory(mortality);

            var bucket = GatherDataHelper.GatherDataAllPaths(_task, options, new[] { fish, fish, other });

            Assert.Equal(new[] { (fish, 1), (other, 3) }, bucket.Select(x => (x.Item1, x.Item2.Id)).OrderBy(x => x.Item2));
            var data = bucket.GetAllResults().Single(x => x.Id == 1);
            Assert.Equal("<", data.Description.StringDescription["Qualifier"].Value);

            var qsar = new QsarDataPoint(new EndpointPath("Human Health Hazards#Skin Sensitisation"),
                new MeasuredData("EC3", new ToolboxData(2.0, DataQualifier.Equal, UnitsContainer.Group.Unit("mg/L"))));
            var loaded = GatherDataHelper.LoadDataDetails(_task, new[]
            {
                Tuple.Create(fish, data.ToSimpleDataWithId(SubstanceMode.BySmiles), SubstanceMode.BySmiles),
                Tuple.Create(other, (IDataWithId)qsar, SubstanceMode.BySmiles),
            }).ToList();
            Assert.Equal(2, loaded.Count);
            var fromDb = loaded.Single(x => x.Item1 == fish);
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, fromDb.Item2.RigidPath);
            Assert.Equal("Mortality", fromDb.Item2.Description.StringDescription["Effect"].Value);
            Assert.Equal((1, 4.2), (fromDb.Item3.Id, fromDb.Item3.Value.Value));
            Assert.Same(qsar, loaded.Single(x => x.Item1 == other).Item2);
        }
    }
}
