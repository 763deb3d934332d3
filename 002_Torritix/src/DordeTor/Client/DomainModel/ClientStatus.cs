/*
 * Names three client states; Active is 0, so an unset field of this type reads Active.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ClientStatus
    {
        Active,
        Registered,
        Deregistered
    }
}
