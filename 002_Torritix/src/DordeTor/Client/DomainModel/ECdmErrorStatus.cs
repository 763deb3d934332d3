namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary> CDM status to be shared with UI. </summary>
    public enum ECdmErrorStatus
    {
        /// <summary> Success. </summary>
        Success,

        /// <summary> Failure. </summary>
        Failure,

        /// <summary> Applications retry. </summary>
        ApplicationsRetry,

        /// <summary> Close applications. </summary>
        CloseApplications,

        /// <summary>
        /// Sits beside ApplicationsRetry and CloseApplications as a distinct value.
        /// </summary>
        CloseApplicationsRetry,

        ApplicationsList,
    }
}
