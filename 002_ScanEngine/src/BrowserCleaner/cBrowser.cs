using System;
using System.Drawing;

namespace BrowserCleaner
{
    /// <summary>
    /// What cFireFox, cGoogleChrome and cInternetExplorer share: whether the browser is installed,
    /// the icon of its program, and the event by which ListAddon reports each add-on (of type T);
    /// Dispose drops the event's handlers.
    /// </summary>
    public abstract class cBrowser<T> : IDisposable
    {
        public delegate void delAddonFoundProgress(T oAddonDetail);

        public event delAddonFoundProgress AddonFoundProgress;

        protected bool _bInstalled;
        protected Icon _oIcon;

        public bool Installed
        {
            get { return _bInstalled; }
        }

        public Icon ApplicationIcon
        {
            get { return _oIcon; }
        }

        /// <summary>
        /// The handlers of AddonFoundProgress, for the browser to raise it; null when there are none.
        /// </summary>
        protected delAddonFoundProgress AddonFound
        {
            get { return AddonFoundProgress; }
        }

        public void Dispose()
        {
            AddonFoundProgress = null;
        }
    }
}
