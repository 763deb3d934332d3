using System;
using System.Linq;


namespace Torritix.Services.DordeTor.RenvoVex.DownloadManager
{
    using System.Net;

    /// <summary>
    /// Interface for the class providing the download functionality
    /// </summary>
    public interface IDownloadManager
    {
        /// <summary>
        /// Download the file from the specified location
        /// </summary>
        WebExceptionStatus DownLoad(string url, string outputFile);

        /// <summary>
        /// Stop the file download
        /// </summary>
        void StopDownload();

        /// <summary>
        /// Retry for file download
        /// </summary>
        void RetryDownload();
    }

    /// <summary>
    /// Delegate to track percentage
    /// </summary>
    public delegate void Notify(int pecentage);
}
