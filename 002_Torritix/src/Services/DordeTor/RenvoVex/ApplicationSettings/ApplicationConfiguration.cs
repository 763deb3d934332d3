namespace Torritix.Services.DordeTor.RenvoVex.ApplicationSettings
{
    using System.Configuration;

    using Torritix.Services.DordeTor.RenvoVex.Catalog;

    /// <summary>
    /// Provides configuration details for SC application.
    /// </summary>
    public sealed class ApplicationConfiguration
    {
        /// <summary>
        /// Guards the one-time build of the settings so that concurrent first reads of AppSettings
        /// create a single instance.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// Represents if App Configuration is Loaded
        /// </summary>
        private static bool _isInitialized = false;

        /// <summary>
        /// Represents App Settings Values.
        /// </summary>
        private static IAppSettings _appSettings;

        /// <summary>
        /// Method is used to load Data from AppSettings.
        /// </summary>
        private static void AppSettingsInitialization()
        {
            lock (Lock)
            {
                // Checked again under the lock because another thread may have finished
                // initialization while this one waited.
                if (!_isInitialized)
                {
                    // Read once per process; later edits to the config file are not seen. A
                    // missing key leaves the URL null rather than throwing.
                    string baseFTPURL = ConfigurationManager.AppSettings["FTPServer"];
                    AutoUpdateSettings s = new AutoUpdateSettings() { FtpServerUrl = baseFTPURL };
                    _appSettings = new AppSettings() { AutoUpdateSettings = s };
                    _isInitialized = true;
                }
            }
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        /// <value>
        /// The application settings.
        /// </value>
        public static IAppSettings AppSettings
        {
            get
            {
                // Unlocked fast path; once the flag is set the lock is skipped.
                if (!_isInitialized)
                {
                    AppSettingsInitialization();
                }

                return _appSettings;
            }
        }
    }
}
