namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Details kept for an add-on info upload
    /// </summary>
    public enum UploadAddOnInfoDetails
    {
        /// <summary>
        /// Number of retry
        /// </summary>
        NumberOfRetry,
        /// <summary>
        /// Last method executed
        /// </summary>
        LastMethodExecuted,
        /// <summary>
        /// Message
        /// </summary>
        Message
    }
}
