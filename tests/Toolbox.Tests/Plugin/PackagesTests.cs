/*
 * Checks the plug-in helpers with a molecular mass calculator and with mocks or nulls where the
 * host would hand in tasks and structures. It covers a calculator wrapped as a plug-in factory and
 * plug-ins whose config files need a plug-in header. It also covers parsing of about files and a
 * QSAR model whose sections are written with the data contract serializer under one root. Those
 * sections are read back into designation, statistics and training rows. Save and Read build and
 * take apart that document. Chemical builds training chemicals, Write puts files in a temporary
 * folder, and Basket mocks the structure a calculator reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Moq;
using RENDALOR.MolGraph.Facades;
using RENDALOR.StructureMap;
using RENDALOR.Toolbox;
using RENDALOR.Toolbox.Extensions;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.Toolbox.Qsars.Serialization.Common;
using RENDALOR.Toolbox.Qsars.Serialization.Regression;
using RENDALOR.Toolbox.TbObjectToFactoryWrappers;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Units;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using StructureMap;
using Toolbox.General.Objects;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// P6-P8: 009's helpers: an in-process calculator offered to the host as a plug-in factory, plug-ins configured by files with
    /// about files, and a QSAR model's sections written to XML and read back. The host's side is doubles of what it hands in.
    /// </summary>
    public class PackagesTests : IDisposable
    {
        /// <summary>
        /// Identity given to every MolecularMass, and written as ModuleGuid into the config
        /// headers.
        /// </summary>
        private static readonly Guid MassGuid = Guid.Parse("0c7d8e51-4b0a-4f8e-9c5e-2a1f6d3b7e90");
        /// <summary>
        /// The shared unit container's family group; its units are compared both by instance and by
        /// value.
        /// </summary>
        private readonly IFamilyGroup Group = UnitsContainer.Group;
        /// <summary>
        /// A temporary folder for each test instance, since xUnit builds one instance per test;
        /// Dispose deletes it with its contents.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("packages").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public void P6_BuiltInCalculatorWorksAsAPluginFactory()
        {
            // Wraps the in-process calculator, working in grams, as a plug-in factory.
            var factory = new TbObjectCalculatorFactory(new MolecularMass(Group.Unit("Mass", "g")));

            Assert.Equal(("Molecular mass", MassGuid, new Version(2, 1)), (factory.ObjectId.Caption, factory.ObjectId.Guid, factory.ObjectId.Version));
            Assert.Equal(TbObjectFlags.WorkWithTautomericSets | TbObjectFlags.IsThreadSafe, factory.Flags);
            Assert.Equal((CalculatorFlags)0, factory.CalculatorFlags);
            var scale = Assert.IsType<TbRatioScale>(factory.ScaleDeclaration);
            Assert.Equal((TbScale.Mass.Identity, "g"), (scale.Identity, scale.BaseUnit));
            // Initialising with no arguments and a mocked task succeeds.
            Assert.True(factory.InitFactory(new List<string>(), new Mock<IInitTask>().Object));

            TbScalarData value = factory.GetCalculator(new Mock<IToolboxTask>().Object).Calculate(Basket("CCO"));

            Assert.Equal(("Mass", "g"), (value.Unit.FamilyName, value.Unit.Unit));
            // Ethanol (C2H6O) weighs about 46.07 g, compared to one decimal place.
            Assert.Equal(46.07, value.Value.Value, 1);
        }

        [Fact]
        public void P7_FileConfiguredPluginGivesItsFactoriesWithTheAboutFile()
        {
            // The header must be in the data contract namespace to be recognised, and the Unit
            // element beside it sets the calculator's unit.
            string config = Write("mass.config",
                "<Plugin><PluginConfigHeader xmlns=\"http://schemas.datacontract.org/2004/07/RENDALOR.Toolbox.General.Metadata\">" +
                "<ModuleGuid>" + MassGuid + "</ModuleGuid><ModuleName>Mass in milligrams</ModuleName></PluginConfigHeader><Unit>mg</Unit></Plugin>");
            // The main labels are written in mixed case, and Source is not a main label, so it
            // becomes additional info.
            Write("mass.about", "NAME=Molecular mass\nDescription=Sum of the atomic masses\nAUTHORS=QSAR team\nURL=https://example.org/mass\nSource=IUPAC 2013 atomic weights");
            var plugin = new MassPlugin(Group);

            Assert.True(plugin.CanHandleThis(config, out string caption));
            Assert.Equal("Mass in milligrams", caption);
            var factory = Assert.IsAssignableFrom<ITbCalculatorFactory>(Assert.Single(plugin.GetFactories(config)));

            TbObjectAbout about = factory.ObjectAbout;
            Assert.Equal(("Molecular mass", "Sum of the atomic masses", "QSAR team", "https://example.org/mass"), (about.Name, about.Description, about.Authors, about.Url));
            var extra = Assert.Single(about.AdditionalInfo);
            Assert.Equal(("Source", "IUPAC 2013 atomic weights"), (extra.Label, extra.Value));
            // The calculator works in milligrams, so about 46070 divided by 1000 gives 46.07 g
            // again.
            Assert.Equal(46.07, factory.GetCalculator(null).Calculate(Basket("CCO")).Value.Value / 1000, 1);
        }

        [Fact]
        public void OnlyFilesWithAPluginHeaderAreTakenAsPluginConfigs()
        {
            // the same header rule for a plug-in giving toolbox objects, which it builds with the host's container
            var plugin = new MassObjects();
            string config = Write("mass.config", "<PluginConfigHeader xmlns=\"http://schemas.datacontract.org/2004/07/RENDALOR.Toolbox.General.Metadata\">" +
                "<ModuleGuid>" + MassGuid + "</ModuleGuid><ModuleName>Mass</ModuleName></PluginConfigHeader>");
            Assert.True(plugin.CanHandleThis(config, out string caption));
            Assert.Equal("Mass", caption);
            Assert.Equal(Group.Unit("Mass", "g"), Assert.IsAssignableFrom<IToolboxCalculator>(Assert.Single(plugin.GetObjects(config, StructureMapContainer.Container))).Unit);

            // Plain text, XML without the header and a missing file are all refused, each without
            // an exception.
            Assert.False(plugin.CanHandleThis(Write("notes.txt", "ModuleName=Mass"), out _));
            Assert.False(plugin.CanHandleThis(Write("other.xml", "<Settings><ModuleName>Mass</ModuleName></Settings>"), out _));
            Assert.False(plugin.CanHandleThis(Path.Combine(_folder, "missing.config"), out _));
        }

        [Fact]
        public void AboutFileTakesMainLabelsInAnyCaseAndKeepsTheRestAsAdditional()
        {
            // Each line is split at its first '=' only, so the description keeps its own '=', and
            // a line without '=' is dropped.
            string file = Write("calc.about", "description=Counts = atoms\nno separator here\nDONATOR=OASIS\nDisclaimer2=Use with care\nVersion=3");

            ToolboxObjectAbout about = AboutFileParser.ParseAboutFile(file, "https://example.org/help");

            // Name is absent and comes back empty, and the help file is the second argument.
            Assert.Equal(("Counts = atoms", "OASIS", "", "https://example.org/help"), (about.Description, about.Donator, about.Name, about.HelpFile));
            // a main label with a number at its end is still a main label: only "Version" is additional
            Assert.Equal(new[] { "Version" }, about.AdditionalInfo.Select(a => a.Label));
            // A file with only main labels gives no additional info.
            Assert.Empty(AboutFileParser.ParseAboutFile(Write("plain.about", "NAME=x"), null).AdditionalInfo);
        }

        [Fact]
        public void P8_QsarModelGoesToXmlAndBack()
        {
            var lc50 = new RigidPath(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50" });
            var description = new Description(new[] { new MetaDText("Organism", "Pimephales promelas") },
                new[] { new MeasuredData("Duration", new ToolboxData(96, DataQualifier.None, Group.Unit("h"))) });
            var training = new QsarTrainingSetSerializable
            {
                Information = "Fathead minnow, flow-through",
                ChemicalSet = new QsarSetSerializable { Chemical("64-17-5", "Ethanol", "CCO", 14200), Chemical("108-95-2", "Phenol", "Oc1ccccc1", 32) }
            };
            // The general info, designation, endpoint, statistics and training set each become one
            // child of the QSAR root.
            XDocument model = Save(new ToolboxQsarGeneralInfo { Name = "Fish LC50 from molecular mass", Type = "Regression" },
                new ToolboxQsarDesignation(lc50, description),
                new ToolboxQsarEndpoint { Name = "LC50", Units = "mg/L", Species = "Pimephales promelas" },
                new ToolboxRegressionStatistics { TrainingSetCount = 2, TrainingSetDataCount = 2, R2 = 0.81, FisherThreshold = 4.35 },
                training);

            // The CAS is kept as text, a unit is written as its family's code and its unit joined
            // by ^, and the Fisher threshold goes into Fisher_tab.
            var chemical = model.Root.Element("TrainingSet").Element("ChemicalSet").Elements("Chemical").First();
            Assert.Equal("64-17-5", chemical.Element("Cas").Value);
            Assert.Equal(Group.Unit("mg/L").Family.InvCode + "^mg/L", chemical.Element("EndpointData").Descendants("Unit").Single().Value);
            Assert.Equal("4.35", model.Root.Element("Statistic").Element("Fisher_tab").Value);

            // Each section is found again by its own data contract, wherever it sits under the
            // root.
            Assert.Equal("Fish LC50 from molecular mass", Read<ToolboxQsarGeneralInfo>(model).Name);
            Assert.Equal("Pimephales promelas", Read<ToolboxQsarEndpoint>(model).Species);
            var statistics = Read<ToolboxRegressionStatistics>(model);
            Assert.Equal((2, 0.81), (statistics.TrainingSetCount, statistics.R2));

            IDesignation designation = Read<ToolboxQsarDesignation>(model).CreateDesignationFromXml();
            Assert.Equal(lc50, designation.RigidPath);
            Assert.Equal("Pimephales promelas", designation.Description.StringDescription["Organism"].Value);
            IDataMetaData duration = designation.Description.ValueDescription["Duration"];
            Assert.Equal((96d, Group.Unit("h")), (duration.Value, duration.Unit));

            // Each chemical expands into rows, and the CAS 64-17-5 becomes the number 64175.
            var rows = Read<QsarTrainingSetSerializable>(model).ChemicalSet.SelectMany(c => c.ToApiChemicalWithData()).ToList();
            Assert.Equal(new[] { 64175, 108952 }, rows.Select(r => r.CasNumber));
            Assert.Equal(new[] { "Phenol" }, rows[1].ChemicalNames);
            Assert.Equal("Oc1ccccc1", rows[1].Smiles);
            TbData mass = Assert.Single(rows[1].XValues).Data;
            // The descriptor value is the mass the Chemical helper computed, in grams.
            Assert.Equal(("Mass", "g", MoleculeAnalyser.GetMolecularMass("Oc1ccccc1")), (mass.Unit.FamilyName, mass.Unit.Unit, mass.Value.Value));
            Assert.Equal(("Mass concentration", "mg/L", 32d), (rows[1].YValue.Data.Unit.FamilyName, rows[1].YValue.Data.Unit.Unit, rows[1].YValue.Data.Value.Value));
        }

        [Fact]
        public void TrainingChemicalGivesARowForEachCombinationOfItsValues()
        {
            // two measured LC50 values and two values of the descriptor: every pairing is a row
            var chemical = Chemical("50-00-0", "Formaldehyde", "C=O", 24.1, 26.5);
            // A second mass value for the same descriptor, so two endpoint values times two
            // descriptor values give four rows.
            chemical.CalculatorsData[0].DataList.Add(new SerializableScalarData(Group.Unit("Mass", "g"), 31.0));
            var rows = chemical.ToApiChemicalWithData().ToList();
            // Endpoint values vary slowest and descriptor values fastest, and 30.03 is
            // formaldehyde's mass rounded to two places.
            Assert.Equal(new[] { (24.1, 30.03), (24.1, 31.0), (26.5, 30.03), (26.5, 31.0) },
                rows.Select(r => (r.YValue.Data.Value.Value, Math.Round(r.XValues.Single().Data.Value.Value, 2))));
            Assert.All(rows, r => Assert.Equal(50000, r.CasNumber));

            // a chemical without a valid CAS keeps CAS 0; a value without a unit gives no data
            chemical.Cas = "50-00-1";
            // 50-00-1 fails the CAS check digit: 5×4 + 0×3 + 0×2 + 0×1 = 20, whose last digit 0 is
            // not 1.
            Assert.All(chemical.ToApiChemicalWithData(), r => Assert.Equal(0, r.CasNumber));
            var noUnit = new SerializableScalarData(null, 5);
            Assert.False(noUnit.IsValid());
            Assert.Null(noUnit.ToTbScalarData());
            Assert.False(new SerializableScalarData(Group.Unit("mg/L"), null).IsValid());
        }

        [Fact]
        public void DesignationReadsSparseAndOlderFiles()
        {
            // a designation with only its path reads back with an empty description
            var xml = XDocument.Parse("<QSAR><Designation><RigidPath><NodeName>Ecotoxicological Information</NodeName><NodeName>LC50</NodeName></RigidPath></Designation></QSAR>");
            IDesignation sparse = Read<ToolboxQsarDesignation>(xml).CreateDesignationFromXml();
            Assert.Equal(new[] { "Ecotoxicological Information", "LC50" }, sparse.RigidPath);
            Assert.Empty(sparse.Description.StringDescription);
            Assert.Empty(sparse.Description.ValueDescription);

            // a value kept without its name (older files) is the duration; "<OR>" parts are several values of one entry
            var unnamed = new XmlValueDescription(new IDataMetaData[] { new MeasuredData(new ScalarData(48, Group.Unit("h"))) });
            // The value without a name comes back named Duration, with its value of 48.
            IDataMetaData duration = Assert.Single(unnamed.GetAsObjects());
            Assert.Equal(("Duration", 48d), (duration.Name, duration.Value));
            // the formatter builds value metadata only: a value kept as another type is refused
            var other = new MemoryStream();
            // A serialized List<string> is stored base64-encoded where a measured value is
            // expected.
            new BinaryFormatter().Serialize(other, new List<string> { "Duration" });
            var foreign = new XmlValueDescription { new XmlValueMetaData { Name = "Duration", MeasuredDataSerialized = Convert.ToBase64String(other.ToArray()) } };
            Assert.Throws<SerializationException>(() => foreign.GetAsObjects());
            // The <OR> separator gives a multi-value string metadata with the parts trimmed.
            var organisms = Assert.IsType<MultiValueStringMetaData>(new XmlStringMetaData { Name = "Organism", Value = "Danio rerio <OR> Oryzias latipes" }.GetAsObject());
            Assert.Equal(new[] { "Danio rerio", "Oryzias latipes" }, organisms.Values);
        }

        [Fact]
        public void QsarAboutTakesMissingEntriesFromTheDefaultsAndFindsItsHelpBesideTheModel()
        {
            var about = new ToolboxQsarAboutInfo
            {
                Name = "Fish LC50", Authors = "", HelpFile = "lc50.pdf",
                AdditionalInfo = new XmlAdditionalTextPairs { new XmlTextPair { Label = "Source", Value = "EPA fathead minnow" } }
            };
            // Only empty entries are filled: Name stays, while the empty Authors and the unset Url
            // take the defaults. An additional pair keeps its own value when its label already
            // exists, and default pairs with new labels are appended.
            about.FillEmptyProperties(new XmlAboutInfo
            {
                Name = "QSAR", Authors = "QSAR team", Url = "https://example.org/qsar",
                AdditionalInfo = new XmlAdditionalTextPairs { new XmlTextPair { Label = "Source", Value = "none" }, new XmlTextPair { Label = "Reviewed", Value = "2020" } }
            });
            Assert.Equal(("Fish LC50", "QSAR team", "https://example.org/qsar"), (about.Name, about.Authors, about.Url));
            Assert.Equal(new[] { ("Source", "EPA fathead minnow"), ("Reviewed", "2020") }, about.AdditionalInfo.Select(p => (p.Label, p.Value)));

            // FixFilePaths turns the help file name into a path in the given folder when the file
            // is there, and throws ArgumentException when it is missing.
            Write("lc50.pdf", "%PDF-1.4");
            about.FixFilePaths(_folder);
            Assert.Equal(Path.Combine(_folder, "lc50.pdf"), about.HelpFile);
            Assert.Throws<ArgumentException>(() => new XmlAboutInfo { HelpFile = "missing.pdf" }.FixFilePaths(_folder));
        }

        private QsarChemicalSerializable Chemical(string cas, string name, string smiles, params double[] lc50)
        {
            // One mass descriptor value computed from the SMILES, and one endpoint value in mg/L
            // for each LC50 given.
            var mass = new QsarDescriptorDataValueListSerializable { new SerializableScalarData(Group.Unit("Mass", "g"), MoleculeAnalyser.GetMolecularMass(smiles)) };
            var endpoint = new QsarDescriptorDataValueListSerializable();
            endpoint.AddRange(lc50.Select(v => new SerializableScalarData(Group.Unit("mg/L"), v)));
            return new QsarChemicalSerializable
            {
                Cas = cas, ChemNames = new QsarChemicalNamesListSerializable(new[] { name }), Smiles = smiles,
                CalculatorsData = new QsarDescriptorListSerializable { new QsarDescriptorSerializable { DataList = mass } },
                EndpointData = new QsarDescriptorSerializable { DataList = endpoint }
            };
        }

        /// <summary>The model's sections, each written by its data contract, under one root.</summary>
        private static XDocument Save(params object[] sections)
        {
            var root = new XElement("QSAR");
            foreach (var section in sections)
            {
                // Each section is written into a document of its own, so it arrives as one root
                // element. Re-parsing the root gives a document cut loose from the writers.
                var part = new XDocument();
                using (var writer = part.CreateWriter())
                    new DataContractSerializer(section.GetType()).WriteObject(writer, section);
                root.Add(part.Root);
            }
            return XDocument.Parse(root.ToString());
        }

        private static T Read<T>(XDocument model)
        {
            var serializer = new DataContractSerializer(typeof(T));
            // Takes the first section whose root element name and namespace match T's data
            // contract, and throws when none does.
            var section = model.Root.Elements().First(e => serializer.IsStartObject(e.CreateReader()));
            return (T)serializer.ReadObject(section.CreateReader());
        }

        private string Write(string name, string text)
        {
            string file = Path.Combine(_folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        private static IWorkBasket Basket(string smiles)
        {
            // Structure and TargetStructure return the same mock, and MolecularMass reads
            // Structure only.
            var structure = new Mock<IStructure>();
            structure.SetupGet(s => s.RSmiles).Returns(smiles);
            var basket = new Mock<IWorkBasket>();
            basket.SetupGet(b => b.Structure).Returns(structure.Object);
            basket.SetupGet(b => b.TargetStructure).Returns(structure.Object);
            return basket.Object;
        }

        /// <summary>An in-process calculator as a plug-in writes it: the molecular mass of the basket's structure.</summary>
        private sealed class MolecularMass : ToolboxObject, IToolboxCalculator
        {
            private readonly ITbObjectAbout _about;

            /// <summary>
            /// The optional arguments set the remaining calculator properties, and a create error
            /// is recorded through the base class.
            /// </summary>
            public MolecularMass(IUnitInfo unit, ITbObjectAbout about = null, bool experimental = false, bool is3D = false, string createError = null)
                : base("Molecular mass", MassGuid, new Version(2, 1), false, true, true)
            {
                Unit = unit;
                _about = about;
                IsExperimental = experimental;
                Is3D = is3D;
                if (createError != null)
                    AddCreateErrors(createError);
            }

            public bool Is3D { get; }
            public bool IsExperimental { get; }
            public bool IsCacheable => true;
            public IUnitInfo Unit { get; }
            /// <summary>
            /// Without an about argument, the base's about info is used.
            /// </summary>
            public override ITbObjectAbout AboutInfo => _about ?? base.AboutInfo;

            public IScalarData Calculate(IWorkBasket target)
            {
                // The mass is taken in the family's base unit, then converted to the calculator's
                // unit, so in milligrams 46.07 becomes about 46070.
                var grams = new ScalarData(MoleculeAnalyser.GetMolecularMass(target.Structure.RSmiles), Unit.Family.BaseUnit);
                return grams.ConvertScalar(Unit, "");
            }
        }

        /// <summary>A plug-in configured by files: one mass calculator per config file, in the file's unit, with the about file beside it.</summary>
        private sealed class MassPlugin : FileConfigurableFactoriesFactory
        {
            private readonly IFamilyGroup _group;

            public MassPlugin(IFamilyGroup group)
            {
                _group = group;
            }

            public override bool CanHandleThis(string filename, out string caption)
            {
                // The caption is the header's ModuleName, or null when the file has no plug-in
                // header.
                bool isConfig = IsPluginConfig(filename, out var header);
                caption = header?.ModuleName;
                return isConfig;
            }

            public override IEnumerable<ITbObjectFactory> GetFactories(string filename)
            {
                // This runs only when the factories are enumerated. The config and the about file
                // with the same name are read then, and the config must have a Unit element under
                // its root.
                string unit = System.Xml.Linq.XElement.Load(filename).Element("Unit").Value;
                var about = AboutFileParser.ParseAboutFile(Path.ChangeExtension(filename, ".about"), null);
                yield return new TbObjectCalculatorFactory(new MolecularMass(_group.Unit("Mass", unit), about));
            }
        }

        /// <summary>A plug-in configured by files that gives toolbox objects: a mass calculator in grams per config file.</summary>
        private sealed class MassObjects : FileConfigurableToolboxObjectFactory
        {
            public override bool CanHandleThis(string filename, out string caption)
            {
                bool isConfig = IsPluginConfig(filename, out var header);
                caption = header?.ModuleName;
                return isConfig;
            }

            public override IEnumerable<IToolboxObject> GetObjects(string filename, IContainer container)
            {
                // The unit comes from the container's family group, not from the test's Group.
                yield return new MolecularMass(container.GetInstance<IFamilyGroup>().Unit("Mass", "g"));
            }
        }
    }
}
