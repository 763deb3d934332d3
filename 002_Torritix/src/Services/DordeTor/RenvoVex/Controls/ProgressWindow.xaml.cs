/*
 * Sets up a WPF user control's labels and button captions from SAInstaller resource strings,
 * starting the size label at "0%", and rejects typed text that holds anything other than the
 * digits 0–9.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using SAInstaller = Torritix.Services.DordeTor.RenvoVex.Resources.SAInstaller;

namespace Torritix.Services.DordeTor.RenvoVex.Controls
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : UserControl
    {
        public ProgressWindow()
        {
            InitializeComponent();
            lblSize.Content = "0%";
            btnCancel.Content = SAInstaller.Cancel;
            btnNext.Content = SAInstaller.InstallerNext;
            btnOk.Content = SAInstaller.Ok;
            btnFinish.Content = SAInstaller.Finish;
            lblLink.Content = SAInstaller.InstallerProxyLinkMessage;
            proxyHeader.Content = SAInstaller.InstallerProxySettings;
        }
        /// <summary>
        /// Setting Handled to true stops the text composition from going on, so the typed text is
        /// not entered. For example, "42" passes and "4a" is blocked.
        /// </summary>
        private void NumericOnly(object sender, TextCompositionEventArgs e)
        {
            e.Handled = ContainsNonDigit(e.Text);
        }
        private static bool ContainsNonDigit(string str)
        {
            // The pattern matches any single character outside 0–9, so an empty string gives false
            // and is let through.
            Regex reg = new Regex("[^0-9]");
            return reg.IsMatch(str);
        }
    }
}
