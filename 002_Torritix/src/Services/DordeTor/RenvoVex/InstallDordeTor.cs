using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Torritix.Services.DordeTor.DomainModel.Generated;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex
{
    /// <summary>
    /// Checks the prerequisites of the agent, then installs or upgrades it from the catalog.
    /// </summary>
    public class InstallDordeTor
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(InstallDordeTor), string.Empty);

        private const string NoVersionInstalled = "0.0.0.0";
        private const string DotNetFrameworkKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        /// <summary>
        /// Held by Windows Installer while an installation runs.
        /// </summary>
        private const string WindowsInstallerMutex = @"Global\_MSIExecute";

        /// <summary>
        /// A failed check; each name is the ApplicationConstant.ExitCode it ends with.
        /// </summary>
        public enum ProductCheckFailure
        {
            commercial,
            framework,
            space,
            platform,
            os,
            instanceRunning
        }

        public delegate void ProductCheck(ProductCheckFailure failure);
        public delegate void Download(EErrorCode errorCode);

        /// <summary>
        /// Raised with the first check that fails.
        /// </summary>
        public static event ProductCheck OnProductCheck;

        /// <summary>
        /// Raised with the result of an install that did not succeed.
        /// </summary>
        public static event Download OnDownload;

        /// <summary>
        /// Runs the checks and, when all pass, the install. A failed check is reported; it sets
        /// its exit code and ends a hidden run, except for the framework, which the window installs
        /// before it checks again.
        /// </summary>
        public void InstallProductCheck()
        {
            var failure = CheckProduct();
            if (failure == null)
            {
                ApplicationInfo.IsCheck = false;
                InstallProduct();
                return;
            }
            Logger.Info("Product check failed: " + failure);
            if (failure != ProductCheckFailure.framework)
            {
                ApplicationInfo.ExitCode = (int)Enum.Parse(typeof(ApplicationConstant.ExitCode), failure.ToString());
            }
            OnProductCheck?.Invoke(failure.Value);
            if (failure != ProductCheckFailure.framework && !ApplicationInfo.IsUIVisible)
            {
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                Environment.Exit(ApplicationInfo.ExitCode);
            }
        }

        /// <summary>
        /// Installs or upgrades the agent over the installed version. A hidden run ends here with
        /// the exit code.
        /// </summary>
        public void InstallProduct()
        {
            var installedVersion = GetInstalledVersion();
            ApplicationInfo.IsUpgrade = installedVersion != NoVersionInstalled;
            DordeTorAgentConfiguration agentConfiguration;
            int installErrorCode;
            var result = DependencyConfig.UnityContainer.Resolve<IAutoUpdate>().InstallOrUpdateDordeTorAndConfiguration(
                installedVersion, null, EProjectType.Consumer, out agentConfiguration, out installErrorCode);
            Logger.Info("Installation result: " + result + ", installer exit code: " + installErrorCode);
            if (result != EErrorCode.None)
            {
                OnDownload?.Invoke(result);
            }
            if (!ApplicationInfo.IsUIVisible)
            {
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                Environment.Exit(ApplicationInfo.ExitCode);
            }
        }

        private static ProductCheckFailure? CheckProduct()
        {
            if (Registry.LocalMachine.OpenSubKey(ApplicationConstant.RegistryCommercialKey) != null
                || Registry.GetValue(ApplicationConstant.RegistryCommercialOldKey, ApplicationConstant.Version, null) != null
                || Registry.GetValue(ApplicationConstant.RegistryProManageKey, ApplicationConstant.Version, null) != null)
            {
                return ProductCheckFailure.commercial;
            }
            if (Convert.ToInt32(Registry.GetValue(DotNetFrameworkKey, "Release", 0)) < ApplicationConstant.DotNetFrameworkVersionValue)
            {
                return ProductCheckFailure.framework;
            }
            var requiredSize = SystemUtility.Is64Bit
                ? ApplicationConstant.ApplicationRequiredSize64 + ApplicationConstant.SAARequiredSize64 + ApplicationConstant.SARequiredSize64 + ApplicationConstant.FrameWorkRequiredSize64
                : ApplicationConstant.ApplicationRequiredSize32 + ApplicationConstant.SAARequiredSize32 + ApplicationConstant.SARequiredSize32 + ApplicationConstant.FrameWorkRequiredSize32;
            var freeSize = new DriveInfo(Path.GetPathRoot(DirectoryUtility.GetSystemTempFolderPath())).AvailableFreeSpace / (1024.0 * 1024.0);
            if (freeSize < requiredSize)
            {
                return ProductCheckFailure.space;
            }
            if (!ApplicationInfo.IsProperPlatform)
            {
                return ProductCheckFailure.platform;
            }
            // The .NET Framework 4.7.1 that the agent needs runs on Windows 7 SP1 (6.1) and later.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version < new Version(6, 1))
            {
                return ProductCheckFailure.os;
            }
            Mutex installerMutex;
            if (Mutex.TryOpenExisting(WindowsInstallerMutex, out installerMutex))
            {
                installerMutex.Dispose();
                return ProductCheckFailure.instanceRunning;
            }
            return null;
        }

        /// <summary>
        /// The agent's version from the registry (64-bit key, then the 32-bit one), or 0.0.0.0
        /// when no agent is installed.
        /// </summary>
        private static string GetInstalledVersion()
        {
            var version = Registry.GetValue(ApplicationConstant.RegistrySAAKey, ApplicationConstant.Version, null)
                ?? Registry.GetValue(ApplicationConstant.Registry32SAAKey, ApplicationConstant.Version, null);
            return string.IsNullOrEmpty(version as string) ? NoVersionInstalled : (string)version;
        }
    }
}
