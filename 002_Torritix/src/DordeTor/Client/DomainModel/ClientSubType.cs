/*
 * Names three client subtypes, numbered 0 to 2; COMMERCIALWINDOWS is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ClientSubType
    {
        COMMERCIALWINDOWS,
        COMMERCIAL,
        CONSUMER
    }
}
