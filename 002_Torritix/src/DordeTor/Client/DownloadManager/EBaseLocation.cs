namespace Torritix.DordeTor.Client.DownloadManager
{
    /// <summary>
    /// Enum to store the Base Location
    /// </summary>
    public enum EBaseLocation
    {
        /// <summary>
        /// Numbering starts at 1, so a default of zero matches no location.
        /// </summary>
        Temp = 1,
        ProgramData
    }
}
