/*
 * Describes where auto-update gets its server URL, temporary download path and file names; only
 * FtpServerUrl can be set.
 */
using Unity;

namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
	public interface IAutoUpdateSettings
	{
		string FtpServerUrl { get; set; }
		string TemporaryDownloadPath { get; }
		string CatalogFileName { get; }
		string CompressedCatalogFileName { get; }
		string DordeTorAgentExeFileName { get; }
		string HashDbCatalogFileName { get; }
	}
}
