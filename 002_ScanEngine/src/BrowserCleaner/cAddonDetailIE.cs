using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    /// <summary>
    /// One Internet Explorer add-on as found in the registry: Id is its CLSID (or the extension's
    /// GUID), Path the file that implements it.
    /// </summary>
    public class cAddonDetailIE
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Publisher { get; set; } = string.Empty;
        public enumAddonType Type { get; set; }
        public bool AddonEnabled { get; set; }
        public eScanStatus Infected { get; set; }
        public string MalwareName { get; set; } = string.Empty;
    }
}
