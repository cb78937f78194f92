namespace ScanEngine.Core.Properties
{
    /// <summary>
    /// Fixed texts of the scan engine.
    /// </summary>
    internal static class constResources
    {
        /// <summary>
        /// Prefix of the log line written when the engine's constructor fails.
        /// </summary>
        internal const string EXCEPTION_CATCH_CTOR = "Exception in cScanEngine constructor: ";

        /// <summary>
        /// Password of the definitions archive (TS.archive) that ExtractDatabase unpacks; the same
        /// value the updater passes for its archives.
        /// </summary>
        internal const string SUPPORT_FOLDER2 = "<ARCHIVE_PASSWORD>";
    }
}
