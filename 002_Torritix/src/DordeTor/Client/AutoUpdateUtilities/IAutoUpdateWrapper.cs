using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.SecurityHelper;
using System.Net;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    // This interface defines how to download and extract the new Dordetor update.
    public interface IAutoUpdateWrapper
    {
        /// <summary>
        /// Returns a bool rather than throwing, so callers must check the result before using
        /// outputFile.
        /// </summary>
        bool DownLoad(string url, EBaseLocation baseLocation, string outputFile, WebProxy proxy, ICertificateUtility certificateUtility);

        /// <summary>
        /// Reports success as a bool; the extracted files go under decompressFilePath.
        /// </summary>
        bool Decompress(string filePath, string decompressFilePath);

        /// <summary>
        /// deleteFiles defaults to true, so callers that omit it get the folder emptied.
        /// </summary>
        bool CheckandCreateDirectory(string dirPath, bool deleteFiles = true);
    }
}
