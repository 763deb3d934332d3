/*
 * Sends one request over the named pipe "SACCommunicationPipe" and blocks until a reply arrives or
 * the wait times out. SendRequest builds a new client for each call, subscribes
 * OnPipeClientMessageReceived, connects, sends asynchronously and then waits on an AutoResetEvent
 * that the handler sets once a reply arrives. GetRecentResponse and the event are instance state
 * shared by the calling thread and the handler's thread. The finally block always closes the
 * client and the event, so the caller gets the stored reply or the failure text.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.PipeCommunication;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using System;
using System.Threading;

namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    /// <summary>
    /// CommunicationPipeClientHelper which has the helper functions to handle the command pipe
    /// </summary>
    public class CommunicationPipeClientHelper : ICommunicationPipeClientHelper
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeClientHelper), InstallerConstants.InstallerLoggerPath);
        private const string FAILDRESPONSE = "ERROR: Response failed";
        public string GetRecentResponse { get; private set; } = FAILDRESPONSE;
        private readonly ICertificateUtilityExtn certificateUtilityExtn;
        private AutoResetEvent PipeClientAutoResetEvent { get; set; }
        public ICommunicationPipeClient PipeClient { get; set; }


        public CommunicationPipeClientHelper()
        {
            certificateUtilityExtn = new CertificateUtilityExtn(new CertificateUtility());
        }

        ///<inheritdoc/>
        public string SendRequest(string requestCommand)
        {
            try
            {
                Logger.Debug("Processing pipe client request started.");
                PipeClient = new CommunicationPipeClient(certificateUtilityExtn, "SACCommunicationPipe");
                PipeClient.OnMessageReceived += OnPipeClientMessageReceived;
                PipeClient.Connect();
                Logger.Info($"PipeClient connection status: {PipeClient.IsConnected}");


                // When the connection is not established, the failure text is returned at once,
                // and the finally block still runs CloseClientPipe.
                if (PipeClient == null || !PipeClient.IsConnected)
                {
                    return FAILDRESPONSE;
                }

                // Reset before sending so that a reply stored by an earlier call is not returned
                // if this call times out.
                GetRecentResponse = FAILDRESPONSE;
                PipeClientAutoResetEvent = new AutoResetEvent(false);

                PipeClient.SendMessageAsync(requestCommand);
                // Waits at most 1 minute 30 seconds, which is 90 seconds. The WaitOne result is
                // not checked, so a timeout falls through and returns whatever GetRecentResponse
                // holds, normally the failure text.
                PipeClientAutoResetEvent.WaitOne(new TimeSpan(0, 1, 30));
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while processing pipe client request. Details: " + ex.Message);
            }
            finally
            {
                CloseClientPipe();
                Logger.Info("Processing pipe client request completed.");
            }

            return GetRecentResponse;
        }

        /// <inheritdoc/>
        public void ClosePipe()
        {
            CloseClientPipe();
        }

        private void CloseClientPipe()
        {
            try
            {
                // False only when a client exists but is not connected, and that case adds the 5
                // second wait below.
                var isAlreadyConnected = PipeClient == null || PipeClient.IsConnected;

                if (PipeClient != null)
                {
                    PipeClient.OnMessageReceived -= OnPipeClientMessageReceived;
                    PipeClient.Disconnect();
                }

                // Runs after the handler is unsubscribed, so a late message cannot call Set on a
                // disposed event.
                DisposePipeClientAutoResetEvent();

                //Wait for 5 secs if namepipe exits without connection initialized
                if (!isAlreadyConnected)
                {
                    Thread.Sleep(5 * 1000);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while closing name pipe client : " + ex.Message);
            }
        }

        private void DisposePipeClientAutoResetEvent()
        {
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsInvalid)
            {
                PipeClientAutoResetEvent.Close();
                PipeClientAutoResetEvent.Dispose();
                // Set to null so that the handler's null check skips Set once the event is gone.
                PipeClientAutoResetEvent = null;
            }
        }

        private void OnPipeClientMessageReceived(object sender, MessageEventArgs e)
        {
            // A null event argument stores the failure text instead of a message.
            GetRecentResponse = e != null ? e.Message : FAILDRESPONSE;
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsClosed)
            {
                PipeClientAutoResetEvent.Set();
            }
        }
    }
}
