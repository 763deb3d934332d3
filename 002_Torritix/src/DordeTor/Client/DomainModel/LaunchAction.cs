namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// To represent the launch action of the URL
    /// </summary>
    public enum LaunchAction
    {
        /// <summary>
        /// Launches TTK component scan screen
        /// </summary>
        ttkComponentScan,

        /// <summary>
        /// Launches MIGRATION home screen
        /// </summary>
        MigrationHome,

        /// <summary>
        /// Launch Agreement screen
        /// </summary>
        AllowDataCollection
    }
}
