namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Determines the type of scheduled scan
    /// </summary>
    public enum EScheduleScanName
    {
        /// <summary>
        /// Runs driver scan
        /// </summary>
        DriversDownloads,

        /// <summary>
        /// Runs system optimization scan
        /// </summary>
        SystemOptimization,

        /// <summary>
        /// Runs hardware scan
        /// </summary>
        HardwareScan
    }
}
