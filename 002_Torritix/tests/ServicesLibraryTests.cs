/*
 * Exercises the services library against real files: each test gets its own temporary folder,
 * writes its input through Write, and checks the catalog reader, logger, hash, certificate and
 * cabinet utilities from the outside. xUnit builds a new instance for every test, so the
 * constructor creates the folder before each test body and Dispose removes it and its contents
 * afterwards.
 */
using System;
using System.IO;
using Torritix.Services.DordeTor.CommonUtilities;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Xunit;

namespace Torritix.Tests
{
    public class ServicesLibraryTests : IDisposable
    {
        /// <summary>
        /// Guid format "N" gives 32 hex digits without hyphens, so each instance gets a folder name
        /// of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "torritix-" + Guid.NewGuid().ToString("N"));

        public ServicesLibraryTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Overwrites any file of the same name and returns the full path, which the tests pass
        /// straight to the code under test.
        /// </summary>
        private string Write(string name, string text)
        {
            var path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CatalogReaderReadsLegacyAgentAndProductLists()
        {
            var catalog = Write("catalog.xml", Catalogs.Catalog("http://catalog.example/base/", "2.0",
                Catalogs.Product("3.5.0.0", "agent/consumer.msp", "C1", "^3\\.", "^3\\.0"),
                Catalogs.Product("3.6.0.0", "agent/commercial.msi", "B1", null)));
            var reader = new DordeTorAgentCatalogFileReader();

            var version = reader.GetVersionOfLatestDordeTorAgent(catalog);
            Assert.Equal(new[] { "3", "2", "0", "10" }, new[] { version.MajorVersion, version.MinorVersion, version.BuildNumber, version.Revision });
            // The expected values depend on the machine. On a 64-bit OS the URL ends in
            // x64/DordeTor.msi and the hash is HASH64. Otherwise the folder is x86 while the hash
            // is HASH32.
            var bits = Environment.Is64BitOperatingSystem ? "64" : "32";
            Assert.Equal("http://catalog.example/base/x" + (bits == "64" ? "64" : "86") + "/DordeTor.msi", reader.GetLatestDordeTorAgentDownloadLocation(catalog));
            Assert.Equal("HASH" + bits, reader.GetDordeTorAgentExeHashFromCatalogFile(catalog));
            Assert.Equal("2.0", reader.GetCatalogVersionFromCatalogFile(catalog));
            Assert.Equal("http://catalog.example/base/", reader.GetBaseURLFromCatalogFile(catalog));

            var consumer = Assert.Single(reader.GetConsumerProductsDetailFromCatalogFile(catalog));
            Assert.Equal("agent/consumer.msp", consumer.DownloadPathURL);
            Assert.Equal("C1", consumer.DownloadFilehash);
            // DependsOn is a list of lists here; the nested Single calls require exactly one group
            // holding exactly one item.
            var item = Assert.Single(Assert.Single(consumer.DependsOn));
            Assert.Equal(new[] { "Win32_Product", "Version", "Name='DordeTorAgent'" }, new[] { item.Class, item.Property, item.Where });
            Assert.Equal(new[] { "^3\\." }, item.Include);
            Assert.Equal(new[] { "^3\\.0" }, item.Exclude);
            var commercial = Assert.Single(reader.GetCommercialProductsDetailFromCatalogFile(catalog));
            Assert.Equal("3", commercial.Version.MajorVersion);
            // A product written with null dependencies must come back with DependsOn null, not an
            // empty list.
            Assert.Null(commercial.DependsOn);
        }

        [Fact]
        public void CatalogReaderThrowsForAFileThatIsNotACatalog()
        {
            var reader = new DordeTorAgentCatalogFileReader();

            // ThrowsAny accepts any exception type, so only the failure itself is checked, both
            // for an unexpected root element and for a file that does not exist.
            Assert.ThrowsAny<Exception>(() => reader.GetCatalogVersionFromCatalogFile(Write("bad.xml", "<Other/>")));
            Assert.ThrowsAny<Exception>(() => reader.GetBaseURLFromCatalogFile(Path.Combine(_folder, "missing.xml")));
        }

        [Fact]
        public void LoggerAppendsEntriesWithTheExceptionToItsFile()
        {
            // The logs subfolder is never created here, so the test also requires the logger to
            // create it.
            var logFile = Path.Combine(_folder, "logs", "test.log");
            var logger = LogManager.GetLogger(typeof(ServicesLibraryTests), logFile);

            logger.Info("first entry");
            try
            {
                throw new InvalidOperationException("broken step");
            }
            catch (InvalidOperationException ex)
            {
                logger.Error("second entry", ex);
            }

            var lines = File.ReadAllText(logFile);
            Assert.Contains("[INFO] Torritix.Tests.ServicesLibraryTests - first entry", lines);
            Assert.Contains("[ERROR] Torritix.Tests.ServicesLibraryTests - second entry", lines);
            Assert.Contains("broken step", lines);
            Assert.Contains(nameof(LoggerAppendsEntriesWithTheExceptionToItsFile), lines);
        }

        [Fact]
        public void HashOfAFileIsItsSha256Digest()
        {
            // The exact comparison requires the digest as uppercase hex with no separators.
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", HashUtility.GetHashFromFile(Write("abc.txt", "abc")));
        }

        [Fact]
        public void UnsignedFileAndNonCabinetFail()
        {
            var file = Write("plain.cab", "not a cabinet");

            // Both utilities must report failure by returning false rather than throwing; a null
            // subject is passed to the certificate check.
            Assert.False(CertificateUtility.ValidateCertificateSignatureAndSubject(file, null));
            Assert.False(CabUtility.Decompress(file, Path.Combine(_folder, "out")));
        }
    }
}
