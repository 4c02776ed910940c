/*
 * Holds compile-time constant strings for version numbers and assembly metadata; because they are
 * const, their values are copied into any code that uses them when that code is compiled, so a
 * change needs those users to be rebuilt.
 */
namespace Ixtador
{
    public static class VersionInfo
    {
        public const string CopyrightYear = "2021";
        public const string VersionMarketing = "2021.4";
        public const string VersionMajor = "11";
        public const string VersionMinor = "3";
        public const string VersionRevision = "0";
        public const string VersionBuild = "23668";
        public const string StrVersionNumber = "December 2021 Release";

        public const string AssemblyTitle = "GeoStudio 2021.4 Required File";
        public const string AssemblyDescription = "GeoStudio 2021.4 Required File";
        public const string AssemblyCompany = "GEO-SLOPE International, Ltd.";
        public const string AssemblyProduct = "GeoStudio 2021.4";
        public const string AssemblyCopyright = "Copyright © 1991-2021 GEO-SLOPE International, Ltd.  All rights reserved.";
        /// <summary>
        /// Joins the four version parts above with dots in major, minor, revision, build order;
        /// nothing derives it, so it must be kept in step with them by hand.
        /// </summary>
        public const string AssemblyVersion = "11.3.0.23668";
        public const string Win32FileVersion = "11.3.0.23668";
        public const string Win32ProductVersion = "December 2021 Release";
    }
}
