using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// This machine and the installed agent: files, registry, and requests to the agent over its
    /// named pipe. A request is a ClientRequest in JSON; the agent's reply text is returned as it
    /// is, and empty when the agent cannot be reached.
    /// </summary>
    public static class SystemUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(SystemUtility), string.Empty);

        private const int PipeConnectTimeout = 5000;

        public static bool Is64Bit
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Sends a request to the agent and returns its reply, or empty when it fails.
        /// </summary>
        public static string InvokeNamePipeClient(string methodName, string data)
        {
            try
            {
                var request = new ClientRequest
                {
                    RequestType = methodName,
                    RequestArguments = new System.Collections.Generic.List<Arguments> { new Arguments { Key = methodName, Value = data } }
                };
                using (var pipe = new NamedPipeClientStream(".", ApplicationConstant.CommunicationPipeServer, PipeDirection.InOut))
                {
                    pipe.Connect(PipeConnectTimeout);
                    pipe.ReadMode = PipeTransmissionMode.Message;
                    var message = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(request));
                    pipe.Write(message, 0, message.Length);
                    pipe.Flush();

                    var reply = new StringBuilder();
                    var buffer = new byte[ApplicationConstant.NAMEPIPE_BUFFER_SIZE];
                    do
                    {
                        var read = pipe.Read(buffer, 0, buffer.Length);
                        reply.Append(Encoding.UTF8.GetString(buffer, 0, read));
                    }
                    while (!pipe.IsMessageComplete);
                    return reply.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Request " + methodName + " to the agent failed", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Takes the proxy the user set in the agent, so downloads go through it.
        /// </summary>
        public static void GetExistingSettingsFromDB()
        {
            try
            {
                var reply = InvokeNamePipeClient(ApplicationConstant.GetInstallerInitialSettings, string.Empty);
                if (string.IsNullOrEmpty(reply) || reply.ToLowerInvariant().Contains("error"))
                {
                    return;
                }
                var serializer = new JavaScriptSerializer();
                var settings = serializer.Deserialize<ClientRequest>(reply);
                var userProxy = settings?.Response?.Where(argument => argument.Key == "UserProxy").Select(argument => argument.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(userProxy))
                {
                    return;
                }
                var proxy = serializer.Deserialize<Proxy>(userProxy);
                ApplicationInfo.ManualProxy = proxy;
                ApplicationInfo.Proxy = new WebProxy("http://" + proxy.ProxyAddress + ":" + proxy.ProxyPort, false, null,
                    proxy.IsAuthenticationRequired ? new NetworkCredential(proxy.ProxyUserName, proxy.ProxySecretCode, proxy.ProxyDomain) : null);
                ApplicationInfo.ProxyType = Catalog.EProxyType.userproxy;
            }
            catch (Exception ex)
            {
                Logger.Error("Reading the agent's settings failed", ex);
            }
        }

        /// <summary>
        /// An automatic update runs only with administrative rights and when the user has not
        /// turned the privacy settings down; otherwise the process ends with the matching code.
        /// </summary>
        public static void CheckPreRequisiteAutoUpdate()
        {
            bool isPrivacyAccepted;
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.adminaccessnotgranted;
            }
            else if (bool.TryParse(InvokeNamePipeClient(ApplicationConstant.GetPrivacySettings, string.Empty), out isPrivacyAccepted) && !isPrivacyAccepted)
            {
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.privacySettingsNotAccepted;
            }
            else
            {
                return;
            }
            Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
            Environment.Exit(ApplicationInfo.ExitCode);
        }

        /// <summary>
        /// True when the agent says its UI is open.
        /// </summary>
        public static bool CheckIfSAUIIsVisible()
        {
            bool isVisible;
            return bool.TryParse(InvokeNamePipeClient(ApplicationConstant.IsDordeTorUiRunning, string.Empty), out isVisible) && isVisible;
        }

        /// <summary>
        /// Starts the agent's UI on its home page.
        /// </summary>
        public static void LaunchDordeTorUI()
        {
            try
            {
                var uiPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + ApplicationConstant.DordeTorBinPath + "\\" + ApplicationConstant.DordeTorUIExe;
                Process.Start(uiPath, ApplicationConstant.LaunchComamnd);
            }
            catch (Exception ex)
            {
                Logger.Error("Launching the DordeTor UI failed", ex);
            }
        }

        /// <summary>
        /// Marks the EULA accepted for the agent, as eSupport runs have it accepted on the site.
        /// </summary>
        public static void GenerateEulaKeyForESupport()
        {
            try
            {
                using (var agentKey = Registry.LocalMachine.CreateSubKey(ApplicationConstant.RegistrySAAKeyLocalMachine))
                {
                    agentKey.SetValue(ApplicationConstant.IsEulaAccepted, ApplicationConstant.isEulaAccepted, RegistryValueKind.String);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Writing the EULA key failed", ex);
            }
        }
    }
}
