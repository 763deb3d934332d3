/*
 * Decides whether the machine is one of the vendor's own devices by reading the
 * Win32_ComputerSystem WMI class. GetSystemComponents returns the requested properties in a
 * dictionary, and CheckProductPlatform tests the Manufacturer and OEMStringArray values for either
 * brand name without regard to case. Any failure, including WMI errors, yields false.
 */
using Torritix.Services.DordeTor.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public static class CheckPlatformUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CheckPlatformUtility));

        /// <summary>
        /// Checks the product platform.
        /// </summary>
        public static bool CheckProductPlatform()
        {
            string Manufacturer = "Torritix Inc.";
            bool isTorritixDevice = false;
            try
            {
                Dictionary<string, Object> names = GetSystemComponents(new List<string>() { "OEMStringArray", "Manufacturer" });

                // GetSystemComponents returns an empty dictionary rather than null when the query
                // fails or finds nothing, so this early return covers those cases.
                if (names?.Count < 1)
                {
                    return isTorritixDevice;
                }


                // A missing key, or a null Manufacturer value at ToString, throws here, and the
                // catch below turns that into false.
                string[] OEMStringArray = (string[])(names?["OEMStringArray"]);
                Manufacturer = names?["Manufacturer"].ToString();

                if (!(string.IsNullOrEmpty(Manufacturer)))
                {
                    // Manufacturer is checked first and returns at once on a match; e.g.
                    // "Alienware Corp" lowers to "alienware corp", matches, and the OEM strings
                    // are never consulted.
                    if (Manufacturer.ToLowerInvariant().Contains("alienware")
                    || Manufacturer.ToLowerInvariant().Contains("torritix"))
                    {
                        isTorritixDevice = true;
                        Logger.Info("Manufacturer Value : " + Manufacturer);
                        return isTorritixDevice;
                    }
                }
                // Reached only when Manufacturer did not match; one OEM string containing either
                // name is enough, though only the first entry is logged.
                if (OEMStringArray != null && (OEMStringArray.Any(x => x.ToLowerInvariant().Contains("torritix")) || OEMStringArray.Any(x => x.ToLowerInvariant().Contains("alienware"))))
                {
                    isTorritixDevice = true;
                    Logger.Info("OEMStringArray Value : " + OEMStringArray[0]);
                }

            }
            catch (Exception ex)
            {
                Logger.Error("Exception Occured while checking product platform : " + ex.Message);
            }
            return isTorritixDevice;

        }

        /// <summary>
        /// Gets the system components.
        /// </summary>
        /// <param name="keys">The keys.</param>
        public static Dictionary<string, Object> GetSystemComponents(IEnumerable<string> keys)
        {
            Dictionary<string, Object> components = new Dictionary<string, object>();
            try
            {
                ObjectQuery objectQuery = new ObjectQuery("SELECT * FROM Win32_ComputerSystem");
                using (ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(objectQuery))
                using (ManagementObjectCollection collection = objectSearcher.Get())
                if (collection != null && collection.Count > 0)
                {
                    // Each object adds one entry per key, so a second object or a repeated key
                    // makes Add throw on the duplicate; the catch logs it, and the entries added
                    // before the throw are still returned.
                    foreach (ManagementObject obj in collection)
                    {
                        foreach (string key in keys)
                        {
                            components.Add(key, obj[key]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while fetching SystemComponents: " + ex.Message);
            }
            return components;
        }
    }
}
