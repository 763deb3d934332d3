namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Keys for the detail sections exchanged during a migration; insert nowhere but the end.
    /// </summary>
    public enum ECdmMigrationDetails
    {
        /// <summary>User accounts</summary>
        UserAccounts,

        /// <summary>User settings</summary>
        UserSettings,

        /// <summary>Size on drives</summary>
        DriveSpaceInfo,

        /// <summary>Common folder</summary>
        CdmMigrationCommonFolder,

        /// <summary>Drive mapping</summary>
        DriveMapping,

        /// <summary> Selected Common Files </summary>
        SelectedCommonFiles,

        /// <summary> Deselected Common Files </summary>
        DeselectedCommonFiles,

        /// <summary> Retry </summary>
        Retry,

        /// <summary> Folder data </summary>
        ReportFolderTreeDetails,

        /// <summary> Re-scan drives </summary>
        ReScanDrives,
    }

}
