using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    /// <summary>
    /// One Opera extension, widget or plugin. Key is the extension id (the plugin's path for a
    /// plugin), State the state text from Opera's Preferences. AddonEnabled starts true: cOpera
    /// clears it for extensions whose state is not "3".
    /// </summary>
    public class cAddonDetailOpera
    {
        public string Key { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Publisher { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public enumAddonType Type { get; set; }
        public bool AddonEnabled { get; set; } = true;
        public bool PluginWithExtension { get; set; }
        public string PathWithForwardSlash { get; set; } = string.Empty;
        public string KeyOfExtension { get; set; } = string.Empty;
        public eScanStatus Infected { get; set; }
        public string MalwareName { get; set; } = string.Empty;
    }
}
