/*
 * Outcomes of folder permission work, with Success first and the specific kinds of failure after
 * it.
 */
namespace Torritix.DordeTor.Client.SecurityHelper.AccessControl
{
    public enum EAccessRuleStatusCode
    {
        Success,
        Error,
        DirectoryNotFound,
        JunctionDetected,
        ChangeOwnershipError,
        ImproperAcl,
    }
}
