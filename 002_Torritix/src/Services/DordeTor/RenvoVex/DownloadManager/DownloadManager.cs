/*
 * Downloads a file by splitting it into byte-range segments and fetching them one after another
 * through a DownLoader, then returns a WebExceptionStatus for the whole transfer. DownLoad creates
 * the DownLoader and plans segments from its ContentLength and range support. It then walks the
 * segments in order, raising the static OnProgress event after each one, and stops at the first
 * failed segment or when StopDownload has set the stop flag. Connection failures and timeouts mark
 * ApplicationInfo as having no network and drop a user proxy. Failures are logged and returned as
 * a status rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Unity;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.ApplicationSettings;

namespace Torritix.Services.DordeTor.RenvoVex.DownloadManager
{
    public class DownloadManager : IDownloadManager
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DownloadManager));

        /// <summary>
        /// This list is rebuilt by each DetermineSegment call.
        /// </summary>
        private List<Segment> _segments;

        /// <summary>
        /// Kept in a field so that StopDownload, called from another thread, can reach the transfer
        /// that is running. It is disposed after each DownLoad but not cleared.
        /// </summary>
        private DownLoader _downLoader;

        private int _startPosition;

        private int _endPosition;

        private bool _stop;
        private static readonly object StopLock = new object();
        public delegate void Notify(int percentage, int ContentLength, string extensionDownloaded);
        /// <summary>
        /// The event is static, so every DownloadManager instance raises it to the same
        /// subscribers. It passes the percentage, the total content length and the output file
        /// path.
        /// </summary>
        public static event Notify OnProgress;

        /// <summary>
        /// Unity sets this property when the manager is built through the container.
        /// </summary>
        [Dependency]
        public IAppSettings AppSettings { get; set; }

        private bool stopDownload
        {
            get
            {
                lock (StopLock)
                {
                    return _stop;
                }
            }
            set
            {
                lock (StopLock)
                {
                    _stop = value;
                }
            }
        }
        public WebExceptionStatus DownLoad(string url, string outputFile)
        {
            //Default is success
            WebExceptionStatus state = WebExceptionStatus.Success;
            try
            {
                try
                {
                    // The constructor sends the first request, so connection errors surface here.
                    _downLoader = new DownLoader(url, outputFile);
                }
                catch (WebException exp)
                {
                    if (exp.Status == WebExceptionStatus.ConnectFailure || exp.Status==WebExceptionStatus.Timeout)
                    {
                        Logger.Error("Network Failure Status in DownLoader method :" + exp.Status);
                        ApplicationInfo.IsNoNetworkAvailable = true;  
                        // With a user proxy, the proxy is cleared and creation is tried once more
                        // without it. Without one, the exception goes to the outer catch.
                        if (ApplicationInfo.ProxyType == EProxyType.userproxy)
                        {
                            ApplicationInfo.ProxyType = EProxyType.none;
                            ApplicationInfo.Proxy = null;
                            _downLoader = null;
                            // If this second attempt throws, the outer catch handles it.
                            _downLoader = new DownLoader(url, outputFile);//here will be another exception
                        }
                        else {
                            throw ;
                        }                     
                    }
                    else
                        throw ;
                }
                if (_downLoader != null)
                {
                    DetermineSegment();
                    int i = 1;
                    // Each finished segment adds an equal share of 100. Four segments report 25,
                    // 50, 75 and 100, and three segments give about 33.33 each, so Math.Ceiling
                    // reports 34 after the first and 67 after the second.
                    double fraction = 100.00 / _segments.Count;
                    foreach (Segment segment in _segments)
                    {
                        // Checked before each segment. Breaking here leaves state unchanged, so a
                        // stopped download returns Success unless a segment had already failed.
                        if (stopDownload)
                            break;

                        _downLoader.DownloadStream(segment);

                        // The first failed segment ends the loop and its status is returned, so
                        // later segments are not fetched.
                        if (segment.State != WebExceptionStatus.Success)
                        {
                            state = segment.State;
                            break;
                        }

                        if (OnProgress != null)
                            OnProgress((int)Math.Ceiling(i*fraction), _downLoader.ContentLength,outputFile);

                        ++i;
                    }                  
                }
            }
            catch (WebException webException)
            {
                // Response is null for connection failures and timeouts, so only failures that got
                // an HTTP reply are logged by status code here.
                HttpWebResponse webResponse = (HttpWebResponse)webException.Response;

                if (webResponse != null)
                {
                    if (webResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        Logger.Info("Download failed as file not found");
                    }
                    else
                    {
                        Logger.Info("some Error occurred while downloading :" + webException.Message);
                    }
                }
                if (webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.Timeout)
                {
                    Logger.Info("Network Failure Status :" + webException.Status);
                    ApplicationInfo.IsNoNetworkAvailable = true;
                    if (ApplicationInfo.ProxyType == EProxyType.userproxy)
                    {
                        ApplicationInfo.ProxyType = EProxyType.none;
                        ApplicationInfo.Proxy = null;                    
                    }
                }
                // Every WebException that reaches this point returns UnknownError, not its
                // specific status.
                state = WebExceptionStatus.UnknownError;
            }
            catch (Exception e)
            {
                state = WebExceptionStatus.UnknownError;
                Logger.Error("Exception occurred in while downloading", e);
            }
            finally
            {
                // Runs on every path, so the file and the initial response are closed whether the
                // download succeeded, failed or stopped.
                if (_downLoader != null)
                    _downLoader.Dispose();
            }
            return state;
        }
        /// <summary>
        /// Sets two flags: the manager's flag, checked between segments, and the DownLoader's flag,
        /// checked between buffer writes.
        /// </summary>
        public void StopDownload()
        {
            stopDownload = true;
            if (_downLoader != null)
                _downLoader.Stop = true;
        }
        /// <summary>
        /// This only clears the flags and starts nothing. DownLoad never clears stopDownload
        /// itself, so after a stop this must be called before a new DownLoad can fetch anything.
        /// </summary>
        public void RetryDownload()
        {
            stopDownload = false;
            if (_downLoader != null)
                _downLoader.Stop = false;
        }
        /// <summary>
        /// For 7340032 bytes with range support, the segment size is 3145728, giving 2 whole
        /// segments and 1048576 left over. The segments are [0, 3145728] and [3145729, 6291456],
        /// then a last one of [6291457, 7340033].
        /// </summary>
        private void DetermineSegment()
        {
            int segmentSize = DetermineSegmentDefaultSize(_downLoader.ContentLength);

            //Number of segments
            int totalSegment = _downLoader.ContentLength / segmentSize;

            //Left over
            int remaining = _downLoader.ContentLength % segmentSize;

            _startPosition = 0;
            _endPosition = segmentSize;

            _segments = new List<Segment>();

            // Without range support, the file comes as one segment spanning 0 to ContentLength.
            if (!_downLoader.IsChunkDownloadSupported)
            {
                totalSegment = 1;
                remaining = 0;
                _endPosition = _downLoader.ContentLength;
            }

            for (long i = 0; i < totalSegment; i++)
            {
                Segment segment = new Segment()
                {
                    StartPosition = _startPosition,
                    EndPosition = _endPosition
                };

                _segments.Add(segment);

                // The next start is one past the previous inclusive end, and the end moves forward
                // by the segment size.
                _startPosition = _endPosition + 1;
                _endPosition += segmentSize;
            }

            // Bytes left after the whole segments become one shorter final segment.
            if (remaining > 0)
            {
                Segment segment = new Segment()
                {
                    StartPosition = _startPosition,
                    EndPosition = _startPosition + remaining
                };
                _segments.Add(segment);
            }
        }

        /// <summary>
        /// Larger files get larger segments: 50 MB and up use 10 MB, 15 MB and up use 5 MB, and
        /// anything smaller uses 3 MB. For example, a 20 MB file gets 5 MB segments.
        /// </summary>
        private int DetermineSegmentDefaultSize(int contentLength)
        {
            int segmentDefaultSize = 3 * 1024 * 1024;//3MB
            
            if (contentLength >= 50 * 1024 * 1024)//50MB
            {
                segmentDefaultSize = 10 * 1024 * 1024; //10MB
            }
            else if (contentLength >= 15 * 1024 * 1024)//15MB
            {
                segmentDefaultSize = 5 * 1024 * 1024;//5MB
            }
            else
            {
                segmentDefaultSize = 3 * 1024 * 1024;//3MB
            }
            Logger.Debug("Segment Default Size -- Per Chunk Size " + segmentDefaultSize + " bytes...");
            return segmentDefaultSize;
        }
    }

    /// <summary>
    /// Holds an inclusive byte range and the outcome of fetching it. DownLoader fills
    /// SegmentStream, State and Retry while downloading it.
    /// </summary>
    public class Segment
    {
        public int StartPosition { get; set; }
        public int EndPosition { get; set; }

        public System.IO.Stream SegmentStream { get; set; }

        public WebExceptionStatus State { get; set; }

        public int Retry { get; set; }

        public string Message { get; set; }
    }
}
