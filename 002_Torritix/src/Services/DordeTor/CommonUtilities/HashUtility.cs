using System;
using System.IO;
using System.Security.Cryptography;

namespace Torritix.Services.DordeTor.CommonUtilities
{
    /// <summary>
    /// Digest of a downloaded file, to compare with the catalog's DownloadFilehash.
    /// </summary>
    public static class HashUtility
    {
        /// <summary>
        /// Returns the SHA-256 digest of the file as upper-case hex.
        /// </summary>
        public static string GetHashFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
