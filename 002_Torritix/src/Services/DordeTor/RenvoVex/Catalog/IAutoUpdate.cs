/*
 * Declares the catalog-side enums and the IAutoUpdate contract, which installs or updates the
 * agent and the .NET Framework and reports the outcome as an EErrorCode. Both agent methods also
 * hand back a DordeTorAgentConfiguration and an integer install error code through out parameters,
 * so callers must supply variables for both even when only the return code matters.
 */
using Torritix.Services.DordeTor.DomainModel.Generated;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
	public enum EProxyType
	{
		none, manual, userproxy
	}
	public enum EProjectType
	{
		Consumer, Commercial
	}
	/// <summary>
	/// None is 0, so a default EErrorCode means no error was recorded.
	/// </summary>
	public enum EErrorCode
	{
		None,
		TempDirectoryCreationFailed,
		CatalogFileDownloadFailed,
		CatalogFileCertificateValidationFailed,
		CatalogDecompressionFailed,
		DordeTorAgentHigherVersionNotAvailable,
		SupportAsssitDownloadFailed,
		DordeTorCertificateValidationFailed,
		DordeTorHashValidationFailed,
		DordeTorUpgradeFailed,
		DordeTorInstallationFailed,
		PeriodicUpdateFileDownloadFailed,
		PeriodicUpdateFileCertificateValidationFailed,
		DotNetUpdateFailed,
		DordeTorPatchUpdateFailed,
		UnKnownErrorOccurred,
		NoNetworkConnection,
		DordeTorBusy,
		FrameworkInstallationFailed,
		FrameworkDownloadFailed
	}
	public enum CNKeyWord
	{
		Torritix, Microsoft,
		None
	}

	public interface IAutoUpdate
	{
		EErrorCode InstallOrUpdateDordeTor(string installedVersionValue, string silentAutoUpdate, EProjectType projectType, out DordeTorAgentConfiguration periodicConfig, out int installErrorCode);
		EErrorCode InstallOrUpdateDordeTorAndConfiguration(string installedVersionValue, string silentAutoUpdate, EProjectType projectType,
			out DordeTorAgentConfiguration periodicConfig, out int installErrorCode);
		EErrorCode InstallOrUpdateNetFramework();
	}
}
