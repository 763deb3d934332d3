/*
 * Sources of an error category; None is zero and Error is 3.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ErrorCategorySource
    {
        None,
        BatteryStatus,
        NetworkStatus,
        Error
    }
}
