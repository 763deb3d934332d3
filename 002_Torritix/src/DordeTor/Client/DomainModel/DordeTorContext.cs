/*
 * Contexts a DordeTor client can run in; Unknown is zero, so unset values read as Unknown.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum DordeTorContext
    {
        Unknown,

        Consumer,

        Commercial,

        AnonymousCommercial
    }
}
