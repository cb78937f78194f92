using System.ComponentModel;

namespace BrowserCleaner
{
    /// <summary>
    /// The browsers whose add-ons are listed. The numbers are stored in the databases and used as
    /// the names of the browser nodes in the add-on tree (1 Internet Explorer ... 5 Safari); the
    /// descriptions are the names shown.
    /// </summary>
    public enum enumBrowser
    {
        [Description("None")]
        None = 0,
        [Description("Internet Explorer")]
        InternetExplorer = 1,
        [Description("Firefox")]
        Firefox = 2,
        [Description("Google Chrome")]
        GoogleChrome = 3,
        [Description("Opera")]
        Opera = 4,
        [Description("Apple Safari")]
        Safari = 5
    }
}
