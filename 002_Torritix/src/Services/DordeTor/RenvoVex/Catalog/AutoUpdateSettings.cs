/*
 * Supplies the fixed names of the files the update downloads and unpacks, and the folder they go
 * into, plus a serializable language and culture pair used by ApplicationConstant's lookup table.
 */
using System;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using System.IO;


namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    public class AutoUpdateSettings : IAutoUpdateSettings
    {
        public string FtpServerUrl { get; set; }
        public string TemporaryDownloadPath
        {
            // Built fresh on every read from the system temp folder, so it follows that folder if
            // it changes.
            get { return Path.Combine(DirectoryUtility.GetSystemTempFolderPath(), @"DordeTorAgent\LauncherAutoUpdate"); }
        }
        public string CatalogFileName
        {
            get { return "DordeTorAgentCatalog.xml"; }
        }
        public string HashDbCatalogFileName
        {
            get { return "DordeTorAgentHashDbCatalog.xml"; }
        }
        public string CompressedCatalogFileName
        {
            get { return "DordeTorAgentCatalog.cab"; }
        }
        public string DordeTorAgentExeFileName
        {
            get { return "DordeTor.msi"; }
        }
    }

    [Serializable]
    public class LanguageDetails
    {
        public string Language { get; set; }
        public string Culture { get; set; }
    }
}
