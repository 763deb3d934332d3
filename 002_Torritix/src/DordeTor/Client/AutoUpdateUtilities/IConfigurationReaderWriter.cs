namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    // This interface defines how to read the dordetor configuration values.
    public interface IConfigurationReaderWriter
    {
        /// <summary>
        /// Builds the agent settings from the file at the given path.
        /// </summary>
        DordeTorAgentConfiguration Read(string configFilePath);
    }
}
