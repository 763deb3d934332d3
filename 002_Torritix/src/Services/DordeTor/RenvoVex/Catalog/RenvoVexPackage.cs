/*
 * Runs an agent self-update: it prepares a temporary folder, downloads a signed cabinet catalog,
 * checks its certificate, extracts it, decides whether the catalog offers a newer agent, downloads
 * that installer, checks its signature and hash, and runs it; it can also download and install the
 * .NET Framework. The steps share state on the instance: the check step stores the chosen catalog
 * product in _commercialProductToBeInstalled or _consumerProductToBeInstalled, and the download
 * step sets DownloadApplicationPath, and the hash, certificate and upgrade steps read both. Each
 * step therefore depends on the earlier ones having run on the same instance. A catalog version
 * that is empty or "1.0" selects a legacy path that reads fixed agent fields; any other version
 * selects from product lists whose dependency filters are evaluated against WMI queries or
 * registry values. Most public steps log failures and return false instead of throwing, and
 * progress and success are reported through static events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Management;
using Torritix.Services.DordeTor.CommonUtilities;
using Torritix.Services.DordeTor.DomainModel.Generated;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.DownloadManager;
using Torritix.Services.DordeTor.RenvoVex.Repository;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Unity;
using Microsoft.Win32;
using Microsoft.Deployment.Compression.Cab;
using Microsoft.Deployment.Compression;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    /// <summary>
    /// This class implements the functionality which are supported by RenvoVex catalog.
    /// </summary>
    public class RenvoVexPackage : IRenvoVexPackage
    {
        #region Variable Declaration

        /// <summary>
        /// One logger is shared by every instance; it records failures that the methods otherwise
        /// turn into false results or error codes.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(RenvoVexPackage), string.Empty);

        /// <summary>
        /// OnProgress relays download-manager progress, OnDownload is raised with true after a
        /// silent install succeeds, and OnSuccess is raised after the framework file downloads;
        /// being static, subscribers receive events from every instance.
        /// </summary>
        public delegate void OnDownloadProgress(int percentage, int ContentLength, string extensionDownloaded);
        public delegate void OnDownloadStatus(bool isSuccess);
        public static event OnDownloadProgress OnProgress;
        public static event OnDownloadStatus OnDownload;
        public static event EventHandler OnSuccess;

        /// <summary>
        /// Set by CheckAndGetAvailableCommercialProduct and read by DownloadDordeTorAgent,
        /// ValidateDordeTorAgentFileHash and LaunchProcessForSilentUpgrade, so those calls act on
        /// whatever product the last check left here.
        /// </summary>
        private TorritixSoftwareBundleProduct4 _commercialProductToBeInstalled;
        /// <summary>
        /// Set by CheckAndGetAvailableConsumerProduct; a non-null value here makes
        /// LaunchProcessForSilentUpgrade build a consumer command line even when a commercial
        /// product is also set.
        /// </summary>
        private TorritixSoftwareBundleProduct2 _consumerProductToBeInstalled;
        /// <summary>
        /// Prefix for the installer argument that carries ApplicationInfo.Platform when the
        /// consumer download is an .msp file.
        /// </summary>
        private const string VariantKey = "VARIANT=";
        #endregion

        #region Dependency Injection

        /// <summary>
        /// Gets or sets the DordeTor Agent Catalog File Reader
        /// </summary>
        [Dependency]
        public IDordeTorAgentCatalogFileReader DordeTorAgentCatalogFileReader
        {
            // Injected by the Unity container through the Dependency attribute; all catalog
            // lookups (version, base URL, hashes, product lists) go through this reader.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Download Manager Object
        /// </summary>
        [Dependency]
        public IDownloadManager DownloadManagerObj { get; set; }


        /// <summary>
        /// Gets or sets the Auto Update Settings
        /// </summary>
        [Dependency]
        public IAutoUpdateSettings AutoUpdateSettings
        {
            // Supplies the temporary folder, FTP URL and file names from which every local and
            // remote path in this class is derived.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Configuration Reader Writer
        /// </summary>
        [Dependency]
        public IConfigurationReaderWriter ConfigurationReaderWriter { get; set; }

        #endregion

        #region Private Propertis

        /// <summary>
        /// Gets or sets the DordeTor Agent download path
        /// </summary>
        private string DownloadApplicationPath
        {
            // Stays null until DownloadDordeTorAgent sets it to the temporary folder plus the
            // chosen file name; certificate, hash and upgrade steps all read the installer from
            // here.
            get;
            set;
        }

        /// <summary>
        /// Gets the .NET framework download URL
        /// </summary>
        private string DotNetFrameworkDownloadPath
        {
            get
            {
                return ApplicationConstant.DotNetFrameworkPath;
            }
        }

        /// <summary>
        /// Gets the local Ftp server download path
        /// </summary>
        private string FtpServerDownloadPath
        {
            get
            {
                // The FTP URL and compressed catalog name are joined with a single "/", so the
                // configured URL is expected without a trailing slash or the result holds "//".
                return AutoUpdateSettings.FtpServerUrl + "/" + AutoUpdateSettings.CompressedCatalogFileName;
            }
        }

        /// <summary>
        /// Gets the local compressed catalog path
        /// </summary>
        private string LocalCatlogDownloadPath
        {
            get
            {
                // The downloaded cabinet and the catalog extracted from it both live in the same
                // temporary folder.
                return Path.Combine(AutoUpdateSettings.TemporaryDownloadPath, AutoUpdateSettings.CompressedCatalogFileName);
            }
        }

        /// <summary>
        /// Gets the local temporary catalog path
        /// </summary>
        private string LocalCatlogExtractPath
        {
            get
            {
                // Path of the extracted catalog file that every version and product lookup reads.
                return Path.Combine(AutoUpdateSettings.TemporaryDownloadPath, AutoUpdateSettings.CatalogFileName);
            }
        }

        /// <summary>
        /// Gets the local .net framework download file name
        /// </summary>
        private string DotNetFrameworkFileName
        {
            get
            {
                // The framework installer is saved in the temporary folder under a fixed constant
                // name.
                return Path.Combine(AutoUpdateSettings.TemporaryDownloadPath, ApplicationConstant.DotNetFrameworkFileName);
            }
        }

        /// <summary>
        /// Gets the temporary downlod folder
        /// </summary>
        private string LocalDordeTorAgentDownloadFolder
        {
            get
            {
                return AutoUpdateSettings.TemporaryDownloadPath;
            }
        }

        /// <summary>
        /// Gets the local DordeTor agent downlod path
        /// </summary>
        private string LocalDordeTorAgentDownloadPath
        {
            get
            {
                // Fixed file name used only by the legacy catalog branch; other branches name the
                // file after the catalog URL.
                return Path.Combine(AutoUpdateSettings.TemporaryDownloadPath, AutoUpdateSettings.DordeTorAgentExeFileName);
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// This function reads the periodic update configuration from the temporary download path.
        /// </summary>
        /// <returns>returns the configuration read</returns>
        public DordeTorAgentConfiguration DeCompressPeriodicUpdateFile()
        {
            // Starts with an empty configuration so that a failed read still returns an object
            // rather than null.
            DordeTorAgentConfiguration config = new DordeTorAgentConfiguration();
            try
            {
                // The folder path itself, not a file within it, is what gets handed to the
                // configuration reader.
                string periodUpdateFilePath = this.AutoUpdateSettings.TemporaryDownloadPath;
                try
                {
                    // Exceptions from the read are logged and swallowed here, so the caller gets
                    // the empty configuration; only failures before this point, such as reading
                    // the settings, reach the outer handler and are rethrown.
                    config = ConfigurationReaderWriter.Read(periodUpdateFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error("Some error occurred while processing DeCompressPeriodicUpdateFile", ex);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Some error occurred while processing DeCompressPeriodicUpdateFile", ex);
                throw;
            }

            return config;
        }

        /// <summary>
        /// This function creates and does the necessary operation in the temporary downlaod directory
        /// </summary>
        public Boolean CreateTemporaryDownloadDirectory()
        {
            try
            {
                //Full path of the downloaded location of DordeTor cab or exe file
                string downloadLocation = this.AutoUpdateSettings.TemporaryDownloadPath;
                //Validates if the file path is empty or blank
                if (String.IsNullOrEmpty(downloadLocation))
                {
                    // A missing temporary path is reported as failure without touching the file
                    // system.
                    Logger.Error("Temporary Download Directory is NULL");

                    return false;
                }
                //Validates  if the DordeTor folder is exists in the Program Data folder
                if (!Directory.Exists(downloadLocation))
                {
                    // A freshly created folder has nothing in it, so the method returns at once
                    // without the cleanup step.
                    DirectoryUtility.CreateDirectory(downloadLocation);
                    return true;
                }
                else //If the DordeTor folder exists, deletes previous downloaded files
                {
                    // An existing folder is emptied of files so that catalogs or installers from
                    // an earlier run are not found by the later steps.
                    DirectoryUtility.DeleteFilesInDirectory(downloadLocation);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged at Info level and reported as false; DownloadAndInstall
                // treats false as "do not download".
                Logger.Info(string.Format("Some Error occured while creating temporary download directory : {0}", ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function does the downlaoad of the compressed file
        /// </summary>
        public Boolean DownloadCatalogFile()
        {
            Boolean returnValue = false;
            try
            {
                // Remote location of the compressed catalog, built from the configured FTP URL and
                // file name.
                var packageDownloadLocation = this.FtpServerDownloadPath;

                // The manual proxy settings are serialised to a JSON string because InvokeDownload
                // takes them as text.
                var manualProxydetails = new JavaScriptSerializer().Serialize(ApplicationInfo.ManualProxy);
                var downloadStatus = ExtensionUtility.InvokeDownload(packageDownloadLocation, this.LocalCatlogDownloadPath, manualProxydetails);
                // GetDownloadResult turns the status text into true only for a Success status and
                // also updates ApplicationInfo.IsNoNetworkAvailable.
                returnValue = GetDownloadResult(downloadStatus);
                
            }
            catch (Exception ex)
            {
                // Exceptions leave returnValue false, so callers see a failed download rather than
                // an exception.
                Logger.Error("Some error occurred while processing DownloadCatalogFile", ex);
            }

            return returnValue;
        }

        /// <summary>
        /// This function validates the cabinet file's certificate 
        /// </summary>
        /// <returns>true if successful else false</returns>
        public Boolean ValidateCatalogFileCertificate()
        {
            bool isValid = false;
            try
            {
                // The downloaded cabinet's signature and subject are checked before
                // DeCompressCatalogFile extracts anything from it.
                isValid = CertificateUtility.ValidateCertificateSignatureAndSubject(this.LocalCatlogDownloadPath, null);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                // Cryptographic errors get their own log text; both handlers leave isValid false.
                Logger.Error("Error occurred while validating cryptographic of catalog certificate. " + ex);
            }
            catch (Exception ex)
            {
                Logger.Error("Some error occurred while processing ValidateCatalogFileCertificate", ex);
            }

            return isValid;
        }

        /// <summary>
        /// This function extract the files in the cabinet file
        /// </summary>
        /// <returns>true if successful else false if fails</returns>
        public Boolean DeCompressCatalogFile()
        {
            Boolean returnValue = false;
            try
            {
                // Removing the previously extracted catalog first means later reads cannot pick up
                // an old copy when extraction does not produce a new one.
                SystemUtility.DeleteFile(this.LocalCatlogExtractPath);
                // Files are extracted into the temporary folder, where LocalCatlogExtractPath
                // expects the catalog to appear.
                returnValue = CabUtility.Decompress(this.LocalCatlogDownloadPath, this.AutoUpdateSettings.TemporaryDownloadPath);
            }
            catch (Exception ex)
            {
                Logger.Error("Some error occurred while processing DeCompressCatalogFile", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// This function checks whether the catalog offers a higher version of the DordeTor agent
        /// </summary>
        /// <returns>true if a higher version is available else false</returns>
        public bool CheckHigherVersionOfDordeTorAgentAvailable(string installedVersionValue, EProjectType projectType)
        {
            bool returnValue = false;
            try
            {
                // The catalog's version string decides which catalog layout is read;
                // DownloadDordeTorAgent and ValidateDordeTorAgentFileHash repeat the same check
                // and must agree with this one.
                var catalogVersion = DordeTorAgentCatalogFileReader.GetCatalogVersionFromCatalogFile(LocalCatlogExtractPath);
                // Empty or "1.0" selects the legacy branch, which compares against one
                // latest-agent version; any other version filters the product list for the given
                // project type.
                if (string.IsNullOrEmpty(catalogVersion) || catalogVersion.Equals("1.0"))
                {
                    // With no installed version in the legacy branch, the method reports no
                    // upgrade.
                    if (!String.IsNullOrEmpty(installedVersionValue))
                    {

                        string[] arrInstalledVersionValue = installedVersionValue.Split('.');
                        TorritixSoftwareBundleProductVersion installedVersion =
                                                                           new TorritixSoftwareBundleProductVersion()
                                                                           {
                                                                               MajorVersion = arrInstalledVersionValue[0],
                                                                               MinorVersion = arrInstalledVersionValue[1],
                                                                               BuildNumber = arrInstalledVersionValue[2],
                                                                               Revision = arrInstalledVersionValue[3]
                                                                           };
                        TorritixSoftwareBundleProductVersion latestDordeTorAgentVersion = this.DordeTorAgentCatalogFileReader.GetVersionOfLatestDordeTorAgent(this.LocalCatlogExtractPath);
                        // True only when the catalog version is strictly higher; an equal version
                        // gives false.
                        if (CompareVersionsAndCheckIfUpgradeIsRequired(installedVersion, latestDordeTorAgentVersion))
                        {
                            returnValue = true;
                        }
                    }
                }
                else
                {
                    // Commercial uses the commercial product list; every other project type falls
                    // to the consumer list.
                    if (projectType == EProjectType.Commercial)
                    {
                        // Besides the result, this call records the chosen product in
                        // _commercialProductToBeInstalled for the download, hash and upgrade
                        // steps.
                        returnValue = CheckAndGetAvailableCommercialProduct(installedVersionValue);
                    }
                    else
                    {
                        returnValue = CheckAndGetAvailableConsumerProduct(installedVersionValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including malformed versions or catalog read errors, is reported as
                // "no upgrade available".
                Logger.Error("Exception occurred in while processing CheckHigherVersionOfDordeTorAgentAvailable request", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// This function download the DordeTor Agent file from the Ftp server
        /// </summary>
        /// <param name="projectType">the project type of the product to download</param>
        /// <returns>returns true if sucessful else false if fails</returns>
        public bool DownloadDordeTorAgent(EProjectType projectType)
        {
            bool returnValue = false;
            string fileName = string.Empty;
            string downloadStatus = string.Empty;
            try
            {
                // This clears the fixed-name agent file, the legacy branch's download; the
                // catalog-named file of the other branches is deleted further down.
                SystemUtility.DeleteFile(this.LocalDordeTorAgentDownloadPath);
                // Re-reads the catalog version so the download branch matches the one
                // CheckHigherVersionOfDordeTorAgentAvailable used.
                var catalogVersion = DordeTorAgentCatalogFileReader.GetCatalogVersionFromCatalogFile(LocalCatlogExtractPath);
                var latestDordeTorAgentDownloadLocation = string.Empty;
                if (string.IsNullOrEmpty(catalogVersion) || catalogVersion.Equals("1.0"))
                {
                    // The legacy catalog gives a complete download location directly, with no base
                    // URL to combine.
                    latestDordeTorAgentDownloadLocation = this.DordeTorAgentCatalogFileReader.GetLatestDordeTorAgentDownloadLocation(this.LocalCatlogExtractPath);
                    fileName = AutoUpdateSettings.DordeTorAgentExeFileName;
                }
                else if (projectType == EProjectType.Commercial && _commercialProductToBeInstalled != null)
                {
                    // Uses the product chosen by the earlier check; without that check the field
                    // is null and the final else branch returns false.
                    var downloadURL = _commercialProductToBeInstalled.DownloadPathURL;
                    // The local file name comes from the catalog entry's URL. The legacy branch
                    // uses the fixed agent file name instead.
                    fileName = Path.GetFileName(downloadURL);
                    if (!String.IsNullOrEmpty(downloadURL))
                    {
                        //Retrieve the BaseURL From Catalog File
                        string baseUrl = this.DordeTorAgentCatalogFileReader.GetBaseURLFromCatalogFile(this.LocalCatlogExtractPath);
                        if (!String.IsNullOrEmpty(baseUrl))
                        {
                            // A relative catalog path is resolved against the base URL: a base
                            // ending in "/pkg/" with "a/setup.exe" gives ".../pkg/a/setup.exe", a
                            // base without the trailing slash has its last segment replaced, and
                            // an absolute download URL replaces the base entirely.
                            latestDordeTorAgentDownloadLocation = new Uri(new Uri(baseUrl), downloadURL).AbsoluteUri;
                        }
                    }
                }
                else if (projectType == EProjectType.Consumer && _consumerProductToBeInstalled != null)
                {
                    var downloadURL = _consumerProductToBeInstalled.DownloadPathURL;
                    // As in the commercial branch, the local file name is the last segment of the
                    // catalog URL.
                    fileName = Path.GetFileName(downloadURL);
                    if (!String.IsNullOrEmpty(downloadURL))
                    {
                        //Retrieve the BaseURL From Catalog File
                        string baseUrl = this.DordeTorAgentCatalogFileReader.GetBaseURLFromCatalogFile(this.LocalCatlogExtractPath);
                        if (!String.IsNullOrEmpty(baseUrl))
                        {
                            // Same base-URL resolution as the commercial branch, applied to the
                            // consumer product's path.
                            latestDordeTorAgentDownloadLocation = new Uri(new Uri(baseUrl), downloadURL).AbsoluteUri;
                        }
                    }
                }
                else
                {
                    // Reached when the project type is neither branch's type or its product was
                    // never chosen; no download is attempted.
                    Logger.Info("Project Type Mismatch");
                    return false;
                }

                // Set before the empty-location check, so later validation steps see this path
                // even when no download happened.
                DownloadApplicationPath = Path.Combine(LocalDordeTorAgentDownloadFolder, fileName);
                // An empty location means the legacy reader returned nothing, or the catalog entry
                // lacked a URL or base URL.
                if (string.IsNullOrEmpty(latestDordeTorAgentDownloadLocation))
                {
                    Logger.Info("latestDordeTorAgentDownloadLocation is Empty");
                    return false;
                }
                else
                {
                    // The handler is attached only for this download; the finally block detaches
                    // it on every exit path, including the early returns above.
                    DownloadManager.DownloadManager.OnProgress += new DownloadManager.DownloadManager.Notify(DownloadManager_OnProgress);
                    // Any earlier file at the target path is removed so the hash and signature
                    // checks read only the new download.
                    SystemUtility.DeleteFile(DownloadApplicationPath);
                    var manualProxydetails = new JavaScriptSerializer().Serialize(ApplicationInfo.ManualProxy);
                    downloadStatus = ExtensionUtility.InvokeDownload(latestDordeTorAgentDownloadLocation, DownloadApplicationPath, manualProxydetails);
                    returnValue = GetDownloadResult(downloadStatus);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred in while processing DownloadDordeTorAgent request", ex);
            }
            finally
            {
                // Removing with a new delegate works because delegates for the same target and
                // method compare equal.
                DownloadManager.DownloadManager.OnProgress -= new DownloadManager.DownloadManager.Notify(DownloadManager_OnProgress);
            }

            return returnValue;
        }

        /// <summary>
        /// Validate DordeTor Agent Certificate
        /// </summary>
        /// <returns>returns true if sucessful else false if fails</returns>
        public bool ValidateDordeTorAgentCertificate()
        {
            try
            {
                // Checks the installer that DownloadDordeTorAgent saved, not the catalog cabinet.
                return CertificateUtility.ValidateCertificateSignatureAndSubject(DownloadApplicationPath, null);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                Logger.Error("Exception occurred in while processing ValidateDordeTorAgentCertificate request", ex);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred in while processing ValidateDordeTorAgentCertificate request", ex);
            }

            // if excpetion occurs, it means certificate validation is failed, hence we need to return false.
            return false;
        }

        /// <summary>
        /// This function validate HASH of the downloaded dordetor agent nad HASH of the
        /// Dordetor agent corrsponds to the one specified in the cataog file.
        /// </summary>
        /// <returns>returns true if sucessful else false if fails</returns>
        public bool ValidateDordeTorAgentFileHash(EProjectType projectType)
        {
            try
            {
                //calculate the current hash of the DordeTor agent
                var latestDordeTorAgentHash = HashUtility.GetHashFromFile(DownloadApplicationPath);
                var catalogVersion = DordeTorAgentCatalogFileReader.GetCatalogVersionFromCatalogFile(LocalCatlogExtractPath);
                var dordeTorAgentHashFromCatalog = string.Empty;
                // Same branch rule as the check and download steps: legacy catalogs carry one
                // agent hash; newer ones carry a hash per product.
                if (string.IsNullOrEmpty(catalogVersion) || catalogVersion.Equals("1.0"))
                {
                    dordeTorAgentHashFromCatalog = this.DordeTorAgentCatalogFileReader.GetDordeTorAgentExeHashFromCatalogFile(this.LocalCatlogExtractPath);
                }
                else if (projectType == EProjectType.Commercial && _commercialProductToBeInstalled != null)
                {
                    dordeTorAgentHashFromCatalog = _commercialProductToBeInstalled.DownloadFilehash;
                }
                else if (projectType == EProjectType.Consumer && _consumerProductToBeInstalled != null)
                {
                    dordeTorAgentHashFromCatalog = _consumerProductToBeInstalled.DownloadFilehash;
                }

                // Case is ignored so upper- and lower-case hex text compare equal; if no branch
                // above matched, the expected hash stays empty and any non-empty computed hash
                // fails.
                if (string.Compare(latestDordeTorAgentHash, dordeTorAgentHashFromCatalog, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred in while processing ValidateDordeTorAgentFileHash request", ex);
            }

            return false;
        }

        /// <summary>
        /// Upgrades DordeTor Agent
        /// </summary>
        /// <returns>returns true if upgradation of DordeTor Agent is Successful, false if unsuccessful</returns>
        public bool UpgradeDordeTorAgent(string version, string silentAutoUpdate, EProjectType projectType, out int installErrorCode)
        {
            // Defaults to Failure so every path that does not run the silent installer reports
            // failure through the out parameter.
            installErrorCode = (int)ApplicationConstant.InstallerExitCode.Failure;
            try
            {
                // An empty setting or "true" (any case, as Boolean.Parse accepts it) selects the
                // silent install; text that is neither true nor false throws FormatException,
                // which is logged and passed to the caller.
                if (string.IsNullOrEmpty(silentAutoUpdate) || Boolean.Parse(silentAutoUpdate))
                {
                    Logger.Info("Installation triggered");
                    // Both stored products are passed, and the consumer one wins when set; only
                    // the out exit code is used here, not the return value.
                    LaunchProcessForSilentUpgrade(version, this._consumerProductToBeInstalled, this._commercialProductToBeInstalled, out installErrorCode);

                    // Success and Restart_Required both count as a completed install and raise
                    // OnDownload(true).
                    if (installErrorCode == (int)ApplicationConstant.InstallerExitCode.Success ||
                        installErrorCode == (int)ApplicationConstant.InstallerExitCode.Restart_Required)
                    {
                        Logger.Info("Installation Succeeded with return code : " + installErrorCode);
                        if (OnDownload != null)
                        {
                            OnDownload(true);
                        }
                        return true;
                    }
                    else
                    {
                        Logger.Info("Installation Failed with return code : " + installErrorCode);
                        // Every other installer code is reported as plain Failure, with the
                        // specific cause recorded in ApplicationInfo.ExitCode.
                        installErrorCode = (int)ApplicationConstant.InstallerExitCode.Failure;
                        ApplicationInfo.ExitCode = (int)EExitCode.InstallingDordeTorAgentFailed;
                        return false;
                    }
                }
                else
                {
                    // The interactive path re-checks the signature and then starts the installer
                    // without waiting, so the method still returns false afterwards.
                    if (CertificateUtility.ValidateCertificateSignatureAndSubject(DownloadApplicationPath, null))
                    {
                        Process.Start(new ProcessStartInfo() { FileName = DownloadApplicationPath }); //Launch the Installer file.
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred in while processing UpgradeDordeTorAgent request", ex);
                // Unlike the other public steps, failures here are logged and then passed on to
                // the caller.
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Deletes the Temporary Download Folder and its contents
        /// </summary>
        public void DeleteTemporaryDownloadFolder()
        {
            try
            {
                // Removes the whole temporary folder, including catalog and installers; errors are
                // only logged.
                DirectoryUtility.DeleteDirectory(this.AutoUpdateSettings.TemporaryDownloadPath);
            }
            catch (Exception ex)
            {
                Logger.Error("An Error occured while Deleting Temporary Download Folder: " + ex);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Get the available Commercial Product Based On Custome filter
        /// </summary>
        private bool CheckAndGetAvailableCommercialProduct(string installedVersionValue)
        {
            // Without an installed version there is nothing to compare against, so no product is
            // chosen.
            if (string.IsNullOrEmpty(installedVersionValue))
            {
                return false;
            }
            var products = DordeTorAgentCatalogFileReader.GetCommercialProductsDetailFromCatalogFile(LocalCatlogExtractPath);
            if (products == null || products.Length == 0)
            {
                return false;
            }
            List<TorritixSoftwareBundleProduct4> productList = products.ToList();
            // The first product is pre-selected; the loop below overwrites or clears this as it
            // evaluates products.
            _commercialProductToBeInstalled = productList.FirstOrDefault();
            String[] arrInstalledVersionValue = installedVersionValue.Split('.');
            // Needs the same four dot-separated parts as the legacy branch; fewer throw
            // IndexOutOfRangeException, caught by the calling method.
            TorritixSoftwareBundleProductVersion installedVersion =
                                                               new TorritixSoftwareBundleProductVersion()
                                                               {
                                                                   MajorVersion = arrInstalledVersionValue[0],
                                                                   MinorVersion = arrInstalledVersionValue[1],
                                                                   BuildNumber = arrInstalledVersionValue[2],
                                                                   Revision = arrInstalledVersionValue[3]
                                                               };
            bool returnValue = false;
            // Products are tried in catalog order and the first one that is newer and passes its
            // dependency filters is selected.
            foreach (var product in productList)
            {
                var catalogVersion = product.Version;
                TorritixSoftwareBundleProductVersion latestDordeTorAgentVersion = new TorritixSoftwareBundleProductVersion()
                {
                    MajorVersion = catalogVersion.MajorVersion,
                    MinorVersion = catalogVersion.MinorVersion,
                    BuildNumber = catalogVersion.BuildNumber,
                    Revision = catalogVersion.Revision
                };
                bool isExcludeFilterMatch = false;
                bool isIncludeFilterMatch = true;
                if (CompareVersionsAndCheckIfUpgradeIsRequired(installedVersion, latestDordeTorAgentVersion))
                {
                    // A product with no dependency filters is selected as soon as its version is
                    // higher.
                    if (product.DependsOn == null)
                    {
                        returnValue = true;
                        _commercialProductToBeInstalled = product;
                        break;
                    }
                    // Categories are alternatives: the product passes if any one category passes;
                    // within a category every item must pass, so for categories [A,B] and [C],
                    // either A and B together or C alone is enough, and an empty DependsOn list
                    // passes.
                    foreach (var category in product.DependsOn.ToList())
                    {
                        isExcludeFilterMatch = false;
                        isIncludeFilterMatch = true;

                        foreach (var categoryItem in category.ToList())
                        {
                            // The previous item's failure is noticed at the start of the next
                            // item, which ends this category and clears the selection.
                            if (isExcludeFilterMatch || !isIncludeFilterMatch)
                            {
                                _commercialProductToBeInstalled = null;
                                break;
                            }

                            var property = categoryItem.Property;
                            var classType = categoryItem.Class;
                            var whereClause = categoryItem.Where;

                            // Builds a WMI query from catalog text, for example Property "Caption"
                            // and Class "Win32_OperatingSystem" give "Select Caption from
                            // Win32_OperatingSystem", with " where ..." added when a Where clause
                            // exists.
                            StringBuilder query = new StringBuilder("Select ");
                            query.Append(property);
                            query.Append(" from ");
                            query.Append(classType);

                            if (!String.IsNullOrEmpty(whereClause))
                            {
                                query.Append(" where ");
                                query.Append(whereClause);
                            }

                            String propertyValue = "";
                            using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(query.ToString()))
                            using (ManagementObjectCollection searchResults = objSearcher.Get())
                            {
                                // When the query returns several objects the last one's value is
                                // kept; with none, propertyValue stays an empty string.
                                foreach (var searchObj in searchResults)
                                {
                                    propertyValue = Convert.ToString(searchObj[property]);
                                }
                            }

                            // Exclude patterns are regular expressions matched against the value,
                            // both lowercased; one match fails the item.
                            if (categoryItem.Exclude != null && categoryItem.Exclude.Length > 0)
                            {
                                List<string> excludeList = categoryItem.Exclude.ToList();
                                if (excludeList != null && excludeList.Any())
                                {
                                    foreach (var filterText in excludeList)
                                    {
                                        if (!string.IsNullOrEmpty(filterText) && (new Regex(filterText.ToLower()).IsMatch(propertyValue.ToLower())))
                                        {
                                            isExcludeFilterMatch = true;
                                            break;
                                        }
                                    }
                                }

                            }

                            // Reset to false, so an item passes only when some Include pattern
                            // matches; an item with no Include list always fails.
                            isIncludeFilterMatch = false;
                            if (!isExcludeFilterMatch)
                            {
                                if (categoryItem.Include != null && categoryItem.Include.Length > 0)
                                {
                                    List<string> includeList = categoryItem.Include.ToList();
                                    if (includeList != null && includeList.Any())
                                    {
                                        foreach (var filterText in includeList)
                                        {
                                            if (!string.IsNullOrEmpty(filterText) && (new Regex(filterText.ToLower()).IsMatch(propertyValue.ToLower())))
                                            {
                                                isIncludeFilterMatch = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A passing category ends the search across categories, leaving the
                        // passing flags in place for the product result.
                        if (isExcludeFilterMatch == false && isIncludeFilterMatch == true)
                        {
                            break;
                        }
                    }
                   // With several categories and none passing, this reflects the last category
                   // evaluated, which has failed.
                   returnValue = isExcludeFilterMatch == false && isIncludeFilterMatch == true;
                }
                else
                {
                    returnValue = false;
                    // A product that is not newer clears the selection and the loop moves to the
                    // next product.
                    _commercialProductToBeInstalled = null;
                }
                
                if (returnValue == true)
                {
                    // The matching product replaces any earlier selection and the search stops.
                    _commercialProductToBeInstalled = product;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Get the available Product Based On Custome filter
        /// </summary>
        private bool CheckAndGetAvailableConsumerProduct(string installedVersionValue)
        {
            // Same guard as the commercial check: no installed version means no upgrade.
            if (string.IsNullOrEmpty(installedVersionValue))
            {
                return false;
            }
            var returnValue = false;
            var products = DordeTorAgentCatalogFileReader.GetConsumerProductsDetailFromCatalogFile(LocalCatlogExtractPath);
            if (products == null || products.Length == 0)
            {
                return false;
            }
            List<TorritixSoftwareBundleProduct2> productList = products.ToList();
            // Pre-selects the first consumer product; the loop below overwrites or clears it.
            _consumerProductToBeInstalled = productList.FirstOrDefault();
            var arrInstalledVersionValue = installedVersionValue.Split('.');
            var installedVersion =
                                                               new TorritixSoftwareBundleProductVersion()
                                                               {
                                                                   MajorVersion = arrInstalledVersionValue[0],
                                                                   MinorVersion = arrInstalledVersionValue[1],
                                                                   BuildNumber = arrInstalledVersionValue[2],
                                                                   Revision = arrInstalledVersionValue[3]
                                                               };
            // Same selection rule as the commercial list: catalog order, newer version, any
            // category whose items all pass.
            foreach (var product in productList)
            {
                var catalogVersion = product.Version;
                var latestDordeTorAgentVersion = new TorritixSoftwareBundleProductVersion()
                {
                    MajorVersion = catalogVersion.MajorVersion,
                    MinorVersion = catalogVersion.MinorVersion,
                    BuildNumber = catalogVersion.BuildNumber,
                    Revision = catalogVersion.Revision
                };
                var isExcludeFilterMatch = false;
                var isIncludeFilterMatch = true;
                if (CompareVersionsAndCheckIfUpgradeIsRequired(installedVersion, latestDordeTorAgentVersion))
                {
                    if (product.DependsOn == null)
                    {
                        returnValue = true;
                        _consumerProductToBeInstalled = product;
                        break;
                    }
                    foreach (var category in product.DependsOn.ToList())
                    {
                        isExcludeFilterMatch = false;
                        isIncludeFilterMatch = true;

                        foreach (var categoryItem in category.ToList())
                        {
                            if (isExcludeFilterMatch || !isIncludeFilterMatch)
                            {
                                _consumerProductToBeInstalled = null;
                                break;
                            }

                            var property = categoryItem.Property;
                            var classType = categoryItem.Class;
                            var whereClause = categoryItem.Where;
                            var propertyValue = "";
                            StringBuilder query = new StringBuilder("Select ");
                            query.Append(property);
                            query.Append(" from ");
                            query.Append(classType);

                            if (!string.IsNullOrEmpty(whereClause))
                            {
                                query.Append(" where ");
                                query.Append(whereClause);
                            }

                            // A Win32_Product Version query whose where clause mentions
                            // "dordetoragent" (in any case) is answered from the registry instead
                            // of WMI, reading the value named by the property.
                            if (classType == "Win32_Product" && property.Equals("Version", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(whereClause) && whereClause.ToLower().Contains("dordetoragent"))
                            {
                                // The RegistrySAAKeyLocalMachine key is read first and the
                                // Registry32SAAKeyLocalMachine key only when the first is absent.
                                RegistryKey dordeTorKey = Registry.LocalMachine.OpenSubKey(ApplicationConstant.RegistrySAAKeyLocalMachine);

                                if (dordeTorKey != null)
                                {
                                    // A missing value leaves propertyValue null, which the null
                                    // checks below treat as a failing item; a non-string value
                                    // throws InvalidCastException, which the calling method turns
                                    // into false.
                                    propertyValue = (String)dordeTorKey.GetValue(property);
                                    dordeTorKey.Close();
                                }
                                else
                                {
                                    dordeTorKey = Registry.LocalMachine.OpenSubKey(ApplicationConstant.Registry32SAAKeyLocalMachine);
                                    if (dordeTorKey != null)
                                    {
                                        propertyValue = (String)dordeTorKey.GetValue(property);
                                        dordeTorKey.Close();
                                    }
                                }
                            }
                            else
                            {
                                // Other filters use the same WMI query as the commercial check,
                                // keeping the last result's value.
                                using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(query.ToString()))
                                using (ManagementObjectCollection searchResults = objSearcher.Get())
                                {
                                    foreach (var searchObj in searchResults)
                                    {
                                        propertyValue = Convert.ToString(searchObj[property]);
                                    }
                                }
                            }
                            

                            // The added null check is needed because the registry path can leave
                            // propertyValue null.
                            if (categoryItem.Exclude != null && categoryItem.Exclude.Length > 0 && propertyValue!=null)
                            {
                                List<string> excludeList = categoryItem.Exclude.ToList();
                                if (excludeList != null && excludeList.Any())
                                {
                                    foreach (var filterText in excludeList)
                                    {
                                        if (!string.IsNullOrEmpty(filterText) && (new Regex(filterText.ToLower()).IsMatch(propertyValue.ToLower())))
                                        {
                                            isExcludeFilterMatch = true;
                                            break;
                                        }
                                    }
                                }

                            }

                            // As in the commercial check, the item passes only when an Include
                            // pattern matches.
                            isIncludeFilterMatch = false;
                            if (!isExcludeFilterMatch)
                            {
                                if (categoryItem.Include != null && categoryItem.Include.Length > 0 && propertyValue != null)
                                {
                                    List<string> includeList = categoryItem.Include.ToList();
                                    if (includeList != null && includeList.Any())
                                    {
                                        foreach (var filterText in includeList)
                                        {
                                            if (!string.IsNullOrEmpty(filterText) && (new Regex(filterText.ToLower()).IsMatch(propertyValue.ToLower())))
                                            {
                                                isIncludeFilterMatch = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (isExcludeFilterMatch == false && isIncludeFilterMatch == true)
                        {
                            break;
                        }
                    }
                    // Result for this product from the last category evaluated.
                    returnValue = isExcludeFilterMatch == false && isIncludeFilterMatch == true;
                }
                else
                {
                    returnValue = false;
                    _consumerProductToBeInstalled = null;
                }
                
                if (returnValue == true)
                {
                    _consumerProductToBeInstalled = product;
                    // The case-sensitive ".msp" check marks the download as a patch for the rest
                    // of the application and makes the silent install add the VARIANT argument.
                    if (product.DownloadPathURL.Contains(".msp"))
                    {
                        ApplicationInfo.IsMspBeingDownloaded = true;
                    }
                    else
                    {
                        ApplicationInfo.IsMspBeingDownloaded = false;
                    }
                    break;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Forwards download-manager progress to subscribers of this class's static OnProgress
        /// event, if there are any.
        /// </summary>
        private void DownloadManager_OnProgress(int percentage, int ContentLength, string extensionDownloaded)
        {
            if (OnProgress != null)
            {
                OnProgress(percentage, ContentLength, extensionDownloaded);
            }
        }

        /// <summary>
        /// This function creates the subject dictionary from the subject
        /// </summary>
        /// <param name="subject">specifies the subject of the certificate</param>
        /// <returns>returns a dictionary of subject</returns>
        private static Dictionary<String, String> GetSubjectDictionary(String subject)
        {
            // Splits a subject such as "CN=A, O=B, CN=C" on commas and then on '=', giving {CN: A,
            // O: B}; an entry without '=' throws IndexOutOfRangeException, and text after a second
            // '=' is dropped.
            String[] subjectItems = subject.Split(',');
            Dictionary<String, String> subjectDictionary = new Dictionary<String, String>();

            // The key filter runs lazily while the loop adds entries, so a repeated key is skipped
            // and its first value is kept.
            var keyValue = from subjectParam in subjectItems
                           select subjectParam.Split('=') into array
                           where subjectDictionary.Keys.Contains(array[0].Trim()) == false
                           select array;
            foreach (var arrPair in keyValue)
            {
                subjectDictionary.Add(arrPair[0].Trim(), arrPair[1].Trim());
            }

            return subjectDictionary;
        }

        /// <summary>
        /// This function verfies the two TorritixSoftwareBundleProduct objects and return true if update is available.
        /// </summary>
        /// <param name="installedVersion">specifies the current version of the installed application</param>
        /// <param name="catalogVersion">specifies the cataglog application</param>
        /// <returns>returns true if update available else false</returns>
        private static Boolean CompareVersionsAndCheckIfUpgradeIsRequired(TorritixSoftwareBundleProductVersion installedVersion, TorritixSoftwareBundleProductVersion catalogVersion)
        {
            // Parts are compared as strings and only a differing part is parsed, so "01" against
            // "1" differ as strings, parse to equal numbers and return false without looking at
            // lower parts; non-numeric parts throw FormatException.
            if (!String.Equals(catalogVersion.MajorVersion, installedVersion.MajorVersion))
            {
                return Convert.ToInt32(catalogVersion.MajorVersion) > Convert.ToInt32(installedVersion.MajorVersion);
            }
            if (!String.Equals(catalogVersion.MinorVersion, installedVersion.MinorVersion))
            {
                return Convert.ToInt32(catalogVersion.MinorVersion) > Convert.ToInt32(installedVersion.MinorVersion);
            }
            if (!String.Equals(catalogVersion.BuildNumber, installedVersion.BuildNumber))
            {
                return Convert.ToInt32(catalogVersion.BuildNumber) > Convert.ToInt32(installedVersion.BuildNumber);
            }
            // Reached only when the first three parts are equal as strings; an identical version
            // returns false.
            return (Convert.ToInt32(catalogVersion.Revision) > Convert.ToInt32(installedVersion.Revision));
        }

        /// <summary>
        /// This function triggers the silent installation for consumer and commercial product
        /// </summary>
        /// <param name="version">Version</param>
        /// <param name="consumerProduct">Consumer product object</param>
        /// <param name="commercialProduct">Commercial product object</param>
        /// <param name="installerrorCode">Installer error code</param>
        private int LaunchProcessForSilentUpgrade(string version, TorritixSoftwareBundleProduct2 consumerProduct, TorritixSoftwareBundleProduct4 commercialProduct, out int installerrorCode)
        {
            // Starts as Failure, so an exception before the process exits leaves the caller seeing
            // Failure.
            installerrorCode = (int)ApplicationConstant.InstallerExitCode.Failure;
            try
            {
                int dordeTorAgentLauncherErrorCode = 0;
                Process p = new Process();
                // When both products are null, the commercial branch dereferences null; the
                // handler below logs this and reports Failure.
                if (consumerProduct != null)
                {
                    // Without a catalog Command the downloaded file itself is run, with its
                    // install parameters as arguments.
                    if (String.IsNullOrEmpty(consumerProduct.Command))
                    {
                        p.StartInfo.FileName = DownloadApplicationPath;
                        String installationArguments = String.Empty;
                        if (!String.IsNullOrEmpty(consumerProduct.InstallParams))
                        {
                            installationArguments = @" " + consumerProduct.InstallParams;
                        }
                        if (!String.IsNullOrEmpty(consumerProduct.InstallParams2))
                        {
                            installationArguments = installationArguments + " " + consumerProduct.InstallParams2;
                        }
                        // The extra argument is added when the application was started with the
                        // esupport process argument, compared in lower case.
                        if (ApplicationInfo.ProcessArgument.ToLowerInvariant().Equals(ApplicationConstant.ProcessArgument.esupport.ToString()))
                        {
                            installationArguments = installationArguments + " " + ApplicationConstant.ESupportArgument;
                        }
                        if (consumerProduct.DownloadPathURL.Contains(".msp"))
                        {
                            // Example: InstallParams "/q" with platform P gives " /q VARIANT=P".
                            installationArguments = installationArguments + " " + VariantKey + ApplicationInfo.Platform;
                        }
                        if (!string.IsNullOrEmpty(installationArguments))
                        {
                            p.StartInfo.Arguments = installationArguments;
                        }
                    }
                    else
                    {
                        // With a catalog Command, that program is run and the downloaded file's
                        // path goes between the two parameter sets: InstallParams "/p" and
                        // InstallParams2 "/qn" give " /p <path>  /qn " before any extra arguments.
                        p.StartInfo.FileName = consumerProduct.Command;
                        String installParam1 = String.Empty;
                        String installParam2 = String.Empty;
                        String esupportArgu = String.Empty;
                        String installationArguments = String.Empty;
                        if (!String.IsNullOrEmpty(consumerProduct.InstallParams))
                        {
                            installParam1 = " " + consumerProduct.InstallParams;
                        }
                        if (!String.IsNullOrEmpty(consumerProduct.InstallParams2))
                        {
                            installParam2 = " " + consumerProduct.InstallParams2;
                        }
                        if (ApplicationInfo.ProcessArgument.ToLowerInvariant().Equals(ApplicationConstant.ProcessArgument.esupport.ToString()))
                        {
                            // installationArguments is still empty at this point, so this is just
                            // the esupport argument with a leading space.
                            esupportArgu = installationArguments + " " + ApplicationConstant.ESupportArgument;
                        }
                        if (consumerProduct.DownloadPathURL.Contains(".msp"))
                        {
                            installationArguments = installParam1 + " " + DownloadApplicationPath + " " + installParam2 + " " + esupportArgu + " " + VariantKey + ApplicationInfo.Platform;
                        }
                        else
                        {
                            installationArguments = installParam1 + " " + DownloadApplicationPath + " " + installParam2 + " " + esupportArgu;
                        }
                        p.StartInfo.Arguments = installationArguments;
                    }
                }
                else
                {
                    // The commercial path follows the consumer layout but never adds the esupport
                    // or VARIANT arguments.
                    if (String.IsNullOrEmpty(commercialProduct.Command))
                    {
                        p.StartInfo.FileName = DownloadApplicationPath;
                        String installationArguments = String.Empty;
                        if (!String.IsNullOrEmpty(commercialProduct.InstallParams))
                        {
                            installationArguments = @" " + commercialProduct.InstallParams;
                        }
                        if (!String.IsNullOrEmpty(commercialProduct.InstallParams2))
                        {
                            installationArguments = installationArguments + " " + commercialProduct.InstallParams2;
                        }
                        if (!string.IsNullOrEmpty(installationArguments))
                        {
                            p.StartInfo.Arguments = installationArguments;
                        }
                    }
                    else
                    {
                        p.StartInfo.FileName = commercialProduct.Command;
                        String installParam1 = String.Empty;
                        String installParam2 = String.Empty;
                        if (!String.IsNullOrEmpty(commercialProduct.InstallParams))
                        {
                            installParam1 = " " + commercialProduct.InstallParams;
                        }
                        if (!String.IsNullOrEmpty(commercialProduct.InstallParams2))
                        {
                            installParam2 = " " + commercialProduct.InstallParams2;
                        }
                        // Same layout as the consumer Command case: parameters, the installer
                        // path, then the second parameters.
                        p.StartInfo.Arguments = installParam1 + " " + DownloadApplicationPath + " " + installParam2;
                    }
                }


                // An msiexec command gets the system directory as its working folder; any other
                // executable keeps the default.
                if (p.StartInfo.FileName.ToLower().Contains("msiexec"))
                {
                    p.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                }

                // Running without the shell and with no window keeps the install hidden;
                // WaitForExit blocks until the installer ends so its exit code can be read.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                p.WaitForExit();
                installerrorCode = p.ExitCode;
                return dordeTorAgentLauncherErrorCode;
            }
            catch (Exception ex)
            {
                Logger.Error("An Error occured while trigerring LaunchProcessForSilentUpgrade: " + ex);
                return (int)ApplicationConstant.InstallerExitCode.Failure;
            }
        }

        /// <summary>
        /// This function download and install the dotnet framework file
        /// </summary>
        /// <returns>error code</returns>
        public EErrorCode DownloadAndInstallDotNetFramework()
        {
            try
            {
                // Progress is relayed only while the framework downloads; the finally block
                // detaches the handler even when an exception escapes.
                DownloadManager.DownloadManager.OnProgress += new DownloadManager.DownloadManager.Notify(DownloadManager_OnProgress);
                // The installer is run with "/q /norestart".
                return DownloadAndInstall(DotNetFrameworkDownloadPath, DotNetFrameworkFileName, "/q /norestart");
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred in while processing DownloadAndInstallDotNetFramework request", ex);
                throw;
            }
            finally
            {
                DownloadManager.DownloadManager.OnProgress -= new DownloadManager.DownloadManager.Notify(DownloadManager_OnProgress);
            }
        }

        /// <summary>
        /// Common function to download and install the .Net framework file
        /// </summary>
        /// <param name="filePath">download location</param>
        /// <param name="fileName">file name</param>
        /// <param name="arguments">Agr supplied for intsally</param>
        /// <returns>error code</returns>
        private EErrorCode DownloadAndInstall(string filePath, string fileName, string arguments)
        {
            Boolean isInstalled = false;
            try
            {
                // Without an injected download manager nothing can be fetched, so this is reported
                // as a download failure.
                if (DownloadManagerObj == null)
                {
                    return EErrorCode.FrameworkDownloadFailed;
                }

                // Removes an old installer first; CreateTemporaryDownloadDirectory also empties an
                // existing folder.
                SystemUtility.DeleteFile(fileName);

                // If the folder cannot be prepared, control falls through to the final return,
                // FrameworkInstallationFailed, without setting ApplicationInfo.ExitCode.
                if (CreateTemporaryDownloadDirectory())
                {
                    if (DownloadManagerObj.DownLoad(filePath, fileName) == DownloadStatus.Success)
                    {
                        if (OnSuccess != null)
                        {
                            // OnSuccess is raised once the download finishes, before the signature
                            // check, so it can fire even when the install later fails.
                            OnSuccess(this, new EventArgs());
                        }
                        // The installer runs only when its signature and subject pass; a failed
                        // check takes the installation-failed path below.
                        if (CertificateUtility.ValidateCertificateSignatureAndSubject(fileName, null))
                        {
                            isInstalled = LaunchProcessInstall(fileName, arguments);
                        }

                        if (!isInstalled)
                        {
                            ApplicationInfo.ExitCode = (int)EExitCode.DotNetFrameworkInstallationFailed;
                            return EErrorCode.FrameworkInstallationFailed;
                        }
                        else
                        {
                            return EErrorCode.None;
                        }
                    }
                    else
                    {
                        ApplicationInfo.ExitCode = (int)EExitCode.DotNetFrameworkDownloadFailed;
                        return EErrorCode.FrameworkDownloadFailed;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception counts as an installation failure, for both the exit code and the
                // returned error code.
                ApplicationInfo.ExitCode = (int)EExitCode.DotNetFrameworkInstallationFailed;
                Logger.Error("Exception occurred while installing installer file", ex);
            }
            return EErrorCode.FrameworkInstallationFailed;
        }

        /// <summary>
        /// This function starts the installation process
        /// </summary>
        /// <param name="fileName">specifies the file name of the installer file</param>
        /// <param name="arguments">specifies the arguments to be passed when executing the file</param>
        /// <returns>true if the installation succeeded else false</returns>
        private static bool LaunchProcessInstall(string fileName, string arguments)
        {
            Process p = new Process();
            p.StartInfo.Arguments = arguments;
            p.StartInfo.FileName = fileName;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.WaitForExit();

            // The restart flag is overwritten on every install, so it reflects only the latest
            // run.
            if (p.ExitCode == (int)EExitCode.RestartRequired)
            {
                ApplicationInfo.IsRestartRequired = true;
            }
            else
            {
                ApplicationInfo.IsRestartRequired = false;
            }


            Logger.Info("Installation process return code: " + p.ExitCode);

            // Exit code 0, 2 or the RestartRequired code counts as success; all other codes give
            // false.
            if (p.ExitCode == 0 || p.ExitCode == 2 || p.ExitCode == (int)EExitCode.RestartRequired)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This function return the value of the downloaded file.
        /// </summary>
        /// <param name="downloadStatus">Web downlaod status</param>
        /// <returns>true if successful else false</returns>
        private Boolean GetDownloadResult(string downloadStatus)
        {
            Boolean returnValue = false;
            // An empty status means failure and leaves ApplicationInfo.IsNoNetworkAvailable
            // unchanged.
            if (!string.IsNullOrEmpty(downloadStatus))
            {
                // The status text's first comma part must equal the name of
                // WebExceptionStatus.Success: "Success,True" returns true and sets the no-network
                // flag to true, while "Timeout" returns false and sets the flag to false; a second
                // part that is not a boolean throws FormatException to the caller's handler.
                returnValue = downloadStatus.Split(',')[0] == System.Net.WebExceptionStatus.Success.ToString();
                if (downloadStatus.Split(',').Count() > 1)
                    ApplicationInfo.IsNoNetworkAvailable = Convert.ToBoolean(downloadStatus.Split(',')[1]);
                else
                    ApplicationInfo.IsNoNetworkAvailable = false;
            }
            return returnValue;
        }
        #endregion
    }
}
