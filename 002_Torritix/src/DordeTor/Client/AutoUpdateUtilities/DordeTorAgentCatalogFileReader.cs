using Torritix.DordeTor.Client.AutoUpdateUtilities.Models;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Loads the downloaded catalog XML into the product bundle model.
    /// </summary>
    public class DordeTorAgentCatalogFileReader : IDordeTorAgentCatalogFileReader
    {
        /// <summary>
        /// Deserialize DordeTorAgentCatalog.xml file and returns
        /// TorritixSoftwareBundle object.
        /// </summary>
        /// <param name="fileName">
        /// File path or file name of file to deserialize.
        /// </param>
        /// <returns>
        /// Returns TorritixSoftwareBundle object of DordeTorAgentCatalog.
        /// </returns>
        public TorritixSoftwareBundle ReadDordeTorAgentSoftwareBundle(string fileName)
        {
            // An empty name also throws ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File not found: " + Path.GetFileName(fileName));

            TorritixSoftware softwareCatalog;
            var deserializer = new XmlSerializer(typeof(TorritixSoftware));

            // The whole file is read into memory first, so the file is closed before parsing
            // starts.
            using (var reader = new StringReader(File.ReadAllText(fileName)))
            {
                softwareCatalog = (TorritixSoftware)deserializer.Deserialize(reader);
            }

            // This is null when the root element has no Bundle child.
            return softwareCatalog.Bundle;
        }
    }
}
