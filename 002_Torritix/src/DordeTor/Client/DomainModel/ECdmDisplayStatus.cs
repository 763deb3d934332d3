/*
 * Names two display states: Processed is 0 and the default, and NotProcessed is 1.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmDisplayStatus
    {
        Processed,
        NotProcessed
    }
}
