using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Proxy settings shared by the client; the secret code lives only in ProxyDto.
    /// </summary>
    public class ProxyBase
    {
        public string ProxyAddress { get; set; }

        public string ProxyDomain { get; set; }

        public string ProxyUserName { get; set; }

        public int ProxyPort { get; set; }

        public EProxyOption ProxyOption { get; set; }

        public string ConnectionType { get; set; }

        public bool IsAuthenticationRequired { get; set; }

        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// The property is used to specify the type of proxy server used in proxy settings. Eg:None , Http
        /// </summary>
        public string ProxyType { get; set; }

        /// <summary>
        /// Joins address, domain, user name, port and option with hyphens, e.g.
        /// "host-dom-user-8080-" plus the option name. Type, connection type, authentication flag
        /// and modified time are left out.
        /// </summary>
        public override string ToString()
        {
            return $"{ProxyAddress}-{ProxyDomain}-{ProxyUserName}-{ProxyPort}-{ProxyOption}";
        }
    }
}
