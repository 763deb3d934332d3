/*
 * Names two members: DateTime is 0 and the default, and BSODs is 1.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EBsodScan
    {
        DateTime,
        BSODs
    }
}
