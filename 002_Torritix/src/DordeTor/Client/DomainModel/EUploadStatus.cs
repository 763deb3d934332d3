namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// To represent the status of upload    
    /// </summary>
    public enum EUploadStatus
    {
        /// <summary>
        /// undefined status
        /// </summary>
        None,
        /// <summary>
        /// upload timed-out
        /// </summary>
        Expired,
        /// <summary>
        /// data uploaded successfully
        /// </summary>
        Completed,
        /// <summary>
        /// upload failed
        /// </summary>
        RetryRequired
    }
}
