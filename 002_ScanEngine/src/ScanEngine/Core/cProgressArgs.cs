using System;

namespace ScanEngine.Core
{
    /// <summary>
    /// Progress report passed from the scan engine, the cleaner, the quarantine and the updater
    /// to the user interface.
    /// </summary>
    public class cProgressArgs
    {
        public string CustomMessage { get; set; }

        public string ScanItem { get; set; }

        public bool PrintOnNewLine { get; set; }

        public int Progress { get; set; }

        public int MaxCount { get; set; }

        public DateTime StartTime { get; set; }

        public cEnums.eScanArea ScanArea { get; set; }

        /// <summary>
        /// Progress of MaxCount in percent, 0 to 100 (0 while MaxCount is not set).
        /// </summary>
        public int ProgressPercentage
        {
            get
            {
                if (this.MaxCount <= 0)
                    return 0;
                return (int)Math.Max(0L, Math.Min(100L, (long)this.Progress * 100L / this.MaxCount));
            }
        }

        public string CurrentScanAreaAsString
        {
            get { return this.ScanArea.ToString(); }
        }
    }
}
