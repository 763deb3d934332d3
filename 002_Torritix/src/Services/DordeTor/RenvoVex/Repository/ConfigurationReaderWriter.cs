using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Torritix.Services.DordeTor.DomainModel.Generated;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.Utility;

namespace Torritix.Services.DordeTor.RenvoVex.Repository
{
    /// <summary>
    /// Read /Writes the configuration file for DordeTor container
    /// </summary>
    public class ConfigurationReaderWriter : IConfigurationReaderWriter
    {
        /// <summary>
        /// Interface for managing logging
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ConfigurationReaderWriter), string.Empty);

        private string _configurationFilePath;
        private const int MutexWaitTimeSpan = 3;
        private const string Lock = "Torritix_DordeTorAgent_ConfigurationLock";

        /// <summary>
        /// Read the DordeTor configuration from the file system.
        /// </summary>
        /// <param name="configFilePath">Full path where the configuration file saved.</param>
        /// <returns>DordeTor Container configuration instance</returns>
        public DordeTorAgentConfiguration Read(string configFilePath)
        {
            try
            {

                // The argument is used as a directory; the file name is appended to it below.
                var configDirectory = configFilePath;
                // A null or empty path returns default settings without touching the disk.
                if (string.IsNullOrEmpty(configFilePath))
                {
                    return new DordeTorAgentConfiguration();
                }

                DirectoryUtility.CreateDirectory(configDirectory);

                // The path is cached on the first call, so later Read calls ignore their argument.
                // Write replaces the cached path.
                if (string.IsNullOrEmpty(_configurationFilePath))
                {
                    _configurationFilePath = Path.Combine(configDirectory, ApplicationConstant.ConfigurationFileName);
                }

                // A missing file returns defaults without taking the lock.
                if (!File.Exists(_configurationFilePath))
                {
                    return new DordeTorAgentConfiguration();
                }
                // A named mutex is shared by every process that opens this name, so readers and
                // writers in other processes are serialized through it.
                using (Mutex mutex = new Mutex(false, Lock))
                {
                    bool isMutexAcquired = false;
                    try
                    {
                        // Try to get the mutex at most three times to let the other process do some work.
                        for (var count = 0; count < MutexWaitTimeSpan; count++)
                        {
                            // There are three tries of 3 seconds each, so this waits about 9
                            // seconds at most before falling back to defaults.
                            isMutexAcquired = WaitForLock(mutex);
                            if (isMutexAcquired)
                            {
                                // Returning inside the using block still runs the finally below,
                                // which releases the mutex.
                                using (var reader = new StreamReader(File.OpenRead(_configurationFilePath)))
                                {
                                    var deserializer = new XmlSerializer(typeof(DordeTorAgentConfiguration));
                                    return (DordeTorAgentConfiguration)deserializer.Deserialize(reader);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // ReleaseMutex throws if this thread does not hold the mutex, so it is
                        // only called after a successful wait.
                        if (isMutexAcquired)
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including malformed XML, is logged and swallowed, and the caller
                // receives default settings.
                Logger.Error("Exception occurred in while processing reading request", ex);
            }

            // This is also reached when all three waits time out.
            return new DordeTorAgentConfiguration();
        }

        /// <summary>
        /// Waits up to 3 seconds for the lock. A lock abandoned by an ended holder is acquired all
        /// the same, so the read or write goes on and releases it.
        /// </summary>
        private static bool WaitForLock(Mutex mutex)
        {
            try
            {
                return mutex.WaitOne(TimeSpan.FromSeconds(MutexWaitTimeSpan));
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }

        /// <summary>
        /// Write the DordeTor Agent configuration to the file system.
        /// </summary>
        /// <param name="configuration">DordeTor Agent configuration that need to write to the file system.</param>
        /// <param name="directoryPath">Directory path where configuration file needs to save.</param>
        public void Write(DordeTorAgentConfiguration configuration, string directoryPath)
        {
            try
            {
                DirectoryUtility.CreateDirectory(directoryPath);
                // This sets the cached path, so later Read calls use this directory.
                _configurationFilePath = Path.Combine(directoryPath,
                    ApplicationConstant.ConfigurationFileName);

                using (Mutex mutex = new Mutex(false, Lock))
                {
                    bool isMutexAcquired = false;
                    try
                    {
                        // Try to get the mutex at most three times to let the other process do some work.
                        for (var count = 0; count < MutexWaitTimeSpan; count++)
                        {
                            isMutexAcquired = WaitForLock(mutex);
                            if (isMutexAcquired)
                            {
                                var serializer = new XmlSerializer(typeof(DordeTorAgentConfiguration));
                                // StreamWriter overwrites any existing file, so a failure during
                                // serialization can leave the file partly written.
                                using (TextWriter writer = new StreamWriter(_configurationFilePath))
                                {
                                    serializer.Serialize(writer, configuration);
                                    return;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (isMutexAcquired)
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the caller is not told the write did not happen.
                Logger.Error("Exception occurred in while processing writing request", ex);
            }
        }
    }
}
