/*
 * Checks whether the executable behind a process ID passes certificate validation.
 * IsProcessSignedByTorritix gets the process's main-module path from
 * GetNamedPipeClientProcessFullPath, which calls psapi. It then hands an existing path to the
 * injected certificate utility. Every failure along the way ends in SignFailed or AccessDenied
 * instead of an exception.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public class CertificateUtilityExtn : ICertificateUtilityExtn
    {
        private readonly ICertificateUtility _certificateUtility;

        public CertificateUtilityExtn(ICertificateUtility certificateUtility)
        {
            _certificateUtility = certificateUtility;
        }
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CertificateUtilityExtn), InstallerConstants.InstallerLoggerPath);
        public EReturnCode IsProcessSignedByTorritix(int processId)
        {
            // Starting at SignFailed means an empty path from a failed lookup, or a file that does
            // not exist, keeps that result; only a true from ValidateFileCertificate gives
            // Success.
            EReturnCode status = EReturnCode.SignFailed;
            try
            {
                string exepath = GetNamedPipeClientProcessFullPath(processId);
                if (File.Exists(exepath))
                {
                    status = _certificateUtility.ValidateFileCertificate(exepath, null) ? EReturnCode.Success : EReturnCode.SignFailed;
                }
                Logger.Debug($"Signature validation status for module: {exepath} = {status}");
            }
            catch (Exception ex)
            {
                // Exceptions from the process lookup or handle access land here, and the last
                // Win32 error picks AccessDenied over SignFailed, so a permission problem can be
                // told apart from an unsigned file.
                status = Marshal.GetLastWin32Error() == (int)EReturnCode.AccessDenied ? EReturnCode.AccessDenied : EReturnCode.SignFailed;
                Logger.Info("Not able to verify process signature " + ex.Message);
            }
            return status;
        }
        public const int NAMEPIPE_BUFFER_SIZE = 4096;

        [DllImport("psapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, [Out] StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);
        public string GetNamedPipeClientProcessFullPath(int processId)
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(processId);
            StringBuilder builder = new StringBuilder(NAMEPIPE_BUFFER_SIZE);
            // With a null module handle the call reports the process's main executable and returns
            // the count of characters copied, so zero or less means failure; the empty string
            // returned then fails File.Exists in the caller.
            if (GetModuleFileNameEx(p.Handle, IntPtr.Zero, builder, builder.Capacity) <= 0)
            {
                Logger.Debug($"Failed to get the mainmodule path : {builder}");
                return string.Empty;
            }
            return builder.ToString();
        }
    }
}
