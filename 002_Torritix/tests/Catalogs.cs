/*
 * Builds catalog XML strings for the installer tests by plain concatenation with no escaping, so
 * every argument must already be valid XML text. Catalog wraps a fixed agent product, which has an
 * x86 and an x64 target package, around the consumer and commercial product fragments it is given.
 * Product builds those fragments and adds Command, InstallParams2 and a DependsOn rule only when
 * the matching argument is non-null.
 */
namespace Torritix.Tests
{
    /// <summary>
    /// Catalog files of the tests, in the layout the installer reads.
    /// </summary>
    public static class Catalogs
    {
        private static string Version(string version)
        {
            var parts = version.Split('.');
            return "<Version><MajorVersion>" + parts[0] + "</MajorVersion><MinorVersion>" + parts[1] + "</MinorVersion><BuildNumber>"
                + parts[2] + "</BuildNumber><Revision>" + parts[3] + "</Revision></Version>";
        }

        /// <summary>
        /// A product whose DependsOn has one category with one item: the installed agent's
        /// registry version must match include and not match exclude.
        /// </summary>
        public static string Product(string version, string url, string hash, string include, string exclude = null, string command = null, string installParams2 = null)
        {
            // A null include leaves out DependsOn entirely, so exclude is ignored in that case.
            // The single Item tests the Version property of the Win32_Product named DordeTorAgent
            // against the include and exclude patterns.
            var dependsOn = include == null ? "" :
                "<DependsOn><Category><Item Class=\"Win32_Product\" Property=\"Version\" Where=\"Name='DordeTorAgent'\"><Include>" + include + "</Include>"
                + (exclude == null ? "" : "<Exclude>" + exclude + "</Exclude>") + "</Item></Category></DependsOn>";
            return "<Product>" + Version(version) + "<DownloadPathURL>" + url + "</DownloadPathURL><DownloadFilehash>" + hash + "</DownloadFilehash>"
                + (command == null ? "" : "<Command>" + command + "</Command>")
                + (installParams2 == null ? "" : "<InstallParams2>" + installParams2 + "</InstallParams2>") + dependsOn + "</Product>";
        }

        /// <summary>
        /// The fixed agent product is version 3.2.0.10. With the default commercialProducts, the
        /// CommercialProducts element is empty.
        /// </summary>
        public static string Catalog(string baseLocation, string catalogVersion, string consumerProducts, string commercialProducts = "")
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><TorritixSoftware><Bundle><BaseLocation>" + baseLocation + "</BaseLocation>"
                + "<CatalogVersion>" + catalogVersion + "</CatalogVersion>"
                + "<Product><ID>DordeTorAgent</ID><DisplayName>DordeTor</DisplayName>" + Version("3.2.0.10")
                + "<TargetOSes><TargetOS><DownloadPathURL>x86/DordeTor.msi</DownloadPathURL><DownloadFilehash>HASH32</DownloadFilehash></TargetOS>"
                + "<TargetOS><DownloadPathURL>x64/DordeTor.msi</DownloadPathURL><DownloadFilehash>HASH64</DownloadFilehash></TargetOS></TargetOSes></Product>"
                + "<ConsumerProducts>" + consumerProducts + "</ConsumerProducts><CommercialProducts>" + commercialProducts + "</CommercialProducts>"
                + "</Bundle></TorritixSoftware>";
        }
    }
}
