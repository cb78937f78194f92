using System.ComponentModel;

namespace BrowserCleaner
{
    /// <summary>
    /// Kinds of add-on. The numbers are stored in the databases and name the type nodes of the
    /// add-on tree; the descriptions are the string-table keys of the names shown.
    /// </summary>
    public enum enumAddonType
    {
        [Description("STR_ADDONTYPE_NONE")]
        AddonTypeNone = 0,
        [Description("STR_ADDONTYPE_BHO")]
        AddonTypeBho = 1,
        [Description("STR_ADDONTYPE_TOOLBAR")]
        AddonTypeToolbar = 2,
        [Description("STR_ADDONTYPE_EXTENSION")]
        AddonTypeExtension = 3,
        [Description("STR_ADDONTYPE_ACTIVEX")]
        AddonTypeActiveX = 4,
        [Description("STR_ADDONTYPE_PLUGIN")]
        AddonTypePlugin = 5,
        [Description("STR_ADDONTYPE_WIDGET")]
        AddonTypeWidget = 6,
        [Description("STR_ADDONTYPE_APPS")]
        AddonTypeApps = 7
    }
}
