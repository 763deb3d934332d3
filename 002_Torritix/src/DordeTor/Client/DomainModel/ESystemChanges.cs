namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Change categories and detail kinds share one list; Added is zero, the default.
    /// </summary>
    public enum ESystemChanges
    {
        /// <summary>
        /// Added programs/ services like removable media profiles, software, hot fixes , OS update
        /// </summary>
        Added,

        /// <summary>
        /// Removed programs/ services like removable media profile, hardware, software, hot fixes, OS update.
        /// </summary>
        Removed,

        /// <summary>
        /// Changed services/programs like removable OS version, software, hot fixes.
        /// </summary>
        Changed,
        
        /// <summary>
        /// Program details
        /// </summary>
        Program,

        /// <summary>
        /// Service details
        /// </summary>
        Service
    }
}
