using System;
using System.Diagnostics;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public static class EventLogger
    {
        public static void EventLogEntry(string message, Exception ex = null, string categories = "DordeTor", EventLogEntryType type = EventLogEntryType.Information)
        {
            // Logging failures, such as an unregistered source or denied access, are swallowed so
            // that logging never throws to the caller.
            try
            {
                using (EventLog eventLog = new EventLog { Source = categories })
                {
                    // When an exception with a message is passed, the entry is always written as
                    // Error and type is ignored.
                    if (!string.IsNullOrEmpty(ex?.Message))
                    {
                        eventLog.WriteEntry(message + "\n" + ex.Message, EventLogEntryType.Error);
                    }
                    else
                    {
                        eventLog.WriteEntry(message, type);
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
