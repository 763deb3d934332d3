namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Server termination progress across sessions; None is zero, the default before any
    /// termination starts.
    /// </summary>
    public enum ETerminationState
    {
        /// <summary>
        /// None of the sessions have initiated server termination yet.
        /// </summary>
        None,
        /// <summary>
        /// Server is terminating the sessions.
        /// </summary>
        Initiated,
        /// <summary>
        /// Server has terminated all the sessions.
        /// </summary>
        Completed
    }
}
