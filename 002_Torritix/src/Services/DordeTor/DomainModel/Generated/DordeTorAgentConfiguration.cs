namespace Torritix.Services.DordeTor.DomainModel.Generated
{
    using System.Xml.Serialization;


    /// <summary>
    /// The agent configuration file, DordeTorAgentConfiguration.xml. The installer reads and
    /// writes it whole and reads none of its members.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class DordeTorAgentConfiguration {
    }
}
