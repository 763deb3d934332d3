namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the window launch mode of DordeTor
    /// </summary>
    public enum LaunchMode
    {
        /// <summary>
        /// Indicates that the DordeTor window will be maximized when launched.
        /// </summary>
        Maximized,

        /// <summary>
        /// Indicates that the DordeTor window will show in the restored state.
        /// </summary>
        Normal,

        /// <summary>
        /// Indicates that the DordeTor window will be minimized when launched.
        /// </summary>
        Minimized
    }
}
