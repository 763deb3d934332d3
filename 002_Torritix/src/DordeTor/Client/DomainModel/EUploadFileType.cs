/*
 * Kinds of uploaded file; None is zero, then Collection is 1 through Patch at 6.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EUploadFileType
    {
        None,
        Collection,
        ClickFeed,
        DebugLogs,
        UserFiles,
        Full,
        Patch
    }
}
