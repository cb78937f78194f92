using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace ScanEngine.Core
{
    /// <summary>
    /// Windows API calls and the small system helpers of the engine. Calls that only mean
    /// something on Windows are plain P/Invoke declarations; folder paths, INI files, disk space,
    /// memory and the network state are read through managed APIs, so they also answer under Mono.
    /// </summary>
    public class cWin32APIs
    {
        #region Constants

        private const int SW_SHOWNORMAL = 1;
        private const int MOVEFILE_DELAY_UNTIL_REBOOT = 0x4;
        private const int WM_REGISTERED_FIRST = 0xC000;
        /// <summary>
        /// Free space, in MB, that the checks without a size ask for.
        /// </summary>
        private const ulong MIN_DISK_SPACE_MB = 100;

        /// <summary>
        /// The message a second instance sends to the running one. Where user32 is not there
        /// (Mono off Windows) the first registered message number stands in for it.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = RegisterShowFirstInstance();

        #endregion

        #region Variables

        // WOW64 redirection is switched per thread, so the value to restore is kept per thread.
        [ThreadStatic]
        private static IntPtr m_pOldRedirectionValue;

        #endregion

        #region Windows API

        [DllImport("user32.dll")]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwTime, cEnums.AnimateWindowFlags dwFlags);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int RegisterWindowMessage(string lpString);

        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        public static extern int mciSendString(string lpstrCommand, StringBuilder lpstrReturnString, int uReturnLength, IntPtr hwndCallback);

        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        public static extern bool mciGetErrorString(int fdwError, StringBuilder lpszErrorText, int cchErrorText);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(int dwDesiredAccess, int bInheritHandle, uint dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool QueryFullProcessImageName(IntPtr hProcess, int dwFlags, StringBuilder lpExeName, ref int lpdwSize);

        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, StringBuilder lpBaseName, int nSize);

        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetProcessImageFileName(IntPtr hProcess, StringBuilder lpImageFileName, int nSize);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref int PhyAddrLen);

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetShortPathNameNative(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, int dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr OldValue);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr OldValue);

        [DllImport("sfc.dll", CharSet = CharSet.Unicode)]
        private static extern bool SfcIsFileProtected(IntPtr RpcHandle, string ProtFileName);

        #endregion

        #region Methods

        private static int RegisterShowFirstInstance()
        {
            try
            {
                return RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + typeof(cWin32APIs).Assembly.GetName().Name);
            }
            catch (TypeLoadException)
            {
                return WM_REGISTERED_FIRST;
            }
        }

        /// <summary>
        /// Restores the window and brings it to the foreground.
        /// </summary>
        public static void ShowToFront(IntPtr window)
        {
            ShowWindow(window, SW_SHOWNORMAL);
            SetForegroundWindow(window);
        }

        /// <summary>
        /// X64 when the Windows has a 32-bit side beside the 64-bit one (Program Files (x86),
        /// SysWOW64, the 64-bit registry view). Only such a Windows sets ProgramFiles(x86), for
        /// 32-bit and 64-bit processes alike; anywhere else there is one view, as on X86.
        /// </summary>
        public static cEnums.Platform GetPlatform()
        {
            return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")) ? cEnums.Platform.X86 : cEnums.Platform.X64;
        }

        /// <summary>
        /// Turns off WOW64 file-system redirection for this thread. Redirection exists only for a
        /// 32-bit process on 64-bit Windows; elsewhere nothing is done and false is returned.
        /// </summary>
        public static bool DisableWin64FsRedirection()
        {
            if (Environment.Is64BitProcess || GetPlatform() != cEnums.Platform.X64)
            {
                return false;
            }
            return Wow64DisableWow64FsRedirection(ref m_pOldRedirectionValue);
        }

        /// <summary>
        /// Turns WOW64 file-system redirection for this thread back on.
        /// </summary>
        public static void EnableWin64FsRedirection()
        {
            if (Environment.Is64BitProcess || GetPlatform() != cEnums.Platform.X64)
            {
                return;
            }
            Wow64RevertWow64FsRedirection(m_pOldRedirectionValue);
        }

        /// <summary>
        /// The path of a shell folder. Environment.SpecialFolder holds the CSIDL numbers;
        /// CSIDL_COMMON_FAVORITES has no member of its own and is the Favorites folder since Vista.
        /// </summary>
        public static string GetShFolderPath(cEnums.CSIDL csidl)
        {
            Environment.SpecialFolder eFolder = csidl == cEnums.CSIDL.CSIDL_COMMON_FAVORITES ? Environment.SpecialFolder.Favorites : (Environment.SpecialFolder)(int)csidl;
            return Environment.GetFolderPath(eFolder);
        }

        /// <summary>
        /// The 8.3 form of a path. A file system without 8.3 names (or no kernel32, under Mono)
        /// gives the path as it is.
        /// </summary>
        public static uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer)
        {
            try
            {
                return GetShortPathNameNative(lpszLongPath, lpszShortPath, cchBuffer);
            }
            catch (TypeLoadException)
            {
                lpszShortPath.Append(lpszLongPath);
                return (uint)lpszLongPath.Length;
            }
        }

        /// <summary>
        /// Asks Windows to delete the file at the next reboot. Without kernel32 (Mono off Windows)
        /// there is no reboot clean-up and false is returned.
        /// </summary>
        public static bool MoveFileExForRebootClean(string sFilePath)
        {
            try
            {
                return MoveFileEx(sFilePath, null, MOVEFILE_DELAY_UNTIL_REBOOT);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when Windows File Protection guards the file. Without sfc.dll (Mono off Windows)
        /// no file is protected.
        /// </summary>
        public static bool isFileSystemProtected(string sFilePath)
        {
            try
            {
                return SfcIsFileProtected(IntPtr.Zero, sFilePath);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>
        /// True for a UNC path or a path on a network drive.
        /// </summary>
        public static bool PathIsNetworkPath(string pszPath)
        {
            if (pszPath.StartsWith(@"\\"))
            {
                return true;
            }
            string sRoot = Path.GetPathRoot(pszPath);
            return sRoot.Length > 0 && new DriveInfo(sRoot).DriveType == DriveType.Network;
        }

        /// <summary>
        /// Replaces every occurrence of sFind in sSource, compared as comparison says, and puts the
        /// result in sResult. Returns 1 when something was replaced, -1 when sFind is empty or not
        /// found (sResult is then left as it is).
        /// </summary>
        public static int Replace(string sSource, string sFind, string sReplace, ref string sResult, StringComparison comparison)
        {
            if (string.IsNullOrEmpty(sSource) || string.IsNullOrEmpty(sFind))
            {
                return -1;
            }
            int nIndex = sSource.IndexOf(sFind, comparison);
            if (nIndex == -1)
            {
                return -1;
            }
            StringBuilder sbResult = new StringBuilder();
            int nStart = 0;
            while (nIndex != -1)
            {
                sbResult.Append(sSource, nStart, nIndex - nStart).Append(sReplace);
                nStart = nIndex + sFind.Length;
                nIndex = sSource.IndexOf(sFind, nStart, comparison);
            }
            sResult = sbResult.Append(sSource, nStart, sSource.Length - nStart).ToString();
            return 1;
        }

        /// <summary>
        /// The 64-bit hash of the first nLength UTF-16 characters of sInput: CRC-64 over their
        /// bytes, so it differs from the CRC-64 over default-code-page bytes of the path key.
        /// </summary>
        public static ulong GetStringHash(string sInput, uint nLength)
        {
            return ScanDll.Crc64.Compute(0, Encoding.Unicode.GetBytes(sInput.Substring(0, (int)nLength)));
        }

        /// <summary>
        /// Writes the CRC signature of the file named in sFilePath into sSignature: the CRC-64 of
        /// its bytes as 16 hex digits.
        /// </summary>
        public static void GetCRCSigNature(StringBuilder sFilePath, ref StringBuilder sSignature)
        {
            sSignature.Append(ScanDll.Crc64.Compute(0, File.ReadAllBytes(sFilePath.ToString())).ToString("X16"));
        }

        /// <summary>
        /// Total physical memory in bytes.
        /// </summary>
        public static ulong GetSystemMemory()
        {
            return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory;
        }

        /// <summary>
        /// True when a network connection is up.
        /// </summary>
        public static bool IsInternetConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// True when the drive of the application data folder has MIN_DISK_SPACE_MB free.
        /// </summary>
        public static bool IsMinDiskAvalaible()
        {
            return IsMinDiskAvalaible(MIN_DISK_SPACE_MB);
        }

        /// <summary>
        /// True when the drive of the application data folder has nMinSpaceMB free.
        /// </summary>
        public static bool IsMinDiskAvalaible(ulong nMinSpaceMB)
        {
            return IsMinDiskAvalaible(Directory.GetDirectoryRoot(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)), nMinSpaceMB);
        }

        /// <summary>
        /// True when the drive sDrive (a root such as "C:\") has MIN_DISK_SPACE_MB free.
        /// </summary>
        public static bool IsMinDiskAvalaible(string sDrive)
        {
            return IsMinDiskAvalaible(sDrive, MIN_DISK_SPACE_MB);
        }

        private static bool IsMinDiskAvalaible(string sDrive, ulong nMinSpaceMB)
        {
            return (ulong)new DriveInfo(sDrive).AvailableFreeSpace / 1024 / 1024 >= nMinSpaceMB;
        }

        /// <summary>
        /// Reads a value from an INI file as GetPrivateProfileString does: section and key match
        /// without case, the value is trimmed and loses one pair of enclosing quotes. A missing
        /// file, section or key gives an empty string.
        /// </summary>
        public static string IniReadValue(string sSection, string sKey, string sIniPath)
        {
            Encoding oEncoding;
            List<string> lsLines = ReadIniLines(sIniPath, out oEncoding);
            int nSectionEnd;
            int nLine = FindIniKey(lsLines, sSection, sKey, out nSectionEnd);
            if (nLine == -1)
            {
                return string.Empty;
            }
            string sValue = lsLines[nLine].Substring(lsLines[nLine].IndexOf('=') + 1).Trim();
            if (sValue.Length > 1 && (sValue[0] == '"' || sValue[0] == '\'') && sValue[sValue.Length - 1] == sValue[0])
            {
                sValue = sValue.Substring(1, sValue.Length - 2);
            }
            return sValue;
        }

        /// <summary>
        /// Writes a value into an INI file as WritePrivateProfileString does: an existing key is
        /// replaced, a new key goes to the end of its section, a new section to the end of the
        /// file, and a missing file is created. The file keeps its encoding.
        /// </summary>
        public static void IniWriteValue(string sSection, string sKey, string sValue, string sIniPath)
        {
            Encoding oEncoding;
            List<string> lsLines = ReadIniLines(sIniPath, out oEncoding);
            int nSectionEnd;
            int nLine = FindIniKey(lsLines, sSection, sKey, out nSectionEnd);
            string sLine = sKey + "=" + sValue;
            if (nLine > -1)
            {
                lsLines[nLine] = sLine;
            }
            else if (nSectionEnd > -1)
            {
                lsLines.Insert(nSectionEnd, sLine);
            }
            else
            {
                lsLines.Add("[" + sSection + "]");
                lsLines.Add(sLine);
            }
            File.WriteAllLines(sIniPath, lsLines, oEncoding);
        }

        private static List<string> ReadIniLines(string sIniPath, out Encoding oEncoding)
        {
            List<string> lsLines = new List<string>();
            oEncoding = Encoding.Default;
            if (File.Exists(sIniPath))
            {
                using (StreamReader oReader = new StreamReader(sIniPath, Encoding.Default, true))
                {
                    string sLine;
                    while ((sLine = oReader.ReadLine()) != null)
                    {
                        lsLines.Add(sLine);
                    }
                    oEncoding = oReader.CurrentEncoding;
                }
            }
            return lsLines;
        }

        /// <summary>
        /// The line of the key in the first section of that name, or -1. nSectionEnd is the line
        /// after the last non-empty line of the section, or -1 when there is no such section.
        /// </summary>
        private static int FindIniKey(List<string> lsLines, string sSection, string sKey, out int nSectionEnd)
        {
            nSectionEnd = -1;
            bool bInSection = false;
            for (int i = 0; i < lsLines.Count; i++)
            {
                string sLine = lsLines[i].Trim();
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    if (bInSection)
                    {
                        return -1;
                    }
                    bInSection = string.Equals(sLine.Substring(1, sLine.Length - 2).Trim(), sSection, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                    {
                        nSectionEnd = i + 1;
                    }
                }
                else if (bInSection && sLine.Length > 0)
                {
                    nSectionEnd = i + 1;
                    int nEqual = sLine.IndexOf('=');
                    if (nEqual > 0 && string.Equals(sLine.Substring(0, nEqual).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        #endregion
    }
}
