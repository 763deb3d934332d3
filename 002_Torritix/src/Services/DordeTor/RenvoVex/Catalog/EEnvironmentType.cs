namespace Torritix.Services.DordeTor.RenvoVex.Catalog
{
    /// <summary>
    /// Enum to identify environment 
    /// </summary>
    public enum EEnvironmentType
    {
        /// <summary>
        /// QA environment
        /// </summary>
        QA = 0,
        /// <summary>
        /// SIT environment
        /// </summary>
        SIT,
        /// <summary>
        ///  UAT environment
        /// </summary>
        UAT,
        /// <summary>
        /// Production environment
        /// </summary>
        PROD
    }
}
