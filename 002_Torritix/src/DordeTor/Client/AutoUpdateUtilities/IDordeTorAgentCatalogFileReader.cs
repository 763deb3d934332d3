using Torritix.DordeTor.Client.AutoUpdateUtilities.Models;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Reads the product bundle of a downloaded catalog file.
    /// </summary>
    public interface IDordeTorAgentCatalogFileReader
    {
        TorritixSoftwareBundle ReadDordeTorAgentSoftwareBundle(string fileName);
    }
}
