using System;
using System.Collections.Generic;
using System.IO;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public static class DownloadManagerUtility
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(DownloadManagerUtility));

        /// <summary>
        /// Validates the download path to be used in the temporary folder exist in
        /// local system.
        /// </summary>
        /// <param name="baseLocation">Base Location of Download</param>
        /// <param name="outputDirectory">Folder Structure</param>
        /// <param name="downloadPath">Actual Download Path</param>
        /// <returns>True if the download path is valid</returns>
        public static bool ValidateDownloadPath(EBaseLocation baseLocation, string outputDirectory, out string downloadPath)
        {
            bool isValidPath = false;
            downloadPath = string.Empty;
            string sanitizedPath = string.Empty;
            string baseDirectory = string.Empty;
            switch (baseLocation)
            {
                case EBaseLocation.Temp:
                    // The caller's folder is nested under a fixed subfolder of temp, so only the
                    // folder name varies per download.
                    baseDirectory = Path.Combine(Path.GetTempPath(), "DordeTorAgent");
                    sanitizedPath = Path.Combine(baseDirectory, outputDirectory);
                    break;
                case EBaseLocation.ProgramData:
                    baseDirectory = DownloadManagerConstant.DordeTorProgramDataDirectory;
                    sanitizedPath = Path.Combine(baseDirectory, outputDirectory);
                    break;
            }

            // IndexOfAny returns -1 when no invalid character is found; a value of 0 also passes
            // this test.
            if (!string.IsNullOrEmpty(sanitizedPath) && sanitizedPath.IndexOfAny(Path.GetInvalidPathChars()) <= 0)
            {
                // GetFullPath resolves ".." segments, so the prefix check below tests where the
                // path really ends up.
                downloadPath = Path.GetFullPath(sanitizedPath);
                // The path must be the base location's own folder or lie inside it; the trailing
                // separators keep out a sibling folder whose name starts the same.
                isValidPath = (downloadPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)
                    .StartsWith(Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }

            return isValidPath;
        }

        /// <summary>
        /// check downloaded file is exist and its code sign is valid
        /// </summary>
        /// <param name="certificateUtility">ICertificateUtility Object</param>
        /// <param name="certificateSubjectList">certificateSubjectList to Verify Code Sign</param>
        /// <param name="downloadPath">Download Path</param>
        /// <returns>True if the file exists and its certificate is valid</returns>
        public static bool ValidateDownloadedFile(ICertificateUtility certificateUtility,
                  List<string> certificateSubjectList, string downloadPath)
        {
            if (!File.Exists(downloadPath))
            {
                return false;
            }
            // A file that fails the signature check against the allowed subjects is deleted, so it
            // is never left on disk.
            if (!certificateUtility.ValidateFileCertificate(downloadPath, certificateSubjectList))
            {
                DeleteDownloadedFile(downloadPath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the file at given file path.
        /// </summary>
        /// <param name="filePath">Absolute file path</param>
        /// <param name="fileStream">FileStream</param>
        public static void DeleteDownloadedFile(string filePath,FileStream fileStream = null)
        {
            try
            {
                // The stream is closed first because an open handle on the file would make the
                // delete fail.
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    logger.Info("Deleted file: " + Path.GetFileName(filePath));
                }
            }
            catch (Exception ex)
            {
                logger.Error("Failed to delete the file " + Path.GetFileName(filePath) + " due to an error: " + ex.Message);
            }
        }

    }
}
