namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Specifies UserActivity Status received from the caller
    /// </summary>
    public enum UserActivityStatus
    {
        /// <summary>
        /// Unknown is the first member, so an unset status defaults to it.
        /// </summary>
        Unknown,
        Started,
        Ended
    }
}
