/*
 * Carries one download progress update to event handlers: percentage, received and total bytes, a
 * text message, download status and HTTP status code.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;
using System.Net;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public sealed class ProgressEventArgs : EventArgs
    {
        public int ProgressPercentage { get; set; }
        public double BytesReceived { get; set; }
        public double TotalBytes { get; set; }
        public string Message { get; set; }
        public EDownloadStatus Status { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
    }
}
