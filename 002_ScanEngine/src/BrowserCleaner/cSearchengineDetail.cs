using System.Drawing;

namespace BrowserCleaner
{
    /// <summary>
    /// One search engine of a browser: the name shown, the browser's own key for it, and its
    /// icon when the browser keeps one (null otherwise; the list then draws a blank one).
    /// </summary>
    public class cSearchengineDetail
    {
        public string DisplayName { get; set; } = string.Empty;
        public string SearchEngineKey { get; set; } = string.Empty;
        public Image FavIconImage { get; set; }
    }
}
