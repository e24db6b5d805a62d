using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using RENDALOR.ToolboxServer.UOM;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using StructureMap;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.DatabaseCopy4.Tools;
using Toolbox3x.DAL;
using RENDALOR.Toolbox.ServiceImplement;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>Jobs D2 and D3 of the database copier: a Toolbox 3.x Firebird database read by 013 and 006.</summary>
    [Collection(PostgresDatabase.Configuration)]
    public class Tb3ReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so every test gets
        /// a freshly created Firebird file.
        /// </summary>
        private readonly Tb3Database _tb3 = new Tb3Database();

        public void Dispose() => _tb3.Dispose();

        [Fact]
        public void D2_ListsTheDatabasesAndTheUserSourcesOfAToolbox3Database()
        {
            // The expected list below leaves "destination" out. It is configured only so the
            // copier has a destination.
            PostgresDatabase.Configure("destination", "Host=127.0.0.1;Database=toolbox", "Npgsql", true);
            PostgresDatabase.Configure("Toolbox 3.x", _tb3.ConnectionString, "FirebirdSql.Data.FirebirdClient");
            PostgresDatabase.Configure("Toolbox 4", "Host=127.0.0.1;Database=toolbox4", "Npgsql");
            var copier = new DatabaseCopier(new Container());

            var databases = copier.GetAvailableDBs();
            // all but the source database another test of the collection may have configured; nothing machine-wide
            Assert.Equal(new[] { "Toolbox 3.x 3 Firebird", "Toolbox 4 4 " }, databases.Where(x => x.DatabaseName != "tb4source")
                .Select(x => x.DatabaseName + " " + x.ToolboxVersion + " " + (x.IsFirebirdDB ? "Firebird" : "")));
            // Relies on the Toolbox 3.x entry coming first, as the assertion above requires.
            var tb3 = databases.First();

            // Sources 1 and 4 are left out. Source 3 is an inventory because its INV is 1.
            Assert.Equal(new[] { "2 Aquatic ECOTOX database", "3 EINECS inventory" },
                copier.GetSources(tb3).OrderBy(x => x.ID).Select(x => x.ID + " " + x.Name + (x.IsDatabase ? " database" : " inventory")));
        }

        [Fact]
        public void D3_ReadsSubstancesWithDataAndScales()
        {
            using (var reader = new Tb3Reader(_tb3.Open()))
            {
                // Source 2 holds CHEMIDs 1, 2 and 4. Ordered by ID, that is phenol, benzene,
                // toluene.
                var substances = reader.GetSubstances(2).OrderBy(x => x.ID).ToList();
                Assert.Equal(new[] { 108952, 71432, 108883 }, substances.Select(x => x.CAS));
                Assert.Equal("Oc1ccccc1", substances[0].Smiles);
                // All names of a chemical are joined with ';' in no fixed order, so they are
                // sorted before comparing.
                Assert.Equal(new[] { "Carbolic acid", "Phenol" }, substances[0].Name.Split(';').OrderBy(x => x));

                var phenol = reader.ReadData(substances[0]).ToList();
                Assert.Equal(2, phenol.Count);
                // ScaleID 0 is the numeric point with no category. ScaleID 1 is the skin scale
                // from CATID.
                var lc50 = phenol.Single(x => x.ScaleID == 0);
                Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "Fish" }, lc50.EndpointPath);
                Assert.Equal(12.5, lc50.MeanValue);
                Assert.Equal("mg/L", lc50.Unit);
                // Species comes from MDT. Endpoint comes from the ENDPOINT row and follows the MDT
                // entries.
                Assert.Equal(new[] { "Species=Oncorhynchus mykiss", "Endpoint=LC50" }, lc50.MetaData.Select(x => x.Name + "=" + x.Value));
                // Temperature comes from DATADESC with dimension 3. Duration, 96 h, comes from the
                // DURATION row.
                Assert.Equal(new[] { "Temperature 12 °C", "Duration 96 h" },
                    lc50.NumericalMetaData.Select(x => x.Name + " " + x.MeanValue + " " + x.Unit));
                var skin = phenol.Single(x => x.ScaleID == 1);
                // CATINDEX 0 selects the first label of the scale.
                Assert.Equal(0, skin.ScaleIndex);
                Assert.Null(skin.MeanValue);
                Assert.Equal(3, skin.EndpointPath.Count());

                // Benzene has a single row: a range of 5 to 20 with no mean.
                var benzene = Assert.Single(reader.ReadData(substances[1]));
                Assert.Equal(5, benzene.MinValue);
                Assert.Equal(20, benzene.MaxValue);
                Assert.Null(benzene.MeanValue);

                var scales = reader.GetScaleDeclarations().OrderBy(x => x.ID).ToList();
                // Scale 3, whose declaration stops short, is skipped rather than failing the whole
                // read.
                Assert.Equal(new[] { 1, 2 }, scales.Select(x => x.ID));
                var ordinal = Assert.IsType<OrdinalScaleDeclaration>(scales[0].Scale);
                Assert.Equal(new Guid("84EF419F-A60C-423A-AC7E-F02A26F99431"), ordinal.Identity);
                Assert.Equal("Skin irritation (in-house)", ordinal.Name);
                Assert.Equal("Skin", ordinal.FamilyGroup);
                Assert.Equal(new[] { "Positive", "Equivocal", "Negative" }, ordinal.Labels);
                var ratio = Assert.IsType<RatioScaleDeclaration>(scales[1].Scale);
                Assert.Equal("%", ratio.BaseUnit);
                // An empty family group field is read as "", not null.
                Assert.Equal("", ratio.FamilyGroup);
            }
        }

        [Fact]
        public void D3_SubstanceReaderBuildsInventorySubstancesWithUnitsAndScaleLabels()
        {
            // The real unit registry, with the family repository mocked so the test can count how
            // many families get stored.
            var container = new Container(x => x.AddRegistry(new UnitsDefaultsRegistry()));
            var families = new Mock<ICustomFamilyRepository>();
            container.Configure(x => x.For<ICustomFamilyRepository>().Use(families.Object));
            var paths = new List<EndpointPath>();
            var pathRepository = new Mock<IEndpointPathRepository>();
            // Captures every endpoint path the reader hands to the repository.
            pathRepository.Setup(x => x.Add(It.IsAny<EndpointPath>())).Callback<EndpointPath>(paths.Add);
            var familyGroup = container.GetInstance<IFamilyGroup>();

            using (var reader = new Tb3Reader(_tb3.Open()))
            {
                var substanceReader = new Tb3SubstanceReader(container, new StructureUnifier(new ToolboxSmilesIntepreter()), familyGroup,
                    pathRepository.Object, new DummyNameAnalyzer(), reader);

                var substances = substanceReader.GetSubstances(new TbSourceModel { ID = 2 }).ToList();

                // toluene's category names a scale whose declaration was dropped: that data point is left out, not the substance
                Assert.Equal(new[] { 108952, 108883, 71432 }, substances.Select(x => (int)x.Cas).OrderByDescending(x => x));
                Assert.Empty(substances.Single(x => (int)x.Cas == 108883).DataPoints);
                var phenol = substances.Single(x => (int)x.Cas == 108952);
                // SMILES are stored in unified form, so the expected value goes through the same
                // unifier.
                Assert.Equal(new StructureUnifier(new ToolboxSmilesIntepreter()).Unify("Oc1ccccc1"), phenol.Smiles.Value);
                Assert.Equal(2, phenol.DataPoints.Count);

                var lc50 = phenol.DataPoints.Single(x => x.Value != null);
                Assert.Equal(12.5, lc50.Value);
                Assert.Same(familyGroup.Unit("mg/L"), lc50.Unit);
                Assert.Equal("Ecotoxicological Information#Aquatic Toxicity#Fish", lc50.EndpointPath.DelimitedString());
                Assert.Contains(lc50.MetaData, x => x.Name == "Species" && x.Value == "Oncorhynchus mykiss");
                var duration = lc50.DataDescriptors.Single(x => x.Name == "Duration");
                Assert.Equal(96, duration.Value);
                Assert.Same(familyGroup.Unit("h"), duration.Unit);

                var skin = phenol.DataPoints.Single(x => x.Value == null);
                // A categorical point carries its label as its unit. Index 0 gives "Positive".
                Assert.Equal("Positive", skin.Unit.Unit);
                Assert.Equal(new[] { "Positive", "Equivocal", "Negative" }, Assert.IsAssignableFrom<IQualitativeFamily>(skin.Unit.Family).Labels);
                Assert.True(familyGroup.ContainsFamily(new Guid("84EF419F-A60C-423A-AC7E-F02A26F99431")));
                // Two scales are declared, yet exactly one custom family is stored.
                families.Verify(x => x.Add(It.IsAny<ICustomFamily>()), Times.Once);

                // The data point's path is among those passed to the repository's Add.
                Assert.Contains(lc50.EndpointPath, paths);
            }
        }
    }
}
