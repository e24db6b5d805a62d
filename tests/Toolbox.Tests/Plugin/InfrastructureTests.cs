/*
 * Checks the two-way conversions between plug-in API values and in-process toolbox values: scales
 * and their declarations, data with qualifiers and ranges, QSAR statistics, capability flags,
 * metabolism results, QSAR kind checks and the structure comparer. Each test builds a value on one
 * side, converts it, converts it back where a reverse exists, and compares the fields that must
 * survive the trip. Tasks, capabilities and structures are Moq doubles, so every member not set up
 * in a test returns its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using RENDALOR.UoM.StandardDefinition;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.Docking.Api.Units;
using Toolbox.General.Data;
using Toolbox.General.Statistics;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>P9: 010's conversions between the plug-in API and the in-process toolbox types.</summary>
    public class InfrastructureTests
    {
        [Fact]
        public void P9_ScalesGoToScaleDeclarationsAndBack()
        {
            var ratio = TbScale.Mass;
            var ratioDeclaration = Assert.IsType<RatioScaleDeclaration>(ratio.ToScaleDeclaration());
            var ratioBack = Assert.IsType<TbRatioScale>(ratioDeclaration.ToScale());
            // The round trip must keep name, family group, identity and base unit; comparing
            // tuples reports all four in one assertion.
            Assert.Equal((ratio.Name, ratio.FamilyGroup, ratio.Identity, ratio.BaseUnit),
                (ratioBack.Name, ratioBack.FamilyGroup, ratioBack.Identity, ratioBack.BaseUnit));
            // Passing a unit to ToScale replaces the declaration's base unit, so the same mass
            // declaration gives a scale based on mg.
            Assert.Equal("mg", ((TbRatioScale)ratioDeclaration.ToScale("mg")).BaseUnit);

            var ordinal = TbScale.SkinSensitisationII_Ecetoc;
            var ordinalDeclaration = Assert.IsType<OrdinalScaleDeclaration>(ordinal.ToScaleDeclaration());
            var ordinalBack = Assert.IsType<TbOrdinalScale>(ordinalDeclaration.ToScale());
            Assert.Equal((ordinal.Name, ordinal.FamilyGroup, ordinal.Identity), (ordinalBack.Name, ordinalBack.FamilyGroup, ordinalBack.Identity));
            // Ordinal scales carry ordered labels instead of a base unit, so the labels are
            // compared in their order.
            Assert.Equal(ordinal.Labels, ordinalBack.Labels);
        }

        [Fact]
        public void P9_DataGoesToToolboxDataAndBackKeepingQualifiersAndRange()
        {
            var families = new DefaultFamilyGroup();
            // A closed range whose minimum 2 is qualified Greater and whose maximum 7 is qualified
            // LessOrEqual, in milligrams of the Mass family.
            var api = new TbData(new TbUnit("Mass", "mg"), null, TbDataQualifier.ClosedRange, 2, TbDataQualifier.Greater, 7, TbDataQualifier.LessOrEqual);

            // The family group resolves the API unit's family and name into a toolbox unit.
            IData toolbox = api.ToToolboxData(families);
            Assert.Equal("mg", toolbox.Unit.Unit);
            Assert.Equal((2d, 7d), (toolbox.MinValue.Value, toolbox.MaxValue.Value));

            // Converted back, the three qualifiers, both bounds and the unit's family and name
            // must all come out as they went in.
            var back = Assert.IsType<TbData>(toolbox.ToScalarData());
            Assert.Equal((TbDataQualifier.ClosedRange, TbDataQualifier.Greater, TbDataQualifier.LessOrEqual), (back.Qualifier, back.MinQualifier, back.MaxQualifier));
            Assert.Equal((2d, 7d), (back.MinValue.Value, back.MaxValue.Value));
            Assert.Equal(("Mass", "mg"), (back.Unit.FamilyName, back.Unit.Unit));

            // A single value takes the scalar conversion; its Circa qualifier must survive the way
            // back.
            var scalar = new TbScalarData(new TbUnit("Time", "h"), 3, TbDataQualifier.Circa).ToToolboxScalar(families);
            Assert.Equal((3d, "h"), (scalar.Value.Value, scalar.Unit.Unit));
            Assert.Equal(TbDataQualifier.Circa, scalar.ToScalarData().Qualifier);
        }

        [Fact]
        public void P9_QsarStatisticsGoToModelStatisticsAndBack()
        {
            var api = new TbQsarStatistics(40, 5, 38, 10, 2, 9);
            ToolboxModelStatistics model = ObjectTools.ToToolboxModelStatistics(api);
            // All six counts, the proprietary ones included, map one to one onto the model
            // statistics.
            Assert.Equal((40, 5, 38, 10, 2, 9), (model.TrainingSetCount, model.ProprietaryTrainingSetCount, model.TrainingSetDataCount,
                model.TestSetCount, model.ProprietaryTestSetCount, model.TestSetDataCount));

            TbQsarStatistics back = ObjectTools.ToTbQsarStatistics(model);
            // Only the four non-proprietary counts are checked on the way back.
            Assert.Equal((40, 38, 10, 9), (back.TrainingSetCount, back.TrainingSetDataCount, back.TestSetCount, back.TestSetDataCount));
            // Null statistics convert to a model object, not to null, with its counts unset.
            Assert.Null(ObjectTools.ToToolboxModelStatistics(null).TrainingSetCount);
        }

        [Fact]
        public void P9_FlagsFollowTheObjectsCapabilities()
        {
            var capabilities = new Mock<IToolboxObjectCapabilities>();
            capabilities.SetupGet(c => c.WorkWithMixtures).Returns(true);
            capabilities.SetupGet(c => c.WorkWithTautomericSets).Returns(true);
            // Capabilities left unset read false from the mock, so only the two set to true appear
            // as flags.
            Assert.Equal(TbObjectFlags.WorkWithMixtures | TbObjectFlags.WorkWithTautomericSets, capabilities.Object.GetFlags());

            // A later SetupGet replaces the earlier one for the same property, so mixtures turn
            // off while tautomeric sets stay on.
            capabilities.SetupGet(c => c.WorkWithMixtures).Returns(false);
            capabilities.SetupGet(c => c.IsThreadSafe).Returns(true);
            Assert.Equal(TbObjectFlags.WorkWithTautomericSets | TbObjectFlags.IsThreadSafe, capabilities.Object.GetFlags());
        }

        [Fact]
        public void P9_MetabolismResultKeepsEachProductOnceSortedBySmiles()
        {
            var task = new Mock<IToolboxTask>();
            string problem;
            // Moq leaves the out parameter at its default; the callback ignores it and wraps each
            // SMILES in a structure with a fresh id.
            task.Setup(t => t.CreateStructure(It.IsAny<string>(), out problem)).Returns((string smiles, string p) => Structure(smiles));

            // Parent quantity 0.1 and four products, of which OCC appears twice with the same
            // quantity 0.5.
            var plugin = new MetabolResult(0.1f, new[] { "OCC", "CC=O", "OCC", "CC(=O)O" }, new float?[] { 0.5f, 0.3f, 0.5f, 0.1f });
            var result = new MetabolismResult(plugin, task.Object);

            // The duplicate OCC is kept once and products are ordered by SMILES text: CC(=O)O
            // precedes CC=O because '(' sorts before '='.
            Assert.Equal(new[] { "CC(=O)O", "CC=O", "OCC" }, result.Products.Select(p => p.RSmiles));
            // Quantities move with their products through the sort, giving 0.1, 0.3, 0.5 instead
            // of the input order.
            Assert.Equal(new float?[] { 0.1f, 0.3f, 0.5f }, result.ProductsQuantities);
            Assert.Equal(0.1f, result.ParentQuantity);

            // A result built from a remark alone has no products and keeps the remark text.
            var none = new MetabolismResult(new MetabolResult("no reactive site"), task.Object);
            Assert.Empty(none.Products);
            Assert.Equal("no reactive site", none.Remark);
        }

        [Fact]
        public void QsarKindFollowsTheWrappersFlagsBeforeItsInterfaces()
        {
            var plain = new Mock<IToolboxQsar>().Object;
            // A bare QSAR implements none of the specialised interfaces, so all three checks are
            // false.
            Assert.False(plain.IsExportable() || plain.IsRegression() || plain.IsEquation());

            var regression = new Mock<IToolboxRegressionQsar>().Object;
            // A regression QSAR also counts as an equation, but not as exportable.
            Assert.True(regression.IsRegression() && regression.IsEquation());
            Assert.False(regression.IsExportable());

            // a wrapper implements every QSAR interface, yet only its flags count
            var wrapper = new Mock<IToolboxQsarWrapper>();
            wrapper.SetupGet(w => w.IsExportableQsar).Returns(true);
            Assert.True(wrapper.Object.IsExportable());
            // The mock leaves the wrapper's other flags unset, so they read false and both checks
            // fail.
            Assert.False(wrapper.Object.IsRegression());
            Assert.False(wrapper.Object.IsEquation());
        }

        [Fact]
        public void StructureComparerMatchesStructuresByTheirUniqueId()
        {
            var comparer = new StructureComparer();
            var id = Guid.NewGuid();
            // Same id with different SMILES: the comparer looks only at UniqueId, so ethanol
            // equals sameId while other, with identical SMILES, does not.
            var ethanol = Structure("CCO", id);
            var sameId = Structure("OCC", id);
            var other = Structure("CCO", Guid.NewGuid());

            Assert.True(comparer.Equals(ethanol, sameId));
            Assert.False(comparer.Equals(ethanol, other));
            // Two nulls are equal and a null against a structure is not, so callers need no null
            // checks of their own.
            Assert.True(comparer.Equals(null, null));
            Assert.False(comparer.Equals(ethanol, null));
            Assert.Equal(comparer.GetHashCode(ethanol), comparer.GetHashCode(sameId));
            // With the comparer the HashSet keeps only one of the two structures sharing the id,
            // so exactly one member carries it.
            Assert.Single(new HashSet<IStructure>(new[] { ethanol, sameId, other }, comparer), s => s.UniqueId == id);
        }

        /// <summary>
        /// Mocks a structure with the SMILES; when no id is passed a fresh Guid is used, so
        /// unrelated structures do not compare equal.
        /// </summary>
        private static IStructure Structure(string smiles, Guid id = default)
        {
            var structure = new Mock<IStructure>();
            structure.SetupGet(s => s.RSmiles).Returns(smiles);
            structure.SetupGet(s => s.UniqueId).Returns(id == default ? Guid.NewGuid() : id);
            return structure.Object;
        }
    }
}
