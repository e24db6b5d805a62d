using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.Declarations;
using Xunit;

namespace Toolbox.Tests
{
    public class GraphTests
    {
        [Fact]
        public void M18_AtomPropertiesOfCarbon()
        {
            var library = AtomPropertiesFactory.GetLibrary();
            var carbon = new Atom(ChemicalElement.Carbon);

            Assert.Equal(12.01, library.GetAtomicWeight(carbon));
            Assert.Equal("C", library.GetElementSymbol(carbon));
            Assert.Equal(13.0, library.GetAtomicWeight(new Atom(ChemicalElement.C) { Isotope = 13 }));
            Assert.Null(library.GetAtomicWeight(new Atom(ChemicalElement.X)));
        }
    }
}
