namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Determines the source of the Interaction Center Request
    /// </summary>
    public enum ICSource
    {
        /// <summary>
        /// Specifies the source is BDB
        /// </summary>
        BDB,

        /// <summary>
        /// Specifies the source is BDB-DCRM
        /// </summary>
        BDBDCRM
    }
}
