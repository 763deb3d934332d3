/*
 * Possible end states of a toast notification; Unknown comes first, so it is the default value 0.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Specifies ToastStatus values
    /// </summary>
    public enum ToastStatus
    {
        Unknown,
        NotShown,
        Expired,
        Closed,
        NotificationClicked,
        SecondaryButtonClicked
    }
}
