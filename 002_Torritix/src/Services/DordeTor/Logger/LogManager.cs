using System;
using System.IO;

namespace Torritix.Services.DordeTor.Logger
{
    /// <summary>
    /// Hands out loggers that append to a plain text file. An empty file name means the default
    /// file, DordeTor.log in the DordeTorAgent folder under this process's temp folder.
    /// </summary>
    public static class LogManager
    {
        private static readonly string DefaultLogFile = Path.Combine(Path.GetTempPath(), "DordeTorAgent", "DordeTor.log");

        public static ILogger GetLogger(Type type)
        {
            return GetLogger(type, string.Empty);
        }

        public static ILogger GetLogger(Type type, string logFile)
        {
            return new FileLogger(type.FullName, string.IsNullOrEmpty(logFile) ? DefaultLogFile : logFile);
        }
    }

    /// <summary>
    /// Writes one line per entry: time, level, logger name and message; an exception follows on
    /// its own lines with its message and stack trace. Writing failures are ignored.
    /// </summary>
    internal class FileLogger : ILogger
    {
        private static readonly object WriteLock = new object();
        private readonly string _name;
        private readonly string _logFile;

        internal FileLogger(string name, string logFile)
        {
            _name = name;
            _logFile = logFile;
        }

        public void Info(object message) { Write("INFO", message, null); }
        public void Info(object message, Exception exception) { Write("INFO", message, exception); }
        public void Debug(object message) { Write("DEBUG", message, null); }
        public void Debug(object message, Exception exception) { Write("DEBUG", message, exception); }
        public void Warn(object message) { Write("WARN", message, null); }
        public void Warn(object message, Exception exception) { Write("WARN", message, exception); }
        public void Error(object message) { Write("ERROR", message, null); }
        public void Error(object message, Exception exception) { Write("ERROR", message, exception); }
        public void Fatal(object message) { Write("FATAL", message, null); }
        public void Fatal(object message, Exception exception) { Write("FATAL", message, exception); }

        private void Write(string level, object message, Exception exception)
        {
            var entry = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} - {3}{4}", DateTime.Now, level, _name, message, Environment.NewLine);
            if (exception != null)
            {
                entry += exception + Environment.NewLine;
            }
            try
            {
                lock (WriteLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_logFile)));
                    File.AppendAllText(_logFile, entry);
                }
            }
            catch (Exception)
            {
                // Logging never throws to the caller.
            }
        }
    }
}
