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
}
