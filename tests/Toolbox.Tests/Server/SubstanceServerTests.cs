/*
 * Exercises the substance side of the server declarations. An in-memory unit of work acts as the
 * import destination and records what the importer hands it. A Build helper makes inventory
 * substances from CAS, name and SMILES, using one shared structure unifier and the shared units
 * group. The tests cover queued import and flushing, structure unification and stereo handling,
 * and registered-substance ids. They also cover unit unification of data points, taxonomy added
 * through a mocked biolibrary service, and cancellation passed through a chain of token wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Normalization;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.Threading.Control;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.BioLibrary;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.Toolbox.Server.Declarations.Substance.Set;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;
using Toolbox.Server.SubstanceImport;
using Moq;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Service;
using Toolbox.General.EndpointTree;
using RENDALOR.Toolbox.ServiceImplement;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The destination database the importer is handed, kept in memory.</summary>
    internal sealed class InMemoryImportUnitOfWork : IImportUnitOfWork
    {
        public readonly List<InventorySubstance2> Substances = new List<InventorySubstance2>();
        /// <summary>
        /// Each count is captured at the moment of Add, because the substance's own list is read
        /// again later and S1 expects it to be empty by then.
        /// </summary>
        public readonly List<int> DataPointsAtAdd = new List<int>();
        /// <summary>
        /// The repositories are null and the other members do nothing, so only Add leaves a trace
        /// for the assertions.
        /// </summary>
        public ISourceRepository Source => null;
        public IEndpointPathRepository EndpointPath => null;
        public IDataRepository Data => null;
        public ISubstanceRepository Substance => null;
        public void Add(Source source) { }
        public void Add(InventorySubstance2 substance)
        {
            Substances.Add(substance);
            DataPointsAtAdd.Add(substance.DataPoints.Count);
        }
        public void AddDataPoint(DataPoint dataPoint) { }
        public void Start() { }
        public void Save() { }
        public void Dispose() { }
    }

    /// <summary>Jobs S1, S2, S3, S6, S17, S18 of the server declarations (011, 012).</summary>
    public class SubstanceServerTests
    {
        /// <summary>
        /// The same unifier serves Build and the expected values, so expected SMILES are unified
        /// exactly as the substances' own are.
        /// </summary>
        private readonly StructureUnifier _unifier = new StructureUnifier(new ToolboxSmilesIntepreter());

        /// <summary>
        /// Every substance gets the same name analyzer, unifier and units group; only CAS, name and
        /// SMILES vary.
        /// </summary>
        private InventorySubstance2 Build(int cas, string name, string smiles) =>
            new InventorySubstance2(new InputSubstance(cas, name, smiles), new DummyNameAnalyzer(), _unifier, UnitsContainer.Group);

        [Fact]
        public void S1_ImporterQueuesFlushesAndKeepsUndefinedApart()
        {
            var unitOfWork = new InMemoryImportUnitOfWork();
            var inventory = new Inventory("Test inventory", SubstanceSourceQaFlag.Distribute);
            var importer = new SubstanceImporter(() => inventory, unitOfWork);
            var ethanol = Build(64175, "ethanol", "OCC");
            ethanol.DataPoints.Add(new DataPoint("Physical Chemical Properties#Water Solubility"));

            // With flush false both substances are only queued, so the destination is still empty
            // after the second call.
            importer.AddSubstance(ethanol, false);
            // CAS 0 and an empty SMILES give the substance that later ends up among the undefined
            // ones.
            importer.AddSubstance(Build(0, "unknown reaction mass", ""), false);
            Assert.Empty(unitOfWork.Substances);

            // A multi-constituent input with a single constituent, used to check that its origin
            // SMILES is carried through.
            var propanol = new InputSubstance(67630, "2-propanol", "CC(C)O") { SubstanceType = InputSubstanceType.MultiConstituent };
            propanol.Composition = new Composition<AbstractSubstance<string, string>, string>();
            propanol.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(new InputSubstance(67630, "2-propanol", "CC(C)O")));
            importer.AddSubstance(new InventorySubstance2(propanol, new DummyNameAnalyzer(), _unifier, UnitsContainer.Group), false);
            // Passing true flushes the queue. The three defined substances arrive in the order
            // added, while the one with CAS 0 and no SMILES is kept in UndefinedSubstances
            // instead.
            importer.AddSubstance(Build(71432, "benzene", "c1ccccc1"), true);
            Assert.Equal(new[] { 64175, 67630, 71432 }, unitOfWork.Substances.Select(x => (int)x.Cas));
            Assert.Equal("CC(C)O", unitOfWork.Substances[1].OriginSmiles);
            // Each substance's Source is the inventory the factory returned.
            Assert.All(unitOfWork.Substances, x => Assert.Same(inventory, x.Source));
            // Ethanol carried one data point when handed over, yet its list is empty afterwards.
            Assert.Equal(new[] { 1, 0, 0 }, unitOfWork.DataPointsAtAdd);
            Assert.Empty(ethanol.DataPoints);
            Assert.Equal("unknown reaction mass", Assert.Single(importer.UndefinedSubstances).ChemicalName);
        }

        [Fact]
        public void S2_InventorySubstanceFromCasNameAndSmiles()
        {
            var ethanol = Build(64175, "ethanol", "OCC");
            // The unified form is stored, so OCC and CCO give the same Smiles, while OriginSmiles
            // keeps the text as given.
            Assert.Equal(_unifier.Unify("CCO"), ethanol.Smiles.Value);
            Assert.Equal("OCC", ethanol.OriginSmiles);
            Assert.Equal("ethanol", ethanol.ChemicalName);
            Assert.Equal(SubstanceType.MonoConstituent, ethanol.SubstanceTypeTB);
            Assert.False(ethanol.UndefinedSubstance);

            // A dot-separated SMILES makes a multi-constituent substance with one constituent per
            // part. Both sides are sorted because constituent order is not part of the check.
            var mixture = Build(0, "ethanol water", "OCC.O");
            Assert.Equal(SubstanceType.MultiConstituent, mixture.SubstanceTypeTB);
            Assert.Equal(new[] { _unifier.Unify("CCO"), _unifier.Unify("O") }.OrderBy(x => x),
                mixture.Composition.Constituents.Select(x => ((InventorySubstance2)x.Component).Smiles.Value).OrderBy(x => x));

            // The two alanines differ only in stereo: the full SMILES and Hash tell them apart,
            // while the 2D SMILES does not.
            var lAlanine = Build(56417, "L-alanine", "C[C@@H](C(=O)O)N");
            var dAlanine = Build(338695, "D-alanine", "C[C@H](C(=O)O)N");
            Assert.NotEqual(lAlanine.Smiles.Value, dAlanine.Smiles.Value);
            Assert.Equal(lAlanine.TwoDSmiles.Value, dAlanine.TwoDSmiles.Value);
            Assert.NotEqual(lAlanine.Hash, dAlanine.Hash);

            // a SMILES cut short: no structure, the parser's error as the problem
            var aniline = Build(62533, "aniline", "c1ccc(N");
            Assert.Equal("", aniline.Smiles.Value);
            Assert.Contains("Unterminated cycle", aniline.Problem);
        }

        [Fact]
        public void S3_RegisteredSubstancesAndStructureIds()
        {
            // ToRegisteredSubstance chooses the subtype from the substance type: mono for one
            // structure, multi for the dot-separated mixture.
            var ethanol = Build(64175, "ethanol", "OCC").ToRegisteredSubstance(StereoMode.AccountStereo);
            Assert.IsType<MonoConstituentSubstance>(ethanol);
            Assert.Equal(64175, (int)ethanol.Cas);

            var mixture = Build(0, "ethanol water", "OCC.O").ToRegisteredSubstance(StereoMode.AccountStereo);
            Assert.IsType<MultiConstituentSubstance>(mixture);

            var lAlanine = Build(56417, "L-alanine", "C[C@@H](C(=O)O)N");
            // The stereo mode decides which hash becomes the Id: HashNoStereo when stereo is
            // ignored, Hash when it counts.
            Assert.Equal(lAlanine.HashNoStereo, lAlanine.ToRegisteredSubstance(StereoMode.IgnoreStereo).Id);
            Assert.Equal(lAlanine.Hash, lAlanine.ToRegisteredSubstance(StereoMode.AccountStereo).Id);

            // Two separate Smiles instances of CCO agree on UniqueId, while CCN differs.
            Assert.Equal(new Smiles("CCO").UniqueId, new Smiles("CCO").UniqueId);
            Assert.NotEqual(new Smiles("CCO").UniqueId, new Smiles("CCN").UniqueId);

            var members = new[] { new Smiles("CC=O"), new Smiles("C=CO") };
            // Two equal tautomer sets agree on UniqueId, but a metabolite set over the same two
            // members gets a different one.
            var tautomers = new TautoSet("CC=O", members[0], members);
            Assert.Equal(tautomers.UniqueId, new TautoSet("CC=O", members[0], members).UniqueId);
            Assert.NotEqual(tautomers.UniqueId, new MetaboSet(members).UniqueId);
            // GetAllComponents lists the members in the order they were given.
            Assert.Equal(new[] { "CC=O", "C=CO" }, tautomers.GetAllComponents().Select(x => x.RSmiles));
            Assert.Equal(2, mixture.GetAllComponents().Count);
        }

        [Fact]
        public void S6_DataPointUnifiedToBaseUnits()
        {
            var point = new DataPoint(new EndpointPath("Physical Chemical Properties#Water Solubility"),
                new MeasuredData("Water solubility", new ToolboxData(0.005, DataQualifier.Equal, UnitsContainer.Group.Unit("g/L"))), 7);

            // 0.005 g/L comes back as 5 g/m3, since a cubic metre holds 1000 litres.
            var unified = point.ConvertToUnifiedData("CCO");

            var data = Assert.Single(unified.Datalist);
            Assert.Equal("Water solubility", data.Name);
            var value = Assert.Single(data.DataList);
            Assert.Equal(5, value.MeanValue.Value, 9);
            Assert.Equal(UnitsContainer.Group.Unit("g/m3"), value.Unit);

            // A range from 4 to 6 with a typical value of 5 in -log(mol/L). After unification the
            // larger log value gives the smaller concentration, so the bounds come out as 0.001
            // and 0.1. Rounding to 9 places absorbs floating-point error.
            var pec50 = new DataPoint(new EndpointPath("Ecotoxicological Information#Aquatic Toxicity"),
                new MeasuredData("pEC50", new ToolboxData(5, DataQualifier.Equal, UnitsContainer.Group.Unit("-log(mol/L)"), 4, DataQualifier.GreaterOrEqual, 6, DataQualifier.LessOrEqual)), 8);
            var range = Assert.Single(Assert.Single(pec50.ConvertToUnifiedData("CCO").Datalist).DataList);
            Assert.Equal((0.001, 0.1), (Math.Round(range.MinValue.Value, 9), Math.Round(range.MaxValue.Value, 9)));
        }

        [Fact]
        public void S17_PredictionIsGivenTheTaxonomyOfItsSpecies()
        {
            // a QSAR prediction for a species is given the species' taxonomy
            var bio = new Mock<IBiolibraryService>();
            // The literal null makes the setup answer only calls that pass no list. The callback
            // copies the input description into the new one, adds a Family entry, and reports
            // success only for the expected species.
            bio.Setup(b => b.AugmentMetadataForSpecies(It.IsAny<IDescription>(), null, It.IsAny<Description>()))
                .Returns((IDescription d, IReadOnlyList<string> r, Description n) =>
                {
                    n.AppendDescription(d);
                    n.AddStringMetaData("Family", "Salmonidae");
                    return d.StringDescription["Species"].Value == "Oncorhynchus mykiss";
                });
            // The helper reaches the service through the task's domain-object source, whose
            // container returns the mock.
            var container = new StructureMap.Container(x => x.For<IBiolibraryService>().Use(bio.Object));
            var task = Mock.Of<IDomainTask>(t => t.DomainObjectSource == Mock.Of<IDomainObjectSource>(s => s.Container == container));
            var lc50 = new QsarDataPoint(new EndpointPath("Ecotoxicological Information#Aquatic Toxicity"),
                new MeasuredData("LC50", new ToolboxData(12.5, DataQualifier.Equal, UnitsContainer.Group.Unit("mg/L"))),
                new Description(new[] { new MetaDText("Species", "Oncorhynchus mykiss") }, new IDataMetaData[0]));
            // After augmentation, the prediction's own description carries the Family that the
            // mock added.
            PositionalDataHelper.AugmentDataWithTaxonomy(task, new IPositionalData[] { lc50 });
            Assert.Equal("Salmonidae", lc50.Description.StringDescription["Family"].Value);
        }

        [Fact]
        public void S18_CancellationMapsBothWays()
        {
            // The using block disposes the source once the checks end.
            using (var source = new CancellationTokenSource())
            {
                // The wrappers chain from the framework token to a domain token, then to an
                // API-facing ICancellationToken, then to an API mapping. Cancelling the source
                // must reach the last one.
                var domain = new ToolboxCancellationToken(source.Token);
                ICancellationToken fromApi = new ToolboxCancelationMapping(domain);
                var toApi = new ToolboxApiCancelationMapping(fromApi);
                Assert.False(toApi.IsCancellationRequested);

                source.Cancel();

                Assert.True(fromApi.IsCancellationRequested);
                Assert.True(toApi.IsCancellationRequested);
                // The last wrapper throws the framework's OperationCanceledException once
                // cancellation is requested.
                Assert.Throws<OperationCanceledException>(() => toApi.ThrowIfCancellationRequested());
            }
        }
    }
}
