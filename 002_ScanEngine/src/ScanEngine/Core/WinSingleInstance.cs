using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ScanEngine.Core
{
    /// <summary>
    /// One running program per user, marked by a lock on a file in the user's application data
    /// (a named mutex would do on Windows, but Mono's reaches no other process). A second start
    /// hands its arguments to the first one and ends: the arguments go "|"-joined into the
    /// per-user value that frmMain.WndProc reads, then the registered message
    /// WM_SHOWFIRSTINSTANCE tells it. Where there is no user32 (Mono off Windows) the arguments
    /// go into a file beside the lock instead, and the first instance raises
    /// OnMessageReceivedEvent with them.
    /// </summary>
    public static class WinSingleInstance
    {
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

        private static readonly string m_sLockFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), typeof(WinSingleInstance).Assembly.GetName().Name + ".SingleInstance");

        /// <summary>
        /// Open and locked as long as the first instance runs.
        /// </summary>
        private static FileStream m_oInstanceLock;

        private static FileSystemWatcher m_oArgsWatcher;

        /// <summary>
        /// The arguments of a second start, raised on a worker thread of the first instance.
        /// </summary>
        public static event Action<string[]> OnMessageReceivedEvent;

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Marks this process as the running instance. False when another one already is. A lock
        /// that an ending instance still holds (Application.Restart starts this one before the old
        /// one has ended) is waited for, up to five seconds.
        /// </summary>
        public static bool CreateInstance()
        {
            m_oInstanceLock = LockInstanceFile();
            for (int i = 0; i < 50 && m_oInstanceLock == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                m_oInstanceLock = LockInstanceFile();
            }
            if (m_oInstanceLock == null)
            {
                return false;
            }
            m_oArgsWatcher = new FileSystemWatcher(Path.GetDirectoryName(m_sLockFile), Path.GetFileName(m_sLockFile) + ".*.args");
            m_oArgsWatcher.Created += ArgsFileArrived;
            m_oArgsWatcher.Renamed += ArgsFileArrived;
            m_oArgsWatcher.EnableRaisingEvents = true;
            return true;
        }

        /// <summary>
        /// True while an instance of the program runs.
        /// </summary>
        public static bool isApplicationRunning()
        {
            FileStream oLock = LockInstanceFile();
            if (oLock == null)
            {
                return true;
            }
            oLock.Dispose();
            return false;
        }

        /// <summary>
        /// The lock file, open and locked, or null when another process holds the lock.
        /// </summary>
        private static FileStream LockInstanceFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_sLockFile));
            FileStream oLock = new FileStream(m_sLockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                oLock.Lock(0, 1);
                return oLock;
            }
            catch (IOException)
            {
                oLock.Dispose();
                return null;
            }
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
                // No user32 (Mono off Windows): the file is written under another name first, so
                // the first instance sees it only whole.
                string sArgsFile = m_sLockFile + "." + Guid.NewGuid().ToString("N");
                File.WriteAllText(sArgsFile, string.Join("|", args));
                File.Move(sArgsFile, sArgsFile + ".args");
            }
        }

        private static void ArgsFileArrived(object sender, FileSystemEventArgs e)
        {
            string sArgs;
            try
            {
                sArgs = File.ReadAllText(e.FullPath);
                File.Delete(e.FullPath);
            }
            catch (IOException)
            {
                // Both events may come for one file: the other one has taken it.
                return;
            }
            if (OnMessageReceivedEvent != null)
            {
                OnMessageReceivedEvent(sArgs.Split('|'));
            }
        }
    }
}
