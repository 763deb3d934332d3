/*
 * Names 76 message fields numbered 0 to 75 in declared order, NewPC first and Reason last; each
 * member's value is its position, so reordering changes the values.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmRequestMessage
    {
        NewPC,
        VerificationCode,
        VerificationCodeLength,
        ValidationRegEx,
        /// <summary>
        /// Applications is 4 here but 5 in ECdmReqMsg, so members shared by the two enums match by
        /// name only, not by number.
        /// </summary>
        Applications,
        JobID,
        Status,
        Details,
        FailureCode,
        Action,
        MigrationOption,
        Component,
        RetryDelayInSeconds,
        HostnameOfPairedPC,
        ModelOfPairedPC,
        PairingStatus,
        NumberOfAttempts,
        MigrationId,
        SettingMigrationProgress,
        CommonFileProgress,
        RebootRequired,
        ReasonForRebootKey,
        ReasonForRebootValue,
        MigrationOccured,
        MigratedFrom,
        TimeElapsedInSeconds,
        CommonFiles,
        CommonFolder,
        MigrationOccuredDate,
        MigrationOccuredTime,
        TimeElapsed,
        /// <summary>
        /// ReportFolderTreeDetails is 31 here, while ECdmMigrationDetails also names
        /// ReportFolderTreeDetails with its own value of 8.
        /// </summary>
        ReportFolderTreeDetails,
        FolderTreeInfo,
        RootDirectory,
        CompatibilityStatus,
        SummaryData,
        MigrationCategory,
        BatteryStatus,
        NetworkStatus,
        Network,
        WifiName,
        WifiType,
        LanName,
        LanType,
        Wifi,
        Lan,
        AverageTransferSpeed,
        DataMigrationUIStage,
        Description,
        SourcePCModel,
        LoggedInUserInfo,
        ErrorNumber,
        Result,
        NoOtherPCFound,
        Recoverable,
        FolderDetails,
        CurrentTransferSpeed,
        RemainingTimeInSeconds,
        CurrentDataTransferredSize,
        TotalDataTransferSize,
        BannerType,
        NewMigration,
        MigrationIncomplete,
        Success,
        ApplicationsList,
        TorritixSoftwareSupport,
        ExcaliburNotification,
        IsNewPCForDataMigration,
        SourcePC,
        /// <summary>
        /// DisplayErrorCode is 69 here and 17 in ECdmReqMsg.
        /// </summary>
        DisplayErrorCode,
        JobStatus,
        /// <summary>
        /// ReScanDrives is 71 here and 9 in ECdmMigrationDetails.
        /// </summary>
        ReScanDrives,
        InstallApplications,
        Category,
        MigrationReport,
        Reason,
    }
}
