namespace Lmadmin.BA
{
    /// <summary>
    /// One entry of the failure list: what went wrong and how to resolve it.
    /// </summary>
    public class FailureEntry
    {
        public string cause { get; set; }
        public string resolution { get; set; }
        public string resolutionUrlLabel { get; set; }
        public string resolutionUrl { get; set; }
        public bool resolutionUrlVisible { get; set; }
    }
}
