#pragma warning disable 1591

namespace Lmadmin.BA.Resources {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;



        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lmadmin.BA.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }


        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CancelCommand_Label {
            get {
                return ResourceManager.GetString("CancelCommand_Label", resourceCulture);
            }
        }

        public static string CancelCommand_ToolTip {
            get {
                return ResourceManager.GetString("CancelCommand_ToolTip", resourceCulture);
            }
        }

        public static string CloseCommand_Label {
            get {
                return ResourceManager.GetString("CloseCommand_Label", resourceCulture);
            }
        }

        public static string CloseCommand_ToolTip {
            get {
                return ResourceManager.GetString("CloseCommand_ToolTip", resourceCulture);
            }
        }

        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string HttpPortNumber_Label {
            get {
                return ResourceManager.GetString("HttpPortNumber_Label", resourceCulture);
            }
        }

        public static string InstallCommand_Label {
            get {
                return ResourceManager.GetString("InstallCommand_Label", resourceCulture);
            }
        }

        public static string InstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("InstallCommand_ToolTip", resourceCulture);
            }
        }

        public static string InstallDir_Destination {
            get {
                return ResourceManager.GetString("InstallDir_Destination", resourceCulture);
            }
        }

        public static string InstallDirCommand_ToolTip {
            get {
                return ResourceManager.GetString("InstallDirCommand_ToolTip", resourceCulture);
            }
        }

        public static string IVM_Applied_Install {
            get {
                return ResourceManager.GetString("IVM_Applied_Install", resourceCulture);
            }
        }

        public static string IVM_Applied_Repair {
            get {
                return ResourceManager.GetString("IVM_Applied_Repair", resourceCulture);
            }
        }

        public static string IVM_Applied_Uninstall {
            get {
                return ResourceManager.GetString("IVM_Applied_Uninstall", resourceCulture);
            }
        }

        public static string IVM_Applied_UnknownAction {
            get {
                return ResourceManager.GetString("IVM_Applied_UnknownAction", resourceCulture);
            }
        }

        public static string IVM_Applied_Update {
            get {
                return ResourceManager.GetString("IVM_Applied_Update", resourceCulture);
            }
        }

        public static string IVM_Failed_Canceled {
            get {
                return ResourceManager.GetString("IVM_Failed_Canceled", resourceCulture);
            }
        }

        public static string IVM_Failed_Install {
            get {
                return ResourceManager.GetString("IVM_Failed_Install", resourceCulture);
            }
        }

        public static string IVM_Failed_Repair {
            get {
                return ResourceManager.GetString("IVM_Failed_Repair", resourceCulture);
            }
        }

        public static string IVM_Failed_Unexpected {
            get {
                return ResourceManager.GetString("IVM_Failed_Unexpected", resourceCulture);
            }
        }

        public static string IVM_Failed_Uninstall {
            get {
                return ResourceManager.GetString("IVM_Failed_Uninstall", resourceCulture);
            }
        }

        public static string IVM_Failed_UnknownAction {
            get {
                return ResourceManager.GetString("IVM_Failed_UnknownAction", resourceCulture);
            }
        }

        public static string IVM_Failed_Update {
            get {
                return ResourceManager.GetString("IVM_Failed_Update", resourceCulture);
            }
        }

        public static string IVM_LaunchFolderDescription {
            get {
                return ResourceManager.GetString("IVM_LaunchFolderDescription", resourceCulture);
            }
        }

        public static string IVM_tsWarningDescription {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription", resourceCulture);
            }
        }

        public static string IVM_tsWarningDescription_Conflict {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_Conflict", resourceCulture);
            }
        }

        public static string IVM_tsWarningDescription_Error {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_Error", resourceCulture);
            }
        }

        public static string IVM_tsWarningDescription_NoConflict {
            get {
                return ResourceManager.GetString("IVM_tsWarningDescription_NoConflict", resourceCulture);
            }
        }

        public static string IVM_welcomeDescription_Existing {
            get {
                return ResourceManager.GetString("IVM_welcomeDescription_Existing", resourceCulture);
            }
        }

        public static string IVM_welcomeDescription_Install {
            get {
                return ResourceManager.GetString("IVM_welcomeDescription_Install", resourceCulture);
            }
        }

        public static string LaunchCommand_Label {
            get {
                return ResourceManager.GetString("LaunchCommand_Label", resourceCulture);
            }
        }

        public static string LaunchCommand_ToolTip {
            get {
                return ResourceManager.GetString("LaunchCommand_ToolTip", resourceCulture);
            }
        }

        public static string LaunchHomePageCommand_ToolTip {
            get {
                return ResourceManager.GetString("LaunchHomePageCommand_ToolTip", resourceCulture);
            }
        }

        public static string LmadminPortNumber_Label {
            get {
                return ResourceManager.GetString("LmadminPortNumber_Label", resourceCulture);
            }
        }

        public static string LogFileCommand_Desc1 {
            get {
                return ResourceManager.GetString("LogFileCommand_Desc1", resourceCulture);
            }
        }

        public static string LogFileCommand_Desc2 {
            get {
                return ResourceManager.GetString("LogFileCommand_Desc2", resourceCulture);
            }
        }

        public static string LogFileCommand_Label {
            get {
                return ResourceManager.GetString("LogFileCommand_Label", resourceCulture);
            }
        }

        public static string Messagebox_CancelWarning {
            get {
                return ResourceManager.GetString("Messagebox_CancelWarning", resourceCulture);
            }
        }

        public static string Messagebox_InvalidInstallDir {
            get {
                return ResourceManager.GetString("Messagebox_InvalidInstallDir", resourceCulture);
            }
        }

        public static string Messagebox_InvalidServiceName {
            get {
                return ResourceManager.GetString("Messagebox_InvalidServiceName", resourceCulture);
            }
        }

        public static string Misc_Version {
            get {
                return ResourceManager.GetString("Misc_Version", resourceCulture);
            }
        }

        public static string ModifyView_Message {
            get {
                return ResourceManager.GetString("ModifyView_Message", resourceCulture);
            }
        }

        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }

        public static string PathNotRooted {
            get {
                return ResourceManager.GetString("PathNotRooted", resourceCulture);
            }
        }

        public static string PreUninstallCommand_Label {
            get {
                return ResourceManager.GetString("PreUninstallCommand_Label", resourceCulture);
            }
        }

        public static string PreUninstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("PreUninstallCommand_ToolTip", resourceCulture);
            }
        }

        public static string ProgressView_ProgressLabel {
            get {
                return ResourceManager.GetString("ProgressView_ProgressLabel", resourceCulture);
            }
        }

        public static string PVM_ProgressDescription_Install {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Install", resourceCulture);
            }
        }

        public static string PVM_ProgressDescription_Repair {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Repair", resourceCulture);
            }
        }

        public static string PVM_ProgressDescription_Uninstall {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Uninstall", resourceCulture);
            }
        }

        public static string PVM_ProgressDescription_UnknownAction {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_UnknownAction", resourceCulture);
            }
        }

        public static string PVM_ProgressDescription_Update {
            get {
                return ResourceManager.GetString("PVM_ProgressDescription_Update", resourceCulture);
            }
        }

        public static string PVM_StatusPreparing {
            get {
                return ResourceManager.GetString("PVM_StatusPreparing", resourceCulture);
            }
        }

        public static string RepairCommand_Label {
            get {
                return ResourceManager.GetString("RepairCommand_Label", resourceCulture);
            }
        }

        public static string RepairCommand_ToolTip {
            get {
                return ResourceManager.GetString("RepairCommand_ToolTip", resourceCulture);
            }
        }

        public static string RestartCommand_Label {
            get {
                return ResourceManager.GetString("RestartCommand_Label", resourceCulture);
            }
        }

        public static string RestartCommand_ToolTip {
            get {
                return ResourceManager.GetString("RestartCommand_ToolTip", resourceCulture);
            }
        }

        public static string RestartDescription {
            get {
                return ResourceManager.GetString("RestartDescription", resourceCulture);
            }
        }

        public static string ReturnLicensesCommand_Label {
            get {
                return ResourceManager.GetString("ReturnLicensesCommand_Label", resourceCulture);
            }
        }

        public static string ReturnLicensesCommand_ToolTip {
            get {
                return ResourceManager.GetString("ReturnLicensesCommand_ToolTip", resourceCulture);
            }
        }

        public static string ServiceName_Label {
            get {
                return ResourceManager.GetString("ServiceName_Label", resourceCulture);
            }
        }

        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        public static string TryAgainCommand_Label {
            get {
                return ResourceManager.GetString("TryAgainCommand_Label", resourceCulture);
            }
        }

        public static string TryAgainCommand_ToolTip {
            get {
                return ResourceManager.GetString("TryAgainCommand_ToolTip", resourceCulture);
            }
        }

        public static string TSLabel_Status {
            get {
                return ResourceManager.GetString("TSLabel_Status", resourceCulture);
            }
        }

        public static string UninstallCommand_Label {
            get {
                return ResourceManager.GetString("UninstallCommand_Label", resourceCulture);
            }
        }

        public static string UninstallCommand_ToolTip {
            get {
                return ResourceManager.GetString("UninstallCommand_ToolTip", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
