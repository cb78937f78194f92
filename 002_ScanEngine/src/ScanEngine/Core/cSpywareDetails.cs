namespace ScanEngine.Core
{
    /// <summary>
    /// One row of the SpywareDetails table.
    /// </summary>
    public class cSpywareDetails
    {
        public uint SpywareId { get; set; }

        /// <summary>
        /// The id that definition records (cMalwareInfo.NId) refer to.
        /// </summary>
        public uint NId
        {
            get { return this.SpywareId; }
        }

        public string SpywareName { get; set; }

        public short ThreatLevel { get; set; }

        public short Category { get; set; }
    }
}
