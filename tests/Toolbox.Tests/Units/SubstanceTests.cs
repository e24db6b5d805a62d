/*
 * Checks an input substance's identity hash and its round trip through JSON. The hash is compared
 * across instances and across structures. Then a single substance and a two-constituent mixture
 * are written and read back with a SubstanceJsonConverter. Names, hashes, the purity range, and
 * each constituent's bounds, qualifiers and units are compared.
 */
using System.Linq;
using Newtonsoft.Json;
using Toolbox.General.Data;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Storage;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>Jobs G8 and G9: a substance's identity hash and its JSON form.</summary>
    public class SubstanceTests
    {
        [Fact]
        public void G8_SubstanceHashIsStableAndDependsOnTheStructure()
        {
            var ethanol = new InputSubstance(64175, "ethanol", "CCO");

            // Two instances with the same CAS, name and SMILES hash alike; changing only the
            // SMILES changes the hash.
            Assert.Equal(ethanol.Hash, new InputSubstance(64175, "ethanol", "CCO").Hash);
            Assert.NotEqual(ethanol.Hash, new InputSubstance(64175, "ethanol", "CC=O").Hash);
            Assert.Equal(64175, (int)ethanol.Cas);
        }

        [Fact]
        public void G9_SubstanceWrittenToJsonReadsBackEqual()
        {
            // The converter is given a way to take the SMILES from a substance, and an identity
            // function as its second argument.
            var converter = new SubstanceJsonConverter<InputSubstance, string, string>(s => s.Smiles, u => u);
            // Two names are given so the check covers the whole list, not only the first name.
            var ethanol = new InputSubstance(64175, new[] { "ethanol", "ethyl alcohol" }, "CCO");

            var json = JsonConvert.SerializeObject(ethanol, converter);
            var read = JsonConvert.DeserializeObject<InputSubstance>(json, converter);

            Assert.Equal(ethanol.Hash, read.Hash);
            Assert.Equal("CCO", read.Smiles);
            Assert.Equal(ethanol.AllNames, read.AllNames);

            // a two-constituent mixture keeps its purity range and each constituent's proportions
            var mixture = new InputSubstance(0, "ethanol, aqueous", "CCO.O") { SubstanceType = InputSubstanceType.MultiConstituent };
            // The purity runs from 99.5 to 100 in % w/w.
            mixture.Composition = new Composition<AbstractSubstance<string, string>, string>("% w/w", 99.5f, 100f);
            mixture.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(ethanol,
                DataQualifier.GreaterOrEqual, 60f, DataQualifier.LessOrEqual, 70f, DataQualifier.Circa, 65f, "% w/w", "% w/w"));
            mixture.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(new InputSubstance(7732185, "water", "O"),
                DataQualifier.GreaterOrEqual, 30f, DataQualifier.LessOrEqual, 40f, DataQualifier.Circa, 35f, "% w/w", "% w/w"));

            var readMixture = JsonConvert.DeserializeObject<InputSubstance>(JsonConvert.SerializeObject(mixture, converter), converter);

            // Equal composition hashes show that the constituents and their values came back;
            // water is then checked field by field.
            Assert.Equal(mixture.Composition.Hash, readMixture.Composition.Hash);
            Assert.Equal(99.5f, readMixture.Composition.DegreeOfPuritiMin);
            Assert.Equal("% w/w", readMixture.Composition.UnitAsText);
            var water = readMixture.Composition.Constituents.Single(c => c.Component.Smiles == "O");
            Assert.Equal(new float?[] { 30f, 40f, 35f }, new[] { water.Min, water.Max, water.TypicalValue });
            Assert.Equal(new[] { DataQualifier.GreaterOrEqual, DataQualifier.LessOrEqual, DataQualifier.Circa },
                new[] { water.MinQualifier, water.MaxQualifier, water.TypicalQualifier });
            Assert.Equal("% w/w", water.UnitRealAsText);
        }
    }
}
