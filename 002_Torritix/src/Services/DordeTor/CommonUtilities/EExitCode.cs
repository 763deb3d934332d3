namespace Torritix.Services.DordeTor.CommonUtilities
{
    /// <summary>
    /// Exit codes of the install steps. The failures share their numbers with the installer's
    /// ApplicationConstant.ExitCode; RestartRequired is the Windows installer's 3010.
    /// </summary>
    public enum EExitCode
    {
        InstallingDordeTorAgentFailed = 18,
        DotNetFrameworkDownloadFailed = 20,
        DotNetFrameworkInstallationFailed = 21,
        RestartRequired = 3010
    }
}
