/*
 * Checks that an additional-id query counts as defined only once its search definition holds IDs;
 * a label alone is not enough.
 */
using RENDALOR.SearchQueries.AdditionalId;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The additional-id query (003).</summary>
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

            // A single id is enough to make the query defined.
            query.SearchDefinition.IDs = new[] { "231-791-2" };
            Assert.True(query.IsDefined());
        }
    }
}
