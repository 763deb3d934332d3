namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Values are Windows build numbers, so a build can be cast and compared with these, e.g. 17763
    /// is at least RS4 (17134) but below CB1 (22000). Members are in ascending order.
    /// </summary>
    public enum OSVersion
    {
        /// <summary>
        /// Windows 10 TH2 release.
        /// </summary>
        TH2 = 10586,

        /// <summary>
        /// Windows 10 RS1 release.
        /// </summary>
        RS1 = 14393,

        /// <summary>
        /// Windows 10 RS2 release.
        /// </summary>
        RS2 = 15063,

        /// <summary>
        /// Windows 10 RS3 release.
        /// </summary>
        RS3 = 16299,

        /// <summary>
        /// Windows 10 RS4 release.
        /// </summary>
        RS4 = 17134,

        /// <summary>
        /// Windows 11 CB1 release.
        /// </summary>
        CB1 = 22000
    }
}
