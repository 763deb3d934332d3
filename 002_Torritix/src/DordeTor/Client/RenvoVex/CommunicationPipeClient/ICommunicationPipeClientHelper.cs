/*
 * Contract for sending a request command string, reading the latest response, and closing the
 * pipe.
 */
namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    public interface ICommunicationPipeClientHelper
    {
        string GetRecentResponse { get; }

        string SendRequest(string requestCommand);

        void ClosePipe();
    }
}
