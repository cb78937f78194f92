using ScanEngine;

namespace ASP
{
    /// <summary>
    /// Identity of this program towards the host client (HomeClient RPC).
    /// </summary>
    public static class BaseUniqueUIData
    {
        /// <summary>
        /// The instance id the RPC calls carry: the main window's handle, as frmMain passes it
        /// elsewhere.
        /// </summary>
        public static uint getAscInstanceID()
        {
            return cGlobal.MainWindowHandle;
        }
    }
}
