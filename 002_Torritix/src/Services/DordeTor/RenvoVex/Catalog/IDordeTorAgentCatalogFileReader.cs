using System.Linq;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    using Torritix.Services.DordeTor.DomainModel;
    using Torritix.Services.DordeTor.DomainModel.Generated;

    /// <summary>
    /// Interface for reading the dordetoragent
    /// catalog file
    /// </summary>
    public interface IDordeTorAgentCatalogFileReader
    {
        /// <summary>
        /// Get the version value of the
        /// lastest dordetoragent
        /// </summary>
        TorritixSoftwareBundleProductVersion GetVersionOfLatestDordeTorAgent(string fileName);

        /// <summary>
        /// Get the location value where latest
        /// dordetoragent is available for
        /// downloading
        /// </summary>
        string GetLatestDordeTorAgentDownloadLocation(string fileName);

        /// <summary>
        /// Get the hash of the dordetoragent.exe 
        /// from the catalog file.
        /// </summary>
        string GetDordeTorAgentExeHashFromCatalogFile(string fileName);

        /// <summary>
        /// Get the catalog version of the latest catalog file
        /// </summary>
        string GetCatalogVersionFromCatalogFile(string fileName);

        /// <summary>
        /// Get the product details of the consumer product
        /// present in the catalog file
        /// </summary>
        TorritixSoftwareBundleProduct2[] GetConsumerProductsDetailFromCatalogFile(string fileName);

        /// <summary>
        /// Get the product details of the commercial product
        /// present in the catalog file
        /// </summary>
        TorritixSoftwareBundleProduct4[] GetCommercialProductsDetailFromCatalogFile(string fileName);

        /// <summary>
        /// Gets the base url from the catalog file.
        /// </summary>
        string GetBaseURLFromCatalogFile(string fileName);
    }
}
