/*
 * Picks either a direct connection or a manually set proxy; Direct is the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EProxyOption
    {
        Direct,
        Manual,
    }
}
