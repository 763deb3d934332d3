using System;
using Microsoft.Deployment.Compression.Cab;
using Torritix.Services.DordeTor.Logger;

namespace Torritix.Services.DordeTor.CommonUtilities
{
    /// <summary>
    /// Unpacks a cabinet file (Windows cabinet.dll through DTF).
    /// </summary>
    public static class CabUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CabUtility), string.Empty);

        /// <summary>
        /// Extracts every file of the cabinet into the folder; false when it cannot.
        /// </summary>
        public static bool Decompress(string cabFile, string destinationFolder)
        {
            try
            {
                new CabInfo(cabFile).Unpack(destinationFolder);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Decompressing " + cabFile + " failed", ex);
                return false;
            }
        }
    }
}
