/*
 * Names four proxy choices; Dummy, listed first, holds the default value zero.
 */
namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    public enum EProxyOption
    {
        Dummy,
        Default,
        Manual,
        Direct,
    }
}
