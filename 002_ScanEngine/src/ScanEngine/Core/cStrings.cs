namespace ScanEngine.Core
{
    /// <summary>
    /// File names the resource manager reads beside the program.
    /// </summary>
    internal static class cStrings
    {
        /// <summary>
        /// The default (English) language strings.
        /// </summary>
        internal const string RCP_INI = "RCP.ini";
    }
}
