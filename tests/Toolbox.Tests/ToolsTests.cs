using System.Collections.Generic;
using RENDALOR.Extensions;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The rules of the shared utilities (RENDALOR.Tools) that the jobs rest on.</summary>
    public class ToolsTests
    {
        [Fact]
        public void PermutationOrder_GivesTheParityOfThePermutation()
        {
            Assert.False(new List<int> { 1, 2, 3, 4 }.PermutationOrder());
            Assert.True(new List<int> { 2, 1, 3, 4 }.PermutationOrder());
            Assert.False(new List<int> { 7, 9, 3 }.PermutationOrder());
            Assert.True(new List<int> { 9, 7, 3 }.PermutationOrder());
        }
    }
}
