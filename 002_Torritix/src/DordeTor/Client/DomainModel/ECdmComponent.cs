/*
 * Names three components 0 to 2; Migration is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmComponent
    {
        Migration,
        Backup,
        Wipe
    }
}
