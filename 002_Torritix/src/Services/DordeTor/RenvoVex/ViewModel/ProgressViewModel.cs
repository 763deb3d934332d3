/*
 * Holds the progress window's four texts and one command that every button shares. Each setter
 * stores its value and raises PropertyChanged under the property's own name, so a bound view
 * refreshes. The command turns its string parameter into a ButtonClickType and raises the static
 * ProgressWindowClick, so a listener hears clicks from any instance without holding a reference to
 * it.
 */
namespace Torritix.Services.DordeTor.RenvoVex.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using Torritix.DordeTor.Client.RenvoVex.Utility;

    /// <summary>
    /// Texts of the progress window and its buttons. A button's command parameter names the
    /// ButtonClickType that ProgressWindowClick reports.
    /// </summary>
    public class ProgressViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Names must match the buttons' command parameters exactly, because the Enum.Parse
        /// overload used below is case-sensitive: "Cancel" maps to Cancel, "cancel" does not.
        /// </summary>
        public enum ButtonClickType
        {
            Cancel,
            Retry,
            Close,
            Finish,
            Proxy,
            Minimize
        }

        public delegate void ButtonClick(ButtonClickType clickType);

        /// <summary>
        /// Static, so the window hears the buttons of whichever view model it shows.
        /// </summary>
        public static event ButtonClick ProgressWindowClick;

        public event PropertyChangedEventHandler PropertyChanged;

        private string _progressHeader;
        private string _progressMessage;
        private string _errorHeader;
        private string _errorMessage;

        /// <summary>
        /// The null second argument means no can-execute predicate. A parameter that is not a
        /// string fails the cast, and an unknown name makes Enum.Parse throw inside the action.
        /// With no subscriber, the null-conditional call does nothing.
        /// </summary>
        public ICommand ButtonCommand { get; } = new DelegateCommand(
            parameter => ProgressWindowClick?.Invoke((ButtonClickType)Enum.Parse(typeof(ButtonClickType), (string)parameter)), null);

        public string ProgressHeader
        {
            get { return _progressHeader; }
            set { _progressHeader = value; OnPropertyChanged(); }
        }

        public string ProgressMessage
        {
            get { return _progressMessage; }
            set { _progressMessage = value; OnPropertyChanged(); }
        }

        public string ErrorHeader
        {
            get { return _errorHeader; }
            set { _errorHeader = value; OnPropertyChanged(); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, for example "ProgressHeader", so
        /// setters pass no argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
