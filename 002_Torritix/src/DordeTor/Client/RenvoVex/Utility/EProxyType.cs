/*
 * Proxy modes: no proxy, a manual proxy, or the user's proxy.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public enum EProxyType
    {
        none, manual, userproxy
    }
}
