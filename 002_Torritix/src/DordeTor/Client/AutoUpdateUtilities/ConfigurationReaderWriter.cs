using Torritix.DordeTor.Client.Utilities;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Reads the agent configuration file while holding a named mutex, so that processes sharing
    /// the lock name do not read it at the same time.
    /// </summary>
    public class ConfigurationReaderWriter : IConfigurationReaderWriter
    {
        #region Constants

        /// <summary>
        /// Mutex wait time span in seconds.
        /// </summary>
        private const int MutexWaitTimeSpan = 3;

        /// <summary>
        /// Lock name.
        /// </summary>
        private const string Lock = "Torritix_DordeTorAgent_ConfigurationLock";

        #endregion Constants

        #region Public Methods

        /// <summary>
        /// Reads deserialized value from configuration file
        /// </summary>
        /// <param name="configFilePath">A path of file to read, path cannot be empty</param>
        /// <returns>Configuration model</returns>
        public DordeTorAgentConfiguration Read(string configFilePath)
        {
            // A null or empty path returns null instead of throwing.
            if (string.IsNullOrEmpty(configFilePath))
            {
                return null;
            }

            // configFilePath is treated as a directory: it is created if needed, and the
            // configuration file name is appended below.
            DirectoryUtility.CreateDirectory(configFilePath);
            string configurationFilePath = Path.Combine(configFilePath, AutoUpdateConstants.ConfigurationFileName);
            // A missing or invalid file returns null, which differs from the empty configuration
            // returned when the lock is never acquired.
            if (!File.Exists(configurationFilePath) || !configurationFilePath.IsValidFilePath())
            {
                return null;
            }

            //https://msdn.microsoft.com/en-us/library/ms173178(v=vs.90).aspx
            using (var lockMutex = new System.Threading.Mutex(false, Lock))
            {
                // At most three waits of three seconds each, so about nine seconds in all.
                for (int attempt = 0; attempt < MutexWaitTimeSpan; attempt++)
                {
                    // A lock abandoned by an ended holder is acquired all the same.
                    bool isMutexAcquired;
                    try
                    {
                        isMutexAcquired = lockMutex.WaitOne(TimeSpan.FromSeconds(MutexWaitTimeSpan));
                    }
                    catch (System.Threading.AbandonedMutexException)
                    {
                        isMutexAcquired = true;
                    }
                    if (isMutexAcquired)
                    {
                        // The lock is released even when the file does not deserialize.
                        try
                        {
                            using (StreamReader reader = new StreamReader(File.OpenRead(configurationFilePath)))
                            {
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DordeTorAgentConfiguration));
                                DordeTorAgentConfiguration configuration = (DordeTorAgentConfiguration)xmlSerializer.Deserialize(reader);
                                return configuration;
                            }
                        }
                        finally
                        {
                            lockMutex.ReleaseMutex();
                        }
                    }
                }
                // The lock was never acquired, so callers get an empty configuration rather than
                // null.
                return new DordeTorAgentConfiguration();
            }
        }
        #endregion Public Methods
    }
}
