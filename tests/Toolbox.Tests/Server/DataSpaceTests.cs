/*
 * Runs the server declarations against a fresh PostgreSQL database filled through DalData, which
 * bootstraps a DAL container and writes substances with data points through the import unit of
 * work. DataSpaceTests stores phenol, ethanol and a second-database phenol, converts an LC50 query
 * into data spaces, fetches the matching data points and turns a data point into a result.
 * GatherDataTests mocks the domain task, its object source and the species and ontology services
 * as pass-throughs, then gathers data for a list of structures and loads details for the hits.
 * Each test-class instance gets its own database, disposed after the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Service;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using StructureMap;
using Toolbox.DatabaseCopy4;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Extensions;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// Writes substances with their data points through the import unit of work of a DAL container (the copier's
    /// start-up over a new PostgreSQL database).
    /// </summary>
    internal static class DalData
    {
        public static IContainer Start(PostgresDatabase database)
        {
            // The database is registered under the name the bootstrap is given, so this must
            // happen before the container is loaded.
            database.UseAsDestination("destination");
            var container = new Container();
            StructureMapBootstrap.LoadContainer(container, "destination");
            return container;
        }

        /// <summary>A data point of the value in the unit, with textual metadata given as name=value and descriptors.</summary>
        public static DataPoint Point(IContainer container, string path, string parameter, double value, DataQualifier qualifier, string unit,
            string[] metadata, params MeasuredData[] descriptors)
        {
            var point = new DataPoint(new EndpointPath(path),
                new MeasuredData(parameter, new ToolboxData(value, qualifier, container.GetInstance<IFamilyGroup>().Unit(unit))));
            // Each entry is split at '=': the text before the first '=' is the name and the text
            // up to any second '=' the value, so values must not contain '='.
            foreach (var meta in metadata)
                point.AddMetadata(meta.Split('=')[0], meta.Split('=')[1]);
            foreach (var descriptor in descriptors)
                point.AddDataDescriptor(descriptor);
            return point;
        }

        public static MeasuredData Descriptor(IContainer container, string name, double value, string unit) =>
            new MeasuredData(name, new ToolboxData(value, DataQualifier.Equal, container.GetInstance<IFamilyGroup>().Unit(unit)));

        /// <summary>Writes a substance of the SMILES in the source with the data points.</summary>
        public static void Write(IContainer container, Source source, int cas, string name, string smiles, params DataPoint[] points)
        {
            // The substance is built from CAS, name and SMILES with the container's unifier and
            // unit group.
            var substance = new InventorySubstance2(new InputSubstance(cas, name, smiles), new DummyNameAnalyzer(),
                container.GetInstance<IStructureUnifier>(), container.GetInstance<IFamilyGroup>()) { Source = source };
            foreach (var point in points)
                substance.DataPoints.Add(point);
            // Start, Add and Save run in this order within one unit of work, which is disposed
            // afterwards.
            using (var unitOfWork = container.GetInstance<IImportUnitOfWork>())
            {
                unitOfWork.Start();
                unitOfWork.Add(substance);
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Unifies the SMILES through the container's unifier so it can be matched against the
        /// stored substances.
        /// </summary>
        public static IStructure Structure(IContainer container, string smiles) => new Smiles(container.GetInstance<IStructureUnifier>().Unify(smiles));
    }

    /// <summary>Job S4 of the server declarations: data points, data spaces and the query to data-space conversion.</summary>
    [Collection(PostgresDatabase.Configuration)]
    public class DataSpaceTests : IDisposable
    {
        /// <summary>
        /// The query's designation: the [s] parts become the Endpoint and Effect text metadata and
        /// the [v] part the 96 h Duration descriptor, as the tests expect.
        /// </summary>
        private const string Lc50 =
            "Ecotoxicological Information#Aquatic Toxicity#[s]Endpoint:LC50#[s]Effect:Mortality#[v]Duration:96 h";
        private const string Aquatic = "Ecotoxicological Information#Aquatic Toxicity";

        private readonly Database _aquatic = new Database("Aquatic OASIS", SubstanceSourceQaFlag.None);
        private readonly PostgresDatabase _database = new PostgresDatabase();
        private readonly IContainer _container;
        /// <summary>
        /// Phenol's points in write order; only the first two match the query.
        /// </summary>
        private readonly List<DataPoint> _phenol;

        public DataSpaceTests()
        {
            _container = DalData.Start(_database);
            // the designation's values are read in the units of the static container
            _ = UnitsContainer.Group;

            string[] lc50 = { "Endpoint=LC50", "Effect=Mortality" };
            // Four days equal the designation's 96 h, so this duration matches.
            var fourDays = DalData.Descriptor(_container, "Duration", 4, "d");
            // Each point after the second breaks one rule: 8 mg/L is above 5 mg/L, 48 h is too
            // short, Growth is the wrong effect, and Terrestrial Toxicity is the wrong path.
            _phenol = new List<DataPoint>
            {
                DalData.Point(_container, Aquatic, "LC50", 4, DataQualifier.Equal, "mg/L", lc50, fourDays),
                DalData.Point(_container, Aquatic, "LC50", 0.04, DataQualifier.Equal, "mmol/L", lc50, fourDays),
                DalData.Point(_container, Aquatic, "LC50", 8, DataQualifier.Equal, "mg/L", lc50, fourDays),
                DalData.Point(_container, Aquatic, "LC50", 4, DataQualifier.Equal, "mg/L", lc50, DalData.Descriptor(_container, "Duration", 48, "h")),
                DalData.Point(_container, Aquatic, "LC50", 4, DataQualifier.Equal, "mg/L", new[] { "Endpoint=LC50", "Effect=Growth" }, fourDays),
                DalData.Point(_container, "Ecotoxicological Information#Terrestrial Toxicity", "LC50", 4, DataQualifier.Equal, "mg/L", lc50, fourDays),
            };
            DalData.Write(_container, _aquatic, 108952, "phenol", "Oc1ccccc1", _phenol.ToArray());
            // Ethanol matches the query but is a different chemical, so the phenol search must not
            // find it.
            DalData.Write(_container, _aquatic, 64175, "ethanol", "CCO",
                DalData.Point(_container, Aquatic, "LC50", 4, DataQualifier.Equal, "mg/L", lc50, DalData.Descriptor(_container, "Duration", 96, "h")));
            // The same phenol in a second database, written as c1ccccc1O; queries restricted to
            // the first database must not return it.
            DalData.Write(_container, new Database("Aquatic ECOTOX", SubstanceSourceQaFlag.None), 108952, "phenol", "c1ccccc1O",
                DalData.Point(_container, Aquatic, "LC50", 4, DataQualifier.Equal, "mg/L", lc50, DalData.Descriptor(_container, "Duration", 96, "h")));
        }

        public void Dispose() => _database.Dispose();

        private static DataPointQuery Query(params string[] databases)
        {
            var query = DesignationHelper.FromREF17(Lc50).ToDataPointQuery(true, databases);
            // Only values below 0.005 g/L, that is 5 mg/L, are wanted.
            query.Data.MeanValue = new ValueQueryDefinition(QualifierType.Lower, 0.005);
            query.Data.Unit = "g/L";
            return query;
        }

        [Fact]
        public void S4_QueryToDataSpacesAndDataPointToResult()
        {
            // IDandDP fetches ids and data points; UnifyNumericalData moves values into one unit,
            // which the g/m3 assertion relies on.
            var options = new DataSpaceConversionOptions(DataFetchType.IDandDP, StereoMode.AccountStereo)
            {
                UnifyNumericalData = true,
                ExtractSubPaths = true,
                IncludeEndpointPathAsMetaData = true,
            };

            // One query over one database gives exactly one data space.
            var space = Assert.Single(Query("Aquatic OASIS").ToDataSpaceCollection(options, _container));

            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, Assert.Single(space.EndpointPaths));
            Assert.Equal(_phenol[0].EndpointPath.Id, space.EPath.Id);
            Assert.Equal(_aquatic.Id, Assert.Single(space.Source).Id);
            Assert.Equal(new[] { ("Endpoint", "LC50"), ("Effect", "Mortality") },
                space.TextualMetadata.Select(t => (t.Name, Assert.Single(t.Values).Label)));
            // 0.005 g/L unified to g/m3 is 5, since a cubic metre holds 1000 litres.
            Assert.Equal((QualifierType.Lower, 5d), (space.DataPoint.MeanValue.Qualifier, space.DataPoint.MeanValue.Value.Value));
            Assert.Equal(UnitsContainer.Group.Unit("g/m3"), UnitsContainer.Group.Unit(space.DataPoint.Unit));
            var duration = Assert.Single(space.Descriptors);
            Assert.Equal("Duration", duration.Name);
            // Whatever unit the space keeps the duration in, converted to hours it is 96 to nine
            // decimals.
            Assert.Equal(96, UnitsContainer.Group.Unit(duration.Value.Unit).ConvertTo(duration.Value.MeanValue.Value, UnitsContainer.Group.Unit("h")).Value, 9);
            // On a -log(mol/L) scale a larger number means a lower concentration, so unifying
            // flips the qualifier: Greater becomes Lower and Lower becomes Higher.
            foreach (var (pQualifier, unifiedQualifier) in new[] { (QualifierType.Greater, QualifierType.Lower), (QualifierType.Lower, QualifierType.Higher) })
            {
                var pQuery = Query("Aquatic OASIS");
                (pQuery.Data.MeanValue, pQuery.Data.Unit) = (new ValueQueryDefinition(pQualifier, 3), "-log(mol/L)");
                var pUnified = Assert.Single(pQuery.ToDataSpaceCollection(options, _container)).DataPoint.MeanValue;
                // The value 3 on that scale is 10^-3 mol/L; the test expects 1 after unification.
                Assert.Equal((unifiedQualifier, 1d), (pUnified.Qualifier, Math.Round(pUnified.Value.Value, 9)));
            }

            // the phenol data of the database below 5 mg/L (4 mg/L; 0.04 mmol/L = 3.8 mg/L) over 4 days (96 h) on mortality
            IStructure phenol = DalData.Structure(_container, "c1ccc(O)cc1");
            using (var data = _container.GetInstance<IDataRepository>())
            {
                // Phenol is looked up by SMILES within the data space; each hit pairs the given
                // structure with a data point.
                var found = data.Get(null, new[] { phenol }, SubstanceMode.BySmiles, space).ToList();
                // The assertion expects the two hits in the order they were written.
                Assert.Equal(new[] { _phenol[0].ID, _phenol[1].ID }, found.Select(x => x.Item2.ID));
                Assert.All(found, x => Assert.Same(phenol, x.Item1));
                Assert.All(found, x => Assert.Equal("Aquatic OASIS", x.Item2.Origin.Name));
                // The test expects the points to come back without metadata under these options.
                Assert.All(found, x => Assert.Empty(x.Item2.MetaData));
            }

            var designation = DesignationHelper.FromREF17(Lc50);
            // A data point with id 12 on the space's path, its value, and the designation's text
            // and value descriptions.
            var point = new DataPoint(12, space.EPath,
                new MeasuredData("LC50", new ToolboxData(0.004, DataQualifier.LowerOrEqual, UnitsContainer.Group.Unit("g/L"))),
                designation.Description.StringDescription.Values, designation.Description.ValueDescription.Values);
            IPositionalData positional = point;
            // As positional data, the point's rigid path is its endpoint path.
            Assert.Equal(space.EPath, positional.RigidPath);

            var result = point.ToDataPointResult();
            Assert.Equal(12, result.Id);
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, result.EndpointPath);
            // LowerOrEqual maps to the query qualifier LowerEqual; the value stays 0.004 in g/L.
            Assert.Equal((QualifierType.LowerEqual, 0.004), (result.Data.MeanValue.Qualifier, result.Data.MeanValue.Value.Value));
            Assert.Contains(result.TextMetadata, t => t.Name == "Effect" && t.Value == "Mortality");
            // The designation's 96 h duration becomes the result's single descriptor.
            Assert.Equal(96, Assert.Single(result.Descriptors).Value.MeanValue.Value);
        }

        [Fact]
        public void DataSpaces_UnknownPathsAndDatabasesAreDropped()
        {
            // Without unification the query's value is left at 0.005 g/L.
            var options = new DataSpaceConversionOptions(DataFetchType.AllMetadata, StereoMode.AccountStereo);

            // An unknown database still gives one data space, only with no source.
            var space = Assert.Single(Query("Unknown database").ToDataSpaceCollection(options, _container));
            Assert.Empty(space.Source);
            Assert.Equal((QualifierType.Lower, 0.005, "g/L"),
                (space.DataPoint.MeanValue.Qualifier, space.DataPoint.MeanValue.Value.Value, space.DataPoint.Unit));
            // Under these options the Endpoint entry is not among the textual metadata.
            Assert.DoesNotContain(space.TextualMetadata, t => t.Name == "Endpoint");

            var elsewhere = Query("Aquatic OASIS");
            // The children of the path node two levels down are replaced by Chronic Toxicity,
            // which has no data, so no space is built.
            elsewhere.DataPath[0].Children[0].Children.Clear();
            elsewhere.DataPath[0].Children[0].Children.Add(new EndpointPathTreeNode("Chronic Toxicity"));
            Assert.Empty(elsewhere.ToDataSpaceCollection(options, _container));

            var databasesOnly = new DataPointQuery();
            databasesOnly.DataPath.Add(new DatabaseTreeNode("Aquatic OASIS"));
            databasesOnly.DataPath.Add(new DatabaseTreeNode("Unknown database"));
            // Of the two database names, only the known one becomes a source.
            Assert.Equal(_aquatic.Id, Assert.Single(databasesOnly.ToSubstanceSources(_container)).Id);
        }
    }

    /// <summary>Job S5 of the server declarations: gathering database data for the chemicals of a list.</summary>
    [Collection(PostgresDatabase.Configuration)]
    public class GatherDataTests : IDisposable
    {
        private const string Aquatic = "Ecotoxicological Information#Aquatic Toxicity";
        private const string Skin = "Human Health Hazards#Skin Sensitisation";

        private readonly Database _aquatic = new Database("Aquatic OASIS", SubstanceSourceQaFlag.None);
        private readonly PostgresDatabase _database = new PostgresDatabase();
        private readonly IContainer _container;
        private readonly IDomainTask _task;

        public GatherDataTests()
        {
            _container = DalData.Start(_database);
            var biolibrary = new Mock<IBiolibraryService>();
            // The species service returns the point it received; this setup only matches when the
            // second argument is null.
            biolibrary.Setup(b => b.AugmentMetadataForSpecies(It.IsAny<IPositionalData>(), null)).Returns((IPositionalData p, IReadOnlyList<string> r) => p);
            _container.Configure(x => x.For<IBiolibraryService>().Use(biolibrary.Object));

            var ontology = new Mock<IDomainOntologyService>();
            // The ontology service returns each point unchanged.
            ontology.Setup(o => o.OntologizeDataPoint(It.IsAny<IPositionalData>())).Returns((IPositionalData p) => p);
            var source = Mock.Of<IDomainObjectSource>(s => s.Container == _container && s.DomainOntologyService == ontology.Object);
            // DefaultValue.Mock makes members not set up here return mocks instead of null.
            var task = new Mock<IDomainTask> { DefaultValue = DefaultValue.Mock };
            task.Setup(t => t.Container).Returns(_container);
            task.Setup(t => t.DomainObjectSource).Returns(source);
            // A default ParallelOptions sets no limit on the degree of parallelism.
            task.Setup(t => t.ParallelOptions).Returns(new ParallelOptions());
            task.Setup(t => t.WokSpaceMode).Returns(StereoMode.AccountStereo);
            _task = task.Object;
        }

        public void Dispose() => _database.Dispose();

        /// <summary>
        /// Every point here is an LC50 below the value in mg/L with one Effect entry.
        /// </summary>
        private DataPoint Point(string path, double value, string effect) =>
            DalData.Point(_container, path, "LC50", value, DataQualifier.Lower, "mg/L", new[] { "Effect=" + effect });

        [Fact]
        public void S5_GatherDataOfTheListChemicals()
        {
            DataPoint fishMortality = Point(Aquatic, 4.2, "Mortality"), otherMortality = Point(Skin, 1, "Mortality");
            // Phenol gets a mortality point and a growth point; only mortality passes the
            // mandatory Effect filter.
            DalData.Write(_container, _aquatic, 108952, "phenol", "Oc1ccccc1", fishMortality, Point(Aquatic, 7.5, "Growth"));
            DalData.Write(_container, _aquatic, 64175, "ethanol", "OCC", otherMortality);
            // Methanol has data but is not in the list, so nothing of it is gathered.
            DalData.Write(_container, _aquatic, 67561, "methanol", "CO", Point(Aquatic, 3, "Mortality"));
            // This phenol point lies in a database that the options do not include.
            DalData.Write(_container, new Database("Aquatic ECOTOX", SubstanceSourceQaFlag.None), 108952, "phenol", "Oc1ccccc1", Point(Aquatic, 5, "Mortality"));
            // Phenol written another way unifies to the stored phenol.
            IStructure fish = DalData.Structure(_container, "c1ccccc1O"), other = DalData.Structure(_container, "CCO");

            var options = new GatherDataOptions(new[] { _aquatic }, SubstanceMode.BySmiles, null, null);
            var mortality = new Description();
            mortality.AddStringMetaData("Effect", "Mortality");
            // Effect=Mortality is mandatory on every path, so the growth point drops out.
            options.AddGlobalMandatory(mortality);

            // Phenol is listed twice; the bucket still holds one pair for it.
            var bucket = GatherDataHelper.GatherDataAllPaths(_task, options, new[] { fish, fish, other });

            // Sorting by id makes the comparison independent of the bucket's order.
            Assert.Equal(new[] { (fish, fishMortality.Id), (other, otherMortality.Id) }, bucket.Select(x => (x.Item1, x.Item2.Id)).OrderBy(x => x.Item2));
            var data = bucket.GetAllResults().Single(x => x.Id == fishMortality.Id);
            // The point's Lower qualifier shows in the description as the text '<'.
            Assert.Equal("<", data.Description.StringDescription["Qualifier"].Value);

            // A QSAR prediction has no database record, so LoadDataDetails has to pass it through
            // as it is.
            var qsar = new QsarDataPoint(new EndpointPath(Skin),
                new MeasuredData("EC3", new ToolboxData(2.0, DataQualifier.Equal, UnitsContainer.Group.Unit("mg/L"))));
            var loaded = GatherDataHelper.LoadDataDetails(_task, new[]
            {
                Tuple.Create(fish, data.ToSimpleDataWithId(SubstanceMode.BySmiles), SubstanceMode.BySmiles),
                Tuple.Create(other, (IDataWithId)qsar, SubstanceMode.BySmiles),
            }).ToList();
            // Both entries come back, one per structure.
            Assert.Equal(2, loaded.Count);
            var fromDb = loaded.Single(x => x.Item1 == fish);
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, fromDb.Item2.RigidPath);
            Assert.Equal("Mortality", fromDb.Item2.Description.StringDescription["Effect"].Value);
            // The database entry is reloaded with its full path, Effect metadata, id and value
            // 4.2.
            Assert.Equal((fishMortality.Id, 4.2), (fromDb.Item3.Id, fromDb.Item3.Value.Value));
            // The QSAR point is returned as the very same object.
            Assert.Same(qsar, loaded.Single(x => x.Item1 == other).Item2);
        }
    }
}
