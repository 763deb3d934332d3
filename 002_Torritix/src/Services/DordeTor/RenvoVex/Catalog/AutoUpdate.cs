/*
 * Runs the agent's self-update as a chain of steps: recreate a temporary folder, download the
 * catalog, check its certificate, unpack it, compare versions, then download, certificate-check,
 * hash-check and install the agent. Each step runs only if the one before succeeded. At the first
 * failure, the method stores the matching ApplicationConstant.ExitCode in
 * ApplicationInfo.ExitCode, logs, and returns the matching EErrorCode. The package and settings
 * objects arrive by Unity property injection and must be set before any call.
 * InstallOrUpdateDordeTorAndConfiguration wraps the chain and, when no newer agent exists, handles
 * esupport mode and starts the agent service.
 */
using System;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Unity;
using Torritix.Services.DordeTor.DomainModel.Generated;
using System.ServiceProcess;

using ILogger = Torritix.Services.DordeTor.Logger.ILogger;
using LogManager = Torritix.Services.DordeTor.Logger.LogManager;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    public class AutoUpdate : IAutoUpdate
    {
        #region Private Members
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(AutoUpdate), "");
        #endregion

        /// <summary>
        /// Filled by the Unity container through property injection; an instance made with new and
        /// never built up leaves both properties null, so the first call throws.
        /// </summary>
        [Dependency]
        public IRenvoVexPackage DordeTorInstallerPackage { get; set; }

        [Dependency]
        public IAutoUpdateSettings AutoUpdateSettings { get; set; }

        /// <summary>
        /// DownloadStatus
        /// </summary>
        /// <param name="isDownload"></param>
        public delegate void OnDownloadStatus(bool isDownload);
        /// <summary>
        /// Static, so handlers added through any instance hear every instance and stay referenced
        /// until removed. It is raised with true once a newer agent is found, and with false just
        /// before the upgrade runs.
        /// </summary>
        public static event OnDownloadStatus OnDownload;
        /// <summary>
        /// Downloads the catalog file, validates its certificate and decompresses it, then checks whether a higher
        /// version of the agent is available. If so, downloads the agent setup, validates its certificate and hash
        /// and installs or upgrades the agent with it.
        /// </summary>
        /// <returns>return type is "EErrorCode" </returns>
        public EErrorCode InstallOrUpdateDordeTor(string installedVersionValue, string silentAutoUpdate, EProjectType projectType, out DordeTorAgentConfiguration agentConfig, out int installErrorCode)
        {
            // Stays -1 on every early failure return. Only the no-newer-version path sets it to 0,
            // and the upgrade step sets it through its own out argument.
            installErrorCode = -1;
            // Assigned before any step so the out argument is set on every return path; it is
            // replaced only after the catalog has been unpacked.
            agentConfig = new DordeTorAgentConfiguration();
            // Clearing the folder before recreating it keeps files from an earlier run out of this
            // one.
            DordeTorInstallerPackage.DeleteTemporaryDownloadFolder();
            bool isTempCreate = false;
            try
            {
                isTempCreate = DordeTorInstallerPackage.CreateTemporaryDownloadDirectory();
            }
            catch (Exception exp)
            {
                // If creating the folder throws, isTempCreate stays false, so the next block sets
                // the same exit code again and returns TempDirectoryCreationFailed; a thrown error
                // and a false result end the same way.
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.directorycreationfailed;
                Logger.Error(string.Format("Error occurred while Creating Download Directory: {0}", exp.Message));
            }
            try
            {
                var isDownload = false;
                //Download Catalog file.
                if (isTempCreate)
                {
                    isDownload = DordeTorInstallerPackage.DownloadCatalogFile();
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.directorycreationfailed;
                    Logger.Error("Error occurred while Creating Download Directory.");
                    return EErrorCode.TempDirectoryCreationFailed;
                }

                var isValidate = false;
                //Validate catalog file
                if (isDownload)
                {
                    isValidate = DordeTorInstallerPackage.ValidateCatalogFileCertificate();
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.cabdownloadFailed;
                    Logger.Error("Error occurred while Downloading Catalog File.");
                    return EErrorCode.CatalogFileDownloadFailed;
                }

                var isDeCompressCab = false;
                // Clean up the files already present in the download directory before decompressing the catalog file.
                if (isValidate)
                {
                    // Removing the previous extracted files means that whatever is read after
                    // unpacking comes from this catalog, not from an earlier run.
                    var downloadPath = AutoUpdateSettings.TemporaryDownloadPath;
                    SystemUtility.DeleteFile(System.IO.Path.Combine(downloadPath, ApplicationConstant.ConfigurationFileName));
                    SystemUtility.DeleteFile(System.IO.Path.Combine(downloadPath, ApplicationConstant.PolicyFileName));
                    SystemUtility.DeleteFile(System.IO.Path.Combine(downloadPath, ApplicationConstant.DiagnosticPolicyFileName));
                    SystemUtility.DeleteFile(System.IO.Path.Combine(downloadPath, AutoUpdateSettings.CatalogFileName));
                    SystemUtility.DeleteFile(System.IO.Path.Combine(downloadPath, AutoUpdateSettings.HashDbCatalogFileName));
                    isDeCompressCab = DordeTorInstallerPackage.DeCompressCatalogFile();
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.cabvalidationfailed;
                    Logger.Error("Certificate Validation failed for catalog file");
                    return EErrorCode.CatalogFileCertificateValidationFailed;
                }

                var isDownloadDordeTor = false;
                if (isDeCompressCab)
                {
                    // The configuration is read before the version check, so the caller gets it
                    // even when no newer agent exists.
                    agentConfig = DordeTorInstallerPackage.DeCompressPeriodicUpdateFile();
                    isDownloadDordeTor = DordeTorInstallerPackage.CheckHigherVersionOfDordeTorAgentAvailable(installedVersionValue, projectType);
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.cabdecompressionfailed;
                    Logger.Error("Error Occurred while decompressing catalog file");
                    return EErrorCode.CatalogDecompressionFailed;
                }
                var isDordeTorDownloaded = false;
                if (isDownloadDordeTor)
                {
                    if (OnDownload != null)
                    {
                        OnDownload(true);
                    }
                    // A visible UI stops the update only in autoupdate mode; OnDownload(true) has
                    // already been raised by this point.
                    if ((ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.autoupdate.ToString()) &&
                        SystemUtility.CheckIfSAUIIsVisible())
                    {
                        ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.uibusy;
                        Logger.Info("DordeTor UI is up and running");
                        return EErrorCode.DordeTorBusy;
                    }
                    isDordeTorDownloaded = DordeTorInstallerPackage.DownloadDordeTorAgent(projectType);
                }
                else
                {
                    // Not an error for the caller: installErrorCode becomes 0 here, and
                    // InstallOrUpdateDordeTorAndConfiguration treats this code as its cue to start
                    // the service.
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.DordeTorAgentHigherVersionNotAvailable;
                    Logger.Info("Higher Version of DordeTor not Available.");
                    installErrorCode = 0;
                    return EErrorCode.DordeTorAgentHigherVersionNotAvailable;
                }
                var isCertificateValid = false;
                if (isDordeTorDownloaded)
                {
                    isCertificateValid = DordeTorInstallerPackage.ValidateDordeTorAgentCertificate();
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.applicationfiledownloadfailed;
                    Logger.Error("Error occured while downloading DordeTor");
                    return EErrorCode.SupportAsssitDownloadFailed;
                }

                var isHashValid = false;
                if (isCertificateValid)
                {
                    isHashValid = DordeTorInstallerPackage.ValidateDordeTorAgentFileHash(projectType);
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.applicationfilevalidationfailed;
                    Logger.Error("Certificate validation failed for DordeTor");
                    return EErrorCode.DordeTorCertificateValidationFailed;
                }

                var isDownloadAndInstalled = false;
                if (isHashValid)
                {
                    if (OnDownload != null)
                    {
                        OnDownload(false);
                    }
                    // installErrorCode is whatever the upgrade step reports; a false result is
                    // sorted below into an installation or an upgrade failure.
                    isDownloadAndInstalled = DordeTorInstallerPackage.UpgradeDordeTorAgent(installedVersionValue, silentAutoUpdate, projectType, out installErrorCode);
                }
                else
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.applicationfilehashvalidationfailed;
                    Logger.Error("Hash of the downloaded DordeTor file and that of catalog didn't match");
                    return EErrorCode.DordeTorHashValidationFailed;
                }

                if (!isDownloadAndInstalled)
                {
                    if (installedVersionValue.Equals("0.0.0.0"))
                    {
                        Logger.Error("Installation of DordeTor failed.");
                        ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.applicationfileinstallationfailed;
                        return EErrorCode.DordeTorInstallationFailed;
                    }

                    Logger.Info("Upgradation of DordeTor failed.");
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.applicationfileupgradationfailed;
                    return EErrorCode.DordeTorUpgradeFailed;
                }
            }
            catch (Exception exp)
            {
                // Any exception from a step lands here; agentConfig and installErrorCode keep
                // whatever values they had when it was thrown.
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.error;
                Logger.Error("Some error occured while processing InstallOrUpdateDordeTor", exp);
                return EErrorCode.UnKnownErrorOccurred;
            }

            // Reached only when the upgrade step returned true.
            return EErrorCode.None;
        }

        /// <summary>
        /// Runs the update chain and does follow-up work only when the result is
        /// DordeTorAgentHigherVersionNotAvailable; every other result is returned unchanged.
        /// </summary>
        public EErrorCode InstallOrUpdateDordeTorAndConfiguration(
            string installedVersionValue, string silentAutoUpdate,
            EProjectType projectType, out DordeTorAgentConfiguration periodicConfig, out int installErrorCode)
        {
            // Defaults are set before the try because the out arguments must be assigned even if
            // the call inside throws.
            installErrorCode = -1;
            var updateErrorCode = EErrorCode.None;
            periodicConfig = new DordeTorAgentConfiguration();
            try
            {
                updateErrorCode = InstallOrUpdateDordeTor(installedVersionValue, silentAutoUpdate, projectType, out periodicConfig, out installErrorCode);

                if (updateErrorCode == EErrorCode.DordeTorAgentHigherVersionNotAvailable)
                {
                    // In esupport mode the EULA key is generated first. A visible UI then turns
                    // the result into DordeTorBusy and sets installErrorCode back to -1; otherwise
                    // the service is stopped and restarted. In either case
                    // StartServiceIfRequired(false) runs afterwards as well, just as it does
                    // outside esupport mode.
                    if (ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.esupport.ToString())
                    {
                        SystemUtility.GenerateEulaKeyForESupport();
                        if (SystemUtility.CheckIfSAUIIsVisible())
                        {
                            updateErrorCode = EErrorCode.DordeTorBusy;
                            installErrorCode = -1;
                        }
                        else
                            StartServiceIfRequired(true);
                    }
                    // Start the agent service if required.
                    StartServiceIfRequired(false);
                }
            }
            catch (Exception ex)
            {
                // updateErrorCode is not changed here: if GenerateEulaKeyForESupport throws, for
                // example, the method still returns DordeTorAgentHigherVersionNotAvailable, with
                // the exit code set to error.
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.error;
                Logger.Error("Some error occured while processing", ex);
            }
            return updateErrorCode;
        }

        /// <summary>
        /// Returns false only if a call on the service throws, and true otherwise. True does not
        /// mean the service is running, since the non-restart branch does not wait after Start.
        /// </summary>
        public bool StartServiceIfRequired(bool isEsupport)
        {
            try
            {
                using (var service = new ServiceController("DordeTorAgent"))
                {
                    if (isEsupport)
                    {
                        // wait time period of 2 seconds
                        var timeSpan = TimeSpan.FromMilliseconds(2000);
                        // Forced restart: each WaitForStatus allows 2 seconds and throws a timeout
                        // exception if the status is not reached, which the catch turns into
                        // false.
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeSpan);
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeSpan);
                    }
                    else if (service.Status.Equals(ServiceControllerStatus.Stopped) 
                        || service.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        Logger.Info("Starting DordeTorAgent service");
                        // A stopping service cannot be started until it has stopped.
                        service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(2000));
                        service.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; both callers above ignore the returned value.
                Logger.Error("Error Occured while processing StartServiceIfRequired " + ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Installs or updates Microsoft Dot Net Framework.
        /// </summary>
        /// <returns>return type is "EErrorCode" </returns>
        public EErrorCode InstallOrUpdateNetFramework()
        {
            try
            {
                // Any exception, whether from download or install, is reported as
                // FrameworkDownloadFailed; unlike the update chain, this path does not set
                // ApplicationInfo.ExitCode.
                return DordeTorInstallerPackage.DownloadAndInstallDotNetFramework();
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing", exp);
                return EErrorCode.FrameworkDownloadFailed;
            }
        }
    }
}
