/*
 * Declares the logging contract for five levels, Info, Debug, Warn, Error and Fatal, each with an
 * overload taking only a message and one that also takes an Exception, the message being typed as
 * object.
 */
using System;

namespace Torritix.Services.DordeTor.Logger
{
    public interface ILogger
    {
        void Info(object message);
        void Info(object message, Exception exception);
        void Debug(object message);
        void Debug(object message, Exception exception);
        void Warn(object message);
        void Warn(object message, Exception exception);
        void Error(object message);
        void Error(object message, Exception exception);
        void Fatal(object message);
        void Fatal(object message, Exception exception);
    }
}
