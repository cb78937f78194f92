using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    /// <summary>
    /// One Safari extension or plugin. BundleDirectoryName identifies an extension in Safari's
    /// Extensions.plist, ArchiveFileName is its .safariextz file, Enabled the enabled flag as
    /// read from the plist.
    /// </summary>
    public class cAddonDetailSafari
    {
        public string Name { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string Publisher { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string BundleDirectoryName { get; set; } = string.Empty;
        public string ArchiveFileName { get; set; } = string.Empty;
        public string Enabled { get; set; } = string.Empty;
        public enumAddonType Type { get; set; }
        public bool AddonEnabled { get; set; }
        public eScanStatus Infected { get; set; }
        public string MalwareName { get; set; } = string.Empty;
    }
}
