/*
 * Checks the SMILES layer and what depends on it. This covers parsing with implicit hydrogens and
 * ring data, refusal of broken input, valence-free screens, and Daylight and Oasis writing with
 * parsing back. It also covers ring perception, implicit hydrogen counts, stereo parity for double
 * bonds and tetrahedral centres, kekulization, formula and mass. BondList and Configuration reduce
 * a molecule to a sorted bond list or a cis/trans sign, so results from differently ordered atoms
 * can be compared.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.RingModel;
using RENDALOR.MolGraph.Normalization;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Stereo;
using System.Windows.Media.Media3D;
using Xunit;

namespace Toolbox.Tests
{
    public class SmilesTests
    {
        private static Molecule Parse(string smiles) => new SmilesParser().Parse(smiles);

        /// <summary> Elements and bonds of a graph, independent of atom order. </summary>
        private static IEnumerable<string> BondList(IEditableAtomsGraph mol) => mol
            .SelectMany(a => a.Links.Select(l => a.Element.Symbol() + l.Bond.BondCode() + l.ToAtom.Element.Symbol()))
            .OrderBy(x => x);

        [Fact]
        public void M1_ParsesSmiles()
        {
            // Only heavy atoms are graph atoms: ethanol has 3, and hydrogens are held as counts on
            // each atom (O has 1, the methyl has 3).
            var mol = Parse("CCO");

            Assert.Equal(3, mol.Count);
            Assert.Equal(1, mol.Single(x => x.Element == ChemicalElement.O).HydrogensImplicit);
            Assert.Equal(3, mol[0].HydrogensImplicit);

            var phenol = Parse("c1ccccc1O");
            var ring = phenol.Where(x => x.Aromatic).ToList();
            Assert.Equal(6, ring.Count);
            Assert.All(ring, x => Assert.Equal(1, x.RingInfo.CountOfRings));
            // Each of the six ring bonds appears as a link on both of its atoms, giving 12.
            Assert.Equal(12, ring.Sum(x => x.Links.Count(l => l.Bond == BondType.Aromatic)));
        }

        [Theory]
        [InlineData("C1CC")]
        [InlineData("C)C")]
        [InlineData("C(C")]
        [InlineData("CC$")]
        public void M1_RefusesBrokenSmiles(string smiles)
        {
            // Cases: an unclosed ring, an unmatched ')', an unclosed branch, and '$', which is not
            // a SMILES character. IsSmiles answers false for the same inputs instead of throwing.
            Assert.Throws<ParseException>(() => Parse(smiles));
            Assert.False(new SmilesParser().IsSmiles(smiles));
        }

        [Fact]
        public void M2_ParsesScreenWithoutValence()
        {
            // The screen parser adds no hydrogens, so every count is 0, yet it keeps bond orders
            // such as the carbonyl double bond.
            var screen = new ScreenParser().ParseScreen("CC(=O)N");

            Assert.Equal(4, screen.Count);
            Assert.All(screen, x => Assert.Equal(0, x.HydrogensImplicit));
            Assert.Equal(BondType.Double, screen[1].Links.Single(x => x.ToAtom.Element == ChemicalElement.O).Bond);
        }

        [Theory]
        [InlineData("OC(=O)C")]
        [InlineData("c1ccc2ccccc2c1")]
        [InlineData("[NH4+].[Cl-]")]
        [InlineData("c1cc[nH]c1")]
        [InlineData("C[Si](C)(C)C")]
        [InlineData("CC(=O)[O-].[Na+]")]
        [InlineData("[13CH4]")]
        [InlineData("[CH3]")]
        [InlineData("N[C@@H](C)C(=O)O")]
        [InlineData("N[C@H](C)C(=O)O")]
        [InlineData("F[C@@](Cl)(Br)I")]
        public void M3_WrittenDaylightSmilesParsesBack(string smiles)
        {
            var mol = Parse(smiles);
            var written = mol.DayligthSMILES;
            var back = Parse(written);

            // The writer may reorder atoms, so structures are compared as sorted bond lists and
            // sorted hydrogen counts rather than atom by atom.
            Assert.Equal(BondList(mol), BondList(back));
            Assert.Equal(mol.Select(x => x.HydrogensImplicit).OrderBy(x => x), back.Select(x => x.HydrogensImplicit).OrderBy(x => x));
            Assert.Equal(BondList(mol), BondList(Parse(mol.OasisSMILES)));
            // Both Daylight and Oasis text must parse back to the same bonds. Rewriting the parsed
            // Oasis form must give exactly the same Daylight string.
            Assert.Equal(written, Parse(mol.OasisSMILES).DayligthSMILES);
        }

        [Fact]
        public void M6_RingsOfNaphthaleneAndCyclohexane()
        {
            var naphthalene = Parse("c1ccc2ccccc2c1");
            // The minimum cycle basis of naphthalene is two six-membered rings. Only the two
            // fusion atoms lie in both rings.
            var rings = new MinimumCycleBasis().Rings(naphthalene);

            Assert.Equal(new[] { 6, 6 }, rings.Select(x => x.Count));
            Assert.Equal(2, naphthalene.Count(x => x.RingInfo.CountOfRings == 2));
            Assert.All(naphthalene, x => Assert.True(x.HasNMemberRing(6)));

            var cyclohexane = Parse("C1CCCCC1");
            Assert.Single(new MinimumCycleBasis().Rings(cyclohexane));
            // An open chain has no cycles, so the basis is empty.
            Assert.Empty(new MinimumCycleBasis().Rings(Parse("CCCCCC")));
            // as many rings as the cycle rank (bonds - atoms + fragments): cubane 5, pentaprismane beside methane 6
            Assert.Equal(new[] { 5, 6 }, new[] { "C12C3C4C1C5C2C3C45", "C12C3C4C5C1C6C2C3C4C56.C" }.Select(s => new MinimumCycleBasis().Rings(Parse(s)).Count));
        }

        [Theory]
        [InlineData("CN", ChemicalElement.N, 2)]
        [InlineData("c1cc[nH]c1", ChemicalElement.N, 1)]
        [InlineData("c1ccncc1", ChemicalElement.N, 0)]
        [InlineData("OS(=O)(=O)O", ChemicalElement.S, 0)]
        public void M8_ImplicitHydrogens(string smiles, ChemicalElement element, int hydrogens)
        {
            // Pyrrole's [nH] keeps its one written H, pyridine's ring N gets none, and sulfur in
            // sulfuric acid already has six bonds, so it gets none either.
            Assert.Equal(hydrogens, Parse(smiles).Single(x => x.Element == element).HydrogensImplicit);
        }

        /// <summary> Sign of the product of the double bond parities: -1 trans, 1 cis. </summary>
        private static int Configuration(Molecule mol) => System.Math.Sign(mol.Where(x => x.Parity.IsDoubleStereo()).Aggregate(1, (p, x) => p * (int)x.Parity));

        [Fact]
        public void M8_TooManyBondsAreRefused()
        {
            // The central carbon carries five single bonds, beyond carbon's valence, and parsing
            // fails with an aggregate exception.
            Assert.Throws<RENDALOR.MolGraph.Exceptions.MoleculeAggregateException>(() => Parse("CC(C)(C)(C)C"));
        }

        [Fact]
        public void M8_AromaticCarbonOfPyridoneHasNoHydrogen()
        {
            // In 2-pyridone the ring carbon with the exocyclic C=O has its valence filled, so it
            // gets no implicit hydrogen.
            Assert.Equal(0, Parse("O=c1cccc[nH]1").Single(x => x.Aromatic && x.Links.Any(l => l.Bond == BondType.Double)).HydrogensImplicit);
        }

        [Fact]
        public void M12_StereoSurvivesParseAndWrite()
        {
            var trans = Parse("F/C=C/F");
            var cis = Parse("F/C=C\\F");
            Assert.All(trans.Where(x => x.Element == ChemicalElement.C), x => Assert.True(x.Parity.IsDoubleStereo()));
            // The product of the two carbons' parities is negative for trans (F/C=C/F) and
            // positive for cis (F/C=C\F). Writing and parsing again must keep the sign.
            Assert.Equal(-1, Configuration(trans));
            Assert.Equal(1, Configuration(cis));
            Assert.Equal(-1, Configuration(Parse(trans.DayligthSMILES)));
            Assert.Equal(1, Configuration(Parse(cis.DayligthSMILES)));

            var alanine = Parse("N[C@@H](C)C(=O)O");
            Assert.Equal("N[C@@H](C)C(=O)O", alanine.DayligthSMILES);
            // Atom 1 is the alanine centre; @ and @@ must give it different parities.
            Assert.NotEqual(alanine[1].Parity, Parse("N[C@H](C)C(=O)O")[1].Parity);

            // (R)-2-butanol drawn in 2D: ethyl upper left, methyl upper right, the OH wedged towards the viewer
            var butanol = new Molecule();
            // Atoms 0 to 3 are the carbon chain, and atom 4 is the oxygen below the centre atom 2.
            // The Up bond from atom 2 to atom 4 is the wedge.
            var atoms = new[] { (-1.73, 0.0), (-0.87, 0.5), (0.0, 0.0), (0.87, 0.5), (0.0, -1.0) }
                .Select((p, i) => { var a = butanol.AddAtom(i == 4 ? ChemicalElement.O : ChemicalElement.C); a.Position = new Vector3D(p.Item1, p.Item2, 0); return a; }).ToList();
            butanol.AddBond(atoms[0], atoms[1], BondType.Single);
            butanol.AddBond(atoms[1], atoms[2], BondType.Single);
            butanol.AddBond(atoms[2], atoms[3], BondType.Single);
            butanol.AddBond(atoms[2], atoms[4], BondType.Up);
            new ModifyMolecule().Modify(butanol);
            butanol.DefineStereoTypes();
            // The expected string shows the wedge and the 2D layout turned into @@ parity on the
            // centre carbon, with its hydrogen written in the bracket.
            Assert.Equal("CC[C@@H](C)O", butanol.DayligthSMILES);
        }

        [Theory]
        [InlineData("c1ccccc1O")]
        [InlineData("c1ccncc1")]
        [InlineData("c1cc[nH]c1")]
        [InlineData("c1ccc2ccccc2c1")]
        public void M7_KekulizeAndAromatizeBack(string smiles)
        {
            var mol = Parse(smiles);
            // The clone is kekulized so the original stays aromatic for the final comparison.
            var kekule = mol.Clone();
            FactoryRingModel.DefaultRingModel().DeAromatize(kekule);

            Assert.DoesNotContain(kekule, x => x.Aromatic);
            Assert.DoesNotContain(kekule.SelectMany(x => x.Links), x => x.Bond == BondType.Aromatic);
            // In a Kekulé form every ring carbon, fusion atoms included, carries exactly one
            // double bond.
            Assert.All(kekule.Where(x => x.Element == ChemicalElement.C && x.RingInfo.CountOfRings > 0), x => Assert.Single(x.Links, l => l.Bond.IsDouble()));

            FactoryRingModel.DefaultRingModel().Aromatize(kekule);
            // Aromatizing again must give back the original's Daylight string.
            Assert.Equal(mol.DayligthSMILES, kekule.DayligthSMILES);
            Assert.NotEmpty(FactoryRingModel.Kekulizator().GetAllKekuleForms(mol));
        }

        [Theory]
        [InlineData("CCO", "C2H6O")]
        [InlineData("OS(=O)(=O)O", "H2O4S")]
        [InlineData("CC(=O)[O-].[Na+]", "C2H4O2.Na")]
        [InlineData("C[NH3+].[Cl-]", "CH5N.HCl")]
        [InlineData("[Na+].[Na+].[O-]C(=O)C(=O)[O-]", "C2H2O4.Na2")]
        [InlineData("C[NH3+].C[NH3+].[Cl-].[Cl-]", "C2H10N2.HCl2")]
        public void M17_MolecularFormula(string smiles, string formula)
        {
            // Expected strings split salts into neutral parts: acetate takes a proton (C2H4O2) and
            // sodium stands alone. Methylammonium passes a proton to chloride (CH5N.HCl), and
            // repeated parts merge with a count (Na2, HCl2).
            Assert.Equal(formula, Parse(smiles).MolecularFormula());
        }

        [Fact]
        public void M18_MolecularMassOfWater()
        {
            // Masses are compared to one decimal place.
            Assert.Equal(18.0, RENDALOR.MolGraph.Facades.MoleculeAnalyser.GetMolecularMass("O"), 1);
            Assert.Equal(94.11, RENDALOR.MolGraph.Facades.MoleculeAnalyser.GetMolecularMass(Parse("Oc1ccccc1")), 1);
        }
    }
}
