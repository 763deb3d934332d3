/*
 * Flows tied to renewable periods: one registration flow and four upload flows, valued 0 to 4.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ERenewablePeriodFlow
    {
        AnonymousRegistration,
        PeriodicUpload,
        AlertUpload,
        HeartBeatUpload,
        ClickFeedUpload
    }
}
