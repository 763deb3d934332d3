using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Parameter names passed to RunDiags. Values are implicit from declaration order, so
    /// reordering changes any stored or compared numeric value.
    /// </summary>
    public enum ERunDiags
    {
        /// <summary>
        /// Identifies the parent process of the diagnostics run.
        /// </summary>
        ParentPID,

        ParentWindowHandle,

        Script,

        /// <summary>
        /// Specifies the device or component that RunDiags will diagnose.
        /// </summary>
        DeviceID,

        /// <summary>
        /// Specifies the message text that will pop up when running diagnostics indicating that diagnostics are running and should not be interrupted.
        /// </summary>
        Message,

        /// <summary>
        /// Specifies whether the diagnostic scan available in the Severitywise is Basic or Extended scan type.
        /// </summary>
        Type,

        /// <summary>
        /// Specifies the type of scan
        /// </summary>
        ScanName
    }
}
