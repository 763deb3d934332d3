/*
 * Decides whether the current machine is a supported platform by reading a processor ID through
 * WMI and a system ID from raw SMBIOS data, then matching both against platform entries in a JSON
 * config file. DishaSupport drives the check: IsDishaSupported gathers the two IDs (or takes test
 * values), loads and caches the platform list, and maps outcomes and failures onto ErrorCodes.
 * SMBIOSdata must be called in order: GetRawData fills a byte buffer, GetTables splits it into
 * SMBIOStable records, then GetSystemId reads the ID from a type 208 table. Logger appends
 * diagnostics to a text file beside the running assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.IO;
using Newtonsoft.Json;
using System.ComponentModel;

namespace DishaSupported
{
    public class PlatformInfo
    {
        public string PlatformName;
        public List<string> CpuIDs;
        public List<string> SystemIDs;

        /// <summary>
        /// The hash is taken from the name and both lists joined with commas, so it depends on list
        /// contents and their order.
        /// </summary>
        public override int GetHashCode()
        {
            return
                (PlatformName + "," + string.Join(",", CpuIDs) + "," + string.Join(",", SystemIDs)).GetHashCode();
        }

        /// <summary>
        /// Equality compares only hash codes, so two entries with the same name and the same lists
        /// in the same order count as equal, and any object whose hash matches does too.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return obj != null && GetHashCode() == obj.GetHashCode();
        }

    }

    public class DishaSupport
    {
        /// <summary>
        /// Filled on the first successful IsDishaSupported run and reused afterwards, so later
        /// edits to the config file are not seen by this instance.
        /// </summary>
        List<PlatformInfo> _platforms;
        /// <summary>
        /// A relative default, resolved against the current working directory; the constructor logs
        /// the full resolved path either way.
        /// </summary>
        string _filePath = @"..\..\..\DISHASupportPlatforms.json";

        public DishaSupport(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                _filePath = filePath;
                Logger.Write("Config File Path : " + Path.GetFullPath(_filePath));
            }
            else
            {
                Logger.Write("Choosing Default Config File Path : " + Path.GetFullPath(_filePath));
            }
        }
        /// <summary>
        /// Reads the file on every call, flattens every platform's CpuIDs, sorts and removes
        /// duplicates; any failure is logged and yields an empty list.
        /// </summary>
        public List<string> GetSupportedCpuIDs()
        {
            try
            {
                return
                    JsonConvert.DeserializeObject<List<PlatformInfo>>(File.ReadAllText(_filePath))
                        .SelectMany(platform => platform.CpuIDs).OrderBy(id => id).Distinct()
                        .ToList();
            }
            catch (Exception ex)
            {
                Logger.Write("GetSupportedCpuIDs => Error: " + ex.Message);
                return new List<string>();
            }
        }
        /// <summary>
        /// Returns the ProcessorId of the first instance only, or null when there are none;
        /// failures are logged and rethrown as an exception whose message is "wmi", which
        /// IsDishaSupported maps to WmiException.
        /// </summary>
        public string GetSystemCpuID()
        {
            var wmiClass = "win32_processor";
            try
            {
                using (var processorClass = new ManagementClass(wmiClass))
                using (var objCol = processorClass.GetInstances())
                {
                    foreach (var obj in objCol)
                    {
                        return (obj.Properties["ProcessorId"]?.Value.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write($"Error in {nameof(GetSystemCpuID)}() => Class : '{wmiClass}'{Environment.NewLine}{ex}");
                throw new Exception("wmi");
            }
            return null;
        }
        /// <summary>
        /// Yields an empty string when there are no tables or on any failure, including a missing
        /// type 208 table, because FirstOrDefault then passes null and GetSystemId throws.
        /// </summary>
        public string GetSystemId()
        {
            try
            {
                var smbiosData = new SMBIOSdata();
                smbiosData.GetRawData();
                smbiosData.GetTables();

                if (smbiosData.SmBiosTables != null &&
                    smbiosData.SmBiosTables.Any())

                {
                    return smbiosData.GetSystemId(
                        smbiosData.SmBiosTables.FirstOrDefault(x => x.TableType == 208));
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Error Occured while getting systemId from BIOS" + ex.Message);
            }
            return string.Empty;
        }

        public ErrorCodes IsDishaSupported(bool defaultSupportFlag, bool testMode = false, string cpuId = "", string systemId = "")
        {
            // A true flag skips detection and the config file entirely.
            if(defaultSupportFlag)
                return  ErrorCodes.Supported;
            try
            {
                // Both IDs are read before the file check, so a WMI failure reports WmiException
                // even when the config file is missing.
                var systemIdToCheck = testMode ? systemId : GetSystemId();
                var cpuIdToCheck = testMode ? cpuId : GetSystemCpuID();

                if (!File.Exists(_filePath))
                    return ErrorCodes.ConfigFileNotFound;

                // An empty ID would be contained in every listed SystemID and so match any
                // platform; "#" stands in to prevent that.
                if (string.IsNullOrWhiteSpace(systemIdToCheck))
                    systemIdToCheck = "#";

                if (string.IsNullOrEmpty(cpuIdToCheck))
                    cpuIdToCheck = "#";

                _platforms = _platforms ??
                             JsonConvert.DeserializeObject<List<PlatformInfo>>(File.ReadAllText(_filePath));
                var result = _platforms.Any(platform => IsPlatformSupported(platform, cpuIdToCheck, systemIdToCheck))
                        ? ErrorCodes.Supported : ErrorCodes.NotSupported;

                Logger.Write($"{nameof(IsDishaSupported)} CpuID: {cpuIdToCheck}, SystemID: {systemIdToCheck}, Result: {result}");
                return result;
            }
            catch (Exception ex)
            {
                // Any exception whose message contains "wmi" maps here, not only the one
                // GetSystemCpuID throws.
                if (ex.Message.Contains("wmi"))
                    return ErrorCodes.WmiException;
                var message = "Error in IsDishaSupported() => " + ex.Message;
                Logger.Write(message);
                return ErrorCodes.UnKnownException;
            }
        }

        /// <summary>
        /// A platform matches if the CPU ID ends with a listed CpuID and a listed SystemID contains
        /// the system ID (both ignoring case), or if one list is empty and the other matches.
        /// Example: CpuIDs ["abc"], SystemIDs [] accepts CPU "00ABC" whatever the system ID; an
        /// entry with both lists empty never matches.
        /// </summary>
        bool IsPlatformSupported(PlatformInfo platform, string cpuIdToCheck, string systemIdToCheck)
        {
            if ((platform.CpuIDs.Any(cpuId => cpuIdToCheck.EndsWith(cpuId, StringComparison.OrdinalIgnoreCase)) &&
                platform.SystemIDs.Any(
                    sysId => sysId.ToLower().Contains(systemIdToCheck.ToLower()))) ||
                (!platform.CpuIDs.Any() &&
                 platform.SystemIDs.Any(sysId => sysId.ToLower().Contains(systemIdToCheck.ToLower()))) ||
                (!platform.SystemIDs.Any() && platform.CpuIDs.Any(cpuId => cpuIdToCheck.EndsWith(cpuId, StringComparison.OrdinalIgnoreCase))))
                return true;
            return false;
        }
    }

    public static class Logger
    {
        /// <summary>
        /// Computed once, so the log always lands beside the executing assembly regardless of
        /// working directory.
        /// </summary>
        static string _currentLocationPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Opens the file in append mode per call, so each message is written out immediately; a
        /// write failure is swallowed apart from a console note.
        /// </summary>
        public static void Write(string logMessage)
        {
            try
            {
                using (var reportFile = new StreamWriter(_currentLocationPath + "\\DishaSupport-log.txt", true))
                {
                    reportFile.WriteLine("Log Time : " + DateTime.Now.ToShortDateString() + " " +
                                         DateTime.Now.ToShortTimeString() + " => " + logMessage + Environment.NewLine);
                    reportFile.Close();
                }
            }
            catch
            {
                Console.WriteLine("Unable to Log....");
            }
        }
    }
    public class SMBIOStable
    {
        public Byte TableType { get; set; }
        public Byte FormattedSectionLength { get; set; }
        public Byte[] FormattedSection { get; set; }
        public Byte[] UnformattedSection { get; set; }
        public string[] FormatedStringValues { get; set; }

        /// <summary>
        /// Arrays start empty so readers never meet null, even for tables without strings.
        /// </summary>
        public SMBIOStable()
        {
            FormattedSection = new byte[0];
            UnformattedSection = new byte[0];
            FormatedStringValues = new string[0];
        }
    }

    public class SMBIOSdata
    {
        Byte[] _smBiosRawData;

        public List<SMBIOStable> SmBiosTables { get; set; }

        public SMBIOSdata()
        {
            _smBiosRawData = new byte[0];
            SmBiosTables = new List<SMBIOStable>();
        }

        /// <summary>
        /// Queries the local root\WMI namespace; if several objects come back, the last non-null
        /// SMBiosData wins, and if none do the buffer stays empty and GetTables adds nothing.
        /// </summary>
        public void GetRawData()
        {
            var mScope = new ManagementScope("\\\\127.0.0.1\\root\\WMI");
            mScope.Connect();
            var oQuery = new ObjectQuery("SELECT * FROM MSSmBios_RawSMBiosTables");
            using (var mSearcher = new ManagementObjectSearcher(mScope, oQuery))
            using (var mObjectCollection = mSearcher.Get())
            {
                foreach (var o in mObjectCollection)
                {
                    if (o["SMBiosData"] != null) _smBiosRawData = (byte[])o["SMBiosData"];
                }
            }
        }

        /// <summary>
        /// Each record starts with its type byte and a length byte that counts the whole formatted
        /// section from the type byte on; strings follow until a double zero. Example: type at 0,
        /// length 16 gives formatted bytes 0..15; zeros at 20 and 21 give strings from bytes
        /// 16..19, and the next record starts at 22.
        /// </summary>
        public void GetTables()
        {
            var i = 0;
            while (i < _smBiosRawData.Length)
            {
                var smBiosTable = new SMBIOStable();
                smBiosTable.TableType = _smBiosRawData[i];
                smBiosTable.FormattedSectionLength = _smBiosRawData[i + 1];
                smBiosTable.FormattedSection = _smBiosRawData.Skip(i).Take(smBiosTable.FormattedSectionLength).ToArray();
                var j = i + smBiosTable.FormattedSectionLength;
                while (true)
                {
                    // Two consecutive zero bytes end a record's string area; the scan starts right
                    // after the formatted section.
                    if (_smBiosRawData[j] == 0 && _smBiosRawData[j + 1] == 0)
                    {
                        smBiosTable.UnformattedSection = _smBiosRawData.Skip(i + smBiosTable.FormattedSectionLength).Take(j - i - smBiosTable.FormattedSectionLength).ToArray();
                        i = j + 2;
                        break;
                    }
                    j++;
                }

                // Split on the zero byte, so each string becomes one element and the trailing
                // terminator adds an empty one.
                if (smBiosTable.UnformattedSection.Length != 0)
                    smBiosTable.FormatedStringValues =
                        System.Text.Encoding.ASCII.GetString(smBiosTable.UnformattedSection).Split('\0');

                SmBiosTables.Add(smBiosTable);
            }
        }

        /// <summary>
        /// Throws for null or any table type other than 208.
        /// </summary>
        public string GetSystemId(SMBIOStable table)
        {
            if (table == null || table.TableType != 208)
                throw new Exception("System Id is not present in given table");

            string systemId = string.Empty;
            
            if (table.FormattedSection.Length > 6)
            {
                // When byte 6 is 254 the ID is byte 9 in hex followed by byte 8 padded to two
                // digits: 0x01 and 0x0A give "10A". Otherwise it is byte 6 padded, so 0x05 gives
                // "05".
                if (table.FormattedSection[6] == 254)
                {
                    string shortHex = table.FormattedSection[9].ToString("X");
                    systemId = shortHex;

                    shortHex = table.FormattedSection[8].ToString("X");
                    systemId += shortHex.Length == 1 ? "0" + shortHex : shortHex;
                }
                else
                {
                    string shortHex = table.FormattedSection[6].ToString("X");
                    systemId = shortHex.Length == 1 ? "0" + shortHex : shortHex;
                }
            }
            return systemId;
        }
    }

    /// <summary>
    /// Values are implicit, numbered 0 to 4 in declaration order; the Description attributes carry
    /// display text.
    /// </summary>
    public enum ErrorCodes
    {
        [Description("Disha Supported By Platform")]

        Supported,
        [Description("Disha Not Supported By Platform")]
        NotSupported,
        [Description("WMI Exception Occured while Collecting CPU ID")]
        WmiException,
        [Description("Configuration .json File Not Found in the Specified Location")]
        ConfigFileNotFound,
        [Description("UnKonown Exception Occured")]
        UnKnownException
    }
}
