/*
 * Gathers the installer's fixed values: file names, registry paths, size figures, strings used as
 * command and message names, enums for schedule days, command-line modes and exit codes, and
 * language tables. AutoUpdate stores the ExitCode members in ApplicationInfo.ExitCode and deletes
 * the first three file names before unpacking the catalog. The const members are copied into each
 * assembly that uses them when it is compiled, so changing one means rebuilding those assemblies,
 * while the static properties at the end are read at run time.
 */
using System;
using System.Collections.Generic;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    public sealed class ApplicationConstant
    {
        public const string ConfigurationFileName = "DordeTorAgentConfiguration.xml";
        public const string PolicyFileName = "Policy.xml";
        public const string DiagnosticPolicyFileName = "DiagnosticPolicy.xml";
        public const string DotNetFrameworkFileName = "NDP471-KB4033342-x86-x64-AllOS-ENU.exe";
        public const int DotNetFrameworkVersionValue = 461308;
        public const string DotNetFrameworkPath = "https://download.microsoft.com/download/9/E/6/9E63300C-0941-4B45-A0EC-0008F96DD480/NDP471-KB4033342-x86-x64-AllOS-ENU.exe";
        /// <summary>
        /// The first two keys start with the hive name HKEY_LOCAL_MACHINE, the full form
        /// Registry.GetValue takes; the two LocalMachine forms omit it and are relative to that
        /// hive. On 64-bit Windows, the 32-bit view of HKLM\SOFTWARE lives under Wow6432Node.
        /// </summary>
        public const string RegistrySAAKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\DordeTorAgent";
        public const string Registry32SAAKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Torritix\DordeTorAgent";
        public const string RegistrySAAKeyLocalMachine = @"SOFTWARE\Torritix\DordeTorAgent";
        public const string Registry32SAAKeyLocalMachine = @"SOFTWARE\Wow6432Node\Torritix\DordeTorAgent";
        public const string RegistryPcDrKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\PC-Doctor\PC-Doctor for Windows";
        /// <summary>
        /// Unlike the keys around it, this one has no hive prefix, so it has to be opened relative
        /// to a hive rather than passed as a full key name.
        /// </summary>
        public const string RegistryCommercialKey = @"SOFTWARE\Torritix\DordeTorBusinessClient";
        public const string RegistryCommercialOldKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\DordeTor";
        public const string RegistryProManageKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\DordeTor ProManage";
        public const string Version = "Version";
        public const string FullPackageInstalled = "FullPackageInstalled";
        public const string ProdVersion = "ProdVersion";
        /// <summary>
        /// Differs only in case from isEulaAccepted further down, which holds the text TRUE. C#
        /// treats them as separate members, so the case decides which one is used.
        /// </summary>
        public const string IsEulaAccepted = "IsEulaAccepted";
        /// <summary>
        /// Both paths start with a backslash, so they are meant to be appended to a folder by
        /// concatenation. Passed as the second argument of Path.Combine, the leading backslash
        /// makes the path rooted, and the first argument is dropped.
        /// </summary>
        public const string AppxPackageUtilitiesBinPath = @"\Torritix\DordeTorAgent\bin\AppxPackageUtilities.dll";
        public const string DordeTorBinPath = @"\Torritix\DordeTorAgent\bin";
        public const string DordeTorUIExe = "DordeTorUI.exe";
        public const string RenvoVex = "RenvoVex";
        public const string DordeTorClientUI = "DordeTorUI";
        /// <summary>
        /// Begins with a space so it can be concatenated straight after the UI executable's path.
        /// </summary>
        public const string LaunchComamnd = " launch Mode=Normal Action=Home";
        public const string LogFile = "Installer.txt";

        /// <summary>
        /// The SAA figures are zero for both 32-bit and 64-bit, and FrameWork is 50 for both, so
        /// only the application and SA figures differ between the two sets.
        /// </summary>
        public const double ApplicationRequiredSize32 = 320;
        public const double SAARequiredSize32 = 0;
        public const double SARequiredSize32 = 270;
        public const double FrameWorkRequiredSize32 = 50;
        public const double ApplicationRequiredSize64 = 350;
        public const double SAARequiredSize64 = 0;
        public const double SARequiredSize64 = 300;
        public const double FrameWorkRequiredSize64 = 50;

        /// <summary>
        /// NotifyUpgradeError is the text 3, not a number, so it matches only string comparisons.
        /// </summary>
        public const string RedirectNotification = "NotifyUser";
        public const string NotifyUpgradeError = "3";
        public const string RestartHttpServer = "HttpServerRestart";
        public const string isEulaAccepted = "TRUE";
        public const string LaunchUWPUI = "LaunchUWPUI";
        public const string SaveLanguage = "SaveLanguage";
        public const string DordeTorBootStrapper = "DordeTorBootStrapper";
        public const string IsDordeTorUiRunning = "IsUIRunningAutoupdateCheck";
        public const string GetInstallerInitialSettings = "GetInstallerInitialSettings";
        public const string SaveProxy = "SaveProxy";
        public const string CommunicationPipeServer = "SACCommunicationPipe";
        public const int NAMEPIPE_BUFFER_SIZE = 4096;  

        /// <summary>
        /// Each day is a separate power of two, so days can be ORed into one value and tested with
        /// AND: Monday|Wednesday|Friday = 2|8|32 = 42. The values differ from System.DayOfWeek
        /// (Sunday = 0 to Saturday = 6), and inside this class the name DayOfWeek means this nested
        /// enum.
        /// </summary>
        public enum DayOfWeek
        { 
            Sunday = 1, 
            Monday = 2, 
            Tuesday = 4, 
            Wednesday = 8, 
            Thursday = 16, 
            Friday = 32, 
            Saturday = 64
        }
        /// <summary>
        /// Members are lower-case because AutoUpdate compares ToLowerInvariant() of the process
        /// argument with ToString() of a member; giving a member any capital letter would stop that
        /// match.
        /// </summary>
        public enum ProcessArgument
        {
            silent,
            silentwithui,
            noargument,
            autoupdate,
            showui,
            esupport
        }

        /// <summary>
        /// Codes 0 to 25 each name one result; the second group adds aliases with the same numbers,
        /// e.g. saBusy = uibusy = 24. Because two names share each aliased value, Enum.ToString and
        /// Enum.GetName may return either name, so compare values, not names.
        /// </summary>
        public enum ExitCode
        {
            success = 0,
            commercial = 1,
            framework = 2,
            space = 3,
            platform = 4,
            os = 5,
            error = 6,
            cancel = 7,
            DordeTorAgentHigherVersionNotAvailable = 8,
            instanceRunning = 9,
            privacySettingsNotAccepted = 10,
            frameworkRestart = 11,
            nonetworkavailable = 12,
            cabdownloadFailed = 13,
            cabvalidationfailed = 14,
            applicationfiledownloadfailed = 15,
            applicationfilevalidationfailed = 16,
            applicationfilehashvalidationfailed = 17,
            applicationfileinstallationfailed = 18,
            applicationfileupgradationfailed = 19,
            frameworkdownloadfailed = 20,
            frameworkinstallationfailed = 21,
            directorycreationfailed = 22,
            cabdecompressionfailed = 23,
            uibusy = 24,
            adminaccessnotgranted = 25,
            // Names the installer window uses, each the same code as a member above.
            normal = success,
            installerCancelled = cancel,
            higherVersionNotAvailable = DordeTorAgentHigherVersionNotAvailable,
            restartExit = frameworkRestart,
            proxyDetails = nonetworkavailable,
            catalogDownload = cabdownloadFailed,
            catalogValidation = cabvalidationfailed,
            saDownload = applicationfiledownloadfailed,
            certificateValidation = applicationfilevalidationfailed,
            saValidation = applicationfilehashvalidationfailed,
            saInstallation = applicationfileinstallationfailed,
            saUpgrade = applicationfileupgradationfailed,
            frameworkDownloadFailed = frameworkdownloadfailed,
            frameworkInstallationFailed = frameworkinstallationfailed,
            directoryCreation = directorycreationfailed,
            decompression = cabdecompressionfailed,
            saBusy = uibusy
        }

        /// <summary>
        /// Exit codes of the agent's installer (Windows Installer's success, fatal error and
        /// restart-required codes).
        /// </summary>
        public enum InstallerExitCode
        {
            Success = 0,
            Failure = 1603,
            Restart_Required = 3010
        }

        /// <summary>
        /// Twenty language codes. The getter returns a mutable List, so any code holding it can add
        /// or remove entries for the whole process.
        /// </summary>
        public static IList<string> SupportedLanguages { get; } = new List<string>
        {
            "en",
            "ar",
            "cs",
            "de",
            "da",
            "el",
            "es",
            "fi",
            "fr",
            "he",
            "it",
            "ja",
            "ko",
            "nl",
            "pl",
            "pt",
            "ru",
            "sv",
            "tr",
            "zh"
        };

        /// <summary>
        /// Twenty-five pairs. fr, pt and zh each appear twice, so a search that takes the first
        /// match for a language gets FR, BR and CN. hu and nb appear here but are absent from
        /// SupportedLanguages.
        /// </summary>
        public static IList<LanguageDetails> DefaultCultureLookup { get;  } = new List<LanguageDetails>
        {
            new LanguageDetails(){Language = "en", Culture = "US"},
            new LanguageDetails(){Language = "ar", Culture = "SA"},
            new LanguageDetails(){Language = "cs", Culture = "CZ"},
            new LanguageDetails(){Language = "de", Culture = "DE"},
            new LanguageDetails(){Language = "da", Culture = "DK"},
            new LanguageDetails(){Language = "el", Culture = "GR"},
            new LanguageDetails(){Language = "es", Culture = "ES"},
            new LanguageDetails(){Language = "fi", Culture = "FI"},
            new LanguageDetails(){Language = "fr", Culture = "FR"},
            new LanguageDetails(){Language = "fr", Culture = "CA"},
            new LanguageDetails(){Language = "he", Culture = "IL"},
            new LanguageDetails(){Language = "hu", Culture = "HU"},
            new LanguageDetails(){Language = "it", Culture = "IT"},
            new LanguageDetails(){Language = "ja", Culture = "JP"},
            new LanguageDetails(){Language = "ko", Culture = "KR"},
            new LanguageDetails(){Language = "nb", Culture = "NO"},
            new LanguageDetails(){Language = "nl", Culture = "NL"},
            new LanguageDetails(){Language = "pl", Culture = "PL"},
            new LanguageDetails(){Language = "pt", Culture = "BR"},
            new LanguageDetails(){Language = "pt", Culture = "PT"},
            new LanguageDetails(){Language = "ru", Culture = "RU"},
            new LanguageDetails(){Language = "sv", Culture = "SE"},
            new LanguageDetails(){Language = "tr", Culture = "TR"},
            new LanguageDetails(){Language = "zh", Culture = "CN"},
            new LanguageDetails(){Language = "zh", Culture = "TW"}
        };

        /// <summary>
        /// Unlike the const members, these static properties have setters, so any code can reassign
        /// them and the new value is seen process-wide. NotifyFullPackageInstalled holds
        /// MSPInstalled, not its own name.
        /// </summary>
        public static string GetPrivacySettings { get; set; } = "GetPrivacySettings";
        public static string GetUserProxy { get; set; } = "GetUserProxy";
        public static string Download { get; set; } = "Download";
        public static string NotifyFullPackageInstalled { get; set; } = "MSPInstalled";
        public static string DordeTorDownloadManager { get; set; } = "DordeTorDownloadManager";
        public static string InstallerTempfolder { get; set; } = @"DordeTorAgent\Installer";
        public static string ESupportArgument { get; set; } = @"SOURCE=TorritixSupport";
    }
}
