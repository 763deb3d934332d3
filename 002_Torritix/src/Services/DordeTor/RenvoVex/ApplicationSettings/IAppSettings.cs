/*
 * Exposes the auto-update settings as one settable property of the application settings.
 */
using Torritix.Services.DordeTor.RenvoVex.Catalog;

namespace Torritix.Services.DordeTor.RenvoVex.ApplicationSettings
{
    public interface IAppSettings
    {
        IAutoUpdateSettings AutoUpdateSettings { get; set; }
    }
}
