/*
 * Checks that TransferConfig and TransferLog give the same answer on which panel software strings
 * they accept: major 2 needs minor 01 or higher, major 3 passes, and a missing number or a bare
 * product name fails. Also checks the texts built for log entry sources, inputs and states.
 */
using Config.Domain;
using Config.Services;
using Xunit;

namespace ExConfigTool.Tests
{
    public class VersionAndTextTests
    {
        [Theory]
        [InlineData("EX3001-2.03Am", true)]
        [InlineData("EX3001-2-01Am", true)]
        [InlineData("EX3001-3-00", true)]
        [InlineData("EX3001-2-00", false)]
        [InlineData("EX3001-1-09", false)]
        [InlineData("EX3001-2-Am", false)]
        [InlineData("EX3001", false)]
        public void SupportedSoftwareVersions(string version, bool supported)
        {
            Assert.Equal(supported, new TransferConfig().IsSupportedProduct(version));
            Assert.Equal(supported, new TransferLog().IsSupportedProduct(version));
        }

        [Fact]
        public void LogEntryTextsFromSourceInputAndState()
        {
            Assert.Equal("RSI-3", ExLogEntry.BuildEventSourceString(ExLogEntry.TEventSource.source_RSI3));
            Assert.Equal("Control Panel", ExLogEntry.BuildEventSourceString(ExLogEntry.TEventSource.source_CTL_PANEL));
            Assert.Equal("Key Switch", ExLogEntry.BuildEventInputString(ExLogEntry.TEventSource.source_RSI1, 2));
            Assert.Equal("Event Log", ExLogEntry.BuildEventInputString(ExLogEntry.TEventSource.source_USER1, 0x0D));
            // Only the prefix is checked, so whatever follows "Out Of Range" for input 9 may vary.
            Assert.StartsWith("Out Of Range", ExLogEntry.BuildEventInputString(ExLogEntry.TEventSource.source_PSU, 9));
            Assert.Equal("Short Circuit", ExLogEntry.BuildEventStateString((ExLogEntry.TVisibleState)13));
        }
    }
}
