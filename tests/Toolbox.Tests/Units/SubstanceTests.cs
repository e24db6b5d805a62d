using Newtonsoft.Json;
using Toolbox.General.Substance;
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

            Assert.Equal(ethanol.Hash, new InputSubstance(64175, "ethanol", "CCO").Hash);
            Assert.NotEqual(ethanol.Hash, new InputSubstance(64175, "ethanol", "CC=O").Hash);
            Assert.Equal(64175, (int)ethanol.Cas);
        }

        [Fact]
        public void G9_SubstanceWrittenToJsonReadsBackEqual()
        {
            var converter = new SubstanceJsonConverter<InputSubstance, string, string>(s => s.Smiles, u => u);
            var ethanol = new InputSubstance(64175, new[] { "ethanol", "ethyl alcohol" }, "CCO");

            var json = JsonConvert.SerializeObject(ethanol, converter);
            var read = JsonConvert.DeserializeObject<InputSubstance>(json, converter);

            Assert.Equal(ethanol.Hash, read.Hash);
            Assert.Equal("CCO", read.Smiles);
            Assert.Equal(ethanol.AllNames, read.AllNames);
        }
    }
}
