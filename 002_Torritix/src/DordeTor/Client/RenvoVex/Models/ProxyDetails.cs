namespace Torritix.DordeTor.Client.RenvoVex.Models
{
    /// <summary>
    /// Represents the values used in the operation of ProxyConfiguration setup
    /// </summary>
    internal class ProxyDetails
    {

    }
}
