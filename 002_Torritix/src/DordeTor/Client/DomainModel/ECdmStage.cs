namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Status of the CDM operation.
    /// </summary>
    public enum ECdmStage
    {
        /// <summary> Pre check. </summary>
        PreCheck,

        /// <summary> Compatibility check. </summary>
        Compatibility,
    }
}
