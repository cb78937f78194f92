/*
 * Runs the engine's separate scan areas (file system, registry, running-process modules and cookie
 * folders), clears per-scan state between runs, and dispatches a queued quarantine, ignore-list or
 * update action. Each scan method checks cancelScanFlag before it starts and reports a start
 * message through ExposeDelegateProperties. It then passes each item to ScanFileSystem, ScanFile,
 * IsFileFound or ScanCookieFolder, and reports completion only if no cancel was seen.
 * ScanSystemMemory collects module paths through GetProcessModules, which falls back to
 * GetExecutablePath. In a quick scan, GenerateQuickScanDirListFromProcessScan puts those modules'
 * folders ahead of CustomFilePathList, so only a file-system pass that starts afterwards sees
 * them. DisposeFileArrays and ResetAllResults clear the shared tables, set them to null, and zero
 * the hit counters.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Timers;
using System.Threading;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;

using Timer = System.Timers.Timer;
using ScanEngine.Utils;
using ScanEngine.Updator;
using Microsoft.Win32;
using System.Net;
using ScanEngine.RegistryUtils;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region Initializing FileSystem Scan

        /// <summary>
        /// Fires the methods associated with FileScanning.
        /// This would be the starting point of the scan process.
        /// </summary>
        public bool InitializeFileSystemScan()
        {
            try
            {
                // Set to true when an entry lies under the system directory and WOW64 file-system
                // redirection was switched off for it, so the matching re-enable call can run
                // after the scan.
                bool FsDisableFlag = false;

                //Global Cleanup.
                GC.Collect();

                try
                {
                    // An exception from rule initialisation or from the registry check below is
                    // logged with the IFSS prefix and does not stop the scan.
                    InitializeYARA();
                    // Convert.ToString turns the null default of a missing value into an empty
                    // string. Only a Reboot value that is exactly "1" deletes the stored
                    // scan-result DLL file.
                    if (Convert.ToString(Registry.GetValue(cGlobal.LOCALMACHINE_REGISTRY64 + @"\AhnLab\V3", "Reboot", null)) == "1")
                    {
                        File.Delete(cGlobal.AV_SCAN_RESULT_DLL);
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile("IFSS," + ex.Message);
                }

                // A cancel requested before the start message still returns true, the same value a
                // finished scan returns, and the finally block below still disposes the rule
                // objects.
                if (cancelScanFlag)
                {
                    return true;
                }

                ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_STARTING"), true, string.Empty, cEnums.eScanArea.FileSystem, 0);

                // Separating the Scan by Drive letter, to aid ScanStatus.
                for (int i = 0; i < CustomFilePathList.Length; i++)
                {
                    // The system folder path is read again and lowercased for every entry. The
                    // entry is lowercased too, so the prefix test ignores case: with
                    // c:\windows\system32, the entry C:\Windows\System32\drivers matches.
                    string sSystemDirPath = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();

                    if (CustomFilePathList[i].ToLower().StartsWith(sSystemDirPath))
                    {
                        // Switching WOW64 redirection off lets a 32-bit process reach the real
                        // system directory. The return value records whether it was switched off,
                        // so the re-enable below runs only in that case.
                        FsDisableFlag = cWin32APIs.DisableWin64FsRedirection();
                    }

                    //Only if path exists, else it would consider a fie and look for it.
                    if (CustomFilePathList[i].EndsWith(charDot) && !CustomFilePathList[i].EndsWith("..\\..\\"))
                    {
                        // remove last "\" character
                        CustomFilePathList[i] = CustomFilePathList[i].Substring(0, CustomFilePathList[i].Length - 1);
                    }

                    // search for ignore dir
                    if (m_IgnoreDirectoryListfromDB.BinarySearch(CustomFilePathList[i].ToLower()) <= -1 &&
                        alDefaultExclusionDirs.BinarySearch(CustomFilePathList[i].ToLower()) <= -1)
                    {
                        // Reached only when the lowercased entry is missing from both the database
                        // ignore list and the default exclusion list. BinarySearch returns a
                        // negative index when an item is not found, and it is only reliable if
                        // both lists are sorted. Custom scans then also skip any entry that
                        // FindDirectoryInDatabase reports.
                        if (m_ScanType == cEnums.eScanType.CustomScan)
                        {
                            if (!FindDirectoryInDatabase(CustomFilePathList[i]))
                            {
                                // Whether the path is a folder on disk decides between a recursive
                                // directory walk and a single-file scan.
                                if (cUtils.IsFolder(CustomFilePathList[i]))
                                {
                                    ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                                }
                                else
                                {
                                    // Passes true as the third argument, while
                                    // InitializeFileSystemScan_Win7SP1Lower passes false at the
                                    // same points.
                                    ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, true);
                                }
                            }

                        }
                        else if (m_ScanType == cEnums.eScanType.SingleFileScan)
                        {
                            // Single-file scans go straight to ScanFile, with no database lookup
                            // and no folder test.
                            ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, true);
                        }
                        else if (m_ScanType == cEnums.eScanType.ContextMenuScan)
                        {
                            if (!FindDirectoryInDatabase(CustomFilePathList[i]))
                            {
                                if (cUtils.IsFolder(CustomFilePathList[i]))
                                {
                                    ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                                }
                                else
                                {
                                    ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, true);
                                }
                                // After each context-menu entry that is not found in the database,
                                // the shared current-scan record is switched to CustomScan. Any
                                // later code that reads cGlobal.oCurrentScan.ScanType then sees a
                                // custom scan.
                                cGlobal.oCurrentScan.ScanType = cEnums.eScanType.CustomScan;
                            }

                        }
                        else
                        {
                            // Any other scan type, QuickScan for example, treats every entry as a
                            // directory, even one that names a file.
                            ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                        }

                        sSystemDirPath = null;

                        // Restores WOW64 redirection after the entry has been scanned, but only on
                        // the non-excluded path.
                        if (FsDisableFlag)
                        {
                            cWin32APIs.EnableWin64FsRedirection();
                        }
                    }//if (DIRSTR...
                } //for (int i = 0; i < 

                // The completion message is sent only if the scan was not cancelled; the method
                // returns true either way.
                if (!cancelScanFlag)
                {
                    ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_COMPLETED"), false, string.Empty, cEnums.eScanArea.FileSystem, 0);
                }
            }
            catch (Exception ex)
            {
                // An exception inside the loop abandons the entries that remain; it is logged, and
                // the method still returns true.
                cUtils.WriteToFile("IFSS," + ex.Message);
            }
            finally
            {
                // cleanup 
                if (cGlobal.bIsWindows7SP1OrAbove)
                {
                    // On Windows 7 SP1 and later, the rule and context objects are disposed after
                    // every run, including cancelled or failed ones. Setting the fields to null
                    // means a second call does not dispose the same instances again.
                    if (m_Scanrules != null)
                        m_Scanrules.Dispose();
                    if (m_context != null)
                        m_context.Dispose();
                    m_Scanrules = null;
                    m_context = null;
                }
            }
            return true;
        }  // end InitializeFileSystemScan

        /// <summary>
        /// Fires the methods associated with FileScanning.
        /// This would be the starting point of the scan process.
        /// </summary>
        public bool InitializeFileSystemScan_Win7SP1Lower()
        {
            try
            {
                bool FsDisableFlag = false;


                //Global Cleanup.
                GC.Collect();
                // Unlike InitializeFileSystemScan, this version writes a trace line to the log
                // before the cancel check, and it neither calls InitializeYARA nor checks the
                // registry.
                cUtils.WriteToFile("[@] InitializeFileSystemScan");

                if (cancelScanFlag)
                {
                    return true;
                }

                ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_STARTING"), true, string.Empty, cEnums.eScanArea.FileSystem, 0);

                //Separating the Scan by Drive letter, to aid with the ScanStatus.
                for (int i = 0; i < CustomFilePathList.Length; i++)
                {
                    string sSystemDirPath = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();

                    // As in the newer method, the entry is lowercased before it is compared with
                    // the lowercased system path, so entries in mixed case also match.
                    if (CustomFilePathList[i].ToLower().StartsWith(sSystemDirPath))
                    {
                        // The return value of DisableWin64FsRedirection is kept so redirection is
                        // re-enabled only if this call actually turned it off.
                        FsDisableFlag = cWin32APIs.DisableWin64FsRedirection();
                    }

                    //Only if path exists, else it would consider a fie and look for it.
                    if (CustomFilePathList[i].EndsWith(charDot) && !CustomFilePathList[i].EndsWith("..\\..\\"))
                    {
                        // remove last "\" character
                        CustomFilePathList[i] = CustomFilePathList[i].Substring(0, CustomFilePathList[i].Length - 1);
                    }
                    
                    // search for ignore dir
                    if (m_IgnoreDirectoryListfromDB.BinarySearch(CustomFilePathList[i].ToLower()) <= -1 &&
                        alDefaultExclusionDirs.BinarySearch(CustomFilePathList[i].ToLower()) <= -1)
                    {
                        // Same branch structure as InitializeFileSystemScan, except that every
                        // ScanFile call passes false as its third argument and no finally block
                        // disposes rule objects.
                        if (m_ScanType == cEnums.eScanType.CustomScan)
                        {
                            if (!FindDirectoryInDatabase(CustomFilePathList[i]))
                            {
                                if (cUtils.IsFolder(CustomFilePathList[i]))
                                {
                                    ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                                }
                                else
                                {
                                    ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, false);
                                }
                            }

                        }
                        else if (m_ScanType == cEnums.eScanType.SingleFileScan)
                        {
                            ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, false);
                        }
                        else if (m_ScanType == cEnums.eScanType.ContextMenuScan)
                        {
                            if (!FindDirectoryInDatabase(CustomFilePathList[i]))
                            {
                                if (cUtils.IsFolder(CustomFilePathList[i]))
                                {
                                    ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                                }
                                else
                                {
                                    ScanFile(new FileInfo(CustomFilePathList[i]), string.Empty, false);
                                }
                                // As in the newer method, a context-menu entry switches the
                                // current-scan record to CustomScan once it has been scanned.
                                cGlobal.oCurrentScan.ScanType = cEnums.eScanType.CustomScan;
                            }

                        }
                        else
                        {
                            ScanFileSystem(new DirectoryInfo(CustomFilePathList[i]), string.Empty);
                        }

                        sSystemDirPath = null;

                        if (FsDisableFlag)
                        {
                            cWin32APIs.EnableWin64FsRedirection();
                        }
                    }//if (DIRSTR...
                } //for (int i = 0; i < 

                if (!cancelScanFlag)
                {
                    ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_COMPLETED"), false, string.Empty, cEnums.eScanArea.FileSystem, 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the remaining entries; it is logged with the same IFSS prefix
                // as the newer method, and true is still returned.
                cUtils.WriteToFile("IFSS," + ex.Message);
            }
            return true;
        }  // end InitializeFileSystemScan

        #endregion

        #region Registry Scan

        /// <summary>
        /// Fires the methods associated with RegistryScanning.
        /// </summary>
        public bool InitializeRegistryScan()
        {
            // Forces a collection before the registry threat table is loaded, and again after it
            // is released at the end.
            GC.Collect();

            // A cancelled scan returns true without loading the threat table.
            if (cancelScanFlag)
            {
                return true;
            }

            ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_REGISTRY_SCAN_STARTING"), true, string.Empty, cEnums.eScanArea.Registry, 0);

            //Deseializing database into the Hash Table.
            if (!objSerializer.DeserializeData<cMalwareInfo<string>>(ref hashRegistry, cEnums.eDbType.Registry, m_DatabaseNew))
            {
                // Reached when DeserializeData (given m_DatabaseNew) could not fill hashRegistry.
                // The table is then loaded from the database with LoadData and, if that succeeds,
                // written back through SerializeData.
                if (objLoadDB.LoadData<string>(ref hashRegistry, cEnums.eDbType.Registry))
                {
                    objSerializer.SerializeData<cMalwareInfo<string>>(ref hashRegistry, cEnums.eDbType.Registry);
                }
                else
                {
                    // If neither source provides data, the registry walk is skipped and false is
                    // returned; this is the only path in the method that returns false.
                    return false;
                }
            }
			// The walk runs only once hashRegistry holds data from one of the two sources above.
			ScanWindowsRegistry();

            if (!cancelScanFlag)
            {
                // The completion message passes true as its second argument, unlike the
                // file-system completion message, which passes false.
                ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_REGISTRY_SCAN_COMPLETED"), true, string.Empty, cEnums.eScanArea.Registry, 0);
            }

            // The threat table is cleared and set to null after every walk, so each call to
            // InitializeRegistryScan starts from a null table and loads it again.
            hashRegistry.Clear();
            hashRegistry = null;

            GC.Collect();
            return true;
        }

        #endregion

        /// <summary>
        /// Releases the hash-based threat lists, the exclusion and quarantine tables, the
        /// quick-scan folder list and the ScanDll setup signature and string lists. Each one is
        /// cleared only if it is not null and is then set to null, so a second call does nothing
        /// more. ScanSystemMemory recreates cGlobal.m_sFileForQuickScanArr when it finds it null.
        /// </summary>
        public void DisposeFileArrays()
        {
            if (alMD5ThreatInfo != null)
            {
                alMD5ThreatInfo.Clear();
            }
            if (alSHA1ThreatInfo != null)
            {
                alSHA1ThreatInfo.Clear();
            }
            if (alSHA256ThreatInfo != null)
            {
                alSHA256ThreatInfo.Clear();
            }
            if (alThreatInfoList != null)
            {
                alThreatInfoList.Clear();
            }

            alThreatInfoList = null;
            // The chained assignment sets all three hash-type threat lists to null in one
            // statement.
            alMD5ThreatInfo = alSHA1ThreatInfo = alSHA256ThreatInfo = null;

            if (htFileExclusions != null)
            {
                htFileExclusions.Clear();
            }

            if (htFolderExclusions != null)
            {
                htFolderExclusions.Clear();
            }

            if (htQuarantineFileList != null)
            {
                htQuarantineFileList.Clear();
            }

            htFileExclusions = null;
            htFolderExclusions = null;
            htQuarantineFileList = null;

            if (cGlobal.m_sFileForQuickScanArr != null)
                cGlobal.m_sFileForQuickScanArr.Clear();
            cGlobal.m_sFileForQuickScanArr = null;

            // These setup lists are static members of ScanDll.cGlobal, so clearing them affects
            // every user of that class, not only this engine instance.
            if (ScanDll.cGlobal.lsSetupSignatures != null)
                ScanDll.cGlobal.lsSetupSignatures.Clear();

            if (ScanDll.cGlobal.lsSetupStrings != null)
                ScanDll.cGlobal.lsSetupStrings.Clear();

            ScanDll.cGlobal.lsSetupStrings = null;
            ScanDll.cGlobal.lsSetupSignatures = null;

            // The collection runs after every reference has been dropped, so the cleared contents
            // can be reclaimed.
            GC.Collect();
        }

        #region GarbageCollection

        /// <summary>
        /// Used to reset all the results from the previous scan.
        /// Cleansup data.
        /// </summary>
        public void ResetAllResults()
        {
            // Clears the process, name, location, key and value caches, the final result list and
            // the static registry detail lists. The instance tables are then set to null rather
            // than kept empty, so any code that uses them next finds null.
            try
            {
                if (htWindowsProcessList != null)
                {
                    htWindowsProcessList.Clear();
                }
                if (disp_EnumStatus != null)
                {
                    disp_EnumStatus.Clear();
                }
                if (htNameStatus != null)
                {
                    htNameStatus.Clear();
                }

                if (htLocationCache != null)
                {
                    htLocationCache.Clear();
                }

                if (htKeyFoundList != null)
                {
                    htKeyFoundList.Clear();
                }

                if (htValuesFoundList != null)
                {
                    htValuesFoundList.Clear();
                }

                if (DFinalResultList != null)
                {
                    DFinalResultList.Clear();
                }

                if (cRegistrySections.lstRegDetails != null)
                {
                    cRegistrySections.lstRegDetails.Clear();
                }

                if (cRegistrySections.lstErrorRegDetails != null)
                {
                    cRegistrySections.lstErrorRegDetails.Clear();
                }

                htLocationCache = null;
                // The chained assignment sets three tables to null at once;
                // cRegistrySections.lstRegDetails and lstErrorRegDetails are only cleared, not set
                // to null.
                htWindowsProcessList = disp_EnumStatus = htNameStatus = null;
                htKeyFoundList = htValuesFoundList = null;
                DFinalResultList = null;


                //Reset Hits
                TOTAL_FILES_SCANNED = 0;
                // The counters are zeroed only if nothing above threw. An exception while clearing
                // is logged with the RAR prefix and leaves the previous scan's counts in place.
                TOTAL_REGISTRY_KEYS_SCANNED = 0;
                TOTAL_VIRWAREFOUND_DISPLAYED = 0;
                TOTAL_SPYWAREFOUND_GENERAL = 0;
                TOTAL_VIRWAREFOUND_GENERAL = 0;
                TOTAL_BOLT_SCANNED_G = 0;
                TOTAL_MD5HITCOUNT = 0;
                TOTAL_NAMEHITCOUNT = 0;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("RAR," + ex.Message);
            }
            finally
            {
                // The collection runs whether or not clearing succeeded.
                GC.Collect();
            }
        }

        #endregion

        /// <summary>
        /// Performs one pending action, chosen by flags checked in a fixed order: update,
        /// quarantine list, restore, delete, ignore-list adds and removals, then the ignore-list
        /// displays. Only the first flag that is set is acted on, and none of the flags is reset
        /// here, so a flag left set keeps taking priority on later calls.
        /// </summary>
        private void ProcessPendingAction()
        {
            try
            {
                if (m_UpdateDefinitions == true)
                {
                    // m_cur_action goes to Update_In_Progress before UpdateSignatures and to
                    // Update_Finished after it, whatever the update returned.
                    m_cur_action = cEnums.eCurrentAction.Update_In_Progress;
                    // update
                    UpdateSignatures();
                    m_cur_action = cEnums.eCurrentAction.Update_Finished;
                }
                else if (m_QuarantineList == true)
                {
                    // The list is passed to the subscriber and then cleared, so a subscriber that
                    // keeps the reference afterwards holds an empty list.
                    List<cFoundItems> list = QuarantineMgr.GetQuarantineList();
                    if (m_QuarantineListEvent != null)
                    {
                        m_QuarantineListEvent(list);
                    }

                    list.Clear();
                    list = null;
                }
                else if (m_QuarantineRestore == true)
                {
                    // Passing an empty name makes the restore use the item name already stored in
                    // m_QuarantineRestoreItemName.
                    QuarantineRestoreSpyware(string.Empty);
                }
                else if (m_QuarantineDelete == true)
                {
                    m_cur_action = cEnums.eCurrentAction.QuarantineDelete_In_Progress;
                    // Delete uses m_QuarantineDeleteItemName directly, without going through
                    // QuarantineDeleteSpyware.
                    QuarantineMgr.QuarantineDeleteItems(m_QuarantineDeleteItemName);
                    m_cur_action = cEnums.eCurrentAction.QuarantineDelete_In_Finished;
                }
                else if (m_AddIgnoreFileList == true)
                {
                    System.Boolean bRes = false;
                    // Adds the pending entries in strIgnoreFilesEnbl to the file ignore list; the
                    // folder branch below does the same with strIgnoreFolderEnbl.
                    AddToIgnoreList(strIgnoreFilesEnbl, cEnums.eIgnoreListType.Files, true, out bRes);
                }
                else if (m_AddIgnoreFolderList == true)
                {
                    System.Boolean bRes = false;
                    AddToIgnoreList(strIgnoreFolderEnbl, cEnums.eIgnoreListType.Folder, true, out bRes);
                }
                else if (REM_FLDR_IGNORELIST == true)
                {
                    // The folder removal is checked before the file removal, so if both flags are
                    // set, only the folder list is changed on this call.
                    RemoveFromIgnoreList(FOLDER_REM_LIST, cEnums.eIgnoreListType.Folder);
                }
                else if (REM_FILE_IGNORELIST == true)
                {
                    RemoveFromIgnoreList(FILE_REM_LIST, cEnums.eIgnoreListType.Files);
                }
                else if (m_ShowFileIgnoreList == true)
                {
                    if (oShowFileIgnoreListEvent != null)
                    {
                        // The file ignore list is fetched only if there is a subscriber to receive
                        // it.
                        oShowFileIgnoreListEvent(GetFromIgnoreList(cEnums.eIgnoreListType.Files));
                    }
                }
                else if ((m_ShowDirectoryIgnoreList == true) && (oShowDirectoryIgnoreListEvent != null))
                {
                    // Because the subscriber check is part of the branch condition, the directory
                    // list is fetched only when a subscriber exists.
                    oShowDirectoryIgnoreListEvent(GetFromIgnoreList(cEnums.eIgnoreListType.Folder));
                }
            }
            catch (Exception ex)
            {
                // An error from any action is logged with the DC prefix and not rethrown, so
                // m_cur_action can be left at an In_Progress value.
                cUtils.WriteToFile("DC," + ex.Message);
            }
        }

        /// <summary>
        /// Restore quarantined items.
        /// </summary>
        public bool QuarantineRestoreSpyware(string sSpywareName)
        {
            // The argument replaces the stored restore name only if it is not null or empty;
            // ProcessPendingAction passes string.Empty so that the stored name is used.
            m_cur_action = cEnums.eCurrentAction.QuarantineRestore_In_Progess;

            if (!String.IsNullOrEmpty(sSpywareName))
            {
                m_QuarantineRestoreItemName = sSpywareName;
            }

            bool bretval = QuarantineMgr.QuarantineRestoreItems(m_QuarantineRestoreItemName);

            // Set to Finished after the restore call returns, whether or not it succeeded; the
            // success value goes back to the caller.
            m_cur_action = cEnums.eCurrentAction.QuarantineRestore_Finished;

            return bretval;
        }

        /// <summary>
        /// Deletes the quarantine items permanently from the system.
        /// </summary>
        public void QuarantineDeleteSpyware(string sSpywareName)
        {
            // Same pattern as the restore method: a non-empty name replaces the stored delete
            // name, and the action state moves from In_Progress to Finished around the call.
            m_cur_action = cEnums.eCurrentAction.QuarantineDelete_In_Progress;
            if (!string.IsNullOrEmpty(sSpywareName))
            {
                m_QuarantineDeleteItemName = sSpywareName;
            }
            QuarantineMgr.QuarantineDeleteItems(m_QuarantineDeleteItemName);
            m_cur_action = cEnums.eCurrentAction.QuarantineDelete_In_Finished;
        }

        /// <summary>
        /// Gets the Quarantine list and populates the ListView
        /// </summary>
        public void RaiseQuarantineListEvent()
        {
            // Same steps as the quarantine-list branch of ProcessPendingAction; the list is
            // emptied once the event handler returns.
            List<cFoundItems> list = QuarantineMgr.GetQuarantineList();

            if (m_QuarantineListEvent != null)
            {
                m_QuarantineListEvent(list);
            }

            list.Clear();
            list = null;
        }

        /// <summary>
        /// Gets the Quarantine data in DataSet.
        /// </summary>
        /// <returns> Returns reference to DataSet containing the grouped data.</returns>
        public DataSet GetGroupedQuarantineList()
        {
            // Passes the call straight through to QuarantineMgr.
            return QuarantineMgr.GetGroupedQuarantineList();
        }

        /// <summary>
        /// Instantiates a new instance of cUpdator and calls the necessary methods.
        /// CheckForUpdate() => checks whether a new update is available.
        /// StartDownloadUpdates() => Downloads the available updates.
        /// </summary>
        /// <returns>returns bool value indicating the update status , exceptions mean false of course</returns>
        public bool UpdateSignatures()
        {
            bool bExecStatus = false;
            try
            {
                // The cUpdator class object instantiated
                cUpdator updator = new cUpdator();
                // delegate to raise an event to display the progress in the ScanScreen after it returns to it.
                updator.oShowUpdateProgress += new cUpdator.delUpdateProgress(ReceiveUpdateProgress);

                // to check for update initially, onlyy when there are any
                if (updator.CheckForUpdate() == cEnums.eUpdateStatus.NewUpdateAvailable)
                {
                    // to download updates
                    updator.StartDownloadUpdates();
                }
                // True means the check and any download finished without throwing, including when
                // no update was available; only an exception produces false.
                bExecStatus = true;
            }
            catch (Exception ex)
            {
                // Errors go to standard error here, not to the cUtils log file used elsewhere in
                // this class.
                Console.Error.WriteLine("Error in Check for update in UpdateSignatures : " + ex.Message);
                bExecStatus = false;
            }

            return bExecStatus;
        }

        /// <summary>
        /// Tries three Win32 routes to a process's image path in turn and returns at the first
        /// success. The first is QueryFullProcessImageName, on OS major version 6 or above. The
        /// second is GetModuleFileNameEx. The third is GetProcessImageFileName, whose device-form
        /// path is mapped to a drive letter. Each route opens its own handle from pc.Id and closes
        /// it in a finally block. A false result leaves sMainModuleName empty.
        /// </summary>
        public bool GetExecutablePath(IntPtr hwnd, Process pc, out string sMainModuleName)
        {
            // One 1024-character buffer is shared by all three routes and by the device-name
            // lookups in the last one.
            StringBuilder sb = new StringBuilder(1024);
            sMainModuleName = string.Empty;
            
            try
            {
                // PROCESS_QUERY_INFORMATION (0x0400), PROCESS_VM_READ (0x0010)
                if (System.Environment.OSVersion.Version.Major >= 6)
                {
                    // The access mask combines PROCESS_QUERY_INFORMATION and PROCESS_VM_READ. If
                    // access is refused, OpenProcess returns a zero handle and control moves on to
                    // the next route.
                    IntPtr hProcQuery = cWin32APIs.OpenProcess(0x0400 | 0x0010, 0, (uint)pc.Id);
                    if (hProcQuery != IntPtr.Zero)
                    {
                        try
                        {
                            // iSize passes the buffer capacity in and receives back the number of
                            // characters written.
                            int iSize = sb.Capacity;
                            if (cWin32APIs.QueryFullProcessImageName(hProcQuery, 0, sb, ref iSize))
                            {
                                sMainModuleName = sb.ToString();
                                return true;
                            }
                        }
                        finally
                        {
                            // The handle is closed on success and on failure before the next route
                            // opens a new one.
                            cWin32APIs.CloseHandle(hProcQuery);
                            hProcQuery = IntPtr.Zero;
                        }
                    }
                }

                IntPtr hProcModule = cWin32APIs.OpenProcess(0x0400 | 0x0010, 0, (uint)pc.Id);
                if (hProcModule != IntPtr.Zero)
                {
                    try
                    {
                        // A zero module handle asks for the process's main executable; a return
                        // value of 0 means the call failed.
                        if (cWin32APIs.GetModuleFileNameEx(hProcModule, IntPtr.Zero, sb, sb.Capacity) > 0)
                        {
                            sMainModuleName = sb.ToString();
                            return true;
                        }
                    }
                    finally
                    {
                        cWin32APIs.CloseHandle(hProcModule);
                        hProcModule = IntPtr.Zero;
                    }
                }

                // failed to get the actual exe path, get the device path with drive letter instead
                // PROCESS_QUERY_INFORMATION (0x0400)
                IntPtr hProcImage = cWin32APIs.OpenProcess(0x0400, 0, (uint)pc.Id);
                if (hProcImage != IntPtr.Zero)
                {
                    try
                    {
                        // GetProcessImageFileName returns a device path such as
                        // \Device\HarddiskVolume2\dir\app.exe instead of a drive-letter path.
                        if (cWin32APIs.GetProcessImageFileName(hProcImage, sb, sb.Capacity) > 0)
                        {
                            string sFilename = sb.ToString();
                            string sDrive = System.IO.Path.GetPathRoot(sFilename);
                            string[] LogicalDrives = Environment.GetLogicalDrives();
                            foreach (string s in LogicalDrives)
                            {
                                // Each drive root, with its trailing backslash removed (C:\
                                // becomes C:), is passed to QueryDosDevice to get its device name,
                                // and the first device name that begins the image path is used. If
                                // C: maps to \Device\HarddiskVolume2, removing that prefix leaves
                                // \dir\app.exe, and the result is C:\dir\app.exe.
                                if (cWin32APIs.QueryDosDevice(s.TrimEnd('\\'), sb, sb.Capacity) > 0)
                                {
                                    if (sFilename.StartsWith(sb.ToString()))
                                    {
                                        sFilename = sFilename.Remove(0, sb.Length);
                                        sMainModuleName = s.TrimEnd('\\') + sFilename;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        sb = null;
                        cWin32APIs.CloseHandle(hProcImage);
                        hProcImage = IntPtr.Zero;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                sb = null;
            }
            return false;
        }

        /// <summary>
        /// Scans the files of the modules loaded by the running processes.
        /// </summary>
        public void ScanSystemMemory()
        {
            // Announces the memory scan before the module list is built, so the status display
            // shows it while processes are being enumerated.
            ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_SCANNING_MEMORY"), true, string.Empty, cEnums.eScanArea.Memory, 0);

            // The quick-scan folder list is created, or emptied, at the start of every memory scan
            // so folders from an earlier scan do not carry over.
            if (cGlobal.m_sFileForQuickScanArr == null)
            {
                cGlobal.m_sFileForQuickScanArr = new List<string>();
            }
            else
            {
                cGlobal.m_sFileForQuickScanArr.Clear();
            }

            List<string> lstProcessModules = null;
            try
            {
                // GetProcessModules also advances m_ProgressArgs.Progress once for each process,
                // which is why the counter is reset to zero just below.
                lstProcessModules = GetProcessModules();

                if (m_ProgressArgs == null)
                {
                    m_ProgressArgs = new cProgressArgs();
                }
                m_ProgressArgs.Progress = 0;

                foreach (string s in lstProcessModules)
                {
                    // While PauseScan is set, the thread sleeps in 200 ms steps; cancellation is
                    // checked only once the pause ends.
                    while (PauseScan == true)
                    {
                        Thread.Sleep(200);
                    }

                    if (cancelScanFlag)
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(s))
                    {
                        if (cancelScanFlag) { return; }
                        TOTAL_BOLT_SCANNED_G++;
                        m_ProgressArgs.Progress++;
                        // Status goes out only on every second module: with 7 modules, updates are
                        // sent at counts 2, 4 and 6, each carrying the total module count.
                        if (m_ProgressArgs.Progress % 2 == 0)
                        {
                            ExposeDelegateProperties(s, false, s, cEnums.eScanArea.Memory, lstProcessModules.Count);
                        }

                        // threatnumber, dbtype and malwareinfo are filled in by IsFileFound and
                        // passed unchanged to ProcessFoundItem when a module file matches.
                        ulong threatnumber = 0;
                        cFoundItems foundItem = new cFoundItems();
                        cEnums.eDbType dbtype;
                        cMalwareInfo<ulong> malwareinfo = null;

                        if (IsFileFound(s, ref foundItem, out threatnumber,
                            out dbtype, string.Empty, out malwareinfo, false))
                        {
                            ProcessFoundItem(foundItem, threatnumber, dbtype, cEnums.eScanArea.Memory, malwareinfo);
                        }
                        foundItem = null;
                    }
                }
                // generate scandir list (for Quickscan)
                if (cGlobal.m_ScanDirList)
                {
                    // Runs only when cGlobal.m_ScanDirList is set, and it acts only during a
                    // QuickScan.
                    GenerateQuickScanDirListFromProcessScan(lstProcessModules);
                }

                if (!cancelScanFlag)
                {
                    ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_SCANNING_MEMORY_END"), true, string.Empty, cEnums.eScanArea.Memory, 0);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ScanSystemMemory(), !!!!!! " + ex.Message);
            }
            finally
            {
                // The module list is cleared on every exit path, including the early return on
                // cancel inside the loop.
                if (lstProcessModules != null)
                {
                    lstProcessModules.Clear();
                }

                lstProcessModules = null;
            }
        }

        // Generate the "ScanDirList" in Quick Scan
        public void GenerateQuickScanDirListFromProcessScan(List<string> sProcFileLs)
        {
            if (cGlobal.oCurrentScan.ScanType == cEnums.eScanType.QuickScan)
            {
                foreach (string sProcFile in sProcFileLs)
                {
                    string sMemoryProcFilePath = System.IO.Path.GetDirectoryName(sProcFile).ToLower();
                    if ( !sMemoryProcFilePath.Contains(@":\windows") && 
                         !sMemoryProcFilePath.Contains(@":\program files") && 
                         !sMemoryProcFilePath.Contains(@":\$RECYCLE.BIN") && 
                         !cGlobal.m_sFileForQuickScanArr.Contains(sMemoryProcFilePath)
                         )
                    {
                        cGlobal.m_sFileForQuickScanArr.Add(sMemoryProcFilePath);
                    }
                }

                // The existing custom paths are appended after the process folders, and the merged
                // array replaces CustomFilePathList, which the file-system scan loops over.
                cGlobal.m_sFileForQuickScanArr.AddRange(CustomFilePathList);
                CustomFilePathList = cGlobal.m_sFileForQuickScanArr.ToArray();
            }
            
        }

        /// <summary>
        /// Collects the file paths of the modules loaded by every running process, lowercased and
        /// without duplicates, and counts each process in TOTAL_BOLT_SCANNED_G and the shared
        /// progress counter. A cancel stops the enumeration and returns whatever has been collected
        /// so far.
        /// </summary>
        public List<string> GetProcessModules()
        {
            Process[] processes = null;
            List<string> lstModules = null;
            try
            {
                processes = System.Diagnostics.Process.GetProcesses();
                lstModules = new List<string>();

                if (m_ProgressArgs == null)
                {
                    m_ProgressArgs = new cProgressArgs();
                }

                foreach (Process p in processes)
                {
                    while (PauseScan == true)
                    {
                        Thread.Sleep(200);
                    }

                    if (cancelScanFlag)
                    {
                        break;
                    }

                    TOTAL_BOLT_SCANNED_G++;
                    m_ProgressArgs.Progress++;
                    if (m_ProgressArgs.Progress % 2 == 0)
                    {
                        // Status goes out on every second process, with the total process count as
                        // the last argument.
                        ExposeDelegateProperties(p.ProcessName, false, p.ProcessName, cEnums.eScanArea.Memory, processes.Length);
                    }
                    try
                    {
                        try
                        {
                            // Reading p.Modules throws Win32Exception when the module list cannot
                            // be read; only that exception takes the GetExecutablePath fallback
                            // below.
                            foreach (ProcessModule procModule in p.Modules)
                            {
                                string sProcFileName = procModule.FileName.ToLower();
                                if (!lstModules.Contains(sProcFileName))
                                {
                                    lstModules.Add(sProcFileName);
                                }
                            }
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                            // modules not accessible, fall back to the executable path
                            string sMainModulePath = string.Empty;
                            if (GetExecutablePath(p.Handle, p, out sMainModulePath))
                            {
                                // The fallback path is added as GetExecutablePath returned it,
                                // without the lowercasing and duplicate check applied to module
                                // paths.
                                lstModules.Add(sMainModulePath);
                            }
                            sMainModulePath = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure for a process is logged together with its name, and
                        // the loop moves on to the next process.
                        cUtils.WriteToFile("GPprocMod, " + ex.Message + " !!!!! " + p.ProcessName);
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("GPmod, {0}, ", ex.Message));
            }
            finally
            {
                if (processes != null)
                {
                    processes = null;
                }
            }
            // If GetProcesses itself throws, lstModules is still null and null is returned.
            return lstModules;
        }

        /// <summary>
        /// Scans the user's cookie folder first, then extra browser cookie folders chosen by OS
        /// version. On version 6.2 or 6.3 these are two INetCookies folders under local application
        /// data; on major version 10 they are the folders from cUtils.Get_EDGE_CookiePath. The
        /// first folder is passed to ScanCookieFolder with an empty label, and each later group
        /// gets its own label.
        /// </summary>
        private void ScanCookies()
        {
            try
            {
                string sUserProfilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.Cookies);

                string sCookieLabel = "";
                DirectoryInfo di = new DirectoryInfo(sUserProfilePath);
                // Setting the attributes to Normal clears flags such as read-only or hidden on the
                // cookie directory before its files are listed.
                di.Attributes = FileAttributes.Normal;
                // The count passed with the start message covers only the files directly inside
                // the cookie folder, not its subfolders or the browser folders scanned later.
                ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_SCANNING_COOKIE"), true, string.Empty, cEnums.eScanArea.Cookies, di.GetFiles().Length);
                
                ScanCookieFolder(di, sCookieLabel);

                if (Environment.OSVersion.Version.Major == 6)
                {
                    // Only minor versions 2 and 3 under major version 6 add the INetCookies
                    // folders; other version-6 systems scan just the main cookie folder.
                    if ((Environment.OSVersion.Version.Minor == 2) || (Environment.OSVersion.Version.Minor == 3))
                    {
                        sCookieLabel = "Cookie (IE):";

                        // IE10, IE11 64bit cookies- added support
                        List<string> browserpath = new List<string>();
                        browserpath.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Microsoft\Windows\INetCookies"));
                        // The Low subfolder is scanned as well as its parent.
                        browserpath.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Microsoft\Windows\INetCookies\Low"));

                        foreach (string BrowserPath in browserpath)
                        {
                            di = new DirectoryInfo(BrowserPath);
                            ScanCookieFolder(di, sCookieLabel);
                        }
                    }
                }
                if (Environment.OSVersion.Version.Major == 10)
                {
                    sCookieLabel = "Cookie (Edge):";

                    List<string> cookie_list = cUtils.Get_EDGE_CookiePath();
                    foreach (string s in cookie_list)
                    {
                        di = new DirectoryInfo(s);
                        ScanCookieFolder(di, sCookieLabel);
                    }
                }

                // The completion message is skipped if a cancel was requested during any of the
                // folder scans.
                if (!cancelScanFlag)
                {
                    ExposeDelegateProperties(cResourceManager.LoadString("IDS_SCAN_SCANNING_COOKIE_END"), false, string.Empty, cEnums.eScanArea.Cookies, 0);
                }
            }
            catch (Exception ex)
            {
                // An error in any folder, for example from GetFiles on the main cookie folder,
                // ends the cookie scan and is logged.
                cUtils.WriteToFile("ScanCookies() ! " + ex.Message);
            }
        }
    }
}
