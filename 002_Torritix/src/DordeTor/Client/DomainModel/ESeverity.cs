/*
 * Severity levels where None is zero and higher values mean lower severity, e.g. CRITICAL is 1 and
 * LOW is 3.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ESeverity
    {
        None,
        CRITICAL,
        MAJOR,
        LOW
    }
}
