using System.Linq;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the return code from DordeTor
    /// </summary>
    public enum EReturnCode
    {
        /// <summary>
        /// Provides the unknown state.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Indicates the operation is succeeded.
        /// </summary>
        Success = 0x0,

        /// <summary>
        /// Indicates the failure of a digital signature operation that uses a certificate.
        /// </summary>
        SignFailed = 1,
        

        /// <summary>
        /// Indicates that you do not have sufficient permission to perform the specified task
        /// or that the version of Windows that the thumbprint, which is given as input, is 
        /// running on does not support the required API.
        /// </summary>
        AccessDenied = 5
    }
}
