/*
 * Reads and rewrites folder access control lists for three well-known identities: built-in
 * Administrators, Everyone and LocalSystem. Each operation loads the folder's full security
 * descriptor through DirectoryInfo and edits it in memory. Where it changes anything, it writes
 * the descriptor back with SetAccessControl. Checks compare rules by SecurityIdentifier, so no
 * account names are resolved. The SIDs are built lazily and cached per instance. Ownership and
 * canonicalization failures are logged to the event log, while the other methods let exceptions
 * propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.DordeTor.Client.SecurityHelper.AccessControl
{
    [ExcludeFromCodeCoverage]
    public class FileSystemAccessRuleManager : IFileSystemAccessRuleManager
    {
        #region Private Members...
        /// <summary>
        /// Backing fields for the lazily built SIDs; each stays null until its property is first
        /// read, and later reads return that same instance.
        /// </summary>
        private SecurityIdentifier _adminSid;
        private SecurityIdentifier _worldSid;
        private SecurityIdentifier _systemSid;

        /// <summary>
        /// To get the Security identifiers for Administrator
        /// </summary>
        private SecurityIdentifier AdminSid
        {
            // These built-in and local well-known SIDs need no domain SID, so null is passed.
            get
            {
                if (_adminSid == null)
                {
                    _adminSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                }

                return _adminSid;
            }
        }

        /// <summary>
        /// To get the Security identifiers for Everyone
        /// </summary>
        private SecurityIdentifier WorldSid
        {
            get
            {
                if (_worldSid == null)
                {
                    _worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                }
                return _worldSid;
            }
        }

        /// <summary>
        /// To get the Security identifiers for System
        /// </summary>
        private SecurityIdentifier SystemSid
        {
            get
            {
                if (_systemSid == null)
                {
                    _systemSid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                }
                return _systemSid;
            }
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// To set FileSystem access rules to folders to everyone
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="preserveInheritance"></param>
        public void SetFolderAccessRulesToEveryone(string folderPath, bool preserveInheritance = false)
        {
            // The path is not checked first; a missing folder makes GetAccessControl throw.
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);
            // Full control for Everyone, inherited by subfolders (ContainerInherit) and files
            // (ObjectInherit) at every depth.
            FileSystemAccessRule rule = new FileSystemAccessRule(WorldSid,
                                                             FileSystemRights.FullControl,
                                                             InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                             PropagationFlags.None,
                                                             AccessControlType.Allow);
            // SetAccessRule replaces existing Allow rules for Everyone instead of adding another,
            // so repeated calls leave a single rule.
            directorySecurity.SetAccessRule(rule);
            // Turns protection off so the folder keeps receiving its parent's rules; the second
            // argument only has an effect when protection is on.
            directorySecurity.SetAccessRuleProtection(false, preserveInheritance);
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// To set FileSystem access rules of folders to admin and system
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="preserveInheritance"></param>
        public void SetFolderAccessRulesToAdministratorAndSystem(string folderPath, bool preserveInheritance = false)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);
            // Drops rules for every other identity from the in-memory descriptor before the two
            // full-control rules are set.
            RemoveExistingNonAdminNonSystemRules(directorySecurity);
            FileSystemAccessRule adminRule = new FileSystemAccessRule(AdminSid,
                                                             FileSystemRights.FullControl,
                                                             InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                             PropagationFlags.None,
                                                             AccessControlType.Allow);

            FileSystemAccessRule systemRule = new FileSystemAccessRule(SystemSid,
                                                             FileSystemRights.FullControl,
                                                             InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                             PropagationFlags.None,
                                                             AccessControlType.Allow);
            directorySecurity.SetAccessRule(adminRule);
            directorySecurity.SetAccessRule(systemRule);
            // Blocks inheritance from the parent; with preserveInheritance false, the default,
            // inherited rules are discarded, and with true they are kept as explicit copies.
            directorySecurity.SetAccessRuleProtection(true, preserveInheritance);
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// To set ownership to administrator for the given folder
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns>Status code</returns>
        public EAccessRuleStatusCode SetOwnershipToAdministrator(string folderPath)
        {
            // Starts as Success and becomes ChangeOwnershipError only in the catch block.
            EAccessRuleStatusCode statusCode = EAccessRuleStatusCode.Success;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);
                // Only the owner changes; the DACL read above is written back as it was.
                directorySecurity.SetOwner(AdminSid);
                directoryInfo.SetAccessControl(directorySecurity);
                return EAccessRuleStatusCode.Success;
            }
            catch (Exception ex)
            {
                // The failure is logged at Information level and reported through the status code
                // rather than rethrown.
                EventLogger.EventLogEntry($"Exception while changing ownership to administrator: " + ex.Message, categories: "DordeTor", type: EventLogEntryType.Information);
                statusCode = EAccessRuleStatusCode.ChangeOwnershipError;
            }
            return statusCode;
        }

        /// <summary>
        /// To check if the folder has access rules to admin and system.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns>
        /// True: If the admin and system are the only identities in the DACL;
        /// False: If the DACL has any additional identities
        /// </returns>
        public bool CheckFolderPermission(string folderPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);
            // Explicit and inherited rules are both returned, keyed by SID so the comparisons
            // below need no name lookup.
            AuthorizationRuleCollection rules = directorySecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
            foreach (FileSystemAccessRule rule in rules)
            {
                // Any rule for another identity ends the scan with false, whether it allows or
                // denies and whether it is explicit or inherited. Example: rules for
                // Administrators, SYSTEM and Users stop at the Users rule and return false.
                if (rule.IdentityReference.Equals(AdminSid) || rule.IdentityReference.Equals(SystemSid)) //Permission to Administrator and System is valid
                    continue;
                return false;
            }
            // Also reached when the DACL holds no rules at all.
            return true;
        }

        /// <summary>
        /// To check if admin and system has full control for the given folder
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns>
        /// True: If admin and Sysem has full control on the given folder
        /// False: Otherwise
        /// </returns>
        public bool CheckIfAdminAndSystemHasFullControl(string folderPath)
        {
            bool hasAdminFullControl = false, hasSystemFullControl = false;
            // A folder that does not exist yields true without reading any ACL.
            if (!Directory.Exists(folderPath))     // Returns true if new folder
            {
                return true;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);

            AuthorizationRuleCollection rules = directorySecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

            foreach (FileSystemAccessRule rule in rules)
            {
                // Only a mask exactly equal to FullControl counts, so a Modify rule is ignored.
                if (rule.FileSystemRights == FileSystemRights.FullControl)
                {
                    if (rule.IdentityReference.Equals(AdminSid))
                    {
                        hasAdminFullControl = true;
                    }
                    if (rule.IdentityReference.Equals(SystemSid))
                    {
                        hasSystemFullControl = true;
                    }
                }
            }
            // Both identities must have been seen; Administrators with full control but SYSTEM
            // with only Read gives false.
            return hasAdminFullControl && hasSystemFullControl;
        }

        /// <summary>
        /// To restore the original default profile of the given folder
        /// </summary>
        /// <param name="folderPath"></param>
        public void RestoreFolderAccess(string folderPath)
        {
            // Administrators are made owner first, since an owner may rewrite the DACL even
            // without an explicit grant.
            SetOwnershipToAdministrator(folderPath);
            DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
            // A fresh descriptor holds no explicit rules; together with protection off, writing it
            // leaves the folder with only what it inherits from its parent.
            DirectorySecurity directorySecurity = new DirectorySecurity();
            directorySecurity.SetAccessRuleProtection(false, true);
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// To check and fix canonalize of DACL
        /// </summary>
        /// <param name="folderPath"></param>
        public void CheckAndFixCanonicalAcl(string folderPath)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl(AccessControlSections.All);
                // An already canonical DACL is left untouched and nothing is written.
                if (directorySecurity.AreAccessRulesCanonical)
                {
                    return;
                }

                // Get the acls and build the raw acl locally
                RawSecurityDescriptor securityDescriptor =
                    new RawSecurityDescriptor(directorySecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));

                // Explicit ACEs are sorted into four lists by type, and inherited ACEs go to their
                // own list whatever their type.
                List<CommonAce> accessDeniedAcls = new List<CommonAce>();
                List<CommonAce> accessDeniedObjectAcls = new List<CommonAce>();
                List<CommonAce> inheritedAcls = new List<CommonAce>();
                List<CommonAce> accessAllowedAcls = new List<CommonAce>();
                List<CommonAce> accessAllowedObjectAcls = new List<CommonAce>();

                foreach (CommonAce commonAce in securityDescriptor.DiscretionaryAcl.Cast<CommonAce>())
                {
                    // Inherited ACEs are taken before the type check, so they keep their original
                    // relative order at the end of the rebuilt list.
                    if (commonAce.AceFlags.HasFlag(AceFlags.Inherited))
                    {
                        inheritedAcls.Add(commonAce);
                        continue;
                    }
                    // ACE types other than these four, such as callback ACEs, land in no list; the
                    // count check below detects this.
                    switch (commonAce.AceType)
                    {
                        case AceType.AccessAllowed:
                            accessAllowedAcls.Add(commonAce);
                            break;
                        case AceType.AccessDenied:
                            accessDeniedAcls.Add(commonAce);
                            break;
                        case AceType.AccessAllowedObject:
                            accessAllowedObjectAcls.Add(commonAce);
                            break;
                        case AceType.AccessDeniedObject:
                            accessDeniedObjectAcls.Add(commonAce);
                            break;
                    }
                }

                int aceIndex = 0;
                // Same revision as the original, with capacity for every original ACE.
                RawAcl newDacl = new RawAcl(securityDescriptor.DiscretionaryAcl.Revision, securityDescriptor.DiscretionaryAcl.Count);

                // Canonical order is explicit deny, explicit object deny, explicit allow, explicit
                // object allow, then inherited. Example: [Allow Users, Deny Guest, inherited Allow
                // Admins] becomes [Deny Guest, Allow Users, inherited Allow Admins].
                accessDeniedAcls.ForEach(x => newDacl.InsertAce(aceIndex++, x));
                accessDeniedObjectAcls.ForEach(x => newDacl.InsertAce(aceIndex++, x));
                accessAllowedAcls.ForEach(x => newDacl.InsertAce(aceIndex++, x));
                accessAllowedObjectAcls.ForEach(x => newDacl.InsertAce(aceIndex++, x));
                inheritedAcls.ForEach(x => newDacl.InsertAce(aceIndex++, x));

                // aceIndex counts the ACEs placed. If it is short of the original count, some ACEs
                // went unsorted, so the rewrite is abandoned and the folder stays as it was.
                if (aceIndex != securityDescriptor.DiscretionaryAcl.Count)
                {
                    EventLogger.EventLogEntry($"The DACL cannot be canonicalized since it would potentially result in a loss of information | Folder : {directoryInfo.FullName}", categories: "DordeTor", type: EventLogEntryType.Information);
                    return;
                }
                // The rebuilt list goes back through SDDL for the Access section only, so owner
                // and group stay as read.
                securityDescriptor.DiscretionaryAcl = newDacl;
                directorySecurity.SetSecurityDescriptorSddlForm(
                    securityDescriptor.GetSddlForm(AccessControlSections.Access),
                    AccessControlSections.Access);
                directoryInfo.SetAccessControl(directorySecurity);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, including an entry that is not a CommonAce
                // failing the cast, is logged and not rethrown.
                EventLogger.EventLogEntry("Failed to canonicalize DACL | Folder : " + folderPath + " | Reason:" + ex.Message, categories: "DordeTor", type: EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// To check if any junction point present in the given folder
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="checkSubDirectories"></param>
        /// <returns></returns>
        public bool IsJunctionPointPresent(string folderPath, bool checkSubDirectories = true)
        {
            // The folder itself is checked first, and a reparse point there ends the search at
            // once.
            var directoryAttributes = File.GetAttributes(folderPath);
            if (HasJunctionAttribute(directoryAttributes))
            {
                EventLogger.EventLogEntry("Junction Detected: " + folderPath, categories: "DordeTor", type: EventLogEntryType.Information);
                return true;
            }
            if (checkSubDirectories)
            {
                bool hasJunctionFile = false;
                // take lesser time since it performs folder iteration in parallel way and not in sequential structure
                string[] subFoldrPaths = Directory.GetDirectories(folderPath, "*", System.IO.SearchOption.AllDirectories);
                // Every subfolder path in the tree is gathered before any is tested, and the
                // attribute checks then run in parallel.
                Parallel.ForEach(subFoldrPaths, (string subFolderPath, ParallelLoopState state) =>
                {
                    // In parallel operation, a value of true is returned for hasJunctionFile in the during the first pass 
                    // only if a junction is found to be present in any of the subFolders
                    var subFolderAttributes = File.GetAttributes(subFolderPath);
                    if (HasJunctionAttribute(subFolderAttributes))
                    {
                        EventLogger.EventLogEntry("Junction Detected: " + subFolderPath, categories: "DordeTor", type: EventLogEntryType.Information);
                        hasJunctionFile = true;
                        // Break stops new iterations from starting; iterations already running
                        // still finish and may log further junctions.
                        state.Break();
                    }
                });
                // False when no subfolder had the attribute, including when there are no
                // subfolders.
                return hasJunctionFile;
            }
            return false;
        }
        #endregion

        #region Private Methods...

        /// <summary>
        /// To remove exisitng non admin non system rules
        /// </summary>
        /// <param name="fileSystemSecurity"></param>
        private void RemoveExistingNonAdminNonSystemRules(FileSystemSecurity fileSystemSecurity)
        {
            // Explicit and inherited rules are both returned, compared by SID.
            AuthorizationRuleCollection rules = fileSystemSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
            foreach (FileSystemAccessRule rule in rules)
            {
                if (!(rule.IdentityReference.Equals(AdminSid) || rule.IdentityReference.Equals(SystemSid)))
                {
                    // Removes only the rule matching exactly. The collection was taken beforehand,
                    // so removing while looping does not disturb the iteration.
                    fileSystemSecurity.RemoveAccessRuleSpecific(rule);
                }
            }
        }

        /// <summary>
        /// To check if the junction attribute present for a FileAttributes value
        /// </summary>
        /// <param name="fileAttributes"></param>
        /// <returns></returns>
        private static bool HasJunctionAttribute(FileAttributes fileAttributes)
        {
            // Any reparse point counts, so symbolic links and other reparse-point folders are
            // reported the same as junctions.
            return (fileAttributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint;
        }

        #endregion
    }
}
