/*
 * Checks normalization flows and related tools on molecules parsed from SMILES: canonical SMILES,
 * text unification, radicals, Kekulé forms, CIP priority order and symmetry classes. Canonic
 * parses the text, runs the MoleculeCanonic flow on it in place and reads the SMILES back, so two
 * inputs count as one molecule when their strings are equal. MoleculeUnifier pairs a parser with a
 * flow; on bad input it raises ErrorOccured and returns an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Calculators;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Normalization;
using RENDALOR.MolGraph.PriorityOrder;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Tools;
using Xunit;

namespace Toolbox.Tests
{
    public class NormalizationTests
    {
        private static string Canonic(string smiles)
        {
            var mol = new SmilesParser().Parse(smiles);
            // Modify changes the parsed molecule in place, which is why the same object's SMILES
            // is returned.
            NormalizationFlowFactory.MoleculeCanonic().Modify(mol);
            return mol.DayligthSMILES;
        }

        [Fact]
        public void M4_CanonicalSmiles()
        {
            // Three spellings of ethanol give one string, while dimethyl ether, with the same
            // formula, does not.
            var ethanol = Canonic("OCC");
            Assert.Equal(ethanol, Canonic("CCO"));
            Assert.Equal(ethanol, Canonic("C(O)C"));
            Assert.NotEqual(ethanol, Canonic("COC"));

            Assert.Equal(Canonic("Cc1ccccc1"), Canonic("c1ccc(C)cc1"));
            // L-alanine written from different starting atoms, with the @/@@ mark following the
            // neighbour order, gives one string; flipping only the mark gives the other
            // enantiomer.
            var lAlanine = Canonic("N[C@@H](C)C(=O)O");
            Assert.Equal(lAlanine, Canonic("OC(=O)[C@@H](N)C"));
            Assert.Equal(lAlanine, Canonic("C[C@H](N)C(=O)O"));
            Assert.NotEqual(lAlanine, Canonic("N[C@H](C)C(=O)O"));

            // meso-2,3-butanediol written from either end; (R,R) is another molecule
            var meso = Canonic("C[C@@H](O)[C@H](C)O");
            Assert.Equal(meso, Canonic("C[C@H](O)[C@@H](C)O"));
            Assert.Equal(meso, Canonic("O[C@@H](C)[C@@H](C)O"));
            // Splitting on "[C@" yields one more piece than there are marks, so this checks that
            // the canonical meso string keeps both stereo centres.
            Assert.Equal(2, meso.Split("[C@").Length - 1);
            Assert.NotEqual(meso, Canonic("C[C@@H](O)[C@@H](C)O"));
        }

        [Fact]
        public void M5_UnifyToSmiles()
        {
            var unifier = new MoleculeUnifier(new SmilesParser(), NormalizationFlowFactory.MoleculeCanonic());
            var errors = new List<ErrorSummaryEventArgs>();
            unifier.ErrorOccured += (s, e) => errors.Add(e);

            // Explicit [H] atoms are absorbed, so they give the same text as implicit hydrogens.
            Assert.Equal(unifier.UnifyToSmiles("OCC"), unifier.UnifyToSmiles("[H]OC([H])([H])C"));

            // Kekulé and aromatic texts of one structure give one aromatic SMILES
            Assert.Equal("c1ccccc1", unifier.UnifyToSmiles("C1=CC=CC=C1"));
            var xylene = unifier.UnifyToSmiles("Cc1ccccc1C");
            Assert.Equal(xylene, unifier.UnifyToSmiles("CC1=CC=CC=C1C"));
            Assert.Equal(xylene, unifier.UnifyToSmiles("CC1=C(C)C=CC=C1"));
            // The Kekulé flow writes alternating bonds, and the three xylene spellings still
            // agree.
            var kekule = new MoleculeUnifier(new SmilesParser(), NormalizationFlowFactory.MoleculeKekuleCanonic());
            var kekuleXylene = kekule.UnifyToSmiles("Cc1ccccc1C");
            Assert.Equal(kekuleXylene, kekule.UnifyToSmiles("CC1=CC=CC=C1C"));
            Assert.Equal(kekuleXylene, kekule.UnifyToSmiles("CC1=C(C)C=CC=C1"));

            // the 2D form drops the stereo with its bracket, and keeps the hydrogens written on charged or isotope atoms
            Assert.Equal("CC(N)O", unifier.UnifyTo2DSmiles("C[C@H](N)O"));
            Assert.Equal(unifier.UnifyToSmiles("C[NH3+]"), unifier.UnifyTo2DSmiles("C[NH3+]"));
            Assert.Equal("[13CH4]", unifier.UnifyTo2DSmiles("[13CH4]"));

            // nitro and N-oxide lose their charges and read back
            var nitro = unifier.UnifyToSmiles("[O-][N+](=O)c1ccccc1");
            // Reading the unified text back and unifying it again both return it unchanged, so the
            // unified form is stable.
            Assert.Equal(nitro, unifier.InitAsItIs(nitro).DayligthSMILES);
            Assert.Equal(nitro, unifier.UnifyToSmiles(nitro));
            // The aromatic, charged N-oxide in its 2D form equals the unified Kekulé-written
            // input.
            Assert.Equal(unifier.UnifyToSmiles("[O-][N+]1=CC=CC=C1"), unifier.UnifyTo2DSmiles("[O-][n+]1ccccc1"));
            // The error list must still be empty here, so the single error below belongs to the
            // bad input.
            Assert.Empty(errors);

            // "C1CC" leaves ring bond 1 unclosed; the result is an empty string, and one error
            // carries the input and a non-empty description.
            Assert.Equal(string.Empty, unifier.UnifyToSmiles("C1CC"));
            var error = Assert.Single(errors);
            Assert.Equal("C1CC", error.InputMolecule);
            Assert.False(string.IsNullOrEmpty(error.ErrorDescription));
        }

        [Fact]
        public void MoleculeFlows_AssignRadicalsAndKekulize()
        {
            // Carbon with three hydrogens has one valence left free, so the Molecule flow marks it
            // Radical.one, while ethanol's atoms get none.
            var methyl = new SmilesParser().Parse("[CH3]");
            NormalizationFlowFactory.Molecule().Modify(methyl);
            Assert.Equal(Radical.one, methyl[0].Radical);

            var ethanol = new SmilesParser().Parse("CCO");
            NormalizationFlowFactory.Molecule().Modify(ethanol);
            Assert.All(ethanol, x => Assert.Equal(Radical.none, x.Radical));

            var phenol = new SmilesParser().Parse("c1ccccc1O");
            NormalizationFlowFactory.MoleculeKekuleCanonic().Modify(phenol);
            Assert.DoesNotContain(phenol, x => x.Aromatic);
            // Each double bond is counted from both of its atoms, so halving the sum gives
            // phenol's three ring double bonds.
            Assert.Equal(3, phenol.Sum(x => x.Links.Count(l => l.Bond == BondType.Double)) / 2);
        }

        [Fact]
        public void M13_CipOrderOfAlanineAlphaCarbon()
        {
            // The explicit [H] is atom 0, so the alpha carbon is atom 1; the expected order is N,
            // then the carboxyl carbon (two O links), then the methyl carbon (only the link back,
            // since its hydrogens are implicit), then H.
            var alanine = new SmilesParser().Parse("[H]C(N)(C)C(=O)O");
            var alpha = alanine[1];

            var order = FactoryPriorityOrderRule.CahnIngoldPrelogRule().GetPriorityOrder(alpha);

            Assert.Equal(new[] { ChemicalElement.N, ChemicalElement.C, ChemicalElement.C, ChemicalElement.H }, order.Select(x => x.ToAtom.Element));
            Assert.Equal(2, order[1].ToAtom.Links.Count(x => x.ToAtom.Element == ChemicalElement.O));
            Assert.Single(order[2].ToAtom.Links);

            // Atoms are O0, C1, C2 (the stereo carbon), C3, C4 and C5; the CH2 carrying the O
            // outranks the methyl on the same carbon, so the highest is atom 1.
            var butenol = new SmilesParser().Parse("OC/C(C)=C/C");
            var stereoCarbon = butenol[2];
            Assert.True(new CahnIngoldPrelogCollection(stereoCarbon.Links[0]).GetHighlestPriorityAtom(stereoCarbon, out var highest));
            Assert.Same(butenol[1], highest);
        }

        [Fact]
        public void M14_SymmetryClasses()
        {
            // Symmetry gives one class per atom in atom order: propane's end carbons share a class
            // and the middle differs, while all six benzene atoms share one.
            var propane = new SmilesParser().Parse("CCC").Symmetry();
            Assert.Equal(propane[0], propane[2]);
            Assert.NotEqual(propane[0], propane[1]);

            var benzene = new SmilesParser().Parse("c1ccccc1").Symmetry();
            Assert.Single(benzene.Distinct());
        }
    }
}
