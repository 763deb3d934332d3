/*
 * Runs an installer window that sets the UI culture, exits at once if another instance is running,
 * and otherwise starts a background worker that checks prerequisites and then checks or installs
 * the product. Progress and results arrive through static events raised by installer classes, and
 * the handlers feed a view model and a progress control with three panels. A result string is
 * mapped to an exit code and a localized message, and most end paths call Environment.Exit with
 * ApplicationInfo.ExitCode. When the framework prerequisite fails, a second worker runs the same
 * DoWork in framework mode. A proxy form lets the user retry on a fresh worker. Because the events
 * are static, the handlers are detached and reattached around each run, and the UI is only changed
 * through Dispatcher.Invoke because the handlers can run on worker or timer threads.
 */
using Torritix.Services.DordeTor.Logger;
using Torritix.Services.DordeTor.RenvoVex.Catalog;
using Torritix.Services.DordeTor.RenvoVex.Utility;
using Torritix.Services.DordeTor.RenvoVex.ViewModel;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Forms;
using Torritix.Services.DordeTor.RenvoVex;
using ComboBox = System.Windows.Controls.ComboBox;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ListBox = System.Windows.Controls.ListBox;
using MenuItem = System.Windows.Controls.MenuItem;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
using SAInstaller = Torritix.Services.DordeTor.RenvoVex.Resources.SAInstaller;

namespace Torritix.Services.DordeTor.RenvoVex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Win32 ShowWindow. It is called with command 0 (SW_HIDE) to hide the main window of a
        /// running installer process.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        /// <summary>
        /// Win32 check for the main window handle. InstallDordeTor_OnDownload uses it together with
        /// WPF Visibility to tell whether a visible UI is still there to show an error.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(MainWindow));
                
        private readonly InstallDordeTor _installproduct = new InstallDordeTor();
        
        private RenvoVexPackage _installerPackage = new RenvoVexPackage();

        private ProgressViewModel _progressViewModel;

        private Installer _installFrameWork = new Installer();

        private Controls.ProgressWindow _progress = new Controls.ProgressWindow();

        /// <summary>
        /// Runs the first pass of worker_DoWork, which checks the product after start-up.
        /// CancelDownloadAndInstallation cancels it.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Runs worker_DoWork in framework mode, started by InstallDotNetFramework.
        /// worker_RunWorkerCompleted reads its IsBusy to decide whether to detach the static
        /// handlers.
        /// </summary>
        private readonly BackgroundWorker frameworkWorker = new BackgroundWorker();

        /// <summary>
        /// Holds the parent process ids of every running RenvoVex process. IsFirstInstance ignores
        /// a process whose id is in this list. The list is filled once and never cleared.
        /// </summary>
        private List<uint> parentProcessid = new List<uint>();

        /// <summary>
        /// The mode flags compare the lower-cased process argument with the enum member names. An
        /// argument such as "SilentWithUI" matches silentwithui, and the names differ, so at most
        /// one flag is true.
        /// </summary>
        private bool isSilent = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.silent.ToString();
        private bool isSilentWithUI = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.silentwithui.ToString();
        private bool isShowUI = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.showui.ToString();
        private bool isNoArgument = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.noargument.ToString();
        private bool isAutoUpdate = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.autoupdate.ToString();
        private bool isESupport = ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.esupport.ToString();
        #region "Enum"

        /// <summary>
        /// To enumerate the grid elements, Hides elements when grid elements change
        /// </summary>
        public enum ProgressWindowGrid
        {
            /// <summary>
            /// Install progress load
            /// </summary>
            InstallStatus,
            /// <summary>
            /// To display proxy url details
            /// </summary>
            ProxyDetails,
            /// <summary>
            /// Error on exception
            /// </summary>
            ErrorOccured
        }

        #endregion

        /// <summary>
        /// Constructor using IntializeComponent
        /// </summary>
        public MainWindow()
        {
            // The culture is set after InitializeComponent and before any instance check or
            // message, so every localized SAInstaller string read later uses it.
            InitializeComponent();
            SetCulture();
            LoadMainWindow();
        }

        /// <summary>
        /// setting language
        /// </summary>
        private void LoadMainWindow()
        {
            // The view model is created and bound before the instance check, so the handlers that
            // run later always find _progressViewModel set.
            _progressViewModel = new ViewModel.ProgressViewModel();
            DataContext = _progressViewModel;
            // A second copy ends here with the instanceRunning exit code. Because this runs inside
            // the constructor, the window is never shown and no worker starts.
            if (IsFirstInstance())
            {
                HandleFirstInstance();
            }
            else
            {
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.instanceRunning;
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);

                Environment.Exit(ApplicationInfo.ExitCode);
            }
        }

        /// <summary>
        /// Handle display of UI and first time installation proceess initialization
        /// </summary>
        private void HandleFirstInstance()
        {
            // Stored settings are loaded before the visibility decision below, which depends on
            // ApplicationInfo.IsUIVisible.
            SystemUtility.GetExistingSettingsFromDB();
            if(ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.autoupdate.ToString())
            {
                SystemUtility.CheckPreRequisiteAutoUpdate();
            }
            // In a hidden run the window is never shown. Later handlers test Visibility and
            // IsUIVisible and exit instead of waiting for a button click.
            if (ApplicationInfo.IsUIVisible)
                LoadHeightWidth();
            else
                Hide();
            // Starts the work in both cases, so a hidden run still checks and installs.
            InitializeExternalComponent();
        }

        /// <summary>
        /// Check which all process are running and get the parent process id of the running instance
        /// </summary>
        /// <param name="process"></param>
        private void GetParentID(Process[] process)
        {
            // A process that has already exited is skipped, so the parent ids of the others are
            // still gathered; a failed WMI lookup stops the loop.
            try
            {
                foreach (var item in process)
                {
                    // The WMI query asks Win32_Process for the parent of one process at a time, by
                    // its id.
                    var query = string.Format(@"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", item.Id);
                    using (var searcher = new System.Management.ManagementObjectSearcher(@"root\CIMV2", query))
                    using (var collection = searcher.Get())
                    {
                        var results = collection.GetEnumerator();
                        if (!results.MoveNext())
                            continue;

                        var queryObj = results.Current;
                        // Each ParentProcessId is added as uint so it can be compared with the
                        // cast process ids in IsFirstInstance.
                        parentProcessid.Add((uint)queryObj["ParentProcessId"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while checking for parent process: ", ex);
            }
        }

        /// <summary>
        /// Check whether another instance of the installer is already running
        /// </summary>
        /// <returns></returns>
        private bool IsFirstInstance()
        {
            bool isFirstInstance = true;
            // All processes with the installer's name are gathered, including this one.
            var process = Process.GetProcessesByName(ApplicationConstant.RenvoVex);
            var currentProcess = Process.GetCurrentProcess();
            // Parent ids are gathered first. A RenvoVex process that started another RenvoVex
            // process then does not count as a rival instance.
            GetParentID(process);
            foreach (var item in process)
            {
                // Example: A (id 100) started B (id 200), and B runs this check. The list holds
                // 100 and A's own parent. A is skipped as a parent, B is skipped as the current
                // process, and the result is true. A third copy with no child would return false.
                if (!parentProcessid.Contains((uint)item.Id))
                {
                    if (!(item.Id == currentProcess.Id))
                    {
                        // The first rival found decides the result, so the loop stops.
                        return isFirstInstance = false;
                    }
                }
            }

            return isFirstInstance;
        }

        /// <summary>
        /// set the culture as per the language for application
        /// </summary>
        private void SetCulture()
        {
            // The language and culture are joined as in "en" + "-" + "US" = "en-US". A pair the
            // CultureInfo constructor does not know makes it throw, and the window is not built.
            var cultureInfo = new CultureInfo(ApplicationInfo.Language + "-" + ApplicationInfo.Culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            // A right-to-left UI culture such as Arabic mirrors the whole window. Every other
            // culture keeps left-to-right.
            FlowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Set the application close flag and intialize for progress notification event
        /// </summary>
        private void InitializeExternalComponent()
        {
            // set the finish window not to process
            ApplicationInfo.IsFinishPage = false;
            // intialize method for progress
            ViewModel.ProgressViewModel.ProgressWindowClick += ProgressViewModel_ProgressWindowClick;
            // The first run is always a product check, not in framework mode. worker_DoWork reads
            // both flags.
            ApplicationInfo.IsFrameWork = false;
            ApplicationInfo.IsCheck = true;
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            // CancelDownloadAndInstallation requires this to be true before it cancels and exits.
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Take actions as per the event Ok,Close and Finish
        /// </summary>
        /// <param name="e"></param>
        private void ProgressViewModel_ProgressWindowClick(ViewModel.ProgressViewModel.ButtonClickType e)
        {
            // The view model raises ProgressWindowClick as a static event for each button. Each
            // case below handles one button, and any other value does nothing.
            switch (e)
            {
                case ViewModel.ProgressViewModel.ButtonClickType.Cancel:
                    CancelDownloadAndInstallation();
                    break;
                case ViewModel.ProgressViewModel.ButtonClickType.Retry:
                    RetryDownload();
                    break;
                case ViewModel.ProgressViewModel.ButtonClickType.Close:
                    // Close exits with whatever exit code the last result set. After an error that
                    // is the code chosen by ChangingUserInterface.
                    Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                    Environment.Exit(ApplicationInfo.ExitCode);
                    break;
                case ViewModel.ProgressViewModel.ButtonClickType.Finish:
                    // Finish only hides the window. Setting IsUIVisible false makes the later
                    // result handlers exit the process instead of waiting for input.
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        Hide();
                        ApplicationInfo.IsUIVisible = false;
                    }));
                    break;
                case ViewModel.ProgressViewModel.ButtonClickType.Proxy:
                    // Proxy shows the form that RetryDownload reads.
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        ControlWindowVisibility(ProgressWindowGrid.ProxyDetails);
                    }));
                    break;
                case ViewModel.ProgressViewModel.ButtonClickType.Minimize:
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        WindowState = WindowState.Minimized;
                    }));
                    break;
            }
        }

        /// <summary>
        /// Reads the proxy form, stores the settings in ApplicationInfo.ManualProxy and
        /// ApplicationInfo.Proxy, switches back to the progress panel, and starts a new worker.
        /// </summary>
        private void RetryDownload()
        {
            Logger.Info("Proxy details provided and RetryInstallation triggered");
            // A new Proxy object replaces any earlier one, so values from an earlier retry do not
            // carry over.
            ApplicationInfo.ManualProxy = new Proxy();
            #region Proxy
            ApplicationInfo.ManualProxy.ProxyOption = DordeTor.DomainModel.EProxyOption.Manual;
            ApplicationInfo.ManualProxy.IsAuthenticationRequired = false;
            // All form controls are read inside this Dispatcher call, and the worker starts only
            // after it returns, so the proxy is fully set first.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                ProgressWindow.ProxyDetails.Visibility = Visibility.Collapsed;
                ProgressWindow.lblLink.Visibility = Visibility.Hidden;
                string proxyURL = string.Empty;
                // use the given proxy setting
                string proxyAddress = ProgressWindow.PrxyAddrdefault.Text;
                // An empty or non-numeric port gives port 0, which no proxy listens on: the
                // retry's download then fails and is reported like any unreachable proxy.
                int.TryParse(ProgressWindow.PrxyPortdefault.Text, out int proxyPort);
                string proxyDomain = ExtensionUtility.GetProxyDomain(ProgressWindow.PrxyUserName.Text);
                string proxyUsername = ExtensionUtility.GetProxyUserName(ProgressWindow.PrxyUserName.Text);
                SecureString proxyPassword = !string.IsNullOrEmpty(ProgressWindow.PrxyPassword.Password) ? ProgressWindow.PrxyPassword.Password.ToSecureString() : string.Empty.ToSecureString();
                // Marking the proxy as manual makes RenvoVexPackage_OnDownload send ManualProxy
                // over the named pipe after a successful patch download.
                ApplicationInfo.ProxyType = Catalog.EProxyType.manual;
                NetworkCredential networkCred = null;
                // pass proxy authentication values while username and password is not empty
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword.SecureStrToString()))
                {
                    // The three-argument NetworkCredential is used only when the user name text
                    // yielded a domain.
                    networkCred = string.IsNullOrEmpty(proxyDomain) ? new NetworkCredential(proxyUsername, proxyPassword.SecureStrToString()) : new NetworkCredential(proxyUsername, proxyPassword.SecureStrToString(), proxyDomain);
                    ApplicationInfo.ManualProxy.IsAuthenticationRequired = true;
                    ApplicationInfo.ManualProxy.ProxySecretCode = proxyPassword.SecureStrToString();
                    ApplicationInfo.ManualProxy.ProxyUserName = proxyUsername;
                }

                if (!proxyAddress.StartsWith("http://"))
                {
                    proxyURL = "http://" + proxyAddress.ToDecodedString();
                }
                else
                {
                    proxyURL = proxyAddress.ToDecodedString();
                }

                // Bypassing local addresses is off and there is no bypass list, so every request
                // goes through this proxy.
                ApplicationInfo.Proxy = new WebProxy(proxyURL + ":" + proxyPort, false, null, networkCred);
                ApplicationInfo.ManualProxy.ModifiedTime = DateTime.Now;
                // ManualProxy keeps the address as typed, while the WebProxy above uses the
                // decoded form with the scheme.
                ApplicationInfo.ManualProxy.ProxyAddress = proxyAddress;
                ApplicationInfo.ManualProxy.ProxyDomain = proxyDomain;
                ApplicationInfo.ManualProxy.ProxyPort = proxyPort;
                ApplicationInfo.ManualProxy.ProxyType = "Manual";
                #endregion
                ProgressWindow.lblSize.Visibility = Visibility.Hidden;
                // The percentage label is reset so the retry starts from 0% rather than showing
                // the failed run's last value.
                ProgressWindow.lblSize.Content = "0%";
                ControlWindowVisibility(ProgressWindowGrid.InstallStatus);
            }));
            StartBackgroundWorker();
        }

        /// <summary>
        /// Starts another run of worker_DoWork on a new BackgroundWorker. The Dispatcher call makes
        /// RunWorkerAsync run on the UI thread, so the completed handler also comes back there.
        /// </summary>
        private void StartBackgroundWorker()
        {
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                // A download stopped by cancellation has to be rearmed through the download
                // manager before the new run. After any other failure the manager is left as it
                // is.
                if (ApplicationInfo.InstallationCancelled)
                {
                    DependencyConfiguration.DependencyConfig.UnityContainer.Resolve<DownloadManager.IDownloadManager>().RetryDownload();
                }

                // The flag is cleared before the worker starts, so worker_DoWork's framework
                // branch does not treat a fresh failure as a cancellation.
                ApplicationInfo.InstallationCancelled = false;
                // A new worker is used because RunWorkerAsync throws on a worker that is still
                // busy, and the fields may still be running.
                var retryWorker = new BackgroundWorker();

                retryWorker.DoWork += worker_DoWork;
                retryWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
                retryWorker.WorkerSupportsCancellation = true;
                retryWorker.RunWorkerAsync();
            }));
        }

        /// <summary>
        /// Runs when any of the workers finishes.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The framework worker, started from the first worker's product check, goes on with
            // the same handlers; they are detached when it completes.
            if (!frameworkWorker.IsBusy)
                RemovePropertyChanged();
        }

        /// <summary>
        /// Shared by worker, frameworkWorker and every retry worker. ApplicationInfo.IsFrameWork
        /// and ApplicationInfo.IsCheck choose what it does.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is only checked at entry. A cancel that arrives later is handled by
            // CancelDownloadAndInstallation, which stops the download and exits.
            if ((sender as BackgroundWorker).CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // These are static events. The handlers of an earlier run are detached first, so a
            // retry or the framework worker does not add a second subscription.
            RemovePropertyChanged();
            RenvoVexPackage.OnProgress += RenvoVexPackage_OnProgress;
            ExtensionUtility.OnProgress += ExtensionUtility_OnProgress;
            RenvoVexPackage.OnDownload += RenvoVexPackage_OnDownload;
            RenvoVexPackage.OnSuccess += RenvoVexPackage_OnSuccess;
            InstallDordeTor.OnDownload += InstallDordeTor_OnDownload;
            Catalog.AutoUpdate.OnDownload += AutoUpdate_OnDownload;

            // The framework branch runs on frameworkWorker, whose completion calls
            // RemovePropertyChanged when this branch ends.
            if (ApplicationInfo.IsFrameWork)
            {
                // Runs the framework installer on this worker thread. The result and
                // ApplicationInfo.IsRestartRequired choose one of three branches.
                Catalog.EErrorCode returnCode = _installFrameWork.InstallDotNetFramework();
                #region "Install Dot Net Framework"

                // The framework is in place with no restart needed, so the UI goes back to the
                // prerequisites progress view and the product step runs again.
                if (returnCode == Catalog.EErrorCode.None && !ApplicationInfo.IsRestartRequired)
                {
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        ControlWindowVisibility(ProgressWindowGrid.InstallStatus);
                        _progressViewModel.ProgressHeader = SAInstaller.InstallerPrerequisites;
                        _progressViewModel.ProgressMessage = SAInstaller.InstallerPrerequisitesMessage;
                        ProgressWindow.btnCancel.IsEnabled = true;
                        ProgressWindow.lblSize.Visibility = Visibility.Hidden;
                        ProgressWindow.lblSize.Content = "0%";
                    }));
                    // OnProductCheck is attached just before the product step, so a failure from
                    // that step reaches ChangingUserInterface.
                    InstallDordeTor.OnProductCheck += InstallDordeTor_OnProductCheck;
                    // IsCheck is set true at start-up, so the product step first runs the check.
                    // InstallProduct runs only if something else has cleared the flag.
                    if (ApplicationInfo.IsCheck)
                    {
                        _installproduct.InstallProductCheck();
                    }
                    else
                    {
                        _installproduct.InstallProduct();
                    }
                }
                else if (ApplicationInfo.IsRestartRequired)
                {
                    // A restart takes priority over the return code. The exit code and the restart
                    // message are set, and the user closes the window.
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.restartExit;
                        ChangingUserInterface(nameof(ApplicationConstant.ExitCode.frameworkRestart));
                    }));
                }
                else if (!ApplicationInfo.InstallationCancelled)
                {
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        Logger.Error("Unexpeceted Error Occured during Framework Installation");
                        // The error code's name is passed on, so an unknown name falls to the
                        // generic message in ChangingUserInterface.
                        ChangingUserInterface(returnCode.ToString());
                    }));
                }
                #endregion

            }
            else
            {
                InstallDordeTor.OnProductCheck += InstallDordeTor_OnProductCheck;
                if (ApplicationInfo.IsCheck)
                {
                    _installproduct.InstallProductCheck();
                }
                else
                {
                    _installproduct.InstallProduct();
                }
            }
        }

        /// <summary>
        /// Updates the progress label.
        /// </summary>
        /// <param name="percentage">The percentage.</param>
        private void ExtensionUtility_OnProgress(string percentage)
        {
            // The label is set on the UI thread, because the event can be raised from the worker.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                ProgressWindow.lblSize.Content = percentage + "%";
            }));
        }

        /// <summary>
        /// Handles the OnSuccess event of the RenvoVexPackage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RenvoVexPackage_OnSuccess(object sender, EventArgs args)
        {
            // Success is shown the same way as the end of a download: cancel is disabled and the
            // percentage is hidden and reset.
            AutoUpdate_OnDownload(false);
        }

        /// <summary>
        /// Updates the progress display for the download state
        /// </summary>
        /// <param name="isDownload"></param>
        private void AutoUpdate_OnDownload(bool isDownload)
        {
            // When isDownload is true, Cancel is enabled and the percentage is shown, and the
            // header and message depend on the kind of work: an upgrade, a patch (.msp), or a base
            // download. When it is false, Cancel is disabled and the label is reset.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                if (isDownload)
                {
                    ProgressWindow.btnCancel.IsEnabled = true;
                    ProgressWindow.lblSize.Visibility = Visibility.Visible;
                    // IsMspBeingDownloaded comes from the file names seen in
                    // RenvoVexPackage_OnProgress, so the message follows the last file reported.
                    if (!ApplicationInfo.IsUpgrade)
                    {
                        if (ApplicationInfo.IsMspBeingDownloaded)
                        {
                            _progressViewModel.ProgressMessage = SAInstaller.InstallerFilesMessageFull;
                        }
                        else
                        {
                            _progressViewModel.ProgressMessage = SAInstaller.InstallerFilesMessageBase;
                        }
                        _progressViewModel.ProgressHeader = SAInstaller.InstallerFiles;
                    }
                    else
                    {
                        _progressViewModel.ProgressHeader = SAInstaller.InstallerUpdate;
                        _progressViewModel.ProgressMessage = SAInstaller.InstallerUpdateMessage;
                    }
                }
                else
                {
                    ProgressWindow.btnCancel.IsEnabled = false;
                    ProgressWindow.lblSize.Visibility = Visibility.Hidden;
                    ProgressWindow.lblSize.Content = "0%";
                }
            }));
        }

        /// <summary>
        /// Handle Product Check assest trigger
        /// </summary>
        /// <param name="failure"></param>
        private void InstallDordeTor_OnProductCheck(InstallDordeTor.ProductCheckFailure failure)
        {
            // The failure's enum name is matched against the string cases in
            // ChangingUserInterface, for example "framework", "space" or "os".
            ChangingUserInterface(failure.ToString());
        }

        /// <summary>
        /// Handle Message Trigger for UI
        /// </summary>
        /// <param name="message"></param>
        private void InstallDordeTor_OnDownload(Catalog.EErrorCode message)
        {
            // The main window handle is read on the raising thread before the Dispatcher call. The
            // check below needs both WPF Visibility and the Win32 visibility state.
            Process process = Process.GetCurrentProcess();
            IntPtr handle = process.MainWindowHandle;
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                 // When nothing is visible to show an error, the process exits here with the exit
                 // code already set. Environment.Exit does not return, so ChangingUserInterface
                 // below is skipped and the code is not mapped from this message.
                 if (this.Visibility == Visibility.Hidden || !IsWindowVisible(handle) )
                {
                    ApplicationInfo.IsUIVisible = false;
                    Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                    Environment.Exit(ApplicationInfo.ExitCode);
                }
            }));
            // With a visible window, the error code's name chooses the exit code and the message.
            ChangingUserInterface(message.ToString());
  
        }

        /// <summary>
        /// Handle Successful Trigger for UI, To hide elements in grid
        /// </summary>
        /// <param name="isSuccess"></param>
        private void RenvoVexPackage_OnDownload(bool isSuccess)
        {
            // Only success is handled. A false value changes nothing, because failures arrive
            // through InstallDordeTor_OnDownload.
            if (isSuccess)
            {
                Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    ProgressWindow.imgGreentick.Visibility = Visibility.Visible;
                    ProgressWindow.lblLink.Visibility = Visibility.Hidden;
                    // The error panel also shows completion: the green tick is shown, and the
                    // proxy link is hidden.
                    ControlWindowVisibility(ProgressWindowGrid.ErrorOccured);
                    // A finished patch download ends the install. Any other successful download
                    // only returns the window to the progress panel.
                    if (ApplicationInfo.IsMspBeingDownloaded)
                    {
                        if (ApplicationInfo.ProxyType == Catalog.EProxyType.manual)
                        {
                             #region  Proxy
                            // A manual proxy from RetryDownload is serialized to JSON and sent
                            // through the named pipe with the SaveProxy command.
                            var jsonProxy = new JavaScriptSerializer().Serialize(ApplicationInfo.ManualProxy);
                            SystemUtility.InvokeNamePipeClient(ApplicationConstant.SaveProxy, jsonProxy);
                            #endregion
                        }

                        if (ApplicationInfo.IsUIVisible)
                        {
                            // 60 * 1000 = 60000 ms. With the window visible, the installer exits
                            // normally one minute after completion unless a button ends it first.
                            var autoTimer = new System.Timers.Timer(60 * 1000); // in 60 seconds
                            autoTimer.Elapsed += Timer_Elapsed;
                            autoTimer.Start();
                        }

                        _progressViewModel.ErrorHeader = SAInstaller.InstallerComplete;
                        ProgressWindow.btnOk.Visibility = Visibility.Collapsed;
                        ProgressWindow.btnFinish.Visibility = Visibility.Collapsed;
                        ProgressWindow.btnLaunch.Visibility = Visibility.Visible;
                        _progressViewModel.ErrorMessage = SAInstaller.InstallerCompleteMessage;
                        // With silentwithui or showui the product UI is launched. When this window
                        // is visible as well, the installer then exits at once with the normal
                        // code.
                        if (isSilentWithUI || isShowUI)
                        {
                            #region launch ui when app install service process added with param silentwithUI or ShowUI
                            SystemUtility.LaunchDordeTorUI();
                             if (ApplicationInfo.IsUIVisible)
                            {
                                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.normal;
                                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                                Environment.Exit(ApplicationInfo.ExitCode);
                            }
                            #endregion
                        }
                        // A hidden run, or an esupport run, exits with the normal code here,
                        // without waiting for the timer.
                        if(!ApplicationInfo.IsUIVisible || isESupport)
                        {
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.normal;
                            Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                            Environment.Exit(ApplicationInfo.ExitCode);
                        }
                    }
                    else
                    {
                        if (isESupport)
                        {
                            // For esupport, the progress panel is shown and then the main window
                            // of the first running RenvoVex process is hidden with command 0.
                            ControlWindowVisibility(ProgressWindowGrid.InstallStatus);
                            var processes = Process.GetProcessesByName(ApplicationConstant.RenvoVex);
                            if (processes != null && processes.Count() != 0)
                            {
                                ShowWindow(processes.FirstOrDefault().MainWindowHandle, 0);
                            }
                        }
                        else
                        { 
                            ControlWindowVisibility(ProgressWindowGrid.InstallStatus);
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Normal exit trigger
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer fires on a thread-pool thread, so the exit is marshalled onto the UI
            // thread.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.normal;
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                Environment.Exit(ApplicationInfo.ExitCode);
            }));
        }

        /// <summary>
        /// To change the user interface to error form
        /// </summary>
        /// <param name="exitCode"></param>
        private void ChangingUserInterface(string exitCode)
        {
            // exitCode is the name of an enum value from the product check or the download
            // results. The name "framework" starts the framework install; any other name shows the
            // error panel with a mapped exit code and message.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
            if (exitCode.Equals(ApplicationConstant.ExitCode.framework.ToString()))
                {
                  
                    Logger.Info("prerequisite condition of framwork failed. Initiating framework download");
                    ControlWindowVisibility(ProgressWindowGrid.InstallStatus);
                    _progressViewModel.ProgressHeader = SAInstaller.InstallerComponents;
                    _progressViewModel.ProgressMessage = SAInstaller.InstallerComponentMessage;
                    ProgressWindow.lblSize.Visibility = Visibility.Visible;
                    ProgressWindow.lblSize.Content = "0%";
                    // Starts frameworkWorker. Its DoWork reruns the product step when the
                    // framework install succeeds.
                    InstallDotNetFramework();
                }
                else
                {
                    ControlWindowVisibility(ProgressWindowGrid.ErrorOccured);
                    // The cancel header and the unexpected-error message are defaults. Each case
                    // below overrides the message, and an unlisted name keeps both defaults and
                    // leaves ApplicationInfo.ExitCode unchanged.
                    _progressViewModel.ErrorHeader = SAInstaller.InstallerCancelMessage;
                    _progressViewModel.ErrorMessage = SAInstaller.UnexpectedErrorMessage;
                    ProgressWindow.lblLink.Visibility = Visibility.Hidden;
                    ProgressWindow.imgGreentick.Visibility = Visibility.Hidden;

                    switch (exitCode)
                    {
                        case "commercial":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.commercial;
                            _progressViewModel.ErrorMessage = SAInstaller.CommercialInstalledMessage;
                            break;
                        case "frameworkRestart":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.restartExit;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerFrameworkRestart;
                            break;
                        case "DordeTorAgentHigherVersionNotAvailable":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.higherVersionNotAvailable;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerNoHigerVersion;
                            break;
                        case "space":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.space;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerSpaceMessage;
                            break;
                        case "platform":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.platform;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerPlatformMessage;
                            break;
                        case "os":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.os;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerOSMessage;
                            break;
                        case "instanceRunning":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.instanceRunning;
                            _progressViewModel.ErrorHeader = SAInstaller.InstallerInstanceRunning;
                            _progressViewModel.ErrorMessage = SAInstaller.InstallerInstanceRunningMessage;
                            // With no visible window there is no one to read the message, so the
                            // process exits with instanceRunning.
                            if (this.Visibility != Visibility.Visible)
                            {
                                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                                Environment.Exit(ApplicationInfo.ExitCode);
                            }
                            break;
                        case "TempDirectoryCreationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.directoryCreation;
                            _progressViewModel.ErrorMessage = SAInstaller.DirectoryCreationFailed;
                            break;
                        case "CatalogFileDownloadFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.catalogDownload;
                            _progressViewModel.ErrorMessage = SAInstaller.CatalogDownloadFailed;
                            break;
                        case "CatalogFileCertificateValidationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.catalogValidation;
                            _progressViewModel.ErrorMessage = SAInstaller.CatalogValidationFailed;
                            break;
                        case "CatalogDecompressionFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.decompression;
                            _progressViewModel.ErrorMessage = SAInstaller.CatalogDeCompressionFailed;
                            break;
                        case "SupportAsssitDownloadFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.saDownload;
                            _progressViewModel.ErrorMessage = SAInstaller.ApplicationFileDownlaodFailed;
                            break;
                        case "DordeTorHashValidationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.saValidation;
                            _progressViewModel.ErrorMessage = SAInstaller.ApplicationFileValidationFailed;
                            break;
                        case "DordeTorCertificateValidationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.certificateValidation;
                            _progressViewModel.ErrorMessage = SAInstaller.ApplicationFileValidationFailed;
                            break;
                        case "DordeTorInstallationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.saInstallation;
                            _progressViewModel.ErrorMessage = SAInstaller.ApplicationFileInstallationFailed;
                            break;
                        case "DordeTorUpgradeFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.saUpgrade;
                            _progressViewModel.ErrorMessage = SAInstaller.ApplicationFileUpgradationFailed;
                            break;
                        case "FrameworkDownloadFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.frameworkDownloadFailed;
                            _progressViewModel.ErrorMessage = SAInstaller.FrameowrkDownloadFailed;
                            break;
                        case "FrameworkInstallationFailed":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.frameworkInstallationFailed;
                            _progressViewModel.ErrorMessage = SAInstaller.FrameworkInstallationFailed;
                            break;
                        case "DordeTorBusy":
                            ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.saBusy;
                            _progressViewModel.ErrorMessage = SAInstaller.DordeTorUIRunning;
                            break;
                        default:
                            break;
                    }

                    // A missing network with no proxy set overrides any case above: the
                    // proxyDetails exit code, the proxy message and the link to the proxy form.
                    // For example, "CatalogFileDownloadFailed" with no network ends as
                    // proxyDetails.
                    if (ApplicationInfo.IsNoNetworkAvailable && ApplicationInfo.Proxy == null)
                    {
                        ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.proxyDetails;
                        ProgressWindow.lblLink.Visibility = Visibility.Visible;
                        _progressViewModel.ErrorMessage = SAInstaller.InstallerProxyFirstMessage;
                    }
                }
            }));
        }

        /// <summary>
        /// Changes the progress information.
        /// </summary>
        /// <param name="percentage">The percentage.</param>
        /// <param name="ContentLength">Length of the content.</param>
        /// <param name="extensionDownloaded">The extension downloaded.</param>
        private void RenvoVexPackage_OnProgress(int percentage, int ContentLength, string extensionDownloaded)
        {
            // The percentage label and IsMspBeingDownloaded are updated on the UI thread. The
            // completion handlers read that flag later.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {

                // String.Contains is case-sensitive, so "patch.msp" sets the patch flag but
                // "PATCH.MSP" does not. Every report updates the flag, so the last file reported
                // decides it.
                if (extensionDownloaded.Contains(".msp"))
                {
                    ApplicationInfo.IsMspBeingDownloaded = true;
                }
                else
                {
                    ApplicationInfo.IsMspBeingDownloaded = false;
                }

                ProgressWindow.lblSize.Content = percentage + "%";
            }));
        }

        /// <summary>
        /// To load window after layout
        /// </summary>
        private void LoadHeightWidth()
        {
            // Shows a visible run centred and in the taskbar. AllowsTransparency is set before
            // Show because WPF only accepts it while the window has not yet been shown.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Opacity = 1.0;
            ShowInTaskbar = true;
            AllowsTransparency = true;
            // Setting Topmost to true and then back to false brings the window to the front
            // without keeping it above other windows.
            Topmost = true;
            Topmost = false;
            Focus();            
            Show();
            ApplicationInfo.ApplicationClosed = false;
        }

        /// <summary>
        /// To Intiate installer instance for framework
        /// </summary>
        private void InstallDotNetFramework()
        {
            // The progress handler is attached before the worker starts. worker_DoWork detaches
            // and reattaches it, which leaves one subscription.
            RenvoVexPackage.OnProgress += RenvoVexPackage_OnProgress;
            // The flag must be set before RunWorkerAsync, because worker_DoWork reads it to choose
            // the framework branch.
            ApplicationInfo.IsFrameWork = true;
            frameworkWorker.DoWork += worker_DoWork;
            frameworkWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            frameworkWorker.WorkerSupportsCancellation = true;
            frameworkWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stop Download of the files
        /// </summary>
        private void CancelDownloadAndInstallation()
        {
            // This flag is set in InitializeExternalComponent, so after start-up Cancel always
            // stops the download and ends the process.
            if (worker.WorkerSupportsCancellation)
            {
                // The cancelled flag is set before the download is stopped, so the framework
                // branch, if it is running, does not report the stop as an error.
                ApplicationInfo.InstallationCancelled = true;
                worker.CancelAsync();
                DependencyConfiguration.DependencyConfig.UnityContainer.Resolve<DownloadManager.IDownloadManager>()
                    .StopDownload();
                // The handlers are detached before exiting, so progress or result events raised
                // while the process shuts down no longer reach this window.
                RemovePropertyChanged();
                ApplicationInfo.ExitCode = (int)ApplicationConstant.ExitCode.installerCancelled;
                Logger.Info("Application Exit Code: " + ApplicationInfo.ExitCode);
                // Cancel always ends the process with the installerCancelled code.
                Environment.Exit(ApplicationInfo.ExitCode);
            }
        }

        /// <summary>
        /// To control elements of upadte grid as per requirement
        /// </summary>
        /// <param name="gridVisible"></param>
        private void ControlWindowVisibility(ProgressWindowGrid gridVisible)
        {
            // Keeps exactly one of the three panels visible and collapses the other two.
            // ErrorOccured, and any other value, falls to the default and shows the error or
            // result panel.
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                switch (gridVisible)
                {
                    case ProgressWindowGrid.InstallStatus:
                        ProgressWindow.ProxyDetails.Visibility = Visibility.Collapsed;
                        ProgressWindow.InstallStatus.Visibility = Visibility.Visible;
                        ProgressWindow.ErrorOccured.Visibility = Visibility.Collapsed;
                        break;
                    case ProgressWindowGrid.ProxyDetails:
                        ProgressWindow.ProxyDetails.Visibility = Visibility.Visible;
                        ProgressWindow.InstallStatus.Visibility = Visibility.Collapsed;
                        ProgressWindow.ErrorOccured.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        ProgressWindow.ProxyDetails.Visibility = Visibility.Collapsed;
                        ProgressWindow.InstallStatus.Visibility = Visibility.Collapsed;
                        ProgressWindow.ErrorOccured.Visibility = Visibility.Visible;
                        break;
                }
            }));
        }

        /// <summary>
        /// To remove event added to cancel downloading and patching operation on close
        /// </summary>
        private void RemovePropertyChanged()
        {
            // Every handler that worker_DoWork attaches is detached.
            RenvoVexPackage.OnProgress -= RenvoVexPackage_OnProgress;
            ExtensionUtility.OnProgress -= ExtensionUtility_OnProgress;
            RenvoVexPackage.OnDownload -= RenvoVexPackage_OnDownload;
            RenvoVexPackage.OnSuccess -= RenvoVexPackage_OnSuccess;
            InstallDordeTor.OnDownload -= InstallDordeTor_OnDownload;
            Catalog.AutoUpdate.OnDownload -= AutoUpdate_OnDownload;
            InstallDordeTor.OnProductCheck -= InstallDordeTor_OnProductCheck;
        }
    }
}
