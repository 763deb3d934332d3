using System.Net;
using Torritix.Services.DordeTor.RenvoVex.Catalog;

namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    /// <summary>
    /// State of this installer run, shared by the window, the view models and the install steps.
    /// </summary>
    public static class ApplicationInfo
    {
        /// <summary>
        /// The process exit code; one of ApplicationConstant.ExitCode, 0 until a step fails.
        /// </summary>
        public static int ExitCode { get; set; }

        /// <summary>
        /// The first command-line argument, or noargument.
        /// </summary>
        public static string ProcessArgument { get; set; } = string.Empty;

        public static bool IsUIVisible { get; set; }
        public static string Language { get; set; } = "en";
        public static string Culture { get; set; } = "US";

        /// <summary>
        /// Brand of this machine: "aa" for the gaming brand, "dsc" otherwise; passed to patch installs.
        /// </summary>
        public static string Platform { get; set; } = string.Empty;

        /// <summary>
        /// True when the manufacturer or the OEM strings name the vendor.
        /// </summary>
        public static bool IsProperPlatform { get; set; }

        public static bool ApplicationClosed { get; set; }
        public static bool IsFinishPage { get; set; }

        /// <summary>
        /// True while the product checks have still to run before the install.
        /// </summary>
        public static bool IsCheck { get; set; }

        /// <summary>
        /// True when the worker installs the .NET Framework prerequisite.
        /// </summary>
        public static bool IsFrameWork { get; set; }

        public static bool InstallationCancelled { get; set; }
        public static bool IsRestartRequired { get; set; }
        public static bool IsNoNetworkAvailable { get; set; }
        public static bool IsMspBeingDownloaded { get; set; }

        /// <summary>
        /// True when an agent is installed already, so the run upgrades it.
        /// </summary>
        public static bool IsUpgrade { get; set; }

        /// <summary>
        /// Proxy used for downloads unless ProxyType is none.
        /// </summary>
        public static WebProxy Proxy { get; set; }
        public static EProxyType ProxyType { get; set; }

        /// <summary>
        /// The proxy the user entered or the agent handed over, as it is sent to the agent.
        /// </summary>
        public static Proxy ManualProxy { get; set; }
    }
}
