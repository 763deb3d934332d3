/*
 * Names four compatibility progress states 0 to 3; None is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECdmCompatibilityStatus
    {
        None,
        Started,
        Progress,
        Completed
    }
}
