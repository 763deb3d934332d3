/*
 * Wraps one pipe message string as EventArgs implementing IMessageEventArgs; the constructor sets
 * it.
 */
using Torritix.DordeTor.Client.PipeCommunication;
using System;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    public class MessageEventArgs : EventArgs, IMessageEventArgs
    {
        public string Message { get; set; }
        public MessageEventArgs(string message)
        {
            Message = message;
        }
    }
}
