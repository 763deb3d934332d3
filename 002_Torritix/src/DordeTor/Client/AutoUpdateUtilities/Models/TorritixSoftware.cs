using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities.Models
{
    /// <summary>
    /// The document root must be named TorritixSoftware, or deserialization throws
    /// InvalidOperationException.
    /// </summary>
    [XmlRoot("TorritixSoftware")]
    public class TorritixSoftware
    {
        /// <summary>
        /// If the Bundle element is absent, this property stays null.
        /// </summary>
        [XmlElement("Bundle")]
        public TorritixSoftwareBundle Bundle { get; set; }
    }
    /// <summary>
    /// CatalogVersion is a decimal, so a non-numeric value makes the whole catalog fail to
    /// deserialize.
    /// </summary>
    public class TorritixSoftwareBundle
    {
        /// <summary>
        /// Base download url for products.
        /// </summary>
        [XmlElement("BaseLocation")]
        public string BaseLocation { get; set; }

        /// <summary>
        /// DordeTorAgentCatalog catalog version.
        /// </summary>
        [XmlElement("CatalogVersion")]
        public decimal CatalogVersion { get; set; }

        /// Software bundle products.
        [XmlArray("Products")]
        [XmlArrayItem("Product")]
        public List<SoftwareBundleProduct> Products { get; set; }
    }

    /// <summary>
    /// One catalog product. CabFiles has no XML attributes, so it maps to a CabFiles wrapper
    /// element whose items are named CabFile after the type. Renaming the property or the type
    /// changes the expected XML.
    /// </summary>
    public class SoftwareBundleProduct
    {
        /// <summary>
        /// DordeTorAgentCatalog product ID.
        /// </summary>
        [XmlElement("ID")]
        public string ID { get; set; }

        /// <summary>
        /// Display name used in UI.
        /// </summary>
        [XmlElement("DisplayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// DordeTorAgentCatalog product version.
        /// </summary>
        [XmlElement("Version")]
        public SoftwareBundleProductVersion Version { get; set; }

        /// <summary>
        /// Link to download installation package for
        /// a product.
        /// </summary>
        [XmlElement("DownloadPathURL")]
        public string DownloadPathURL { get; set; }

        /// <summary>
        /// Hash for downloaded package. Used to
        /// verify downloaded file is not tampered.
        /// </summary>
        [XmlElement("DownloadFilehash")]
        public string DownloadFilehash { get; set; }

        /// <summary>
        /// Installation parameters to use along with installation
        /// package.
        /// </summary>
        [XmlElement("InstallParams")]
        public string InstallParams { get; set; }

        /// <summary>
        /// Command to initiate product installation
        /// </summary>
        [XmlElement("Command")]
        public string Command { get; set; }


        /// <summary>
        /// Command parameters to initiate product installation
        /// </summary>
        [XmlElement("InstallParams2")]
        public string InstallParams2 { get; set; }


        /// <summary>
        /// Command parameters to initiate product installation
        /// </summary>
        [XmlElement("InstallParams3")]
        public string InstallParams3 { get; set; }

        /// <summary>
        /// Items in this list must be installed before
        /// installing current product
        /// </summary>
        [XmlArray("DependentProducts")]
        [XmlArrayItem("DependentProduct")]
        public List<DependentProduct> DependentProducts { get; set; }

        /// <summary>
        /// Cab files of the current product.
        /// </summary>
        public List<CabFile> CabFiles { get; set; }

        /// <summary>
        /// This property object specifies dependencies.
        /// </summary>
        [XmlElement("DependsOn")]
        public SoftwareBundleProductCategories DependsOn { get; set; }
    }

    /// <summary>
    /// Version here is a single string, unlike the product's structured
    /// SoftwareBundleProductVersion.
    /// </summary>
    public class DependentProduct
    {
        /// <summary>
        /// Description of the product.
        /// </summary>
        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Version of product to check and install.
        /// </summary>
        [XmlElement("Version")]
        public string Version { get; set; }

        /// <summary>
        /// Url to download package.
        /// </summary>
        [XmlElement("DownloadPathURL")]
        public string DownloadPathURL { get; set; }

        /// <summary>
        /// Arguments to use along with installation execution.
        /// </summary>
        [XmlElement("InstallArgs")]
        public string InstallArgs { get; set; }
    }

    /// <summary>
    /// Each part is kept as a string, so callers must parse it before comparing. A missing element
    /// leaves its part null.
    /// </summary>
    public class SoftwareBundleProductVersion
    {
        /// <summary>
        /// Major part of product version.
        /// </summary>
        [XmlElement("MajorVersion")]
        public string MajorVersion { get; set; }

        /// <summary>
        /// Minor part of product version.
        /// </summary>
        [XmlElement("MinorVersion")]
        public string MinorVersion { get; set; }

        /// <summary>
        /// Build number part of product version.
        /// </summary>
        [XmlElement("BuildNumber")]
        public string BuildNumber { get; set; }

        /// <summary>
        /// Revision part of product version.
        /// </summary>
        [XmlElement("Revision")]
        public string Revision { get; set; }
    }

    /// <summary>
    /// A Value of "Mandatory" means the user cannot skip the product.
    /// </summary>
    public class SoftwareBundleProductCriticality
    {
        /// <summary>
        /// Specifies how critical this product download
        /// and install is. If this is set to "Mandatory" product 
        /// cannot be skipped by user.
        /// </summary>
        [XmlElement("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Description of the criticality.
        /// </summary>
        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Value to use in UI for showing Criticality of
        /// product.
        /// </summary>
        [XmlElement("Display")]
        public string Display { get; set; }

        /// <summary>
        /// UI link to open to show any important information
        /// regarding product.
        /// </summary>
        [XmlElement("ImportantInfoURL")]
        public string ImportantInfoURL { get; set; }
    }

    /// <summary>
    /// A cabinet file belonging to a product, with its own download link and hash.
    /// </summary>
    public class CabFile
    {
        /// <summary>
        /// Cab file name.
        /// </summary>
        [XmlElement("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Its elements are named Major and Minor, not the MajorVersion and MinorVersion used for
        /// products.
        /// </summary>
        [XmlElement("Version")]
        public CabFileVersion Version { get; set; }

        /// <summary>
        /// Download Path Url for download cab file
        /// </summary>
        [XmlElement("DownloadPathURL")]
        public string DownloadPathURL { get; set; }
        /// <summary>
        /// File hash for downloaded cab file
        /// </summary>
        [XmlElement("DownloadFilehash")]
        public string DownloadFilehash { get; set; }
        /// <summary>
        /// Source of cab file.
        /// </summary>
        [XmlElement("Source")]
        public Source Source { get; set; }
    }

    /// <summary>
    /// Include and Exclude are repeated elements directly under Source, with no wrapper element.
    /// </summary>
    public class Source
    {
        /// <summary>
        /// Include values
        /// </summary>
        [XmlElement("Include")]
        public List<string> Include { get; set; }

        /// <summary>
        /// Exclude values
        /// </summary>
        [XmlElement("Exclude")]
        public List<string> Exclude { get; set; }
    }

    /// <summary>
    /// Version parts are strings and are not validated as numbers.
    /// </summary>
    public class CabFileVersion
    {
        /// <summary>
        /// Major value
        /// </summary>
        [XmlElement("Major")]
        public string Major { get; set; }

        /// <summary>
        /// Minor value
        /// </summary>
        [XmlElement("Minor")]
        public string Minor { get; set; }

        /// <summary>
        /// Build number value
        /// </summary>
        [XmlElement("BuildNumber")]
        public string BuildNumber { get; set; }

        /// <summary>
        /// Revision value
        /// </summary>
        [XmlElement("Revision")]
        public string Revision { get; set; }
    }

    /// <summary>
    /// Categories is read from a Categories wrapper holding Category elements.
    /// </summary>
    public class SoftwareBundleProductCategories
    {
        /// <summary>
        /// Dependencies
        /// </summary>
        [XmlArray("Categories")]
        [XmlArrayItem("Category")]
        public List<SoftwareBundleProductCategory> Categories { get; set; }
    }

    /// <summary>
    /// Class, Property, Where, BaseKey, SubKey and Name are XML attributes, not child elements.
    /// Include and Exclude are repeated child elements.
    /// </summary>
    public class SoftwareBundleProductCategory
    {
        /// <summary>
        /// Include list
        /// </summary>
        [XmlElement("Include")]
        public List<string> Include { get; set; }

        /// <summary>
        /// Exclude list
        /// </summary>
        [XmlElement("Exclude")]
        public List<string> Exclude { get; set; }

        /// <summary>
        /// Class value
        /// </summary>
        [XmlAttribute("Class")]
        public string Class { get; set; }

        /// <summary>
        /// Property value
        /// </summary>
        [XmlAttribute("Property")]
        public string Property { get; set; }

        /// <summary>
        /// Where value
        /// </summary>
        [XmlAttribute("Where")]
        public string Where { get; set; }

        /// <summary>
        /// BaseKey value
        /// </summary>
        [XmlAttribute("BaseKey")]
        public string BaseKey { get; set; }

        /// <summary>
        /// SubKey value
        /// </summary>
        [XmlAttribute("SubKey")]
        public string SubKey { get; set; }

        /// <summary>
        /// Name value
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }
    }
}
