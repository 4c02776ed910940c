/*
 * Holds the run's installation state and cancel flag, and builds the window's close and cancel
 * commands. Setting State raises PropertyChanged only when the value changes, and the window
 * listens for that name to switch panels. The constructor reads LmadminBA.Model and subscribes to
 * its bootstrapper's Progress event, so the Model must exist first; Run creates it before this
 * object.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Lmadmin.BA
{
    /// <summary>
    /// The state of the whole run, shared by the window and the installation view model.
    /// </summary>
    public class RootViewModel : PropertyNotifyBase
    {
        private InstallationState state;
        private ICommand closeCommand;
        private ICommand cancelCommand;

        public RootViewModel()
        {
            this.InstallationViewModel = new InstallationViewModel(this);
            // Once canceled, the engine's progress is answered with Cancel, which stops the apply.
            LmadminBA.Model.Bootstrapper.Progress += (sender, e) =>
            {
                if (this.Canceled)
                {
                    e.Result = Result.Cancel;
                }
            };
        }

        public InstallationViewModel InstallationViewModel { get; private set; }

        public InstallationState State
        {
            get { return this.state; }
            set
            {
                // Comparing first keeps a repeated state from raising State again, which would
                // make the window reset its bindings for nothing.
                if (this.state != value)
                {
                    this.state = value;
                    this.OnPropertyChanged("State");
                }
            }
        }

        public InstallationState PreApplyState { get; set; }

        /// <summary>
        /// In the code shown, only a Yes answer to the cancel command sets this, and nothing here
        /// clears it.
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// The window's handle, for Engine.Apply; zero when there is no window.
        /// </summary>
        public IntPtr ViewWindowHandle { get; set; }

        public ICommand CloseCommand
        {
            get
            {
                if (this.closeCommand == null)
                {
                    // Built once, on the first read. The close command is disabled while the state
                    // is Applying.
                    this.closeCommand = new RelayCommand(
                        param => LmadminBA.RootView.Close(),
                        param => this.State != InstallationState.Applying);
                }
                return this.closeCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    // Cancel can run only while Applying, and only until it succeeds: after Yes
                    // sets Canceled, the CanExecute below turns false. A No answer leaves
                    // everything as it was.
                    this.cancelCommand = new RelayCommand(
                        param =>
                        {
                            if (MessageBox.Show(LmadminBA.RootView, LmadminBA.GetString("Messagebox_CancelWarning"), LmadminBA.GetString("Title"),
                                    MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                this.Canceled = true;
                            }
                        },
                        param => this.State == InstallationState.Applying && !this.Canceled);
                }
                return this.cancelCommand;
            }
        }
    }
}
