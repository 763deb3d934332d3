/*
 * Loads a per-language JSON resource file from the Resource folder under the application base
 * directory and wraps it in a JsonResourceManager. The last language, filename and parsed data
 * stay in static fields, so a repeated request skips the disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class JsonResourseManagerHelper
    {
        /// <summary>
        /// Holds the language actually loaded, which after a fallback is the default, so repeated
        /// requests for a missing language never match the cache and reread the file.
        /// </summary>
        private static string currentSALanguage = "";
        private static string currentFileName = "";
        private static string defaultSALanguage = "en-US";
        private static IDictionary<string, object> currentSALanguageData = new Dictionary<string, object>();
        public static IJsonResourceManager GetJsonResourseManager(string saLanguage, string filename)
        {
            // The cache is keyed on the language, case-insensitively, and the filename; another
            // file for the same language is loaded. An empty or null language always reloads.
            if (!string.IsNullOrEmpty(saLanguage)
                && currentSALanguage.ToLowerInvariant() == saLanguage.ToLowerInvariant()
                && currentFileName == filename
                && currentSALanguageData != null
                && currentSALanguageData.Count > 0)
            {
                return new JsonResourceManager(currentSALanguageData);
            }

            currentSALanguage = string.IsNullOrEmpty(saLanguage) ? defaultSALanguage : saLanguage;
            currentFileName = filename;
            // For example, requesting fr-FR with no Resource/fr-FR file switches to en-US; if that
            // file is also absent, File.OpenRead below throws FileNotFoundException.
            if (!File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename)))
            {
                currentSALanguage = defaultSALanguage;
            }
            using (StreamReader r = new StreamReader(File.OpenRead(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename))))
            {
                // The file must hold a single JSON object; each value arrives as a JsonElement
                // typed as object.
                currentSALanguageData = JsonSerializer.Deserialize<IDictionary<string, object>>(r.ReadToEnd());
            }
            return new JsonResourceManager(currentSALanguageData);
        }
    }
}
