namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Kind of system scan; SystemScans is zero and the default.
    /// </summary>
    public enum ESystemScan
    {
        /// <summary>
        /// 	The type of the scan is system scan
        /// </summary>
        SystemScans,

        /// <summary>
        /// 	The type of the scan is system event.
        /// </summary>
        SystemEvents,

        /// <summary>
        /// 	The type of the scan is system changes.
        /// </summary>
        SystemChanges
    }
}
