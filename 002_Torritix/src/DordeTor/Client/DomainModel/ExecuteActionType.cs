/*
 * Kinds of action to execute; OpenURL is zero and so is the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ExecuteActionType
    {
        OpenURL,

        RunCommand,

        Execute,

        DownloadAndInstall,
    }
}
