namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Conditions checked before asynchronous tasks run. Values are implicit, so inserting a member
    /// renumbers all later ones; append new members at the end. Some pairs are opposites, such as
    /// RunWhenEnoughDiskSpace and RunWhenNotEnoughDiskSpace, so both in one set cannot hold
    /// together. RunWhenSystemIsIdle and RunWhenUserIsActive are in similar tension. Each member
    /// checks one condition only.
    /// </summary>
    public enum SecondaryTriggerCondition
    {
        /// <summary>
        /// Secondary trigger condition to check the system idle state before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenSystemIsIdle,

        /// <summary>
        /// Secondary trigger condition to check the system user state is active before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenUserIsActive,

        /// <summary>
        /// Secondary trigger condition to check if the network speed is metered before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenSystemisNotInMeteredConnection,

        /// <summary>
        /// Secondary trigger condition to check if the UI app is open before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenUIIsNotOpen,

        /// <summary>
        /// Secondary trigger condition to check if any valid alerts for a device before proceed with the Asynchronous tasks 
        /// </summary>
        RunWhenNoValidAlerts,

        /// <summary>
        /// Secondary trigger condition to check if the battery has charged before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenBatteryIsCharged,

        /// <summary>
        /// Secondary trigger condition to check there is enough disk space before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenEnoughDiskSpace,

        /// <summary>
        /// Secondary trigger condition to check if user is admin before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenLoggedInUserIsAdmin,

        /// <summary>
        /// Secondary trigger condition to check the system busy state before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenDordeTorNotBusy,

        /// <summary>
        /// Secondary trigger condition to check there is not enough disk space before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenNotEnoughDiskSpace,

        /// <summary>
        /// Secondary trigger condition to check if notifications are displayed before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenSystemAcceptsNotification,

        /// <summary>
        /// Secondary trigger condition to check if the system network is connected before proceeding with the Asynchronous tasks
        /// </summary>
        RunOnNetworkStatusConnected,

        /// <summary>
        /// Secondary trigger condition to check if the scan is executing in allowed between specific time before proceeding with the Asynchronous tasks
        /// </summary>
        RunWhenInTimeRange
    }
}
