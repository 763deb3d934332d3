namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Kind of service request; Case is zero and therefore the default when unset.
    /// </summary>
    public enum EServiceRequestType
    {
        /// <summary>
        /// The type of the service request is case.
        /// </summary>
        Case,

        /// <summary>
        /// The type of the service request is dispatch
        /// </summary>
        Dispatch
    }
}
