/*
 * Holds one scan log's details as settable properties with no logic; unset strings stay null and
 * unset counts stay zero.
 */
namespace ScanEngine.Core
{
    public class cLastScanLogDetails
    {
        public string LogPath { get; set; }

        public int FoundItem { get; set; }

        /// <summary>
        /// Kept as text, so no date format is enforced.
        /// </summary>
        public string LastScanDate { get; set; }

        public int LastScanState { get; set; }

        public int TotalFixedCount { get; set; }

        public int MaxDamageLevel { get; set; }

        public int DbVersion { get; set; }

        public int CurrentFixedCount { get; set; }

        public int ObjectScanned { get; set; }

        public string TimeElapsed { get; set; }
    }
}
