namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Determines the type of project in which the user is registered.
    /// </summary>
    public enum EProjectType
    {
        /// <summary>
        /// Gets the value that represents the consumer project.
        /// </summary>
        Consumer,

        /// <summary>
        /// Gets the value that represents the commercial project.
        /// </summary>
        Commercial,

        /// <summary>
        /// Gets the value that represents the ProManage project.
        /// </summary>
        ProManage
    }
}
