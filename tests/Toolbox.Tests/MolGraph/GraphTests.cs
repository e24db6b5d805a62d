/*
 * Covers graph tools on molecules built atom by atom with Chain: mixture detection and splitting,
 * all-pairs shortest paths, fragment copies, a traversal order, and element data from the
 * atom-properties library. Chain adds atoms to the molecule it is given, so two calls on one
 * molecule leave two unconnected parts.
 */
using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.Algorithms;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Algorithms.LANLAREL;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Facades;
using Xunit;

namespace Toolbox.Tests
{
    public class GraphTests
    {
        /// <summary> Heavy-atom chain of the given elements, single bonds. </summary>
        private static Molecule Chain(Molecule mol, params ChemicalElement[] elements)
        {
            // The first atom has no predecessor and stays unbonded; each later atom is
            // single-bonded to the one before it, and no hydrogens are added.
            IEditableConnectedAtom previous = null;
            foreach (var element in elements)
            {
                var atom = mol.AddAtom(element);
                if (previous != null) mol.AddBond(previous, atom, BondType.Single);
                previous = atom;
            }
            return mol;
        }

        [Fact]
        public void M16_TwoDisconnectedPartsAreAMixtureAndSplit()
        {
            var mol = Chain(new Molecule(), ChemicalElement.C, ChemicalElement.C, ChemicalElement.O);
            // This second call starts a new part: the O is bonded to nothing, which is what makes
            // the molecule a mixture.
            Chain(mol, ChemicalElement.O);
            var analyser = new MixtureAnylizer();

            Assert.True(analyser.IsMixture(mol));
            var parts = analyser.SplitMixture(mol);
            // Parts come out with three and one atoms, in that order, matching the SMILES order
            // below.
            Assert.Equal(new[] { 3, 1 }, parts.Select(x => x.Count));
            Assert.Equal(new[] { "CCO", "O" }, analyser.SplitToSmiles(mol));
            Assert.False(analyser.IsMixture(Chain(new Molecule(), ChemicalElement.C, ChemicalElement.O)));
        }

        [Fact]
        public void M22_ShortestPathsAndFragment()
        {
            var mol = Chain(new Molecule(), ChemicalElement.C, ChemicalElement.C, ChemicalElement.C, ChemicalElement.O);

            // Every atom and link passes the filter and each bond weighs 1, so distances count
            // bonds: atom 0 to atom 3 is three, and 2 to 1 is one.
            var paths = new FloydWarshalShortestPaths(mol, (atom, link) => true, link => 1);
            Assert.Equal(3, paths.Distinaces[0, 3]);
            Assert.Equal(1, paths.Distinaces[2, 1]);
            // The path includes both end atoms.
            Assert.Equal(new[] { mol[0], mol[1], mol[2], mol[3] }, paths.GetPath(0, 3));

            // The fragment copies its atoms, so none of them belong to mol; the two bonds among
            // them give four link ends, and the bond to mol[0] is not carried over.
            var fragment = new MoleculeFragment(new IConnectedAtom[] { mol[1], mol[2], mol[3] });
            Assert.Equal(3, fragment.Count);
            Assert.Equal(4, fragment.Sum(x => x.Links.Count));
            Assert.DoesNotContain(fragment, x => mol.Contains(x));
            Assert.Equal("CCO", fragment.DayligthSMILES);

            var visited = new System.Collections.Generic.List<IConnectedAtom>();
            // Starting at mol[1], the traversal visits neighbour 0 before 2 and then reaches 3.
            new LANLARELTraversal<NodeVisitor>(mol, (atom, info) => info.CanVisit(), (atom, info) => visited.Add(atom)).LANLAREL(mol[1]);
            Assert.Equal(new[] { mol[1], mol[0], mol[2], mol[3] }, visited);
        }

        [Fact]
        public void M18_AtomPropertiesOfCarbon()
        {
            var library = AtomPropertiesFactory.GetLibrary();
            var carbon = new Atom(ChemicalElement.Carbon);

            // Plain carbon gets 12.01, an isotope of 13 gives 13.0, and element X gives null.
            Assert.Equal(12.01, library.GetAtomicWeight(carbon));
            Assert.Equal("C", library.GetElementSymbol(carbon));
            Assert.Equal(13.0, library.GetAtomicWeight(new Atom(ChemicalElement.C) { Isotope = 13 }));
            Assert.Null(library.GetAtomicWeight(new Atom(ChemicalElement.X)));
        }
    }
}
