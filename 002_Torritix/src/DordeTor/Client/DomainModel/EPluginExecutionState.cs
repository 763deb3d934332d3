/*
 * Plugin execution states; Disabled is zero, so a default-initialized value reads as Disabled.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EPluginExecutionState
    {
        Disabled,
        Stopped,
        Starting,
        Running,
        Stopping,
        Active,
    }
}
