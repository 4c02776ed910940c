using System.Reflection;
using System.Runtime.InteropServices;
using Ixtador;
using Lmadmin.BA;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// The engine's managed host creates this class.
[assembly: BootstrapperApplication(typeof(LmadminBA))]

[assembly: AssemblyTitle(VersionInfo.AssemblyTitle)]
[assembly: AssemblyDescription(VersionInfo.AssemblyDescription)]
[assembly: AssemblyCompany(VersionInfo.AssemblyCompany)]
[assembly: AssemblyProduct(VersionInfo.AssemblyProduct)]
[assembly: AssemblyCopyright(VersionInfo.AssemblyCopyright)]
[assembly: AssemblyVersion(VersionInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(VersionInfo.Win32FileVersion)]
[assembly: AssemblyInformationalVersion(VersionInfo.Win32ProductVersion)]
[assembly: ComVisible(false)]
