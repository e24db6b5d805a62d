/*
 * Checks the database copier against real PostgreSQL databases, each started through Start, which
 * configures a container the way the application's start-up does. D1 seeds a destination before
 * start-up and checks the registrations and the loaded scales. D4 writes substances with data, a
 * mixture and a custom scale into a source through the import unit of work. It then reads them
 * back through the copier's listing and the Toolbox 4 reader, and checks that the scale reaches
 * the destination. D5 copies Toolbox 3 sources into the destination, and checks the stored
 * sources, substances and data. It also checks that an unsaved unit of work writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.DAL.Postgree.Repository;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.Toolbox.Server.Domain.DataRepository;
using RENDALOR.Toolbox.Server.Domain.Persistance;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using StructureMap;
using Toolbox.DatabaseCopy4;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.DatabaseCopy4.Tools;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;
using Toolbox.Server.SubstanceImport;
using Toolbox3x.DAL;
using Xunit;
using SourceDatabase = RENDALOR.Toolbox.Server.Declarations.Sources.Database;

namespace Toolbox.Tests
{
    /// <summary>
    /// Jobs D1, D4 and D5 of the database copier: the destination container of the start-up over a PostgreSQL database
    /// (the server .ci/run starts), a Toolbox 4 source listed and read back into substances, Toolbox 3 sources copied by the
    /// copier's class as its window calls it.
    /// </summary>
    [Collection(PostgresDatabase.Configuration)]
    public class Tb4CopyTests : IDisposable
    {
        /// <summary>
        /// Identity of the in-house skin scale, used to find that scale again in the destination
        /// after reading.
        /// </summary>
        private static readonly Guid SkinIdentity = new Guid("84EF419F-A60C-423A-AC7E-F02A26F99431");

        /// <summary>
        /// Every database made by Start, in start order, disposed with the test class.
        /// </summary>
        private readonly List<PostgresDatabase> _databases = new List<PostgresDatabase>();

        public void Dispose() => _databases.ForEach(x => x.Dispose());

        /// <summary>A container configured as App.OnStartup does, over a new database.</summary>
        private IContainer Start(string connectionStringName, Action<PostgresDatabase> before = null)
        {
            // The before callback runs before the database becomes the destination, so rows it
            // writes are already there when the container starts.
            var database = new PostgresDatabase();
            _databases.Add(database);
            before?.Invoke(database);
            database.UseAsDestination(connectionStringName);
            var container = new Container();
            StructureMapBootstrap.LoadContainer(container, connectionStringName);
            return container;
        }

        /// <summary>
        /// A three-label ordinal family built by the container's serializator, so its units are
        /// labels such as Equivocal.
        /// </summary>
        private static ICustomFamily SkinFamily(IContainer container) =>
            container.GetInstance<ICustomFamilySerializator>().FromScaleDeclaration(new OrdinalScaleDeclaration
            {
                Identity = SkinIdentity, Name = "Skin irritation (in-house)", FamilyGroup = "Skin",
                Labels = new List<string> { "Positive", "Equivocal", "Negative" }
            });

        [Fact]
        public void D1_StartUpConfiguresTheDestinationContainer()
        {
            // Creates the schema and stores a ratio scale before start-up, to show that the
            // container loads stored scales.
            var container = Start("destination", database =>
            {
                // a scale stored in the destination before the start
                using (var db = new NPoco.Database(database.ConnectionString, NPoco.DatabaseType.PostgreSQL, Npgsql.NpgsqlFactory.Instance))
                {
                    RENDALOR.Toolbox.Server.DAL.Postgree.Database.ToolboxSchema.Create(db);
                    var serializator = new RENDALOR.UoM.StandardDefinition.CustomFamilySerializator();
                    new CustomFamilyRepository(db, serializator).Add(serializator.FromScaleDeclaration(new RatioScaleDeclaration
                        { Identity = Guid.NewGuid(), Name = "Biodeg", FamilyGroup = "", BaseUnit = "%" }));
                }
            });

            // Each repository interface resolves to its PostgreSQL or cache type. The endpoint
            // path and custom family repositories are single instances, checked by resolving each
            // twice.
            Assert.IsType<SourceRepository>(container.GetInstance<ISourceRepository>());
            Assert.IsType<SubstanceRepository>(container.GetInstance<ISubstanceRepository>());
            Assert.IsType<DataRepository>(container.GetInstance<IDataRepository>());
            Assert.IsType<ImportUnitOfWork>(container.GetInstance<IImportUnitOfWork>());
            Assert.IsType<EndpointPathCache>(container.GetInstance<IEndpointPathRepository>());
            Assert.Same(container.GetInstance<IEndpointPathRepository>(), container.GetInstance<IEndpointPathRepository>());
            Assert.Same(container.GetInstance<ICustomFamilyRepository>(), container.GetInstance<ICustomFamilyRepository>());
            Assert.IsType<CustomFamilyCache>(container.GetInstance<ICustomFamilyRepository>());
            Assert.IsType<DummyNameAnalyzer>(container.GetInstance<ISubstanceTypeAnalyzerByName>());
            // The unifier rewrites a SMILES to its canonical form, so OCC becomes CCO.
            Assert.Equal("CCO", container.GetInstance<IStructureUnifier>().Unify("OCC"));

            // The family group knows Biodeg only because start-up read it from the destination.
            Assert.True(container.GetInstance<IFamilyGroup>().ContainsFamily("Biodeg"));
        }

        [Fact]
        public void D4_Tb4SubstanceReaderReadsAToolbox4Source()
        {
            // The source is started first and the destination second, so the destination's
            // connection string is at index 1 of _databases.
            var source = Start("tb4source");
            var destination = Start("destination");
            var familyGroup = source.GetInstance<IFamilyGroup>();
            var unifier = source.GetInstance<IStructureUnifier>();
            var analyzer = source.GetInstance<ISubstanceTypeAnalyzerByName>();
            // The skin scale is added to the family group, so its labels can be used as units. It
            // is also stored in the source's repository, so the copy can carry it over.
            var skin = SkinFamily(source);
            familyGroup.AddCustomFamilies(new[] { skin });
            using (var families = source.GetInstance<ICustomFamilyRepository>())
                families.Add(skin);

            var database = new SourceDatabase("TB4 test database", SubstanceSourceQaFlag.Distribute);
            var ethanol = new InventorySubstance2(new InputSubstance(64175, "ethanol", "OCC"), analyzer, unifier, familyGroup);
            var lc50 = new DataPoint(new EndpointPath("Ecotoxicological Information#Aquatic Toxicity#Fish"),
                new MeasuredData("Data", familyGroup.Unit("mg/L")) { Value = 12.5, MinValue = 10 });
            lc50.AddMetadata("Species", "Oncorhynchus mykiss");
            lc50.AddDataDescriptor(new MeasuredData("Duration", familyGroup.Unit("h")) { Value = 96 });
            ethanol.DataPoints.Add(lc50);
            // The label's unit, for a data point that holds no number, only this unit.
            skin.Unit("Equivocal", out var equivocal);
            ethanol.DataPoints.Add(new DataPoint(new EndpointPath("Human Health Hazards#Irritation / Corrosion#Skin"), new MeasuredData("Data", equivocal)));
            // The test expects the dotted SMILES to give the mixture water and ethanol as
            // constituents. Methanol is added as an impurity of at most 0.5 %.
            var mixture = new InventorySubstance2(new InputSubstance(0, "ethanol water", "OCC.O"), analyzer, unifier, familyGroup);
            mixture.Composition.AddImpurity(new CompositionRecord<AbstractSubstance<InputSmiles, IUnitInfo>, IUnitInfo>(
                new InventorySubstance2(new InputSubstance(67561, "methanol", "CO"), analyzer, unifier, familyGroup),
                DataQualifier.Undefined, null, DataQualifier.LessOrEqual, 0.5f, DataQualifier.Undefined, null, null, familyGroup.Unit("%")));
            // The source is added first and set on both substances before they are added; Save
            // writes it all.
            using (var unitOfWork = source.GetInstance<IImportUnitOfWork>())
            {
                unitOfWork.Start();
                unitOfWork.Add(database);
                ethanol.Source = database;
                mixture.Source = database;
                unitOfWork.Add(ethanol);
                unitOfWork.Add(mixture);
                unitOfWork.Save();
            }

            var copier = new DatabaseCopier(destination);
            // The copier lists the databases known to the destination's container; the Toolbox 4
            // database holds exactly one source.
            var sourceModel = Assert.Single(copier.GetSources(copier.GetAvailableDBs().Single(x => x.DatabaseName == "tb4source")));
            // Compared as one string: the stored source id, its name and the flag marking it as a
            // database.
            Assert.Equal(database.Id + " TB4 test database True", sourceModel.ID + " " + sourceModel.Name + " " + sourceModel.IsDatabase);
            var substances = new Tb4SubstanceReader(source, destination).GetSubstances(sourceModel).ToList();

            Assert.Equal(new[] { "ethanol", "ethanol water" }, substances.Select(x => x.ChemicalName));
            // Read substances are new to the destination, so they have no ids, and neither do
            // their endpoint paths.
            Assert.All(substances, x => Assert.Null(x.Id));
            var read = substances[0];
            Assert.Equal(64175, (int)read.Cas);
            // The SMILES is unified on reading, while the import string is kept as it was given.
            Assert.Equal(unifier.Unify("OCC"), read.Smiles.Value);
            Assert.Equal("OCC", read.OriginSmiles);
            Assert.Equal(2, read.DataPoints.Count);
            Assert.All(read.DataPoints, x => Assert.Null(x.EndpointPath.Id));
            var readLc50 = read.DataPoints[0];
            Assert.Equal("Ecotoxicological Information#Aquatic Toxicity#Fish", readLc50.EndpointPath.DelimitedString());
            Assert.Equal(12.5, readLc50.Value);
            Assert.Equal(10, readLc50.MinValue);
            // Units come back as the very instances of the family group, not copies.
            Assert.Same(familyGroup.Unit("mg/L"), readLc50.Unit);
            Assert.Equal(new[] { "Species=Oncorhynchus mykiss" }, readLc50.MetaData.Select(x => x.Name + "=" + x.Value));
            var duration = Assert.Single(readLc50.DataDescriptors);
            Assert.Equal(96, duration.Value);
            Assert.Same(familyGroup.Unit("h"), duration.Unit);
            Assert.Equal("Equivocal", read.DataPoints[1].Unit.Unit);

            // the scale of the source is carried into the destination
            Assert.True(destination.GetInstance<IFamilyGroup>().ContainsFamily(SkinIdentity));
            // Index 1 is the destination, so this checks that exactly the skin scale was stored
            // there.
            using (var db = new NPoco.Database(_databases[1].ConnectionString, NPoco.DatabaseType.PostgreSQL, Npgsql.NpgsqlFactory.Instance))
                Assert.Equal(SkinIdentity, Assert.Single(new CustomFamilyRepository(db, destination.GetInstance<ICustomFamilySerializator>()).GetAll()).Identity);

            // The constituents are compared without order.
            var components = substances[1].Composition.Constituents.Select(x => (InventorySubstance2)x.Component).ToList();
            Assert.Equal(new[] { unifier.Unify("O"), unifier.Unify("OCC") }.OrderBy(x => x), components.Select(x => x.Smiles.Value).OrderBy(x => x));
            Assert.All(components, x => Assert.Null(x.Id));
            var impurity = Assert.Single(substances[1].Composition.Impurities);
            Assert.Null(((InventorySubstance2)impurity.Component).Id);
            Assert.Equal(67561, (int)impurity.Component.Cas);
            Assert.Equal(DataQualifier.LessOrEqual, impurity.ProportionRealMaxQualifier);
            Assert.Equal(0.5f, impurity.ProportionRealMax);
            Assert.Same(familyGroup.Unit("%"), impurity.UnitReal);
        }

        [Fact]
        public void D5_CopierWritesToolbox3SourcesWithDataIntoTheDestination()
        {
            var destination = Start("destination");
            var status = new List<TransferStatusEventArgs>();
            using (var tb3 = new Tb3Database())
            {
                // Registers the Firebird connection under the name the copier lists as a Toolbox 3
                // database.
                PostgresDatabase.Configure("Toolbox 3.x", tb3.ConnectionString, "FirebirdSql.Data.FirebirdClient");
                var copier = new DatabaseCopier(destination);
                // Every status event is kept, so the counts and messages can be checked after the
                // copy.
                copier.TransferStatus += (sender, e) => status.Add(e);
                var db = copier.GetAvailableDBs().Single(x => x.DatabaseName == "Toolbox 3.x");
                copier.Copy(db, copier.GetSources(db));
            }

            // The last status of a source carries its final substance count.
            Assert.Equal(3, status.Last(x => x.Source == "Aquatic ECOTOX").CounterSubstance);
            // aniline's SMILES is cut short: reported with the parser's error, kept apart for having no CAS either
            Assert.Contains(status, x => x.Source == "EINECS" && x.StatusInfo.StartsWith("Aniline: ") && x.StatusInfo.Contains("Unterminated cycle"));
            Assert.EndsWith(": Aniline", status.Last().StatusInfo);
            var familyGroup = destination.GetInstance<IFamilyGroup>();
            List<InventorySubstance2> written;
            using (var sources = destination.GetInstance<ISourceRepository>())
            using (var substances = destination.GetInstance<ISubstanceRepository>())
            {
                var stored = Assert.IsType<SourceDatabase>(sources.FindByName("Aquatic ECOTOX"));
                // No source repository is passed, because the source is given and every substance
                // receives that same object.
                written = substances.GetAll(null, stored).OrderBy(x => x.ChemicalName).ToList();
                Assert.All(written, x => Assert.Same(stored, x.Source));
                // With a repository and no sources, every substance's source is looked up by its
                // id.
                Assert.Equal(new[] { "Aquatic ECOTOX", "EINECS" }, substances.GetAll((ISourceRepositoryReadOnly)sources).Select(x => x.Source.Name).Distinct().OrderBy(x => x));
                Assert.Equal(new[] { "Ethanol" }, substances.GetAll(null, Assert.IsType<Inventory>(sources.FindByName("EINECS"))).Select(x => x.ChemicalName));
            }
            // Sorted by chemical name, and the third is the substance whose data is loaded next.
            Assert.Equal(new[] { 108883, 71432, 108952 }, written.Select(x => (int)x.Cas));
            var phenol = written[2];
            using (var data = destination.GetInstance<IDataRepository>())
                Assert.Equal(2, data.LoadData(phenol));
            // One data point holds a number, and the other only an ordinal label as its unit.
            var lc50 = phenol.DataPoints.Single(x => x.Value != null);
            Assert.Equal(12.5, lc50.Value);
            Assert.Same(familyGroup.Unit("mg/L"), lc50.Unit);
            Assert.Same(familyGroup.Unit("h"), lc50.DataDescriptors.Single(x => x.Name == "Duration").Unit);
            Assert.Equal("Positive", phenol.DataPoints.Single(x => x.Value == null).Unit.Unit);
        }

        [Fact]
        public void D5_UnitOfWorkDisposedUnsavedWritesNothing()
        {
            var destination = Start("destination");
            var unifier = destination.GetInstance<IStructureUnifier>();
            // Disposing the unit of work without Save must write neither the inventory nor the
            // substance added through the importer.
            using (var unitOfWork = destination.GetInstance<IImportUnitOfWork>())
            {
                unitOfWork.Start();
                var inventory = new Inventory("Unsaved inventory", SubstanceSourceQaFlag.Distribute);
                var importer = new SubstanceImporter(() => inventory, unitOfWork);
                importer.AddSubstance(new InventorySubstance2(new InputSubstance(64175, "ethanol", "OCC"),
                    new DummyNameAnalyzer(), unifier, destination.GetInstance<IFamilyGroup>()), true);
            }

            using (var substances = destination.GetInstance<ISubstanceRepository>())
                Assert.Empty(substances.GetAll(null));
            using (var sources = destination.GetInstance<ISourceRepository>())
                Assert.Empty(sources.GetAll());
        }
    }
}
