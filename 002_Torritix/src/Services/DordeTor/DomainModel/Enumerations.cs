/*
 * Defines the named constants shared across the service's domain model: statuses, notification and
 * feature identifiers, scan kinds, button and page choices, and warranty categories. Every type
 * here is a plain int-backed enum with no behavior, so the only rules they carry are their numeric
 * values and their member names. Most members take implicit values counted from zero in
 * declaration order, so inserting or reordering members changes the number behind every later
 * member, while a few enums pin explicit values. An uninitialized field of any of these enums
 * holds 0, which names the first member unless explicit numbering leaves 0 unassigned.
 */
namespace Torritix.Services.DordeTor.DomainModel
{
    public enum EFeatureCollectionType
    {
        APOS,
        DataMigration,
    }
    public enum EFeatureSettingsType
    {
        RegionName, ModelName, EntitlementName
    }
    public enum EFileType
    {
        Periodic, OnDemand, OnAlert,
    }
    public enum EHardwareStatus 
    {
        Normal, Warning, Error,
    }
    public enum EHashEbType
    {
        Base, Update
    }
    /// <summary>
    /// Numbering starts at 1, so default(EMigrationStatus) is 0, which matches no member;
    /// Enum.IsDefined returns false for it and ToString gives "0".
    /// </summary>
    public enum EMigrationStatus
    {
        NotStarted = 1,
        Completed = 2,
        Cancelled = 3,
        Error = 4
    }
    
    public enum ENotificationName
    {
        HardwareFailure,
        SoftwareRemediation,
        Pcdr,
        DriversUpdate,
        MSPInstalled,
        FullPackageInstalledRestart,
        UpgradeError,
        OptimizeSystem,
        PUP,
        CaseCreated,
        Virus,
        LaunchReady,
        BDB,
        BDBReboot,
        WarrantyStatus,
        WarrantyExpired,
        SetupMyPC,
        Registration,
        MigrationAssistRemindMeLater
    }
    public enum ENotificationStatus
    {
        Valid,
        Expired,
        Completed,
        InValid
    }

    public enum EOS
    {
        Win7Or8, PreWin10, Win10S, Win10,
    }

    public enum EPCDriveType
    {
        Removable, Network, Fixed
    }
    public enum EPage
    {
        Home, Issue, Summary, TroubleShoot, ManualCase
    }
    public enum EPreferredContact
    {
        Email, telephone, None
    }
    /// <summary>
    /// None is 0 here and in ESecondaryButton, so an unset button of either kind reads None, but
    /// shared names carry different numbers, e.g. Skip is 4 here and 2 there, Ok is 9 here and 4
    /// there, so convert between them by name, not by value.
    /// </summary>
    public enum EPrimaryButton
    {
        None,
        RunAll,
        RunNow,
        HwFixNow,
        Skip,
        ManualCase,
        UpdateAvilable,
        InternetFiXNow,
        VirusFixNow,
        Ok
    }
    public enum EProcessArgument
    {
        Silent,
        Silentwithui,
        Noargument,
        Autoupdate,
        Showui,
        Esupport
    }
    /// <summary>
    /// The Catalog namespace declares another EProjectType with only Consumer and Commercial; both
    /// give those two members the values 0 and 1, but code importing both namespaces must qualify
    /// the name, and ProManage (2) has no counterpart there.
    /// </summary>
    public enum EProjectType
    {
        Consumer,
        Commercial,
        ProManage,
	}
    public enum EProviderType
    {
        None, Anonymous, UnifiedLoginData,
        UserVoluntarilyRegistered, UserRegisteredAfterAlertPopup, Customer, Others
	}
    /// <summary>
    /// Dummy is the zero value, so an unset EProxyOption reads as Dummy, not Default.
    /// </summary>
    public enum EProxyOption
    {
        Dummy,
        Default,
        Manual,
        Direct
    }
    public enum ERenewablePeriodFlow
    {
        AnonymousRegistration, PeriodicUpload, AlertUpload, HeartBeatUpload, ClickFeedUpload
    }
    public enum EReplacebleUnitType
    {
        CRU = 0, FRU = 1
    }
    /// <summary>
    /// Success is explicitly 0, so an uninitialized EReturnCode reads as Success rather than
    /// Unknown (-1); casting an int that is not listed, such as 2, yields an unnamed value.
    /// </summary>
    public enum EReturnCode
    {
        Unknown = -1,
        SignFailed = 1,
        AccessDenied = 5,
        Success = 0
    }
    public enum EScanResult
    {
        ScannedFiles, DeletedFiles, ScannedSpace, SpaceRecovered, RecoveredStorageInMB,
        PotentialRecoveryInMB, OptimizationsAvailable, OptimizationsDone, FinalResult,
        Type, Triggered, Time, VirusDetected, VirusDeleted, SpywareDetected, SpywareDeleted,
        FixStatus, FilesScanned, TotalUnknowns, UploadedtoSGS, CancelOptimization, StartDate,
        EndDate
    }
    public enum EScanScheduled
    {
        None,
        Monthly,
        Weekly
    }
    public enum EScheduleScanName
    {
        DriversDownloads,
        SystemOptimization,
        HardwareScan
    }
    public enum ESecondaryButton
    {
        None,
        AllowOptimization,
        Skip,
        NotNow,
        Ok,
    }
    public enum EServiceRequestType
    {
        Case, Dispatch
    }
    public enum EServiceType
    {
        PartsOnly, PartsandLabor, MailIn, CarryIn, CollectandReturn, LaborOnly, Other, ReturnToBase, Depot
    }
    public enum ESetupType
    {
        AnswerFile, ActiveDirectory
    }
    /// <summary>
    /// CRITICAL is 0, so an unset ESeverity reads as CRITICAL.
    /// </summary>
    public enum ESeverity
    {
        CRITICAL,
        MAJOR,
        LOW
    }
    public enum ESourceType
    {
        Torritix, ImageAssist, TechDirect, Factory, eSupport
    }

    /// <summary>
    /// None gets 0 implicitly and the next two are pinned at 1 and 2, so the three values stay
    /// contiguous from zero.
    /// </summary>
    public enum EShowUI
    {
        None,
        admin = 1,
        AllUsers = 2
    }

    /// <summary>
    /// Every member is implicitly numbered from CleanFileScanUserContext at 0; the first sixteen
    /// cover four features, each split into scan and fix in user and system context, so Security
    /// lands at 16, and adding a member anywhere but the end renumbers everything after it.
    /// </summary>
    public enum EDordeTorFeatures
    {
        CleanFileScanUserContext,
        CleanFileScanSystemContext,
        CleanFileFixUserContext,
        CleanFileFixSystemContext,
        PcTuneUpScanUserContext,
        PcTuneUpScanSystemContext,
        PcTuneUpFixUserContext,
        PcTuneUpFixSystemContext,
        NetworkOptimizationScanUserContext,
        NetworkOptimizationScanSystemContext,
        NetworkOptimizationFixUserContext,
        NetworkOptimizationFixSystemContext,
        AntiVirusScanUserContext,
        AntiVirusScanSystemContext,
        AntiVirusFixUserContext,
        AntiVirusFixSystemContext,
        Security,
        SoftwareMaintainanceManual,
        SoftwareMaintainanceScheduled,
        DriverManagement,
        HardwareDiagnosticManual,
        HardwareDiagnosticScheduled,
        HardwareDiagnosticProactiveNotification,
        DdvHardwareMonitoringProactiveNotification,
        SoftwareMonitoring,
        CaseCreationManual,
        CaseCreationAutomatic,
        ContactSupport,
        Troubleshooting,
        DataTransmission,
        CheckforLatestDB,
        HideAntiVirus,
        DisableAntiVirus,
        EnableAntiVirus,
        PrefferedTimeToContact,
        ShowChat,
        RenewablePeriodControlLogicCheck,
        EnqueueAlert,
        SendOutOfEntitlementOrWarrantyAlerts,
        GetWarrantyTillExpiryDate,
        GetWarrantyAfter24Hours,
        CreateAutoCase,
        HideUserConsent,
        DisableUserConsent,
        EnableUserConsent,
        RunPcdrAfterDDV,
        UploadLogForPcDr,
        PcDrNotificationCheck,
        PcDrConnection,
        ScanDuringManualCase,
        TTK,
        TroubleShootTab,
        ManualUpgrade,
        DriverScheduleScan,
        RegistrationTakeOverNotification,
        OpenCaseTakeOverNotification,
        HardwareFailureTakeOverNotification,
        OptimizeSystemTakeOverNotification,
        FromPcDrTakeOverNotification,
        OutOfPlanTakeOverNotification,
        WarrantyValidityTakeOverNotification,
        HardwareFailureNotification,
        PcdrNotification,
        DriversUpdateNotification,
        MSPInstalledNotification,
        OptimizeSystemNotification,
        PUPNotification,
        CaseCreatedNotification,
        VirusNotification,
        LaunchReadyNotification,
        WarrantyStatusNotification,
        WarrantyExpiredNotification,
        MigrationAssistRemindMeLaterNotification,
        ScheduleScan,
        PrivacyDownload,
        NotificationSetting,
        History90DaysSummary,
        HistoryFilter,
        TorritixConnect,
        SreOptimization,
        StressScan,
        ComponentScan,
        BSOD,
        InternetIssues,
        StorageSpace,
        SystemActivityHistory,
        ContactOption,
        OpenSupportRequest,
        UploadLogFiles,
        SendFilestoTechSupport,
        Registration,
        Settings,
        ScheduleScanProgressView,
        PushWACNotification,
        DDVPerformanceMode,
        TechDirectRemoteCommandExecution,
        ScheduleScanImmediateFileUpload,
        ScheduleScanFirstRun,
        RestorePointUsed,
        WarrantyStatusTakeOverNotification,
        WarrantyExpiredTakeOverNotification,
        SetupMyPCNotification,
        DriverInstallation,
        UILaunchVersionCheck,
        DataMigration,
    }

    public enum ETakeOverNotification
    {
        Registration, OpenCase, OptimizeSystem, OutOfPlan, FromPcDr, HardwareFailure,
        WarrantyStatus, WarrantyExpired
	}
    public enum ETakeoverNotificationCriticality
    {
        /// <summary>
        /// Values start at 1, so a default ETakeoverNotificationCriticality is 0 and names no
        /// member; High carries the smallest number.
        /// </summary>
        High = 1, Medium = 2, Low = 3
    }
    public enum ETechDirectMyAccountType
    {
        Previous, Different
    }
    public enum ETileButton
    {
        HwRunNow, HwFixNow, Skip, Ok
    }
    /// <summary>
    /// Same names as EHardwareStatus but with Error and Warning swapped, so a numeric cast turns
    /// EHardwareStatus.Warning (1) into ETitleStatus.Error (1); convert by name to keep the member.
    /// </summary>
    public enum ETitleStatus
    {
        Normal, Error, Warning
    }
    public enum EUIWizardFlow
    {
        Renewal, Registration, Remediation, CorpIt
	}
    public enum EWarrantyCallSource
	{
        ProcessWorkFlowTask, DailyWorkFlowTask
	}
    /// <summary>
    /// The numbers do not match the digits in the names: Warranty30, for example, has the value 4,
    /// being fifth in declaration order.
    /// </summary>
    public enum EWarrantyExpireTakeoverNotification
    {
        Warranty0, Warranty1, Warranty5, Warranty10, Warranty30, Warranty60, Warranty90
    }
    /// <summary>
    /// NA comes last, at 9, so an unset EWarrantyNotificationRange reads as Day45To31, not NA.
    /// </summary>
    public enum EWarrantyNotificationRange
    {
        Day45To31, Day30To11, Day10To6, Day5To1, Day1, Day0, DayMinus1To4, DayMinus5To9,
        DayMinus10, NA
    }
    /// <summary>
    /// ExpiredWarranty is 0, so an unset status reads as expired; the upper-case underscore members
    /// are separate values from their mixed-case counterparts, e.g. ExpiredWarranty is 0 while
    /// EXPIRED_WARRANTY is 20, and Enum.Parse treats them as different names even with ignoreCase
    /// because of the underscores.
    /// </summary>
    public enum EWarrantyStatus
    {
        // ReSharper disable InconsistentNaming
        ExpiredWarranty,
        Basic,
        ProSupport,
        ProSupportPlus,
        Premium,
        PremiumPlus,
        ProSupportFlexForClient,
        UnknownWarranty,
        TDUser,
        InvalidServiceTag,
        WarrantyAccessException,
        DiagnosticWarranty,
        CaseWarranty,
        ExpiredWarrantyPlus,
        NoWarranty,
        ProManage,
        UNKNOWN_WARRANTY,
        WARRANTY_ACCESS_EXCEPTION,
        INVALID_SERVICE_TAG,
        NO_WARRANTY,
        EXPIRED_WARRANTY,
        DIAGNOSTIC_WARRANTY,
        CASE_WARRANTY
        // ReSharper restore InconsistentNaming
    }
    public enum EnumerationType
    {
        Default, Force
    }
    public enum HardwareHistoryScanType
    {
        DEFAULTSCAN, FULLSCAN, OPENCASE
    }
    /// <summary>
    /// NONE is 0, so a verb left unset is NONE rather than GET.
    /// </summary>
    public enum HttpRestVerb
    {
        NONE, GET, POST, PUT, PATCH, DELETE
    }
    /// <summary>
    /// ToString returns the lower-case names exactly as written, such as "harddrive"; the ttk_
    /// members follow the hardware members, starting with ttk_network at 30.
    /// </summary>
    public enum IndividualScanType
    {
        none, battery, optical, harddrive, lid, microphone, motherboard, cpu, cardreader,
        touchscreen, videocard, bluetoothport, floppydrive, harddrivestress, memory, modem,
        mouse, cpustress, soundcard, usb, videocardstress, camera, gps, keyboard, memorystress,
        monitor, networkcard, removablestorage, systemstress, videocapture,
        ttk_network, ttk_performance, ttk_bsod, ttk_display_touch, ttk_noise, ttk_sound_issue,
        ttk_optical_drive, ttk_usb_drive, ttk_mouse_touchpad, ttk_keyboard, ttk_battery_power,
        ttk_webcam, ttk_sleep_hibernate_issues
    }
    /// <summary>
    /// LaunchingContext below has identical members in identical order, so a numeric cast between
    /// the two maps each member to the one of the same name.
    /// </summary>
    public enum LaunchContext
    {
        None, User, Scheduler, TTK, Web, TechDirect
    }
    public enum LaunchingContext
    {
        None, User, Scheduler, TTK, Web, TechDirect
    }
    public enum ManufacturerCode
    {
        TORRITIX, HPQ, LEN
    }
    public enum MessageType
    {
        Ack, Completed, InProgress, New, Terminate, Unknown
    }
    /// <summary>
    /// ToString yields the member name, such as "ServiceTag", so renaming a member changes the text
    /// it produces.
    /// </summary>
    public enum MetaDataJson
    {
        ClientVersion, ServiceTag, EULA, Entitlement, Registered, ClientType, Date,
        CustomerFilePresent, SourceType
    }
    public enum MyAccountCreateErrors
    {
        Unknown, ExisingMailId, InvalidPassword
    }
    public enum MyAccountEnum
    {
        ExistingAccount, NewAccount
    }
    /// <summary>
    /// Passed is 0, so an unset PcdrScanResults reads as Passed.
    /// </summary>
    public enum PcdrScanResults
    {
        Passed, Failed, Cancelled, Error, Unknown
    }
    /// <summary>
    /// Codes run 1 through 17 and then jump to UnknownError at 25; 0 and 18 to 24 are unnamed, yet
    /// they still cast to this type without error.
    /// </summary>
    public enum RemoteCommandExecutionStatusEnum
    {
        ActiveTroubleshootSessionAlreadyRunning = 1,
        ActiveTroubleshootSessionNotRunning = 2,
        ActiveRemoteCommandQueryInProgress = 3,
        ActiveRemoteCommandNotFound = 4,
        ActiveRemoteCommandExecutionInProgress = 5,
        ActiveRemoteCommandExecutionCompletedSuccessfully = 6,
        ActiveRemoteCommandExecutionCompletedWithErrors = 7,
        SystemBusy = 8,
        PassiveMaintenanceSessionInProgress = 9,
        PassiveMaintenanceSessionCompleted = 10,
        PassiveMaintenanceSessionAlreadyRunning = 11,
        CriticalAlertExists = 12,
        FeatureNotEnabled = 13,
        ActiveTroubleshootCheckForUpdatesInProgress = 14,
        ActiveDriverInstallationRestartRequired = 15,
        ActiveDriverInstallationRequiresAcPower = 16,
        ActiveDriverInstallationCompletedWithErrors = 17,
        UnknownError = 25
    }
    /// <summary>
    /// Shares names with ScanErrorTypes but not numbers: Failure is 2 here and 1 there, Aborted 3
    /// against 2, Disabled 4 against 3, and UIBusy 5 against UiBusy 4, whose case differs, so a
    /// case-sensitive Enum.Parse of one name into the other type fails.
    /// </summary>
    public enum RemoteCommandWorkflowExecutionStatusEnum
    {
        Success = 1,
        Failure = 2,
        Aborted = 3,
        Disabled = 4,
        UIBusy = 5,
        ScanCompleted = 6,
        InProgress = 7
    }
    /// <summary>
    /// Numbered from 1, so the default value 0 is not a member.
    /// </summary>
    public enum ScanErrorTypes
    {
        Failure = 1,
        Aborted = 2,
        Disabled = 3,
        UiBusy = 4
    }
    /// <summary>
    /// CompleteWithFix is 0 and is what an unset ScanFinalResult reads as.
    /// </summary>
    public enum ScanFinalResult
    {
        CompleteWithFix, CompleteWithScan, UserAborted, Aborted, NotComplete, Success, Cancelled
    }
    public enum ScanType
    {
        Scan, Fix
    }
    public enum ScheduledScanEnum
    {
        ScheduledScan, Check, Terminate, Session, SchedulescanRun, minimized, ActivateUI,
        UIInstance, Redirect, Page
    }
    public enum SoftwareScanType
    {
        CleanFiles, OptimizeNetwork, TunePerformance
    }
}
