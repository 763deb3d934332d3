using System;
using System.Diagnostics;

namespace Torritix.Services.DordeTor.RenvoVex
{
    /// <summary>
    /// Provides methods to write system and application events in event log.
    /// </summary>
    public sealed class ApplicationEventLogger
    {
        /// <summary>
        /// Both methods write under this one source name.
        /// </summary>
        private const string EventLogSource = "DordeTorAgent";

        /// <summary>
        /// Logs Information in application event log.
        /// </summary>
        /// <param name="message"> Information message to be logged.</param>
        public static void LogInfo(string message)
        {
            using (EventLog eventLog = new EventLog())
            {
                // WriteEntry registers this source under the Application log if it is not yet
                // registered, which needs administrative rights.
                eventLog.Source = EventLogSource;
                eventLog.WriteEntry(message);
            }
        }

        /// <summary>
        /// Logs Error in application event log.
        /// </summary>
        /// <param name="message">Error message to be logged</param>
        /// <param name="ex">Exception to be logged</param>
        public static void LogError(string message, Exception ex)
        {
            using (EventLog eventLog = new EventLog())
            {
                eventLog.Source = EventLogSource;
                // ex must not be null, because its Message is read here; only the message is
                // written, not the stack trace.
                eventLog.WriteEntry(message + "with exception as : " + ex.Message, EventLogEntryType.Error);
            }
        }

    }
}
