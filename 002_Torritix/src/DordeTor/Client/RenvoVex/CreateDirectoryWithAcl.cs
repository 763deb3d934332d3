using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Torritix.DordeTor.Client.RenvoVex
{
    /// <summary>
    /// The <see cref="CreateDirectoryWithAcl"/> contains methods to 
    /// create a Directory with the APIs provided by System.IO.
    /// This class helps to set the ACL while we are creating the directory
    /// which in turn executes as a single transaction to protect the directory
    /// from permission changes.
    /// </summary>
    public static class CreateDirectoryWithAcl
    {
        /// <summary>
        /// This method is used to create a directory and to set the ACl
        /// simultaneously.
        /// </summary>
        /// <param name="dirName">Path of the directory that has to be created.</param>
        public static void CreateDirectory(string dirName)
        {
            // define a New AC Rule for Administrator and system access
            // using IdentityReference of the fileSystem is optimized as the resolution of Principal will not be needed.

            var adminAcl = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                      FileSystemRights.FullControl,
                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                      PropagationFlags.None,
                      AccessControlType.Allow);

            // SYSTEM needs its own entry because the protection set below drops everything the
            // parent would pass down.
            var systemAcl = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                      FileSystemRights.FullControl,
                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                      PropagationFlags.None,
                      AccessControlType.Allow);

            // define a DirectorySecurity with an access control rule. 
            DirectorySecurity directorySecurity = new DirectorySecurity();
            // These two entries are the directory's whole DACL. Passing them to CreateDirectory
            // means the folder never exists with inherited permissions, and the inherit flags
            // carry both entries to child folders and files.
            directorySecurity.AddAccessRule(adminAcl);
            directorySecurity.AddAccessRule(systemAcl);

            //Sets the access for the current folder to not inherit from the parent
            directorySecurity.SetAccessRuleProtection(true, false);

            // define the new directory 
            Directory.CreateDirectory(dirName, directorySecurity);
        }
    }
}
