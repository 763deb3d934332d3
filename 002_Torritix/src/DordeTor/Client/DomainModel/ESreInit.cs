namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the parameters for SREInit
    /// </summary>
    public enum ESreInit
    {
        /// <summary>
        /// Represents the SREInit's parameter "Http Proxy IP"
        /// </summary>
        ProxyIP
    }
}
