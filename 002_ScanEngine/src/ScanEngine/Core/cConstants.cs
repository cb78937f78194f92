namespace ScanEngine.Core
{
    /// <summary>
    /// Path constants of the file cache manager.
    /// </summary>
    public class cConstants
    {
        /// <summary>
        /// The path separator, written as the two characters of its escape in source.
        /// </summary>
        public const string C_DOUBLE_CHAR_SLASH = "\\";
    }
}
