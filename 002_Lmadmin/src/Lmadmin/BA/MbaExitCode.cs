namespace Lmadmin.BA
{
    /// <summary>
    /// Installation state.
    /// </summary>
    public enum InstallationState
    {
        Initializing,
        DetectedAbsent,
        DetectedPresent,
        DetectedNewer,
        DetectedOlder,
        DetectedLegacy,
        Applying,
        Applied,
        Failed,
        TrustedStorageCheck
    }

    /// <summary>
    /// MBA custom error code based on findings from product chain bootstrapper.exe.
    /// (Reference: https://github.com/wixtoolset/issues/issues/4774#issuecomment-693100757)
    /// </summary>
    public enum Error
    {
        /// <summary>
        /// Value 1223 is the Win32 cancelled code; as an HRESULT it reads 0x800704C7, so compare
        /// the low word.
        /// </summary>
        UserCancelled = 1223    // 0x800704C7
    }

    /// <summary>
    /// Input/Install dir check status
    /// </summary>
    public enum CheckStatus
    {
        /// <summary>
        /// Error is -1 so NoConflict starts at 0 and Conflict is 1.
        /// </summary>
        Error = -1,
        NoConflict,
        Conflict
    }
}
