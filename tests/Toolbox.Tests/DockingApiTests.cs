using System;
using System.Linq;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Units;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The rules of 007's DTOs that the plug-in jobs rest on.</summary>
    public class DockingApiTests
    {
        [Fact]
        public void MetabolResult_RefusesProductsWithoutMatchingQuantities()
        {
            Assert.Throws<ArgumentException>(() => new MetabolResult(1f, new[] { "CCO" }, null));
            Assert.Throws<ArgumentException>(() => new MetabolResult(1f, null, new float?[] { 0.5f }));
            Assert.Throws<ArgumentException>(() => new MetabolResult(1f, new[] { "CCO", "CC=O" }, new float?[] { 0.5f }));
            var result = new MetabolResult(0.2f, new[] { "CC=O" }, new float?[] { 0.8f });
            Assert.Equal(new[] { "CC=O" }, result.Products);
            Assert.Empty(new MetabolResult("not metabolised").Products);
        }

        [Fact]
        public void TbData_FromScalarKeepsQualifierAndRangeKeepsMinMax()
        {
            var unit = new TbUnit("Concentration", "mg/L");
            var copy = new TbData(new TbScalarData(unit, 5, TbDataQualifier.Greater));
            Assert.Equal(TbDataQualifier.Greater, copy.Qualifier);
            Assert.Equal(5, copy.Value);
            Assert.Same(unit, copy.Unit);

            var range = new TbData(unit, null, TbDataQualifier.ClosedRange, 1, TbDataQualifier.GreaterOrEqual, 3, TbDataQualifier.LessOrEqual);
            Assert.Equal((1d, 3d), (range.MinValue.Value, range.MaxValue.Value));
            Assert.Equal(TbDataQualifier.LessOrEqual, range.MaxQualifier);
        }

        [Fact]
        public void TbProfilingCategories_BuildsNodesFromCategoryNames()
        {
            var categories = new TbProfilingCategories(new[] { "Aldehydes", "Ketones" }, 2, true, "No alert found");
            Assert.Equal(new[] { "Aldehydes", "Ketones" }, categories.ChildList.Select(n => n.NodeCaption));
            Assert.All(categories.ChildList, n => Assert.Equal(2, n.Version));
            Assert.Equal("No alert found", categories.CounterCategory);
        }

        [Fact]
        public void TbRatioScale_RefusesNullBaseUnit()
        {
            Assert.Throws<ArgumentException>(() => new TbRatioScale("Mass", null, Guid.NewGuid(), null));
            var scale = new TbRatioScale("Mass", null, Guid.NewGuid(), "g");
            Assert.Equal("kg", new TbRatioScale(scale, "kg").BaseUnit);
        }
    }
}
