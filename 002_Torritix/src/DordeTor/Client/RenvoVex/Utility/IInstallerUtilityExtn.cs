/*
 * Contract for calling a method by name through the pipe client and checking for a full install.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public interface IInstallerUtilityExtn
    {
        string InvokeNamePipeClient(string methodName, Arguments args = null);

        bool CheckFullVersionInstalled();
    }
}
