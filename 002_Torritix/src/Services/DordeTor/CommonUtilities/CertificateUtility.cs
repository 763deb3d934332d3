/*
 * Decides whether a file is acceptably signed. WinVerifyTrust first checks the Authenticode
 * signature, with no UI and revocation checks over the whole chain. Only then is the signer
 * certificate read from the file. Its subject is matched against a given subject exactly, ignoring
 * case, or, when none is given, its common name is searched for a default signer. Both steps sit
 * in one catch, so any exception gives false.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Torritix.Services.DordeTor.Logger;

namespace Torritix.Services.DordeTor.CommonUtilities
{
    /// <summary>
    /// Checks the Authenticode signature of a file (Windows wintrust.dll) and its signer.
    /// </summary>
    public static class CertificateUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CertificateUtility), string.Empty);

        /// <summary>
        /// Signers accepted when no subject is given: the vendor signs the catalog and the agent,
        /// Microsoft the .NET Framework installer (the installer's CNKeyWord).
        /// </summary>
        private static readonly string[] DefaultSigners = { "Torritix", "Microsoft" };

        /// <summary>
        /// True when the file's signature is valid and its signer's subject is the given one, or,
        /// for a null subject, has a common name of one of the default signers. Any failure gives
        /// false.
        /// </summary>
        public static bool ValidateCertificateSignatureAndSubject(string fileName, string subject)
        {
            try
            {
                if (!IsSignatureValid(fileName))
                {
                    Logger.Info("Signature is not valid: " + fileName);
                    return false;
                }
                // CreateFromSignedFile reads the signer certificate from the file; wrapping it in
                // X509Certificate2 gives access to GetNameInfo.
                var certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(fileName));
                if (subject != null)
                {
                    return string.Equals(certificate.Subject, subject, StringComparison.OrdinalIgnoreCase);
                }
                var commonName = certificate.GetNameInfo(X509NameType.SimpleName, false) ?? string.Empty;
                // The match is on a substring, so a common name such as "Microsoft Corporation"
                // passes because it contains "Microsoft".
                return DefaultSigners.Any(signer => commonName.IndexOf(signer, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            catch (Exception ex)
            {
                Logger.Error("Validating the certificate of " + fileName + " failed", ex);
                return false;
            }
        }

        private static bool IsSignatureValid(string fileName)
        {
            var fileInfo = new WinTrustFileInfo
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)),
                pcwszFilePath = fileName
            };
            // WinTrustData reaches the file info only through the pFile pointer, so it has to live
            // in unmanaged memory. The finally frees that memory even when verification throws.
            var fileInfoPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            try
            {
                // false, because the freshly allocated block holds no earlier structure whose
                // pointers would need freeing.
                Marshal.StructureToPtr(fileInfo, fileInfoPointer, false);
                var data = new WinTrustData
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData)),
                    dwUIChoice = 2,            // WTD_UI_NONE
                    fdwRevocationChecks = 1,   // WTD_REVOKE_WHOLECHAIN
                    dwUnionChoice = 1,         // WTD_CHOICE_FILE
                    pFile = fileInfoPointer,
                    dwStateAction = 0          // WTD_STATEACTION_IGNORE
                };
                // A window handle of -1 (INVALID_HANDLE_VALUE) asks for no user interaction. Only
                // a return of 0 counts as valid; any other status, such as for a revoked
                // certificate, gives false.
                return WinVerifyTrust(new IntPtr(-1), ActionGenericVerifyV2, data) == 0;
            }
            finally
            {
                Marshal.FreeHGlobal(fileInfoPointer);
            }
        }

        /// <summary>
        /// WINTRUST_ACTION_GENERIC_VERIFY_V2, which selects Authenticode verification.
        /// </summary>
        private static readonly Guid ActionGenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, WinTrustData pWVTData);

        /// <summary>
        /// Mirrors the native WINTRUST_FILE_INFO field for field; cbStruct tells the API which
        /// layout it is given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// A class rather than a struct, so passing it by value marshals it as the pointer to
        /// WINTRUST_DATA that the API expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureInfo;
        }
    }
}
