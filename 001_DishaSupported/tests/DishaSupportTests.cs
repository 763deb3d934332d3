/*
 * Tests DishaSupport against JSON platform lists, and SMBIOSdata reading a system ID from table
 * 208. xUnit builds a fresh instance for each test, so the constructor creates a private temp
 * folder and Dispose deletes it. The tests fix how entries match CPU and system IDs, how the
 * supported CPU list is built, and which error codes a missing or unparsable list gives.
 */
using System;
using System.IO;
using DishaSupported;
using Xunit;

namespace DishaSupported.Tests
{
    public class DishaSupportTests : IDisposable
    {
        /// <summary>
        /// A new GUID in N format (32 hex digits, no dashes) keeps concurrently running instances
        /// from sharing a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "disha-" + Guid.NewGuid().ToString("N"));

        public DishaSupportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WriteList(string json)
        {
            var path = Path.Combine(_folder, "platforms.json");
            File.WriteAllText(path, json);
            return path;
        }

        /// <summary>
        /// The four entries cover each combination of empty and non-empty ID lists. 906EA sits in
        /// two entries, which the sorted-list test relies on.
        /// </summary>
        private const string Platforms = @"[
  { ""PlatformName"": ""Both"", ""CpuIDs"": [ ""906EA"" ], ""SystemIDs"": [ ""0A1B"" ] },
  { ""PlatformName"": ""CpuOnly"", ""CpuIDs"": [ ""A0652"", ""906EA"" ], ""SystemIDs"": [] },
  { ""PlatformName"": ""SystemOnly"", ""CpuIDs"": [], ""SystemIDs"": [ ""07C9"" ] },
  { ""PlatformName"": ""Empty"", ""CpuIDs"": [], ""SystemIDs"": [] }
]";

        [Fact]
        public void PlatformIsSupportedOnlyWhenTheListMatchesIt()
        {
            var support = new DishaSupport(WriteList(Platforms));

            // CPU tail, any case, and a system ID contained in an entry.
            Assert.Equal(ErrorCodes.Supported, support.IsDishaSupported(false, true, "BFEBFBFF000906ea", "a1"));
            // CPU-only entry ignores the system ID.
            Assert.Equal(ErrorCodes.Supported, support.IsDishaSupported(false, true, "BFEBFBFF000A0652", "FFFF"));
            // System-only entry ignores the CPU ID.
            Assert.Equal(ErrorCodes.Supported, support.IsDishaSupported(false, true, "0000", "07c9"));
            // CPU of an entry with system IDs needs one of them; an empty system ID matches none.
            Assert.Equal(ErrorCodes.NotSupported, support.IsDishaSupported(false, true, "906EA0", ""));
            // An empty CPU ID matches no CPU list, and FFFF is in no system list.
            Assert.Equal(ErrorCodes.NotSupported, support.IsDishaSupported(false, true, "", "FFFF"));
        }

        [Fact]
        public void EntryWithBothListsEmptyNeverMatches()
        {
            var support = new DishaSupport(WriteList(@"[{ ""PlatformName"": ""Empty"", ""CpuIDs"": [], ""SystemIDs"": [] }]"));

            Assert.Equal(ErrorCodes.NotSupported, support.IsDishaSupported(false, true, "", ""));
            Assert.Equal(ErrorCodes.NotSupported, support.IsDishaSupported(false, true, "906EA", "0A1B"));
        }

        [Fact]
        public void SupportedCpuIdsAreSortedWithoutRepeats()
        {
            var support = new DishaSupport(WriteList(Platforms));

            // 906EA is listed once although two entries name it.
            Assert.Equal(new[] { "906EA", "A0652" }, support.GetSupportedCpuIDs());
        }

        [Fact]
        public void MissingListGivesConfigFileNotFoundAndNoIds()
        {
            var support = new DishaSupport(Path.Combine(_folder, "missing.json"));

            Assert.Equal(ErrorCodes.ConfigFileNotFound, support.IsDishaSupported(false, true, "906EA", "0A1B"));
            Assert.Empty(support.GetSupportedCpuIDs());
        }

        [Fact]
        public void UnreadableListGivesUnknownException()
        {
            var support = new DishaSupport(WriteList("{ not json"));

            // Text that is not JSON surfaces as this code, not as a thrown parse error.
            Assert.Equal(ErrorCodes.UnKnownException, support.IsDishaSupported(false, true, "906EA", "0A1B"));
        }

        [Fact]
        public void ReadingThisMachineWithoutWmiGivesWmiException()
        {
            // WMI is Windows-only: under Mono reading the CPU ID fails, which is the code's own error path.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return;
            var support = new DishaSupport(WriteList(Platforms));

            // The one-argument overload reads this machine's IDs itself.
            Assert.Equal(ErrorCodes.WmiException, support.IsDishaSupported(false));
        }

        [Fact]
        public void SystemIdIsReadFromTable208()
        {
            var data = new SMBIOSdata();
            // With 254 at offset 6, the ID comes from the two bytes at offset 8, low byte first:
            // 0x0A, 0x01 makes 0x010A, printed "10A". The plain table's byte 0x0B at offset 6
            // gives "0B".
            var special = new SMBIOStable { TableType = 208, FormattedSection = new byte[] { 208, 10, 0, 0, 0, 0, 254, 0, 0x0A, 0x01 } };
            var plain = new SMBIOStable { TableType = 208, FormattedSection = new byte[] { 208, 10, 0, 0, 0, 0, 0x0B } };

            Assert.Equal("10A", data.GetSystemId(special));
            Assert.Equal("0B", data.GetSystemId(plain));
            // Assert.Throws needs exactly Exception, not a subclass, for any table type other than
            // 208.
            Assert.Throws<Exception>(() => data.GetSystemId(new SMBIOStable { TableType = 1 }));
        }
    }
}
