using System;
using System.IO;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// Folder operations of the install steps.
    /// </summary>
    public static class DirectoryUtility
    {
        /// <summary>
        /// The machine's temp folder (%SystemRoot%\TEMP on Windows), else this process's.
        /// </summary>
        public static string GetSystemTempFolderPath()
        {
            var machineTemp = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Machine);
            return string.IsNullOrEmpty(machineTemp) ? Path.GetTempPath() : Environment.ExpandEnvironmentVariables(machineTemp);
        }

        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes the files directly in the folder; subfolders stay.
        /// </summary>
        public static void DeleteFilesInDirectory(string path)
        {
            foreach (var file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
        }

        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
