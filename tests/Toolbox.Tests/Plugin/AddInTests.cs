/*
 * Runs small add-in objects defined inside the test through the Marshaled factory wrappers and the
 * ExTbInitTask, ExTbWorkTask and ExTbBasket adapters. The add-in objects are a calculator, a
 * profiler, a QSAR model and a metabolism. Moq doubles stand in for the host task, basket and calc
 * service, and the constructor wires them into one graph that every test shares. Each test builds
 * a wrapper, calls InitFactory, asks for an object, then checks what comes back. The demo objects
 * record what they receive, such as the init task, host mode, last calculator and target basket,
 * so tests can see what crossed the wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Moq;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.UoM.StandardDefinition;
using Toolbox.AddIn.ScharedObjects.Calculators;
using Toolbox.AddIn.ScharedObjects.Metabolism;
using Toolbox.AddIn.ScharedObjects.Profiler;
using Toolbox.AddIn.ScharedObjects.Qsar;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Declarations;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.Docking.Api.Units;
using Toolbox.General;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// P1-P5: the host runs a small add-in's calculator, profiler, QSAR and metabolism through 005's wrappers. The host's side is
    /// doubles of the interfaces a host hands in (task, basket, calc service, token); everything between runs through 005 and 007.
    /// </summary>
    public class AddInTests
    {
        /// <summary>
        /// Id of the host's molecular-weight parameter. The calc service double answers it only for
        /// the host's own basket.
        /// </summary>
        private static readonly TbObjectId MolWeightId = new TbObjectId("Molecular weight", Guid.Parse("5b0c4a52-2f0e-4a35-9d2b-5d3c16e0f7a1"), new Version(1, 0));
        private static readonly Chemical Ethanol = new Chemical(Guid.NewGuid(), ChemicalType.MonoConstituent, "CCO");

        /// <summary>
        /// xUnit builds a new instance for each test, so cancelling this source in P5 does not
        /// reach other tests.
        /// </summary>
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly Mock<ITbCalcService> _calcService = new Mock<ITbCalcService>();
        private readonly Mock<ITbWorkTask> _task = new Mock<ITbWorkTask>();
        private readonly Mock<ITbBasket> _basket = new Mock<ITbBasket>();
        /// <summary>
        /// The same family group is handed to every wrapper factory.
        /// </summary>
        private readonly DefaultFamilyGroup _families = new DefaultFamilyGroup();

        public AddInTests()
        {
            // HostToken adapts the shared CancellationToken to the host token interface, so
            // cancelling _cancel is seen by the plug-in.
            var token = new HostToken(_cancel.Token);
            // Moq only accepts As<> before the mock's Object is first created, which first happens
            // when the basket is wired below. Registering IToolboxTask here lets P5 set
            // FormatOptions later.
            _task.As<IToolboxTask>();
            // Standalone is the default; P5 overrides it inside its loop.
            _calcService.SetupGet(c => c.ServerMode).Returns(TbServerMode.Standalone);
            _calcService.Setup(c => c.UnifySmiles("c1ccccc1")).Returns("c1ccccc1");
            // InitFactory asks for this Kekulé form, and P5 reads it back from the factory.
            _calcService.Setup(c => c.UnifyToKekuleSmiles("c1ccccc1")).Returns("C1=CC=CC=C1");
            // Matches only a null second argument and the host basket object itself. A wrapper
            // passing its own basket object gets no set-up result, and the Verify in P5 counts
            // only calls made with the host basket.
            _calcService.Setup(c => c.CalculateParameter(MolWeightId, null, _basket.Object))
                .Returns(new TbData(new TbUnit("Mass", "g"), 46.07));
            _task.SetupGet(t => t.TbToken).Returns(token);
            // The one calc-service double serves as both the object catalog and the calc service
            // of the task.
            _task.SetupGet(t => t.ObjectCatalog).Returns(_calcService.Object);
            _task.SetupGet(t => t.CalcService).Returns(_calcService.Object);
            _basket.SetupGet(b => b.WorkTask).Returns(_task.Object);
            // Every basket holds ethanol, CCO, so the demo results below are worked from two
            // carbons and one oxygen.
            _basket.SetupGet(b => b.Chemical).Returns(Ethanol);
        }

        [Fact]
        public void P1_PluginCalculatorCalculatesForAChemical()
        {
            var factory = new MarshaledCalculatorFactory(new CarbonMassFractionFactory(), _families);
            // The wrapper returns ErrorLogInfo instead of a bool; Result carries the add-in's
            // return value.
            ErrorLogInfo init = factory.InitFactory(new ExTbInitTask(_task.Object));
            Assert.True(init.Result);
            // The add-in's calculator flags reach the wrapper unchanged.
            Assert.Equal(CalculatorFlags.Is3D, factory.CalculatorFlags);

            MarshaledCalculator calculator = factory.GetCalculator(new ExTbWorkTask(_task.Object));
            TbScalarData value = calculator.Calculate(new ExTbBasket(_basket.Object));

            Assert.Equal(("Mass fraction", "g/g"), (value.Unit.FamilyName, value.Unit.Unit));
            // Carbons("CCO") is 2 and the host reports 46.07 g, so the fraction is 2 × 12.011 /
            // 46.07, checked to six places.
            Assert.Equal(2 * 12.011 / 46.07, value.Value.Value, 6);
        }

        [Fact]
        public void P2_PluginProfilerGivesTheCategoriesOfAChemical()
        {
            var factory = new MarshaledProfilerFactory(new OxygenProfilerFactory(), _families);
            Assert.True(factory.InitFactory(new ExTbInitTask(_task.Object)).Result);
            Assert.Equal(TbCategoryType.Empiric, factory.ProfilerType);

            // CCO contains an O, so the profiler yields its single category, Contains oxygen.
            var categories = factory.GetProfiler(new ExTbWorkTask(_task.Object)).GetCategoriesOf(new ExTbBasket(_basket.Object));

            Assert.Equal(new[] { "Contains oxygen" }, categories);
        }

        [Fact]
        public void P3_PluginQsarPredictsWithValueAndMetadata()
        {
            var factory = new MarshaledQsarFactory(new LogKowQsarFactory(), _families);
            Assert.True(factory.InitFactory(new ExTbInitTask(_task.Object)).Result);
            MarshaledQsar qsar = factory.GetQsar(new ExTbWorkTask(_task.Object));

            var prediction = Assert.IsType<MarshaledPrediction>(qsar.Predict(new ExTbBasket(_basket.Object)));
            // With 2 carbons, −0.31 + 0.5 × 2 = 0.69.
            Assert.Equal(-0.31 + 0.5 * 2, prediction.Value.Value.Value, 6);
            Assert.Equal("demo regression", prediction.Metadata.StringMetadata["Model"]);

            // The add-in's bool result and out reason come back together as Result and
            // Explanation.
            ExplainedResult relevant = qsar.IsRelevantToChemical(new ExTbBasket(_basket.Object));
            Assert.True(relevant.Result);
            Assert.Equal("organic", relevant.Explanation);
        }

        [Fact]
        public void P4_PluginMetabolismGivesItsProducts()
        {
            var factory = new MarshaledMetabolismFactory(new AlcoholOxidationFactory(), _families);
            Assert.True(factory.InitFactory(new ExTbInitTask(_task.Object)).Result);
            MarshaledMetabolism metabolism = factory.GetMetabolism(new ExTbWorkTask(_task.Object));
            var basket = new ExTbBasket(_basket.Object);

            // CCO ends in CO, so the last character is dropped and =O appended, giving CC=O with
            // quantity 1.
            MetabolResult result = metabolism.GetProducts(basket, metabolism.AlternativeObserved(basket));

            Assert.Equal(new[] { "CC=O" }, result.Products);
            Assert.Equal(new float?[] { 1f }, result.ProductsQuantities);
        }

        [Fact]
        public void P5_HostServicesAndCancellationReachThePlugin()
        {
            // each of the host's modes, through 005's and 010's mappings alike, and its SMILES services reach the plug-in's catalog unchanged
            var factory = new CarbonMassFractionFactory();
            // The same add-in factory is initialised once per mode. HostMode is read from the
            // catalog, which is the calc-service double, so it follows each set-up.
            foreach (var mode in new[] { TbServerMode.Standalone, TbServerMode.Server, TbServerMode.Client })
            {
                _calcService.SetupGet(c => c.ServerMode).Returns(mode);
                Assert.True(new MarshaledCalculatorFactory(factory, _families).InitFactory(new ExTbInitTask(_task.Object)).Result);
                Assert.Equal(mode, factory.HostMode);
                // Converting to the add-in's server mode and back must return the mode it started
                // from.
                Assert.Equal(mode, RENDALOR.Toolbox.Interfaces.Extensions.ToTbObjectFlags.ToTbServerMode(Toolbox.AddIn.ScharedObjects.ApiTools.ToServerMode(mode)));
            }
            // The value returned by the UnifyToKekuleSmiles set-up for benzene.
            Assert.Equal("C1=CC=CC=C1", factory.Kekule);

            // the host's calculator info, asked with the host's own task, through the plug-in's catalog and calc service
            var molWeightInfo = new TbCalculatorInfo(TbObjectInfoFlags.Empty, new TbUnit("Mass", "g"), CalculatorFlags.None);
            _calcService.Setup(c => c.GetCalculatorInfo(MolWeightId, _task.Object)).Returns(molWeightInfo);
            // The set-up answers only the host's task object, so this call, made with the task the
            // add-in was given, succeeds only if it reaches the host with the host's own task.
            Assert.Same(molWeightInfo, factory.InitTask.ObjectCatalog.GetCalculatorInfo(MolWeightId, factory.InitTask));

            // the calculator's call into the host's calc service, with the host's own basket
            var calculator = new MarshaledCalculatorFactory(factory, _families).GetCalculator(new ExTbWorkTask(_task.Object));
            calculator.Calculate(new ExTbBasket(_basket.Object));
            // Times.Once holds only if the add-in's call reached CalculateParameter with the
            // host's basket object.
            _calcService.Verify(c => c.CalculateParameter(MolWeightId, null, _basket.Object), Times.Once);
            // Last is the calculator from the latest GetCalculator call, and Target is the basket
            // it was handed. Its WorkTask is the add-in's view of the task.
            ITbCalcService pluginCalcService = factory.Last.Target.WorkTask.CalcService;
            Assert.Same(molWeightInfo, pluginCalcService.GetCalculatorInfo(MolWeightId, factory.InitTask));
            ITbWorkTask workTask = factory.Last.Target.WorkTask;
            Assert.Same(molWeightInfo, pluginCalcService.GetCalculatorInfo(MolWeightId, workTask));
            Assert.Same(molWeightInfo, workTask.ObjectCatalog.GetCalculatorInfo(MolWeightId, workTask));
            var formatOptions = new Mock<IToolboxFormatOptions>().Object;
            _task.As<IToolboxTask>().SetupGet(t => t.FormatOptions).Returns(formatOptions);
            // FormatOptions exists only on IToolboxTask; ExTbWorkTask passes the host's object
            // through.
            Assert.Same(formatOptions, new ExTbWorkTask(_task.Object).FormatOptions);

            // profiling, metabolism and the domain check through the calc service get the host's own basket too
            var functionalGroupsId = new TbObjectId("Organic functional groups", Guid.Parse("0f6b2c1e-8d4a-4e7b-9c3f-2a1d5e6f7b80"), new Version(1, 0));
            var acetaldehyde = new Chemical(Guid.NewGuid(), ChemicalType.MonoConstituent, "CC=O");
            _calcService.Setup(c => c.GetCategoriesOf(functionalGroupsId, null, _basket.Object)).Returns(new[] { "Alcohol" });
            _calcService.Setup(c => c.GetMetabolites(functionalGroupsId, null, _basket.Object)).Returns(new[] { acetaldehyde });
            _calcService.Setup(c => c.CheckDomain(functionalGroupsId, _basket.Object)).Returns(TbDomainStatus.InDomain);
            // These set-ups also match only the host basket, while the add-in passes its own
            // Target.
            Assert.Equal(new[] { "Alcohol" }, pluginCalcService.GetCategoriesOf(functionalGroupsId, null, factory.Last.Target));
            Assert.Same(acetaldehyde, Assert.Single(pluginCalcService.GetMetabolites(functionalGroupsId, null, factory.Last.Target)));
            Assert.Equal(TbDomainStatus.InDomain, pluginCalcService.CheckDomain(functionalGroupsId, factory.Last.Target));

            // a cancelled host token stops the plug-in, in InitFactory too
            _cancel.Cancel();
            // Calculate checks the token before calling the host, so a cancelled source stops it
            // with OperationCanceledException.
            Assert.Throws<OperationCanceledException>(() => calculator.Calculate(new ExTbBasket(_basket.Object)));
            // During InitFactory the same exception is not rethrown. The wrapper returns a false
            // Result with the exception's message as the only log entry.
            ErrorLogInfo cancelled = new MarshaledCalculatorFactory(factory, _families).InitFactory(new ExTbInitTask(_task.Object));
            Assert.False(cancelled.Result);
            Assert.Equal(new OperationCanceledException().Message, cancelled.Log.Single());
        }

        [Fact]
        public void InitFactoryErrorsComeBackInTheLog()
        {
            // Broken makes the add-in throw from InitFactory, and the wrapper reports the message
            // in its log.
            var failing = new MarshaledCalculatorFactory(new CarbonMassFractionFactory { Broken = true }, _families);
            ErrorLogInfo info = failing.InitFactory(new ExTbInitTask(_task.Object));
            Assert.False(info.Result);
            Assert.Equal("configuration file missing", info.Log.Single());
            // Calling the wrapper's two-argument overload directly with a null task is expected to
            // throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => failing.InitFactory(new List<string>(), null));
        }

        [Fact]
        public void SetOptionsNeedsATunableObject()
        {
            var profiler = new MarshaledProfilerFactory(new OxygenProfilerFactory(), _families).GetProfiler(new ExTbWorkTask(_task.Object));
            // The oxygen profiler does not implement ITbObjectTunable, so SetOptions through its
            // wrapper throws. The calculator does implement it, so the options reach the last
            // CarbonMassFraction.
            Assert.Throws<InvalidOperationException>(() => profiler.SetOptions("strict"));

            var factory = new CarbonMassFractionFactory();
            var calculator = new MarshaledCalculatorFactory(factory, _families).GetCalculator(new ExTbWorkTask(_task.Object));
            calculator.SetOptions("3D");
            Assert.Equal("3D", factory.Last.Options);
        }

        private sealed class HostToken : ITbCancellationToken
        {
            private readonly CancellationToken _token;
            public HostToken(CancellationToken token) { _token = token; }
            public bool IsCancellationRequested => _token.IsCancellationRequested;
            public void ThrowIfCancellationRequested() => _token.ThrowIfCancellationRequested();
        }

        // ---- the add-in ----

        private abstract class DemoFactory : ITbObjectFactory
        {
            /// <summary>
            /// Each read builds a new id with a fresh Guid and the concrete type's name.
            /// </summary>
            public TbObjectId ObjectId => new TbObjectId(GetType().Name, Guid.NewGuid(), new Version(1, 0));
            public TbObjectFlags Flags => TbObjectFlags.IsThreadSafe;
            public TbObjectAbout ObjectAbout => new TbObjectAbout("demo", "tests", null, "tests", null, GetType().Name, null, null);
            /// <summary>
            /// Broken, InitTask, HostMode and Kekule are plain fields so tests can set or read them
            /// directly.
            /// </summary>
            public bool Broken;
            public ITbInitTask InitTask;
            public TbServerMode HostMode;
            public string Kekule;

            /// <summary>
            /// The token is checked first, so a cancelled init fails before the Broken check or any
            /// recording. InitTask, HostMode and Kekule are set only after both checks pass.
            /// </summary>
            public bool InitFactory(IList<string> errorLog, ITbInitTask initTask)
            {
                initTask.TbToken.ThrowIfCancellationRequested();
                if (Broken)
                    throw new InvalidOperationException("configuration file missing");
                InitTask = initTask;
                HostMode = initTask.ObjectCatalog.ServerMode;
                Kekule = initTask.ObjectCatalog.UnifyToKekuleSmiles("c1ccccc1");
                return true;
            }
        }

        /// <summary>
        /// Counts C and c characters, then subtracts one per Cl. The Split call yields one more
        /// piece than there are Cl matches, so −Length + 1 removes exactly the Cl count: CCO gives
        /// 2 − 1 + 1 = 2, and CCl gives 2 − 2 + 1 = 1.
        /// </summary>
        private static int Carbons(string smiles) => smiles.Count(c => c == 'C' || c == 'c') - smiles.Split("Cl").Length + 1;

        private sealed class CarbonMassFractionFactory : DemoFactory, ITbCalculatorFactory
        {
            public CarbonMassFraction Last;
            public TbScale ScaleDeclaration => TbScale.MassFraction;
            public CalculatorFlags CalculatorFlags => CalculatorFlags.Is3D;
            /// <summary>
            /// Each call replaces Last, so tests see only the newest calculator.
            /// </summary>
            public ITbCalculator GetCalculator(ITbWorkTask task) => Last = new CarbonMassFraction();
        }

        private sealed class CarbonMassFraction : ITbCalculator, ITbObjectTunable
        {
            public string Options;
            public ITbBasket Target;
            public void SetOptions(string newOptions) => Options = newOptions;
            public void Dispose() { }

            public TbScalarData Calculate(ITbBasket target)
            {
                // Target is stored before the cancellation check, so it is set even when Calculate
                // then throws.
                Target = target;
                target.WorkTask.TbToken.ThrowIfCancellationRequested();
                // The weight comes from the host through the work task's calc service, passing
                // this calculator's own target. P5 checks that it arrives as the host basket.
                TbScalarData weight = target.WorkTask.CalcService.CalculateParameter(MolWeightId, null, target);
                return new TbData(new TbUnit("Mass fraction", "g/g"), Carbons(target.Chemical.Smiles) * 12.011 / weight.Value);
            }
        }

        private sealed class OxygenProfilerFactory : DemoFactory, ITbProfilerFactory, ITbProfiler
        {
            public TbCategoryType ProfilerType => TbCategoryType.Empiric;
            public TbProfilingCategories AllCategories => new TbProfilingCategories(new[] { "Contains oxygen", "No oxygen" }, 1, true, null);
            public int? Hash => 1;
            public string GetLiteratureForCategory(string category) => null;
            /// <summary>
            /// The factory returns itself as the profiler, so no per-task state exists.
            /// </summary>
            public ITbProfiler GetProfiler(ITbWorkTask task) => this;
            public IEnumerable<string> GetCategoriesOf(ITbBasket target)
            {
                // The category depends only on whether the SMILES text contains an upper-case O.
                yield return target.Chemical.Smiles.Contains('O') ? "Contains oxygen" : "No oxygen";
            }
            public void Dispose() { }
        }

        private sealed class LogKowQsarFactory : DemoFactory, ITbQsarFactory, ITbQsar
        {
            public TbScale ScaleDeclaration => TbScale.EmptyRatioScale;
            public IReadOnlyList<QsarDescriptorInfo> XDescriptors => new QsarDescriptorInfo[0];
            public IReadOnlyList<string> EndpointLocation => new[] { "Physical Chemical Properties", "Partition Coefficient" };
            public TbQsarStatistics Statistics => null;
            public TbMetadata Metadata => null;
            public string AgreementInfo => null;
            public string ReportDisclaimer => null;
            public IReadOnlyList<ChemicalWithData> TrainingSet(ITbWorkTask task) => new ChemicalWithData[0];
            public IReadOnlyList<ChemicalWithData> GetTestSet(ITbWorkTask task) => new ChemicalWithData[0];
            public string QmrfLocation => null;
            public ITbQsar GetQsar(ITbWorkTask task) => this;
            public QsarFlags QsarFlags => QsarFlags.None;

            /// <summary>
            /// Calculate reuses Predict, so both give −0.31 + 0.5 × carbons.
            /// </summary>
            public TbScalarData Calculate(ITbBasket target) => Predict(target).Value;
            public ITbPrediction Predict(ITbBasket target) => new Prediction(new TbData(new TbUnit("", ""), -0.31 + 0.5 * Carbons(target.Chemical.Smiles)));
            public bool IsRelevantToChemical(ITbBasket chemical, out string reason)
            {
                // The reason is set to organic whether or not the chemical turns out relevant.
                reason = "organic";
                return Carbons(chemical.Chemical.Smiles) > 0;
            }
            public void Dispose() { }
        }

        private sealed class Prediction : ITbPrediction
        {
            public Prediction(TbData value) { Value = value; }
            public TbData Value { get; }
            /// <summary>
            /// Metadata is rebuilt on every read with a single Model entry.
            /// </summary>
            public TbMetadata Metadata => new TbMetadata(new Dictionary<string, string> { ["Model"] = "demo regression" }, null);
            public IReadOnlyDictionary<TbObjectId, TbData> XDescriptorsValues => null;
        }

        private sealed class AlcoholOxidationFactory : DemoFactory, ITbMetabolismFactory, ITbMetabolism
        {
            public MetabolismFlags MetabolismType => MetabolismFlags.Observed;
            public string ProductName => "aldehyde";
            public ITbMetabolism GetMetabolism(ITbWorkTask task) => this;
            /// <summary>
            /// Only alternative 0 exists, and GetProducts ignores the value it is given.
            /// </summary>
            public int AlternativeObserved(ITbBasket target) => 0;
            public MetabolResult GetProducts(ITbBasket target, int alternativeObserved)
            {
                var smiles = target.Chemical.Smiles;
                // Only SMILES ending in CO are treated as primary alcohols. Any other input gets a
                // result carrying the no primary alcohol message instead of products.
                return smiles.EndsWith("CO")
                    ? new MetabolResult(0f, new[] { smiles.Substring(0, smiles.Length - 1) + "=O" }, new float?[] { 1f })
                    : new MetabolResult("no primary alcohol");
            }
            public void Dispose() { }
        }
    }
}
