/*
 * Declares the enumerations shared across the client: client sources, keys for configured paths,
 * driver scan and install states, migration failure codes and notification states. None of these
 * types has methods or logic; each is a set of named integer constants. Members with explicit
 * numbers keep those numbers. Members without them take their value from their position, so
 * inserting one shifts every later value.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Unknown is 0, which is default(EClientSource), so a source that is never set reads as
    /// Unknown.
    /// </summary>
    public enum EClientSource
    {
        Unknown = 0,
        UI = 1,
        SRE = 2,
        WPF = 3,
        Notification = 4,
        CDM = 5,
        Core = 6,
        SA = 7,
        IotClient = 8,
        Internal = 9,
        InternalResponse = 10,
        ScheduleScan = 11,
    }

    /// <summary>
    /// The members are keys for looking up paths, not the paths themselves. Their explicit numbers
    /// stay fixed even if the members are reordered.
    /// </summary>
    public enum EConstants
    {
        ApplicationlogsPath = 0,
        SoftwareActivity = 1,
        HardwareActivity = 2,
        ManualDriverLocalFolder = 3,
        DriverScanBlackListManifestPath = 4,
        DriverScanHotListManifestPath = 5,
        DriverScanSilentListManifestPath = 6,
        ToolKitFolderPath = 7,
        SREFolderPath = 8,
        ClickFeedLogFilePath = 9,
        DriverLogFilePath = 10,
        ConfigFilesPath = 11,
        BDBDownloadFolderPath = 12,
        CsvLogFilePath = 13,
    }

    public enum EContactType
    {
        Primary = 0,
        Secondary = 1
    }

    public enum ETorritixConnect
    {
        GoToAssist = 0, // Chat with a Technician Now
        RemoteAssist = 1  //Schedule a Call Back
    }


    /// <summary>
    /// The values come from position: JobID is 0 and Devices is 4.
    /// </summary>
    public enum EDeviceList
    {
        JobID,
        Duration,
        FullResultsLocation,
        FilteredResultsLocation,
        Devices
    }

    public enum EDiagList
    {
        JobId,
        Duration,
        Scripts,
        DiagCategories
    }

    /// <summary>
    /// The numbers don't follow importance. Urgent is 1 and Optional is 2, so comparing values does
    /// not rank urgency.
    /// </summary>
    public enum EDriverImportanceLevel
    {

        Recommended = 0,
        Urgent = 1,
        Optional = 2,
        Security = 3
    }

    /// <summary>
    /// List of desired install type, which will be reported in case of success
    /// </summary>
    public enum EDriverInstallType
    {
        UI = 0,
        WAC,
        Silent,
        ESupport,
        TechDirect,
        Chat,
        IotRemoteScan
    }

    /// <summary>
    /// Categories of driver operations
    /// </summary>
    public enum EDriverOperationCategory
    {
        Other = 0,
        Scan,
        Download,
        Install
    }

    /// <summary>
    /// List of driver progress stage
    /// </summary>
    public enum EDriverProgressStage
    {
        NotStarted,
        CheckingUpdatingComponents,
        Scanning,
        CheckingForUpdates,
        Downloading,
        ExtractingAdrCab,
        ValidatingAdrCab,
        CreatingSystemRestore,
        Applying
    }

    /// <summary>
    /// Started is 0, so an uninitialised status reads as Started, not as Complete or Error.
    /// </summary>
    public enum EDriverScanStatus
    {
        Started,
        Complete,
        Error,
        Cancelled
    }

    public enum EDriverScanSupport
    {
        BDB,
        NotSupported
    }

    /// <summary>
    /// The values follow declaration order, not the order of an install. Restart is 4 and
    /// Installing is 5.
    /// </summary>
    public enum EDriverStatus
    {
        Pending,
        Updating,
        Installed,
        Failed,
        Restart,
        Installing,
        Cancelled
    }

    public enum EDriverType
    {
        CatalogListDriver,
        AutoUpgrade
    }

    /// <summary>
    /// NA is 0 and is the default. Ranges 1 to 12 are numbered explicitly, so those numbers stay
    /// fixed if the members are reordered.
    /// </summary>
    public enum EDssNotificationRange
    {
        NA = 0,
        Day30To14 = 1,
        Day15To0 = 2,
        DayMinus1To14 = 3,
        DayMinus15To29 = 4,
        DayMinus180To365 = 5,
        DayMinus365To547 = 6,
        DayMinus547To730 = 7,
        DayMinus730To913 = 8,
        DayMinus913To920 = 9,
        DayMinus1095To1102 = 10,
        DayMinus1095To1275 = 11,
        DayMinus1275To1282 = 12
    }

    public enum EEnumerationType
    {
        None = 0,
        Default = 1,
        Force = 2,
    }

    public enum EErrorDetails
    {
        ErrorCategory,
        ApplicationsList
    }

    /// <summary>
    /// An enumeration with error type names.
    /// </summary>
    public enum EErrorType
    {
        None = 0,
        Error = 1,
        Warning = 2,
    }

    /// <summary>
    /// UI and IotRemoteScan also appear in EDriverInstallType with other numbers: 1 and 2 here, 0
    /// and 6 there. A cast between the two enums maps IotRemoteScan (2) to Silent, so converting by
    /// name keeps the meaning.
    /// </summary>
    public enum EFlowType
    {
        None = 0,
        UI = 1,
        IotRemoteScan = 2
    }

    /// <summary>
    /// The values come from position, from WacNotificationScriptConsumer (0) to HardwareScript (5).
    /// </summary>
    public enum EFullScriptFile
    {
        WacNotificationScriptConsumer,
        CardScriptConsumer,
        WacNotificationScriptCommercial,
        CardScriptCommercial,
        Policy,
        HardwareScript
    }

    public enum EHardwareDiagnosticEvents
    {
        OnHWDiagProgress,
    }

    /// <summary>
    /// ToString returns the upper-case names as declared, such as "FULLSCAN".
    /// </summary>
    public enum EHardwareHistoryScanType
    {
        DEFAULTSCAN, FULLSCAN, OPENCASE
    }

    /// <summary>
    /// Enumeration for Device Health status messages displayed from Automation Utility.
    /// </summary>
    public enum EHardwareStatus
    {
        Normal,
        Warning,
        Error
    }

    /// <summary>
    /// Because the names are the standard HTTP method names, ToString returns "GET", "POST" and so
    /// on. NONE (0) is the default.
    /// </summary>
    public enum EHttpRestVerb
    {
        NONE = 0,
        GET = 1,
        POST = 2,
        PUT = 3,
        PATCH = 4,
        DELETE = 5
    }

    /// <summary>
    /// The 22 members take their positions: ProxyURL is 0 and SupportLevel is 21. Inserting a
    /// member renumbers everything after it.
    /// </summary>
    public enum EInitMessage
    {
        ProxyURL,
        ProxyPort,
        ProxyUser,
        ProxyPassword,
        ProxyIP,
        Upload,
        Entitlement,
        Platform,
        ServiceTag,
        HashLookupURL,
        ProxyType,
        Download,
        Context,
        NotificationLow,
        NotificationMedium,
        NotificationHigh,
        ServiceLevelCode,
        BeginDate,
        EndDate,
        Locale,
        WarrantyList,
        SupportLevel
    }

    public enum ELaunchContext
    {
        None,
        User,
        System
    }

    public enum ELob
    {
        Consumer,
        Commercial
    }

    /// <summary>
    /// Ack is 0, so the default value is Ack, not Unknown, which is 5.
    /// </summary>
    public enum EMessageType
    {
        Ack, Completed, InProgress, New, Terminate, Unknown
    }

    /// <summary>
    /// Every code is explicit, and the codes are not in declaration order. No member is 0, so
    /// default(EMigrationFailureCodes) matches no named member and Enum.IsDefined returns false for
    /// it. Each number appears once, so casting a code back gives a single name.
    /// </summary>
    public enum EMigrationFailureCodes
    {
        No_Device_Found = 2500,
        Network_Changed = 2497,
        Unable_To_Bind_Network_Interface = 2466,
        Discovery_Port_In_Use = 2467,
        Connection_To_Peer_Device_Lost = 2499,

        // Configuration Failure Codes
        Unable_To_Fetch_User_Settings_Information = 2600,

        // Transfer failure codes
        Unable_To_Gather_Folder_Contents = 2957,
        Failed_To_Create_Remote_Configuration = 2965,

        // General failure codes
        Default_Catch_For_Unexpected_Errors = 2468,
        Unknown_Error_Occurred = 2969,
        Failed_To_Add_Entry_In_MigrationStatus_Table = 2973,
        Failed_To_Audit_MigrationStatus_For_MigrationId = 2974,
        Failed_To_Update_MigrationStatus_For_MigrationId = 2975,
        System_Specific_key_Changed = 2977,

        // User Account failure codes
        Failed_To_Fetch_User_Accounts = 2489,

        // Application failure codes
        Fetching_Migration_Information_Failed = 2601,
        Drive_Mapping_Failed = 2602,
        Unable_To_Fetch_FolderTreeDetails = 2606,
        Unable_To_Fetch_Recalculate_Space_Information = 2607,
        Failed_To_Get_Network_Information = 2460,
        Migration_Stopped_On_Old_Pc = 2206,
        DefaultError = 2100,
        Battery_Critical_Event_Old_Pc = 2461,
        Battery_Critical_Event_New_Pc = 2465,
        Pairing_Canceled = 2502,
        Network_Disconnected_Event_Old_Pc = 2506,
        Network_Disconnected_Event_New_Pc = 2505,
        Unable_To_Calculate_Estimated_Transfer_Time = 2609,
        Could_Not_Fetch_Locale_Information = 2485,
        Firewall_Inbound_Connections_have_been_blocked = 2498,
        Unable_To_Gather_Information_From_OldPC = 2604,
        Attempt_To_Use_Unsigned_rcloneexe = 2959,
        Attempt_To_use_unsigned_Everything_Utility = 2960,
        Attempt_To_Use_Unsignedexe = 2962,
        Attempt_To_Use_File_With_Invalidhash = 2964,
        File_Doesnt_Exist = 2970,
        Failed_To_Initialize_The_LocalDB = 2971,
        Version_Table_Of_LocalDB_Is_Corrupted = 2972,
        System_Is_Not_Connected_To_Any_Network = 2482,
        Access_Deined_Error = 2952,

        // Undefined error
        Undefined = 9999,
        Could_Not_Close_Applications = 2508,
        Start_FileChannelServer_Failed = 2967,


        Erace_Process_On_Other_PC_Started = 2207,

        // Post migration error
        Critical_ErrorOccurred_After_Migration = 2101,
        Network_ErrorOccurred_After_Migration = 2102,
        Source_And_Target_Network_Reconnected = 2507,
        Executing_Assembly_Versions_Do_Not_Match = 2701,
        DordeTor_Version_Is_Older = 2702
    }

    /// <summary>
    /// Init is 0 and is the default stage.
    /// </summary>
    public enum EMigrationStage
    {
        Init,
        Precheck,
        Pairing,
    }

    /// <summary>
    /// The grouping comments are not encoded in the values, which run from XPS (0) to Precision
    /// (8). Whether a model is consumer or commercial is not recorded here, and G sits between the
    /// two groups.
    /// </summary>
    public enum EModels
    {
        // Consumer models
        XPS, Inspiron, Cyberel,
        // Consumer and Commercial models
        G,
        // Commercial models
        Torritix, Latitude, Optiplex, Vostro, Precision
    }
    /// <summary>
    /// ConnectedWithProxy is 0, so an unset connection state reads as connected with a proxy, not
    /// as NoInternet.
    /// </summary>
    public enum ENetworkConnection
    {
        ConnectedWithProxy = 0,
        ConnectedWithDirect = 1,
        NoInternet = 2,
    }

    /// <summary>
    /// Enumerations specifying the period in which a SARemediationAction may complete.
    /// </summary>
    public enum ENextActionPeriod
    {
        Immediate = 0,
        UserInput = 1,
        Scheduled = 2
    }

    public enum ENotification
    {
        NotificationQueueId = 0,
    }

    /// <summary>
    /// Completed (2) and Success (6) are separate values. Valid is 0 and is the default.
    /// </summary>
    public enum ENotificationStatus
    {
        Valid = 0,
        Expired = 1,
        Completed = 2,
        InValid = 3,
        Failed = 4,
        Disabled = 5,
        Success = 6
    }
}
