/*
 * Names two severities: HIGH is 0 and the default, and LOW is 1.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECaseSeverity
    {
        HIGH,
        LOW
    }
}
