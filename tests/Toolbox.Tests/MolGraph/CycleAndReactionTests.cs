/*
 * Tests cycle search queries written in a braced text form and reactions given as a pair of
 * screens. Cycle queries are parsed with ToCycleSearch and run through Found on molecules parsed
 * from SMILES. Reaction tests build a Reaction from a reactant screen and a product screen, then
 * compare the results of GetProducts with expected SMILES through AssertSameMolecule. GetProducts
 * returns one list per match, and each list holds one graph per disconnected part.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Reactions;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Search.Topological;
using Xunit;

namespace Toolbox.Tests
{
    public class CycleAndReactionTests
    {
        /// <summary> Same heavy-atom graph (elements, bonds) and same number of hydrogens. </summary>
        private static void AssertSameMolecule(string expectedSmiles, IEditableAtomsGraph actual)
        {
            // The exact match compares heavy-atom graphs with stereo ignored, and the hydrogen
            // total below catches a right skeleton with wrong hydrogens; the message shows the
            // actual SMILES when the search fails.
            var expected = new SmilesParser().Parse(expectedSmiles);
            Assert.True(new SubSearchMatch(expected).Search(actual, null, new SearchOptions { ExactMatch = true, IgnoreStereo = true }), actual.DayligthSMILES);
            Assert.Equal(expected.Sum(x => x.HydrogensImplicit), actual.Sum(x => x.HydrogensImplicit));
        }

        private static bool Found(CyclesSearch search, string smiles) => search.Search(new SmilesParser().Parse(smiles), null);

        [Fact]
        public void M11_PersistedCycleQueryFindsSixRingWithOneNitrogen()
        {
            // The query asks for a six-membered ring with one nitrogen and five carbons: pyridine
            // matches, while benzene (no N) and pyridazine (two N) do not.
            var search = "{cycleSize:{in:{6}},atoms:{elt:{n,{in:{1}}},elt:{c,{in:{5}}}}}".ToCycleSearch();

            Assert.True(Found(search, "c1ccncc1"));
            Assert.False(Found(search, "c1ccccc1"));
            Assert.False(Found(search, "c1ccnnc1"));
            // Parsing the query's Text again yields the same Text.
            Assert.Equal(search.Text, search.Text.ToCycleSearch().Text);

            // The query is read back from its own Text, so this checks that the range and the
            // exclusion survive serialization.
            var reread = "{cycleSize:{in:{[5..7]},!in:{6}}}".ToCycleSearch().Text.ToCycleSearch();
            Assert.False(Found(reread, "C1CCCCC1"));
            Assert.True(Found(reread, "C1CCCCCC1"));
        }

        [Fact]
        public void M11_TwoRingsInOneSystemFindNaphthaleneNotBiphenyl()
        {
            // Two rings in one cyclic component: naphthalene's fused rings qualify, biphenyl's two
            // separate rings form two components, and benzene has only one ring.
            var search = "{cyclesCount:{in:{2}},cyclicComponents:{in:{1}}}".ToCycleSearch();

            Assert.True(Found(search, "c1ccc2ccccc2c1"));
            Assert.False(Found(search, "c1ccc(cc1)-c1ccccc1"));
            Assert.False(Found(search, "c1ccccc1"));
        }

        [Fact]
        public void CycleQuery_RangeWithExcludedValue()
        {
            // Both ends of [5..7] are inclusive, so five- and seven-membered rings match, six is
            // excluded, and eight is outside the range.
            var search = "{cycleSize:{in:{[5..7]},!in:{6}}}".ToCycleSearch();

            Assert.True(Found(search, "C1CCCC1"));
            Assert.True(Found(search, "C1CCCCCC1"));
            Assert.False(Found(search, "C1CCCCC1"));
            Assert.False(Found(search, "C1CCCCCCC1"));
        }

        [Fact]
        public void M20_ReactionScreenMakesMethylEsterOfAcid()
        {
            // The carboxyl OH becomes OCH3, so acetic acid should give methyl acetate.
            var reaction = new Reaction("C(=O)[OH]", "C(=O)O[CH3]", new ScreenParser());

            var products = reaction.GetProducts(new SmilesParser().Parse("CC(=O)O"));

            Assert.True(reaction.Valid);
            // The outer Single means one match, and the inner Single means the product did not
            // fall apart.
            var product = Assert.Single(Assert.Single(products));
            AssertSameMolecule("CC(=O)OC", product);

            // The whole nitro group is replaced by NH2, turning nitrobenzene into aniline.
            var reduction = new Reaction("[N+](=O)[O-]", "[NH2]", new ScreenParser());
            var aniline = Assert.Single(Assert.Single(reduction.GetProducts(new SmilesParser().Parse("[O-][N+](=O)c1ccccc1"))));
            AssertSameMolecule("Nc1ccccc1", aniline);
        }

        [Fact]
        public void M20_ScreensWithDifferentFreeValencesGiveNoProducts()
        {
            // The product screen ends in an unbracketed C instead of [CH3], so the two screens
            // have different free valences; Valid is false and GetProducts returns null rather
            // than an empty list.
            var reaction = new Reaction("C(=O)[OH]", "C(=O)OC", new ScreenParser());

            Assert.False(reaction.Valid);
            Assert.Null(reaction.GetProducts(new SmilesParser().Parse("CC(=O)O")));
        }

        [Fact]
        public void Reaction_ProductFallingApartGivesOneGraphPerPart_OneListPerMatch()
        {
            // The product screen has two parts separated by '.', so each product splits into an
            // acid and methanol.
            var hydrolysis = new Reaction("C(=O)O[CH3]", "C(=O)[OH].[OH][CH3]", new ScreenParser());

            // Dimethyl oxalate has two ester groups, so there are two matches and two lists;
            // sorted by atom count, the first list holds methanol and then the half ester.
            var products = hydrolysis.GetProducts(new SmilesParser().Parse("COC(=O)C(=O)OC"));

            Assert.Equal(2, products.Count);
            var parts = products[0].OrderBy(x => x.Count).ToList();
            Assert.Equal(2, parts.Count);
            AssertSameMolecule("CO", parts[0]);
            AssertSameMolecule("COC(=O)C(=O)O", parts[1]);
        }
    }
}
