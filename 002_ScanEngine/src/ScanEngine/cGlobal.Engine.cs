using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ScanEngine
{
    /// <summary>
    /// Members of cGlobal that the scan engine (cScanEngine, its quarantine, delete and file cache
    /// helpers, the service manager and the licence code) reads and writes.
    /// </summary>
    public static partial class cGlobal
    {
        #region Scan

        /// <summary>
        /// The largest file the scanner reads, in bytes.
        /// </summary>
        internal static long cintMaxSize = 50 * 1024 * 1024;

        /// <summary>
        /// Code of this run, shown with the definition check.
        /// </summary>
        internal static Guid cstrAuthenticationCode = Guid.NewGuid();

        /// <summary>
        /// Folder of the scanner's own log.
        /// </summary>
        internal static string cstrScanLogPath
        {
            get { return oUtils.getUserAppDataLogPath(); }
        }

        /// <summary>
        /// Ini file naming the folders scanned with the YARA rules.
        /// </summary>
        internal static string cstrYaraIniPath
        {
            get { return Path.Combine(oUtils.getCommonAppDataApplicationPath(), "YaraScanPaths.ini"); }
        }

        /// <summary>
        /// File names of archives the scan opens and scans inside.
        /// </summary>
        internal static string CompressedFilePattern = @"\.(zip|rar|7z|cab|gz|tar)$";

        /// <summary>
        /// When set, a file already found by a fixed-path definition is not reported again.
        /// </summary>
        internal static bool w5f8Rsjkow = true;

        /// <summary>
        /// When set, folders are looked up in the folder definitions before they are walked.
        /// </summary>
        internal static bool Prop_LegacyScan = true;

        /// <summary>
        /// Exact paths (lower case, sorted) and path parts that the scan never reports.
        /// </summary>
        internal static List<string> cLocationsToMatch = new List<string>();
        internal static List<string> ArrayExclusionPathFix = new List<string>();

        /// <summary>
        /// Folders of the running processes, gathered for a quick scan.
        /// </summary>
        internal static List<string> m_sFileForQuickScanArr = new List<string>();
        internal static bool m_ScanDirList = true;

        /// <summary>
        /// Files larger than this are judged by their path only.
        /// </summary>
        internal static long lLimitToScanFileSigForMD5SigMatch = 50 * 1024 * 1024;

        /// <summary>
        /// Result file of a third-party antivirus that a pending restart of that product leaves
        /// behind.
        /// </summary>
        internal static string AV_SCAN_RESULT_DLL
        {
            get { return Path.Combine(CUtils.GetApplicationExecutablePath(), "AVScanResult.dll"); }
        }

        /// <summary>
        /// The 32-bit software key of the machine hive on 64-bit Windows.
        /// </summary>
        internal const string LOCALMACHINE_REGISTRY64 = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node";

        #endregion

        #region Results and the command-line scan

        /// <summary>
        /// The result sets of a scan by definition type, and the final list they are merged into,
        /// one entry per spyware name.
        /// </summary>
        internal static Dictionary<string, List<cFoundItems>> TempCookies = new Dictionary<string, List<cFoundItems>>();
        internal static Dictionary<string, List<cFoundItems>> TempFilePathFix = new Dictionary<string, List<cFoundItems>>();
        internal static Dictionary<ulong, List<cFoundItems>> TempMD5 = new Dictionary<ulong, List<cFoundItems>>();
        internal static Dictionary<ulong, List<cFoundItems>> TempFilePaths = new Dictionary<ulong, List<cFoundItems>>();
        internal static Dictionary<ulong, List<cFoundItems>> TempFolders = new Dictionary<ulong, List<cFoundItems>>();
        internal static Dictionary<ulong, List<cFoundItems>> TempFileSig = new Dictionary<ulong, List<cFoundItems>>();
        internal static Dictionary<string, List<cFoundItems>> TempRegKeys = new Dictionary<string, List<cFoundItems>>();
        internal static Dictionary<string, List<cFoundItems>> dFinalResultList = new Dictionary<string, List<cFoundItems>>();

        /// <summary>
        /// Progress of the result load and the listeners the command-line scan reports to.
        /// </summary>
        internal static cProgressArgs ProgressArgs;
        internal static cScanEngine.delScaningProgress ProgressUpdate;
        internal static cScanEngine.delScanResultLoadComplete ResultFoundDict;
        internal static cScanEngine.delScanResultLoadComplete StatusUpdateUIDict;
        internal static cScanEngine.delAskForConfirmation ShowConfirmationDict;

        /// <summary>
        /// What the command-line scan does with its findings.
        /// </summary>
        internal static bool bQuarantine;
        internal static bool bDelete;

        /// <summary>
        /// Number of items of the current scan (those of dFinalResultList), passed to the
        /// quarantine and delete managers.
        /// </summary>
        internal static int szCurrentScanText => System.Linq.Enumerable.Sum(dFinalResultList.Values, l => l.Count);

        private static cQuarantineSpyware m_objPassalong;
        private static cDeleteManager m_oQuarantine;

        /// <summary>
        /// Quarantine and delete managers of the command-line scan, made on first use.
        /// </summary>
        internal static cQuarantineSpyware objPassalong
        {
            get { return m_objPassalong ?? (m_objPassalong = new cQuarantineSpyware()); }
        }

        internal static cDeleteManager Quarantine
        {
            get { return m_oQuarantine ?? (m_oQuarantine = new cDeleteManager()); }
        }

        /// <summary>
        /// Folders where the delete manager backs items up, restores them from and deletes them.
        /// </summary>
        public class DBackupLocation
        {
            public DBackupLocation(string sLocation) { Location = sLocation; }
            public string Location { get; private set; }
        }

        public class DRestoreLocation
        {
            public DRestoreLocation(string sLocation) { Location = sLocation; }
            public string Location { get; private set; }
        }

        public class DDeleteLocation
        {
            public DDeleteLocation(string sLocation) { Location = sLocation; }
            public string Location { get; private set; }
        }

        #endregion

        #region Quarantine and clean

        /// <summary>
        /// The quarantine folder when none is set: Quarantine in the application data folder. It is
        /// a full path, so combining it with the application data folder gives it unchanged.
        /// </summary>
        internal static string DefaultQuarantineFolder
        {
            get { return Path.Combine(oUtils.getAppDataApplicationPath(), "Quarantine"); }
        }

        /// <summary>
        /// Extension of the compressed quarantine archive.
        /// </summary>
        internal static string QuarantineArchiveExtension = ".zip";

        /// <summary>
        /// The quarantine folder the command line uses when no path is given.
        /// </summary>
        internal static string File_Rest_Quarantine_Directory
        {
            get { return DefaultQuarantineFolder; }
        }

        /// <summary>
        /// A restart, or a log-off, is needed to finish a clean.
        /// </summary>
        internal static bool bRebootRequired;
        internal static bool bLogOffRequired;

        #endregion

        #region Helpers

        internal static CUtils gController
        {
            get { return oUtils; }
        }

        private static cFileCacheManager m_oFileCacheManager;

        internal static void WriteToFile(string sMessage)
        {
            oUtils.WriteToFile(sMessage);
        }

        internal static string getMD5(string sFilePath)
        {
            return oUtils.getMD5(sFilePath);
        }

        /// <summary>
        /// Turns a path into the form the path definitions are keyed by.
        /// </summary>
        internal static void ValidateFilePath(ref string sFilePath)
        {
            if (m_oFileCacheManager == null)
                m_oFileCacheManager = new cFileCacheManager();
            m_oFileCacheManager.ValidateFilePath(ref sFilePath);
        }

        /// <summary>
        /// A shortcut file: a .lnk name and the shell link header (size 0x4C).
        /// </summary>
        internal static bool IsValidLNKFile(string sFilePath)
        {
            try
            {
                if (!sFilePath.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase) || !File.Exists(sFilePath))
                    return false;
                using (FileStream oStream = File.OpenRead(sFilePath))
                {
                    byte[] arrHeader = new byte[4];
                    return oStream.Read(arrHeader, 0, 4) == 4 && BitConverter.ToInt32(arrHeader, 0) == 0x4C;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static string GetShortcutTargetFile(string sFilePath)
        {
            return oUtils.GetShortcutTargetFile(sFilePath);
        }

        /// <summary>
        /// CRC-64 of a text, as the definitions key hashes and paths.
        /// </summary>
        internal static ulong getUnmanagedFileCrc(string sText)
        {
            return Crc64New.Compute(0, Encoding.Default.GetBytes(sText));
        }

        /// <summary>
        /// The scanner's signature of a PE file as text, empty when it has none.
        /// </summary>
        internal static string getFileSign(string sFilePath)
        {
            ScanDll.cScanFile oScanFile = new ScanDll.cScanFile();
            oScanFile.FileName = sFilePath;
            oScanFile.ScanFile();
            return oScanFile.Signature == 0 ? string.Empty : oScanFile.Signature.ToString();
        }

        /// <summary>
        /// Whether the file starts with the MZ header, or else has an executable extension, and
        /// its size.
        /// </summary>
        internal static cEnums.eFileType isFilePE(string sFilePath, out long lFileSize)
        {
            lFileSize = 0;
            try
            {
                using (FileStream oStream = File.OpenRead(sFilePath))
                {
                    lFileSize = oStream.Length;
                    if (oStream.ReadByte() == 'M' && oStream.ReadByte() == 'Z')
                        return cEnums.eFileType.PE;
                }
                string sExtension = Path.GetExtension(sFilePath).ToLower();
                return sExtension == ".exe" || sExtension == ".dll" || sExtension == ".sys" || sExtension == ".scr" ? cEnums.eFileType.PE_BY_EXT : cEnums.eFileType.NONPE;
            }
            catch (Exception)
            {
                return cEnums.eFileType.NONPE;
            }
        }

        #endregion

        /// <summary>
        /// Full path of the program file, which the shell file helper is registered to start.
        /// </summary>
        internal static string GetAsulaunchExecutableFilePath()
        {
            return System.Windows.Forms.Application.ExecutablePath;
        }

        #region Log sender

        /// <summary>
        /// The web service client, created for each request.
        /// </summary>
        internal static ASP.AspManager.cAspManager oScanManager;

        internal static bool isSendingXMLInProgress;

        /// <summary>
        /// Time-out of a web service request, in milliseconds.
        /// </summary>
        internal static int NetworkConnectivityTimeout = 30000;

        /// <summary>
        /// Sequence number of the installed definitions, sent with every request.
        /// </summary>
        internal static int intDBSeq
        {
            get { return (int)DATABASE_VERSION; }
        }

        /// <summary>
        /// Whether memory and browser add-on fragments are appended to the sent logs, and whether
        /// the antivirus status is sent with them.
        /// </summary>
        internal static bool ScanMemory = true;
        internal static bool HideExtension = true;
        internal static bool IsScanRegistryProduct = true;

        /// <summary>
        /// The five groups of this machine's hardware id: an MD5 of the machine's name, user
        /// domain, processor count and logical drives, written as a GUID.
        /// </summary>
        private static string[] HardwareIdParts
        {
            get
            {
                string sMachine = string.Join("|", Environment.MachineName, Environment.UserDomainName, Environment.ProcessorCount.ToString(), string.Join(",", Environment.GetLogicalDrives()));
                using (MD5 oMd5 = MD5.Create())
                    return new Guid(oMd5.ComputeHash(Encoding.UTF8.GetBytes(sMachine))).ToString().ToUpper().Split('-');
            }
        }

        internal static string GetHardwareIdPart1() { return HardwareIdParts[0]; }
        internal static string GetHardwareIdPart2() { return HardwareIdParts[1]; }
        internal static string GetHardwareIdPart3() { return HardwareIdParts[2]; }
        internal static string GetHardwareIdPart4() { return HardwareIdParts[3]; }
        internal static string GetHardwareIdPart5() { return HardwareIdParts[4]; }

        #endregion
    }
}
