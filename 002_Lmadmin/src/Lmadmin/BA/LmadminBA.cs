using System;
using System.Diagnostics;
using System.Windows.Threading;
using Lmadmin.BA.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Lmadmin.BA
{
    /// <summary>
    /// The bootstrapper application that the engine loads and runs.
    /// </summary>
    public class LmadminBA : BootstrapperApplication
    {
        public static Model Model { get; private set; }

        public static Dispatcher Dispatcher { get; private set; }

        public static RootView RootView { get; private set; }

        public static string GetString(string name)
        {
            return Strings.ResourceManager.GetString(name, Strings.Culture);
        }

        public static void LaunchUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        /// <summary>
        /// The planned action is recorded first, so the views and the apply handlers can tell
        /// what is being done.
        /// </summary>
        public static void Plan(LaunchAction action)
        {
            Model.PlannedAction = action;
            Model.Engine.Plan(action);
        }

        /// <summary>
        /// The engine lays the bundle out in the folder given with /layout.
        /// </summary>
        public static void PlanLayout()
        {
            Plan(LaunchAction.Layout);
        }

        protected override void Run()
        {
            Model = new Model(this);
            Dispatcher = Dispatcher.CurrentDispatcher;
            var root = new RootViewModel();

            // Quiet runs show no window; passive runs show progress without asking anything.
            if (Model.Command.Display == Display.Full || Model.Command.Display == Display.Passive)
            {
                RootView = new RootView(root);
                RootView.Closed += (sender, e) => Dispatcher.InvokeShutdown();
                RootView.Show();
            }

            Model.Engine.Detect();
            Dispatcher.Run();

            foreach (var entry in Model.Telemetry)
            {
                Model.Engine.Log(LogLevel.Standard, String.Format("{0}={1}", entry.Key, entry.Value));
            }
            Model.Engine.Quit(Model.Result);
        }
    }
}
