using System.Collections.Generic;
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Lmadmin.BA
{
    /// <summary>
    /// What the application shares with the engine during one run.
    /// </summary>
    public class Model
    {
        public Model(BootstrapperApplication bootstrapper)
        {
            this.Bootstrapper = bootstrapper;
            this.Telemetry = new List<KeyValuePair<string, string>>();
        }

        public BootstrapperApplication Bootstrapper { get; private set; }

        public Engine Engine
        {
            get { return this.Bootstrapper.Engine; }
        }

        public Command Command
        {
            get { return this.Bootstrapper.Command; }
        }

        public LaunchAction PlannedAction { get; set; }

        /// <summary>
        /// The exit status handed to Engine.Quit.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Key/value pairs written to the engine's log when the application ends.
        /// </summary>
        public List<KeyValuePair<string, string>> Telemetry { get; private set; }

        /// <summary>
        /// The combined setup log, beside the bundle's own log.
        /// </summary>
        public string LogFile
        {
            get
            {
                string bundleLog = this.Engine.StringVariables["WixBundleLog"];
                return Path.Combine(Path.GetDirectoryName(bundleLog), Path.GetFileNameWithoutExtension(bundleLog) + "_Setup.log");
            }
        }
    }
}
