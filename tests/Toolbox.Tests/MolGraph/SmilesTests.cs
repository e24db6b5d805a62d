using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Exceptions;
using RENDALOR.MolGraph.SMILES;
using Xunit;

namespace Toolbox.Tests
{
    public class SmilesTests
    {
        private static Molecule Parse(string smiles) => new SmilesParser().Parse(smiles);

        /// <summary> Element, hydrogens and charge of each atom, and the bonds as pairs of those, sorted. </summary>
        private static string Composition(IAtomsGraph<IConnectedAtom> mol)
        {
            string Atom(IConnectedAtom a) => $"{a.Element.Symbol()}{(a.Aromatic ? "a" : "")}H{a.HydrogensImplicit}{(int)a.Charge}";
            var atoms = mol.Select(Atom).OrderBy(x => x);
            var bonds = mol.SelectMany(a => a.Links.Select(l => string.Join("", new[] { Atom(a), Atom(l.ToAtom) }.OrderBy(x => x)) + l.Bond.BondCode()))
                .OrderBy(x => x);
            return string.Join(" ", atoms) + " | " + string.Join(" ", bonds);
        }

        [Fact]
        public void M1_ParsesSmiles()
        {
            var ethanol = Parse("CCO");
            Assert.Equal(3, ethanol.Count);
            var oxygen = ethanol.Single(x => x.Element == ChemicalElement.O);
            Assert.Equal(1, oxygen.HydrogensImplicit);

            var phenol = Parse("c1ccccc1O");
            var ring = Assert.Single(MinimumCycleBasis.GetRings(phenol));
            Assert.Equal(6, ring.Count);
            Assert.All(ring, atom => Assert.True(atom.Aromatic));
            Assert.All(ring, atom => Assert.All(atom.Links.Where(l => ring.Contains(l.ToAtom)), l => Assert.Equal(BondType.Aromatic, l.Bond)));

            Assert.Throws<ParseException>(() => Parse("C1CC"));
            Assert.Throws<ParseException>(() => Parse("C(C"));
        }

        [Fact]
        public void M2_ScreenKeepsAtomsAsWritten()
        {
            var screen = new ScreenParser().ParseScreen("CC(=O)N");

            Assert.Equal(4, screen.Count);
            Assert.All(screen, atom => Assert.Equal(0, atom.HydrogensImplicit));
            Assert.Equal(BondType.Double, screen[1].Links.Single(x => x.ToAtom.Element == ChemicalElement.O).Bond);
        }

        [Fact]
        public void M3_DaylightSmilesParsesBack()
        {
            var acid = Parse("OC(=O)C");
            var written = acid.DayligthSMILES;

            Assert.Equal(Composition(acid), Composition(Parse(written)));
        }

        [Fact]
        public void M6_RingsOfNaphthaleneAndCyclohexane()
        {
            var naphthalene = Parse("c1ccc2ccccc2c1");
            var rings = MinimumCycleBasis.GetRings(naphthalene);
            Assert.Equal(new[] { 6, 6 }, rings.Select(x => x.Count));
            var fused = naphthalene.Where(x => x.RingInfo.CountOfRings == 2).ToList();
            Assert.Equal(2, fused.Count);
            Assert.All(fused, atom => Assert.Equal(0, atom.HydrogensImplicit));

            var cyclohexane = Parse("C1CCCCC1");
            Assert.Equal(6, Assert.Single(MinimumCycleBasis.GetRings(cyclohexane)).Count);
            Assert.All(cyclohexane, atom => Assert.True(atom.HasNMemberRing(6)));
        }

        [Fact]
        public void M8_ImplicitHydrogens()
        {
            Assert.Equal(2, Parse("CN").Single(x => x.Element == ChemicalElement.N).HydrogensImplicit);
            var ammonium = Assert.Single(Parse("[NH4+]"));
            Assert.Equal(4, ammonium.HydrogensImplicit);
            Assert.Equal(Charges.Positive, ammonium.Charge);
        }

        [Fact]
        public void M8_AromaticAtomsWithLonePairTakeNoDoubleBond()
        {
            // pyrrole N keeps its written H, furan O none; the pyridone carbon of C=O has no H
            Assert.Equal(1, Parse("c1cc[nH]c1").Single(x => x.Element == ChemicalElement.N).HydrogensImplicit);
            Assert.Equal(0, Parse("c1ccoc1").Single(x => x.Element == ChemicalElement.O).HydrogensImplicit);
            var pyridone = Parse("O=c1cccc[nH]1");
            Assert.Equal(0, pyridone.Single(x => x.Aromatic && x.Links.Any(l => l.Bond == BondType.Double)).HydrogensImplicit);
        }

        [Fact]
        public void M8_TooManyBondsAreRefused()
        {
            Assert.Throws<MoleculeAggregateException>(() => Parse("CC(C)(C)(C)C"));
        }

        [Fact]
        public void M12_StereoKeptThroughParseAndWrite()
        {
            var trans = Parse("F/C=C/F").Select(x => x.Parity);
            var cis = Parse("F/C=C\\F").Select(x => x.Parity);
            Assert.NotEqual(trans, cis);

            var alanine = Parse("N[C@@H](C)C(=O)O");
            var written = alanine.DayligthSMILES;
            Assert.Contains("@", written);
            var again = Parse(written);
            Assert.Equal(alanine[1].Parity, again.Single(x => x.Parity != Parity.None).Parity);
            Assert.Equal(written, again.DayligthSMILES);
        }
    }
}
