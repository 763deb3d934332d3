namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Update event types for spUpdateEvents.
    /// </summary>
    /// <remarks>
    /// These values are defined in the spUpdateEvents stored procedures.
    /// Do not change the value assigned to any of the enumeration as this will affect the logic in the SQL procedures.
    /// </remarks>
    public enum EUpdateEventType
    {
        /// <summary>
        /// Gets the value representing the delete operation of the event.
        /// </summary>
        Delete = 9,

        /// <summary>
        /// Gets the value representing the insert operation of the event.
        /// </summary>
        Insert = 18,

        /// <summary>
        /// Gets the value representing the update operation of the event.
        /// </summary>
        Update = 23
    }
}
