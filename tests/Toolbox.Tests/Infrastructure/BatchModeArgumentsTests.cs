using Toolbox.Infrastructure.Services.Models;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// The chemical range of a batch run, brought into the list's bounds.
    /// </summary>
    public class BatchModeArgumentsTests
    {
        [Theory]
        [InlineData(3, 5, 3, 5)]   // in range: kept
        [InlineData(-1, 5, 0, 5)]  // start before the first chemical: from the first
        [InlineData(12, 5, 0, 5)]  // start after the last chemical: from the first
        [InlineData(3, -1, 3, 9)]  // negative end: to the last
        [InlineData(3, 20, 3, 9)]  // end after the last chemical: to the last
        [InlineData(6, 2, 6, 9)]   // end before the start: to the last
        public void MakeValid_ClampsTheRangeToTheList(int from, int to, int expectedFrom, int expectedTo)
        {
            var arguments = new BatchModeArguments(from, to, false);

            arguments.MakeValid(0, 9);

            Assert.Equal((expectedFrom, expectedTo), (arguments.FromIndex, arguments.ToIndex));
        }
    }
}
