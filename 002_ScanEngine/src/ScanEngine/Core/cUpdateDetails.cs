namespace ScanEngine.Core
{
    /// <summary>
    /// One file offered by the update server, as read from the update ini.
    /// </summary>
    public class cUpdateDetails
    {
        public string UpdateName { get; set; }

        public string UpdateUrl { get; set; }

        public string UpdateSha1 { get; set; }

        /// <summary>
        /// cEnums.eUpdateType as a number.
        /// </summary>
        public int UpdateType { get; set; }

        public int UpdateVersion { get; set; }

        public int Secquence { get; set; }

        public int TotalSize { get; set; }

        public int DownloadedSize { get; set; }

        public string LocalDownloadPath { get; set; }

        /// <summary>
        /// 1 when the update is to be opened in the browser instead of being installed.
        /// </summary>
        public int OpenInBrowser { get; set; }

        /// <summary>
        /// 1 when the application update is forced.
        /// </summary>
        public int IsMandatoryUpdate { get; set; }
    }
}
