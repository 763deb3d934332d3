namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Holds session flags for the current user. All flags default to false until they are set.
    /// </summary>
    public class CurrentLoggedInUser
    {
        /// <summary>
        /// Property to hold whether user is verified.
        /// </summary>
        public bool IsUserVerified { get; set; }
        /// <summary>
        /// Property to hold whether user is loged in admin user.
        /// </summary>
        public bool IsAdminUser { get; set; }

        /// <summary>
        /// Property to hold whether user running application in elevated mode or non-elevated mode
        /// </summary>
        public bool IsUserRunningElevated { get; set; }
    }
}
