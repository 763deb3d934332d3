namespace Torritix.Services.DordeTor.RenvoVex.Utility
{
    using Torritix.Services.DordeTor.DomainModel;
    using System.Collections.Generic;
    using System.Linq;



    /// <summary>
    /// Interface for installation details
    /// </summary>
    public interface IInstallationWrapper
    {
        /// <summary>
        /// Get the version value and product mode
        /// from the registry
        /// </summary>
        Dictionary<string, object> GetSystemComponents(IEnumerable<string> keys);
    }

    /// <summary>
    /// Interface for event argument class for a log message
    /// </summary>
    public interface IMessageEventArguments
    {
        /// <summary>
        /// Text of the log message carried by the event argument; the setter lets a handler replace
        /// it before later handlers read it.
        /// </summary>
        string Message { get; set; }
    }
}
