/*
 * Gives the WebExceptionStatus meaning success, for comparing with a download's returned status.
 */
using System.Net;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// Results of IDownloadManager.DownLoad.
    /// </summary>
    public static class DownloadStatus
    {
        public const WebExceptionStatus Success = WebExceptionStatus.Success;
    }
}
