namespace Torritix.DordeTor.Client.Utilities
{
    using System.Runtime.Serialization;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Class to hold file upload api response.
    /// </summary>
    [DataContract]
    public class FileUploadResponse
    {
        /// <summary>
        /// Gets or sets code.
        /// </summary>
        [DataMember(Name = "Code")]
        [JsonPropertyName("Code")]
        public string Code
        {
            // Key is matched case-sensitively as Code by both serializers; a missing key leaves
            // this null.
            get;
            set;
        }
           
        /// <summary>
        /// Gets or sets message.
        /// </summary>
        [DataMember(Name = "Message")]
        [JsonPropertyName("Message")]
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets identifier.
        /// </summary>
        [DataMember(Name = "FileToken")]
        [JsonPropertyName("FileToken")]
        public string Id
        {
            // The wire name is FileToken while the property is Id, so renaming the property is
            // safe but changing the attribute names breaks both DataContract and System.Text.Json
            // mapping.
            get;
            set;
        }
    }
}
