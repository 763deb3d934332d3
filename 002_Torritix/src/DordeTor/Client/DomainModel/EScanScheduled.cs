namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Determines the type of scheduled scan
    /// </summary>
    public enum EScanScheduled
    {
        /// <summary>
        /// Specifies the scan is not scheduled.
        /// </summary>
        None,
        /// <summary>
        /// Specifies the scan is scheduled for Monthly.
        /// </summary>
        Monthly,
        /// <summary>
        /// Specifies the scan is scheduled for Weekly.
        /// </summary>
        Weekly,
        /// <summary>
        /// Specifies the scan is scheduled for 3 months
        /// </summary>
        Quarterly
    }
}
