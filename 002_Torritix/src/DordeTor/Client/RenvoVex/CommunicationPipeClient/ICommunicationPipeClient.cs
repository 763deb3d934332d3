using System;

namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    /// <summary>
    /// Interface which defines the contract for communicating with the pipe server
    /// </summary>
    public interface ICommunicationPipeClient : ICommunicationPipe
    {
        /// <summary>
        /// Disconnect from selected pipe.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Raised when the pipe closes, separate from an explicit Disconnect call.
        /// </summary>
        event EventHandler<EventArgs> OnPipeClosed;

        /// <summary>
        /// Connect returns nothing, so check IsConnected after calling it.
        /// </summary>
        void Connect();
    }
}
