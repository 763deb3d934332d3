/*
 * Keys for session identifiers: nine members valued 0 to 8 in declared order.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum SessionIdKey
    {
        ES,
        SA,
        SC,
        TK,
        NF,
        OC,
        ED,
        TD,
        RM

    }
}
