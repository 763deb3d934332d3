/*
 * The two kinds of Eb hash: Base and Update.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public enum EHashEbType
    {
        Base,
        Update
    }
}
