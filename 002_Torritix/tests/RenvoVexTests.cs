/*
 * Drives the installer through the Unity container that DependencyConfig configures, against a
 * local TestServer that stands in for the download server. The constructor points the resolved
 * settings' FtpServerUrl at that server and resets the static ApplicationInfo run state (UI shown,
 * exit code 0, no proxy, network available), because tests both read and change it. Dispose stops
 * the server, deletes the temporary folder and, on Mono, removes the registry trees the tests
 * write. Tests that write machine registry keys return early unless the registry is emulated.
 * Static events are subscribed in each test and unsubscribed in finally, so no handler outlives
 * its test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Torritix.Services.DordeTor.CommonUtilities;
using Torritix.Services.DordeTor.DomainModel.Generated;
using Torritix.Services.DordeTor.RenvoVex;
using Torritix.Services.DordeTor.RenvoVex.ApplicationSettings;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
using Torritix.Services.DordeTor.RenvoVex.DownloadManager;
using Torritix.Services.DordeTor.RenvoVex.Repository;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Torritix.Services.DordeTor.RenvoVex.ViewModel;
using Unity;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// The installer's jobs through the container the program configures. A visible UI keeps the
    /// install steps from ending the test process.
    /// </summary>
    public class RenvoVexTests : IDisposable
    {
        /// <summary>
        /// These are LocalMachine paths that tests create. Dispose deletes both trees.
        /// </summary>
        private const string AgentKey = @"SOFTWARE\Torritix";
        private const string FrameworkKey = @"SOFTWARE\Microsoft\NET Framework Setup";

        /// <summary>
        /// The tests write agent, commercial and framework keys: only into Mono's emulated registry.
        /// </summary>
        private static readonly bool EmulatedRegistry = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Tests fill its Files map, keyed by URL path, with the bytes to serve, and read the URLs
        /// it received from Requests.
        /// </summary>
        private readonly TestServer _server = new TestServer();
        private readonly IAutoUpdateSettings _settings;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "renvovex-" + Guid.NewGuid().ToString("N"));

        public RenvoVexTests()
        {
            DependencyConfig.Configure(ApplicationConfiguration.AppSettings);
            _settings = DependencyConfig.UnityContainer.Resolve<IAutoUpdateSettings>();
            // BaseUrl ends with a slash, since tests append file names to it directly. The slash
            // is trimmed before the URL is stored as the download server address.
            _settings.FtpServerUrl = _server.BaseUrl.TrimEnd('/');
            Directory.CreateDirectory(_folder);
            ApplicationInfo.ProcessArgument = ApplicationConstant.ProcessArgument.showui.ToString();
            ApplicationInfo.IsUIVisible = true;
            ApplicationInfo.ExitCode = 0;
            ApplicationInfo.ProxyType = EProxyType.none;
            ApplicationInfo.Proxy = null;
            ApplicationInfo.IsNoNetworkAvailable = false;
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
            if (EmulatedRegistry)
            {
                // The false argument tolerates a missing key, because tests that return early
                // create none.
                Registry.LocalMachine.DeleteSubKeyTree(AgentKey, false);
                Registry.LocalMachine.DeleteSubKeyTree(FrameworkKey, false);
            }
        }

        /// <summary>
        /// Packages in these tests are shell scripts served as bytes. The product's Command runs
        /// them through /bin/sh.
        /// </summary>
        private static string Script(string body)
        {
            return "#!/bin/sh\n" + body + "\n";
        }

        [Fact]
        public void PackageDownloadsCatalogChoosesProductChecksHashAndInstalls()
        {
            if (!EmulatedRegistry)
                return;
            var marker = Path.Combine(_folder, "installed.txt");
            // The script writes "installed <first argument>" into the file named by that argument.
            // The chosen product passes marker as InstallParams2, so the marker's content proves
            // that the install ran and received that argument.
            var installer = Encoding.ASCII.GetBytes(Script("echo \"installed $1\" > \"$1\""));
            _server.Files["/DordeTorAgentCatalog.cab"] = new byte[] { 1, 2, 3 };
            _server.Files["/agent/DordeTor-3.4.sh"] = installer;
            var catalog = Catalogs.Catalog(_server.BaseUrl, "2.0",
                Catalogs.Product("3.5.0.0", "agent/DordeTor-3.5.sh", "00", "^9\\.")
                + Catalogs.Product("3.4.0.0", "agent/DordeTor-3.4.sh", HashOf(installer).ToLowerInvariant(), "^3\\.1", "^3\\.1\\.5", "/bin/sh", marker)
                + Catalogs.Product("3.0.0.0", "agent/DordeTor-3.0.sh", "00", null));
            // The installed agent version that the DependsOn rules are tested against.
            Registry.LocalMachine.CreateSubKey(AgentKey + @"\DordeTorAgent").SetValue("Version", "3.1.0.0");
            var package = DependencyConfig.UnityContainer.Resolve<IRenvoVexPackage>();
            var progress = new List<int>();
            var installed = new List<bool>();
            RenvoVexPackage.OnDownloadProgress onProgress = (percentage, length, file) => progress.Add(percentage);
            RenvoVexPackage.OnDownloadStatus onInstalled = installed.Add;
            RenvoVexPackage.OnProgress += onProgress;
            RenvoVexPackage.OnDownload += onInstalled;
            try
            {
                package.DeleteTemporaryDownloadFolder();
                // The temporary download folder is deleted first, so the create call starts from
                // nothing.
                Assert.True(package.CreateTemporaryDownloadDirectory());
                Assert.True(package.DownloadCatalogFile());
                // The served cab bytes land unchanged in the temporary download path under the
                // compressed catalog name.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_settings.TemporaryDownloadPath, _settings.CompressedCatalogFileName)));
                // Unpacking the cab needs Windows' cabinet.dll: the catalog is put where it unpacks.
                File.WriteAllText(Path.Combine(_settings.TemporaryDownloadPath, _settings.CatalogFileName), catalog);

                Assert.False(package.CheckHigherVersionOfDordeTorAgentAvailable("3.4.0.0", EProjectType.Consumer));
                Assert.True(package.CheckHigherVersionOfDordeTorAgentAvailable("3.1.0.0", EProjectType.Consumer));
                Assert.True(package.DownloadDordeTorAgent(EProjectType.Consumer));
                // Distinct collapses repeated requests for one URL. The only paths fetched are the
                // catalog and the 3.4 package, never 3.5 or 3.0.
                Assert.Equal(new[] { "/DordeTorAgentCatalog.cab", "/agent/DordeTor-3.4.sh" }, _server.Requests.Select(url => url.AbsolutePath).Distinct());
                // The last progress report raised during the agent download is 100 percent.
                Assert.Equal(100, progress.Last());
                Assert.True(package.ValidateDordeTorAgentFileHash(EProjectType.Consumer));

                int installErrorCode;
                // On Mono this makes the backslash-joined download path reachable while the
                // installer runs. The link is removed when the block ends.
                using (ShellPathOf(_settings.TemporaryDownloadPath))
                {
                    // A successful upgrade gives install error code 0, runs the script with the
                    // marker path, and raises OnDownload exactly once with true.
                    Assert.True(package.UpgradeDordeTorAgent("3.1.0.0", null, EProjectType.Consumer, out installErrorCode));
                    Assert.Equal(0, installErrorCode);
                    Assert.Equal("installed " + marker, File.ReadAllText(marker).Trim());
                    Assert.Equal(new[] { true }, installed);

                    // A package that is not the catalog's fails the hash; an installer that fails
                    // gives the generic failure and the agent-install exit code.
                    File.WriteAllText(Path.Combine(_settings.TemporaryDownloadPath, "DordeTor-3.4.sh"), Script("exit 1"));
                    // Overwriting the package with an exit-1 script changes its hash, so
                    // validation fails. Running the script then makes the upgrade fail as well.
                    Assert.False(package.ValidateDordeTorAgentFileHash(EProjectType.Consumer));
                    Assert.False(package.UpgradeDordeTorAgent("3.1.0.0", null, EProjectType.Consumer, out installErrorCode));
                }
                // ApplicationInfo.ExitCode equals both casts, so
                // EExitCode.InstallingDordeTorAgentFailed and applicationfileinstallationfailed
                // must have the same number.
                Assert.Equal((int)ApplicationConstant.InstallerExitCode.Failure, installErrorCode);
                Assert.Equal((int)EExitCode.InstallingDordeTorAgentFailed, ApplicationInfo.ExitCode);
                Assert.Equal((int)ApplicationConstant.ExitCode.applicationfileinstallationfailed, ApplicationInfo.ExitCode);
            }
            finally
            {
                // The handlers are static events, so they are removed here even if an assertion
                // failed.
                RenvoVexPackage.OnProgress -= onProgress;
                RenvoVexPackage.OnDownload -= onInstalled;
            }
        }

        [Fact]
        public void LegacyCatalogWithOneTargetDownloadsAndChecksItsPackage()
        {
            var agent = new byte[] { 7, 7, 7 };
            // Only the x86 path is served. A request for the x64 path would find nothing.
            _server.Files["/x86/DordeTor.msi"] = agent;
            // A version 1.0 catalog with one target serves 32-bit and 64-bit systems alike.
            var catalog = Catalogs.Catalog(_server.BaseUrl, "1.0", "")
                .Replace("<TargetOS><DownloadPathURL>x64/DordeTor.msi</DownloadPathURL><DownloadFilehash>HASH64</DownloadFilehash></TargetOS>", "")
                .Replace("HASH32", HashOf(agent));
            var package = DependencyConfig.UnityContainer.Resolve<IRenvoVexPackage>();
            Assert.True(package.CreateTemporaryDownloadDirectory());
            File.WriteAllText(Path.Combine(_settings.TemporaryDownloadPath, _settings.CatalogFileName), catalog);

            Assert.True(package.CheckHigherVersionOfDordeTorAgentAvailable("3.1.0.0", EProjectType.Consumer));
            Assert.True(package.DownloadDordeTorAgent(EProjectType.Consumer));
            // The package is saved under DordeTorAgentExeFileName, not under the file name in its
            // URL.
            Assert.Equal(agent, File.ReadAllBytes(Path.Combine(_settings.TemporaryDownloadPath, _settings.DordeTorAgentExeFileName)));
            Assert.True(package.ValidateDordeTorAgentFileHash(EProjectType.Consumer));
        }

        /// <summary>
        /// Hashes through a temporary file because GetHashFromFile reads from disk, and the file is
        /// deleted afterwards. The first test lower-cases the result, while the legacy catalog uses
        /// it as returned.
        /// </summary>
        private static string HashOf(byte[] content)
        {
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, content);
            var hash = HashUtility.GetHashFromFile(file);
            File.Delete(file);
            return hash;
        }

        /// <summary>
        /// Mono splits a started program's arguments as a POSIX shell does, so the backslash of a
        /// path joined with one is dropped: a link under that name lets the installer find it.
        /// </summary>
        private static IDisposable ShellPathOf(string path)
        {
            // On Windows, or when the path holds no backslash, no link is needed, and a
            // MemoryStream serves only as something for using to dispose.
            if (Path.DirectorySeparatorChar == '\\' || !path.Contains("\\"))
                return new MemoryStream();
            // The link name is the path with its backslashes removed. For example, /tmp/a\b gives
            // the link /tmp/ab, pointing to /tmp/a/b.
            var link = path.Replace("\\", "");
            // -s makes a symbolic link, -f replaces one left under that name, and -n treats an
            // existing link to a directory as the link itself. WaitForExit ensures the link exists
            // before the installer runs.
            Process.Start("ln", "-sfn " + path.Replace('\\', '/') + " " + link).WaitForExit();
            return new Unlink(link);
        }

        private sealed class Unlink : IDisposable
        {
            private readonly string _path;
            public Unlink(string path) { _path = path; }
            /// <summary>
            /// Removes the link path when the using block ends.
            /// </summary>
            public void Dispose() { File.Delete(_path); }
        }

        [Fact]
        public void InstallReportsTheFailingStepWithItsExitCode()
        {
            if (!EmulatedRegistry)
                return;
            // Collects every error code that InstallProduct reports through the static OnDownload
            // event.
            var reported = new List<EErrorCode>();
            InstallDordeTor.Download onDownload = reported.Add;
            InstallDordeTor.OnDownload += onDownload;
            try
            {
                // No catalog on the server.
                new InstallDordeTor().InstallProduct();
                // With no catalog on the server, the only report is CatalogFileDownloadFailed with
                // exit code cabdownloadFailed. With no agent key written yet, the run does not
                // count as an upgrade.
                Assert.Equal(nameof(EErrorCode.CatalogFileDownloadFailed), string.Join(",", reported));
                Assert.Equal((int)ApplicationConstant.ExitCode.cabdownloadFailed, ApplicationInfo.ExitCode);
                Assert.False(ApplicationInfo.IsUpgrade);

                // A catalog that is not signed.
                _server.Files["/DordeTorAgentCatalog.cab"] = new byte[] { 1, 2, 3 };
                // Writing an agent version makes the next run an upgrade.
                Registry.LocalMachine.CreateSubKey(AgentKey + @"\DordeTorAgent").SetValue("Version", "3.1.0.0");
                new InstallDordeTor().InstallProduct();
                // Three bytes are not a signed cab, so certificate validation fails with exit code
                // cabvalidationfailed, and the agent key makes IsUpgrade true.
                Assert.Equal(EErrorCode.CatalogFileCertificateValidationFailed, reported.Last());
                Assert.Equal((int)ApplicationConstant.ExitCode.cabvalidationfailed, ApplicationInfo.ExitCode);
                Assert.True(ApplicationInfo.IsUpgrade);

                // No server at all.
                _settings.FtpServerUrl = "http://127.0.0.1:" + TestServer.FreePort();
                DordeTorAgentConfiguration configuration;
                int installErrorCode;
                // Called directly, InstallOrUpdateDordeTor returns the download failure and sets
                // the install error code to -1. It also marks the network as unavailable.
                var result = DependencyConfig.UnityContainer.Resolve<IAutoUpdate>().InstallOrUpdateDordeTor("0.0.0.0", null, EProjectType.Consumer, out configuration, out installErrorCode);
                Assert.Equal(EErrorCode.CatalogFileDownloadFailed, result);
                Assert.Equal(-1, installErrorCode);
                Assert.True(ApplicationInfo.IsNoNetworkAvailable);
            }
            finally
            {
                InstallDordeTor.OnDownload -= onDownload;
            }
        }

        [Fact]
        public void DownloadIsSplitIntoSegmentsWithProgressAndStops()
        {
            // A 7 MiB repeating byte pattern, so any segment written at the wrong offset changes
            // the file.
            var content = Enumerable.Range(0, 7 * 1024 * 1024).Select(i => (byte)(i % 251)).ToArray();
            _server.Files["/big.bin"] = content;
            var output = Path.Combine(_folder, "big.bin");
            var progress = new List<string>();
            ExtensionUtility.OnDownloadProgress onProgress = progress.Add;
            ExtensionUtility.OnProgress += onProgress;
            try
            {
                // InvokeDownload returns its status and a flag joined by a comma. The third
                // argument is the string "null".
                Assert.Equal("Success,False", ExtensionUtility.InvokeDownload(_server.BaseUrl + "big.bin", output, "null"));
            }
            finally
            {
                ExtensionUtility.OnProgress -= onProgress;
            }
            // The three reports show the file arriving in three segments, with the last one at
            // 100.
            Assert.Equal(new[] { "34", "67", "100" }, progress);
            Assert.Equal(content, File.ReadAllBytes(output));

            // Stopping after the first segment ends the download there; a retry starts over.
            var manager = DependencyConfig.UnityContainer.Resolve<IDownloadManager>();
            var segments = 0;
            // The handler stops the download from inside the first progress report. DownLoad still
            // returns Success, but the file stays shorter than the content.
            DownloadManager.Notify stop = (percentage, length, file) => { segments++; manager.StopDownload(); };
            DownloadManager.OnProgress += stop;
            try
            {
                Assert.Equal(WebExceptionStatus.Success, manager.DownLoad(_server.BaseUrl + "big.bin", output));
            }
            finally
            {
                DownloadManager.OnProgress -= stop;
            }
            Assert.Equal(1, segments);
            Assert.True(new FileInfo(output).Length < content.Length);
            // After RetryDownload, the same call fetches every byte again.
            manager.RetryDownload();
            Assert.Equal(WebExceptionStatus.Success, manager.DownLoad(_server.BaseUrl + "big.bin", output));
            Assert.Equal(content, File.ReadAllBytes(output));
            // A path the server does not have gives UnknownError as the return value, not an
            // exception.
            Assert.Equal(WebExceptionStatus.UnknownError, manager.DownLoad(_server.BaseUrl + "missing.bin", output));
        }

        [Fact]
        public void ManualProxyIsSplitAndCarriesTheDownloads()
        {
            Assert.Equal("CORP", ExtensionUtility.GetProxyDomain(@"CORP\alice"));
            Assert.Equal("alice", ExtensionUtility.GetProxyUserName(@"CORP\alice"));
            Assert.Equal("", ExtensionUtility.GetProxyDomain("alice"));
            Assert.Equal("alice", ExtensionUtility.GetProxyUserName("alice"));
            // The text survives a round trip through SecureString, and ToDecodedString undoes
            // percent-encoding, with %2E decoding to a dot.
            Assert.Equal("s3cret", "s3cret".ToSecureString().SecureStrToString());
            Assert.Equal("proxy.local", "proxy%2Elocal".ToDecodedString());

            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var requestLines = new List<string>();
            // The fake proxy runs on a pool thread until Stop makes AcceptTcpClient throw.
            Task.Run(() => ServeAsProxy(proxy, requestLines));
            try
            {
                ApplicationInfo.ProxyType = EProxyType.manual;
                ApplicationInfo.Proxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port, false);
                var output = Path.Combine(_folder, "catalog.cab");

                // The .invalid domain is reserved and never resolves, so a successful download
                // proves the request went through the proxy, which received the absolute URL in
                // its request line.
                Assert.Equal("Success,False", ExtensionUtility.InvokeDownload("http://catalog.invalid/DordeTorAgentCatalog.cab", output, "null"));
                Assert.Equal("via proxy", File.ReadAllText(output));
                Assert.StartsWith("GET http://catalog.invalid/DordeTorAgentCatalog.cab HTTP/1.1", requestLines.First());
            }
            finally
            {
                proxy.Stop();
            }
        }

        /// <summary>
        /// For each connection, records the request line, skips the headers up to the blank line,
        /// and answers 200 with the nine-byte body "via proxy" before closing.
        /// </summary>
        private static void ServeAsProxy(TcpListener proxy, List<string> requestLines)
        {
            try
            {
                while (true)
                {
                    using (var client = proxy.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        // The list is filled on this thread and read by the test thread.
                        lock (requestLines)
                            requestLines.Add(reader.ReadLine());
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 9\r\nConnection: close\r\n\r\nvia proxy");
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
                // Stopped by the test.
            }
        }

        [Fact]
        public void ProgressWindowButtonsAndTextsReachTheWindow()
        {
            var clicks = new List<ProgressViewModel.ButtonClickType>();
            var changed = new List<string>();
            ProgressViewModel.ButtonClick onClick = clicks.Add;
            ProgressViewModel.ProgressWindowClick += onClick;
            var viewModel = new ProgressViewModel();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            try
            {
                // Each name reaches the static event as its enum value, in the order sent.
                // Minimize is not exercised.
                foreach (var button in new[] { "Cancel", "Retry", "Close", "Finish", "Proxy" })
                    viewModel.ButtonCommand.Execute(button);
                viewModel.ProgressHeader = "h";
                viewModel.ErrorMessage = "m";
            }
            finally
            {
                ProgressViewModel.ProgressWindowClick -= onClick;
            }
            Assert.Equal("Cancel,Retry,Close,Finish,Proxy", string.Join(",", clicks));
            // Only the two properties that were set raise PropertyChanged, each under its own
            // name.
            Assert.Equal(new[] { "ProgressHeader", "ErrorMessage" }, changed);
        }

        [Fact]
        public void AgentConfigurationIsWrittenAndReadBack()
        {
            var store = DependencyConfig.UnityContainer.Resolve<IConfigurationReaderWriter>();
            var directory = Path.Combine(_folder, "config");

            // Write creates the directory, which did not exist before, and the configuration file
            // inside it.
            store.Write(new DordeTorAgentConfiguration(), directory);

            var file = Path.Combine(directory, ApplicationConstant.ConfigurationFileName);
            Assert.Contains("<DordeTorAgentConfiguration", File.ReadAllText(file));
            // Read returns an object for a readable file, for a malformed one, and for a null
            // directory.
            Assert.NotNull(new ConfigurationReaderWriter().Read(directory));
            File.WriteAllText(file, "<broken");
            Assert.NotNull(new ConfigurationReaderWriter().Read(directory));
            Assert.NotNull(store.Read(null));
        }

        /// <summary>
        /// Named mutex that the configuration store holds around reads and writes. The test opens
        /// the same name to see whether it was left free.
        /// </summary>
        private const string ConfigurationLock = "Torritix_DordeTorAgent_ConfigurationLock";

        [Fact]
        public void AgentConfigurationLockIsFreeAfterReadAndWrite()
        {
            var store = new ConfigurationReaderWriter();
            var directory = Path.Combine(_folder, "locked");
            var file = Path.Combine(directory, ApplicationConstant.ConfigurationFileName);
            Action write = () => store.Write(new DordeTorAgentConfiguration(), directory);
            Action read = () => store.Read(directory);

            Assert.True(LockIsFreeAfter(write));
            Assert.True(LockIsFreeAfter(read));

            // A holder that ended without releasing the lock leaves it abandoned: it is taken over.
            File.Delete(file);
            // For each call, a thread takes the mutex and ends without releasing it, leaving it
            // abandoned. The next wait in .NET then acquires the mutex with an
            // AbandonedMutexException, and the store must still finish and leave the mutex free.
            foreach (var call in new[] { write, read })
            {
                using (var holder = new Mutex(false, ConfigurationLock))
                {
                    var thread = new Thread(() => holder.WaitOne());
                    thread.Start();
                    thread.Join();
                    Assert.True(LockIsFreeAfter(call));
                }
            }
            // The write, run after the file was deleted, recreated it.
            Assert.True(File.Exists(file));
        }

        /// <summary>
        /// Runs the call on a thread that stays alive while this one tries the lock.
        /// </summary>
        private static bool LockIsFreeAfter(Action call)
        {
            // Two events order the steps: called marks that the call has returned, and end lets
            // the worker thread exit.
            using (var called = new ManualResetEvent(false))
            using (var end = new ManualResetEvent(false))
            {
                // The thread signals after the call and then waits. A mutex it kept would
                // therefore still be owned, not abandoned, when this thread tests it, and a
                // WaitOne here would fail instead of taking it over.
                var thread = new Thread(() => { call(); called.Set(); end.WaitOne(); });
                thread.Start();
                called.WaitOne();
                try
                {
                    using (var mutex = new Mutex(false, ConfigurationLock))
                    {
                        // WaitOne(0) tries without waiting. On success, the mutex is released
                        // again so the next check starts free.
                        var free = mutex.WaitOne(0);
                        if (free)
                            mutex.ReleaseMutex();
                        return free;
                    }
                }
                finally
                {
                    // The worker is released and joined even when the check throws, so no thread
                    // is left waiting.
                    end.Set();
                    thread.Join();
                }
            }
        }

        [Fact]
        public void ProductChecksStopAtTheFirstFailureWithItsExitCode()
        {
            if (!EmulatedRegistry)
                return;
            // Collects each failed product check reported through the static OnProductCheck event,
            // in order.
            var failures = new List<InstallDordeTor.ProductCheckFailure>();
            InstallDordeTor.ProductCheck onCheck = failures.Add;
            InstallDordeTor.OnProductCheck += onCheck;
            try
            {
                // A false platform flag fails the platform check once the earlier checks pass.
                ApplicationInfo.IsProperPlatform = false;
                // An existing commercial key fails the first check, with exit code commercial.
                Registry.LocalMachine.CreateSubKey(ApplicationConstant.RegistryCommercialKey).Close();
                new InstallDordeTor().InstallProductCheck();
                Assert.Equal((int)ApplicationConstant.ExitCode.commercial, ApplicationInfo.ExitCode);

                // A missing framework is installed, not an error: the exit code stays.
                Registry.LocalMachine.DeleteSubKeyTree(AgentKey);
                // The exit code is reset so the next assertion shows that the framework failure
                // leaves it at 0.
                ApplicationInfo.ExitCode = 0;
                new InstallDordeTor().InstallProductCheck();
                Assert.Equal(0, ApplicationInfo.ExitCode);

                // 4.6.1's release value is below the 4.7.1 that the installer provides.
                Registry.LocalMachine.CreateSubKey(FrameworkKey + @"\NDP\v4\Full").SetValue("Release", 394254);
                // This run's exit code is not asserted; only its reported failure is counted.
                new InstallDordeTor().InstallProductCheck();

                // With the required release value, the framework check passes and the platform
                // flag fails, giving exit code platform.
                Registry.LocalMachine.CreateSubKey(FrameworkKey + @"\NDP\v4\Full").SetValue("Release", ApplicationConstant.DotNetFrameworkVersionValue);
                new InstallDordeTor().InstallProductCheck();
                Assert.Equal((int)ApplicationConstant.ExitCode.platform, ApplicationInfo.ExitCode);

                // Off Windows, accepting the platform lets the OS check fail next, with exit code
                // os.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    ApplicationInfo.IsProperPlatform = true;
                    new InstallDordeTor().InstallProductCheck();
                    Assert.Equal((int)ApplicationConstant.ExitCode.os, ApplicationInfo.ExitCode);
                }
            }
            finally
            {
                InstallDordeTor.OnProductCheck -= onCheck;
                // The flag is static and read by other tests, so it is reset here.
                ApplicationInfo.IsProperPlatform = false;
            }
            // Take(4) compares only the reports of the four runs common to every system:
            // commercial, framework twice, then platform.
            Assert.Equal("commercial,framework,framework,platform", string.Join(",", failures.Take(4)));
        }

        [Fact]
        public void FrameworkDownloadFailureGivesItsCode()
        {
            // The framework comes from its vendor's site; a proxy with nothing behind it keeps
            // the request on this machine.
            ApplicationInfo.ProxyType = EProxyType.manual;
            ApplicationInfo.Proxy = new WebProxy("http://127.0.0.1:" + TestServer.FreePort(), false);

            // The failed download returns FrameworkDownloadFailed, sets the
            // frameworkdownloadfailed exit code, and marks the network as unavailable.
            Assert.Equal(EErrorCode.FrameworkDownloadFailed, new Installer().InstallDotNetFramework());
            Assert.Equal((int)ApplicationConstant.ExitCode.frameworkdownloadfailed, ApplicationInfo.ExitCode);
            Assert.True(ApplicationInfo.IsNoNetworkAvailable);
        }

        [Fact]
        public void ESupportRunMarksTheEulaAccepted()
        {
            if (!EmulatedRegistry)
                return;
            SystemUtility.GenerateEulaKeyForESupport();

            // Registry.GetValue needs the full key name including the hive, so the value is read
            // back through RegistrySAAKey. It must be the value written through
            // RegistrySAAKeyLocalMachine.
            Assert.Equal(ApplicationConstant.isEulaAccepted, Registry.GetValue(ApplicationConstant.RegistrySAAKey, ApplicationConstant.IsEulaAccepted, null));
        }

        [Fact]
        public void AgentRequestsWithoutAnAgentGiveNothing()
        {
            // The agent's pipe exists only on Windows with the agent installed.
            Assert.Equal(string.Empty, SystemUtility.InvokeNamePipeClient(ApplicationConstant.SaveProxy, "{}"));
            // A failed pipe request returns an empty string, which bool.TryParse rejects, so the
            // UI counts as not visible.
            Assert.False(SystemUtility.CheckIfSAUIIsVisible());
        }
    }
}
