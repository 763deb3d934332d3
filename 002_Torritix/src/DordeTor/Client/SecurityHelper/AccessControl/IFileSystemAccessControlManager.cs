/*
 * Contract for opening a folder to everyone, limiting it to administrators or checking its
 * permissions; the last two take paths to exclude, and all three return a status code.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.SecurityHelper.AccessControl
{
    public interface IFileSystemAccessControlManager
    {
        EAccessRuleStatusCode SetFolderPermissionToEveryone(string folderPath);

        EAccessRuleStatusCode SetFolderPermissionToAdministrator(string folderPath, List<string> excludePaths);

        EAccessRuleStatusCode CheckFolderPermission(string folderPath, List<string> excludePaths);
    }
}
