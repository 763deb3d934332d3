namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// How enumeration is run; None is zero and the default when unset.
    /// </summary>
    public enum EnumerationMode
    {
        /// <summary>
        /// Indicates none.
        /// </summary>
        None,
        /// <summary>
        /// Indicates the enumeration mode is default.
        /// </summary>
        Default,
        /// <summary>
        /// Indicates the enumeration mode is forceful.
        /// </summary>
        Force
    }
}
