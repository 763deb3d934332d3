namespace Torritix.Services.DordeTor.DomainModel.Generated
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class TorritixSoftware {
        
        private TorritixSoftwareBundle bundleField;
        
        /// <remarks/>
        public TorritixSoftwareBundle Bundle {
            get {
                return this.bundleField;
            }
            set {
                this.bundleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundle {
        
        private string baseLocationField;
        
        private decimal catalogVersionField;

        private TorritixSoftwareBundleProduct productField;

        private TorritixSoftwareBundleProduct2[] consumerProductsField;

        private TorritixSoftwareBundleProduct4[] commercialProductsField;


        /// <remarks/>
        public string BaseLocation {
            get {
                return this.baseLocationField;
            }
            set {
                this.baseLocationField = value;
            }
        }

        /// <remarks/>
        public decimal CatalogVersion {
            get {
                return this.catalogVersionField;
            }
            set {
                this.catalogVersionField = value;
            }
        }

        /// <remarks/>
        public TorritixSoftwareBundleProduct Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Product")]
        public TorritixSoftwareBundleProduct2[] ConsumerProducts {
            get {
                return this.consumerProductsField;
            }
            set {
                this.consumerProductsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Product")]
        public TorritixSoftwareBundleProduct4[] CommercialProducts {
            get {
                return this.commercialProductsField;
            }
            set {
                this.commercialProductsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProduct {
        
        private string idField;
        
        private string displayNameField;
        
        private TorritixSoftwareBundleProductVersion versionField;
        
        private TorritixSoftwareBundleProductTargetOS[] targetOSesField;
        
        /// <remarks/>
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        public TorritixSoftwareBundleProductVersion Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("TargetOS", IsNullable=false)]
        public TorritixSoftwareBundleProductTargetOS[] TargetOSes {
            get {
                return this.targetOSesField;
            }
            set {
                this.targetOSesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProductVersion {
        
        private string majorVersionField;
        
        private string minorVersionField;
        
        private string buildNumberField;
        
        private string revisionField;
        
        /// <remarks/>
        public string MajorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
            }
        }
        
        /// <remarks/>
        public string MinorVersion {
            get {
                return this.minorVersionField;
            }
            set {
                this.minorVersionField = value;
            }
        }
        
        /// <remarks/>
        public string BuildNumber {
            get {
                return this.buildNumberField;
            }
            set {
                this.buildNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Revision {
            get {
                return this.revisionField;
            }
            set {
                this.revisionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProductTargetOS {
        
        private string downloadPathURLField;
        
        private string downloadFilehashField;
        
        /// <remarks/>
        public string DownloadPathURL {
            get {
                return this.downloadPathURLField;
            }
            set {
                this.downloadPathURLField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFilehash {
            get {
                return this.downloadFilehashField;
            }
            set {
                this.downloadFilehashField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProduct2 {
        
        private TorritixSoftwareBundleProductVersion versionField;
        
        private string downloadPathURLField;
        
        private string downloadFilehashField;
        
        private string commandField;
        
        private string installParamsField;
        
        private string installParams2Field;
        
        private TorritixSoftwareBundleProductCategoryItem[][] dependsOnField;
        
        /// <remarks/>
        public TorritixSoftwareBundleProductVersion Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadPathURL {
            get {
                return this.downloadPathURLField;
            }
            set {
                this.downloadPathURLField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFilehash {
            get {
                return this.downloadFilehashField;
            }
            set {
                this.downloadFilehashField = value;
            }
        }
        
        /// <remarks/>
        public string Command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        /// <remarks/>
        public string InstallParams {
            get {
                return this.installParamsField;
            }
            set {
                this.installParamsField = value;
            }
        }
        
        /// <remarks/>
        public string InstallParams2 {
            get {
                return this.installParams2Field;
            }
            set {
                this.installParams2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Category", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, NestingLevel=1)]
        public TorritixSoftwareBundleProductCategoryItem[][] DependsOn {
            get {
                return this.dependsOnField;
            }
            set {
                this.dependsOnField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProduct4 {
        
        private TorritixSoftwareBundleProductVersion versionField;
        
        private string downloadPathURLField;
        
        private string downloadFilehashField;
        
        private string commandField;
        
        private string installParamsField;
        
        private string installParams2Field;
        
        private TorritixSoftwareBundleProductCategoryItem[][] dependsOnField;
        
        /// <remarks/>
        public TorritixSoftwareBundleProductVersion Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadPathURL {
            get {
                return this.downloadPathURLField;
            }
            set {
                this.downloadPathURLField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFilehash {
            get {
                return this.downloadFilehashField;
            }
            set {
                this.downloadFilehashField = value;
            }
        }
        
        /// <remarks/>
        public string Command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        /// <remarks/>
        public string InstallParams {
            get {
                return this.installParamsField;
            }
            set {
                this.installParamsField = value;
            }
        }
        
        /// <remarks/>
        public string InstallParams2 {
            get {
                return this.installParams2Field;
            }
            set {
                this.installParams2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Category", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, NestingLevel=1)]
        public TorritixSoftwareBundleProductCategoryItem[][] DependsOn {
            get {
                return this.dependsOnField;
            }
            set {
                this.dependsOnField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TorritixSoftwareBundleProductCategoryItem {
        
        private string[] includeField;
        
        private string[] excludeField;
        
        private string classField;
        
        private string propertyField;
        
        private string whereField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Include")]
        public string[] Include {
            get {
                return this.includeField;
            }
            set {
                this.includeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Exclude")]
        public string[] Exclude {
            get {
                return this.excludeField;
            }
            set {
                this.excludeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Where {
            get {
                return this.whereField;
            }
            set {
                this.whereField = value;
            }
        }
    }
}
