namespace Lmadmin.BA
{
    /// <summary>
    /// The outcome of a check, with details for the step that follows it.
    /// </summary>
    public class CheckResult
    {
        public CheckStatus checkStatus { get; set; }
        public string details { get; set; }
    }
}
