namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    using Torritix.Services.DordeTor.DomainModel;
    using Torritix.Services.DordeTor.DomainModel.Generated;

    /// <summary>
    /// Interface for installer package
    /// </summary>
    public interface IRenvoVexPackage
    {
        /// <summary>
        /// CreateTemporaryDownloadDirectory
        /// </summary>
        bool CreateTemporaryDownloadDirectory();

        /// <summary>
        /// Decompress the configuration files
        /// and verify the digital signature
        /// of the file.
        /// </summary>
        DordeTorAgentConfiguration DeCompressPeriodicUpdateFile();

        /// <summary>
        /// Download the latest catalog file
        /// </summary>
        bool DownloadCatalogFile();

        /// <summary>
        /// Decompress the latest catalog file
        /// </summary>
        bool DeCompressCatalogFile();

        /// <summary>
        /// Verify the signature of latest 
        /// catalog file.
        /// </summary>
        bool ValidateCatalogFileCertificate();

        /// <summary>
        /// Compare the version of installed 
        /// dordetoragent and
        /// the latest product
        /// </summary>
        /// <param name="projectType"> product type</param>
        bool CheckHigherVersionOfDordeTorAgentAvailable(string installedVersionValue, EProjectType projectType);

        /// <summary>
        /// Download the new software bundle
        /// </summary>
        bool DownloadDordeTorAgent(EProjectType projectType);

        /// <summary>
        /// Verify the signature of the new software
        /// bundle
        /// </summary>
        bool ValidateDordeTorAgentCertificate();

        /// <summary>
        /// Validate the hash of the downloaded
        /// dordetoragent
        /// </summary>
        /// <param name="projectType"> product type</param>
        bool ValidateDordeTorAgentFileHash(EProjectType projectType);


        /// <summary>
        /// Upgrade the DSAgent with the version installer.
        /// </summary>
        bool UpgradeDordeTorAgent(string version, string silentAutoUpdate, EProjectType projectType, out int installErrorCode);

        /// <summary>
        /// Delete the temporary folder
        /// </summary>
        void DeleteTemporaryDownloadFolder();

        /// <summary>
        /// Download and Install the DotNet Framework (exe)
        /// </summary>
        EErrorCode DownloadAndInstallDotNetFramework();

    }
}
