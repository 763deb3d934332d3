/*
 * Downloads one URL into one output file, one byte range at a time. The constructor sends an
 * initial request whose response gives ContentLength and whether the server offers byte ranges,
 * then creates the output file. DownloadStream sends a separate ranged request for each Segment
 * and writes its body at the file's current position, so callers must pass segments in file order.
 * Another thread can set Stop to cut a transfer short between buffer writes. Dispose closes the
 * initial response and the file.
 */
using Torritix.Services.DordeTor.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex.DownloadManager
{
    /// <summary>
    /// downloads respective chunk of file
    /// </summary>
    internal class DownLoader : IDisposable
    {
        /// <summary>
        /// FileMode.Create truncates an existing file, and its position moves forward with each
        /// write, which is how consecutive segments land one after another.
        /// </summary>
        private readonly FileStream _fileStream;
        private readonly static ILogger Logger = LogManager.GetLogger(typeof(DownLoader));
        private readonly string _url;

        private readonly HttpWebRequest _req;
        private readonly HttpWebResponse _res;
        /// <summary>
        /// This lock is static, so every instance shares it, but it guards only reads and writes of
        /// the instance's own flag.
        /// </summary>
        private static readonly object StopLock = new object();

        private bool _stop;
        internal bool Stop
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
        internal bool IsChunkDownloadSupported
        {
            // checks whether chunk downloading is supported for given file or not
            get
            {
                // Only the exact value "bytes" counts, so a missing header or any other value
                // means ranges are not offered.
                if (Convert.ToString(_res.Headers["Accept-Ranges"]) != "bytes") { return false; }

                return true;
            }
        }
        internal int ContentLength
        {
            get
            {
                // HttpWebResponse reports -1 when the length is unknown, and Convert.ToInt32
                // throws OverflowException for bodies larger than int.MaxValue bytes.
                return Convert.ToInt32(_res.ContentLength);
            }
        }
        internal DownLoader(string url, string outputFile)
        {
            _url = url;
            _req = (HttpWebRequest)WebRequest.Create(url);
            // The 300000 ms (five minute) timeout applies to this initial request only, and the
            // ranged requests keep the default timeout.
            _req.Timeout = 300000;
            if (ApplicationInfo.ProxyType != EProxyType.none)
            {
                ApplicationInfo.IsNoNetworkAvailable = false;
                _req.Proxy = ApplicationInfo.Proxy;
            }

            // GetResponse sends the request at once, so a WebException reaches the caller before
            // the output file exists.
            _res = (HttpWebResponse)_req.GetResponse();
            try
            {
                _fileStream = new FileStream(outputFile, FileMode.Create);
            }
            catch
            {
                // The response is closed here because a throwing constructor leaves no object for
                // the caller to Dispose.
                _res.Close();
                throw;
            }
        }

        internal void DownloadStream(Segment segment)
        {
            try
            {
                // Retry counts failed attempts. A segment gets three attempts (Retry 0, 1, 2), and
                // the fourth call returns at once, leaving State as the last failure status.
                if (segment.Retry > 2) return;

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_url);
                req.ServicePoint.ConnectionLimit = 5;
                // AddRange sends an HTTP Range header whose ends are inclusive, so StartPosition 0
                // and EndPosition 3145728 ask for 3145729 bytes.
                req.AddRange(segment.StartPosition, segment.EndPosition);

                if (ApplicationInfo.ProxyType != EProxyType.none)
                {
                    ApplicationInfo.IsNoNetworkAvailable = false;
                    req.Proxy = ApplicationInfo.Proxy;
                }

                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                {
                    segment.SegmentStream = res.GetResponseStream();
                    // The whole body is read inside the using block, and State becomes Success
                    // only after WriteToFile returns normally.
                    WriteToFile(segment);
                    segment.State = WebExceptionStatus.Success;
                }
                ApplicationInfo.IsNoNetworkAvailable = false;
            }
            catch (WebException ex)
            {
                segment.State = ex.Status;
                // Only connection failures and timeouts are retried, while any other WebException
                // status just stays in segment.State for the caller.
                if (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.Timeout)
                {
                    Logger.Error("Web Exception occurred while downloading stream with WebExceptionStatus as: "+System.Net.WebExceptionStatus.ConnectFailure+"or "+System.Net.WebExceptionStatus.Timeout);
                    ApplicationInfo.IsNoNetworkAvailable = true;
                    // A user proxy is dropped after a network failure, so the retry and later
                    // requests go without it.
                    if (ApplicationInfo.ProxyType == EProxyType.userproxy)
                    {
                        ApplicationInfo.ProxyType = EProxyType.none;
                        ApplicationInfo.Proxy = null;
                    }
                    segment.Retry++;
                    // Segments are written in order, so this segment starts at its StartPosition;
                    // the retry overwrites what a broken read had already written.
                    _fileStream.Position = segment.StartPosition;
                    DownloadStream(segment);
                }
            }
            catch (Exception ex)
            {
                // Non-web exceptions are logged and not retried.
                segment.State = WebExceptionStatus.UnknownError;
                Logger.Error("Exception occurred in while processing DownloadStream request", ex);
            }
        }
        private void WriteToFile(Segment segment)
        {
            //Buffer size is in bytes => 100 KB
            byte[] Buffer = new byte[1024 * 100];
            int size = 0;
            // Stream.Read returns the number of bytes remaining if they are less than the buffer size. We keep reading from file till EOF
            while ((size = segment.SegmentStream.Read(Buffer, 0, Buffer.Length)) > 0)
            {
                // Stop is checked after a read, so the bytes just read are not written, and the
                // method still returns normally.
                if (Stop)
                {
                    break;
                }
                _fileStream.Write(Buffer, 0, size);
            }
        }
        public void Dispose()
        {
            // Only the initial response and the file are closed here, because each ranged response
            // is closed by its own using block.
            _res.Close();
            _fileStream.Close();
        }
    }
}
