namespace Torritix.Services.DordeTor.RenvoVex.Repository
{
    using Torritix.Services.DordeTor.DomainModel;
    using Torritix.Services.DordeTor.DomainModel.Generated;

    /// <summary>
    /// Interface for reading and writing the dordetoragent.exe 
    /// configuration file
    /// </summary>
    public interface IConfigurationReaderWriter
    {
        /// <summary>
        /// Read the dordetoragent.exe config file
        /// and return the instance of the class created
        /// </summary>
        DordeTorAgentConfiguration Read(string configFilePath);

        /// <summary>
        /// Write the configuration of dordetoragent.exe
        /// </summary>
        void Write(DordeTorAgentConfiguration configuration, string directoryPath);
    }
}
