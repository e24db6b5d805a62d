/*
 * Tests the units library and the data types built on it against one shared StructureMap
 * container. UnitsContainer adds the units registry to that container once, and every test then
 * gets its unit family group from it. The tests look units up by text and convert values between
 * them. They format, aggregate and parse measured values, and they serialize units, sort criteria
 * and conversion options and read them back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using RENDALOR.StructureMap;
using RENDALOR.ToolboxServer.UOM;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Options;
using Toolbox.Docking.Api.Units;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Helper;
using Toolbox.General.Tools;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The container configured with the units registry, as the program does at start.</summary>
    internal static class UnitsContainer
    {
        /// <summary>
        /// Guards the one-time registry setup when test classes run in parallel and read Group at
        /// the same time.
        /// </summary>
        private static readonly object Lock = new object();
        private static bool _configured;

        public static IFamilyGroup Group
        {
            get
            {
                lock (Lock)
                {
                    // Without this flag, every read would add the registry to the shared container
                    // again.
                    if (!_configured)
                    {
                        StructureMapContainer.Container.Configure(x => x.AddRegistry(new UnitsDefaultsRegistry()));
                        _configured = true;
                    }
                }
                // Resolved outside the lock: once _configured is set, the container alone supplies
                // the instance.
                return StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            }
        }
    }

    /// <summary>Jobs G1-G6 of the data model over the units library, and the units' rules they rest on.</summary>
    public class UnitsTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test reads Group, and only the
        /// first read configures the container.
        /// </summary>
        private readonly IFamilyGroup Group = UnitsContainer.Group;

        [Fact]
        public void G1_MeasuredDataKeepsValueUnitAndQualifier()
        {
            var description = new Description();
            // The two names differ only in case, and 4 d equals 96 h.
            description.AddNumericalMetaData("Duration", new ToolboxData(96, DataQualifier.Greater, Group.Unit("h")));
            description.AddNumericalMetaData("duration", new ToolboxData(4, DataQualifier.Greater, Group.Unit("d")));

            // A single entry remains, reporting 96 h under the first name, so the second,
            // case-insensitive duplicate adds no entry of its own.
            IDataMetaData duration = Assert.Single(description.ValueDescription.Values);
            Assert.Equal(("Duration", 96d, DataQualifier.Greater), (duration.Name, duration.Value.Value, duration.Qualifier));
            Assert.Equal(Group.Unit("Time", "h"), duration.Unit);
        }

        [Fact]
        public void G2_ConvertsWithinAFamilyAndRefusesAcrossFamilies()
        {
            // The three conversions exercise a pure factor (1000 mg/L → 1 g/L), an offset (25 +
            // 273.15 K) and a time factor (2 × 3600 s).
            Assert.Equal(1, Convert(1000, "mg/L", "g/L").Value.Value, 12);
            Assert.Equal(298.15, Convert(25, "°C", "K").Value.Value, 12);
            Assert.Equal(7200, Convert(2, "h", "s").Value.Value, 12);
            // Mass concentration and temperature are different families, so the conversion yields
            // null instead of a number.
            Assert.Null(Convert(1000, "mg/L", "°C"));
        }

        private IData Convert(double value, string from, string to)
        {
            // Wraps the value with no qualifier in the source unit and converts it to the target
            // unit.
            return new ToolboxData(value, DataQualifier.None, Group.Unit(from)).ConvertData(Group.Unit(to), "");
        }

        [Fact]
        public void G3_FormatsARangeAsTheOptionsSay()
        {
            var options = new ToolboxFormatOptions(CultureInfo.InvariantCulture) { RangeSeparator = " to " };
            // The main value is null, so only the bounds 1.5 and 25 are formatted, joined by the
            // configured separator.
            var range = new ToolboxData(null, DataQualifier.None, Group.Unit("mg/L"), 1.5, DataQualifier.None, 25, DataQualifier.None);
            Assert.Equal("1.5 to 25 mg/L", range.DataPointText(options, "", out string unit));
            Assert.Equal("mg/L", unit);

            var preferGramsPerLitre = new ConversionsOptions();
            preferGramsPerLitre.Add(Group.Unit("mg/L").Family, Group.Unit("g/L"));
            options.Conversion = preferGramsPerLitre;
            // With g/L preferred for the family, each bound is divided by 1000: 1.5 → 0.0015 and
            // 25 → 0.025.
            Assert.Equal("0.0015 to 0.025 g/L", range.DataPointText(options, "", out unit));

            // a scalar keeps its qualifier, as it is and in the preferred unit
            var belowLimit = new ScalarData(0.0123456, DataQualifier.Lower, Group.Unit("mg/L"));
            // Three significant digits are kept: 0.0123456 → 0.0123, and the Lower qualifier
            // prints as "<".
            Assert.Equal("<0.0123 mg/L", belowLimit.ScalarToText(new ToolboxFormatOptions(CultureInfo.InvariantCulture), "", out unit));
            var preferMicrograms = new ConversionsOptions();
            preferMicrograms.Add(Group.Unit("mg/L").Family, Group.Unit("µg/L"));
            options.Conversion = preferMicrograms;
            // In µg/L the same value is 12.3456, which gives 12.3.
            Assert.Equal("<12.3 µg/L", belowLimit.ScalarToText(options, "", out unit));
            Assert.Equal("<3 d", new ScalarData(3, DataQualifier.Lower, Group.Unit("d")).ToString());
        }

        [Fact]
        public void G4_AggregatesMeanMedianModeAndConfidenceRange()
        {
            // 0.002 g/L is 2 mg/L, so the values in mg/L are 1, 2, 2 and 7, and the results come
            // out in mg/L.
            var data = new List<IScalarData>
            {
                new ScalarData(1, Group.Unit("mg/L")), new ScalarData(2, Group.Unit("mg/L")),
                new ScalarData(0.002, Group.Unit("g/L")), new ScalarData(7, Group.Unit("mg/L"))
            };
            // Mean (1 + 2 + 2 + 7) / 4 = 3, median of the middle pair (2 + 2) / 2 = 2, and mode 2
            // because it occurs twice.
            Assert.Equal(3, ToolboxGeneralDataTools.AggregateData(data, DataAggregationType.ArithmeticMean, "").Value.Value, 9);
            Assert.Equal(2, ToolboxGeneralDataTools.AggregateData(data, DataAggregationType.Median, "").Value.Value, 9);
            Assert.Equal(2, ToolboxGeneralDataTools.AggregateData(data, DataAggregationType.Mode, "").Value.Value, 9);
            Assert.Equal(Group.Unit("mg/L"), ToolboxGeneralDataTools.AggregateData(data, DataAggregationType.Median, "").Unit);

            // mean 2, s = 1, t(0.975; 2) = 4.302653: 2 ± 4.302653 * sqrt(1 + 1/3)
            ToolboxGeneralDataTools.AggregateValues(out double? mean, out double? min, out double? max, 0.95,
                new List<double?> { 1, 2, 3 }, DataAggregationType.ArithmeticMean);
            Assert.Equal(2, mean.Value, 9);
            // sqrt(4/3) ≈ 1.1547 and 4.302653 × 1.1547 ≈ 4.968275, so the range is about −2.968 to
            // 6.968.
            Assert.Equal(2 - 4.968275, min.Value, 4);
            Assert.Equal(2 + 4.968275, max.Value, 4);
        }

        [Fact]
        public void G6_GroupingByFamilyPutsMassConcentrationsTogether()
        {
            var units = new[] { Group.Unit("mg/L"), Group.Unit("g/L"), Group.Unit("°C") };
            // GroupBy keeps first-seen order, so the mass concentration group comes first and °C
            // forms the second group.
            var groups = units.GroupBy(u => new SortCriteria(u.Family, 1, 1).Family).ToList();

            Assert.Equal(2, groups.Count);
            Assert.Equal(new[] { "mg/L", "g/L" }, groups[0].Select(u => u.Unit));

            var serializer = new DataContractSerializer(typeof(SortCriteria));
            var stream = new MemoryStream();
            // Written from g/L, the criteria's family still equals mg/L's family because both
            // units share it.
            serializer.WriteObject(stream, new SortCriteria(units[1].Family, 3, 4));
            stream.Position = 0;
            var read = (SortCriteria)serializer.ReadObject(stream);
            Assert.Equal(units[0].Family, read.Family);
            // The two numbers passed to the constructor, 3 and 4, appear in the text after the
            // family name.
            Assert.Equal("Mass concentration [Ch 3/data 4]", read.ToString());
        }

        [Fact]
        public void MassToMoles_TakesTheMolecularWeightGivenOrOfTheStructure()
        {
            var preferMolar = new ConversionsOptions();
            preferMolar.Add(Group.Unit("mg/L").Family, Group.Unit("mmol/L"));
            // 4.607 mg/L with a weight of 46.07 gives 4.607 / 46.07 = 0.1 mmol/L.
            var withWeight = new DataWithMolWeight(46.07, 4.607, Group.Unit("mg/L"));

            // The preferred molar unit for the family selects the target unit, and the weight on
            // the data drives the conversion.
            var converted = withWeight.ConvertData(preferMolar, "CCO");
            Assert.Equal(Group.Unit("mmol/L"), converted.Unit);
            Assert.Equal(0.1, converted.MeanValue.Value, 12);

            // without a weight, the molecular mass of the structure's SMILES
            var scalar = new ScalarData(4.607, Group.Unit("mg/L"));
            // The weight computed from the structure is not exactly 46.07, so only three decimals
            // are compared.
            Assert.Equal(0.1, scalar.ConvertScalar(Group.Unit("mmol/L"), "CCO").Value.Value, 3);
            // With no structure there is no weight, and the converted value is null.
            Assert.Null(scalar.ConvertScalar(Group.Unit("mmol/L"), null).Value);
        }

        /// <summary>
        /// Adds a fixed molecular weight through IDataWithMolWeight so that conversions can use it
        /// instead of one computed from a structure.
        /// </summary>
        private class DataWithMolWeight : ToolboxData, IDataWithMolWeight
        {
            public DataWithMolWeight(double molWeight, double value, IUnitInfo unit) : base(value, DataQualifier.None, unit)
            {
                MolWeight = molWeight;
            }

            public double? MolWeight { get; }
        }

        [Fact]
        public void UnitLookup_ByExpressionFactorsOffsetsAndLogarithms()
        {
            Assert.Equal("Molar concentration", Group.Unit("mol/l").FamilyName);
            Assert.Equal("Mass fraction", Group.Unit("weight %").FamilyName);
            Assert.Equal("Mole fraction", Group.Unit("mole %").FamilyName);
            Assert.Equal("Distance", Group.Unit("m").FamilyName);
            Assert.Equal("Molar concentration", Group.Unit("M").FamilyName);
            // Lookup ignores case and spaces around the slash, and both spellings resolve to the
            // same unit instance.
            Assert.Equal(Group.Unit("mg/L"), Group.Unit("MG / l"));
            Assert.Null(Group.Unit("furlong"));
            Assert.True(Group.Time.Unit("Days", out IUnitInfo days));
            // 48 h ÷ 24 = 2 days.
            Assert.Equal(2, Group.Unit("h").ConvertTo(48, days).Value, 12);
            // 30 × 9/5 + 32 = 86 °F.
            Assert.Equal(86, Group.Unit("°C").ConvertTo(30, Group.Unit("°F")).Value, 9);

            // -log(mol/L) reverses the order of values: min and max swap
            var pM = Group.Unit("-log(mol/L)");
            // 1 mmol/L is 10⁻³ mol/L, and −log₁₀ of that is 3.
            Assert.Equal(3, Group.Unit("mmol/L").ConvertTo(1, pM).Value, 12);
            Assert.True(pM.Operations.HasFlag(UnitFormatOptions.Negative));
            var range = new ToolboxConverData { MinValue = 3, MaxValue = 2, Unit = pM, MinQualifier = DataQualifier.GreaterOrEqual };
            // For this negative unit the bounds are swapped, and the GreaterOrEqual qualifier
            // moves from the minimum to the maximum as LessOrEqual.
            range.CheckOrderOfValues(Group.Unit("mmol/L"));
            Assert.Equal(2, range.MinValue);
            Assert.Equal(3, range.MaxValue);
            Assert.Equal(DataQualifier.LessOrEqual, range.MaxQualifier);
            Assert.Equal(DataQualifier.None, range.MinQualifier);
        }

        [Fact]
        public void ConversionOptions_RoundTripThroughJsonWithTheFamilyGroupInContext()
        {
            var options = new ConversionsOptions();
            options.Add(Group.Unit("mg/L").Family, Group.Unit("µg/L"));
            // The cast shows that this family is qualitative, so its units are labels rather than
            // scaled numbers.
            var gene = (IQualitativeFamily)Group.FamilyByGuid(TbScale.GeneMutationI.Identity);
            options.Add(Group.FamilyByGuid(TbScale.CarcinogenicityI_ISSCAN.Identity), gene);
            // Looking a family up by its identity returns the family with the matching name.
            Assert.Equal(TbScale.ConcentrationInBody_mole.Name, Group.FamilyByGuid(TbScale.ConcentrationInBody_mole.Identity).Name);

            // The family group is passed in the streaming context so that deserialization can
            // resolve the stored families and units.
            var settings = new JsonSerializerSettings { Context = new StreamingContext(StreamingContextStates.All, Group) };
            var read = JsonConvert.DeserializeObject<ConversionsOptions>(JsonConvert.SerializeObject(options), settings);

            // g/L finds µg/L because it belongs to the same family as mg/L, whose entry names a
            // unit.
            Assert.True(read.GetPreferredUnit(Group.Unit("g/L"), out IUnitInfo preferred));
            Assert.Equal(Group.Unit("µg/L"), preferred);
            // That entry maps to a unit, not to a family, so no preferred family is found.
            Assert.False(read.GetPreferredFamily(Group.Unit("g/L"), out _));
            // The carcinogenicity label "Equivocal" maps into the gene mutation family, landing on
            // that family's second unit.
            Assert.True(read.Scallar(null, Group.Unit(TbScale.CarcinogenicityI_ISSCAN.Name, "Equivocal"), out _, out IUnitInfo label, ""));
            Assert.Equal(gene.Units.ElementAt(1), label);
        }

        [Fact]
        public void G5_ParsesValueAndUnit()
        {
            Assert.True(UnitOperations.TryParse("200 ug", out double? value, out IUnitInfo unit));
            Assert.Equal(200, value);
            // The input "ug" resolves to the unit written "µg".
            Assert.Equal("µg", unit.Unit);
            Assert.Equal("Mass", unit.FamilyName);

            Assert.Null(UnitOperations.TryParse("abc"));

            var culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator, so success here shows that
            // "1.5" is parsed independently of the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(UnitOperations.TryParse("1.5 mg/L", out value, out unit));
                Assert.Equal(1.5, value);
            }
            finally
            {
                // Restored in finally so that the process-wide culture does not leak into other
                // tests, even when an assertion fails.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SerializedUnit_IsInvCodeCaretUnit_AndReadsBack()
        {
            foreach (var unit in new[] { Group.Unit("mg/L"), Group.Unit("mol/l"), Group.Unit("weight %"), Group.Unit("-log(mol/L)"),
                         Group.FamilyByGuid(TbScale.GeneMutationI.Identity).BaseUnit, NoUnit.UnknownDataType })
            {
                string text = SerializableUnitInfo.SerializeUnit(unit);
                // The text is the family's InvCode and the unit name, joined by "^".
                Assert.Equal(unit.Family.InvCode + "^" + unit.Unit, text);
                Assert.Equal(unit, SerializableUnitInfo.Deserialize(text));
            }
            // "mg/l" resolves to the mg/L unit first, so the serialized text carries its canonical
            // spelling.
            Assert.Equal("Mass concentration^mg/L", SerializableUnitInfo.SerializeUnit(Group.Unit("mg/l")));
        }
    }
}
