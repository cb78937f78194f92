using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BrowserCleaner
{
    /// <summary>
    /// The Windows calls the browser cleaner makes: resource libraries, file version data and
    /// shell folders. Where Windows is absent the calls throw DllNotFoundException, which the
    /// callers catch.
    /// </summary>
    public class cWinApi
    {
        public enum CSIDL
        {
            CSIDL_WINDOWS = 0x0024,
            CSIDL_SYSTEMX86 = 0x0029
        }

        public enum Platform
        {
            X86,
            X64
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// With nBufferMax 0, lpBuffer receives a pointer to the read-only string inside the
        /// module and the result is its length in characters.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int LoadString(IntPtr hInstance, int uID, out IntPtr lpBuffer, int nBufferMax);

        [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetFileVersionInfoSize(string lptstrFilename, out int lpdwHandle);

        [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetFileVersionInfo(string lptstrFilename, int dwHandle, int dwLen, byte[] lpData);

        [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool VerQueryValue(byte[] pBlock, string lpSubBlock, out IntPtr lplpBuffer, out uint puLen);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, StringBuilder pszPath);

        /// <summary>
        /// Path of a shell folder, or an empty string when the shell cannot give it.
        /// </summary>
        public static string GetShFolderPath(CSIDL oFolder)
        {
            StringBuilder sbPath = new StringBuilder(260);
            if (SHGetFolderPath(IntPtr.Zero, (int)oFolder, IntPtr.Zero, 0, sbPath) != 0)
            {
                return string.Empty;
            }
            return sbPath.ToString();
        }

        public static Platform GetPlatform()
        {
            return Environment.Is64BitOperatingSystem ? Platform.X64 : Platform.X86;
        }
    }
}
