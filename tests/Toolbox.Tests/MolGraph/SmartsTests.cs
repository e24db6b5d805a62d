/*
 * Checks SMARTS parsing and matching at several levels. MoleculeAnalyser is called with strings,
 * which it parses on both sides. Queries from SmartSearchWrapper are matched against molecules
 * built by the local Parse helper. The cases cover primitives and logical operators, stereo in the
 * query, rejection of malformed SMARTS, writing a query back out, mapping one graph onto another,
 * tautomer scores, and ComplexSearch with queries and masks.
 */
using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Calculators;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Facades;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Smart;
using RENDALOR.MolGraph.Smart.SearchNodes;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.MolGraph.Tools;
using Xunit;

namespace Toolbox.Tests
{
    public class SmartsTests
    {
        private static Molecule Parse(string smiles) => new SmilesParser().Parse(smiles);

        [Fact]
        public void M9_SmartsSubstructureSearch()
        {
            // Phenol's hydroxyl has two connections, one of them its hydrogen, and sits on an
            // aromatic carbon. Cyclohexanol fails because its ring carbon is aliphatic and
            // lowercase c asks for aromatic.
            Assert.True(MoleculeAnalyser.Contains("[OX2H]c", "Oc1ccccc1"));
            Assert.False(MoleculeAnalyser.Contains("[OX2H]c", "OC1CCCCC1"));
            // Oxalic acid holds two carboxyl groups, so the count is 2.
            Assert.Equal(2, MoleculeAnalyser.CountFragments("C(=O)[OH]", Parse("OC(=O)C(=O)O")));

            var acetone = Parse("CC(=O)C");
            var carbonyl = MoleculeAnalyser.GetMappedFragents("C=O", acetone).Single();
            // Acetone's atoms are C0, C1, O2 and C3, so C=O maps onto indices 1 and 2. Sorting by
            // Number gives a fixed order, so the match order does not matter.
            Assert.Equal(new[] { acetone[1], acetone[2] }, carbonyl.OrderBy(x => x.Number));
        }

        /// <summary>
        /// Worked cases: [!C] fails on propane because every atom is aliphatic carbon. In acetic
        /// acid every carbon bonded to an O is the C=O carbon, so [C;!$(C=O)]O fails. Parenthesised
        /// components must fall in different fragments in (..).(..) but in one fragment in (.. .
        /// ..), and glycine is a single fragment.
        /// </summary>
        [Theory]
        [InlineData("[#6]~[#7]", "CC#N", true)]
        [InlineData("[!C]", "CCC", false)]
        [InlineData("[C,N]=O", "CN=O", true)]
        [InlineData("[C;R]", "CCCC", false)]
        [InlineData("C-,=C", "C=CC", true)]
        [InlineData("C!-C", "CCC", false)]
        [InlineData("C@C", "CC1CC1", true)]
        [InlineData("[NH2+]", "C[NH2+]C", true)]
        [InlineData("[$(C=O)]O", "CC(=O)O", true)]
        [InlineData("[C;!$(C=O)]O", "CC(=O)O", false)]
        [InlineData("c1ccccc1", "Cc1ccccc1", true)]
        [InlineData("C1CC1.O", "C1CC1", false)]
        [InlineData("(C(=O)[OH]).(N)", "NCC(=O)O", false)]
        [InlineData("(C(=O)[OH].N)", "NCC(=O)O", true)]
        public void SmartsPrimitivesAndOperators(string smarts, string smiles, bool found)
        {
            Assert.Equal(found, MoleculeAnalyser.Contains(smarts, smiles));
        }

        /// <summary>
        /// Chirality is read against neighbour order. In the query the order is H, N, C, C, while
        /// in the target it is N, H, C, C. That one swap makes query @ equal target @@. A query
        /// without stereo matches any configuration, but stereo in the query never matches an
        /// unspecified target.
        /// </summary>
        [Theory]
        [InlineData(@"C/C=C\C", "C/C=C/C", false)]
        [InlineData(@"C/C=C/C", "C/C=C/C", true)]
        [InlineData("C=C", "C/C=C/C", true)]
        [InlineData("[C@H](N)(C)C(=O)O", "N[C@@H](C)C(=O)O", true)]
        [InlineData("[C@@H](N)(C)C(=O)O", "N[C@@H](C)C(=O)O", false)]
        [InlineData("[C@@H;X4](N)(C)C(=O)O", "N[C@@H](C)C(=O)O", false)]
        [InlineData("N[C@@H](C)C(=O)O", "NC(C)C(=O)O", false)]
        public void StereoOfQueryMustMatch(string smarts, string smiles, bool found)
        {
            Assert.Equal(found, MoleculeAnalyser.Contains(smarts, smiles));
        }

        /// <summary>
        /// Each string is cut short or misplaced: an open branch, an open ring, an open bracket, a
        /// dangling bond, an empty term after ';', a leading branch, or an unclosed component
        /// group.
        /// </summary>
        [Theory]
        [InlineData("C(C")]
        [InlineData("C1CC")]
        [InlineData("[C")]
        [InlineData("C=")]
        [InlineData("[C;]")]
        [InlineData("(C)C")]
        [InlineData("(C.O")]
        public void BadSmartsIsRejected(string smarts)
        {
            Assert.Throws<SmartParseException>(() => SmartSearchWrapper.Parse(smarts));
            // Parse throws on this input, but the facade's Contains reports false for the same
            // string.
            Assert.False(MoleculeAnalyser.Contains(smarts, "CCC"));
        }

        [Fact]
        public void M10_GraphToGraphMapping()
        {
            var benzene = Parse("c1ccccc1");
            var toluene = Parse("Cc1ccccc1");

            Assert.True(benzene.Search(toluene, null));
            // 12 is the six rotations times the two directions of the benzene ring within
            // toluene's ring.
            Assert.Equal(12, benzene.NumberofMatches(toluene, null));
            // UniqueMapping leaves a single map for the one set of six ring atoms.
            Assert.Single(benzene.GetMaps(toluene, null, new MapOptions { UniqueMapping = true }));
        }

        [Fact]
        public void M19_KetoFormScoresHigherThanEnol()
        {
            int keto = new TautomerStabilityCalculator(Parse("CC(=O)C")).GetScore();
            int enol = MoleculeAnalyser.GetTautomerStabilityScore(Parse("CC(O)=C"));

            Assert.True(keto > enol, $"keto {keto}, enol {enol}");
            Assert.Equal(100, MoleculeAnalyser.GetTautomerStabilityScore(Parse("c1ccncc1")));
        }

        [Theory]
        [InlineData("[OX2H]c")]
        [InlineData("C(=O)[OH]")]
        [InlineData("[C,N;R]=,:[!#1]")]
        [InlineData("c1ccccc1[N+](=O)[O-]")]
        [InlineData("[NX3;!$(NC~[!#1;!#6]):2]")]
        [InlineData("N[C@@H](C)C(=O)O")]
        public void SmartsWrittenBackParsesToSameQuery(string smarts)
        {
            string written = SmartSearchWrapper.Parse(smarts).DayligthSMILES;
            string again = SmartSearchWrapper.Parse(written).DayligthSMILES;

            Assert.Equal(written, again);
            foreach (var smiles in new[] { "Oc1ccccc1", "OC(=O)C", "C1CCNC1=O", "c1ccccc1[N+](=O)[O-]" })
                Assert.Equal(MoleculeAnalyser.Contains(smarts, smiles), MoleculeAnalyser.Contains(written, smiles));
        }

        [Fact]
        public void M21_SmartsTools()
        {
            var search = new ComplexSearch();
            search.Queries.Add(SmartSearchWrapper.Parse("[H]OC"));
            search.Queries.Add(SmartSearchWrapper.Parse("CC"));
            search.Masks.Add(SmartSearchWrapper.Parse("[$([H]N)]C"));
            // Expected 2, the number of entries written with an explicit [H]: one query and one
            // mask. CC has none.
            Assert.Equal(2, new SmartsWihtHCounter().Count(search));

            var exhaust = SmartSearchWrapper.Parse("C");
            exhaust.AddAtom(new ExhaustNode(new[] { SmartSearchWrapper.Parse("O"), SmartSearchWrapper.Parse("N") }));
            search.Queries.Add(exhaust);
            // The report names the queries holding an ExhaustNode with no count restriction; here
            // that is the third query.
            Assert.Equal("query(s): 3", new ExhaustWithoutRestrictionsCheck().GetReport(search));

            ((ExhaustNode)exhaust[1]).UsedTotalCount = new RepeatSet("1..2");
            // Once the exhaust node is limited to 1..2, nothing is reported and the result is the
            // empty string.
            Assert.Equal("", new ExhaustWithoutRestrictionsCheck().GetReport(search));
        }

        [Fact]
        public void ComplexSearchNeedsAllQueriesAndNoMask()
        {
            var acid = new ComplexSearch();
            acid.Queries.Add(SmartSearchWrapper.Parse("C(=O)[OH]"));
            acid.Masks.Add(SmartSearchWrapper.Parse("[N]"));

            // Every query must match and no mask may match. Acetic acid passes, glycine's nitrogen
            // hits the mask, and methyl acetate has no [OH].
            Assert.True(acid.Search(Parse("CC(=O)O"), null));
            Assert.False(acid.Search(Parse("NCC(=O)O"), null));
            Assert.False(acid.Search(Parse("CC(=O)OC"), null));
        }
    }
}
