using System;
using Torritix.Services.DordeTor.DomainModel;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// Proxy settings as they are exchanged with the agent in JSON.
    /// </summary>
    public class Proxy
    {
        public EProxyOption ProxyOption { get; set; }
        public string ProxyType { get; set; }
        public string ProxyAddress { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyDomain { get; set; }
        public string ProxyUserName { get; set; }
        public string ProxySecretCode { get; set; }
        public bool IsAuthenticationRequired { get; set; }
        public DateTime ModifiedTime { get; set; }
    }
}
