using System.Configuration;
using System.Linq;

namespace Torritix.DordeTor.Client.RenvoVex
{
    //gets the values from App.Config file
    public class AppConfigWrapper: IConfigurationWrapper
    {
        /// <summary>
        /// It retrives the values from App.Config File for respective keys
        /// </summary>
        /// <param name="key">Key to fetch required value</param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            // Returns null when no setting has this key.
            return ConfigurationManager.AppSettings[key];
        }

       

        /// <summary>
        /// It checks it the key is present in App.Config file 
        /// </summary>
        /// <param name="key"> Key to fetch if available in App.Config File</param>
        /// <returns> True  - If the key is available
        ///     False - If the key is not available</returns>
        public bool HasKey(string key)
        {                    
            // Both sides are upper-cased invariantly, so "timeout" matches a key written as
            // "Timeout". A null key throws here.
            return ConfigurationManager.AppSettings.AllKeys.Select(x => x.ToUpperInvariant()).Contains(key.ToUpperInvariant());
        }


    }
}
