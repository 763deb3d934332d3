namespace Torritix.Services.DordeTor.RenvoVex.ApplicationSettings
{
    using Torritix.Services.DordeTor.RenvoVex.Catalog;

    /// <summary>
    /// Provides application and product version details
    /// </summary>
    public class AppSettings : IAppSettings
    {
        /// <summary>
        /// Gets or sets the AutoUpdate URL.
        /// </summary>
        /// <value>
        /// The AutoUpdate URL.
        /// </value>
        public IAutoUpdateSettings AutoUpdateSettings { get; set; }
    }
}
