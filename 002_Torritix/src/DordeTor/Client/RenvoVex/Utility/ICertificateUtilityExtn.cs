/*
 * Contract for checking a process's signer by process id and getting its full executable path.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public interface ICertificateUtilityExtn
    {
        Torritix.DordeTor.Client.RenvoVex.Utility.EReturnCode IsProcessSignedByTorritix(int processId);

        string GetNamedPipeClientProcessFullPath(int processId);
    }
}
