namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Class for holding zip package json object details.
    /// </summary>
    public class PackageResponse
    {
        /// <summary>
        /// default  constructor 
        /// </summary>
        public PackageResponse()
        {
        }

        /// <summary>
        /// constructor to set values for properties 
        /// </summary>
        public PackageResponse(string batchId, string zipFile, bool isTelemetryCollectionFailed = false)
        {
            // Values are stored as given; null or empty batch or path is not rejected here.
            BatchId = batchId;
            ZipFile = zipFile;
            // Defaults to false, so callers passing only batch and zip report collection as
            // succeeded.
            IsTelemetryCollectionFailed = isTelemetryCollectionFailed;
        }

        /// <summary>
        /// BatchId property of type String
        /// </summary>
        public string BatchId
        {
            // No serializer attributes here, so System.Text.Json uses the property names as
            // written, including the lowercase e in IseSupportDebugUpload.
            get;
            set;
        }
        /// <summary>
        /// ZipFile property of type String
        /// </summary>
        public string ZipFile
        {
            get;
            set;
        }

        /// <summary>
        /// Property to hold eSupportLite debug preference value.
        /// </summary>
        public bool IseSupportDebugUpload
        {
            // No constructor sets this, so it stays false unless assigned after construction.
            get;
            set;
        }

        /// <summary>
        /// Property to hold telemetry collection failed value.
        /// </summary>
        public bool IsTelemetryCollectionFailed
        {
            get;
            set;
        }
    }
}
