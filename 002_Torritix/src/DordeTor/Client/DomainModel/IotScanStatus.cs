namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Defines the scan statues of the IoT scan.
    /// </summary>
    public enum IotScanStatus
    {
        /// <summary>
        /// Explicit values keep numbers stable if members are reordered.
        /// </summary>
        NotSet = 0,
        ShowNotification = 1,
        ShowTNC = 2,
        ScanRunning = 3
    }
}
