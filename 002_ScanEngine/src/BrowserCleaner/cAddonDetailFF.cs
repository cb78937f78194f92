using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    /// <summary>
    /// One Firefox add-on of a profile. Id is the add-on id, Path its .xpi file or folder.
    /// AddonEnabled is false when the user switched it off, Active when Firefox runs it, and
    /// AppDisabled holds "&lt;app-disabled&gt;" when Firefox itself disabled it.
    /// </summary>
    public class cAddonDetailFF
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Publisher { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public enumAddonType Type { get; set; }
        public bool AddonEnabled { get; set; }
        public bool Active { get; set; }
        public string AppDisabled { get; set; } = string.Empty;
        public eScanStatus Infected { get; set; }
        public string MalwareName { get; set; } = string.Empty;
    }
}
