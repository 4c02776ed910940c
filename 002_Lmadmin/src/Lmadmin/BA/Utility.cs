using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Lmadmin.BA
{
    /// <summary>
    /// Registry, file system and process helpers of the setup.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE in its 64-bit view, where the license server registers itself.
        /// </summary>
        public static RegistryKey LocalMachine
        {
            get { return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64); }
        }

        public static string ProgramFilesFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles); }
        }

        /// <summary>
        /// Leaves value as it is when the key or the value is missing.
        /// </summary>
        public static void RegSearch<T>(RegistryKey hive, string key, string valueName, ref T value)
        {
            using (RegistryKey subKey = hive.OpenSubKey(key))
            {
                object found = subKey == null ? null : subKey.GetValue(valueName);
                if (found is T)
                {
                    value = (T)found;
                }
            }
        }

        public static void LaunchExe(string path, string args)
        {
            Process.Start(new ProcessStartInfo(path, args) { UseShellExecute = false });
        }

        public static void LaunchElevatedExe(string path, string args)
        {
            Process.Start(new ProcessStartInfo(path, args) { UseShellExecute = true, Verb = "runas" });
        }

        /// <summary>
        /// A valid path is rooted and has no invalid characters; error says why one isn't.
        /// </summary>
        public static bool IsPathValid(string path, ref string error)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            if (!Path.IsPathRooted(path))
            {
                error = LmadminBA.GetString("PathNotRooted");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the file with the program the shell associates with it.
        /// </summary>
        public static void OpenFile(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        /// <summary>
        /// Asks the license server installed in folder, through the activation utility installed
        /// with it, which licenses are activated in its trusted storage. Some give Conflict, with
        /// details naming a file that lists them for the license return; none gives NoConflict;
        /// a utility that can't be run or read gives Error.
        /// </summary>
        public static CheckResult IxtadorTrustedStorageCheck(string folder)
        {
            try
            {
                var startInfo = new ProcessStartInfo(Path.Combine(folder, "serveractutil.exe"), "-view")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = folder
                };
                string output;
                using (Process utility = Process.Start(startInfo))
                {
                    output = utility.StandardOutput.ReadToEnd();
                    utility.WaitForExit();
                    if (utility.ExitCode != 0)
                    {
                        return new CheckResult() { checkStatus = CheckStatus.Error, details = output };
                    }
                }

                var activated = new List<string>();
                foreach (Match match in Regex.Matches(output, @"Fulfillment ID:\s*(\S+)"))
                {
                    activated.Add(match.Groups[1].Value);
                }
                if (activated.Count == 0)
                {
                    return new CheckResult() { checkStatus = CheckStatus.NoConflict };
                }
                string returnFile = Path.Combine(Path.GetTempPath(), "LicenseReturn.txt");
                File.WriteAllLines(returnFile, activated);
                return new CheckResult() { checkStatus = CheckStatus.Conflict, details = returnFile };
            }
            catch (Exception ex)
            {
                return new CheckResult() { checkStatus = CheckStatus.Error, details = ex.Message };
            }
        }
    }
}
