namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the time duration for a Toast to be visible on UI
    /// </summary>
    public enum ToastDuration
    {
        /// <summary>
        /// The toast duration is assumed to be shorter than what DordeTor considers as long.
        /// </summary>
        Short,

        /// <summary>
        /// The toast duration is assumed to be longer than what DordeTor considers as short.
        /// </summary>
        Long,

        /// <summary>
        /// The toast duration is of reminder type.
        /// </summary>
        Reminder
    }
}
