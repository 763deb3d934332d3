namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Kind of scan; Scan is zero and therefore the default.
    /// </summary>
    public enum EScanType
    {
        /// <summary>
        /// System scan
        /// </summary>
        Scan,

        /// <summary>
        /// Driver scan.
        /// </summary>
        Fix
    }
}
