/*
 * Builds a two-level category tree, a root and one child, and wraps both in a ProfileCategories.
 * It then checks lookup by bit array, by label and by profile mode. Finally it checks the mapping
 * between the two category-type enums in both directions.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.General.Objects.Profiling;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>Job S16: profiling cache bookkeeping of 011.</summary>
    public class ProfileCacheTests
    {
        [Fact]
        public void S16_CategoriesByBitsLabelsAndModes()
        {
            var root = new ProfilingCategoryNode("Protein binding", 2, null, Color.Black, null);
            var leaf = new ProfilingCategoryNode("Michael addition", 3, root, Color.Red, null);
            var profile = new ProfileCategories(null, new ProfileModeIndex(4, 40), new[]
            {
                new CategoryInfo(leaf, new ProfileModeIndex(1, 11)),
                new CategoryInfo(root, new ProfileModeIndex(0, 10))
            });

            // Only the second bit is set, and only the leaf comes back.
            Assert.Same(leaf, profile.GetCategoriesByBits(new BitArray(new[] { false, true })).Single().CategoryNode);
            // Asking for the leaf's label yields the leaf and then its parent.
            Assert.Equal(new[] { "Michael addition", "Protein binding" }, profile.CategoryIds(new[] { "Michael addition" }).Select(x => x.CategoryLabel));
            // BySmiles returns the second number of each category's ProfileModeIndex, in the order
            // the labels are given.
            Assert.Equal(new[] { 11, 10 }, profile.CategoryIds(ProfileMode.BySmiles, new[] { "Michael addition", "Protein binding" }));
            // A three-bit array against two categories is refused.
            Assert.Throws<System.ArgumentException>(() => profile.GetCategoriesByBits(new BitArray(3)));

            Assert.Equal(TbCategoryType.Mechanistic, EnCategoryType.CtMechanistic.ToTbCategoryType());
            Assert.Equal(EnCategoryType.CtExperimentalData, TbCategoryType.ExperimentalData.FromTbCategoryType());
        }
    }
}
