using System.IO;

namespace ScanEngine
{
    /// <summary>
    /// Names of this product's own startup entries, which the startup manager keeps out of its
    /// list and whose enabling or disabling turns the auto-launch setting on or off.
    /// </summary>
    public static partial class cGlobal
    {
        /// <summary>
        /// Name of this product's start-up task and Run value.
        /// </summary>
        public static string m_sSelfName
        {
            get { return StartupTaskName; }
        }

        /// <summary>
        /// Name of the tray program's startup entry: its file name without extension.
        /// </summary>
        public static string m_sTrayName
        {
            get { return Path.GetFileNameWithoutExtension(sTrayExeName); }
        }
    }
}
