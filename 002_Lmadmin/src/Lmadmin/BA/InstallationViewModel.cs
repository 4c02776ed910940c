/*
 * Drives the installer's UI state for a bootstrapper built on the WiX engine. It subscribes to the
 * engine's detect, plan and apply events, moves the shared RootViewModel.State through the
 * detected, trusted-storage-check, applying, applied and failed states, and exposes the commands
 * and flags the view binds to. Detection ends in DetectComplete, which reads the command line,
 * refines the detected state from registry data, and then either waits for the user or plans
 * automatically; PlanComplete starts the apply and ApplyComplete records its outcome. Before an
 * uninstall from the full UI, a BackgroundWorker runs a trusted-storage check whose result gates
 * the uninstall and license-return controls. After a failed apply, the per-package logs are merged
 * into one file and scanned for error codes to show the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Forms;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Lmadmin.BA
{
    /// <summary>
    /// Most enabled flags below are computed from root.State on each read, so the view sees new
    /// values only when a PropertyChanged is raised for that property name.
    /// </summary>
    public class InstallationViewModel : PropertyNotifyBase
    {
        /// <summary>
        /// Shared with the rest of the UI; this class both reads and writes its State, Canceled and
        /// PreApplyState.
        /// </summary>
        RootViewModel root;

        /// <summary>
        /// Set from the engine's restart result in ApplyComplete and cleared in ApplyBegin;
        /// RestartCommand needs it true.
        /// </summary>
        bool restartRequired;
        /// <summary>
        /// True only after PrepareLogFile has written the merged log completely; LogFileCommand
        /// opens the file only then.
        /// </summary>
        bool logFilePrepared;
        /// <summary>
        /// Product code of the related bundle reported most recently; DetectLmadmin uses it to find
        /// the cached bundle's path under the Uninstall registry key.
        /// </summary>
        string bundleProductCode;
        /// <summary>
        /// Names of engine string variables that hold log file paths. It starts with the bundle
        /// log, gains two entries per planned package, and PrepareLogFile walks it in order.
        /// </summary>
        List<string> logVariables;

        /// <summary>
        /// Result of the last trusted-storage check. It is null until the first check finishes, and
        /// every TS property treats null as having no result.
        /// </summary>
        CheckResult tsCheckResult;

        /// <summary>
        /// Set false in DetectBegin and true at the very end of DetectComplete, after whichever
        /// branch ran.
        /// </summary>
        public bool DetectCompleted { get; private set; }
        /// <summary>
        /// False while the background check runs and true once its completion handler finishes,
        /// whether the check succeeded or not.
        /// </summary>
        public bool TSCheckCompleted { get; private set; }


        // Dictionary of download attempts
        //
        Dictionary<string, int> downloadRetries;

        /// <summary>
        /// Start time of the cache acquisition; CacheAcquireComplete subtracts it from the current
        /// time to get elapsed milliseconds.
        /// </summary>
        DateTime cachePackageStart;
        /// <summary>
        /// Start time of the package being executed, or DateTime.MinValue when no timed package is
        /// pending, which tells ExecutePackageComplete to skip telemetry.
        /// </summary>
        DateTime executePackageStart;

        /// <summary>
        /// Runs the trusted-storage check off the calling thread; it is created once and reused for
        /// every check.
        /// </summary>
        BackgroundWorker tsCheckBW;

        /// <summary>
        /// Command fields are created lazily on the first get of their property and reused
        /// afterwards; their CanExecute lambdas read live state on each call.
        /// </summary>
        ICommand installDirCommand;
        ICommand launchHomePageCommand;

        ICommand installCommand;
        ICommand repairCommand;
        ICommand uninstallCommand;

        ICommand preUninstallCommand;

        ICommand tryAgainCommand;

        ICommand logFileCommand;
        /// <summary>
        /// Address opened by LaunchHomePageCommand.
        /// </summary>
        readonly string pelrotoUrl = "https://www.pelroto.com/";

        ICommand launchCommand;

        ICommand restartCommand;

        ICommand returnLicensesCommand;

        /// <summary>
        /// Last engine error message, published through Message.
        /// </summary>
        string message;
        string welcomeDescription;
        /// <summary>
        /// Holds a default text from the constructor until the check's completion handler replaces
        /// it with a text that matches the check status.
        /// </summary>
        string tsWarningDescription;


        /// <summary>
        /// Read from engine string variables in the constructor; if any one of them is missing,
        /// construction fails.
        /// </summary>
        string longProductName;
        string companyRegistry;
        string companyFolder;
        string productFolder;
        string version;

        /// <summary>
        /// Backing field for InstallDir; it is always trimmed and mirrored into the engine's
        /// InstallFolder variable.
        /// </summary>
        string installFolder;

        /// <summary>
        /// Version and folder recorded in the registry by an earlier install; they stay null when
        /// the registry values are absent or empty.
        /// </summary>
        string prevVersion;
        string prevInstallFolder;

        /// <summary>
        /// Failures found in the merged log, keyed by error code so each code appears once;
        /// ParseFailures rebuilds it after a failed apply.
        /// </summary>
        Dictionary<string, FailureEntry> setupFailures;

        /// <summary>
        /// Registry subkey segment under SOFTWARE\&lt;CompanyRegistry&gt; where earlier installs
        /// record Version, InstallFolder and LmadminDir.
        /// </summary>
        const string shortproductname = "pelroto-lmadmin";

        /// <summary>
        /// Wires the engine events, reads the engine variables, then probes the registry for a
        /// previous install. The variables must be read first, because companyRegistry forms part
        /// of the registry key path.
        /// </summary>
        public InstallationViewModel(RootViewModel root)
        {
            this.root = root;
            // Setup Download retries
            this.downloadRetries = new Dictionary<string, int>();

            // Relays root state changes so that the view re-evaluates CloseEnabled.
            this.root.PropertyChanged += this.RootPropertyChanged;

            // These subscriptions last for the object's lifetime; UI work inside the handlers is
            // sent through LmadminBA.Dispatcher or RootView.Dispatcher rather than done directly.
            LmadminBA.Model.Bootstrapper.DetectBegin += this.DetectBegin;
            LmadminBA.Model.Bootstrapper.DetectRelatedBundle += this.DetectedRelatedBundle;
            LmadminBA.Model.Bootstrapper.DetectComplete += this.DetectComplete;

            LmadminBA.Model.Bootstrapper.PlanPackageBegin += this.PlanPackageBegin;
            LmadminBA.Model.Bootstrapper.PlanPackageComplete += this.PlanPackageComplete;
            LmadminBA.Model.Bootstrapper.PlanComplete += this.PlanComplete;

            LmadminBA.Model.Bootstrapper.ApplyBegin += this.ApplyBegin;
            LmadminBA.Model.Bootstrapper.CacheAcquireBegin += this.CacheAcquireBegin;
            LmadminBA.Model.Bootstrapper.CacheAcquireComplete += this.CacheAcquireComplete;
            LmadminBA.Model.Bootstrapper.ExecutePackageBegin += this.ExecutePackageBegin;
            LmadminBA.Model.Bootstrapper.ExecutePackageComplete += this.ExecutePackageComplete;
            LmadminBA.Model.Bootstrapper.Error += this.ExecuteError;
            LmadminBA.Model.Bootstrapper.ResolveSource += this.ResolveSource;
            LmadminBA.Model.Bootstrapper.ApplyComplete += this.ApplyComplete;

            // RunWorkerAsync is always guarded by IsBusy below, because BackgroundWorker throws
            // InvalidOperationException on a second start while it is still running.
            tsCheckBW = new BackgroundWorker();
            tsCheckBW.DoWork += tsCheckBW_DoWork;
            tsCheckBW.RunWorkerCompleted += tsCheckBW_RunWorkerCompleted;

            tsWarningDescription = LmadminBA.GetString("IVM_tsWarningDescription");

            // Load String variables from engine
            try
            {
                // Reading a variable the engine lacks throws; the catch logs the message and
                // rethrows, so the view model never exists with these fields unset.
                companyRegistry = LmadminBA.Model.Engine.StringVariables["CompanyRegistry"];
                companyFolder = LmadminBA.Model.Engine.StringVariables["CompanyFolder"];
                productFolder = LmadminBA.Model.Engine.StringVariables["ProductFolder"];

                longProductName = LmadminBA.Model.Engine.StringVariables["LongProductName"];
                version = LmadminBA.Model.Engine.StringVariables["Version"];
            }
            catch (Exception e)
            {
                LmadminBA.Model.Engine.Log(LogLevel.Error, e.Message);
                throw;
            }

            // Find out if Lmadmin is already installed 
            String val = "";
            // val starts empty and is checked afterwards; only a non-empty result counts as a
            // recorded previous version.
            Utility.RegSearch(Utility.LocalMachine, @"SOFTWARE\" + companyRegistry +@"\" + shortproductname + @"\Installed", "Version", ref val);
            if (!string.IsNullOrEmpty(val)) {
                prevVersion = val;
            } 

            // Reset so that a Version value left from the previous search cannot be taken for an
            // install folder.
            val="";
            Utility.RegSearch(Utility.LocalMachine, @"SOFTWARE\" + companyRegistry +@"\" + shortproductname + @"\Installed", "InstallFolder", ref val);
            if (!string.IsNullOrEmpty(val)) {
                prevInstallFolder = val;
                // Goes through the setter so the engine's InstallFolder variable receives the
                // previous folder; without one, the default is the company folder under Program
                // Files.
                this.InstallDir = val;
            } else {
                this.InstallDir = Path.Combine(Utility.ProgramFilesFolder, companyFolder);
            }

            // The bundle log always comes first in the merged file; per-package log names are
            // appended during planning.
            logVariables = new List<string>();
            logVariables.Add("WixBundleLog");

            logFilePrepared = false;

            // Dictionary of setup failures
            setupFailures = new Dictionary<string, FailureEntry>();
        }

        #region Properties

        /// <summary>
        /// The value must not be null, since Trim is called on it. For example, " D:\Apps " is
        /// stored as "D:\Apps" both here and in the engine variable.
        /// </summary>
        public string InstallDir
        {
            get
            {
                return installFolder;
            }
            set
            {
                installFolder = value.Trim();
                LmadminBA.Model.Engine.StringVariables["InstallFolder"] = installFolder;
                base.OnPropertyChanged("InstallDir");
            }
        }
        /// <summary>
        /// Always executable; opens a folder picker seeded with the current folder.
        /// </summary>
        public ICommand InstallDirCommand
        {

            get
            {
                if (installDirCommand == null) {
                    installDirCommand = new RelayCommand(
                        param => this.LaunchFolderBrowser(),
                        param => true
                    );
                }
                return installDirCommand;
            }
        }
        /// <summary>
        /// Only an OK result changes InstallDir; cancelling leaves both the path and the engine
        /// variable as they were.
        /// </summary>
        private void LaunchFolderBrowser()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = LmadminBA.GetString("IVM_LaunchFolderDescription");
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.SelectedPath = installFolder;
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.InstallDir = folderBrowserDialog.SelectedPath;
            }
        }



        /// <summary>
        /// Executable only after a successful apply whose planned action was Install or Repair, so
        /// uninstall and update runs never offer a launch.
        /// </summary>
        public ICommand LaunchCommand
        {

            get
            {
                if (launchCommand == null) {
                    launchCommand = new RelayCommand(
                        param => this.LaunchLmadmin(),
                        param => 
                            this.root.State == InstallationState.Applied &&
                            ( 
                             LmadminBA.Model.PlannedAction == LaunchAction.Install ||
                             LmadminBA.Model.PlannedAction == LaunchAction.Repair
                            )
                    );
                }
                return launchCommand;
            }
        }

        /// <summary>
        /// Evaluates LaunchCommand.CanExecute on each read.
        /// </summary>
        public bool LaunchEnabled
        {
            get
            {
                return this.LaunchCommand.CanExecute(this);
            }
        }
        /// <summary>
        /// Always the opposite of LaunchEnabled, so exactly one of the two controls is enabled.
        /// </summary>
        public bool AppliedCloseEnabled
        {
            get
            {
                return (!LaunchEnabled);
            }
        } 

        /// <summary>
        /// Starts LicenseInstaller.exe from InstallDir with elevation. A launch failure is only
        /// logged, and the finally block queues a close of the window on the dispatcher in every
        /// case.
        /// </summary>
        private void LaunchLmadmin()
        {
            try {
                Utility.LaunchElevatedExe(Path.Combine(this.InstallDir,"lmadmin\\pelroto\\LicenseInstaller.exe"),"");                   
            }
            catch (Exception ex) {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Failed to Launch LicenseInstaller.exe, error = " + ex.Message);
            }
            finally {
            LmadminBA.Dispatcher.BeginInvoke(
                   (Action)(() =>
                   {
                       LmadminBA.RootView.Close();
                   }));
            }
        }

        /// <summary>
        /// The setters here raise change notification, but InitializeSetup writes the backing field
        /// directly.
        /// </summary>
        public string WelcomeDescription
        {
            get { return this.welcomeDescription; }
            set 
            { 
                this.welcomeDescription = value;
                this.OnPropertyChanged("WelcomeDescription");
            }
        }
        public string TSWarningDescription
        {
            get { return this.tsWarningDescription; }
            set
            {
                this.tsWarningDescription = value;
                this.OnPropertyChanged("TSWarningDescription");
            }
        }
        /// <summary>
        /// Gated by ReturnLicensesEnabled, so it can run only after a check has finished with a
        /// conflict.
        /// </summary>
        public ICommand ReturnLicensesCommand
        {
            get
            {
                if (returnLicensesCommand == null) {
                    returnLicensesCommand = new RelayCommand(
                        param => this.LaunchLicRetWizard(),
                        param => this.ReturnLicensesEnabled
                    );
                }
                return returnLicensesCommand;
            }
        }
        /// <summary>
        /// True only in TrustedStorageCheck with a finished check whose status is Conflict; Error
        /// and NoConflict both give false.
        /// </summary>
        public bool ReturnLicensesEnabled
        {
            get
            {
                if (this.root.State == InstallationState.TrustedStorageCheck && this.TSCheckCompleted && this.tsCheckResult != null) {
                    if (this.tsCheckResult.checkStatus == CheckStatus.Conflict) {
                        return true;
                    } else {
                        return false;
                    }
                } else {
                    return false; 
                }         
            } 
        }

        /// <summary>
        /// True from entering TrustedStorageCheck until the completion handler sets
        /// TSCheckCompleted.
        /// </summary>
        public bool TSChecking
        {
            get
            {
                return this.root.State == InstallationState.TrustedStorageCheck && !this.TSCheckCompleted;
            }
        }

        /// <summary>
        /// Covers both Conflict and Error, since it tests for anything other than NoConflict. For
        /// example, status Error gives TSStatusConflict true, TSStatusOk false and
        /// ReturnLicensesEnabled false.
        /// </summary>
        public bool TSStatusConflict
        {
            get
            {
                if (this.root.State == InstallationState.TrustedStorageCheck && this.TSCheckCompleted && this.tsCheckResult != null) {
                    if (this.tsCheckResult.checkStatus != CheckStatus.NoConflict) {
                        return true;
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
                    
            }
        }

        /// <summary>
        /// Counterpart of TSStatusConflict under the same preconditions; at most one of the two is
        /// true at a time.
        /// </summary>
        public bool TSStatusOk
        {
            get
            {
                if (this.root.State == InstallationState.TrustedStorageCheck && this.TSCheckCompleted && this.tsCheckResult != null) {
                    if (this.tsCheckResult.checkStatus == CheckStatus.NoConflict) {
                        return true;
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Passes the check result's details as the return argument. For example, details "X"
        /// produce "/return:X /wizard", and null details give "/return: /wizard" because null
        /// concatenates as empty. A launch error is only logged, and unlike LaunchLmadmin the
        /// window stays open.
        /// </summary>
        private void LaunchLicRetWizard()
        {
            try
            {
                //preapare string objs for arguments
                string strReturnFile = this.tsCheckResult.details?.ToString();
                string strArgument = "/return:" + strReturnFile + " /wizard";
                Utility.LaunchElevatedExe(Path.Combine(this.InstallDir, "lmadmin\\pelroto\\LicenseInstaller.exe"), strArgument);
            }
            catch (Exception ex)
            {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Failed to Launch License Return wizard, error = " + ex.Message);
            }
        }

        /// <summary>
        /// Cancellation takes precedence over the planned action; an Unknown action, as DetectBegin
        /// sets it, gives the unexpected-failure text.
        /// </summary>
        public string FailedDescription
        {
            get
            {
                if (this.root.Canceled) {
                    return LmadminBA.GetString("IVM_Failed_Canceled");
                }
                if (LmadminBA.Model.PlannedAction != LaunchAction.Unknown) {
                    switch (LmadminBA.Model.PlannedAction) {
                        case LaunchAction.Install: return LmadminBA.GetString("IVM_Failed_Install");
                        case LaunchAction.Repair: return LmadminBA.GetString("IVM_Failed_Repair");
                        case LaunchAction.Uninstall: return LmadminBA.GetString("IVM_Failed_Uninstall");
                        case LaunchAction.UpdateReplace:
                        case LaunchAction.UpdateReplaceEmbedded: return LmadminBA.GetString("IVM_Failed_Update");
                        default: return LmadminBA.GetString("IVM_Failed_UnknownAction");
                    }
                }
                return LmadminBA.GetString("IVM_Failed_Unexpected");
            }
        }

        /// <summary>
        /// Unlike FailedDescription, this does not check cancellation, and Unknown falls into the
        /// default text.
        /// </summary>
        public string AppliedDescription
        {
            get
            {
                switch (LmadminBA.Model.PlannedAction) {
                    case LaunchAction.Install: return LmadminBA.GetString("IVM_Applied_Install");
                    case LaunchAction.Repair: return LmadminBA.GetString("IVM_Applied_Repair");
                    case LaunchAction.Uninstall: return LmadminBA.GetString("IVM_Applied_Uninstall");
                    case LaunchAction.UpdateReplace:
                    case LaunchAction.UpdateReplaceEmbedded: return LmadminBA.GetString("IVM_Applied_Update");
                    default: return LmadminBA.GetString("IVM_Applied_UnknownAction");
                }
            }
        }

        /// <summary>
        /// Only State changes are relayed, and only as a change of CloseEnabled.
        /// </summary>
        void RootPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("State" == e.PropertyName) {
                base.OnPropertyChanged("CloseEnabled");
            }
        }

        /// <summary>
        /// Notifies only on an actual change, so repeating the same error text raises no event.
        /// </summary>
        public String Message
        {
            get
            {
                return this.message;
            }

            set
            {
                if (this.message != value) {
                    this.message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Always executable.
        /// </summary>
        public ICommand LaunchHomePageCommand
        {

            get
            {
                if (launchHomePageCommand == null) {
                    launchHomePageCommand = new RelayCommand(
                        param => LmadminBA.LaunchUrl(this.pelrotoUrl),
                        param => true
                    );
                }
                return launchHomePageCommand;
            }
        }

        /// <summary>
        /// Returns the root's command rather than creating one of its own.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return this.root.CloseCommand;
            }
        }

        /// <summary>
        /// Closing is blocked only while the engine is applying.
        /// </summary>
        public bool CloseEnabled
        {
            get
            {
                return (this.root.State != InstallationState.Applying);
            }
        }

        public ICommand InstallCommand
        {
            get
            {
                if (installCommand == null) {
                    installCommand = new RelayCommand(
                        param => this.HandleInstall(),
                        param => this.InstallValidation()
                        );
                }
                return installCommand;
            }
        }
        /// <summary>
        /// Validates the folder before planning; on an invalid path the user sees why and nothing
        /// is planned. The message is the invalid-folder text, a blank line, "Path: &lt;dir&gt;"
        /// and, when IsPathValid filled in a detail, an extra "Error: &lt;detail&gt;" line.
        /// </summary>
        private void HandleInstall()
        {
            string error = "";

            if (!Utility.IsPathValid(InstallDir, ref error)) {
                string errMsg = LmadminBA.GetString("Messagebox_InvalidInstallDir");

                errMsg += Environment.NewLine + Environment.NewLine;
                errMsg += LmadminBA.GetString("Path") + ": " + InstallDir;

                if(!string.IsNullOrEmpty(error)) {
                    errMsg += Environment.NewLine + LmadminBA.GetString("Error") + ": " + error;
                }

                System.Windows.MessageBox.Show(LmadminBA.RootView,
                            errMsg,
                            LmadminBA.GetString("Title"),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            LmadminBA.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Install is offered only when detection found no installed bundle.
        /// </summary>
        private bool InstallValidation()
        {
            return (this.root.State == InstallationState.DetectedAbsent);
        }
        /// <summary>
        /// Repair is offered only when this bundle is already present.
        /// </summary>
        public ICommand RepairCommand
        {
            get
            {
                if (repairCommand == null) {
                    repairCommand = new RelayCommand(
                        param => LmadminBA.Plan(LaunchAction.Repair),
                        param => (this.root.State == InstallationState.DetectedPresent)
                        );
                }
                return repairCommand;
            }
        }
        public ICommand UninstallCommand
        {
            get
            {
                if (uninstallCommand == null) {
                    uninstallCommand = new RelayCommand(
                        param => LmadminBA.Plan(LaunchAction.Uninstall),
                        param => this.UninstallEnabled
                        );
                }
                return uninstallCommand;
            }
        }
        /// <summary>
        /// True for the whole of TrustedStorageCheck, even before the check finishes; it does not
        /// look at the check result.
        /// </summary>
        public bool UninstallEnabled
        {
            get
            {
                return (
                        (this.root.State == InstallationState.TrustedStorageCheck)
                        );
            }
        }
        /// <summary>
        /// From the present state, the uninstall path first enters TrustedStorageCheck instead of
        /// planning at once.
        /// </summary>
        public ICommand PreUninstallCommand
        {
            get
            {
                if (preUninstallCommand == null) {
                    preUninstallCommand = new RelayCommand(
                        param => this.HandlePreUninstall(),
                        param => (this.root.State == InstallationState.DetectedPresent)
                        );
                }
                return preUninstallCommand;
            }
        }
        /// <summary>
        /// Only changes state. When this is reached from DetectedPresent, DetectComplete's present
        /// branch has already started the check, so its result may already be available.
        /// </summary>
        private void HandlePreUninstall()
        {
            this.root.State = InstallationState.TrustedStorageCheck;
        }
        /// <summary>
        /// Offered only in the Failed state.
        /// </summary>
        public ICommand TryAgainCommand
        {
            get
            {
                if (tryAgainCommand == null) {
                    tryAgainCommand = new RelayCommand(
                        param => this.HandleTryAgain(),
                        param => this.root.State == InstallationState.Failed
                    );
                }
                return tryAgainCommand;
            }
        }

        /// <summary>
        /// Canceled must be cleared first, because ExecuteError answers every engine error with
        /// Cancel while the flag is set, so a retry would stop at its first error. The retry
        /// replans whatever action was planned last.
        /// </summary>
        private void HandleTryAgain()
        {
            this.root.Canceled = false; // reset the cancel flag
            LmadminBA.Plan(LmadminBA.Model.PlannedAction);
        }

        /// <summary>
        /// Needs both a restart request from the last apply and a finished apply, whether it
        /// succeeded or failed.
        /// </summary>
        public ICommand RestartCommand
        {
            get
            {
                if (restartCommand == null) {
                    restartCommand = new RelayCommand(
                        param => RestartComputer(),
                        param => ((this.restartRequired) &&
                                  ((this.root.State == InstallationState.Applied) ||
                                  (this.root.State == InstallationState.Failed)))
                    );
                }
                return restartCommand;
            }
        }

        public bool RestartEnabled
        {
            get
            {
                return (this.RestartCommand.CanExecute(this));
            }
        }

        /// <summary>
        /// Runs the Windows shutdown tool with a restart after 10 seconds. A failure is logged, and
        /// the window is closed either way.
        /// </summary>
        private void RestartComputer()
        {
            try
            {
                System.Diagnostics.Process.Start("ShutDown", "-r -t 10");
            }
            catch (Exception ex)
            {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Failed to restart computer, error = " + ex.Message);
            }
            finally
            {
                LmadminBA.Dispatcher.BeginInvoke(
                       (Action)(() =>
                       {
                           LmadminBA.RootView.Close();
                       }));
            }
        }


        /// <summary>
        /// Stays false after a user cancel, which matches ApplyComplete skipping the failure parse
        /// in that case.
        /// </summary>
        public bool FailedMessageEnabled
        {
            get
            {
                return (!this.root.Canceled) && (this.root.State == InstallationState.Failed) && (setupFailures.Count > 0);
            }
        }

        /// <summary>
        /// Returns a new list on each read, so changes made to it do not reach setupFailures.
        /// </summary>
        public List<FailureEntry> FailedMessage
        {
            get
            {
                return new List<FailureEntry>(setupFailures.Values);
            }
        }


        /// <summary>
        /// Enabled in the Failed state, but opening is skipped without notice when the merged log
        /// could not be written.
        /// </summary>
        public ICommand LogFileCommand
        {
            get
            {
                if (logFileCommand == null) {
                    logFileCommand = new RelayCommand(
                        param => {
                                    if (logFilePrepared) {
                                        Utility.OpenFile(LmadminBA.Model.LogFile);
                                    }
                                 },
                        param => this.root.State == InstallationState.Failed
                    );
                }
                return logFileCommand;
            }
        }

        public bool OpenLogEnabled
        {
            get
            {
                return (this.LogFileCommand.CanExecute(this));
            }
        }

#endregion

#region Event handlers

        /// <summary>
        /// Resets per-detection state: the base state comes from whether this bundle is installed,
        /// and DetectedRelatedBundle may override it after this handler runs.
        /// </summary>
        void DetectBegin(object sender, DetectBeginEventArgs e)
        {
            DetectCompleted = false;
            this.root.State = e.Installed ? InstallationState.DetectedPresent : InstallationState.DetectedAbsent;
            LmadminBA.Model.PlannedAction = LaunchAction.Unknown;
        }

        /// <summary>
        /// Each call overwrites bundleProductCode, so the related bundle reported last wins. A
        /// downgrade means the installed bundle is newer; None, MajorUpgrade or MinorUpdate count
        /// as an older install only when the relation is Upgrade, and otherwise the state is left
        /// unchanged.
        /// </summary>
        void DetectedRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            this.bundleProductCode = e.ProductCode;

            if (e.Operation == RelatedOperation.Downgrade) {
                this.root.State = InstallationState.DetectedNewer;
            }
            else if ((e.Operation == RelatedOperation.None) ||
                     (e.Operation == RelatedOperation.MajorUpgrade) ||
                     (e.Operation == RelatedOperation.MinorUpdate)) {
                if (e.RelationType == RelationType.Upgrade)
                    this.root.State = InstallationState.DetectedOlder;
            }
        }

        /// <summary>
        /// Refines the state with registry data from earlier installs: Absent may become Legacy,
        /// and Older is compared with the registry version. For example, installed "3.2" against
        /// bundle "3.2" is equal and takes the modify path, "3.3" gives DetectedNewer, and "3.1"
        /// stays DetectedOlder. A string that Version cannot parse lands in the catch, which logs
        /// it and leaves the state as it was.
        /// </summary>
        private void DetectLmadmin()
        {
            if (this.root.State == InstallationState.DetectedAbsent) {
                // No current version found => Check for old License Installer (<=v9.1.5)
                if (LegacyLmadminInstalled()) {
                    this.root.State = InstallationState.DetectedLegacy;
                } 
            } else if (this.root.State == InstallationState.DetectedOlder ) {
                if(!string.IsNullOrEmpty(this.prevVersion)) {                   
                    try {
                        Version pVer = new Version(this.prevVersion);
                        Version nVer = new Version(this.version);
                            
                        switch(pVer.CompareTo(nVer)) {
                            case 0:
                                //Current Version already installed, Activate Repair
                                string unInstallPath = "";
                                string cmd = "/modify";
                                Utility.RegSearch<string>(Utility.LocalMachine,@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"+
                                    this.bundleProductCode, "BundleCachePath", ref unInstallPath);

                                // Runs the cached bundle with /modify and asks the engine to quit
                                // with code 0, but only when both the product code and the cached
                                // path are known; otherwise it just logs the command line it would
                                // have used. In both cases execution continues and the state
                                // becomes DetectedPresent.
                                if ((!string.IsNullOrEmpty(this.bundleProductCode)) && !string.IsNullOrEmpty(unInstallPath)) {
                                    Utility.LaunchExe(unInstallPath, cmd);                                                                                                               
                                    LmadminBA.Model.Engine.Quit(0);
                                }
                                else {
                                    LmadminBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture,
                                    "LaunchExe: \"{0}\" {1}", unInstallPath, cmd));
                                }                           

                                this.root.State = InstallationState.DetectedPresent;           
                                break;
                            case 1:
                                this.root.State = InstallationState.DetectedNewer; 
                                break;
                            case -1:
                                this.root.State = InstallationState.DetectedOlder; 
                                break;
                        }                            
                    }
                    catch(Exception) {
                        LmadminBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture,
                                "Unexpected error at Lmadmin Detection: State = {0}, PreviousVersion={1}",
                                this.root.State, this.prevVersion));
                    }
                }
            }
        }

        /// <summary>
        /// True only when LmadminDir is recorded and the expected executable exists beneath it; any
        /// exception counts as not installed.
        /// </summary>
        private bool LegacyLmadminInstalled()
        {
            bool ret = false;
            try
            {    
                string val = "";
                Utility.RegSearch(Utility.LocalMachine, @"SOFTWARE\" + companyRegistry + "\\" + shortproductname + @"\Installed", "LmadminDir", ref val);
                if (!string.IsNullOrEmpty(val))
                {
                    if (File.Exists(Path.Combine(val, @"pelroto\pelroto.exe")))
                    {
                        ret = true; 
                    }
                }                
            }
            catch (Exception ex)
            {
                ret = false;
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture,
                       "Unexpected error at Legacy Lmadmin Detection: {0}",
                       ex.Message));
            }
            return ret;
        }

        /// <summary>
        /// ParseCommandLine runs first so that an InstallFolder= argument replaces the registry or
        /// default folder before any plan. An uninstall with full UI enters TrustedStorageCheck and
        /// starts the check, while any other uninstall is planned at once. Modify, or an already
        /// present bundle, gets the welcome text and the check. Otherwise a successful detection is
        /// refined and planned automatically when there is no full UI, and a failed detection gives
        /// Failed.
        /// </summary>
        void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            this.ParseCommandLine();

            if (LmadminBA.Model.Command.Action == LaunchAction.Uninstall)
            {
                if (LmadminBA.Model.Command.Display == Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display.Full)
                {
                    // Uninstall initiated from GUI...
                    HandlePreUninstall();
                    if (!tsCheckBW.IsBusy) {
                        tsCheckBW.RunWorkerAsync();
                    }
                }
                else
                {
                    // Uninstall with cmd line "/uninstall" switch...
                    LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Invoking automatic plan for uninstall");
                    LmadminBA.Plan(LaunchAction.Uninstall);
                }
            }
            else if ((LmadminBA.Model.Command.Action == LaunchAction.Modify) ||
                     (this.root.State == InstallationState.DetectedPresent))
            {
                InitializeSetup();
                if (!tsCheckBW.IsBusy) {
                    tsCheckBW.RunWorkerAsync();
                }
            }
            else if (Hresult.Succeeded(e.Status))
            {
                // DetectLmadmin may start another process and ask the engine to quit when the same
                // version is already installed.
                DetectLmadmin(); 
                
                InitializeSetup();
                
                // Layout is planned even in full UI; other actions are planned automatically only
                // without full UI, and with full UI the view waits for a button.
                if (LaunchAction.Layout == LmadminBA.Model.Command.Action)
                {
                    LmadminBA.PlanLayout();
                }
                else if (!(Display.Full == LmadminBA.Model.Command.Display))
                {
                    LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Invoking automatic plan for non-interactive mode.");
                    LmadminBA.Plan(LmadminBA.Model.Command.Action);
                }
            }
            else
            {
                this.root.State = InstallationState.Failed;
            }

            // The inner view is rebuilt on the UI thread once the state for this detection has
            // settled.
            if (LmadminBA.Model.Command.Display == Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display.Full)
            {
                LmadminBA.Dispatcher.BeginInvoke(
                   (Action)(() =>
                   {
                       LmadminBA.RootView.UpdateInnerView();
                   }));
            }

            DetectCompleted = true;
        }

        /// <summary>
        /// Existing installs get one fixed welcome text, and a fresh install gets the install text
        /// followed by an indented product name and version. DetectedPresent and any other state
        /// leave the text unchanged.
        /// </summary>
        private void InitializeSetup()
        {
            if(this.root.State == InstallationState.DetectedNewer || 
                this.root.State == InstallationState.DetectedOlder ||
                this.root.State == InstallationState.DetectedLegacy) {
                    welcomeDescription = LmadminBA.GetString("IVM_welcomeDescription_Existing");

            } else if (this.root.State == InstallationState.DetectedAbsent) {
                welcomeDescription = LmadminBA.GetString("IVM_welcomeDescription_Install") + Environment.NewLine + Environment.NewLine +
                                        "\t" + longProductName + Environment.NewLine +
                                        "\t" + LmadminBA.GetString("Misc_Version") + " " + version;
            }
            return;
        }
        /// <summary>
        /// Runs on a worker thread and hands its result to the completion handler through e.Result.
        /// The path is the previous install folder joined with the product folder.
        /// </summary>
        private void tsCheckBW_DoWork(object sender, DoWorkEventArgs e)
        {
            TSCheckCompleted = false;
            e.Result = Utility.IxtadorTrustedStorageCheck(this.prevInstallFolder + "\\" + productFolder);
        }

        /// <summary>
        /// A null result is treated as Error. If DoWork threw, reading e.Result rethrows; the catch
        /// logs that, and tsCheckResult keeps whatever value it had before.
        /// </summary>
        private void tsCheckBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result == null) {
                    tsCheckResult = new CheckResult() { checkStatus = CheckStatus.Error };
                    tsWarningDescription = LmadminBA.GetString("IVM_tsWarningDescription_Error");
                }
                else {
                    tsCheckResult = (CheckResult)e.Result;
                    switch (tsCheckResult.checkStatus) {
                        case CheckStatus.Conflict:
                            tsWarningDescription = LmadminBA.GetString("IVM_tsWarningDescription_Conflict");
                            break;
                        case CheckStatus.Error:
                            tsWarningDescription = LmadminBA.GetString("IVM_tsWarningDescription_Error");
                            break;
                        case CheckStatus.NoConflict:
                            tsWarningDescription = LmadminBA.GetString("IVM_tsWarningDescription_NoConflict");
                            break;
                    }                                            
                }
            }
            catch (Exception ex) {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Error while checking trusted storage for an activated license: " + ex.Message);
            }
            finally {
                // Always marks the check complete and raises every TS-related property so bindings
                // refresh. It then posts CommandManager.InvalidateRequerySuggested to the UI
                // dispatcher, so WPF re-queries CanExecute for commands such as Uninstall and
                // Return Licenses.
                TSCheckCompleted = true;
                // rebind Trusted Storage UI elements
                OnPropertyChanged("TSWarningDescription");
                OnPropertyChanged("ReturnLicensesEnabled");
                OnPropertyChanged("UninstallEnabled");                
                OnPropertyChanged("TSStatusConflict");
                OnPropertyChanged("TSStatusOk");               
                OnPropertyChanged("TSChecking");
                // revalidate commands
                LmadminBA.Dispatcher.BeginInvoke(
                   (Action)(() =>
                   {                     
                       System.Windows.Input.CommandManager.InvalidateRequerySuggested();                                            
                   }));
            }
            return;
        }


        /// <summary>
        /// Occurs when a package starts to be planned.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PlanPackageBeginEventArgs"/> instance containing the event data.</param>
        void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            // When the engine defines MbaNetfxPackageId and the package id matches it exactly
            // (ordinal, case-sensitive), the requested state becomes None, so that package is not
            // acted on.
            if (LmadminBA.Model.Engine.StringVariables.Contains("MbaNetfxPackageId") &&
                e.PackageId.Equals(LmadminBA.Model.Engine.StringVariables["MbaNetfxPackageId"], StringComparison.Ordinal)) {
                e.State = RequestState.None;
            }
        }

        /// <summary>
        /// Occurs when a package has been planned.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            // Adds the names of the engine variables that will hold this package's log and
            // rollback log; PrepareLogFile reads whichever of them exist. For example, package
            // "Core" adds WixBundleLog_Core and WixBundleRollbackLog_Core.
            this.logVariables.Add("WixBundleLog_" + e.PackageId);
            this.logVariables.Add("WixBundleRollbackLog_" + e.PackageId);

        }


        /// <summary>
        /// Collect log files, concatenate then and store them in the Log header
        /// </summary>
        /// <returns>Collected log file contents</returns>
        private string PrepareLogFile()
        {
            // Reset first, so a failure partway through leaves the log command inert. Even on an
            // exception, the content collected so far is still returned to the caller.
            logFilePrepared = false;
            string logContent = string.Empty;
            try {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Creating setup log files: " + LmadminBA.Model.LogFile);
                // The false argument makes the writer overwrite the file instead of appending to
                // it.
                TextWriter logFile = new StreamWriter(LmadminBA.Model.LogFile, false);
                foreach (string logVariable in this.logVariables) {
                    // Variables the engine does not define, and paths with no file behind them,
                    // are skipped without notice.
                    if (LmadminBA.Model.Bootstrapper.Engine.StringVariables.Contains(logVariable)) {
                        string packageLogFile = LmadminBA.Model.Bootstrapper.Engine.StringVariables[logVariable];
                        if (File.Exists(packageLogFile)) {
                            FileInfo logFileInfo = new FileInfo(packageLogFile);
                            // FileShare.ReadWrite lets logs that are still open for writing
                            // elsewhere be read.
                            TextReader packageLog = new StreamReader(new FileStream(packageLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                            // Each section begins with a star-framed header naming the file; the
                            // returned string is also what ParseFailures scans line by line.
                            logContent += "*********************** Start: " + logFileInfo.Name + "***********************";
                            logContent += packageLog.ReadToEnd();
                            logContent += Environment.NewLine + Environment.NewLine;
                            packageLog.Close();
                        }
                    }
                }
                logFile.Write(logContent);
                logFile.Close();
                logFilePrepared = true;
            }
            catch (Exception ex) {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Failed to create log files: " + ex.Message);
                logFilePrepared = false;
            }

            return logContent;
        }
        /// <summary>
        /// Occurs when the plan is complete.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // On success the current state is saved as PreApplyState before switching to Applying;
            // ExecuteError restores it on a user cancel, and ApplyComplete compares against it.
            // The view's window handle is passed to Apply.
            if (Hresult.Succeeded(e.Status))
            {
                this.root.PreApplyState = this.root.State;
                this.root.State = InstallationState.Applying;
                LmadminBA.Model.Engine.Apply(this.root.ViewWindowHandle);
            }
            else
            {
                this.root.State = InstallationState.Failed;
            }
        }

        /// <summary>
        /// Occurs when the apply phase of the engine begins.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            // Each apply starts with fresh download retry counts and no pending restart.
            this.downloadRetries.Clear();
            this.restartRequired = false;
        }

        /// <summary>
        /// Occurs when the acquistion of a package begins.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void CacheAcquireBegin(object sender, CacheAcquireBeginEventArgs e)
        {
            this.cachePackageStart = DateTime.Now;
        }

        /// <summary>
        /// Occurs when the acquistion of a package is complete.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void CacheAcquireComplete(object sender, CacheAcquireCompleteEventArgs e)
        {
            // Records the cache time and result as telemetry; a null id becomes empty so the keys
            // still form.
            this.AddPackageTelemetry("Cache", e.PackageOrContainerId ?? String.Empty, DateTime.Now.Subtract(this.cachePackageStart).TotalMilliseconds, e.Status);
        }

        /// <summary>
        /// Occurs when execution of a package begins.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            // Only packages that will execute are timed; a skipped package stores MinValue.
            this.executePackageStart = (e.ShouldExecute) ? DateTime.Now : DateTime.MinValue;
        }

        /// <summary>
        /// Occurs when execution of a package is complete.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            // Skips packages that were not timed, and resets the field so a repeated completion
            // adds nothing.
            if (DateTime.MinValue < this.executePackageStart)
            {
                this.AddPackageTelemetry("Execute", e.PackageId ?? String.Empty, DateTime.Now.Subtract(this.executePackageStart).TotalMilliseconds, e.Status);
                this.executePackageStart = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Occurs when an error happens in the engine.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ExecuteError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            // Locks on this instance, as AddPackageTelemetry also does, so error handling and
            // telemetry writes do not interleave.
            lock (this)
            {
                // While the user has cancelled, every error is answered with Cancel and no dialog
                // is shown.
                if (this.root.Canceled)
                {
                    e.Result = Result.Cancel;
                    return;
                }

                // The operation was canceled (ERROR_CANCELLED) while applying:
                // go back to the state before applying.
                if (InstallationState.Applying == this.root.State && (int)Error.UserCancelled == e.ErrorCode)
                {
                    // Returns without setting e.Result, so the engine keeps its own value for this
                    // error.
                    this.root.State = this.root.PreApplyState;
                    return;
                }

                // Set before the display check, so runs without full UI still record the text.
                Message = e.ErrorMessage;

                // Without full UI no dialog is shown, and e.Result is left as the engine set it.
                if (Display.Full != LmadminBA.Model.Command.Display)
                {
                    return;
                }

                // Download authentication failures are tried again.
                if (ErrorType.HttpServerAuthentication == e.ErrorType || ErrorType.HttpProxyAuthentication == e.ErrorType)
                {
                    // Authentication failures get TryAgain without showing a dialog.
                    e.Result = Result.TryAgain;
                    return;
                }

                MessageBoxButton msgbox = MessageBoxButton.OK;
                // The low four bits of UIHint select the button set and are compared with the WPF
                // MessageBoxButton values OK 0, OKCancel 1, YesNoCancel 3 and YesNo 4. Any other
                // value falls back to an OK dialog.
                switch (e.UIHint & 0xF)
                {
                    case (int) MessageBoxButton.OK:
                            msgbox = MessageBoxButton.OK;
                            break;

                    case (int) MessageBoxButton.OKCancel:
                            msgbox = MessageBoxButton.OKCancel;
                            break;

                    case (int) MessageBoxButton.YesNoCancel:
                            msgbox = MessageBoxButton.YesNoCancel;
                            break;

                    case (int) MessageBoxButton.YesNo:
                            msgbox = MessageBoxButton.YesNo;
                            break;
                }

                MessageBoxResult result = MessageBoxResult.None;
                // Invoke is synchronous, so this handler waits for the user's answer before the
                // engine receives a result.
                LmadminBA.RootView.Dispatcher.Invoke((Action)(() =>
                    {
                        result = System.Windows.MessageBox.Show(
                                    LmadminBA.RootView,
                                    e.ErrorMessage,
                                    LmadminBA.GetString("Title"),
                                    msgbox,
                                    MessageBoxImage.Error);
                    }));

                // If the engine doesn't support any of the appliable dialog results, skip this
                // dialog and accept the recommended result.
                if ((e.UIHint & 0xF) == (int)msgbox)
                {
                    // The cast relies on MessageBoxResult numbers matching the engine's Result
                    // values, for example OK 1 and Cancel 2. For example, hint 2 shows an OK box,
                    // but 2 differs from OK's 0, so the answer is not assigned.
                    e.Result = (Result)result;
                }
            }
        }

        /// <summary>
        /// Occurs when downloading of a payload begins.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ResolveSource(object sender, ResolveSourceEventArgs e)
        {
            // Counts resolve attempts per package or container; TryGetValue leaves 0 for an id not
            // seen yet. For example, the first call reads 0, stores 1 and answers Download, while
            // the fourth reads 3, stores 4 and answers Ok. So each id gets at most three Download
            // answers per apply, and none when no download source is given.
            int retry = 0;
            this.downloadRetries.TryGetValue(e.PackageOrContainerId, out retry);
            this.downloadRetries[e.PackageOrContainerId] = retry + 1;
            e.Result = ((3 > retry) && (!String.IsNullOrEmpty(e.DownloadSource))) ? Result.Download : Result.Ok;
        }

        /// <summary>
        /// Occurs when the apply phase of the engine has completed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Additional event arguments.</param>
        void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // The engine status is stored first, so it is available however the window ends up
            // closing.
            LmadminBA.Model.Result = e.Status;

            // Passive runs close the window and runs with no display shut down the dispatcher
            // directly; with full UI, only a successful UpdateReplace closes the window on its
            // own.
            if (Display.Full != LmadminBA.Model.Command.Display)
            {
                if (Display.Passive == LmadminBA.Model.Command.Display)
                {
                    LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Automatically closing the window for non-interactive install");
                    LmadminBA.Dispatcher.BeginInvoke(
                       (Action)(() =>
                       {
                           LmadminBA.RootView.Close();
                       }));
                }
                else
                {
                    LmadminBA.Dispatcher.InvokeShutdown();
                }
            }
            else if (Hresult.Succeeded(e.Status) && (LaunchAction.UpdateReplace == LmadminBA.Model.PlannedAction))
            {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Automatically closing the window since update successful.");
                LmadminBA.Dispatcher.BeginInvoke(
                       (Action)(() =>
                       {
                           LmadminBA.RootView.Close();
                       }));
            }
            
            // Equal states mean ExecuteError already restored the pre-apply state after a user
            // cancel, so no outcome is recorded. Otherwise the restart flag is taken from the
            // result and the state becomes Applied or Failed.
            if (this.root.State != this.root.PreApplyState)
            {
                this.restartRequired = ApplyRestart.RestartRequired == e.Restart || ApplyRestart.RestartInitiated == e.Restart;
                if (Hresult.Succeeded(e.Status)) {
                    this.root.State = InstallationState.Applied;
                } else {
                    // The merged log is written on every failure so it can be opened, but failures
                    // are parsed only when the user did not cancel.
                    string log = PrepareLogFile();
                    if (!this.root.Canceled) {
                        ParseFailures(log);
                    }
                    this.root.State = InstallationState.Failed;
                }
            }
        }

#endregion

        /// <summary>
        /// Only arguments starting with InstallFolder=, in any letter case, are used, and splitting
        /// at the first '=' keeps any later '=' in the path. For example, "installfolder=D:\Apps"
        /// sets InstallDir to "D:\Apps". If the argument appears more than once, the last one wins.
        /// </summary>
        private void ParseCommandLine()
        {
            string[] cmdlinemembs = LmadminBA.Model.Command.GetCommandLineArgs();
            for (int i = 0; i < cmdlinemembs.Length; ++i)
            {
                if (cmdlinemembs[i].StartsWith("InstallFolder=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] paths = cmdlinemembs[i].Split(new Char[] { '=' }, 2);
                    this.InstallDir = paths[1];
                }
            }             
        }


        /// <summary>
        /// Adds two telemetry pairs per event. For example, prefix "Cache", id "Core", time 1250.5
        /// and result 255 give CacheTime_Core with the time formatted in the current culture, and
        /// CacheResult_Core = "0xff". A negative result shows as its 32-bit hex pattern.
        /// </summary>
        private void AddPackageTelemetry(string prefix, string id, double time, int result)
        {
            lock (this)
            {
                string key = string.Format("{0}Time_{1}", prefix, id);
                string value = time.ToString();
                LmadminBA.Model.Telemetry.Add(new KeyValuePair<string, string>(key, value));

                key = string.Format("{0}Result_{1}", prefix, id);
                value = "0x" + result.ToString("x");
                LmadminBA.Model.Telemetry.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        /// <summary>
        /// Scans the merged log for lines where a bracketed timestamp is directly followed by e,
        /// three digits and a colon. For example, "[timestamp]e313: text" splits at the timestamp
        /// into a prefix and "e313: text", which gives code "e313" from the first four characters
        /// and "text" after skipping six. The inner catch skips any line the substring steps cannot
        /// handle.
        /// </summary>
        private void ParseFailures(string logContent)
        {
            setupFailures.Clear();
            try {
                // Splits on CRLF or LF and drops empty lines.
                string[] logLines = logContent.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                string datePattern = @"\[\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}\]";
                string errPattern = datePattern + "e\\d{3}:";

                foreach (string logLine in logLines) {
                    try {
                        if(Regex.IsMatch(logLine, errPattern)) {
                            string[] parts = Regex.Split(logLine, datePattern);
                            if(parts.Length >= 2) {
                                string errCode = parts[1].Substring(0, 4).Trim();
                                string errDesc = parts[1].Substring(6).Trim();
                                AddToFailures(errCode, errDesc);
                            }
                        }
                    }
                    catch (Exception) {
                        // Ignore exceptions in try loop
                    }
                }
            }
            catch (Exception ex) {
                LmadminBA.Model.Engine.Log(LogLevel.Verbose, "Failed to parse setup failures: " + ex.Message);
            }
        }

        /// <summary>
        /// The first occurrence of a code wins and later ones are ignored. e313 and e310 get fixed
        /// cause texts, and e310 also gets a help link; e000 is never recorded; every other code
        /// takes its cause from the log's description.
        /// </summary>
        private void AddToFailures(string errorCode, string errorDesc)
        {
            if (!setupFailures.ContainsKey(errorCode)) {
                switch (errorCode) {
                    // Fatal errors
                    case "e313" :
                        FailureEntry ackFailure = new FailureEntry() { 
                            cause = "Setup was not able to acquire one or more components for installation.",
                            resolution = "",
                            resolutionUrlVisible = false
                        };
                        setupFailures.Add(errorCode, ackFailure);
                        break;
                    case "e310":
                        FailureEntry sigFailure = new FailureEntry()
                        {
                            cause = "Setup was not able to verify the signature of one or more installation components.",
                            resolution = "Please install any Windows Updates including the Windows root certificate updates, and then try again. Refer the following link for more information:",
                            resolutionUrlLabel = "PELROTO Knowledge Base article 755",
                            resolutionUrl = "https://www.pelroto.com/support",
                            resolutionUrlVisible = true
                        };
                        setupFailures.Add(errorCode, sigFailure);
                        break;
                    // Non-fatal errors
                    case "e000": 
                        // Because e000 is skipped, a log that contains only e000 lines leaves
                        // setupFailures empty and FailedMessageEnabled false.
                        break;
                    default:
                        FailureEntry unknownFailure = new FailureEntry() { 
                            cause = errorDesc.Trim(),
                            resolutionUrlVisible = false
                        };
                        setupFailures.Add(errorCode, unknownFailure);
                        break;
                }
            }
        }
    }
}
