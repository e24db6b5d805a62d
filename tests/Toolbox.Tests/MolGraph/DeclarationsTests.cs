using System;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;
using Xunit;

namespace Toolbox.Tests
{
    public class DeclarationsTests
    {
        [Fact]
        public void Elements_AreNumberedByAtomicNumberAndPrintTheirSymbol()
        {
            Assert.Equal(ChemicalElement.C, ChemicalElement.Carbon);
            Assert.Equal(ChemicalElement.P, ChemicalElement.Phosphore);
            Assert.Equal(17, (int)ChemicalElement.Cl);
            Assert.Equal("C", ChemicalElement.Carbon.Symbol());
            Assert.Equal("S", ChemicalElement.SULFUR.Symbol());
            Assert.Equal("se", ChemicalElement.Selenium.Symbol(true));
            Assert.Equal("[Na]", ChemicalElement.Sodium.ToSMILES(false));
            Assert.Equal("c", ChemicalElement.C.ToSMILES(true));
            Assert.Equal(14, ChemicalElement.Silicon.PeriodicTablePosition().Group);
            Assert.Equal(8, ChemicalElement.Fe.PeriodicTablePosition().Group);
            Assert.Equal(3, ChemicalElement.Gd.PeriodicTablePosition().Group);
            Assert.True(ChemicalElement.Sodium.IsMetal());
            Assert.False(ChemicalElement.Carbon.IsMetal());
            Assert.True(ChemicalElement.Iodine.IsHalogen());
            Assert.False(ChemicalElement.X.IsRealAtom());
        }

        [Fact]
        public void Elements_EachDistinctValueHasItsOwnSymbol()
        {
            var elements = Enum.GetValues<ChemicalElement>().Distinct().ToList();
            Assert.Equal(118 + 6, elements.Count);
            Assert.Equal(elements.Count, elements.Select(x => x.Symbol()).Distinct().Count());
        }

        [Theory]
        [InlineData(BondType.Single, "-")]
        [InlineData(BondType.Double, "=")]
        [InlineData(BondType.Triple, "#")]
        [InlineData(BondType.Aromatic, ":")]
        [InlineData(BondType.BoundaryUp, "/")]
        [InlineData(BondType.BoundaryDown, "\\")]
        [InlineData(BondType.Separator, ".")]
        [InlineData(BondType.Empty, "~")]
        public void BondType_SmilesSymbolsRoundTrip(BondType bond, string symbol)
        {
            Assert.Equal(symbol, bond.DayligthSmilesBond());
            Assert.Equal(bond, symbol.FromDylightString());
            if (bond != BondType.Separator)
            {
                Assert.True(symbol.Parse(0, true, out var parsed));
                Assert.Equal(bond, parsed);
            }
        }

        [Fact]
        public void BondType_OrdersAndStereoRules()
        {
            Assert.Equal(2, BondType.SingleUp.BondCode());
            Assert.Equal(3, BondType.Aromatic.BondCode());
            Assert.Equal(4, BondType.DoubleCis.BondCode());
            Assert.Equal(6, BondType.Triple.BondCode());
            Assert.False(BondType.None.IsCovalent());
            Assert.False(BondType.DoubleD.IsCovalent());
            Assert.True(BondType.DoubleD.IsCovalent(true));

            Assert.Equal(BondType.SingleDown, BondType.SingleUp.Reverse());
            Assert.Equal(BondType.SingleUp4Edral, BondType.SingleUp4Edral.Reverse());
            Assert.Equal(BondType.SingleDown4Edral, BondType.SingleUp4Edral.Invert());
            Assert.False(BondType.SingleUp.Symetric());
            Assert.True(BondType.Double.Symetric());

            Assert.Equal(BondType.Double, BondType.Single.IncrementBond());
            Assert.Equal(BondType.Double, BondType.Triple.DecrementBond());
            Assert.Equal(BondType.Unknown, BondType.Single.DecrementBond());
        }

        [Fact]
        public void BondType_QueryBondMatching()
        {
            Assert.True(BondType.Single.CanMatch(false, BondType.SingleUp));
            Assert.False(BondType.Single.CanMatch(false, BondType.Aromatic));
            Assert.True(BondType.SingleOrAromatic.CanMatch(false, BondType.Aromatic));
            Assert.False(BondType.DoubleCis.CanMatch(false, BondType.DoubleTrans));
            Assert.True(BondType.DoubleCis.CanMatch(false, BondType.DoubleTrans, true));
            Assert.False(BondType.AnyRingBond.CanMatch(false, BondType.Single));
            Assert.True(BondType.AnyRingBond.CanMatch(true, BondType.Single));
            Assert.True(BondType.Any.CanMatch(false, BondType.Triple));
        }

        [Fact]
        public void Correspondence_KeepsPairsAndForgetsADisconnectedTarget()
        {
            var target = new[] { new AtomAdjacent(ChemicalElement.C), new AtomAdjacent(ChemicalElement.O) };
            var query = new[] { new AtomAdjacent(ChemicalElement.C) };
            var correspondence = new Correspondence();
            correspondence.Add(target[0], query[0]);
            correspondence.Add(target[1], query[0]);

            var copy = new Correspondence(correspondence);
            Assert.Equal(new IConnectedAtom[] { target[0], target[1] }, correspondence.GetMappedTargetAtoms(query[0]));
            Assert.Equal(new IConnectedAtom[] { query[0] }, correspondence.GetQueryAtomsThatMatch(target[1]));

            Assert.False(correspondence.Disconnected(target[1]));
            Assert.False(correspondence.ContainsTargetAtom(target[1]));
            Assert.Equal(new IConnectedAtom[] { target[0] }, correspondence.GetMappedTargetAtoms(query[0]));
            Assert.True(copy.ContainsTargetAtom(target[1]));
            Assert.True(correspondence.Disconnected(target[1]));
        }
    }
}
