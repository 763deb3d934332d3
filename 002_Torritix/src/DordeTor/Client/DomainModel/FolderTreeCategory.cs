namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Defines backup folder tree categories.
    /// </summary>
    public enum FolderTreeCategory
    {
        /// <summary>
        /// Specifies Skipped files.
        /// </summary>
        SkippedFiles,

        /// <summary>
        /// Specifies Success files.
        /// </summary>
        SuccessFiles,

        /// <summary>
        /// Specifies Backedup files.
        /// </summary>
        BackedUpFiles
    }
}
