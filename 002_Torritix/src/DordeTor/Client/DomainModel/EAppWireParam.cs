/*
 * Names eight parameters numbered 0 to 7 in declared order; None is 0, so it is the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EAppWireParam
    {
        None,
        BringWindowToFront,
        IsIdleAndStateCheck,
        OpenFile,
        IsSystemisNotInMeteredConnection,
        ShowBannerCheck,
        UserNotificationState,
        CheckIdleTime
    }
}
