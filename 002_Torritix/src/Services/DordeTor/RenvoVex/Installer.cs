using System;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex
{
    /// <summary>
    /// Installs the .NET Framework prerequisite.
    /// </summary>
    public class Installer
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(Installer), string.Empty);

        /// <summary>
        /// Downloads and installs the framework; None on success. A hidden run that cannot go on,
        /// because the install failed or needs a restart, ends here with its exit code.
        /// </summary>
        public EErrorCode InstallDotNetFramework()
        {
            var result = DependencyConfig.UnityContainer.Resolve<IAutoUpdate>().InstallOrUpdateNetFramework();
            Logger.Info("Framework installation result: " + result);
            if (!ApplicationInfo.IsUIVisible && (result != EErrorCode.None || ApplicationInfo.IsRestartRequired))
            {
                if (ApplicationInfo.IsRestartRequired)
                {
                    ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.frameworkRestart;
                }
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                Environment.Exit(ApplicationInfo.ExitCode);
            }
            return result;
        }
    }
}
