namespace Lmadmin.BA
{
    /// <summary>
    /// HRESULT helpers for the engine's status codes.
    /// </summary>
    public static class Hresult
    {
        /// <summary>
        /// Success codes have the severity bit clear, so they are not negative.
        /// </summary>
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }
    }
}
