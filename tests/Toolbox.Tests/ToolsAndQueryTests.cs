using RENDALOR.SearchQueries.AdditionalId;
using RENDALOR.Tools.IDNumbers;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The additional-id query (003) and the CAS number rules the substance jobs rest on.</summary>
    public class ToolsAndQueryTests
    {
        [Fact]
        public void S19_SearchQueryAdditionalIdIsDefined()
        {
            var query = new SearchQueryAdditionalId
            {
                SearchDefinition = new AddtitionalIdSearchDefinition(false) { Label = "EC number" }
            };
            Assert.False(query.IsDefined());

            query.SearchDefinition.IDs = new[] { "231-791-2" };
            Assert.True(query.IsDefined());
        }

        [Fact]
        public void CasNumber_TryParse_AcceptsAValidNumberWithDashes()
        {
            Assert.True(CasNumber.TryParse("7732-18-5", out var water));
            Assert.Equal(7732185, water);
            Assert.True(CasNumber.TryParse("64-17-5", out var ethanol));
            Assert.Equal(64175, ethanol);
        }

        [Fact]
        public void CasNumber_TryParse_RefusesAWrongCheckDigit()
        {
            Assert.False(CasNumber.TryParse("7732-18-4", out _));
            Assert.False(CasNumber.TryParse("64-17-6", out _));
        }
    }
}
