/*
 * Replaceable unit types CRU and FRU, with None as the zero default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EReplacebleUnitType
    {
        None,
        CRU,
        FRU
    }
}
