/*
 * Result codes for the signing checks; Success is 0 and Unknown is -1.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public enum EReturnCode
    {
        Unknown = -1,
        SignFailed = 1,
        AccessDenied = 5,
        Success = 0,
    }
}
