/*
 * Names 31 error categories numbered 0 to 30 in declared order, with None as 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmErrorCategory
    {
        None,
        OS,
        Battery,
        Network,
        NetworkPublic,
        Locale,
        Admin,
        Applications,
        Profile,
        Firewall,
        RestartMigration,
        MandatoryStop,
        RestartPC,
        ErrorCategoryNotFound,
        BatterySource,
        BatteryTarget,
        /// <summary>
        /// Values follow position, so inserting a member above shifts every later number: as
        /// declared, Error is 16 and VersionMismatchOldSA is 30.
        /// </summary>
        Error,
        NetworkSource,
        NetworkTarget,
        ContinueMigration,
        Discard,
        Undefined,
        UnauthenticatedNetwork,
        EraseStartedSourcePC,
        CriticalErrorAfterMigration,
        RetryNetworkTarget,
        RetryNetworkSource,
        VersionMismatchOldDDA,
        CloseApplicationsRetry,
        ApplicationsRetry,
        VersionMismatchOldSA,
    }
}
