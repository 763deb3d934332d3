/*
 * Finds the process at the other end of a named pipe through kernel32 calls and checks that
 * process through the injected certificate utility. The server side asks for the client's process
 * id and the client side asks for the server's, then each passes that id to
 * IsProcessSignedByTorritix. Each method logs and swallows any exception and returns its default
 * result. The default is SignFailed for the client check, Unknown for the server check and false
 * for the msiexec exclusion.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;

namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{

    /// <summary>
    /// CommunicationPipeSignatureVerifier which has the functions to verifies name pipe signatures
    /// </summary>
    public class CommunicationPipeSignatureVerifier : ICommunicationPipeSignatureVerifier
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeSignatureVerifier), InstallerConstants.InstallerLoggerPath);
        private readonly ICertificateUtilityExtn _certificateUtilityExtn;
        /// <summary>
        /// The expected client path is the Windows folder joined with syswow64 and msiexec.exe, and
        /// CanExcludeMsiTorritixSignValidation compares against it.
        /// </summary>
        private readonly string msiExecLocationFor64Bit = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "syswow64", "msiexec.exe");
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeServerProcessId(IntPtr Pipe, out uint ClientProcessId); //Import the method to fetch the Pid of server pipe.
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeClientProcessId(IntPtr Pipe, out uint ClientProcessId);//Import the method to fetch the Pid of client pipe.

        public CommunicationPipeSignatureVerifier(ICertificateUtilityExtn certificateUtilityExtn)
        {
            _certificateUtilityExtn = certificateUtilityExtn;
        }

        /// <inheritdoc/>
        public EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream pipeServer)
        {
            // Stays SignFailed when the pipe is null, the id lookup reports failure, or an
            // exception is thrown.
            var returnCode = EReturnCode.SignFailed;
            if (pipeServer == null)
            {
                return returnCode;
            }
            try
            {
                var clientPID = 0U;

                // An invalid pipe handle is passed as IntPtr.Zero. When the call returns false, no
                // signature check is made and the result stays SignFailed.
                if (GetNamedPipeClientProcessId((!pipeServer.SafePipeHandle.IsInvalid ? pipeServer.SafePipeHandle.DangerousGetHandle() : IntPtr.Zero), out clientPID))
                {
                    // The unsigned process id is cast to int for the certificate utility.
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix((int)clientPID);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while verifying namepipe client Certificate : " + ex.Message);
            }
            return returnCode;
        }

        /// <inheritdoc/>
        public EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream)
        {
            // Unlike the client check, a null stream or a failed id lookup leaves the result as
            // Unknown rather than SignFailed.
            EReturnCode returnCode = EReturnCode.Unknown; //returncode is initialized as unknown
            if (pipeStream == null)
            {
                return returnCode;
            }
            try
            {
                uint serverPID;

                if (GetNamedPipeServerProcessId((!pipeStream.SafePipeHandle.IsInvalid ? pipeStream.SafePipeHandle.DangerousGetHandle() : IntPtr.Zero), out serverPID))
                {
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix((int)serverPID); //Check if the server process is signed by Torritix
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception while verifying Namepipe client certificate : " + ex.Message);
            }
            return returnCode;
        }

        /// <inheritdoc/>
        public bool CanExcludeMsiTorritixSignValidation(NamedPipeServerStream pipeServer)
        {
            try
            {
                // Returns true only when the lookup succeeds and the client's executable path
                // matches the msiexec path.
                if (GetNamedPipeClientProcessId((!pipeServer.SafePipeHandle.IsInvalid ? pipeServer.SafePipeHandle.DangerousGetHandle() : IntPtr.Zero), out uint clientPID))
                {
                    // If the utility returns null, the null-conditional chain keeps it null.
                    // string.Equals then compares null with a non-null path and gives false.
                    var clientProcessPath = _certificateUtilityExtn.GetNamedPipeClientProcessFullPath((int)clientPID)?.ToLowerInvariant()?.Trim();
                    // The comparison ignores case, so the path only has to match msiexec.exe under
                    // syswow64, whatever its casing.
                    return string.Equals(clientProcessPath, msiExecLocationFor64Bit, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while reading client byte stream:" + ex.Message);
            }
            return false;
        }
    }
}
