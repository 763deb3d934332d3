namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Outcome of a recommendation; None is zero, the default when no status exists. Member names
    /// are short codes kept as they stand.
    /// </summary>
    public enum ERecommendationStatus
    {
        /// <summary>
        /// Value doesnot exist
        /// </summary>
        None,

        /// <summary>
        /// No further action
        /// </summary>
        NO,

        /// <summary>
        /// Demote Completion
        /// </summary>
        DP,

        /// <summary>
        /// Complete by Automatic actions
        /// </summary>
        CA
    }
}
