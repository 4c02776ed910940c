using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;

namespace Lmadmin.BA
{
    /// <summary>
    /// The window: one panel per installation state, bound to the installation view model.
    /// </summary>
    public partial class RootView : Window
    {
        private readonly RootViewModel root;

        public RootView(RootViewModel root)
        {
            this.root = root;
            this.InitializeComponent();
            this.cancelButton.Command = root.CancelCommand;
            this.DataContext = root.InstallationViewModel;
            root.ViewWindowHandle = new WindowInteropHelper(this).EnsureHandle();
            // The engine changes the state on its own thread; the view follows on the UI thread.
            root.PropertyChanged += (sender, e) =>
            {
                if ("State" == e.PropertyName)
                {
                    this.Dispatcher.BeginInvoke((Action)this.UpdateInnerView);
                }
            };
        }

        /// <summary>
        /// Shows the panel of the root's state, and reads the state's values and commands again.
        /// </summary>
        public void UpdateInnerView()
        {
            InstallationState state = this.root.State;
            this.welcomePanel.Visibility = Shown(state == InstallationState.DetectedAbsent || state == InstallationState.DetectedOlder ||
                state == InstallationState.DetectedNewer || state == InstallationState.DetectedLegacy);
            this.modifyPanel.Visibility = Shown(state == InstallationState.DetectedPresent);
            this.trustedStoragePanel.Visibility = Shown(state == InstallationState.TrustedStorageCheck);
            this.applyingPanel.Visibility = Shown(state == InstallationState.Applying);
            this.appliedPanel.Visibility = Shown(state == InstallationState.Applied);
            this.failedPanel.Visibility = Shown(state == InstallationState.Failed);

            this.DataContext = null;
            this.DataContext = this.root.InstallationViewModel;
            CommandManager.InvalidateRequerySuggested();
        }

        private static Visibility Shown(bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ResolutionLinkNavigate(object sender, RequestNavigateEventArgs e)
        {
            LmadminBA.LaunchUrl(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
