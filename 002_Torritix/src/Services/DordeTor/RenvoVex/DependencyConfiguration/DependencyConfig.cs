/*
 * Builds one process-wide Unity container and exposes it through the static UnityContainer
 * property. The container holds the given settings, their AutoUpdateSettings, and the download,
 * catalog, package, update, view-model, installation and configuration services. Configure must
 * run before UnityContainer is read, because the property is null until then and again after
 * UnConfigure. Double-checked locking on one static lock object lets concurrent callers create
 * only one container. Later Configure calls are ignored, even with other settings, until
 * UnConfigure clears the container.
 */
using Torritix.Services.DordeTor.RenvoVex.ApplicationSettings;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.DownloadManager;
using Torritix.Services.DordeTor.RenvoVex.Repository;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Torritix.Services.DordeTor.RenvoVex.ViewModel;
using Unity;
using Unity.Lifetime;
using System;

namespace Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration
{
    /// <summary>
    /// Configuration of dependency
    /// </summary>
    public sealed class DependencyConfig
    {
        #region Private Members
        /// <summary>
        /// To make the config thread safe
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// Flag to indicate the settings are initialized or not
        /// </summary>
        private static bool _isInitialized;
        #endregion

        #region Public Methods
        /// <summary>
        /// To configure the app dependency at one place
        /// </summary>
        public static void Configure(IAppSettings appSettings)
        {
            // The null check runs before the initialized check, so a null argument throws even
            // when a container already exists.
            if (appSettings == null)
                throw new ArgumentNullException("appSettings");
            if (!_isInitialized)
            {
                lock (Lock)
                {
                    // Checked again inside the lock because a thread that waited here may find
                    // another thread has already built the container.
                    if (!_isInitialized)
                    {
                        UnityContainer container = new UnityContainer();
                        //registering appsettings object
                        container.RegisterInstance(appSettings, new ContainerControlledLifetimeManager());
                        // Registered by the declared type of the AutoUpdateSettings property, so
                        // it can be resolved on its own, apart from the whole settings object.
                        container.RegisterInstance(appSettings.AutoUpdateSettings, new ContainerControlledLifetimeManager());
                        // ContainerControlledLifetimeManager makes the container hand out one
                        // shared instance of the type for as long as the container lives.
                        container.RegisterType<IDownloadManager, DownloadManager.DownloadManager>(new ContainerControlledLifetimeManager());
                        container.RegisterType<IDordeTorAgentCatalogFileReader, DordeTorAgentCatalogFileReader>(new ContainerControlledLifetimeManager());
                        container.RegisterType<IRenvoVexPackage, RenvoVexPackage>(new ContainerControlledLifetimeManager());                       
                        // These three have no lifetime manager, so each resolve builds a new
                        // instance.
                        container.RegisterType<IAutoUpdate, AutoUpdate>();
                        container.RegisterType<IAppViewModel, AppViewModel>();
                        container.RegisterType<IInstallationWrapper,InstallationWrapper>();
                        container.RegisterType<IConfigurationReaderWriter, ConfigurationReaderWriter>(new ContainerControlledLifetimeManager());
                        UnityContainer = container;
                        // The flag is set only after every registration has finished and the
                        // property is assigned.
                        _isInitialized = true;
                    }

                }
            }

        }
        /// <summary>
        /// Un Configure the dependency
        /// </summary>
        public static void UnConfigure()
        {
            if (_isInitialized)
            {
                lock (Lock)
                {
                    if (_isInitialized)
                    {
                        // The container is only released, not disposed, so shared instances it
                        // created stay alive for as long as other code holds them.
                        UnityContainer = null;
                        _isInitialized = false;
                    }
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Only Configure and UnConfigure can change this, because the setter is private.
        /// </summary>
        public static IUnityContainer UnityContainer { get; private set; }
        #endregion 
    }
}
