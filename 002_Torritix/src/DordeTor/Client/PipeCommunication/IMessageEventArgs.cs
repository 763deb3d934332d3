/*
 * Contract for event arguments that carry one message string, which can be read and set.
 */
namespace Torritix.DordeTor.Client.PipeCommunication
{
    public interface IMessageEventArgs
    {
        string Message { get; set; }
    }
}
