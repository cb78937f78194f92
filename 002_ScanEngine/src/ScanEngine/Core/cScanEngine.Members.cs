using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using libyaraNET;
using ScanEngine.Data;
using ScanEngine.RegistryUtils;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region Event backing fields

        private cScanEngine.delScaningProgress m_delScaningProgress;
        private cScanEngine.delAskForCompressedDelConfirmation m_delAskForCompressedDelConfirmation;
        private cScanEngine.delCookieInfectionFound m_delCookieInfectionFound;
        private cScanEngine.delFileInfectionFound m_delFileInfectionFound;
        private cScanEngine.delRegistryInfectionFound m_delRegistryInfectionFound;
        private cScanEngine.delMemoryInfectionFound m_delMemoryInfectionFound;
        private cScanEngine.delWinSettingInfectionFound m_delWinSettingInfectionFound;
        private cScanEngine.delAddtoIgnoreList_Updating m_delAddtoIgnoreList_Updating;
        private cScanEngine.delRemoveFromIgnoreList_Updating m_delRemoveFromIgnoreList_Updating;
        private cScanEngine.delFixFilePathInfectionFound m_delFixFilePath;

        #endregion

        #region Property backing fields

        private bool m_AllowScanFileSystem;
        private bool m_AllowScanRegistry;
        private bool m_AllowScanMemory;
        private bool m_AllowScanCookies;
        private bool m_AllowScanWindowsSettings;
        private bool m_AllowScanFileFix;
        private bool m_AllowQuarantine;
        private bool m_AllowDelete;
        private bool m_AllowStoreLogInFile;
        private bool m_AllowStoreLogInFileXML;
        private bool m_AllowStoreALLInLogInFile;
        private bool m_AllowStoreLogInFileJSON;
        private bool m_AbortScan;
        private bool m_DatabaseNew;
        private bool m_PauseScan;
        private bool m_AddIgnoreFileList;
        private bool m_AddIgnoreFolderList;
        private bool m_ShowFileIgnoreList;
        private bool m_ShowDirectoryIgnoreList;
        private bool m_QuarantineList;
        private bool m_QuarantineRestore;
        private bool m_AllowScanCompressedFiles;
        private bool m_UpdateDefinitions;
        private bool m_QuarantineDelete;
        private bool m_VerifyDigitalSignature;
        private bool m_ShowQuarantineOptions;
        private string m_QuarantineFolderName;
        private string m_CustomLogFilePath;
        private string m_CustomLogFilePathJSON;
        private string m_CustomLogFilePathXML;
        private string m_CustomScanFilePath;
        private string m_QuarantineRestoreItemName;
        private string m_ExtentionIncluded;
        private string m_ExtentionExcluded;
        private string m_QuarantineDeleteItemName;
        private List<string> m_IgnoreFileListfromDB = new List<string>();
        private List<string> m_IgnoreDirectoryListfromDB = new List<string>();
        private List<string> m_QuickScanDirectoryList;

        #endregion

        #region Scan state

        /// <summary>
        /// Registry items already reported in this registry pass, so the two registry checks
        /// report an item once.
        /// </summary>
        private List<cFoundItems> alRegistryItemsFound;

        /// <summary>
        /// Default file and folder exclusions, kept sorted for BinarySearch.
        /// </summary>
        private List<string> alDefaultExclusionFiles;
        private List<string> alDefaultExclusionDirs;

        /// <summary>
        /// Spyware names on the ignore list; a found item with one of them is marked Skipped.
        /// </summary>
        private List<string> alIgnoredSpyware = new List<string>();

        /// <summary>
        /// Password of the definitions archive.
        /// </summary>
        private string sArchivePassword;

        private List<ulong> alDigSignatures = new List<ulong>();
        private List<ulong> alSetupSignatures = new List<ulong>();
        private List<string> alSetupStrings = new List<string>();

        /// <summary>
        /// Separator that a scan path may end with; it is cut off before the path is scanned.
        /// </summary>
        private const string charDot = "\\";

        private int TOTAL_FILES_SCANNED, TOTAL_REGISTRY_KEYS_SCANNED, TOTAL_VIRWAREFOUND_DISPLAYED, TOTAL_SPYWAREFOUND_GENERAL,
            TOTAL_VIRWAREFOUND_GENERAL, TOTAL_BOLT_SCANNED_G, TOTAL_MD5HITCOUNT, TOTAL_NAMEHITCOUNT;

        private ArrayList alMD5ThreatInfo, alSHA1ThreatInfo, alSHA256ThreatInfo, alThreatInfoList;
        private Hashtable htFileExclusions, htFolderExclusions, htQuarantineFileList;
        private Hashtable htWindowsProcessList, disp_EnumStatus, htNameStatus, htLocationCache, htKeyFoundList, htValuesFoundList;

        #endregion

        #region Command-line switches (IsValidAttribute)

        private bool IsFileSystemBlnEnbl, IsMemoryBlnEnbl, IsRegistryBlnEnbl, IsSettingsBlnEnbl, IsQcnDbCln, IsQuarantinePathEnbl,
            IsQuaraCleanupEnbl, IsUpdateDbEnbl, IsUpdateSrvEnbl, IsEnbleLogCln, IsQuarantineClnEnbl, IsResetThreatLogReport,
            IsLogFileEnbl, IsCustomLogFileEnble, IsEnclZipEnbl, IsReportFileEnbl;
        private string CustomPathStr, m_strQuarFilePath, strIgnoreFilesEnbl, strIgnoreFolderEnbl, logFileToResetEnableStr,
            FileToStoreResultString, FilePatternStr, ExtPatternStr, ReportFilePath;
        private string[] ListUpdateDbFiles, ListUpdateSrvPaths, FILE_REM_LIST, FOLDER_REM_LIST;
        private bool REM_FILE_IGNORELIST, REM_FLDR_IGNORELIST;

        #endregion

        #region Other names of engine members

        private CUtils cUtils { get { return objCoreUtils; } }
        private CUtils Utils { get { return objCoreUtils; } }
        private cScanEngine m_LoadDatabase { get { return this; } }
        private cSQliteFunction SQLiteDataManager { get { return objSqliteConnection; } }
        private cQuarantineSpyware QuarantineMgr { get { return objSpywareQuarantine; } }
        private cQuarantineSpyware quarantineMan { get { return objSpywareQuarantine; } }
        private List<cSpywareDetails> TDatabase { get { return alSpywareItems; } }
        private List<string> _lstSkippedSpywareList { get { return alIgnoredSpyware; } }
        private cProgressArgs m_ProgressArgs { get { return objScanProgressArgs; } set { objScanProgressArgs = value; } }
        private bool cancelScanFlag { get { return m_AbortScan; } }
        private cEnums.eCurrentAction m_cur_action { get { return eCurrentAction; } set { eCurrentAction = value; } }
        private cEnums.eCurrentAction currentAction { get { return eCurrentAction; } set { eCurrentAction = value; } }
        private Rules m_Scanrules { get { return (Rules)objYaraRules; } set { objYaraRules = value; } }
        private YaraContext m_context { get { return (YaraContext)objYaraContext; } set { objYaraContext = value; } }
        private cScanEngine.delAskForConfirmation GetActionApproval { get { return oAskForConfirmationEvent; } }
        private cScanEngine.delShowQuarantineList m_QuarantineListEvent { get { return oShowQuarantineListEvent; } }
        private cScanEngine.delAddtoIgnoreList_Updating StatusUpdate { get { return m_delAddtoIgnoreList_Updating; } }
        private cScanEngine.delRemoveFromIgnoreList_Updating IgnoreListStatusUpdate { get { return m_delRemoveFromIgnoreList_Updating; } }

        #endregion

        #region Ignore list database

        /// <summary>
        /// The ignore list database in the application data folder, and the columns of its entries.
        /// </summary>
        public const string IgnoreListFileName = "IgnoreList.db";
        public const string EntryIdentifier = "FilePath_Folder_MD5";
        public const string ItemDescription = "Item_Description";

        #endregion

        #region Optional spyware removal

        private bool bScanOnDemand;
        private bool bScanOnPush;
        /// <summary>
        /// Passed to the quarantine and delete managers where they take the number of items found.
        /// </summary>
        private int bCreateFreshBackup;
        private cDeleteManager deleteMan = new cDeleteManager();
        private string sQuarantineLocation, sRestoreLocation, sDeleteLocation;

        private event cDeleteManager.InProgress DeleteInProgress;
        private event cDeleteManager.InProgress QuarantineInProgress;
        private event cDeleteManager.GetUserInput UserInputRequested;
        private event cDeleteManager.GetUserInput UserConfirmationRequested;
        private event cScanEngine.delScaningProgress SetupProgressChanged;
        private event cScanEngine.delShowQuarantineRestoreInit QuarantineMessage;
        private event cScanEngine.delShowQuarantineRestoreInit RestoreMessage;
        private event cScanEngine.delShowQuarantineRestoreInit ZipProgressMessage;
        private event cScanEngine.delShowQuarantineRestoreInit StatusMessage;

        #endregion

        /// <summary>
        /// A scan of single files needs no ignore lists, so they start empty.
        /// </summary>
        private void LoadFileScanPrerequisites()
        {
            alIgnoredSpyware = new List<string>();
            m_IgnoreFileListfromDB = new List<string>();
            m_IgnoreDirectoryListfromDB = new List<string>();
        }

        /// <summary>
        /// Scans one browser's cookie folder. sCookieLabel names the browser; the folder's index
        /// file is not a cookie and is skipped.
        /// </summary>
        private void ScanCookieFolder(DirectoryInfo oDir, string sCookieLabel)
        {
            ScanCookiesFolder(oDir, "index.dat");
        }

        #region Quarantine manager events passed on to the engine's listeners

        private bool AskForConfirmationEventHandler(string sQuestion)
        {
            return oAskForConfirmationEvent != null && oAskForConfirmationEvent(sQuestion);
        }

        private bool AskForCompressedDelConfirmationEventHandler(string sQuestion)
        {
            return m_delAskForCompressedDelConfirmation != null && m_delAskForCompressedDelConfirmation(sQuestion);
        }

        private void ShowQuarantineProgressEventHandler(cProgressArgs oProgressArgs)
        {
            if (oShowQuarantineProgressEvent != null)
                oShowQuarantineProgressEvent(oProgressArgs);
        }

        private void ShowQuarantineProgressFinishedEventHandler(bool bFinished)
        {
            if (oShowQuarantineProgressFinishedEvent != null)
                oShowQuarantineProgressFinishedEvent(bFinished);
        }

        private void ShowQuarantineRestoreInitEventHandler(string sMessage)
        {
            if (oShowQuarantineRestoreInitEvent != null)
                oShowQuarantineRestoreInitEvent(sMessage);
        }

        private void ShowQuarantineRestoreProgressEventHandler(cProgressArgs oProgressArgs)
        {
            if (oShowQuarantineRestoreProgressEvent != null)
                oShowQuarantineRestoreProgressEvent(oProgressArgs);
        }

        private void ShowQuarantineRestoreFinishedEventHandler(string sMessage)
        {
            if (oShowQuarantineRestoreFinishedEvent != null)
                oShowQuarantineRestoreFinishedEvent(sMessage);
        }

        private void ShowQuarantineDeleteInitEventHandler(string sMessage)
        {
            if (oShowQuarantineDeleteInitEvent != null)
                oShowQuarantineDeleteInitEvent(sMessage);
        }

        private void ShowQuarantineDeleteProgressEventHandler(cProgressArgs oProgressArgs)
        {
            if (oShowQuarantineDeleteProgressEvent != null)
                oShowQuarantineDeleteProgressEvent(oProgressArgs);
        }

        private void ShowQuarantineDeleteFinishedEventHandler(string sMessage)
        {
            if (oShowQuarantineDeleteFinishedEvent != null)
                oShowQuarantineDeleteFinishedEvent(sMessage);
        }

        #endregion

        #region Result load passed on to the engine's listeners (LoadResults)

        private void InitializeScanResultEventHandler(string sMessage)
        {
            if (oInitializeScanResultEvent != null)
                oInitializeScanResultEvent(sMessage);
        }

        private void ScanResultLoadCompleteEventHandler(string sMessage)
        {
            if (oScanResultLoadCompleteEvent != null)
                oScanResultLoadCompleteEvent(sMessage);
        }

        #endregion
    }
}
