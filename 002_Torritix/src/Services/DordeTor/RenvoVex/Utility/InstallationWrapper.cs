using System.Collections.Generic;
using Torritix.DordeTor.Client.RenvoVex.Utility;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// Reads properties of this computer (WMI Win32_ComputerSystem).
    /// </summary>
    public class InstallationWrapper : IInstallationWrapper
    {
        public Dictionary<string, object> GetSystemComponents(IEnumerable<string> keys)
        {
            return CheckPlatformUtility.GetSystemComponents(keys);
        }
    }
}
