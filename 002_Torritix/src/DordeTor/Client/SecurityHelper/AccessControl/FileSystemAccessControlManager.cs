/*
 * Applies and verifies folder access rules over a whole directory tree, handing each folder's ACL
 * work to an injected rule manager. Each public method returns a status code when the root folder
 * is missing instead of throwing. The two setters also catch any exception, log it and return
 * Error. The root is handled first, with its ACL made canonical before rules are set. Its
 * subfolders, found recursively, are then handled with the second argument true. The administrator
 * setter and the checker skip any subfolder whose path starts with an entry of the exclusion list,
 * compared case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.SecurityHelper.AccessControl
{
    public class FileSystemAccessControlManager : IFileSystemAccessControlManager
    {
        /// <summary>
        /// All reading and writing of ACLs goes through this collaborator.
        /// </summary>
        private readonly IFileSystemAccessRuleManager _fileSystemAccessRuleManager;

        public FileSystemAccessControlManager(IFileSystemAccessRuleManager fileSystemSecurityManager)
        {
            _fileSystemAccessRuleManager = fileSystemSecurityManager;
        }

        public EAccessRuleStatusCode SetFolderPermissionToEveryone(string folderPath)
        {
            try
            {
                // Only this method logs a missing directory; the other two just return
                // DirectoryNotFound.
                if (!Directory.Exists(folderPath))
                {
                    EventLogger.EventLogEntry("Directory not found: " + folderPath);
                    return EAccessRuleStatusCode.DirectoryNotFound;
                }
                _fileSystemAccessRuleManager.CheckAndFixCanonicalAcl(folderPath);
                _fileSystemAccessRuleManager.SetFolderAccessRulesToEveryone(folderPath);
                // Subfolders are processed concurrently in no fixed order. An exception in any
                // iteration surfaces as an AggregateException, which the catch below reports as
                // Error.
                Parallel.ForEach(
                    Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories),
                    subFolderPath => { _fileSystemAccessRuleManager.SetFolderAccessRulesToEveryone(subFolderPath, true); });
            }
            catch (Exception exception)
            {
                EventLogger.EventLogEntry("Error occurred while setting permission to everyone." + "| Error: " + exception.Message);
                return EAccessRuleStatusCode.Error;
            }
            return EAccessRuleStatusCode.Success;
        }

        public EAccessRuleStatusCode SetFolderPermissionToAdministrator(string folderPath, List<string> excludePaths)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return EAccessRuleStatusCode.DirectoryNotFound;
                }
                _fileSystemAccessRuleManager.CheckAndFixCanonicalAcl(folderPath);
                _fileSystemAccessRuleManager.SetFolderAccessRulesToAdministratorAndSystem(folderPath);
                // Only ChangeOwnershipError stops the method here, leaving every subfolder
                // untouched. Any other status from the ownership call lets processing continue.
                if (_fileSystemAccessRuleManager.SetOwnershipToAdministrator(folderPath) == EAccessRuleStatusCode.ChangeOwnershipError)
                {
                    return EAccessRuleStatusCode.ChangeOwnershipError;
                }

                // A null list is treated as empty, so no subfolder is skipped.
                if (excludePaths == null)
                {
                    excludePaths = new List<string>();
                }

                // The match is a plain string prefix. Excluding C:\Data\Logs skips
                // C:\Data\Logs\Old and also a sibling such as C:\Data\LogsOld.
                foreach (string subFolderPath in Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories)
                    .Where(subFolderPath => !excludePaths.Any(excludedPath => subFolderPath.StartsWith(excludedPath, StringComparison.OrdinalIgnoreCase))))
                {
                    _fileSystemAccessRuleManager.SetFolderAccessRulesToAdministratorAndSystem(subFolderPath, true);
                }
            }
            catch (Exception exception)
            {
                EventLogger.EventLogEntry("Error occurred while setting permission to administrator." + "| Error: " + exception.Message);
                return EAccessRuleStatusCode.Error;
            }
            return EAccessRuleStatusCode.Success;
        }

        /// <summary>
        /// This method has no catch, so exceptions from directory enumeration or the rule manager
        /// reach the caller.
        /// </summary>
        public EAccessRuleStatusCode CheckFolderPermission(string folderPath, List<string> excludePaths)
        {
            if (!Directory.Exists(folderPath))
            {
                return EAccessRuleStatusCode.DirectoryNotFound;
            }

            // The junction check on the root runs before any ACL is inspected, so a junction hides
            // any ACL problem.
            if (_fileSystemAccessRuleManager.IsJunctionPointPresent(folderPath, true))
            {
                return EAccessRuleStatusCode.JunctionDetected;
            }

            if (!_fileSystemAccessRuleManager.CheckFolderPermission(folderPath))
            {
                EventLogger.EventLogEntry("Folder " + folderPath + " does not have proper ACL.");
                return EAccessRuleStatusCode.ImproperAcl;
            }

            var folderPermissionStatus = EAccessRuleStatusCode.Success;

            if (excludePaths == null)
            {
                excludePaths = new List<string>();
            }

            // The loop stops at the first subfolder that fails, and only that one is logged. The
            // result is Success when every included subfolder passes or when there are none.
            foreach (string subFolderPath in Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories)
                .Where(subFolderPath => !excludePaths.Any(excludedPath => subFolderPath.StartsWith(excludedPath, StringComparison.OrdinalIgnoreCase))))
            {
                if (_fileSystemAccessRuleManager.CheckFolderPermission(subFolderPath))
                {
                    continue;
                }
                EventLogger.EventLogEntry("Folder " + subFolderPath + " does not have proper ACL.");
                folderPermissionStatus = EAccessRuleStatusCode.ImproperAcl;
                break;
            }
            return folderPermissionStatus;
        }
    }
}
