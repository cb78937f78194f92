using System;
using System.Runtime.InteropServices;

namespace ScanEngine.RegistryUtils
{
    /// <summary>
    /// Tells the shell to show or hide the desktop icons after the HideIcons setting changed, so
    /// the change takes effect without a log-off.
    /// </summary>
    public class cShowDeskTopIcons
    {
        private const uint WM_COMMAND = 0x0111;
        /// <summary>
        /// Command of the desktop's list view that toggles the icons.
        /// </summary>
        private const int TOGGLE_DESKTOP_ICONS = 0x7402;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// Shows the icons when bHide is false and hides them when it is true; nothing is sent when
        /// they are already in that state.
        /// </summary>
        public void ShowHideIcons(bool bHide)
        {
            IntPtr hDefView = FindWindowEx(FindWindow("Progman", null), IntPtr.Zero, "SHELLDLL_DefView", null);
            if (hDefView == IntPtr.Zero)
                return;
            IntPtr hListView = FindWindowEx(hDefView, IntPtr.Zero, "SysListView32", null);
            if (IsWindowVisible(hListView) == bHide)
                SendMessage(hDefView, WM_COMMAND, new IntPtr(TOGGLE_DESKTOP_ICONS), IntPtr.Zero);
        }
    }
}
