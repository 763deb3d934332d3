namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Groups of DordeTor settings. Values are implicit, so appending keeps existing numbers
    /// stable while inserting or reordering shifts them.
    /// </summary>
    public enum EDordeTorSettings
    {
        /// <summary>
        /// Indicates the notification settings of DordeTor
        /// </summary>
        NotificationSettings,
        /// <summary>
        /// Indicates the proxy settings of DordeTor
        /// </summary>
        ProxyConnectionSettings,
        /// <summary>
        /// Indicates the scan scheduler settings of DordeTor
        /// </summary>
        ScheduledScanSettings,   
        /// <summary>
        /// Indicates the privacy settings of DordeTor
        /// </summary>
        PrivacySettings,             
        /// <summary>
        /// Indicates the OS recovery settings of DordeTor
        /// </summary>
        OsRecoverySettings,
        /// <summary>
        /// Indicates the availability of user consent in SA
        /// </summary>
        UserConsentAvailability
    }
}
