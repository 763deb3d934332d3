using System;
using System.IO;
using System.Xml.Serialization;
using Torritix.Services.DordeTor.DomainModel.Generated;
using Torritix.Services.DordeTor.RenvoVex.Utility;

using ILogger = Torritix.Services.DordeTor.Logger.ILogger;
using LogManager = Torritix.Services.DordeTor.Logger.LogManager;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    /// <summary>
    /// Every public method reads and deserializes the whole file again, so the results always match
    /// the file as it is on disk. Exceptions are logged and thrown again.
    /// </summary>
    public class DordeTorAgentCatalogFileReader : IDordeTorAgentCatalogFileReader
    {
        #region Private members
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DordeTorAgentCatalogFileReader), "");

        /// <summary>
        /// Holds the most recently read bundle, but every method reads the file again rather than
        /// using this field.
        /// </summary>
        private TorritixSoftwareBundle _torritixSoftwareBundle;
        #endregion

        /// <summary>
        /// Gets the version of the file, which is catalog version available in the catalog file.
        /// </summary>
        /// <returns>Returns the Catalog version</returns>
        public TorritixSoftwareBundleProductVersion GetVersionOfLatestDordeTorAgent(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);

                return softwareBundle != null && softwareBundle.Product != null && softwareBundle.Product.Version != null
                           ? softwareBundle.Product.Version
                           : null;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetVersionOfLatestDordeTorAgent", exp);
                throw;
            }
        }

        /// <summary>
        /// Method to get the download location of the lastesy DordeTor Agent Installation file from the supplied catalog file
        /// </summary>
        /// <param name="fileName">The name of the catalog file</param>
        /// <returns>Return the download location</returns>        
        public string GetLatestDordeTorAgentDownloadLocation(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);

                string downloadPath = null;

                // Index 0 is the 32-bit target and index 1 the 64-bit one. A one-entry array
                // serves both, so a 64-bit system then uses index 0.
                if (softwareBundle.Product != null && softwareBundle.Product.TargetOSes != null && softwareBundle.Product.TargetOSes.Length > 0)
                {
                    if (SystemUtility.Is64Bit && softwareBundle.Product.TargetOSes.Length > 1)
                    {
                        downloadPath = softwareBundle.Product.TargetOSes[1] != null
                                            ? softwareBundle.Product.TargetOSes[1].DownloadPathURL
                                            : null;
                    }
                    else
                    {
                        downloadPath = softwareBundle.Product.TargetOSes[0] != null
                                            ? softwareBundle.Product.TargetOSes[0].DownloadPathURL
                                            : null;
                    }

                    if (!string.IsNullOrEmpty(downloadPath))
                    {
                        string baseLocation = softwareBundle.BaseLocation;

                        if (!string.IsNullOrEmpty(baseLocation))
                        {
                            // Build the absolute url from base url and downloadpath url from software bundle
                            return new Uri(new Uri(baseLocation), downloadPath).AbsoluteUri;
                        }
                    }
                }
                // With no base location, the relative path is returned unchanged.
                return downloadPath;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetLatestDordeTorAgentDownloadLocation", exp);
                throw;
            }
        }

        public string GetDordeTorAgentExeHashFromCatalogFile(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);
                string hash = null;
                // The targets are picked by index just as in the download location method, so both
                // methods stay on the same entry.
                if (softwareBundle.Product != null && softwareBundle.Product.TargetOSes != null && softwareBundle.Product.TargetOSes.Length > 0)
                {
                    if (SystemUtility.Is64Bit && softwareBundle.Product.TargetOSes.Length > 1)
                    {
                        hash = softwareBundle.Product.TargetOSes[1] != null
                                    ? softwareBundle.Product.TargetOSes[1].DownloadFilehash
                                    : null;
                    }
                    else
                    {
                        hash = softwareBundle.Product.TargetOSes[0] != null
                                    ? softwareBundle.Product.TargetOSes[0].DownloadFilehash
                                    : null;
                    }
                }
                return hash;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetDordeTorAgentExeHashFromCatalogFile", exp);
                throw;
            }
        }

        /// <summary>
        /// This method reads and deserializes the catalog file in order to get the software bundle
        /// </summary>
        /// <param name="fileName">The name of the catalog file</param>
        /// <returns>Software bundle containing product version, description and download url</returns>        
        private TorritixSoftwareBundle ReadDordeTorAgentSoftwareBundle(string fileName)
        {
            try
            {
                // Closing the reader also closes the file stream that File.OpenRead opened.
                using (var streamReader = new StreamReader(File.OpenRead(fileName)))
                {
                    var deserializer = new XmlSerializer(typeof(TorritixSoftware));

                    var software = (TorritixSoftware)deserializer.Deserialize(streamReader);

                    // The XML root is TorritixSoftware; only its Bundle is kept. A missing Bundle
                    // gives null, and the callers other than the version method will then throw
                    // when they use it.
                    _torritixSoftwareBundle = software.Bundle;

                    return _torritixSoftwareBundle;
                }
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing ReadDordeTorAgentSoftwareBundle", exp);
                throw;
            }
        }

        /// <summary>
        /// Fetch the consumer Products Details from Catalog File.
        /// </summary>
        public TorritixSoftwareBundleProduct2[] GetConsumerProductsDetailFromCatalogFile(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);
                return softwareBundle.ConsumerProducts;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetConsumerProductsDetailFromCatalogFile", exp);
                throw;
            }
        }

        /// <summary>
        /// Fetch the CommercialProduct Details from Catalog File.
        /// </summary>
        public TorritixSoftwareBundleProduct4[] GetCommercialProductsDetailFromCatalogFile(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);
                return softwareBundle.CommercialProducts;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetCommercialProductsDetailFromCatalogFile", exp);
                throw;
            }
        }

        /// <summary>
        /// Method to get the catalog version from the supplied catalog file
        /// </summary>
        /// <param name="fileName">The name of the catalog file</param>
        /// <returns>Return the catalog version</returns>
        public string GetCatalogVersionFromCatalogFile(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);
                // Convert.ToString gives an empty string when CatalogVersion is null.
                return Convert.ToString(softwareBundle.CatalogVersion);
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetCatalogVersionFromCatalogFile", exp);
                throw;
            }
        }

        public string GetBaseURLFromCatalogFile(string fileName)
        {
            try
            {
                var softwareBundle = this.ReadDordeTorAgentSoftwareBundle(fileName);
                return softwareBundle.BaseLocation;
            }
            catch (Exception exp)
            {
                Logger.Error("Some error occured while processing GetBaseURLFromCatalogFile", exp);
                throw;
            }
        }
    }
}
