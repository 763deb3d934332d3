/*
 * Tests for the client library's helpers, each calling the code directly and checking its results
 * and the exceptions it throws. Each test instance gets its own temporary folder, created in the
 * constructor and deleted recursively in Dispose, which xUnit calls after every test. The
 * access-control test replaces the real rule manager with a recording fake, so only the manager's
 * walk over folders and its status codes are checked. Tests that change the thread culture or
 * environment variables restore them in finally, because the assembly runs its tests one at a time
 * and later tests would otherwise inherit the change.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Xml.Serialization;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.RenvoVex;
using Torritix.DordeTor.Client.RenvoVex.Resource;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.SecurityHelper.AccessControl;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Torritix.Tests
{
    public class ClientLibraryTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) keeps each instance's folder distinct
        /// from any other test's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));

        public ClientLibraryTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the subfolders and files that tests leave behind.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CatalogBundleIsRead()
        {
            var catalog = Path.Combine(_folder, "DordeTorAgentCatalog.xml");
            // The sample covers each nested shape the reader must map: CabFiles with Version Major
            // and Minor, Source Include and Exclude lists, and a Categories wrapper inside
            // DependsOn.
            File.WriteAllText(catalog, @"<TorritixSoftware><Bundle><BaseLocation>http://catalog.example/</BaseLocation><CatalogVersion>2.1</CatalogVersion>
<Products><Product><ID>SA</ID><Version><MajorVersion>4</MajorVersion><MinorVersion>1</MinorVersion><BuildNumber>0</BuildNumber><Revision>7</Revision></Version>
<DownloadPathURL>agent.msi</DownloadPathURL><CabFiles><CabFile><Name>drivers.cab</Name><Version><Major>1</Major><Minor>2</Minor></Version>
<Source><Include>win10</Include><Exclude>arm</Exclude></Source></CabFile></CabFiles>
<DependsOn><Categories><Category Class=""Win32_OperatingSystem"" Property=""Version""><Include>^10\.</Include></Category></Categories></DependsOn>
</Product></Products></Bundle></TorritixSoftware>");
            var reader = new DordeTorAgentCatalogFileReader();

            var bundle = reader.ReadDordeTorAgentSoftwareBundle(catalog);

            // CatalogVersion is read as a decimal, so the text 2.1 must become 2.1m exactly.
            Assert.Equal(2.1m, bundle.CatalogVersion);
            var product = Assert.Single(bundle.Products);
            Assert.Equal("7", product.Version.Revision);
            var cab = Assert.Single(product.CabFiles);
            // Gathering the values into arrays lets one assertion check all five cab fields at
            // once.
            Assert.Equal(new[] { "drivers.cab", "1", "2", "win10", "arm" }, new[] { cab.Name, cab.Version.Major, cab.Version.Minor, cab.Source.Include[0], cab.Source.Exclude[0] });
            var category = Assert.Single(product.DependsOn.Categories);
            Assert.Equal(new[] { "Win32_OperatingSystem", "Version", "^10\\." }, new[] { category.Class, category.Property, category.Include.Single() });

            // An empty path is rejected with ArgumentNullException before any file access, while a
            // path to a file that does not exist surfaces as FileNotFoundException.
            Assert.Throws<ArgumentNullException>(() => reader.ReadDordeTorAgentSoftwareBundle(""));
            Assert.Throws<FileNotFoundException>(() => reader.ReadDordeTorAgentSoftwareBundle(Path.Combine(_folder, "none.xml")));
        }

        [Fact]
        public void AppConfigValuesAndMissingKeys()
        {
            var config = new AppConfigWrapper();

            // Relies on a TestSetting entry with the value "configured" in the test assembly's
            // config file. HasKey matches keys regardless of case, as the lowercase "testsetting"
            // shows, and a missing key gives null rather than an exception.
            Assert.Equal("configured", config.GetValue("TestSetting"));
            Assert.True(config.HasKey("testsetting"));
            Assert.Null(config.GetValue("Missing"));
            Assert.False(config.HasKey("Missing"));
        }

        /// <summary>
        /// Both properties are strings, so the options must turn a JSON number and a JSON object
        /// into text for them.
        /// </summary>
        public class Message
        {
            public string Code { get; set; }
            public string Text { get; set; }
        }

        [Fact]
        public void NumberToStringOptionsReadNumbersAndWriteStrings()
        {
            var options = JsonSerializerOptionsUtility.JsonNumberToStringConverters();

            // The object value for text is kept as its raw JSON text, including the space after
            // the colon.
            var message = JsonSerializer.Deserialize<Message>("{\"code\": 42, \"text\": {\"a\": 1}}", options);

            Assert.Equal("42", message.Code);
            Assert.Equal("{\"a\": 1}", message.Text);
            // The culture is saved here and restored in finally, so a failing assertion cannot
            // leave de-DE set for the tests that run after this one.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // A decimal keeps its JSON text, whatever the culture's separator.
                Assert.Equal("1.50", JsonSerializer.Deserialize<Message>("{\"code\": 1.50}", options).Code);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The write options give compact output and keep null properties, as Text:null shows.
            // JsonPropertyNull instead writes a space after each colon and leaves out null
            // properties.
            Assert.Equal("{\"Code\":\"42\",\"Text\":null}", JsonSerializer.Serialize(new Message { Code = "42" }, JsonSerializerOptionsUtility.JsonSerializeFalseWriteOptions()));
            Assert.Contains("\"Code\": \"7\"", JsonSerializer.Serialize(new Message { Code = "7" }, JsonSerializerOptionsUtility.JsonPropertyNull()));
            Assert.DoesNotContain("Text", JsonSerializer.Serialize(new Message { Code = "7" }, JsonSerializerOptionsUtility.JsonPropertyNull()));
        }

        /// <summary>
        /// Reply carries a namespace so that plain XML can round-trip. PlainReply has none, which
        /// is what lets the SOAP parser map a body element in another namespace onto it.
        /// </summary>
        [XmlRoot("Reply", Namespace = "urn:test")]
        public class Reply
        {
            public string Status { get; set; }
        }

        [XmlRoot("Reply")]
        public class PlainReply
        {
            public string Status { get; set; }
        }

        [Fact]
        public void XmlSerializesDeserializesAndParsesSoapBody()
        {
            // Default serialization has no XML declaration and does declare the xsi namespace.
            // With both arguments true, the declaration is added and the xsi namespace is left
            // out.
            var xml = new Reply { Status = "OK" }.ToSerializedXml();
            Assert.StartsWith("<Reply", xml);
            Assert.Contains("xmlns:xsi", xml);
            var declared = new Reply { Status = "OK" }.ToSerializedXml(true, true);
            Assert.StartsWith("<?xml", declared);
            Assert.DoesNotContain("xmlns:xsi", declared);

            Reply reply;
            Assert.True(xml.TryXmlDeserialize(out reply));
            Assert.Equal("OK", reply.Status);
            // A root element that does not match the type gives false and sets the out value to
            // null.
            Assert.False("<Other/>".TryXmlDeserialize(out reply));
            Assert.Null(reply);

            var soap = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><Reply xmlns=\"urn:other\"><Status>Done</Status></Reply></soap:Body></soap:Envelope>";
            PlainReply plain;
            // With false as the second argument, the body's Reply element in urn:other does not
            // parse into PlainReply. The default accepts it.
            Assert.False(soap.TryParseSoapEnvelope(out plain, false));
            Assert.True(soap.TryParseSoapEnvelope(out plain));
            Assert.Equal("Done", plain.Status);
            // Both the prefixed element names and the xsi:type attribute on Status must still map
            // onto PlainReply.
            var prefixed = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><m:Reply xmlns:m=\"urn:other\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<m:Status xsi:type=\"xsd:string\">Ready</m:Status></m:Reply></soap:Body></soap:Envelope>";
            Assert.True(prefixed.TryParseSoapEnvelope(out plain));
            Assert.Equal("Ready", plain.Status);
            // An Envelope with no Body gives false rather than throwing.
            Assert.False("<Envelope/>".TryParseSoapEnvelope(out plain));
        }

        [Fact]
        public void EnumParseAndTryParse()
        {
            // Parse ignores case and also accepts a numeric string, where 1 is Monday. An unknown
            // name throws ArgumentException, and so does a type argument that is not an enum, such
            // as int.
            Assert.Equal(DayOfWeek.Friday, EnumUtility<DayOfWeek>.Parse("friday"));
            Assert.Equal(DayOfWeek.Monday, EnumUtility<DayOfWeek>.Parse("1"));
            Assert.Throws<ArgumentException>(() => EnumUtility<DayOfWeek>.Parse("someday"));
            Assert.Throws<ArgumentException>(() => EnumUtility<int>.Parse("1"));
            // TryParse returns the given fallback instead of throwing, and matches names
            // regardless of case just as Parse does.
            Assert.Equal(DayOfWeek.Sunday, EnumUtility<DayOfWeek>.TryParse("someday", DayOfWeek.Sunday));
            Assert.Equal(DayOfWeek.Tuesday, EnumUtility<DayOfWeek>.TryParse("TUESDAY", DayOfWeek.Sunday));
        }

        /// <summary>
        /// A rule manager that records its calls and fails where a test tells it to.
        /// </summary>
        private class RuleManager : IFileSystemAccessRuleManager
        {
            /// <summary>
            /// A ConcurrentBag keeps no order, so the assertions sort its entries or check them
            /// with Contains.
            /// </summary>
            public ConcurrentBag<string> Calls { get; } = new ConcurrentBag<string>();
            public bool Throws;
            public bool Junction;
            public EAccessRuleStatusCode Ownership;
            /// <summary>
            /// CheckFolderPermission reports a folder as improper when its path ends with this
            /// text.
            /// </summary>
            public string ImproperFolder = "";

            /// <summary>
            /// Reports whatever status the test put in Ownership, so a test can make the ownership
            /// step fail.
            /// </summary>
            public EAccessRuleStatusCode SetOwnershipToAdministrator(string folderPath) => Ownership;
            public void SetFolderAccessRulesToEveryone(string folderPath, bool preserveInheritance = false) => Record(folderPath, preserveInheritance);
            public void SetFolderAccessRulesToAdministratorAndSystem(string folderPath, bool preserveInheritance = false) => Record(folderPath, preserveInheritance);
            public bool CheckFolderPermission(string folderPath) => !folderPath.EndsWith(ImproperFolder);
            public void CheckAndFixCanonicalAcl(string folderPath) { }
            public bool CheckIfAdminAndSystemHasFullControl(string folderPath) => true;
            public void RestoreFolderAccess(string folderPath) { }
            public bool IsJunctionPointPresent(string folderPath, bool checkSubDirectories = true) => Junction;

            /// <summary>
            /// Each call is recorded as the folder name plus the preserve flag, for example
            /// "kept:True". With Throws set, it throws UnauthorizedAccessException before
            /// recording, so the manager's error status can be tested.
            /// </summary>
            private void Record(string folderPath, bool preserveInheritance)
            {
                if (Throws)
                    throw new UnauthorizedAccessException();
                Calls.Add(Path.GetFileName(folderPath) + ":" + preserveInheritance);
            }
        }

        [Fact]
        public void AccessControlManagerReportsEachStatus()
        {
            // Builds the layout root, root/sub, root/sub/kept and root/skip. The folder at missing
            // is never created.
            Directory.CreateDirectory(Path.Combine(_folder, "sub", "kept"));
            Directory.CreateDirectory(Path.Combine(_folder, "skip"));
            var missing = Path.Combine(_folder, "missing");
            var exclude = new List<string> { Path.Combine(_folder, "skip") };
            var rules = new RuleManager();
            var manager = new FileSystemAccessControlManager(rules);

            Assert.Equal(EAccessRuleStatusCode.Success, manager.SetFolderPermissionToEveryone(_folder));
            // The root is recorded with preserveInheritance false and each of the three subfolders
            // with true. The OrderBy key is false only for the root entry, and false sorts first,
            // so the root leads and the rest follow alphabetically: kept, skip, sub.
            Assert.Equal(new[] { Path.GetFileName(_folder) + ":False", "kept:True", "skip:True", "sub:True" }, rules.Calls.OrderBy(c => c != Path.GetFileName(_folder) + ":False").ThenBy(c => c));
            Assert.Equal(EAccessRuleStatusCode.DirectoryNotFound, manager.SetFolderPermissionToEveryone(missing));

            rules = new RuleManager();
            manager = new FileSystemAccessControlManager(rules);
            // With skip in the exclude list, that folder gets no rule, while sub's child kept
            // still does.
            Assert.Equal(EAccessRuleStatusCode.Success, manager.SetFolderPermissionToAdministrator(_folder, exclude));
            Assert.DoesNotContain("skip:True", rules.Calls);
            Assert.Contains("kept:True", rules.Calls);
            rules.Ownership = EAccessRuleStatusCode.ChangeOwnershipError;
            // When the ownership change fails, its status is returned as it is.
            Assert.Equal(EAccessRuleStatusCode.ChangeOwnershipError, manager.SetFolderPermissionToAdministrator(_folder, null));
            rules.Throws = true;
            // An exception from the rule manager comes back as the Error status instead of
            // reaching the caller, for both operations.
            Assert.Equal(EAccessRuleStatusCode.Error, manager.SetFolderPermissionToEveryone(_folder));
            Assert.Equal(EAccessRuleStatusCode.Error, manager.SetFolderPermissionToAdministrator(_folder, null));

            rules = new RuleManager();
            manager = new FileSystemAccessControlManager(rules);
            Assert.Equal(EAccessRuleStatusCode.DirectoryNotFound, manager.CheckFolderPermission(missing, null));
            // Creates root/sub/protected, which the later permission checks then walk over along
            // with the other folders.
            CreateDirectoryWithAcl.CreateDirectory(Path.Combine(_folder, "sub", "protected"));
            Assert.True(Directory.Exists(Path.Combine(_folder, "sub", "protected")));
            rules.ImproperFolder = "skip";
            // With skip marked improper, excluding it gives Success, while the same check without
            // an exclude list gives ImproperAcl.
            Assert.Equal(EAccessRuleStatusCode.Success, manager.CheckFolderPermission(_folder, exclude));
            Assert.Equal(EAccessRuleStatusCode.ImproperAcl, manager.CheckFolderPermission(_folder, null));
            rules.ImproperFolder = Path.GetFileName(_folder);
            // The root folder is checked even when an exclude list is passed.
            Assert.Equal(EAccessRuleStatusCode.ImproperAcl, manager.CheckFolderPermission(_folder, exclude));
            rules.Junction = true;
            // With a junction present and the root also marked improper, JunctionDetected is the
            // status returned.
            Assert.Equal(EAccessRuleStatusCode.JunctionDetected, manager.CheckFolderPermission(_folder, exclude));
        }

        [Fact]
        public void EventLogEntriesCarryTheirSourceTypeAndException()
        {
            // Mono keeps its event log in files when told where; Windows writes the real log.
            if (Type.GetType("Mono.Runtime") == null)
                return;
            // The value local: followed by a path makes Mono store event log entries as files
            // inside the test folder, which Dispose removes. The variable is cleared in finally.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(_folder, "eventlog"));
            try
            {
                EventLogger.EventLogEntry("Junction Detected", categories: "DordeTorTest", type: EventLogEntryType.Warning);
                EventLogger.EventLogEntry("Copy failed", new IOException("disk full"));

                using (var log = new EventLog("Application"))
                {
                    var entries = log.Entries.Cast<EventLogEntry>().Select(e => e.Source + "|" + e.EntryType + "|" + e.Message).ToList();
                    // The first entry keeps its given source and its Warning type. The second,
                    // given no category, gets the source DordeTor and the type Error, and its
                    // message is the text and the exception message joined by a newline.
                    Assert.Equal(new[] { "DordeTorTest|Warning|Junction Detected", "DordeTor|Error|Copy failed\ndisk full" }, entries);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }

        [Fact]
        public void PlatformWithoutItsComputerSystemDataIsNotTheVendors()
        {
            // WMI is Windows-only: without it the query finds nothing, which the check reads as
            // other hardware.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return;
            // Without WMI, GetSystemComponents returns an empty dictionary and
            // CheckProductPlatform gives false.
            Assert.Empty(CheckPlatformUtility.GetSystemComponents(new[] { "OEMStringArray", "Manufacturer" }));
            Assert.False(CheckPlatformUtility.CheckProductPlatform());
        }

        [Fact]
        public void DelegateCommandRunsItsActionAndKeepsFailuresFromTheCaller()
        {
            object received = null;
            // The predicate admits only a non-null parameter. A null predicate leaves the command
            // always executable, and an exception thrown by the action does not reach the caller
            // of Execute.
            var command = new DelegateCommand(parameter => received = parameter, parameter => parameter != null);
            var failing = new DelegateCommand(parameter => throw new InvalidOperationException(), null);

            command.Execute("Retry");

            Assert.Equal("Retry", received);
            Assert.True(command.CanExecute("x"));
            Assert.False(command.CanExecute(null));
            Assert.True(failing.CanExecute(null));
            failing.Execute(null);
        }

        [Fact]
        public void InstallerStringsAreReadInUsEnglish()
        {
            // No strings are embedded for French: US English serves it.
            var culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            try
            {
                // These are the US English resource values, served for fr-FR. ErrorCode is a
                // format string that takes the code as {0}.
                Assert.Equal("Application is busy..", Resource.ApplicationBusyMessage);
                Assert.StartsWith("An error has occurred (Error Code: {0}).", Resource.ErrorCode);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
