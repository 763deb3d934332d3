namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the pc type
    /// </summary>
    public enum MigrationPcType
    {
        /// <summary>
        /// No migration information exists for this pc
        /// </summary>
        None,

        /// <summary>
        /// Migration target
        /// </summary>
        NewPC,

        /// <summary>
        /// Migration source
        /// </summary>
        OldPC
    }
}
