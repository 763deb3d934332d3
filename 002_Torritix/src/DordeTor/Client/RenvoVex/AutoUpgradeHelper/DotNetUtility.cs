using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.DordeTor.Client.RenvoVex.AutoUpgradeHelper
{
    public class DotNetUtility : IDotNetUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DotNetUtility), InstallerConstants.InstallerLoggerPath);

        [Dependency]
        public IRegistryUtility RegistryUtility { get; set; }

        [Dependency]
        public IInstallerUtility InstallerUtility { get; set; }

        /// <summary>
        /// Uses the path specified in the parameter and check if all sub versions of the namespace "Microsoft.WindowsDesktop.App" of same major version is less than the required version
        /// </summary>
        /// <param name="requiredVersion"></param>
        /// <param name="registryPath"></param>
        /// <returns></returns>
        private bool IsDotNetVersionInstallRequired(Version requiredVersion, string registryPath)
        {
            using (RegistryKey baseKey = RegistryUtility.GetBaseRegistryValue())
            {
                using (RegistryKey key = baseKey.OpenSubKey(registryPath))
                {
                    if (key == null)
                    {
                        return true;
                    }

                    // Each value name under the key is treated as a version string, such as
                    // "6.0.25". A name that cannot be converted may break the comparison below.
                    List<Version> subFolderVersions = (from string keyName in key.GetValueNames()
                                                       select keyName.ConvertStringToVersion()).ToList();

                    // Only the major and build numbers are compared, and the minor number is
                    // ignored. With 6.0.5 required, an installed 6.0.25 satisfies the check
                    // because 25 >= 5, while 7.0.0 does not because its major version differs.
                    bool isInstalledDotnetVersionIsGreaterThanOrEqualsToMin = subFolderVersions.Any(installedVersion => (installedVersion.Major == requiredVersion.Major && installedVersion.Build >= requiredVersion.Build));

                    if (isInstalledDotnetVersionIsGreaterThanOrEqualsToMin)
                    {
                        return false; //installation is Not required because the given path contains a sub version which is above or equal the required version
                    }
                }
            }
            return true; //Installation is required because there are no versions above or equal to the minimum required version in the given path
        }

        /// <summary>
        /// Launch the installation process of a particular software given by the file path
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="arguments"></param>
        /// <returns>boolean value based on the exit code of the file</returns>
        public bool LaunchInstallationProcess(string filePath, string arguments)
        {
            // This list is empty, so IsRestartRequired is always set to false here.
            List<int> restartRequiredExitCode = new List<int>();
            // Exit codes accepted as success. Any other code, including negative ones, marks the
            // installation as failed.
            List<int> successfulExitCode = new List<int> { 0, 2, 1641, 1638, 3010, 5100 };
            bool isInstallationSuccessful = true;

            try
            {
                int exitCode = InstallerUtility.StartProcess(filePath, arguments, true, "runas");

                InstallerConstants.IsRestartRequired = restartRequiredExitCode.Contains(exitCode);

                // To find installation failure
                if (!successfulExitCode.Contains(exitCode))
                {
                    isInstallationSuccessful = false;
                }

                // The raw exit code is cast to the enum even when it has no named member.
                AutoUpdateConstants.ExitCodeReturned = (AutoUpdateConstants.ExitCode)exitCode;
                Logger.Info($"Installation of {filePath} exited with return code: {exitCode}, isSuccess: {isInstallationSuccessful}");
            }
            catch (Exception ex)
            {
                // Any exception from starting the process is reported as an installation failure.
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.frameworkinstallationfailed;
                Logger.Error("Exception occurred while installing DotNetFramework: " + ex.Message);
                isInstallationSuccessful = false;
            }

            return isInstallationSuccessful;
        }

        /// <summary>
        /// Install Dot Net utility from the given path.
        /// </summary>
        /// <param name="dotNetDownloadPath"></param>
        /// <returns>boolean value based on the exit code of a successful installation file</returns>
        public bool InstallDotNet(string dotNetDownloadPath)
        {
            try
            {
                // Runs the installer silently and suppresses its automatic restart.
                // LaunchInstallationProcess catches its own exceptions, so this catch is reached
                // only for exceptions outside it.
                bool isInstallationSuccessful = LaunchInstallationProcess(dotNetDownloadPath, "/q /norestart");

                return isInstallationSuccessful;

            }
            catch (Exception ex)
            {
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.frameworkdownloadfailed;
                Logger.Error("Exception occurred while processing the download and installation of Dot-Net utilities: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Check if Dot-Net utility requires to be installed before installing the new version of DordeTor
        /// </summary>
        /// <param name="dotNetVersion"></param>
        /// <param name="dotNetDownloadPath"></param>
        /// <returns>true if the utility has to be installed, otherwise false</returns>
        public bool IsDotNetUpgradeRequired(string dotNetVersion, string dotNetDownloadPath)
        {
            // If parsing fails, requiredVersion is null, and the comparison throws unless the
            // registry key is missing.
            Version.TryParse(dotNetVersion, out Version requiredVersion);

            // The ARM64 registry path is checked only when the download path names a win-arm64
            // package.
            bool isArm64 = dotNetDownloadPath.IndexOf("win-arm64", StringComparison.InvariantCultureIgnoreCase) >= 0;

            // The x64 path is always checked. For ARM64 packages, installation is required if
            // either architecture lacks a version that meets the requirement.
            return IsDotNetVersionInstallRequired(requiredVersion, @"SOFTWARE\WOW6432Node\dotnet\Setup\InstalledVersions\x64\sharedfx\Microsoft.WindowsDesktop.App")
                || (isArm64 && IsDotNetVersionInstallRequired(requiredVersion, @"SOFTWARE\WOW6432Node\dotnet\Setup\InstalledVersions\arm64\sharedfx\Microsoft.WindowsDesktop.App"));
        }
    }
}
