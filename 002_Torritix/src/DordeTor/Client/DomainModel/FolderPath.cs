/*
 * Builds the folder and file paths the client uses from an enum value and a caller-supplied base
 * directory. Each public method is a switch that joins fixed segments onto its base argument with
 * Path.Combine, and an enum value that a switch does not handle leaves the result null.
 * GetFolderPath also tries to create the folder on disk and ignores any failure, while the other
 * methods only compose strings. The class holds no state beyond two fixed relative segments shared
 * by several GetFolderPath cases, so calls need no particular order.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Torritix.DordeTor.Client.DomainModel
{
    public static class FolderPath
    {
        /// <summary>
        /// Relative segment logs\SoftwareActivity. The ToolKit, CleanFiles, Network, Performance,
        /// AV and DIY folders sit beneath it, and the SoftwareActivity case returns this parent
        /// folder itself.
        /// </summary>
        private static string SoftwareActivity { get; set; } = Path.Combine("logs", "SoftwareActivity");

        /// <summary>
        /// Relative segment logs\HardwareActivity, a sibling of the SoftwareActivity folder. Only
        /// the Hardware case uses it, and it adds no further subfolder.
        /// </summary>
        private static string HardwareActivity { get; set; } = Path.Combine("logs", "HardwareActivity");

        /// <summary>
        /// Maps a feature to a folder under programDataPath and tries to create it. For example,
        /// CleanFiles with C:\Data gives C:\Data\logs\SoftwareActivity\CleanFiles. For every case
        /// except OOBE, a null programDataPath makes Path.Combine throw before the try block, so
        /// that exception reaches the caller.
        /// </summary>
        public static string GetFolderPath(EFeaurePath featureName, string programDataPath)
        {
            // Stays null for any feature without a case below, including values such as SREHashDb
            // or Installer that other methods in this class handle.
            string folder = null;
            switch (featureName)
            {
                case EFeaurePath.ToolKit:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "ToolKit");
                    break;
                case EFeaurePath.CleanFiles:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "CleanFiles");
                    break;
                case EFeaurePath.Hardware:
                    folder = Path.Combine(programDataPath, HardwareActivity);
                    break;
                case EFeaurePath.Network:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "Network");
                    break;
                case EFeaurePath.Performance:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "Performance");
                    break;
                case EFeaurePath.AV:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "AV");
                    break;
                case EFeaurePath.DIY:
                    folder = Path.Combine(programDataPath, SoftwareActivity, "DIY");
                    break;
                case EFeaurePath.SoftwareActivity:
                    folder = Path.Combine(programDataPath, SoftwareActivity);
                    break;
                case EFeaurePath.ClickFeedLogs:
                    folder = Path.Combine(programDataPath, "logs", "ClickStream");
                    break;
                case EFeaurePath.ClickFeeds:
                    folder = Path.Combine(programDataPath, "ClickFeed");
                    break;
                case EFeaurePath.Driver:
                    folder = Path.Combine(programDataPath, "logs", "Driver");
                    break;
                case EFeaurePath.MicroSurvey:
                    folder = Path.Combine(programDataPath, "logs", "Survey");
                    break;
                case EFeaurePath.UICertificate:
                    folder = Path.Combine(programDataPath, "Certificate", "UI");
                    break;
                case EFeaurePath.CDMCertificate:
                    folder = Path.Combine(programDataPath, "Certificate", "CDM");
                    break;
                case EFeaurePath.SRECertificate:
                    folder = Path.Combine(programDataPath, "Certificate", "SRE");
                    break;
                case EFeaurePath.Certificate:
                    folder = Path.Combine(programDataPath, "Certificate");
                    break;
                // Each of this folder and the Inbuilt folder below is shared by two enum values,
                // so both names return the same path.
                case EFeaurePath.DownloadsAddons:
                case EFeaurePath.AddOn:
                    folder = Path.Combine(programDataPath, "Downloads", "Notification", "AddOns");
                    break;
                case EFeaurePath.DownloadInbuilt:
                case EFeaurePath.InBuilt:
                    folder = Path.Combine(programDataPath, "Downloads", "Notification", "Inbuilt");
                    break;
                case EFeaurePath.ApplicationLogs:
                    folder = Path.Combine(programDataPath, "logs", "Application");
                    break;
                case EFeaurePath.OsRecoveryLog:
                    folder = Path.Combine(programDataPath, "logs", "OsRecovery");
                    break;
                case EFeaurePath.ESupport:
                    folder = Path.Combine(programDataPath, "logs", "ESupport");
                    break;
                case EFeaurePath.Disha:
                    folder = Path.Combine(programDataPath, "Disha");
                    break;
                case EFeaurePath.Reports:
                    folder = Path.Combine(programDataPath, "reports");
                    break;
                case EFeaurePath.Config:
                    folder = Path.Combine(programDataPath, "Downloads", "Config");
                    break;
                case EFeaurePath.LogSummary:
                    folder = Path.Combine(programDataPath, "Downloads", "LogSummary");
                    break;
                case EFeaurePath.HwScripts:
                    folder = Path.Combine(programDataPath, "Downloads", "HwScripts");
                    break;
                case EFeaurePath.DriverModel:
                    folder = Path.Combine(programDataPath, "Downloads", "DriverModel");
                    break;
                case EFeaurePath.BDBDupLogs:
                    folder = Path.Combine(programDataPath, "UpdatePackage", "log");
                    break;
                case EFeaurePath.FullSysInfo:
                    folder = Path.Combine(programDataPath, "FullSysInfo");
                    break;
                case EFeaurePath.Downloads:
                    folder = Path.Combine(programDataPath, "Downloads");
                    break;
                case EFeaurePath.CustomCatalog:
                    folder = Path.Combine(programDataPath, "Downloads", "CustomCatalog");
                    break;
                case EFeaurePath.Torritix:
                    folder = Path.Combine(programDataPath, "Torritix");
                    break;
                case EFeaurePath.Ddac:
                    folder = Path.Combine(programDataPath, "Downloads", "DDAC");
                    break;
                case EFeaurePath.Remediation:
                    folder = Path.Combine(programDataPath, "Downloads", "Notification", "Remediations");
                    break;
                case EFeaurePath.TAPP:
                    folder = Path.Combine(programDataPath, "TAPP");
                    break;
                case EFeaurePath.DTMAlerts:
                    folder = Path.Combine(programDataPath, "DTM", "Alerts");
                    break;
                case EFeaurePath.DTMAlertUploaded:
                    folder = Path.Combine(programDataPath, "DTM", "ProcessedAlerts");
                    break;
                case EFeaurePath.OOBE:
                    // OOBE ignores programDataPath and resolves under the Windows system folder,
                    // for example C:\Windows\System32\oobe\info. The creation attempt below
                    // applies to it as well.
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "oobe", "info");
                    break;
                case EFeaurePath.Persistence:
                    folder = Path.Combine(programDataPath, "Downloads", "Persistence");
                    break;
                case EFeaurePath.ConfigFull:
                    folder = Path.Combine(programDataPath, "Downloads", "ConfigFull");
                    break;
                case EFeaurePath.UILogs:
                    folder = Path.Combine(programDataPath, "logs", "UI");
                    break;
            }

            // CreateDirectory also creates any missing parent folders, and it does nothing when
            // the folder already exists. Every exception is swallowed, so the returned path may
            // not exist on disk. For an unmatched feature, the null folder makes CreateDirectory
            // throw, the catch absorbs that exception, and null is returned.
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch
            {
            }
            return folder;
        }

        /// <summary>
        /// Maps a sub-agent to its folder under subAgentsPath without touching the disk. Unmatched
        /// values return null.
        /// </summary>
        public static string GetSubAgentsPath(ESubAgentsPath featureName, string subAgentsPath)
        {
            string folder = null;
            switch (featureName)
            {
                case ESubAgentsPath.OsRecoverySubAgentLog:
                    folder = Path.Combine(subAgentsPath, "DordeTorOsRecoverySubAgent");
                    break;
                case ESubAgentsPath.DordeTorSubAgent:
                    folder = Path.Combine(subAgentsPath, "DordeTorServiceSubAgent");
                    break;
                case ESubAgentsPath.HardwareDiagSubAgent:
                    folder = Path.Combine(subAgentsPath, @"DordeTorHardwareDiagnosticsSubAgent");
                    break;
                case ESubAgentsPath.SoftwareSubAgent:
                    folder = Path.Combine(subAgentsPath, "DordeTorSoftwareDiagnosticsSubAgent");
                    break;
                case ESubAgentsPath.DTMTransmission:
                    // The verbatim string packs several levels into one segment, so
                    // DTMTransmission with C:\Agents gives C:\Agents\DTP\Logs\DTM.Transmission.
                    // These cases depend on backslash separators.
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTM.Transmission");
                    break;
                case ESubAgentsPath.DTPDataManager:
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTP.DataManager.SubAgent");
                    break;
                case ESubAgentsPath.DTPDiagnostics:
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTP.Diagnostics.SubAgent");
                    break;
                case ESubAgentsPath.DTPInstrumentation:
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTP.Instrumentation.SubAgent");
                    break;
                case ESubAgentsPath.DTPAnalyticsSubAgent:
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTP.Analytics.SubAgent");
                    break;
                case ESubAgentsPath.DTPUserSessionAgent:
                    folder = Path.Combine(subAgentsPath, @"DTP\Logs\DTP.Instrumentation.UserSessionAgent");
                    break;
                case ESubAgentsPath.BradburyAPISubAgent:
                    // Resolves to subAgentsPath\Torritix\Bradbury API Sub Agent. The folder name
                    // contains spaces.
                    folder = Path.Combine(subAgentsPath, @"Torritix", "Bradbury API Sub Agent");
                    break;
                case ESubAgentsPath.CoreServicesClient:
                    folder = Path.Combine(subAgentsPath, @"CoreServices.Client");
                    break;
            }

            return folder;
        }

        /// <summary>
        /// Maps a remediation log kind to a folder under ProgramDataSARemidiationDir without
        /// creating it. DeployerLog is the log folder itself, and the other two cases are its
        /// plugin and diskmgmt children. Unmatched values return null.
        /// </summary>
        public static string GetSARemediationPath(ESaRemediationPath featureName, string ProgramDataSARemidiationDir)
        {
            string folder = null;
            switch (featureName)
            {
                case ESaRemediationPath.PluginLog:
                    folder = Path.Combine(ProgramDataSARemidiationDir, "log", "plugin");
                    break;
                case ESaRemediationPath.DeployerLog:
                    folder = Path.Combine(ProgramDataSARemidiationDir, "log");
                    break;
                case ESaRemediationPath.SosInstallerToolLog:
                    folder = Path.Combine(ProgramDataSARemidiationDir, "log", "diskmgmt");
                    break;
            }
            return folder;
        }

        /// <summary>
        /// Handles only SREHashDb, which joins HashDB onto srePath. Every other EFeaurePath value
        /// returns null, even values that GetFolderPath accepts.
        /// </summary>
        public static string GetSREPath(EFeaurePath featureName, string srePath)
        {
            string folder = null;
            switch (featureName)
            {
                case EFeaurePath.SREHashDb:
                    folder = Path.Combine(srePath, "HashDB");
                    break;
            }
            return folder;
        }

        /// <summary>
        /// The .. segment climbs one level before TechnicianToolkit, and GetFullPath resolves it,
        /// so C:\ProgramData\App gives C:\ProgramData\TechnicianToolkit\Logs. A relative
        /// programDataPath is resolved against the current directory. Nothing is created on disk.
        /// </summary>
        public static string GetToolKitLogs(string programDataPath)
        {
            return Path.GetFullPath(Path.Combine(programDataPath, @"..\TechnicianToolkit", "Logs"));
        }

        /// <summary>
        /// Returns the path of an .exe file under installDir, not a folder. Only OsRecoveryPlugin,
        /// SRE and Installer are handled, and other values return null.
        /// </summary>
        public static string GetExecutableFilePath(EFeaurePath featureName, string installDir)
        {
            string folder = null;
            switch (featureName)
            {
                case EFeaurePath.OsRecoveryPlugin:
                    folder = Path.Combine(installDir, "OSRecoveryPlugin", "TorritixUpdateDordeTorPlugin.exe");
                    break;
                case EFeaurePath.SRE:
                    folder = Path.Combine(installDir, "SRE", "SRE.exe");
                    break;
                case EFeaurePath.Installer:
                    {
                        // Only the Installer case falls back to the process's current directory
                        // when installDir is null or empty. OsRecoveryPlugin and SRE pass
                        // installDir straight to Path.Combine, which throws on null.
                        if (string.IsNullOrEmpty(installDir))
                        {
                            installDir = Directory.GetCurrentDirectory();
                        }

                        // Takes the last segment of installDir so the check below can tell whether
                        // installDir already is the FrameworkAgents folder.
                        string installDirName = new DirectoryInfo(installDir).Name;
                        // This avoids doubling the folder name whether the caller passes the
                        // install root or the FrameworkAgents folder itself. The comparison
                        // ignores case. For example, C:\App\FrameworkAgents gives
                        // C:\App\FrameworkAgents\RenvoVex.exe, and C:\App gives the
                        // same path.
                        if (string.Equals("FrameworkAgents", installDirName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            folder = Path.Combine(installDir, "RenvoVex.exe");
                        }
                        else
                        {
                            folder = Path.Combine(installDir, "FrameworkAgents", "RenvoVex.exe");
                        }
                        break;
                    }
            }
            return folder;
        }
    }
}
