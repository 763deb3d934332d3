using System;
using System.Windows.Threading;
using Torritix.Services.DordeTor.RenvoVex.ApplicationSettings;
using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Torritix.Services.DordeTor.RenvoVex.ViewModel;
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex
{
    /// <summary>
    /// Starts the installer: RenvoVex.exe [silent|silentwithui|showui|noargument|autoupdate|esupport].
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            DependencyConfig.Configure(ApplicationConfiguration.AppSettings);
            DependencyConfig.UnityContainer.Resolve<IAppViewModel>().SetInitialInformation(args);
            // The window shows itself unless the run is hidden, and starts the install; the run
            // ends through Environment.Exit with ApplicationInfo.ExitCode.
            new MainWindow();
            Dispatcher.Run();
            return ApplicationInfo.ExitCode;
        }
    }
}
