using System;
using System.Runtime.InteropServices;
using System.Security;
using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
using Torritix.Services.DordeTor.RenvoVex.DownloadManager;
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// Downloads through the container's download manager, and string helpers for the proxy form.
    /// </summary>
    public static class ExtensionUtility
    {
        public delegate void OnDownloadProgress(string percentage);

        /// <summary>
        /// Raised with the percentage done while InvokeDownload runs.
        /// </summary>
        public static event OnDownloadProgress OnProgress;

        /// <summary>
        /// Downloads url to outputFile and returns "&lt;WebExceptionStatus&gt;,&lt;no network&gt;",
        /// for example "Success,False". The manager is the container's single instance, so a
        /// StopDownload from the window stops this download. The proxy details are those already in
        /// ApplicationInfo, which the download manager uses.
        /// </summary>
        public static string InvokeDownload(string url, string outputFile, string manualProxyDetails)
        {
            DownloadManager.DownloadManager.Notify progress = (percentage, contentLength, file) => OnProgress?.Invoke(percentage.ToString());
            DownloadManager.DownloadManager.OnProgress += progress;
            try
            {
                var status = DependencyConfig.UnityContainer.Resolve<IDownloadManager>().DownLoad(url, outputFile);
                return status + "," + ApplicationInfo.IsNoNetworkAvailable;
            }
            finally
            {
                DownloadManager.DownloadManager.OnProgress -= progress;
            }
        }

        /// <summary>
        /// The domain of a "DOMAIN\user" name, or empty when there is none.
        /// </summary>
        public static string GetProxyDomain(string userName)
        {
            var index = userName.IndexOf('\\');
            return index < 0 ? string.Empty : userName.Substring(0, index);
        }

        /// <summary>
        /// The user of a "DOMAIN\user" name, or the whole name when there is no domain.
        /// </summary>
        public static string GetProxyUserName(string userName)
        {
            return userName.Substring(userName.IndexOf('\\') + 1);
        }

        public static SecureString ToSecureString(this string value)
        {
            var secure = new SecureString();
            foreach (var character in value)
            {
                secure.AppendChar(character);
            }
            secure.MakeReadOnly();
            return secure;
        }

        public static string SecureStrToString(this SecureString value)
        {
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Undoes percent-encoding, for example "proxy%2Elocal" gives "proxy.local".
        /// </summary>
        public static string ToDecodedString(this string value)
        {
            return Uri.UnescapeDataString(value);
        }
    }
}
