/*
 * Names eight add-on action steps, numbered 0 to 7 in declared order, DoValidation first.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum AddOnActionType
    {
        DoValidation,
        GetCampaignType,
        DoAction,
        ExecuteAction,
        GetNotificationBehavior,
        TakeOverNotificationDetails,
        PostAction,
        FrameworkInput
    }
}
