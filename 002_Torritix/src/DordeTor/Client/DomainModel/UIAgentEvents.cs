namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enum for defining all the events which controller listening
    /// </summary>
    public enum UIAgentEvents
    {
        /// <summary>
        /// UI process sends a request to controller
        /// </summary>
        OnSendMessageToController,
    }
}
