using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Validates the Common Name from Certificate
    /// </summary>
    public interface IValidateCnName
    {
        /// <summary>
        /// Validates the Subject Name
        /// </summary>
        /// <param name="certificate">certificate</param>
        /// <param name="commonNameList">cn list</param>
        /// <returns>Valid Status</returns>
        bool ValidateSubject(X509Certificate certificate, List<string> commonNameList);
    }
}
