/*
 * Names alert resolution types 0 to 3, with None as 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EAlertResolutionType
    {
        None,
        FA,
        TDP,
        PDP
    }
}
