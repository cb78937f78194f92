/*
 * Declares the callback signatures the scan engine uses to report scan, quarantine, delete,
 * ignore-list and infection events, plus small nested helper types. AddFoundFilePathInfection
 * turns an existing file path into a cFoundItems record and fills it through GetSpywareDetails.
 * Unless the record comes back marked Skipped, it is stored under its path, the counters rise and
 * m_delFixFilePath is called. RegistryWOW6432 wraps advapi32 calls so a registry value can be read
 * from the 32-bit or 64-bit view explicitly, using the handles in RegHive and the access bits in
 * RegSAM.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ScanEngine.Core
{
    using System.IO;
    using System.Runtime.InteropServices;

    public partial class cScanEngine
    {
        #region Variable Declaration

        public delegate void delScanInitialized(bool bStarted);
        public delegate void delShowQuarantineRestoreInit(string sMessage);
        public delegate void delShowQuarantineRestoreFinished(string sMessage);
        public delegate void delShowQuarantineRestoreProgress(Core.cProgressArgs oProgressArgs);
        public delegate void delShowQuarantineDeleteInit(string sMessage);
        public delegate void delShowQuarantineDeleteFinished(string sMessage);
        public delegate void delShowQuarantineDeleteProgress(Core.cProgressArgs oProgressArgs);
        public delegate void delShowQuarantineList(List<cFoundItems> oLsQItems);
        public delegate void delShowQuarantineProgress(Core.cProgressArgs oQProgressArgs);
        public delegate void delShowQuarantineProgressFinished(bool bFinished);
        public delegate bool delAskForCompressedDelConfirmation(string sQuestion);
        /// <summary>
        /// The record is passed by ref, so a handler may replace or change the caller's cFoundItems
        /// instance and not just a copy of the reference.
        /// </summary>
        public delegate void delMemoryInfectionFound(int nMemoryFound, ref cFoundItems oFoundMemFile, ulong sKey);
        public delegate void delScanFinished(bool bStarted);
        public delegate void delFileInfectionFound(int nFileFound, ref cFoundItems oFoundFile, ulong sKey);
        public delegate void delFixFilePathInfectionFound(int nMemoryFound, ref cFoundItems oFoundMemFile, ulong sKey);
        public delegate void delCookieInfectionFound(int nCookieFound, ref cFoundItems oFoundCookie, string sKey);
        public delegate void delRegistryInfectionFound(int nRegistryFound, ref cFoundItems oFoundRegistry,
            string sKey);

        public delegate void delWinSettingInfectionFound(int nWinSettingsFound,
                                             ref RegistryUtils.cRegistryDetails oRegistryFound);
        public delegate void delUpdateProgress(cProgressArgs oScanProgressClass);
        public delegate void delScaningProgress(cProgressArgs oProgress);
        public delegate bool delAskForConfirmation(string sQuestion);
        public delegate void delScanResultLoadComplete(string oMessage);
        public delegate void delScanInitializeResultLoad(string oMessage);

        public delegate void delScanResultProgress(cFoundItems oFoundItems);
        public delegate bool delDeleteAskForConfirmation(string sQuestion);
        public delegate void delShowDeleteProgressFinished(bool bFinished);
        public delegate void delShowDeleteProgress(cProgressArgs oProgressArgs);
        public delegate void delAddtoIgnoreList_Updating(string sMessage);
        public delegate void delRemoveFromIgnoreList_Updating(string sMessage);
        public delegate void delShowFileIgnoreList(List<string> olsFileIgnoreList);
        public delegate void delShowDirectoryIgnoreList(List<string> olsDirectoryIgnoreList);

        #endregion

        /// <summary>
        /// Holds a found count and a skipped flag with no logic of its own; both start at 0 and
        /// false until set.
        /// </summary>
        public class cSkippedFilePath
        {
            private int m_nFoundCount;
            private bool m_bSkipped;

            public int FoundCount
            {
                get { return m_nFoundCount; }
                set { m_nFoundCount = value; }
            }

            public bool IsbSkipped
            {
                get { return m_bSkipped; }
                set { m_bSkipped = value; }
            }
        }

        /// <summary>
        /// Records one file-path detection tied to the memory scan area, with the file's MD5 as
        /// Value_4.
        /// </summary>
        private void AddFoundFilePathInfection(string sFilePath, cMalwareInfo<string> oMalwareInfo)
        {
            try
            {
                // A path that no longer exists is dropped quietly, so no hash is attempted and
                // nothing is counted.
                if (File.Exists(sFilePath))
                {
                    cFoundItems oFoundItems = new cFoundItems
                    {
                        Value_1 = sFilePath,
                        Value_2 = "",
                        Value_3 = "",
                        Value_4 = objCoreUtils.getMD5(sFilePath),
                        FoundType = cEnums.eDbType.FilePathFIX,
                        FoundArea = cEnums.eScanArea.Memory
                    };

                    // The path itself is the dictionary key, so reporting the same path twice
                    // targets the same entry; AddFoundItemsInGenericArray's result decides whether
                    // it counts again.
                    var sKey = sFilePath;
                    GetSpywareDetails(oMalwareInfo.NId, ref oFoundItems);

                    // GetSpywareDetails may set ActionPerformed; a Skipped item is neither stored,
                    // counted nor reported.
                    if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                    {
                        // The counters and callback run only when the add call returns true.
                        if (AddFoundItemsInGenericArray(ref dicFilePathFix_FoundItems, sKey, oFoundItems))
                        {
                            // _iCountItem is the overall total, while _iFileInfectionCount is the
                            // running number handed to the callback.
                            _iCountItem++;
                            _iFileInfectionCount++;
                            // Having no subscriber is allowed; the key argument is always 0 here.
                            if (m_delFixFilePath != null) m_delFixFilePath(_iFileInfectionCount, ref oFoundItems, 0);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception is written to the log with the path and message and then
                // swallowed, so the caller gets no failure signal.
                objCoreUtils.WriteToFile(string.Format("Line No:6540{0}Error:{1}", sFilePath, exp.Message));
            }
        }

        /// <summary>
        /// The Windows predefined root-key handles for HKLM and HKCU, wrapped in UIntPtr so they
        /// can be passed as hKey to the imports below.
        /// </summary>
        public static class RegHive
        {
            public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
            public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
        }

        /// <summary>
        /// Access-mask bits for RegOpenKeyEx. The WOW64 values choose the registry view and are
        /// OR'd with a right such as QueryValue. Read and Execute share one value, and WOW64_Res is
        /// both view bits together.
        /// </summary>
        public enum RegSAM
        {
            QueryValue = 0x00000001,
            SetValue = 0x00000002,
            CreateSubKey = 0x00000004,
            EnumerateSubKeys = 0x00000008,
            Notify = 0x00000010,
            CreateLink = 0x00000020,
            WOW64_32Key = 0x00000200,
            WOW64_64Key = 0x00000100,
            WOW64_Res = 0x00000300,
            Read = 0x00020019,
            Write = 0x00020006,
            Execute = 0x00020019,
            AllAccess = 0x000F003F
        }

        /// <summary>
        /// Registry reads that bypass WOW64 redirection by naming the view in the access mask.
        /// </summary>
        public static class RegistryWOW6432
        {
            [DllImport("advapi32.dll")]
            public static extern uint RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out int phkResult);

            [DllImport("advapi32.dll")]
            public static extern uint RegDeleteKeyEx(UIntPtr hKey, string lpSubKey, int samDesired, int Reserved);

            [DllImport("advapi32.dll")]
            public static extern uint RegDeleteTree(UIntPtr hKey, string lpSubKey);

            /// <summary>
            /// Private, so handle closing happens only through the finally block in GetRegKey64.
            /// </summary>
            [DllImport("advapi32.dll")]
            static extern uint RegCloseKey(int hKey);

            [DllImport("advapi32.dll")]
            public static extern int RegQueryValueEx(int hKey, string lpValueName, int lpReserved, ref uint lpType, StringBuilder lpData, ref uint lpcbData);

            /// <summary>
            /// Reads a string value from the 64-bit view.
            /// </summary>
            public static string GetRegKey64(UIntPtr inHive, string inKeyName, string inPropertyName)
            {
                return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
            }

            /// <summary>
            /// Uses the same worker as the 64-bit read; only the view flag differs.
            /// </summary>
            public static string GetRegKey32(UIntPtr inHive, string inKeyName, string inPropertyName)
            {
                return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
            }

            /// <summary>
            /// Opens the key for query in the chosen view, reads one value and always closes the
            /// handle.
            /// </summary>
            public static string GetRegKey64(UIntPtr inHive, String inKeyName, RegSAM in32or64key, string inPropertyName)
            {
                int hkey = 0;
                try
                {
                    // For the 64-bit view the mask is 0x1 | 0x100 = 0x101. Any nonzero return code
                    // means the open failed.
                    uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (int)(RegSAM.QueryValue | in32or64key), out hkey);

                    if (lResult != 0)
                    {
                        // null means only that the key could not be opened, not that the value is
                        // missing.
                        return null; // don't proceed if cannot open key
                    }
                    else
                    {
                        // open worked.now do query
                        uint lpType = 0;
                        // lpcbData is a size in bytes, while the builder's capacity of 1024 is
                        // counted in characters.
                        uint lpcbData = 1024;
                        StringBuilder lpData = new StringBuilder(1024);

                        // The query's return code is not looked at, so the caller receives the
                        // builder's text as it stands, which may be empty.
                        RegQueryValueEx(hkey, inPropertyName, 0, ref lpType, lpData, ref lpcbData);
                        return lpData.ToString();
                    }
                }
                finally
                {
                    // Runs after both the null return and the normal return; a zero handle means
                    // nothing was opened.
                    if (hkey != 0) RegCloseKey(hkey);
                }
            }
        }

        /// <summary>
        /// Holds one matched rule's name and its tags; RuleTag stays null until a list is assigned.
        /// </summary>
        public class YRuleMatched
        {
            private string m_sRuleName;
            private List<string> m_oLsRuleTag;

            public string RuleName
            {
                get { return m_sRuleName; }
                set { m_sRuleName = value; }
            }

            public List<string> RuleTag
            {
                get { return m_oLsRuleTag; }
                set { m_oLsRuleTag = value; }
            }
        }
    }
}
