/*
 * Notification origins: built in, add-on or external; InBuilt is the zero default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum NotificationType
    {
        InBuilt,

        AddOn,

        External
    }
}
