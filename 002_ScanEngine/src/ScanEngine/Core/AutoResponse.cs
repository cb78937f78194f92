using System;
using System.Runtime.InteropServices;

namespace ScanEngine.Core
{
    /// <summary>
    /// Housekeeping of the Windows shell that the program does by itself.
    /// </summary>
    public static class AutoResponse
    {
        private const int WM_MOUSEMOVE = 0x0200;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Removes the icons that ended programs left in the notification area: the mouse is
        /// passed over every icon of the area's toolbars (the visible one and the overflow one),
        /// and the shell drops each icon whose program is gone. Where there is no such shell
        /// (user32 missing) nothing happens.
        /// </summary>
        public static void RefreshTaskbarNotificationArea()
        {
            try
            {
                IntPtr hTray = FindWindowEx(FindWindowEx(FindWindow("Shell_TrayWnd", null), IntPtr.Zero, "TrayNotifyWnd", null), IntPtr.Zero, "SysPager", null);
                RefreshToolbar(FindWindowEx(hTray, IntPtr.Zero, "ToolbarWindow32", null));
                IntPtr hOverflow = FindWindow("NotifyIconOverflowWindow", null);
                RefreshToolbar(FindWindowEx(hOverflow, IntPtr.Zero, "ToolbarWindow32", null));
            }
            catch (TypeLoadException)
            {
            }
        }

        private static void RefreshToolbar(IntPtr hToolbar)
        {
            if (hToolbar == IntPtr.Zero)
            {
                return;
            }
            RECT rect;
            GetClientRect(hToolbar, out rect);
            for (int x = 0; x < rect.Right; x += 5)
            {
                for (int y = 0; y < rect.Bottom; y += 5)
                {
                    SendMessage(hToolbar, WM_MOUSEMOVE, IntPtr.Zero, (IntPtr)((y << 16) + x));
                }
            }
        }
    }
}
