using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace ScanEngine.Core
{
    /// <summary>
    /// One running program per user session, marked by a named mutex. A second start hands its
    /// arguments to the first one and ends: the arguments go "|"-joined into the per-user value
    /// that frmMain.WndProc reads, then the registered message WM_SHOWFIRSTINSTANCE tells it.
    /// </summary>
    public static class WinSingleInstance
    {
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

        private static readonly string m_sMutexName = typeof(WinSingleInstance).Assembly.GetName().Name + ".SingleInstance";

        /// <summary>
        /// Held as long as the first instance runs.
        /// </summary>
        private static Mutex m_oInstanceMutex;

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Marks this process as the running instance. False when another one already is.
        /// </summary>
        public static bool CreateInstance()
        {
            bool bCreatedNew;
            m_oInstanceMutex = new Mutex(true, m_sMutexName, out bCreatedNew);
            return bCreatedNew;
        }

        /// <summary>
        /// True while an instance of the program runs.
        /// </summary>
        public static bool isApplicationRunning()
        {
            Mutex oMutex;
            if (Mutex.TryOpenExisting(m_sMutexName, out oMutex))
            {
                oMutex.Dispose();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the arguments of this start to the running instance.
        /// </summary>
        public static void SendToFirstInstance(string[] args)
        {
            cGlobal.SaveRegValue(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1141146214)) ^ 1141907950), string.Join("|", args), RegistryValueKind.String);
            try
            {
                PostMessage(HWND_BROADCAST, cWin32APIs.WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
            }
            catch (TypeLoadException)
            {
                // No user32 (Mono off Windows): no window messages between processes.
            }
        }
    }
}
