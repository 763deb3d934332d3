/*
 * Declares signature checks that each end of a named pipe runs on its peer, returning an
 * EReturnCode.
 */
namespace Torritix.DordeTor.Core.Communication
{
    using Torritix.Services.DordeTor.DomainModel;
    using System.IO.Pipes;

    public interface ICommunicationPipeSignatureVerifier
    {
        /// <summary>
        /// Server side: checks the connected client.
        /// </summary>
        EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream pipeServer);

        /// <summary>
        /// Client side: checks the server.
        /// </summary>
        EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream);
    }
}
