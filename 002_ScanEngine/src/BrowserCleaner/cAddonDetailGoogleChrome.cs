using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    /// <summary>
    /// One Chrome extension, app or plugin of a profile. Key is the extension id, Path its folder
    /// under the profile's Extensions folder (the plugin file for a plugin). A plugin that came
    /// with an extension has PluginWithExtension set and that extension's id in KeyOfExtension;
    /// PathWithForwardSlash is the plugin path as Chrome's Preferences write it.
    /// </summary>
    public class cAddonDetailGoogleChrome
    {
        public string Key { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string Publisher { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public enumAddonType Type { get; set; }
        public bool AddonEnabled { get; set; }
        public bool PluginWithExtension { get; set; }
        public string PathWithForwardSlash { get; set; } = string.Empty;
        public string KeyOfExtension { get; set; } = string.Empty;
        public eScanStatus Infected { get; set; }
        public string MalwareName { get; set; } = string.Empty;
    }
}
