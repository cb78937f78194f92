/*
 * Prepares and runs a scan for the engine class. It parses command-line switches, unpacks a
 * bundled database archive, and loads detection data from a serialized cache or from the database.
 * It then runs each enabled scan category in a fixed order, reporting progress through the shared
 * objScanProgressArgs and the m_delScaningProgress delegate. InitializeScan is the driver. Ignore
 * lists come from LoadPrerequisites, and signature tables come from InitializeFileSystemDB, so
 * both must run before the scans that read them. Most methods catch and log their own exceptions
 * and then return true, so a false result means only an explicit load or extraction failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using ScanDll;
using Microsoft.Win32;
using ScanEngine.RegistryUtils;
using System.Text.RegularExpressions;
using ScanEngine.Utils;
using ScanEngine.Data;
using System.Threading;
using System.Security.Permissions;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region Public Functions.

        /// <summary>
        /// Tests whether sParam has a switch made of '-' or '/' followed by either pattern, at the
        /// very start or after a space or tab. For example, "-q" matches short pattern "q", and
        /// "run /quick" matches long pattern "quick" through the whitespace form. The patterns are
        /// inserted into the regex as given, so any regex metacharacters in them take effect. A
        /// switch glued to earlier text, as in "a-q", does not match.
        /// </summary>
        public bool IsValidParam(string sParam, string sShortPattern, string sLongPattern)
        {
            try
            {
                if (Regex.IsMatch(sParam, string.Format(@"(^[-/]{0})", sShortPattern), RegexOptions.None) ||
                    Regex.IsMatch(sParam, string.Format(@"([ \t][-/]{0})", sShortPattern), RegexOptions.None) ||
                    Regex.IsMatch(sParam, string.Format(@"(^[-/]{0})", sLongPattern), RegexOptions.None) ||
                    Regex.IsMatch(sParam, string.Format(@"([ \t][-/]{0})", sLongPattern), RegexOptions.None))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(String.Format(@"Exception in Function::IsValidParam. sParam:{0} sShortPattern:{1} sLongPattern:{2}. Exception:{3}", this, sParam, sShortPattern, sLongPattern, ex.Message));
            }
            return false;
        }

        /// <summary>
        /// Unpacks TS.archive from the application folder into the database path when that archive
        /// exists. If there is no archive, the method returns true and m_DatabaseNew stays false,
        /// so later loads may use their serialized caches. It returns false only if extraction
        /// fails or an exception is thrown.
        /// </summary>
        public bool ExtractDatabase()
        {
            try
            {

                // Reset on every call so a database unpacked by an earlier call is not treated as
                // new again.
                m_DatabaseNew = false;
                string databaseArchivePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive");
                string databasePath = objCoreUtils.GetDatabasePath();
                if (objScanProgressArgs == null)
                    objScanProgressArgs = new cProgressArgs();

                // This message is overwritten by cstrPleaseWait before the delegate is invoked, so
                // only the second text reaches the listener.
                objScanProgressArgs.CustomMessage = cResourceManager.LoadString("cstrUnpackingDatabase");
                objScanProgressArgs.PrintOnNewLine = true;
                objScanProgressArgs.StartTime = DateTime.Now;

                //Check if archive only exists.
                if (File.Exists(databaseArchivePath))
                {
                    if (m_delScaningProgress != null)
                    {
                        objScanProgressArgs.CustomMessage = cResourceManager.LoadString("cstrPleaseWait");
                        m_delScaningProgress.Invoke(objScanProgressArgs);
                    }

                    // The archive is deleted only after a successful extraction, so a failed
                    // attempt leaves it in place and the next call tries again.
                    if (objUnrarWrapper.ExtractArchive(databaseArchivePath, databasePath, sArchivePassword))
                    {
                        File.Delete(databaseArchivePath);
                        // m_DatabaseNew is passed to every DeserializeData call below, so the
                        // cached serialized data is treated differently once a fresh database has
                        // been unpacked.
                        m_DatabaseNew = true;
                        objLoadDB.DatabasePath = databasePath;
                        return true;
                    }

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(string.Format("Exception in function [ExtractDatabase], descr: {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes the given values into the one shared progress object and pushes it to the
        /// listener if one is attached. Fields this call does not set, such as StartTime, keep
        /// whatever an earlier call left in them. A null objScanProgressArgs is created on first
        /// use.
        /// </summary>
        public void ExposeDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName, ScanEngine.Core.cEnums.eScanArea sScanArea, int MaxCount)
        {
            try
            {

                if (objScanProgressArgs == null)
                    objScanProgressArgs = new cProgressArgs();

                objScanProgressArgs.CustomMessage = CustomMessage;
                objScanProgressArgs.PrintOnNewLine = PrintOnNewLine;
                objScanProgressArgs.ScanItem = sFileName;
                objScanProgressArgs.MaxCount = MaxCount;
                objScanProgressArgs.ScanArea = sScanArea;
                if (m_delScaningProgress != null)
                    m_delScaningProgress.Invoke(objScanProgressArgs);
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(string.Format("Exception in Function [ExposeDelegateProperties], Descr:  {0}", ex.Message));
            }
        }

        /// <summary>
        /// Overload for messages that are not tied to a scan area; it passes eScanArea.None.
        /// </summary>
        public void ExposeDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName, int MaxCount)
        {
            ExposeDelegateProperties(CustomMessage, PrintOnNewLine, sFileName, cEnums.eScanArea.None, MaxCount);
        }

        /// <summary>
        /// A file scan only needs LoadFileScanPrerequisites. Every other scan type loads and sorts
        /// the three ignore lists and then checks free disk space. The method returns false only
        /// when the disk check fails; an exception is logged and still gives true.
        /// </summary>
        public bool LoadPrerequisites()
        {
            try
            {
                if (m_ScanType == cEnums.eScanType.File)
                {
                    LoadFileScanPrerequisites();
                    return true;
                }

                // alIgnoredSpyware is read later by InitializeWindowsSettingsScan, so this method
                // must run before InitializeScan for non-file scans.
                alIgnoredSpyware = GetFromIgnoreList(cEnums.eIgnoreListType.Spyware);
                m_IgnoreFileListfromDB = GetFromIgnoreList(cEnums.eIgnoreListType.Files);
                m_IgnoreDirectoryListfromDB = GetFromIgnoreList(cEnums.eIgnoreListType.Folder);

                alIgnoredSpyware.Sort();
                m_IgnoreFileListfromDB.Sort();
                m_IgnoreDirectoryListfromDB.Sort();

                // When too little disk space is available, two messages are reported and false is
                // returned, with no authentication message shown. Otherwise the authentication
                // message is shown, with hyphens removed from the code.
                if (!cWin32APIs.IsMinDiskAvalaible())
                {
                    ExposeDelegateProperties(String.Format(cResourceManager.LoadString("cstrRandomSegment"), cGlobal.cstrAuthenticationCode.ToString().Replace("-", "")), true, string.Empty, 0);
                    ExposeDelegateProperties(cResourceManager.LoadString("cstrLoadingDBCheckup"), true, string.Empty, 0);
                    return false;
                }
                else
                {
                    ExposeDelegateProperties(String.Format(cResourceManager.LoadString("cstrAuthentication"), cGlobal.cstrAuthenticationCode.ToString().Replace("-", "")), true, string.Empty, 0);
                }

            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in Function [LoadPrerequisites]: " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Runs each enabled category in this fixed order: cookies, file-path fixes, memory,
        /// registry, file system, Windows settings. Every step is skipped once m_AbortScan is set.
        /// It returns false only when the cookie data or the file-system database fails to load. In
        /// that case the finished event, the Scan_Finished state and the cleanup below do not
        /// happen. Exceptions are logged and still give true.
        /// </summary>
        public bool InitializeScan()
        {
            try
            {
                if (oShowScanInitializedEvent != null)
                    oShowScanInitializedEvent.Invoke(true);
                // LoadResults merges into the global final list, so a new scan empties it first.
                cGlobal.dFinalResultList.Clear();

                eCurrentAction = cEnums.eCurrentAction.Scan_In_Progress;
                var obj = new ScanEngine.Updator.cUpdator();
                // Builds the index before any of the loads that follow.
                obj.CreateIndexIfNotExists();
                TotalCategoriesScanned = 0; //Reset the categories scanned for each new initiated scan.
                // Rebuilds alSpywareItems and oFoundItemsByName for this scan; the list is
                // released again near the end of the method.
                InitializeSpywareDetails();
                LoadYaraScanPathsFromIni();
                if (objCoreUtils != null) //Fill the default QuickScan directory list.
                    objCoreUtils.FillDefaultQuickScanDirectoryList(ref m_QuickScanDirectoryList);

                if (m_AllowScanCookies && !m_AbortScan)
                {
                    ++TotalCategoriesScanned; //Increase Categories by 1.
                    if (!InitializeCookieScan())
                    {
                        return false;
                    }
                }

                // The file-path fix pass does not add to TotalCategoriesScanned, unlike the other
                // categories, and its return value is ignored.
                if (m_AllowScanFileFix && !m_AbortScan)
                {
                    this.InitializeQuickScanPaths();
                }

                if (m_AllowScanMemory && !m_AbortScan)
                {
                    ++TotalCategoriesScanned; //Increase Categories by 1.
                    // The memory scan needs the hash tables from InitializeFileSystemDB.
                    // DisposeFileArrays runs right after it, so a file system scan later in the
                    // same run loads them again.
                    if (!InitializeFileSystemDB())
                    {
                        return false;
                    }
                    InitializeMemoryScan();
                    DisposeFileArrays();
                }

                if (m_AllowScanRegistry && !m_AbortScan)
                {
                    ++TotalCategoriesScanned; // Increase Categories by 1.
                    InitializeRegistryScan();
                }

                // The file system step has its own catch, so an exception there is logged and the
                // Windows settings step still runs.
                try
                {
                    if (m_AllowScanFileSystem && !m_AbortScan)
                    {
                        ++TotalCategoriesScanned; // Increase Categories by 1.
                        if (!InitializeFileSystemDB())
                            return false;
                        // The YARA-based scanner is used only when both flags hold; otherwise the
                        // older path is taken.
                        if (cGlobal.bIsWindows7SP1OrAbove && cGlobal.bIsYARADLLLoaded)
                            InitializeFileSystemScan();
                        else // OS is below Windows 7 SP1 or the YARA library is not loaded
                            InitializeFileSystemScan_Win7SP1Lower();
                    }
                }
                catch (Exception ex)
                {

                    objCoreUtils.WriteToFile(string.Format("Exception in function = InitializeScan, for type = FileSystemScan.1. DescrTrace: {0}, DescrMesg: {1}", ex.StackTrace, ex.Message));
                }

                if (m_AllowScanWindowsSettings && !m_AbortScan)
                {
                    ++TotalCategoriesScanned; // Increase Categories by 1.
                    InitializeWindowsSettingsScan();
                }

                // Runs even when the earlier steps were skipped, so arrays left over from the file
                // system step are released.
                DisposeFileArrays();

                if (alSpywareItems != null)
                    alSpywareItems.Clear();

                alSpywareItems = null;
                // Removes both extraction folders with all their contents, so files unpacked
                // during this scan do not carry over to the next one.
                string strExtractionDirectory = Path.Combine(CUtils.GetApplicationExecutablePath(), "UnRARedFiles");
                if (Directory.Exists(strExtractionDirectory))
                    Directory.Delete(strExtractionDirectory, true);

                string strTempExtractionDirectory = objCoreUtils.getTempExtractionPath();
                if (Directory.Exists(strTempExtractionDirectory))
                    Directory.Delete(strTempExtractionDirectory, true);


                if (oShowScanFinishedEvent != null)
                    oShowScanFinishedEvent.Invoke(true);

                eCurrentAction = cEnums.eCurrentAction.Scan_Finished;
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(string.Format("Exception in function = InitializeScan, DescrTrace:{0}, DescrMesg:{1}", ex.StackTrace, ex.Message));
            }
            return true;
        }

        /// <summary>
        /// Forces a garbage collection and then scans the registry autorun areas. It returns true
        /// on every path, including abort, ignore and exception, so callers cannot see a failure.
        /// </summary>
        private bool InitializeWindowsSettingsScan()
        {
            try
            {
                //Force garbage collection.
                GC.Collect();
                if (m_AbortScan)
                    return true;

                // The category is skipped when its malware name, in lower case, is on the ignore
                // list; the list must already be loaded by LoadPrerequisites.
                if (alIgnoredSpyware.Contains(cRegistrySections.MalwareName_For_WindowsSettings.ToLower()))
                    return true;

                // Section details are filled before ScanRegistry, which relies on them.
                cRegistrySections.FillRegistryDetails();
                objRegAutoRun.ScanRegistry();
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in function [InitializeWindowsSettingsScan]:: " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Loads the FilePathFIX table and checks every path in it. The table is first read from
        /// the serialized cache. If that fails, it is loaded from the database and then written
        /// back to the cache, so the next call can use the faster route. The method returns false
        /// only when both sources fail.
        /// </summary>
        private bool InitializeQuickScanPaths()
        {
            try
            {
                //Force garbage collection.
                GC.Collect();
                if (m_AbortScan)
                    return true;

                if (!objSerializer.DeserializeData<cMalwareInfo<string>>(ref hashFilePathFix, cEnums.eDbType.FilePathFIX, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<string>(ref hashFilePathFix, cEnums.eDbType.FilePathFIX))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<string>>(ref hashFilePathFix, cEnums.eDbType.FilePathFIX);
                }

                ScanFileFIXReverse();
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in function [InitializeQuickScanPaths]:: " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Walks each entry of hashFilePathFix, expands the environment variables in each path, and
        /// passes the path with its entry to AddFoundFilePathInfection. Some paths get extra
        /// checks. Paths with %ProgramFiles% and %SystemRoot%System32 are checked once more on x64
        /// platforms, and paths with %AllUsersDesk% are checked once more in the common desktop
        /// folder. PauseScan is polled every 200 ms and m_AbortScan ends the whole walk. An
        /// exception on one path or entry is logged and the walk moves on to the next.
        /// </summary>
        public void ScanFileFIXReverse()
        {
            try
            {
                Action<string, cMalwareInfo<string>> InspectSpyware = AddFoundFilePathInfection;
                foreach (var item_CompleteFilePath in hashFilePathFix)
                {
                    try
                    {
                        while (PauseScan) { System.Threading.Thread.Sleep(200); }
                        if (m_AbortScan)
                            return;

                        // ToList makes a copy first, so the loop is not iterating NSpyware
                        // directly while paths are being checked.
                        foreach (string _sItem in item_CompleteFilePath.NSpyware.Select(ei => ei).ToList())
                        {
                            try
                            {
                                string sScanItem = Environment.ExpandEnvironmentVariables(_sItem);
                                while (PauseScan) { System.Threading.Thread.Sleep(200); }
                                if (m_AbortScan)
                                    return;

                                // _iFileCount is a field and is not reset here, so the counts
                                // carry on from earlier scan stages. Progress is reported on every
                                // 125th item, and a garbage collection runs on every 5000th. For
                                // example, counts 125, 250 and 375 report; 5000 also collects.
                                _iFileCount++;
                                if (_iFileCount % 125 == 0)
                                    ExposeDelegateProperties(sScanItem, false, sScanItem, Get_Scan_Area(), 0);
                                if (_iFileCount % 5000 == 0)
                                    GC.Collect();
                                InspectSpyware.Invoke(sScanItem, item_CompleteFilePath);

                                // The extra checks raise _iFileCount directly and skip the modulo
                                // checks, so a multiple of 125 reached this way produces no
                                // progress report.
                                if (_sItem.IndexOf(@"%ProgramFiles%") > -1)
                                {
                                    if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                                    {
                                        _iFileCount++;
                                        // ProgramW6432 holds the 64-bit Program Files folder on
                                        // 64-bit Windows. The raw _sItem is used here, so
                                        // %ProgramFiles% is swapped for that folder and any other
                                        // variables stay unexpanded.
                                        string sScanItem64 = _sItem.Replace(@"%ProgramFiles%", Environment.GetEnvironmentVariable("ProgramW6432"));
                                        InspectSpyware.Invoke(sScanItem64, item_CompleteFilePath);
                                    }
                                }

                                if (_sItem.IndexOf(@"%SystemRoot%System32") > -1)
                                {
                                    if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                                    {
                                        _iFileCount++;
                                        // The same expanded path is checked again with WOW64 file
                                        // system redirection turned off, so a process that is
                                        // being redirected reaches the native System32.
                                        // Redirection is turned back on straight after the call.
                                        cWin32APIs.DisableWin64FsRedirection();
                                        InspectSpyware.Invoke(sScanItem, item_CompleteFilePath);
                                        cWin32APIs.EnableWin64FsRedirection();
                                    }
                                }

                                if (_sItem.IndexOf(@"%AllUsersDesk%") > -1)
                                {
                                    _iFileCount++;
                                    // %AllUsersDesk% is replaced by the common desktop folder
                                    // taken from the shell, not from an environment variable.
                                    string sScanItem_Common = _sItem.Replace(@"%AllUsersDesk%", cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COMMON_DESKTOPDIRECTORY));
                                    InspectSpyware.Invoke(sScanItem_Common, item_CompleteFilePath);
                                }
                            }
                            catch (Exception ex)
                            {
                                objCoreUtils.WriteToFile(string.Format("Exception in Function [_ScanFileSystem_Reverse_FIX:foreach] Descr:{0}",ex.Message));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        objCoreUtils.WriteToFile(string.Format("Exception in Function [_ScanFileSystem_Reverse_FIX] Descr:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in Function [_ScanFileSystem_Reverse_FIX]: " + ex.Message);
            }
        }

        /// <summary>
        /// Reuses or creates the found-items dictionary and the spyware list, then fills the list
        /// from SpywareDetails rows where Deleted = 0. Each row gives an id, threat level,
        /// category, and a name passed through EncryptString before it is stored. On an exception
        /// the list keeps whatever rows were added before it.
        /// </summary>
        public void InitializeSpywareDetails()
        {
            try
            {

                if (oFoundItemsByName == null)
                    oFoundItemsByName = new Dictionary<string, cSkippedFilePath>();
                else
                    oFoundItemsByName.Clear();

                if (alSpywareItems == null)
                    alSpywareItems = new List<cSpywareDetails>();
                else
                    alSpywareItems.Clear();

                objSqliteConnection.CreateConnection(EnumUtils.DBFileNameValueOf(cEnums.eDbType.Spyware), true, false);
                System.Data.DataSet ds = objSqliteConnection.SelectData("select t1.SpywareId, t1.Threat_Level, t1.Category, t1.SpywareName from SpywareDetails t1 where t1.Deleted = 0");

                // Only the first table of the DataSet is read; the column names must match the
                // select list exactly.
                for (int iRow = 0; iRow < ds.Tables[0].Rows.Count; iRow++)
                {
                    cSpywareDetails _cSpyDetails = new cSpywareDetails();
                    _cSpyDetails.SpywareId = Convert.ToUInt32(ds.Tables[0].Rows[iRow]["SpywareId"]);
                    _cSpyDetails.ThreatLevel = Convert.ToInt16(ds.Tables[0].Rows[iRow]["Threat_Level"]);
                    _cSpyDetails.Category = Convert.ToInt16(ds.Tables[0].Rows[iRow]["Category"]);
                    _cSpyDetails.SpywareName = objCoreUtils.EncryptString(Convert.ToString(ds.Tables[0].Rows[iRow]["SpywareName"]));
                    alSpywareItems.Add(_cSpyDetails);
                }
                ds.Clear();
                ds.Dispose();
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in function [InitializeSpywareDetails]: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the cookie table from the cache or the database, runs ScanCookies, then clears the
        /// table and sets it to null. Because of this, each scan loads it again. The method returns
        /// false only when both sources fail to load.
        /// </summary>
        public bool InitializeCookieScan()
        {
            try
            {
                if (!objSerializer.DeserializeData<cMalwareInfo<string>>(ref hashCookies, cEnums.eDbType.Cookies, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<string>(ref hashCookies, cEnums.eDbType.Cookies))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<string>>(ref hashCookies, cEnums.eDbType.Cookies);
                }

                ScanCookies();
                hashCookies.Clear();
                hashCookies = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(String.Format("Exception in Function [InitializeCookieScan] {0}",ex.Message));
            }
            return true;
        }

        /// <summary>
        /// Loads four hash tables in this order: file paths, folders, MD5 and file signatures. Each
        /// one uses the cache-then-database-then-cache pattern, and the first table that cannot be
        /// loaded returns false. It then fills three signature lists and publishes them, together
        /// with size limit, log path, logger, unpacker path and extraction folder, into
        /// ScanDll.cGlobal.
        /// </summary>
        public bool InitializeFileSystemDB()
        {
            try
            {
                if (!objSerializer.DeserializeData<cMalwareInfo<ulong>>(ref hashFilePaths, cEnums.eDbType.FilePaths, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<ulong>(ref hashFilePaths, cEnums.eDbType.FilePaths))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<ulong>>(ref hashFilePaths, cEnums.eDbType.FilePaths);
                }

                if (!objSerializer.DeserializeData<cMalwareInfo<ulong>>(ref hashFolders, cEnums.eDbType.Folders, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<ulong>(ref hashFolders, cEnums.eDbType.Folders))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<ulong>>(ref hashFolders, cEnums.eDbType.Folders);
                }

                if (!objSerializer.DeserializeData<cMalwareInfo<ulong>>(ref hashMd5, cEnums.eDbType.Md5, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<ulong>(ref hashMd5, cEnums.eDbType.Md5))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<ulong>>(ref hashMd5, cEnums.eDbType.Md5);
                }

                if (!objSerializer.DeserializeData<cMalwareInfo<ulong>>(ref hashFileSignature, cEnums.eDbType.FileSignature, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<ulong>(ref hashFileSignature, cEnums.eDbType.FileSignature))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<ulong>>(ref hashFileSignature, cEnums.eDbType.FileSignature);
                }


                // The results of these three calls are ignored, so a list that fails to load keeps
                // its previous value when it is published below.
                GetListfromGenericCollection<ulong>(cEnums.eDbType.DigSign, ref alDigSignatures);
                GetListfromGenericCollection<ulong>(cEnums.eDbType.SetupSign, ref alSetupSignatures);
                GetListfromGenericCollection<string>(cEnums.eDbType.StrSetupSign, ref alSetupStrings);

                ScanDll.cGlobal.lsSetupSignatures = alSetupSignatures;
                ScanDll.cGlobal.lsSetupStrings = alSetupStrings;
                ScanDll.cGlobal.nMaxFileSize = cGlobal.cintMaxSize;
                ScanDll.cGlobal.LogPath = cGlobal.cstrScanLogPath;
                // The scan library's logger took its folder when it was made: a new one writes here.
                ScanDll.cGlobal.oLogger = new ScanDll.cLogger();
                // The scan library is pointed at the same temporary extraction folder that
                // InitializeScan deletes after the scan. It is created here if it is missing.
                ScanDll.cGlobal.UnpackerExePath = Path.Combine(CUtils.GetApplicationExecutablePath(), "unrar.dll");
                ScanDll.cGlobal.ExtractionPath = objCoreUtils.getTempExtractionPath();
                if (!Directory.Exists(ScanDll.cGlobal.ExtractionPath))
                    Directory.CreateDirectory(ScanDll.cGlobal.ExtractionPath);

                GC.Collect();
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("Exception in function [InitializeMemoryScan]: " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Loads one table of type oDbType and copies the NSpyware values of its first entry into
        /// the given list. The table comes from the cache or, failing that, from the database, in
        /// which case it is written back to the cache. The method returns true on success. It
        /// returns false when both sources fail, or when an exception is thrown, such as for an
        /// empty table, whose FirstOrDefault is null.
        /// </summary>
        public bool GetListfromGenericCollection<T>(cEnums.eDbType oDbType, ref List<T> ListToBeFilledFromCollection)
        {
            bool bResult = false;
            try
            {
                ICollection<cMalwareInfo<T>> temp_database = null;
                if (!objSerializer.DeserializeData<cMalwareInfo<T>>(ref temp_database, oDbType, m_DatabaseNew))
                {
                    if (!objLoadDB.LoadData<T>(ref temp_database, oDbType))
                    {
                        return false;
                    }
                    objSerializer.SerializeData<cMalwareInfo<T>>(ref temp_database, oDbType);
                    // The list is a new copy, so the local table can be released right after.
                    ListToBeFilledFromCollection = new List<T>(temp_database.FirstOrDefault().NSpyware);
                }
                else
                {
                    ListToBeFilledFromCollection = new List<T>(temp_database.FirstOrDefault().NSpyware);
                }
                temp_database = null;
                bResult = true;
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(String.Format("Exception in Function [GetListfromGenericCollection]. Descr:{0}",ex.Message));
            }
            return bResult;
        }

        /// <summary>
        /// Forces a garbage collection before the memory scan to lower peak memory use. It returns
        /// true whether or not the scan runs.
        /// </summary>
        public bool InitializeMemoryScan()
        {
            GC.Collect();
            if (!m_AbortScan)
            {
                ScanSystemMemory();
            }
            else
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds both global YARA path lists from the INI file, downloading the file first if it
        /// is missing. Values under JUST_PATH go to the plain list and values under PATH_RECURSIVE
        /// to the recursive list. Empty values are skipped, key names are ignored, and other
        /// sections are ignored. Each value is expanded and lower-cased; for example, if %TEMP%
        /// expands to C:\Tmp, the stored entry is c:\tmp.
        /// </summary>
        public bool LoadYaraScanPathsFromIni()
        {
            try
            {
                // The lists are replaced before the file check, so a missing or unreadable INI
                // leaves them empty rather than holding paths from an earlier scan.
                cGlobal.sLstYaraScanPaths = new List<string>();
                cGlobal.sLstYaraScanPaths_Recursive = new List<string>();

                // Download the scan paths ini if it is not found.
                if (!File.Exists(cGlobal.cstrYaraIniPath))
                {
                    ScanEngine.Updator.cUpdator obj = new ScanEngine.Updator.cUpdator();
                    obj.downloadYaraScanPathsINI();
                }

                // Checked again because the download may have failed; the method still returns
                // true in that case.
                if (File.Exists(cGlobal.cstrYaraIniPath))
                {
                    ScanEngine.Utils.cIniFile objYara_Ini = new ScanEngine.Utils.cIniFile(cGlobal.cstrYaraIniPath);
                    var keySections = objYara_Ini.GetSectionNames();

                    foreach (var str in keySections)
                    {
                        if (str == "JUST_PATH")
                        {
                            var keyValuesPairs = objYara_Ini.GetSectionValuesAsList(str);
                            foreach (var keyValuesPair in keyValuesPairs)
                            {
                                if (!string.IsNullOrEmpty(keyValuesPair.Value))
                                    cGlobal.sLstYaraScanPaths.Add(Environment.ExpandEnvironmentVariables(keyValuesPair.Value).ToLower());
                            }
                        }
                        else if (str == "PATH_RECURSIVE")
                        {
                            var keyValuesPairs = objYara_Ini.GetSectionValuesAsList(str);
                            foreach (var keyValuesPair in keyValuesPairs)
                            {
                                if (!string.IsNullOrEmpty(keyValuesPair.Value))
                                    cGlobal.sLstYaraScanPaths_Recursive.Add(Environment.ExpandEnvironmentVariables(keyValuesPair.Value).ToLower());
                            }
                        }
                    }

                    objYara_Ini = null; // assign to null, mark for garbage collection.
                }
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(String.Format(@"Exception in Function [LoadYaraScanPathsFromIni]. Descr:{0}",ex.Message));
            }
            return true;
        }

        #endregion Public Functions.
    }
}
