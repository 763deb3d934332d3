/*
 * Produces an install id by passing a string to EncryptionDecryption.GenerateGuid. When the
 * IsEulaAccepted registry value reads "true", that string is the machine's service tag; otherwise
 * it is a fresh random GUID. Any exception is logged, and whatever service tag was read so far is
 * returned instead of a hash.
 */
using System;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;

namespace Torritix.DordeTor.Client.DownloadManager
{
    public class SaProjectTypeHelper : IProjectTypeHelper
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(SaProjectTypeHelper));

        /// <summary>
        /// This method will provide the install id, a hash of the service tag or of a random guid.
        /// </summary>
        /// <returns>The install id</returns>
        public string GetInstallId()
        {
            string strServiceTag = string.Empty;
            try
            {
                RegistryUtility registryUtility = new RegistryUtility();
                EncryptionDecryption encryptionDecryption = new EncryptionDecryption();
                // The comparison ignores case, so "True" or "TRUE" also select the service tag. A
                // missing or empty value falls through to the random branch.
                string regPrivacyValue = registryUtility.GetPropertyValue(ERegistryKey.IsEulaAccepted.ToString(), null);
                if (!string.IsNullOrEmpty(regPrivacyValue) && regPrivacyValue.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                {

                    logger.Debug("Getting ServiceTag HashValue");
                    strServiceTag = ExtensionUtility.GetServiceTag();
                    if (string.IsNullOrEmpty(strServiceTag))
                    {
                        logger.Error("Service tag is null returning from here");
                        // An empty service tag gives an empty install id here; the random GUID
                        // fallback below is not used.
                        return string.Empty;
                    }
                    return encryptionDecryption.GenerateGuid(strServiceTag);
                }

                // Privacy setting is not accepted, so hash a random guid instead of the service tag
                logger.Debug("Getting random HashValue as privacy is not set");
                return encryptionDecryption.GenerateGuid(Guid.NewGuid().ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error("Exception occurred while generating hash tag for ServiceTag " + ex.Message);
                // If the failure came after the tag was read, the raw unhashed tag is returned; if
                // it came before, the result is empty.
                return strServiceTag;

            }

        }
    }
}
