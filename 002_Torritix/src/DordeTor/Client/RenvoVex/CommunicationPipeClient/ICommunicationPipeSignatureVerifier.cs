/*
 * Contract for checking who signed the process at the other end of a named pipe, from either the
 * server side or the client side.
 */
using System.IO.Pipes;

namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{

    public interface ICommunicationPipeSignatureVerifier
    {
        Torritix.DordeTor.Client.RenvoVex.Utility.EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream pipeServer);

        Torritix.DordeTor.Client.RenvoVex.Utility.EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream);

        /// <summary>
        /// Tells from the server stream whether the Msi signing check may be skipped.
        /// </summary>
        bool CanExcludeMsiTorritixSignValidation(NamedPipeServerStream pipeServer);
    }
}
