namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Scan progress of a tile; NotStarted is zero and the default.
    /// </summary>
    public enum ETileScanStatus
    {
        /// <summary>
        /// Indicates the scan has not started.
        /// </summary>
        NotStarted,

        /// <summary>
        /// Indicates the scan is in progress.
        /// </summary>
        InProgress,

        /// <summary>
        /// Indicates the scan has completed.
        /// </summary>
        Completed
    }
}
