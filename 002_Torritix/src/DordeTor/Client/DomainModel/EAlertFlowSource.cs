/*
 * Names five alert sources, numbered 0 to 4; OnDemandScan is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EAlertFlowSource
    {
        OnDemandScan,

        DDV,

        ScheduledScan,

        Enqueue,

        ManualCase
    }
}
