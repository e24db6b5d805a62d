/*
 * Tests the default ring model on aromatizing and dearomatizing rings, counting Kekulé forms, and
 * merging a fragment into an aromatic scaffold. Each step changes the molecule in place, and
 * results are checked on its atoms and bonds.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.RingModel;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Tools.Merge;
using RENDALOR.MolGraph.Tools.Merge.Data;
using Xunit;

namespace Toolbox.Tests
{
    public class RingModelTests
    {
        [Fact]
        public void M7_AromatisesKekuleRingsOnlyAndCountsKekuleForms()
        {
            var benzene = new SmilesParser().Parse("C1=CC=CC=C1");
            FactoryRingModel.DefaultRingModel().Aromatize(benzene);
            Assert.All(benzene, x => Assert.True(x.Aromatic));

            FactoryRingModel.DefaultRingModel().DeAromatize(benzene);
            // Each double bond is counted from both of its ends, so halving the sum gives
            // benzene's three double bonds after dearomatizing.
            Assert.Equal(3, System.Linq.Enumerable.Sum(benzene, a => System.Linq.Enumerable.Count(a.Links, l => l.Bond.IsDouble())) / 2);

            // A ring with a single double bond has to stay non-aromatic.
            var cyclohexene = new SmilesParser().Parse("C1=CCCCC1");
            FactoryRingModel.DefaultRingModel().Aromatize(cyclohexene);
            Assert.DoesNotContain(cyclohexene, x => x.Aromatic);

            // naphthalene has three Kekulé structures; the two with a single central bond are one form up to symmetry,
            // and the generator keeps forms by their canonical SMILES
            Assert.Equal(2, System.Linq.Enumerable.Count(FactoryRingModel.Kekulizator().GetAllKekuleForms(new SmilesParser().Parse("c1ccc2ccccc2c1"))));
        }

        [Fact]
        public void M15_MergingAMethylIntoBenzeneGivesToluene()
        {
            IEditableAtomsGraph scaffold = new SmilesParser().Parse("c1ccccc1");
            IEditableAtomsGraph fragment = new SmilesParser().Parse("CC");
            // The pair ties ring atom 0 to the first carbon of ethane; Merge takes the scaffold by
            // ref and leaves the result there.
            var sites = new List<MergePair> { new MergePair { ScaffoldAtom = scaffold[0], FragmentAtom = fragment[0] } };

            new MoleculeMerger(FactoryRingModel.DefaultRingModel(), RingModels.Aromatic).Merge(ref scaffold, fragment, sites);

            // The paired fragment carbon is taken up by the ring atom, leaving the other carbon as
            // a methyl, hence C7H8 with all six ring atoms still aromatic.
            Assert.Equal("C7H8", scaffold.MolecularFormula());
            Assert.Equal(6, System.Linq.Enumerable.Count(scaffold, x => x.Aromatic));
        }
    }
}
