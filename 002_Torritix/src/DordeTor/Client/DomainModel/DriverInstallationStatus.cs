/*
 * Names four install outcomes with explicit values 1 to 4, so the default value 0 matches none of
 * them.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum DriverInstallationStatus
    {
        Success = 1,
        Failed = 2,
        Restart = 3,
        Manual = 4,
    }
}
