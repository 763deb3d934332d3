/*
 * Names three activity kinds; None is 0, so it is the default value.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ActivityType
    {
        None,
        WindowsUpdate,
        ConferenceCall,
    }
}
