/*
 * Reasons for a termination; None is zero, so an unset value carries no reason.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum TerminateReason
    {
        None,

        SessionTimeOut,

        Error,

        ClientSessionDisconnect,
    }
}
