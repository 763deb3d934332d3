/*
 * Gathers the installer's helper operations for an existing DordeTor installation. Version and
 * install-state checks read the registry through the injected registry utility and query the
 * companion service over a named pipe through the injected extension object.
 * GetVersionFromRegistry caches the parsed version in AutoUpdateConstants, and
 * GetExistingSettingsFromDB reads that cache, so the version must be read before settings are
 * loaded. Loaded settings land in static fields on InstallerConstants and CertificateUtility
 * rather than being returned. The remaining members are standalone helpers: OS support check,
 * hidden process launch, free-space query, folder zipping and JSON appending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;
using System.Web.Script.Serialization;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Microsoft.Win32;
using ILogger = Torritix.DordeTor.Client.Logger.ILogger;
using IRegistryUtility = Torritix.DordeTor.Client.Utilities.Contracts.IRegistryUtility;
using RegistryUtility = Torritix.DordeTor.Client.Utilities.RegistryUtility;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public class InstallerUtility : IInstallerUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(InstallerUtility), InstallerConstants.InstallerLoggerPath);

        private IInstallerUtilityExtn InstallerUtilityExtn { get; set; }
        private IRegistryUtility RegistryUtility { get; set; }

        public InstallerUtility(IInstallerUtilityExtn installerUtilityExtn, IRegistryUtility registryUtility)
        {
            this.InstallerUtilityExtn = installerUtilityExtn;
            this.RegistryUtility = registryUtility;
        }
        public string InvokeNamePipeClient(string methodName, Arguments args = null)
        {
            // Yields null when no extension object was injected, which the callers here handle the
            // same as an empty reply.
            return InstallerUtilityExtn?.InvokeNamePipeClient(methodName, args);
        }
        /// <summary>
        /// Gets the current DordeTor version
        /// </summary>
        public string GetCurrentInstalledDordeTorVersion()
        {
            string registryVersion = GetVersionFromRegistry();

            if (string.IsNullOrEmpty(registryVersion) || !CheckFullVersionInstalled())
            {
                registryVersion = "0.0.0.0";
            }
            return registryVersion;
        }

        public string GetVersionFromRegistry()
        {
            string registryVersion = RegistryUtility.GetPropertyValue("Version");
            // Side effect: the parsed version is cached in AutoUpdateConstants.RegistrySAVersion,
            // which GetExistingSettingsFromDB compares against the unified base version.
            AutoUpdateConstants.RegistrySAVersion = registryVersion.ConvertStringToVersion();
            return registryVersion;
        }

        /// <summary>
        /// Gets the existing initial settings for proxy and privacy from SA DB
        /// </summary>
        public void GetExistingSettingsFromDB()
        {
            ClientRequest clientRequest = null;
            string names = string.Empty;
            try
            {
                //Initialising the default Settings
                SetDefaultSettings();
                // Because defaults were applied first, an early return, error reply or exception
                // below still leaves revocation checking on and privacy at its project default.
                // Installs older than the unified base version with a full package send the plain
                // request, other full installs send the installer source as an argument, and
                // otherwise names stays empty.
                if (AutoUpdateConstants.RegistrySAVersion < InstallerConstants.UnifiedInstallerBaseVersion
                    && RegistryUtility.GetPropertyValue(ERegistryKey.FullPackageInstalled.ToString()).GetBoolValueFromString(false))
                {
                    names = InvokeNamePipeClient("GetInstallerInitialSettings");
                }
                else if (RegistryUtility.GetPropertyValue("FULL").GetBoolValueFromString(false))
                {
                    Arguments argument = new Arguments { Key = "Source", Value = InstallerConstants.InstallerSourceType.ToString() };
                    names = InstallerUtilityExtn?.InvokeNamePipeClient("GetInstallerInitialSettings", argument);
                }

                // Any reply containing "error" in any case stops here and keeps the defaults, e.g.
                // "Error: pipe busy" is never deserialized.
                if (!string.IsNullOrEmpty(names) && names.ToLowerInvariant().Contains("error") == true)
                {
                    return;
                }
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                clientRequest = serializer.Deserialize<ClientRequest>(names);

                //Getting the Proxy and Privacy details
                if (clientRequest != null && clientRequest.Response != null)
                {
                    // Each setting is the first Response entry with a matching key; a missing
                    // UserProxy or SourceFeatureMapping becomes null, which skips the matching
                    // deserialization block below.
                    InstallerConstants.UserProxy = clientRequest.Response.Where(res => res.Key == "UserProxy")
                                        .Select(res => res.Value)
                                        .FirstOrDefault();
                    // An absent privacySetting keeps the default.
                    InstallerConstants.PrivacySettings = Convert.ToBoolean(clientRequest.Response.Where(res => res.Key == "privacySetting")
                                        .Select(res => res.Value)
                                        .FirstOrDefault() ?? InstallerConstants.PrivacySettings.ToString());
                    // Convert.ToBoolean of a null string is false, so a missing key leaves
                    // revocation checking enforced; text other than "True" or "False" throws and
                    // lands in the catch.
                    CertificateUtility.CanSkipRevocationCheck = Convert.ToBoolean(clientRequest.Response.Where(res => res.Key == "CanSkipRevocationCheck")
                                        .Select(res => res.Value)
                                        .FirstOrDefault());

                    InstallerConstants.SourceFeatureMapping = clientRequest.Response.Where(res => res.Key == "SourceFeatureMapping")
                                                 .Select(res => res.Value)
                                                 .FirstOrDefault();
                }
                //Deserializing the User setting in ProxyType
                if (!string.IsNullOrEmpty(InstallerConstants.UserProxy))
                {
                    JavaScriptSerializer deserializer = new JavaScriptSerializer();
                    Proxy proxy = deserializer.Deserialize<Proxy>(InstallerConstants.UserProxy);
                    // Fields are copied into a fresh Proxy, and ProxyType switches to userproxy
                    // only after the JSON parsed, so malformed JSON throws before either static
                    // changes.
                    InstallerConstants.ManualProxy = new Proxy()
                    {
                        ConnectionType = proxy.ConnectionType,
                        ProxyAddress = proxy.ProxyAddress,
                        ProxyPort = proxy.ProxyPort,
                        ProxyDomain = proxy.ProxyDomain,
                        ProxyUserName = proxy.ProxyUserName,
                        ProxySecretCode = proxy.ProxySecretCode,
                        ModifiedTime = proxy.ModifiedTime,
                        ProxyOption = proxy.ProxyOption,
                        IsAuthenticationRequired = proxy.IsAuthenticationRequired
                    };
                    InstallerConstants.ProxyType = EProxyType.userproxy;
                }
                //Deserializing the SOURCE-FEATURE mapping
                if (!string.IsNullOrEmpty(InstallerConstants.SourceFeatureMapping))
                {
                    JavaScriptSerializer deserializer = new JavaScriptSerializer();
                    // The mapping string must be a JSON array; its parsed list replaces
                    // SourceFeatureMappingInfo.
                    InstallerConstants.SourceFeatureMappingInfo = deserializer.Deserialize<List<SourceFeatureMappingInfo>>(InstallerConstants.SourceFeatureMapping);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Some error occured while retrieving Proxy and Privacy settings : " + ex.Message);
            }
        }
        private static void SetDefaultSettings()
        {
            CertificateUtility.CanSkipRevocationCheck = false;
            // Privacy defaults to on for every project type except Commercial.
            InstallerConstants.PrivacySettings = !ApplicationProperties.ProjectType.Equals(EProjectType.Commercial);
        }
        public bool CheckIfSAUIIsVisible()
        {
            bool returnValue = false;
            try
            {
                string isUIRunning = InvokeNamePipeClient("IsUIRunningAutoupdateCheck");
                // TryParse accepts only "true" or "false" in any case and writes false on failure,
                // so any other reply, a null reply or an exception all give false.
                if (!string.IsNullOrEmpty(isUIRunning) && bool.TryParse(isUIRunning, out returnValue))
                {
                    returnValue = Convert.ToBoolean(isUIRunning);
                }

            }
            catch (Exception ex)
            {
                Logger.Error("Error Occured while checking SA UI running or not : " + ex.Message);
            }
            return returnValue;
        }
        /// <summary>
        /// Checks if full version of SA is installed
        /// </summary>
        public bool CheckFullVersionInstalled()
        {
            return InstallerUtilityExtn?.CheckFullVersionInstalled() ?? false;
        }
        /// <summary>
        /// Generates Eula Key for eSupport flow
        /// </summary>
        public void GenerateEulaKeyForESupport()
        {
            try
            {
                Logger.Info("Creating registry entry for Eula Key for eSupport Flow");
                RegistryUtility registry = new RegistryUtility();
                // Uses a new concrete RegistryUtility rather than the injected one. The key is
                // opened writable; if it is absent, it is created, that handle is closed, and the
                // key is reopened writable before SetValue.
                RegistryKey parentRegistryKey = registry.GetBaseRegistryValue().OpenSubKey(RenvoVex.InstallerConstants.RegistrySAAKey, true);
                if (parentRegistryKey == null)
                {
                    registry.GetBaseRegistryValue().CreateSubKey(RenvoVex.InstallerConstants.RegistrySAAKey).Close();
                    parentRegistryKey = registry.GetBaseRegistryValue().OpenSubKey(RenvoVex.InstallerConstants.RegistrySAAKey, true);
                }
                using (parentRegistryKey)
                {
                    // Stored as the text "TRUE" of kind String rather than as a number.
                    parentRegistryKey.SetValue("IsEulaAccepted", "TRUE", RegistryValueKind.String);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while creating the registry key for IsEulaAccepted " + ex.Message);
            }
        }
        /// <summary>
        /// Verifies the minimum supported OS
        /// </summary>
        public bool CheckOSVersion()
        {
            bool IsSupportedBuild = false;
            OperatingSystem os = Environment.OSVersion;
            var version = os.Version;
            // 32-bit Windows is rejected before any version lookup.
            if (!Environment.Is64BitOperatingSystem)
            {
                Logger.Info("32-bit OS not supported");
                return IsSupportedBuild;
            }

            switch (os.Platform)
            {
                // Win32Windows is the legacy non-NT platform family and is rejected outright;
                // every other platform goes to the WMI version check.
                case PlatformID.Win32Windows:
                    {
                        //This OS is not supported, so just return
                        return IsSupportedBuild;
                    }
                default:
                    {
                        string version1709 = "";
                        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                        using (ManagementObjectCollection moCollection = managementObjectSearcher.Get())
                        if (moCollection.Count > 0)
                        {
                            // Takes the Version property of the first Win32_OperatingSystem
                            // instance, e.g. "10.0.19045".
                            version1709 = (string)(from ManagementObject managementObject in moCollection.Cast<ManagementBaseObject>() select managementObject["Version"]).First();
                            if (version1709 != null)
                            {
                                Version osVersion = new Version(version1709);
                                // Both tests must pass: "10.0.19045" parses to Major 10, Build
                                // 19045 and is supported, while "10.0.17134" fails on Build 17134
                                // below 17763. An empty collection leaves false.
                                IsSupportedBuild = osVersion.Major >= 10 && osVersion.Build >= 17763;
                            }
                        }

                        break;
                    }
            }

            return IsSupportedBuild;
        }


        [ExcludeFromCodeCoverage]
        public int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null)
        {
            try
            {
                Logger.Info("ProcessName : " + fileName + "  is getting executed");
                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = arguments,
                    UseShellExecute = false,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };
                // Verb is set only when runAs is given; otherwise the default is left in place.
                if (!string.IsNullOrEmpty(runAs))
                {
                    processStartInfo.Verb = runAs;
                }
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    if (process != null)
                    {
                        // Waiting returns the child's exit code, and not waiting returns Success
                        // once the process has started; a null process or any exception falls
                        // through to AppLaunchFail.
                        if (waitForExit)
                        {
                            process.WaitForExit();
                            Logger.Info($"process return Code : {process.ExitCode}");
                            return process.ExitCode;
                        }
                        return (int)EReturnCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while starting the process {fileName} : {ex.Message}");
            }
            return (int)EReturnCode.AppLaunchFail;
        }
        /// <summary>
        /// To get the available free space on c drive in MB
        /// </summary>
        public double AvailableFreeSpaceFormatted()
        {
            DriveInfo cDrive = new DriveInfo("C");
            double sizeInMegaBytes = -1;
            if (cDrive != null)
            {
                var bytes = cDrive.AvailableFreeSpace;
                var power = Math.Pow(1024, 2);
                // Dividing bytes by 1024 squared gives megabytes as a double, e.g. 5,368,709,120
                // bytes / 1,048,576 = 5120.0.
                sizeInMegaBytes = bytes / power;
            }
            return sizeInMegaBytes;
        }


        public delegate void OnDownloadProgress(int percentage);
        public static event OnDownloadProgress OnProgress;
        public delegate void OnDownloadDotNet(bool status);
        public static event OnDownloadDotNet OnDownload;
        public static string CompressFolder(string rootDir)
        {
            // The archive sits beside the folder, e.g. root "C:\Logs\Run" gives "C:\Logs\Run.zip".
            string compressedFileName = rootDir + ".zip";

            // Create replaces an archive left by an earlier run, so every part holds the file as
            // it is now. A part already present is skipped.
            using (var package = System.IO.Packaging.Package.Open(compressedFileName.ToSafeFileName(), System.IO.FileMode.Create))
            {
                foreach (string fileName in DirectoryUtility.GetFiles(rootDir, "*.*", SearchOption.AllDirectories))
                {
                    // Replacing spaces with underscores keeps the length, so
                    // Substring(rootDir.Length) still cuts off exactly the root: "C:\Logs\sub
                    // dir\a.txt" with root "C:\Logs" yields "\sub_dir\a.txt". Files named "a
                    // b.txt" and "a_b.txt" therefore map to one part.
                    var partUri = new Uri(fileName.Replace(' ', '_').Substring(rootDir.Length), UriKind.Relative);
                    // Extensions missing from the table give an empty content type.
                    string contentType = InstallerUtility.GetContentType(fileName);
                    if (!package.PartExists(PackUriHelper.CreatePartUri(partUri)))
                    {
                        PackagePart packagePart = package.CreatePart(PackUriHelper.CreatePartUri(partUri), contentType, CompressionOption.Maximum);
                        byte[] byteStream = FileUtility.GetByteStream(fileName);
                        packagePart.GetStream().Write(byteStream, 0, byteStream.Length);
                    }
                }
            }

            return compressedFileName;
        }

        /// <summary>
        /// Lookup uses the exact, case-sensitive extension, so "report.xml" gives "text/xml" while
        /// "report.XML" gives an empty string; a null or empty fileName throws after the table is
        /// built.
        /// </summary>
        public static string GetContentType(string fileName)
        {
            //add if more file extension are needed to be supported in future
            Dictionary<string, string> mimeTypes = new Dictionary<string, string>();
            mimeTypes.Add(".xml", "text/xml");
            mimeTypes.Add(".txt", "text/plain");
            mimeTypes.Add(".rtf", "application/rtf");
            mimeTypes.Add(".gif", "image/gif");
            mimeTypes.Add(".jpeg", "image/jpeg");
            mimeTypes.Add(".tiff", "image/tiff");
            mimeTypes.Add(".pdf", "application/pdf");
            mimeTypes.Add(".doc", "text/richtext");
            mimeTypes.Add(".docx", "text/richtext");
            mimeTypes.Add(".ppt", "text/richtext");
            mimeTypes.Add(".xls", "text/richtext");

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            string extension = Path.GetExtension(fileName);

            if (string.IsNullOrEmpty(extension) || mimeTypes.ContainsKey(extension) == false)
                return string.Empty;

            return mimeTypes[extension];
        }

        /// <summary>
        /// To write into JSON file
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="data"></param>
        public bool WriteJsonFileData(string filePath, object data)
        {
            bool isFileSuccess;
            try
            {
                JsonSerializerOptions jsonConverter = new JsonSerializerOptions();
                jsonConverter.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
                string userData = JsonSerializer.Serialize(data, jsonConverter);
                // Serializing null yields the text "null", which is not empty and is written.
                if (!string.IsNullOrEmpty(userData))
                {
                    // The file is created empty only when absent; AppendText then adds one JSON
                    // document per line, so repeated calls add lines instead of overwriting.
                    if (!File.Exists(filePath))
                    {
                        FileStream filestream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                        filestream.Close();
                    }
                    using (StreamWriter streamWriter = File.AppendText(filePath))
                    {
                        streamWriter.WriteLine(userData);
                        streamWriter.Close();
                        Logger.Debug(string.Format("JSON file created {0}", filePath));
                    }
                    isFileSuccess = true;
                }
                else
                {
                    isFileSuccess = false;
                    Logger.Info("Can't create JSON file for empty data.");
                }
            }
            catch (Exception ex)
            {
                isFileSuccess = false;
                Logger.Error("An exception occured during Write to JSON: " + ex.Message);
            }
            return isFileSuccess;

        }
    }
}
