/*
 * Names 18 message fields numbered 0 to 17 in declared order; Precheck is 0 and the default, and
 * DisplayErrorCode is 17.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmReqMsg
    {
        Precheck,
        Success,
        Cancel,
        Close,
        PreCheckSuccess,
        Applications,
        ErrorType,
        OldPCProfile,
        NewPCProfile,
        NetworkName,
        ExtendedPrecheckStatus,
        MigrationStatus,
        Migration,
        Completed,
        InProgress,
        Cancelled,
        Failed,
        DisplayErrorCode,
    }
}
