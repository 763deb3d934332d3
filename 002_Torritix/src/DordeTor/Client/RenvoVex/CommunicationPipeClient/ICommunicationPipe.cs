using Torritix.DordeTor.Client.PipeCommunication;
using System;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    /// <summary>
    /// Common interface to support named pipe client and server
    /// </summary>
    public interface ICommunicationPipe
    {
        /// <summary>
        /// Subscribers receive MessageEventArgs, not the IMessageEventArgs interface.
        /// </summary>
        event EventHandler<MessageEventArgs> OnMessageReceived;
        bool IsConnected { get; }

        string PipeName { get; }

        /// <summary>
        /// Asynchronous send; callers should await it so that send failures are observed.
        /// </summary>
        Task SendMessageAsync(string message);
    }
}
