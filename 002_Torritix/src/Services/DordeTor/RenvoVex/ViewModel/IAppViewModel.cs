namespace Torritix.Services.DordeTor.RenvoVex.ViewModel
{
    /// <summary>
    /// Interface definitions for AppViewModel
    /// </summary>
    public interface IAppViewModel
    {

        /// <summary>
        /// Read arguments passed to installer and assigns property values accordingly
        /// </summary>
        /// <param name="args"> accepts silent- enumerates as silent update, update- enumerates as update, delete - enumerates as delete.</param>
        void SetInitialInformation(string[] args);
    }
}
