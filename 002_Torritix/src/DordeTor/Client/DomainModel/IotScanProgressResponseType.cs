/*
 * Kinds of IoT scan progress response; None is zero, and ScanProgress through
 * AssignedToDeviceMessage take values 1 to 7.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum IotScanProgressResponseType
    {
        None,
        ScanProgress,
        TermsAndCondition,
        TelemetryProgress,
        HardwareScanProgress,
        DriverScanProgress,
        DriverInstallProgress,
        AssignedToDeviceMessage
    }
}
