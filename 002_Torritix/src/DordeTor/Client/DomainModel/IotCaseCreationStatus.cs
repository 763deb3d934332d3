/*
 * Case creation outcomes with explicit values 0 to 3; UnKnown is the zero default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum IotCaseCreationStatus
    {
        UnKnown = 0,
        Success = 1,
        Failed = 2,
        Cancelled = 3
    }
}
