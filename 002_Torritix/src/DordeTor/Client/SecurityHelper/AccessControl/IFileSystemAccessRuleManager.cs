using System.Security.AccessControl;

namespace Torritix.DordeTor.Client.SecurityHelper.AccessControl
{
    /// <summary>
    /// Low-level ACL steps on one folder: ownership, access rules, checks and junction detection,
    /// with only ownership reporting a status code.
    /// </summary>
    public interface IFileSystemAccessRuleManager
    {
        /// <summary>
        /// Set folder owner as Administrator.
        /// </summary>
        /// <param name="folderPath">Path of the folder on which the owner is to be set</param>
        /// <returns>Status code of the operation.</returns>
        EAccessRuleStatusCode SetOwnershipToAdministrator(string folderPath);

        /// <summary>
        /// Set access rules as Everyone with full control to the folder mentioned by <paramref name="folderPath"/> parameter
        /// </summary>
        /// <param name="folderPath">Path to the folder</param>
        /// <param name="preserveInheritance">Set true if existing inheritance must be preserved; otherwise, false</param>
        void SetFolderAccessRulesToEveryone(string folderPath, bool preserveInheritance = false);

        /// <summary>
        /// Set access rules for Administrator and SystemAccount with full control
        /// </summary>
        /// <param name="folderPath">Path to the folder</param>
        /// <param name="preserveInheritance">Set true if existing inheritance must be preserved; otherwise, false</param>
        void SetFolderAccessRulesToAdministratorAndSystem(string folderPath, bool preserveInheritance = false);

        /// <summary>
        /// Check folder permission to make sure "Everyone" does not have access rule
        /// </summary>
        /// <param name="folderPath">Path of the folder</param>
        /// <returns>True, if "Everyone" doesn't have access rule; otherwise, false</returns>
        bool CheckFolderPermission(string folderPath);

        /// <summary>
        /// Takes no result, so a caller learns of a failure only through an exception or a later
        /// check.
        /// </summary>
        void CheckAndFixCanonicalAcl(string folderPath);

        /// <summary>
        /// Checks if the Folder has access rules for System and Administrator.
        /// </summary>
        /// <param name="folderPath">Path of the folder</param>
        /// <returns>True, if Administrator and SystemAccount has access rule; otherwise, false</returns>
        bool CheckIfAdminAndSystemHasFullControl(string folderPath);

        /// <summary>
        /// Returns nothing, so a caller cannot tell from the call whether access was restored.
        /// </summary>
        void RestoreFolderAccess(string folderPath);

        /// <summary>
        /// Determines whether the folder is a junction point.
        /// </summary>
        /// <param name="folderPath">Path of the folder.</param>
        /// <param name="checkSubDirectories">If False skips checking Junctionpoints of child directories.</param>
        /// <returns>True, if junction point is present; otherwise, false.</returns>
        bool IsJunctionPointPresent(string folderPath, bool checkSubDirectories = true);
    }
}
