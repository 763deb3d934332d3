/*
 * Names ten alert service types numbered 0 to 9; None is 0 and the default, and Depot is 9.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EAlertServiceType
    {
        None,
        PartsOnly,
        PartsandLabor,
        MailIn,
        CarryIn,
        CollectandReturn,
        LaborOnly,
        Other,
        ReturnToBase,
        Depot
    }
}
