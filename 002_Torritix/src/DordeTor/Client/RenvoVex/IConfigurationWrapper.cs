namespace Torritix.DordeTor.Client.RenvoVex
{
    /// <summary>
    /// Interface for ConfigurationWrapper class that wraps app.config setting to enable easy mocking in unit tests
    /// </summary>
    public interface IConfigurationWrapper
    {
        /// <summary>
        /// Gets the application configuration value for the specified key
        /// </summary>
        /// <param name="key">Application configuration key</param>
        /// <returns>Application configuration value</returns>
        string GetValue(string key);

        /// <summary>
        /// Lets a caller tell a missing key apart from a stored value before it reads through
        /// GetValue.
        /// </summary>
        bool HasKey(string key);
    }
}
