using System.IO;

namespace Torritix.DordeTor.Client.RenvoVex
{
    /// <summary>
    /// Installer settings shared by the installer's helpers.
    /// </summary>
    public static class InstallerConstants
    {
        /// <summary>
        /// Log file of the installer's helpers, under this process's temp folder.
        /// </summary>
        public static string InstallerLoggerPath { get; } = Path.Combine(Path.GetTempPath(), @"DordeTorAgent\Installer", "Installer.txt");
    }
}
