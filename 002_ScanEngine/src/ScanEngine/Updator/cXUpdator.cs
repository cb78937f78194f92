/*
 * Checks an update server for new application or signature-database packages, downloads each
 * listed file, verifies it against the expected hash and installs it. The constructor connects to
 * the local spyware database, reads the current database version and builds the query string.
 * CheckForUpdate fetches an INI-style reply and turns it into oListUpdateDetails.
 * StartDownloadUpdates then drives processDownload, which calls DownloadUpdate per entry and
 * finally InstallRequiredUpdates. Incremental installs merge rows into local SQLite databases and
 * collect added and removed keys in the Old_ and New_ collections, which InsertList folds into the
 * serialized signature files. CheckForUpdate must run first, and the Stop and Pause flags steer a
 * running download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Collections.Concurrent;
using System.Net;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ScanEngine.Core;
using ScanEngine.Data;
using ScanEngine.Utils;

namespace ScanEngine.Updator
{
    /// <summary>
    /// One instance holds one update session: the parsed update list, the twelve key collections
    /// and the shared progress object all live in fields, so the methods that follow depend on
    /// earlier calls having filled them.
    /// </summary>
    public class cXUpdator
    {
        #region Declarations

        #region Update details

        /// <summary>
        /// Base address of the version query; CheckForUpdate appends sUpdateParams to it.
        /// </summary>
        private string sUpdateUrl;
        /// <summary>
        /// Rebuilt by GetUpdateParamsBasic from the application id, product name and current
        /// database version on each CheckForUpdate, so the server always sees the version read just
        /// before the request.
        /// </summary>
        private string sUpdateParams;
        /// <summary>
        /// Highest Version in tblVersionInfo of the spyware database, or 0 when that table is
        /// missing or empty; after a database install it is read again and copied to
        /// cGlobal.DATABASE_VERSION.
        /// </summary>
        private uint nCurrentUpdateVersion;
        private string sProductName;
        private string sApplicationId;
        private string sMachineID;
        private int nDaysLeft = 0;
        private string sUpdateParamsAdvanced;
        /// <summary>
        /// Checked before downloading starts, before each file and between buffer reads in
        /// DownloadUpdate; once true, the running download returns DownloadAborted at the next
        /// check.
        /// </summary>
        private bool bStop = false;
        /// <summary>
        /// While true, DownloadUpdate sleeps in 200 ms steps before its request and between chunks;
        /// the file stream stays open during the wait.
        /// </summary>
        private bool bPause = false;
        /// <summary>
        /// Folder for downloaded files; CheckForUpdate creates it if needed and joins each file
        /// name to it.
        /// </summary>
        private string sLocalSavePath;
        /// <summary>
        /// Date text of the current version, or the localized no-updates text when no version row
        /// was found.
        /// </summary>
        private string sCurrentVersionDate;

        #endregion

        #region Utilities & Misc

        /// <summary>
        /// Both counters are reset to 0 for each file in processDownload.
        /// </summary>
        private long l_nSpeedBytesPerSecond = 0;
        private long l_nBytesTransfered = 0;
        /// <summary>
        /// Password handed to every archive extraction, both for full-database archives and for
        /// incremental signature archives.
        /// </summary>
        private string sRarUbsPwd;
        private System.Threading.Thread oUpdateThreadVar;
        /// <summary>
        /// Counts processed files in processDownload; after its increment it is 1-based and serves
        /// as the numerator of the "file n of m" message.
        /// </summary>
        private int nExecutionType;
        private int nLastDisplayedPercentage;
        private static int nVirtualFilesCount = 0;
        /// <summary>
        /// Filled by CheckForUpdate in Secquence order and read by processDownload and
        /// InstallRequiredUpdates; it is cleared at the start of every check, so it only holds the
        /// latest reply.
        /// </summary>
        private List<cUpdateDetails> oListUpdateDetails;
        private int nThreadExistanceTimeout = 0;

        #endregion

        #region Utility classes

        public CUtils oUtils;
        /// <summary>
        /// Opened on the spyware database in the constructor; GetDatabaseVersionDetails and
        /// buildIndex run their queries through this connection.
        /// </summary>
        public cSQliteFunction oSqlFunc;
        public cSerializer oSerializer;
        public cLoadDatabase oLoadDatabase;
        public cUnrarWrapper oUnRar;

        #endregion

        #region Signature Collections for Comparison

        /// <summary>
        /// Old_ collections receive keys that an update removes (filled by InstallExceptions); New_
        /// collections receive keys it adds (filled by GetData). InsertList passes each Old/New
        /// pair of the same type to SerializeAndComapareData, then clears and nulls all of them.
        /// </summary>
        ICollection<ulong> Old_Md5Signatures, Old_FileSignatures, Old_FolderSiganature, Old_FilePaths;
        ICollection<string> Old_Registries, Old_Cookies;
        /// <summary>
        /// Same key kinds as the Old_ set, but for entries being added; ulong for hashed signatures
        /// and paths, string for registry and cookie entries.
        /// </summary>
        ICollection<ulong> New_Md5Signatures, New_FileSignatures, New_FolderSiganature, New_FilePaths;
        ICollection<string> New_Registries, New_Cookies;

        #endregion

        #region eventing Classes

        /// <summary>
        /// A single instance reused by every event invoker and by StartDownloadUpdates; handlers
        /// always receive this same object, so any reference they keep shows the values of the next
        /// event.
        /// </summary>
        public cProgressArgs oUpdateProgressClass;

        #endregion

        #endregion


        #region Properties

        public string CurrentVersionDate { get { return sCurrentVersionDate; } set { sCurrentVersionDate = value; } }
        public string LocalSavePath { get { return sLocalSavePath; } set { sLocalSavePath = value; } }
        public string UpdateUrl { get { return sUpdateUrl; } set { sUpdateUrl = value; } }
        public string UpdateParams { get { return sUpdateParams; } set { sUpdateParams = value; } }
        public uint CurrentUpdateVersion { get { return nCurrentUpdateVersion; } set { nCurrentUpdateVersion = value; } }
        public string ProductName { get { return sProductName; } set { sProductName = value; } }
        public string ApplicationId { get { return sApplicationId; } set { sApplicationId = value; } }
        public string MachineID { get { return sMachineID; } set { sMachineID = value; } }
        public int DaysLeft { get { return nDaysLeft; } set { nDaysLeft = value; } }
        public string UpdateParamsAdvanced { get { return sUpdateParamsAdvanced; } set { sUpdateParamsAdvanced = value; } }
        /// <summary>
        /// Stop and Pause are plain fields read by the download loop, so another thread such as a
        /// UI handler can set them while StartDownloadUpdates runs.
        /// </summary>
        public bool Stop { get { return bStop; } set { bStop = value; } }
        public bool Pause { get { return bPause; } set { bPause = value; } }

        #endregion


        #region Delegates & Events

        public delegate void delUpdateInitalized(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised at the start of CheckForUpdate when its bRaiseEvents argument is true.
        /// </summary>
        public event delUpdateInitalized oShowUpdateInitializedEvent;

        public delegate void delUpdateProgress(cProgressArgs oProgress);
        /// <summary>
        /// Raised for every buffer read during a download and once more after the last read.
        /// </summary>
        public event delUpdateProgress oShowUpdateProgress;

        public delegate void delUpdateTotalInitialized(cProgressArgs oProgress, bool PrintInNewLine);
        /// <summary>
        /// Raised once before the first file is downloaded, with the total set up as 100 and the
        /// progress as 2.
        /// </summary>
        public event delUpdateTotalInitialized oShowUpdateTotalInitializedEvent;

        public delegate void delUpdateTotalProgress(cProgressArgs oProgress);
        /// <summary>
        /// Raised after each file in processDownload, whether or not that file succeeded.
        /// </summary>
        public event delUpdateTotalProgress oShowUpdateTotalProgress;

        public delegate void delUpdateFinished(string sMessage, bool PrintInNewLine, bool bSuccess);
        /// <summary>
        /// Reports the outcome of a check or a download; the third argument is true for success,
        /// including the up-to-date case.
        /// </summary>
        public event delUpdateFinished oShowUpdateFinishedEvent;


        public delegate void delUpdateInstallStatus(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised during installation with per-entry and per-signature-file messages.
        /// </summary>
        public event delUpdateInstallStatus oShowUpdateInstallEvent;

        public delegate void delUpdateUI(int nNumber, cEnums.eDownloadStatus enumStatus);


        #endregion
        #region Constructor

        /// <summary>
        /// Creates the helpers and the key collections, opens the spyware database, and loads
        /// version, URL and save-path settings, so a new instance is ready for CheckForUpdate.
        /// </summary>
        public cXUpdator()
        {
            sRarUbsPwd = string.Empty;
            oListUpdateDetails = new List<cUpdateDetails>();
            oUtils = new CUtils();
            oSqlFunc = new cSQliteFunction();
            oSerializer = new cSerializer();
            oLoadDatabase = new cLoadDatabase();
            oUnRar = new cUnrarWrapper();
            // HashSet gives fast set removal and union in SerializeAndComapareData; List is the
            // other choice and is handled there by sorting and binary search.
            // SerializeAndComapareData reads the same global setting and casts these collections
            // accordingly, so the setting has to stay unchanged for the life of this instance.
            if (cGlobal.eMemoryUsageType.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
            {
                Old_Md5Signatures = new HashSet<ulong>();
                Old_FileSignatures = new HashSet<ulong>();
                Old_FolderSiganature = new HashSet<ulong>();
                Old_FilePaths = new HashSet<ulong>();
                Old_Registries = new HashSet<string>();
                Old_Cookies = new HashSet<string>();
                New_Md5Signatures = new HashSet<ulong>();
                New_FileSignatures = new HashSet<ulong>();
                New_FolderSiganature = new HashSet<ulong>();
                New_FilePaths = new HashSet<ulong>();
                New_Registries = new HashSet<string>();
                New_Cookies = new HashSet<string>();
            }
            else
            {
                Old_Md5Signatures = new List<ulong>();
                Old_FileSignatures = new List<ulong>();
                Old_FolderSiganature = new List<ulong>();
                Old_FilePaths = new List<ulong>();
                Old_Registries = new List<string>();
                Old_Cookies = new List<string>();
                New_Md5Signatures = new List<ulong>();
                New_FileSignatures = new List<ulong>();
                New_FolderSiganature = new List<ulong>();
                New_FilePaths = new List<ulong>();
                New_Registries = new List<string>();
                New_Cookies = new List<string>();
            }

            // The connection has to exist before GetDatabaseVersionDetails below, because that
            // method queries tblVersionInfo through oSqlFunc.
            oSqlFunc.CreateConnection(cEnums.eDbType.Spyware.DBFileNameValueOf(), true, false);
            sApplicationId = oUtils.GetApplicationVersion();
            sProductName = oUtils.GetShortProductName();
            sUpdateUrl = oUtils.GetUpdateUrl();
            // Passing the fields themselves as out arguments means the method writes straight into
            // nCurrentUpdateVersion and sCurrentVersionDate.
            GetDatabaseVersionDetails(out nCurrentUpdateVersion, out sCurrentVersionDate);
            // Publishes the version and date globally so other parts of the program can read them
            // without this instance.
            cGlobal.DATABASE_VERSION = nCurrentUpdateVersion;
            cGlobal.DATABASE_DATE = sCurrentVersionDate;
            // Built here so the properties are valid at once; CheckForUpdate rebuilds it before
            // every request.
            sUpdateParams = oUtils.GetUpdateParamsBasic(sApplicationId, sProductName, nCurrentUpdateVersion);
            sLocalSavePath = oUtils.GetUpdatePath();
            // Stored once and reused for every archive extraction in this instance.
            sRarUbsPwd = "<ARCHIVE_PASSWORD>";
            bPause = false;
            bStop = false;
        }



        #region Get & Check

        /// <summary>
        /// Sets nVersion to 0 and the date to the no-updates text, then overwrites them from
        /// tblVersionInfo when it exists and holds a positive maximum Version. Errors are logged
        /// and leave whatever the outputs held at that point.
        /// </summary>
        public bool GetDatabaseVersionDetails(out uint nVersion, out string sDatabasedate)
        {
            bool ReturnValue = false;
            nVersion = 0;
            // Default date text when the table is missing, holds only version 0, lacks the row, or
            // the query fails.
            sDatabasedate = cResourceManager.LoadString("strBuiltOnFirstNoUpdates");
            try
            {
                // When the table does not exist, nVersion stays 0, so the update request reports
                // version 0.
                if (oSqlFunc.doesTableExist("tblVersionInfo"))
                {
                    nVersion = oSqlFunc.getMax("tblVersionInfo", "Version");
                    // A maximum of 0 skips the date lookup and keeps the default text.
                    if (nVersion > 0)
                    {
                        // Every shown caller passes the field nCurrentUpdateVersion itself as
                        // nVersion, so the out parameter aliases it and the field already holds
                        // the maximum just read; for example, a maximum of 120 gives the query
                        // "Version = 120".
                        DataSet dtReader = oSqlFunc.SelectData("Select * from tblVersionInfo where Version = " + nCurrentUpdateVersion);
                        // The date is only taken when the query returned a table with at least one
                        // row; otherwise the default text stays.
                        if (dtReader.Tables.Count > 0 && dtReader.Tables[0].Rows.Count > 0)
                        {
                            sDatabasedate = dtReader.Tables[0].Rows[0]["DatabaseDate"].ToString();
                        }
                        dtReader.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; for example, if getMax succeeded but the select failed,
                // the version is set while the date keeps its default.
                oUtils.WriteToFile(String.Format("Function GetDatabaseVersionDetails [ Class : {0} ] --> Error = {1}", this, ex.Message));
            }
            return ReturnValue;
        }

        /// <summary>
        /// Convenience overload that always raises the check events.
        /// </summary>
        public cEnums.eUpdateStatus CheckForUpdate()
        {
            return CheckForUpdate(true);
        }

        /// <summary>
        /// Asks the server for pending updates and fills oListUpdateDetails. Returns
        /// ConnectionError on network or parse failure, UptoDate when nothing is listed, and
        /// otherwise an available status chosen from the first entry. Events are raised only when
        /// bRaiseEvents is true.
        /// </summary>
        public cEnums.eUpdateStatus CheckForUpdate(bool bRaiseEvents)
        {
            try
            {
                if (oShowUpdateInitializedEvent != null && bRaiseEvents)
                {
                    oShowUpdateInitializedEvent(cResourceManager.LoadString("FetchingVersionInfo"), true);
                }
                // Clearing first keeps repeated checks from appending the same files twice.
                oListUpdateDetails.Clear();
                // Re-read because an earlier install on this instance may have raised the database
                // version.
                GetDatabaseVersionDetails(out nCurrentUpdateVersion, out sCurrentVersionDate);
                sUpdateParams = oUtils.GetUpdateParamsBasic(sApplicationId, sProductName, nCurrentUpdateVersion);
                string PageContent = string.Empty;
                // DownloadWebPage logs the failure itself; here it becomes ConnectionError and,
                // when events are wanted, a failed finished event.
                if (!DownloadWebPage(sUpdateUrl + sUpdateParams, out PageContent))
                {
                    if (oShowUpdateFinishedEvent != null && bRaiseEvents)
                    {
                        oShowUpdateFinishedEvent(cResourceManager.LoadString("NetworkError"), true, false);
                    }
                    return cEnums.eUpdateStatus.ConnectionError;
                }

                // The reply is written to a file because IniReadValue reads values from a file
                // path. It is lowercased first, so every value read back, including URLs, file
                // names and hashes, is lowercase; CheckDownloadedUpdate lowercases both sides of
                // the hash comparison to match.
                string sIniFilePath = Path.Combine(oUtils.getAppDataApplicationPath(), "VersionInfo.shub");
                // FileMode.Create replaces the reply saved by any earlier check.
                FileStream oFileWriter = new FileStream(sIniFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                StreamWriter oStreamWriter = new StreamWriter(oFileWriter);
                oStreamWriter.Write(PageContent.ToLower());
                oStreamWriter.Close();
                oFileWriter.Close();

                // A Count key in the UpdateDetails section marks the single-file format, described
                // by Url, Size and Sha1. Otherwise settings/total_count gives the number of
                // entries, each with numbered keys; for example, total_count 2 reads keys "1",
                // "_size1", "_type1", "_sha1", then "2", "_size2" and so on.
                if (!string.IsNullOrEmpty(cWin32APIs.IniReadValue("UpdateDetails", "Count", sIniFilePath)))
                {
                    cUpdateDetails oUpdateDetails = new cUpdateDetails();
                    oUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue("UpdateDetails", "Url", sIniFilePath);
                    // A Size value that is not a number makes Convert.ToInt32 throw, and the outer
                    // catch turns that into ConnectionError.
                    oUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("UpdateDetails", "Size", sIniFilePath));
                    oUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("UpdateDetails", "Sha1", sIniFilePath));
                    //default set to application
                    oUpdateDetails.UpdateType = (int)cEnums.eUpdateType.Application;
                    // The single-file format always becomes one Application entry with sequence 1,
                    // so the check reports NewAppUpdateAvailable.
                    oUpdateDetails.Secquence = 1;
                    // The local name is the text after the last '/'; for example,
                    // ".../files/db_120.rar" gives "db_120.rar". With no '/' in the URL,
                    // LastIndexOf returns -1 and the whole URL becomes the name.
                    string sFileName = oUpdateDetails.UpdateUrl.Substring(oUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);
                    // Created here so that later FileStream and extraction calls have an existing
                    // folder.
                    if (!Directory.Exists(sLocalSavePath))
                    {
                        Directory.CreateDirectory(sLocalSavePath);
                    }
                    oUpdateDetails.LocalDownloadPath = Path.Combine(sLocalSavePath, sFileName);
                    oUpdateDetails.UpdateName = sFileName;
                    oListUpdateDetails.Add(oUpdateDetails);
                    oUpdateDetails = null;
                }
                else
                {
                    int nCount = 0;
                    // A missing or non-numeric total_count leaves nCount at 0, which is treated as
                    // up to date.
                    int.TryParse(cWin32APIs.IniReadValue("settings", "total_count", sIniFilePath), out nCount);
                    if (nCount > 0)
                    {
                        for (int nIndex = 0; nIndex < nCount; nIndex++)
                        {
                            // Keys are 1-based, so loop index 0 reads the entries ending in "1".
                            int nSecence = nIndex + 1;
                            cUpdateDetails oUpdateFileDetails = new cUpdateDetails();
                            oUpdateFileDetails.UpdateUrl = cWin32APIs.IniReadValue("UpdateDetails", nSecence.ToString(), sIniFilePath);
                            // For example, the third entry reads "_size3" and "_type3"; its type
                            // value decides later whether it is installed as application, full
                            // database or incremental archive.
                            oUpdateFileDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("UpdateDetails", "_size" + nSecence, sIniFilePath));
                            oUpdateFileDetails.UpdateType = Convert.ToInt32(cWin32APIs.IniReadValue("UpdateDetails", "_type" + nSecence, sIniFilePath));
                            oUpdateFileDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("UpdateDetails", "_sha" + nSecence, sIniFilePath));
                            oUpdateFileDetails.Secquence = nSecence;
                            string sFileName = string.Empty;
                            // Same naming rule as the single-file case: the text after the last
                            // '/' of this entry's URL.
                            sFileName = oUpdateFileDetails.UpdateUrl.Substring(oUpdateFileDetails.UpdateUrl.LastIndexOf("/") + 1);
                            if (!Directory.Exists(sLocalSavePath))
                            {
                                Directory.CreateDirectory(sLocalSavePath);
                            }
                            oUpdateFileDetails.LocalDownloadPath = Path.Combine(sLocalSavePath, sFileName);
                            oUpdateFileDetails.UpdateName = sFileName;
                            oListUpdateDetails.Add(oUpdateFileDetails);
                            oUpdateFileDetails = null;
                        }
                    }
                    else
                    {
                        // No entries means the local version is current; the finished event
                        // reports success.
                        if (oShowUpdateFinishedEvent != null && bRaiseEvents)
                        {
                            oShowUpdateFinishedEvent(cResourceManager.LoadString("UpToDateVersionInfo"), true, true);
                        }
                        return cEnums.eUpdateStatus.UptoDate;
                    }
                }

                // The status depends only on the first entry; for example, an Application entry
                // first gives NewAppUpdateAvailable even when database entries follow it.
                if (oListUpdateDetails.Count > 0)
                {
                    if (oListUpdateDetails[0].UpdateType == (int)cEnums.eUpdateType.Application)
                    {
                        return cEnums.eUpdateStatus.NewAppUpdateAvailable;
                    }
                    else
                    {
                        return cEnums.eUpdateStatus.NewUpdateAvailable;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while parsing or writing the reply is logged and reported as
                // ConnectionError, with no finished event.
                oUtils.WriteToFile("Function CheckForUpdate :" + ex.Message);
                return cEnums.eUpdateStatus.ConnectionError;
            }
            return cEnums.eUpdateStatus.ConnectionError;
        }

        #endregion

        #region Downloading & Installing Updates

        /// <summary>
        /// Start Download process
        /// </summary>
        public void StartDownloadUpdates()
        {
            // processDownload reads CustomMessage from this object when it aborts at once, so it
            // has to exist before that call.
            if (oUpdateProgressClass == null)
            {
                oUpdateProgressClass = new cProgressArgs();
            }
            bool bSuccess = false;
            // Download and installation run to completion on the calling thread, so this call
            // blocks until both are done.
            cEnums.eDownloadStatus enumReturnVal = processDownload();
            if (oUpdateProgressClass == null)
            {
                oUpdateProgressClass = new cProgressArgs();
            }
            // Turns the status into a localized message; only DownloadSucessFull sets bSuccess. A
            // status not listed here keeps the message left by the last progress event.
            switch (enumReturnVal)
            {
                case cEnums.eDownloadStatus.DownloadSucessFull:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("UpdateDownloadSuccess");
                    bSuccess = true;
                    break;
                case cEnums.eDownloadStatus.DownloadError:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("DownloadFailed");
                    break;
                case cEnums.eDownloadStatus.PartialDownload:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("PartialDownloadFailed");
                    break;
                case cEnums.eDownloadStatus.DownloadAborted:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("UpdateAborted");
                    break;
                case cEnums.eDownloadStatus.InstallError:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("installationMessage");
                    break;
                case cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace:
                    oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strLowdiskspaceUpdate");
                    break;
            }
            // The finished event always asks for a new line, whatever the outcome.
            oUpdateProgressClass.PrintOnNewLine = true;
            if (oShowUpdateFinishedEvent != null)
            {
                oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, oUpdateProgressClass.PrintOnNewLine, bSuccess);
            }
        }

        /// <summary>
        /// Based on previous update it will 
        /// process updates to get the latest
        /// </summary>
        /// <returns>Enum based success/faliure </returns>
        private cEnums.eDownloadStatus processDownload()
        {
            // Starts as success; only a hash mismatch after a download changes it to
            // PartialDownload, while every other failure returns at once.
            cEnums.eDownloadStatus enumReturnVal = cEnums.eDownloadStatus.DownloadSucessFull;
            try
            {
                // On abort the finished event is raised here with the current message, and
                // StartDownloadUpdates raises it again with the aborted message.
                if (bStop)
                {
                    if (oShowUpdateFinishedEvent != null)
                    {
                        oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, true, true);
                    }
                    return cEnums.eDownloadStatus.DownloadAborted;
                }
                // The space check is done on the root of the drive that holds the application data
                // folder, for example "C:\" for a folder on drive C.
                if (!cWin32APIs.IsMinDiskAvalaible(System.IO.Directory.GetDirectoryRoot(oUtils.getAppDataApplicationPath())))
                {
                    return cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace;
                }
                // Reading entry 0 requires a non-empty list, so CheckForUpdate must have reported
                // an available update; with an empty list this throws and the catch returns
                // DownloadError.
                ShowUpdateInitializedProgressEvent(string.Format(cResourceManager.LoadString("TotalUpdateDownloading"), 1, oListUpdateDetails.Count), oListUpdateDetails[0].UpdateName, 100, 2, true);
                nExecutionType = 0;
                // Files are handled in list order, and one non-success download status stops the
                // whole run before any install.
                for (int nRow = 0; nRow < oListUpdateDetails.Count; nRow++)
                {
                    if (bStop)
                    {
                        if (oShowUpdateFinishedEvent != null)
                        {
                            oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, true, true);
                        }
                        return cEnums.eDownloadStatus.DownloadAborted;
                    }
                    // Becomes 1 for the first file, 2 for the second, and so on, feeding "file n
                    // of m" messages.
                    nExecutionType += 1;
                    l_nBytesTransfered = 0;
                    l_nSpeedBytesPerSecond = 0;

                    cEnums.eDownloadStatus enumLocalReturnVal = cEnums.eDownloadStatus.DownloadError;
                    string sDownloadUrl = oListUpdateDetails[nRow].UpdateUrl;
                    int nDownloadedSize = 0;
                    // A file already on disk whose hash matches is not fetched again, so a rerun
                    // after an interrupted session only downloads the files still missing or
                    // damaged.
                    if (!CheckDownloadedUpdate(oListUpdateDetails[nRow]))
                    {
                        enumLocalReturnVal = DownloadUpdate(sDownloadUrl, oListUpdateDetails[nRow].LocalDownloadPath, ref nDownloadedSize, oListUpdateDetails[nRow].UpdateName, oListUpdateDetails[nRow]);
                    }
                    else
                    {
                        // A skipped download counts as complete at its listed size, which
                        // satisfies the size check in InstallRequiredUpdates.
                        nDownloadedSize = oListUpdateDetails[nRow].TotalSize;
                        enumLocalReturnVal = cEnums.eDownloadStatus.DownloadSucessFull;
                    }
                    // Reported after each file, before its result is checked, so the total count
                    // advances even for a failed file.
                    ShowUpdateTotalProgressEvent(string.Format(cResourceManager.LoadString("strTotalDownloadedFiles"), nExecutionType, oListUpdateDetails.Count), oListUpdateDetails[nRow].UpdateName, oListUpdateDetails.Count, nExecutionType, true);
                    if (enumLocalReturnVal.Equals(cEnums.eDownloadStatus.DownloadSucessFull))
                    {
                        // The hash is checked again after downloading, because DownloadUpdate
                        // reports success as soon as the stream ends.
                        if (CheckDownloadedUpdate(oListUpdateDetails[nRow]))
                        {
                            // Only a verified file gets DownloadedSize, and InstallRequiredUpdates
                            // compares it with TotalSize before installing.
                            oListUpdateDetails[nRow].DownloadedSize = nDownloadedSize;
                        }
                        else
                        {
                            // break leaves the loop but not the method: InstallRequiredUpdates
                            // still runs, and if it succeeds the PartialDownload status is what is
                            // returned.
                            enumReturnVal = cEnums.eDownloadStatus.PartialDownload;
                            break;
                        }
                        continue;
                    }
                    else
                    {
                        // Any other non-success result, such as DownloadError or DownloadAborted,
                        // is returned without installing anything.
                        return enumLocalReturnVal;
                    }
                }
                // Installation starts only after every listed file was handled; a failed install
                // reports InstallError regardless of the download result.
                if (!InstallRequiredUpdates())
                {
                    return cEnums.eDownloadStatus.InstallError;
                }
                return enumReturnVal;
            }
            catch (Exception ex)
            {
                // Unexpected exceptions, including the empty-list case above, become
                // DownloadError.
                oUtils.WriteToFile("Function ProcessDownload :" + ex.Message);
                return cEnums.eDownloadStatus.DownloadError;
            }
        }

        /// <summary>
        /// Returns true only when the local file exists and the value from oUtils.getSha128 equals
        /// UpdateSha1, ignoring case. A missing file gives false; a null UpdateSha1 or an
        /// unreadable file throws, is logged and also gives false.
        /// </summary>
        public bool CheckDownloadedUpdate(cUpdateDetails oCurrentUpdateFile)
        {
            bool bSuccess = false;
            try
            {
                if (File.Exists(oCurrentUpdateFile.LocalDownloadPath))
                {
                    //check using SHA1
                    if (oUtils.getSha128(oCurrentUpdateFile.LocalDownloadPath).ToLower() == oCurrentUpdateFile.UpdateSha1.ToLower())
                    {
                        bSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function CheckDownloadedUpdate :" + ex.Message);
            }
            return bSuccess;
        }

        /// <summary>
        /// This is the actual download method 
        /// </summary>
        private cEnums.eDownloadStatus DownloadUpdate(string sURL, string sPath, ref int nDownloadedSize, string sFileName, cUpdateDetails oCUrrentUpdateFile)
        {
            // Waits out a pause before any network activity, then honours a stop request that came
            // during the pause.
            while (bPause)
            {
                System.Threading.Thread.Sleep(200);
            }
            if (bStop)
            {
                return cEnums.eDownloadStatus.DownloadAborted;
            }

            Stream strResponse = null;
            Stream strLocal = null;
            HttpWebResponse sResponse = null;

            using (WebClient wcDownload = new WebClient())
            {
                try
                {
                    // The server is contacted twice: this request only supplies ContentLength for
                    // the progress figures, and the WebClient below reads the body. Both go
                    // through the configured proxy.
                    HttpWebRequest myWebRequest = (HttpWebRequest)HttpWebRequest.Create(sURL);
                    myWebRequest.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                    sResponse = (HttpWebResponse)myWebRequest.GetResponse();
                    // ContentLength is -1 when the server does not send it, which makes the
                    // percentage and size figures below negative.
                    long lFileSize = sResponse.ContentLength;
                    wcDownload.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                    strResponse = wcDownload.OpenRead(sURL);
                    // FileMode.Create truncates any earlier partial file, so a file is always
                    // downloaded from its first byte.
                    strLocal = new FileStream(sPath, FileMode.Create, FileAccess.Write, FileShare.None);
                    int iByteSize = 0;
                    double dTotalDownloadedBytes = 0;
                    double dCurrentProgress = 0;
                    // Reads in 16 KB chunks; each chunk triggers one progress event.
                    byte[] downBuffer = new byte[4096 * 4];
                    while ((iByteSize = strResponse.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        while (bPause)
                        {
                            System.Threading.Thread.Sleep(200);
                        }
                        // Returning here runs the finally block, which closes the streams and
                        // leaves a partial file; CheckDownloadedUpdate later rejects it by hash.
                        if (bStop)
                        {
                            return cEnums.eDownloadStatus.DownloadAborted;
                        }
                        // Progress is computed before the current chunk is added, so the first
                        // event shows 0 and each later one trails by one chunk. For example, with
                        // a 2,048,000-byte file and 1,024,000 bytes already counted, 1,024,000 *
                        // (100.0 / 2,048,000) gives 50.0.
                        if (dTotalDownloadedBytes > 0)
                        {
                            dCurrentProgress = Math.Round((double)(nDownloadedSize * (100.0 / lFileSize)), 1);
                        }
                        if (oShowUpdateProgress != null)
                        {
                            // The message resource depends on the entry type; maxCount and
                            // progress are passed as whole kilobytes, for example a 2,048,000-byte
                            // file as 2000.
                            ShowUpdateProgressEvent(string.Format(cResourceManager.LoadString(oCUrrentUpdateFile.UpdateType == (int)cEnums.eUpdateType.Application ? "ApplicationDownloading" : "UpdateDownloading"), Math.Round((double)(dTotalDownloadedBytes / 1024.0), 1), Math.Round((double)(lFileSize / 1024.0), 1), dCurrentProgress), sURL, Convert.ToInt32(Math.Round((double)(lFileSize / 1024.0), 1)), Convert.ToInt32(Math.Round((double)(dTotalDownloadedBytes / 1024.0), 1)), false);
                        }
                        strLocal.Write(downBuffer, 0, iByteSize);
                        dTotalDownloadedBytes += iByteSize;
                        nDownloadedSize += iByteSize;
                    }

                    // One more event after the loop reports the final count, which reaches 100%
                    // when the body length equals ContentLength; it always uses the database
                    // resource text.
                    if (oShowUpdateProgress != null)
                    {
                        dCurrentProgress = Math.Round((double)(nDownloadedSize * (100.0 / lFileSize)), 1);
                        ShowUpdateProgressEvent(string.Format(cResourceManager.LoadString("UpdateDownloading"), Math.Round((double)(dTotalDownloadedBytes / 1024.0), 1), Math.Round((double)(lFileSize / 1024.0), 1), dCurrentProgress), sURL, Convert.ToInt32(Math.Round((double)(lFileSize / 1024.0), 1)), Convert.ToInt32(Math.Round((double)(dTotalDownloadedBytes / 1024.0), 1)), false);
                    }
                }
                catch (Exception ex)
                {
                    // Network or file errors are logged and become DownloadError; any bytes
                    // written so far stay on disk.
                    oUtils.WriteToFile(String.Format("Function DownloadUpdate [ Class : {0} ] --> Error = {1}", this, ex.Message));
                    return cEnums.eDownloadStatus.DownloadError;
                }
                finally
                {
                    // Closes the response, the download stream and the local file on every exit
                    // path, including the stop return inside the loop.
                    if (sResponse != null)
                    {
                        sResponse.Close();
                    }
                    if (strResponse != null)
                    {
                        strResponse.Close();
                    }
                    if (strLocal != null)
                    {
                        strLocal.Close();
                    }
                }
            }
            // Success only means the stream ended without error; processDownload checks the hash
            // afterwards.
            return cEnums.eDownloadStatus.DownloadSucessFull;
        }

        /// <summary>
        /// Returns true with the response body, or false with PageContent set to the exception
        /// message, which is also logged together with the URL.
        /// </summary>
        public bool DownloadWebPage(string Url, out string PageContent)
        {
            PageContent = string.Empty;
            try
            {
                HttpWebRequest myWebRequest = (HttpWebRequest)HttpWebRequest.Create(Url);
                myWebRequest.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                WebResponse myWebResponse = myWebRequest.GetResponse();
                Stream strResStream = myWebResponse.GetResponseStream();
                StreamReader strReader = new StreamReader(strResStream);
                PageContent = strReader.ReadToEnd();
                strReader.Close();
                strResStream.Close();
                myWebResponse.Close();
                return true;
            }
            catch (Exception ex)
            {
                PageContent = ex.Message;
                oUtils.WriteToFile("Function DownloadWebPage :" + Url + "\r\n" + PageContent);
                return false;
            }
        }
        #endregion

        #region Installation process
        /// <summary>
        /// Installs each downloaded entry in list order: it launches application installers,
        /// replaces the database for full-database entries, and merges incremental archives into
        /// the local databases. It then serializes the key changes through InsertList when any
        /// database part was installed. Any exception gives false.
        /// </summary>
        internal bool InstallRequiredUpdates()
        {
            try
            {
                bool bDbUpdated = false;
                foreach (cUpdateDetails oType in oListUpdateDetails)
                {
                    // The first entry whose downloaded size differs from the listed size stops the
                    // loop; entries after it are not installed, but buildIndex and the version
                    // refresh below still run.
                    if (oType.TotalSize != oType.DownloadedSize)
                    {
                        oUtils.WriteToFile("FIle to be updated {0} size is not matching" + oType.UpdateName);
                        break;
                    }
                    if (oShowUpdateInstallEvent != null)
                    {
                        oShowUpdateInstallEvent(String.Format(cResourceManager.LoadString(oType.UpdateType == (int)cEnums.eUpdateType.Application ? "UpdatingApplication" : "InstallingDatabase"), oType.Secquence, oListUpdateDetails.Count), true);
                    }
                    // The installer runs on its own thread while the WinForms application is asked
                    // to exit.
                    if (oType.UpdateType == (int)cEnums.eUpdateType.Application)
                    {
                        Thread oThreadAppInstall = new Thread(this.InstallApplicationUpdate);
                        oThreadAppInstall.Start(oType);
                        Application.Exit();
                    }
                    else if (oType.UpdateType == (int)cEnums.eUpdateType.Database)
                    {
                        //complete update just replace database files 
                        bDbUpdated = InstallCompleteDatabase(oType);
                    }
                    else
                    {
                        // The extraction folder is the download path without its extension; for
                        // example, "D:\Upd\sig_121.rar" gives folder "D:\Upd\sig_121" and database
                        // file "sig_121.usdb". A path without any '.' makes Substring throw, and
                        // the catch returns false.
                        string sDownloadFolder = oType.LocalDownloadPath.Substring(0, oType.LocalDownloadPath.LastIndexOf("."));
                        string sSigDb = Path.GetFileNameWithoutExtension(oType.UpdateName) + ".usdb";
                        // An extracted database left by an earlier attempt is deleted first, so
                        // the one in the archive is the one opened.
                        if (File.Exists(Path.Combine(sDownloadFolder, sSigDb)))
                        {
                            File.Delete(Path.Combine(sDownloadFolder, sSigDb));
                        }
                        // A failed extraction stops the whole install at once, and processDownload
                        // reports InstallError.
                        if (!oUnRar.ExtractArchive(oType.LocalDownloadPath, sDownloadFolder, sRarUbsPwd))
                        {
                            bDbUpdated = false;
                            return false;
                        }
                        ///insert all data & delete if required
                        cSQliteFunction oUpdateDbHandler = new cSQliteFunction();
                        oUpdateDbHandler.CreateConnection(sDownloadFolder, sSigDb, false, false);
                        // When the count is positive, the archive carries registry changes. Its
                        // uninstall rows go into the local uninstall-registry database through
                        // InstallChanges, and for each signature kind the keys are added to the
                        // local database of that kind and to the matching New_ collection through
                        // GetData.
                        if (oUpdateDbHandler.getCount(cEnums.eDownloadData.Registry.ToString().ToLower(), cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), " 1 = 1 ") > 0)
                        {
                            //registires modification are there
                            InstallChanges("Select MalwareKey, Extra from tbl" + cEnums.DBFORMAT, cEnums.DBFORMAT, cEnums.eDbType.BothUnInstallReg.DBFileNameValueOf(), sDownloadFolder, sSigDb);
                            GetData<string>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblcookies)) Union Select Key, Extra from tblcookies", cEnums.eDbType.Cookies, sDownloadFolder, sSigDb, ref New_Cookies);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfilepath)) Union Select Key, Extra from tblfilepath", cEnums.eDbType.FilePaths, sDownloadFolder, sSigDb, ref New_FilePaths);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblmd5)) Union Select Key, Extra from tblmd5", cEnums.eDbType.Md5, sDownloadFolder, sSigDb, ref New_Md5Signatures);
                            GetData<string>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblregistry)) Union Select Key, Extra from tblregistry", cEnums.eDbType.Registry, sDownloadFolder, sSigDb, ref New_Registries);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfilesignature)) Union Select Key, Extra from tblfilesignature", cEnums.eDbType.FileSignature, sDownloadFolder, sSigDb, ref New_FileSignatures);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfolder)) Union Select Key, Extra from tblfolder", cEnums.eDbType.Folders, sDownloadFolder, sSigDb, ref New_FolderSiganature);
                            bDbUpdated = true;
                        }
                        // On this branch, keys of each kind are first removed from the local
                        // databases and recorded in the Old_ collections through
                        // InstallExceptions; then the same additions as the branch above are
                        // applied.
                        if (oUpdateDbHandler.getCount(cEnums.eDownloadData.Whitelist.ToString().ToLower(), cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), " 1 = 2 ") > 0)
                        {
                            InstallExceptions("Select Key, Extra from tblcookies", cEnums.eDbType.Cookies, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_Cookies);
                            InstallExceptions("Select Key, Extra from tblfilepath", cEnums.eDbType.FilePaths, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_FilePaths);
                            InstallExceptions("Select Key, Extra from tblmd5", cEnums.eDbType.Md5, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_Md5Signatures);
                            InstallExceptions("Select Key, Extra from tblregistry", cEnums.eDbType.Registry, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_Registries);
                            InstallExceptions("Select Key, Extra from tblfilesignature", cEnums.eDbType.FileSignature, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_FileSignatures);
                            InstallExceptions("Select Key, Extra from tblfolder", cEnums.eDbType.Folders, cEnums.eDownloadData.UninstallRegistry.DTNameValueOf(), sDownloadFolder, sSigDb, ref Old_FolderSiganature);
                            GetData<string>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblcookies)) Union Select Key, Extra from tblcookies", cEnums.eDbType.Cookies, sDownloadFolder, sSigDb, ref New_Cookies);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfilepath)) Union Select Key, Extra from tblfilepath", cEnums.eDbType.FilePaths, sDownloadFolder, sSigDb, ref New_FilePaths);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblmd5)) Union Select Key, Extra from tblmd5", cEnums.eDbType.Md5, sDownloadFolder, sSigDb, ref New_Md5Signatures);
                            GetData<string>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblregistry)) Union Select Key, Extra from tblregistry", cEnums.eDbType.Registry, sDownloadFolder, sSigDb, ref New_Registries);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfilesignature)) Union Select Key, Extra from tblfilesignature", cEnums.eDbType.FileSignature, sDownloadFolder, sSigDb, ref New_FileSignatures);
                            GetData<ulong>("Select Key, Extra from tblUninstallRegistry where UNInstallerKey like (select UNInstallerKey from tblUninstallRegistry where MalwareKey in (Select distinct MalwareKey from tblfolder)) Union Select Key, Extra from tblfolder", cEnums.eDbType.Folders, sDownloadFolder, sSigDb, ref New_FolderSiganature);
                        }
                        ///update db version 
                        DataSet dsCurrVerInfo = oUpdateDbHandler.SelectData("select UpdateIdentifier, Version from tblCurrentVersion");
                        if (dsCurrVerInfo.Tables[0].Rows.Count > 0)
                        {
                            ///update current version 
                            oUpdateDbHandler.CreateConnection(cEnums.eDbType.Spyware.DBFileNameValueOf(), true, false);
                            oUpdateDbHandler.deleteData("update tblCurrentVersion set UpdateIdentifier = " + dsCurrVerInfo.Tables[0].Rows[0][0].ToString() + ", Version = " + dsCurrVerInfo.Tables[0].Rows[0][1].ToString());
                        }

                        // Only the extracted folder is removed; the downloaded archive stays in
                        // the save folder, where CheckDownloadedUpdate can find it on a later run.
                        if (Directory.Exists(sDownloadFolder))
                        {
                            Directory.Delete(sDownloadFolder, true);
                        }
                        dsCurrVerInfo.Dispose();
                        bDbUpdated = true;
                    }
                }
                // Runs after every install pass, whether or not a database entry was installed.
                buildIndex();
                if (bDbUpdated)
                {
                    // Version and date are re-read so the globals and the next CheckForUpdate
                    // reflect the installed update.
                    GetDatabaseVersionDetails(out nCurrentUpdateVersion, out sCurrentVersionDate);
                    cGlobal.DATABASE_VERSION = nCurrentUpdateVersion;
                    cGlobal.DATABASE_DATE = sCurrentVersionDate;
                    // InsertList's result becomes the result of the install, so a serialization
                    // failure is reported as an install error.
                    return InsertList();
                }
                // Reached when no database entry was installed; in that case the result is false.
                return bDbUpdated;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function InstallRequiredUpdates :" + ex.Message);
                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Builds one statement text and hands it to deleteData on the spyware database connection;
        /// any failure is logged and swallowed so installation continues.
        /// </summary>
        public void buildIndex()
        {
            try
            {
                //delete idex first
                StringBuilder oIndexQueryAccess = new StringBuilder();
                oIndexQueryAccess.Append("DROP  PROCEDURE sp_delete_indexes ");
                oIndexQueryAccess.Append("SP_PKEYS tblcookies ");
                oIndexQueryAccess.Append("SP_PKEYS tblfilesignature ");
                oIndexQueryAccess.Append("SP_PKEYS tblFolder ");
                oIndexQueryAccess.Append("SP_PKEYS tblMd5 ");
                oIndexQueryAccess.Append("SP_PKEYS tblPath ");
                oIndexQueryAccess.Append("SP_PKEYS tblregistry ");
                oSqlFunc.deleteData(oIndexQueryAccess.ToString());
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function buildIndex :" + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern with newline separators; errors are logged and not rethrown.
        /// </summary>
        public void CreateIndexIfNotExists()
        {
            try
            {
                StringBuilder oIndexQuery = new StringBuilder();
                oIndexQuery.Append("CREATE PROCEDURE sp_delete_indexes\n");
                oIndexQuery.Append("SP_PKEYS tblcookies\n");
                oIndexQuery.Append("SP_PKEYS tblfilesignature\n");
                oIndexQuery.Append("SP_PKEYS tblFolder\n");
                oIndexQuery.Append("SP_PKEYS tblMd5\n");
                oIndexQuery.Append("SP_PKEYS tblPath\n");
                oIndexQuery.Append("SP_PKEYS tblregistry\n");

                oSqlFunc.deleteData(oIndexQuery.ToString());
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function CreateIndexIfNotExists :" + ex.Message);
            }
        }
        #endregion

        #region Install directly after download
        /// <summary>
        /// Thread entry point, so the argument arrives as object and is cast to cUpdateDetails. It
        /// starts the downloaded executable with "/autorun"; on Windows major version 6 or later it
        /// uses the "runas" verb, which asks for elevation. Errors, including a refused elevation
        /// prompt, are logged.
        /// </summary>
        public void InstallApplicationUpdate(object oDetails)
        {
            try
            {
                // A non-cUpdateDetails argument throws InvalidCastException, which the catch logs.
                cUpdateDetails oRequiredUpdate = (cUpdateDetails)oDetails;
                bool bExitApplication = false;
                string sExecutablePath = string.Empty;
                string sCmdArguments = string.Empty;
                sExecutablePath = oRequiredUpdate.LocalDownloadPath;
                sCmdArguments = "/autorun";
                Process myUpdateProcess = new Process();
                myUpdateProcess.StartInfo.FileName = sExecutablePath;
                myUpdateProcess.StartInfo.Arguments = sCmdArguments;
                if (Environment.OSVersion.Version.Major > 5)
                {
                    myUpdateProcess.StartInfo.Verb = "runas";
                }
                myUpdateProcess.Start();
                if (bExitApplication)
                {
                    myUpdateProcess.WaitForExit();
                    myUpdateProcess.Dispose();
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(String.Format("Function InstallApplicationUpdate [ Class : {0} ] --> Error = {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Extracts a full-database archive into the database folder, deletes *.key files there and
        /// renames each extracted .usdb file to SecBase_Spyware.db3, unless its name starts with
        /// "VersionDB". Returns false when extraction fails or an exception escapes.
        /// </summary>
        public bool InstallCompleteDatabase(cUpdateDetails oCompleteDbDetails)
        {
            try
            {
                //unrar file 
                string sFile = oCompleteDbDetails.LocalDownloadPath;
                // Extraction goes straight into the live database folder, replacing files of the
                // same name.
                string sExtractPath = oUtils.GetDatabasePath();
                if (File.Exists(sFile))
                {
                    if (oUnRar.ExtractArchive(sFile, sExtractPath, sRarUbsPwd))
                    {
                        //delete key files
                        foreach (string sFileName in Directory.GetFiles(sExtractPath, "*.key"))
                        {
                            File.Delete(sFileName);
                        }
                        //change usdb to .db so that install will have  complete database replacement
                        foreach (string sDbFile in Directory.GetFiles(sExtractPath, "*.usdb"))
                        {
                            try
                            {
                                // Every other .usdb file is renamed to the same target, so with
                                // several of them each replaces the previous and the last one
                                // processed remains.
                                if (!Path.GetFileNameWithoutExtension(sDbFile).StartsWith("VersionDB"))
                                {
                                    string sNewFileName = Path.Combine(sExtractPath, "SecBase_Spyware.db3");
                                    if (File.Exists(sNewFileName))
                                    {
                                        File.Delete(sNewFileName);
                                    }
                                    // The existing target is deleted first because File.Move
                                    // throws when the destination already exists.
                                    File.Move(sDbFile, sNewFileName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one file is logged and the loop moves on; the
                                // method still returns true.
                                oUtils.WriteToFile(String.Format("Function InstallCompleteDatabase --> Error = {0}", ex.Message));
                            }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(String.Format("Function InstallCompleteDatabase --> Error = {0}", ex.Message));
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        #region Local functions and utility
        /// <summary>
        /// Union or Reconstract the list by deleting old signature 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbType">DB file type user for reading and writing</param>
        /// <param name="Old_List">Defined list with same type written as parameter</param>
        /// <param name="New_List">Defined list with same type written as parameter</param>
        internal bool SerializeAndComapareData<T>(cEnums.eDbType dbType, ref ICollection<T> Old_List, ref ICollection<T> New_List, bool isDb_Sqlite)
        {
            bool bSuccess = false;
            try
            {
                // With both lists empty there is nothing to change, so the serialized file is left
                // untouched and the call counts as success.
                if (Old_List.Count > 0 || New_List.Count > 0)
                {
                    ICollection<T> TempObjectList = null;
                    if (cGlobal.eMemoryUsageType.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                    {
                        TempObjectList = new HashSet<T>();
                    }
                    else
                    {
                        TempObjectList = new List<T>();
                    }
                    // Loads the current serialized keys for this type; if that fails, bSuccess
                    // stays false and nothing is written.
                    if (oSerializer.DeserializeData(ref TempObjectList, dbType, false))
                    {
                        if (Old_List.Count > 0)
                        {

                            /// remove signatures from old list
                            if (cGlobal.eMemoryUsageType.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                            {
                                ((HashSet<T>)TempObjectList).ExceptWith(Old_List);
                            }
                            else
                            {
                                // The List path sorts once and then binary-searches each removed
                                // key, removing one copy per key; for example, [5,3,9,3] sorts to
                                // [3,3,5,9], and removing 3 leaves [3,5,9]. Old_List must really
                                // be a List here, since the cast with "as" would otherwise yield
                                // null.
                                List<T> List = TempObjectList as List<T>;
                                List.Sort();
                                foreach (T RemoveFromList in Old_List as List<T>)
                                {
                                    // BinarySearch returns a negative number when the key is
                                    // absent, so only found keys are removed, and RemoveAt keeps
                                    // the list sorted.
                                    int index = List.BinarySearch(RemoveFromList);
                                    if (index > -1)
                                        List.RemoveAt(index);
                                }
                            }
                        }
                        if (New_List.Count > 0)
                        {
                            /// add the new signatures to the old list
                            if (cGlobal.eMemoryUsageType.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                            {
                                ((HashSet<T>)TempObjectList).UnionWith(New_List);
                            }
                            else
                            {
                                ((List<T>)TempObjectList).AddRange(New_List);
                                // AddRange can bring in keys already present, so RemoveDuplicates
                                // keeps the first copy of each; the HashSet path avoids duplicates
                                // through UnionWith.
                                TempObjectList = RemoveDuplicates((List<T>)TempObjectList);
                            }
                        }
                        // The merged keys replace the serialized file for this type; the temporary
                        // collection is then emptied and a forced full collection releases the
                        // memory of large sets.
                        oSerializer.SerializeData(ref TempObjectList, dbType);
                        TempObjectList.Clear();
                        TempObjectList = null;
                        System.GC.Collect(2, GCCollectionMode.Forced);
                        bSuccess = true;
                    }
                }
                else
                {
                    // Nothing to merge counts as success.
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast, is logged and reported as false.
                oUtils.WriteToFile(string.Format("An error occured in \"SerializeAndComapareData\" Error = {0}", ex.Message));
                bSuccess = false;
            }
            return bSuccess;
        }


        /// <summary>
        /// Returns a new list with each value only at its first position, keeping order; for
        /// example, [4,2,4,7,2] gives [4,2,7]. A dictionary serves as the set of seen values, so a
        /// null item throws.
        /// </summary>
        internal List<cRemoveDupilcates> RemoveDuplicates<cRemoveDupilcates>(List<cRemoveDupilcates> inputList)
        {
            List<cRemoveDupilcates> resultList = new List<cRemoveDupilcates>(inputList.Count);
            Dictionary<cRemoveDupilcates, Object> dictinoaryDupChecker = new Dictionary<cRemoveDupilcates, object>();
            foreach (cRemoveDupilcates item in inputList)
            {
                if (!dictinoaryDupChecker.ContainsKey(item))
                {
                    resultList.Add(item);
                    dictinoaryDupChecker.Add(item, null);
                }
            }
            return resultList;
        }
        #endregion

        #region Event Invokers

        /// <summary>
        /// Sends a plain message through the per-file progress event, with no item and zero counts.
        /// </summary>
        internal void ShowUpdateInitializingEvent(string message, bool printOnNewLine)
        {
            ShowUpdateProgressEvent(message, string.Empty, 0, 0, printOnNewLine);
        }


        /// <summary>
        /// Fills the shared progress object and raises the total-initialized event; with no handler
        /// attached, nothing is changed. StartTime is reset on every call.
        /// </summary>
        internal void ShowUpdateInitializedProgressEvent(string message, string item, int maxCount, int progressCount, bool printOnNewLine)
        {
            if (oShowUpdateTotalInitializedEvent != null)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = message;
                oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
                oUpdateProgressClass.MaxCount = maxCount;
                oUpdateProgressClass.Progress = progressCount;
                oUpdateProgressClass.ScanItem = item;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oShowUpdateTotalInitializedEvent(oUpdateProgressClass, printOnNewLine);
            }
        }

        /// <summary>
        /// Same filling as above for the per-file event; the handler receives the shared object,
        /// not a copy.
        /// </summary>
        internal void ShowUpdateProgressEvent(string message, string item, int maxCount, int progressCount, bool printOnNewLine)
        {
            if (oShowUpdateProgress != null)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = message;
                oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
                oUpdateProgressClass.MaxCount = maxCount;
                oUpdateProgressClass.Progress = progressCount;
                oUpdateProgressClass.ScanItem = item;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oShowUpdateProgress(oUpdateProgressClass);
            }
        }

        /// <summary>
        /// Same pattern for the file-count event raised after each file.
        /// </summary>
        internal void ShowUpdateTotalProgressEvent(string message, string item, int maxCount, int progressCount, bool printOnNewLine)
        {
            if (oShowUpdateTotalProgress != null)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = message;
                oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
                oUpdateProgressClass.MaxCount = maxCount;
                oUpdateProgressClass.Progress = progressCount;
                oUpdateProgressClass.ScanItem = item;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oShowUpdateTotalProgress(oUpdateProgressClass);
            }
        }

        #endregion
        /// <summary>
        /// Applies the collected key changes to the serialized signature files, then clears and
        /// nulls all twelve collections. It returns false when the disk check fails or an exception
        /// is thrown, and true otherwise.
        /// </summary>
        internal bool InsertList()
        {
            int nTotalCount = 0;
            int nCurrentRow = 0;
            try
            {
                // On failure the finished event reports not enough space and nothing is
                // serialized.
                if (!cWin32APIs.IsMinDiskAvalaible(200))
                {
                    if (oShowUpdateFinishedEvent != null)
                    {
                        oShowUpdateFinishedEvent(cResourceManager.LoadString("strNotenoughspace"), true, false);
                    }
                    return false;
                }
                DirectoryInfo dInfoSigDir = new DirectoryInfo(cGlobal.SIG_DIR);
                // Counts every file in the signature folder, not just .ssdb files, so the "n of
                // total" messages below may end below the total.
                nTotalCount = dInfoSigDir.GetFiles("*.*").Length;
                // With an empty signature folder, each serialized file is rebuilt from its
                // database through SerializeDataFromDB, and the Old_ and New_ collections are not
                // consulted.
                if (nTotalCount == 0)
                {
                    if (oShowUpdateInstallEvent != null)
                    {
                        oShowUpdateInstallEvent(string.Format(cResourceManager.LoadString("SuccessUpdate")), false);
                    }
                    oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.Cookies);
                    oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.FilePaths);
                    oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.FileSignature);
                    oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.Folders);
                    oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.Md5);
                    if (oShowUpdateInstallEvent != null)
                    {
                        oShowUpdateInstallEvent(String.Format(cResourceManager.LoadString("SuccessRegistryDelete")), false);
                    }
                    oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.Registry);
                }
                else
                {
                    // Otherwise each .ssdb file is matched to a key kind and merged with that
                    // kind's Old_ and New_ collections.
                    foreach (FileInfo fi in dInfoSigDir.GetFiles("*.ssdb"))
                    {
                        nCurrentRow = nCurrentRow + 1;
                        if (oShowUpdateInstallEvent != null)
                        {
                            oShowUpdateInstallEvent(string.Format(cResourceManager.LoadString("installationProgressMessage"), nCurrentRow, nTotalCount), false);
                        }
                        // The kind is the lowercased text before the first '_'; for example,
                        // "md5_01.ssdb" gives "md5" and matches Md5. A name without '_' is kept
                        // whole, with its extension and case, so "Md5.ssdb" matches no kind and is
                        // skipped.
                        string sSignatureFileName = fi.Name.IndexOf("_") != -1 ? fi.Name.Remove(fi.Name.IndexOf("_")).ToLower() : fi.Name;
                        if (sSignatureFileName.Equals(cEnums.eDbType.Md5.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.Md5, ref Old_Md5Signatures, ref New_Md5Signatures, true);
                        }
                        else if (sSignatureFileName.Equals(cEnums.eDbType.Registry.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.Registry, ref Old_Registries, ref New_Registries, true);
                        }
                        else if (sSignatureFileName.Equals(cEnums.eDbType.FilePaths.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.FilePaths, ref Old_FilePaths, ref New_FilePaths, true);
                        }
                        else if (sSignatureFileName.Equals(cEnums.eDbType.Folders.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.Folders, ref Old_FolderSiganature, ref New_FolderSiganature, true);
                        }
                        else if (sSignatureFileName.Equals(cEnums.eDbType.FileSignature.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.FileSignature, ref Old_FileSignatures, ref New_FileSignatures, true);
                        }
                        else if (sSignatureFileName.Equals(cEnums.eDbType.Cookies.ToString().ToLower()))
                        {
                            SerializeAndComapareData(cEnums.eDbType.Cookies, ref Old_Cookies, ref New_Cookies, true);
                        }
                    }
                }
                // Clearing and then nulling releases the collected keys. After this call the
                // fields stay null, except where GetData recreates a collection it receives as
                // null.
                if (New_Cookies != null)
                    New_Cookies.Clear();
                if (New_FileSignatures != null)
                    New_FileSignatures.Clear();
                if (New_FolderSiganature != null)
                    New_FolderSiganature.Clear();
                if (New_Registries != null)
                    New_Registries.Clear();
                if (New_FilePaths != null)
                    New_FilePaths.Clear();
                if (New_Md5Signatures != null)
                    New_Md5Signatures.Clear();

                if (Old_Cookies != null)
                    Old_Cookies.Clear();
                if (Old_FileSignatures != null)
                    Old_FileSignatures.Clear();
                if (Old_FolderSiganature != null)
                    Old_FolderSiganature.Clear();
                if (Old_Registries != null)
                    Old_Registries.Clear();
                if (Old_FilePaths != null)
                    Old_FilePaths.Clear();
                if (Old_Md5Signatures != null)
                    Old_Md5Signatures.Clear();
                New_Cookies = New_Registries = null;
                New_FileSignatures = New_FolderSiganature = New_Md5Signatures = New_FilePaths = null;
                Old_Cookies = Old_Registries = null;
                Old_FileSignatures = Old_Md5Signatures = Old_FolderSiganature = Old_FilePaths = null;

                // Asks for a collection right away so the memory of the emptied sets is released
                // after a large update.
                GC.Collect();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function InsertList :" + ex.Message);
                return false;
            }
            return true;
        }


        #region Database installation

        /// <summary>
        /// Copies the rows returned by sSelectQuery from the extracted update database into table
        /// tbl plus sTableName of the local database file, inside one transaction. Columns are
        /// copied by position, so the query must return at least as many columns as the local table
        /// has, in the same order; otherwise the copy throws, the transaction rolls back and no
        /// rows are added.
        /// </summary>
        internal void InstallChanges(string sSelectQuery, string sTableName, string sDatabaseFile, string sDownloadFolder, string sSigDb)
        {
            /// install additional entries from sigDb DB to local  DB
            cSQliteFunction oUpdateDbHandler = new cSQliteFunction();
            oUpdateDbHandler.CreateConnection(sDownloadFolder, sSigDb, false, false);

            DataSet dsDataTbl = null;
            // A separate connection to the local database file carries the transaction and the
            // adapter.
            SQLiteConnection oCon = new SQLiteConnection(oUpdateDbHandler.CreateConnectionString(sDatabaseFile, false, false));
            oCon.Open();
            using (SQLiteTransaction oTrans = oCon.BeginTransaction())
            {
                try
                {
                    // The whole local table is loaded so that new rows can be appended to it; the
                    // command builder then generates the INSERT statements that Update runs for
                    // them.
                    SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(new SQLiteCommand("Select * from tbl" + sTableName, oCon));
                    SQLiteCommandBuilder dCmdBuilder = new SQLiteCommandBuilder(oDataAdapter);
                    dsDataTbl = new DataSet();
                    oDataAdapter.Fill(dsDataTbl);
                    DataSet dsInstaller = oUpdateDbHandler.SelectData(sSelectQuery);
                    for (int nRow = 0; nRow < dsInstaller.Tables[0].Rows.Count; nRow++)
                    {
                        try
                        {
                            DataRow dInstallerNew = dsDataTbl.Tables[0].NewRow();
                            for (int nIndex = 0; nIndex < dsDataTbl.Tables[0].Columns.Count; nIndex++)
                            {
                                dInstallerNew[nIndex] = dsInstaller.Tables[0].Rows[nRow][nIndex];
                            }
                            dsDataTbl.Tables[0].Rows.Add(dInstallerNew);

                        }
                        catch (Exception ex)
                        {
                            oUtils.WriteToFile("Function InstallChanges :" + ex.Message);
                            // A failing row rolls back the transaction, so either all rows of this
                            // call are written or none; the finally block still runs on this
                            // return.
                            oTrans.Rollback();
                            return;
                        }
                    }
                    // Update writes the appended rows, and Commit makes them permanent together.
                    oDataAdapter.Update(dsDataTbl.Tables[0]);
                    oTrans.Commit();
                    dsInstaller.Clear();
                    dsInstaller.Dispose();
                    return;
                }
                catch (Exception ex)
                {
                    oUtils.WriteToFile("Function InstallChanges :" + ex.Message);
                    oTrans.Rollback();
                    return;
                }
                finally
                {
                    // Closes the local connection and frees the loaded table on every exit path.
                    oCon.Close();
                    dsDataTbl.Clear();
                    dsDataTbl.Dispose();
                }
            }
        }

        /// <summary>
        /// True when the signature folder holds a key file named after the type, for example
        /// "Md5_tbl.key" for Md5. GetData and InstallExceptions use this to decide whether to
        /// record keys in the in-memory collections as well.
        /// </summary>
        internal bool doesTableExist(cEnums.eDbType enumDbType)
        {
            return File.Exists(Path.Combine(cGlobal.SIG_DIR, enumDbType.ToString() + "_tbl.key"));
        }

        /// <summary>
        /// Runs sSelectQuery on the update database and, when it returns rows, appends their first
        /// two columns to tbl plus the type name in that type's local database inside one
        /// transaction. When the key file for the type exists, each row's second column is also
        /// added to oCollection.
        /// </summary>
        internal void GetData<T>(string sSelectQuery, cEnums.eDbType enumDbType, string sDownloadFolder, string sSigDb, ref ICollection<T> oCollection)
        {
            bool isDb_Sqlite = doesTableExist(enumDbType);
            cSQliteFunction oUpdateDbHandler = new cSQliteFunction();
            oUpdateDbHandler.CreateConnection(sDownloadFolder, sSigDb, false, false);
            DataSet dsValue = oUpdateDbHandler.SelectData(sSelectQuery);
            // No rows means no local connection is opened and nothing changes.
            if (dsValue.Tables[0].Rows.Count > 0)
            {
                SQLiteConnection oCon = new SQLiteConnection(oUpdateDbHandler.CreateConnectionString(enumDbType.DBFileNameValueOf(), false, false));
                oCon.Open();
                using (SQLiteTransaction oTrans = oCon.BeginTransaction())
                {
                    try
                    {
                        DataSet dSet = null;
                        SQLiteCommand oCommand = new SQLiteCommand("Select Key, Extra from tbl" + enumDbType, oCon);
                        SQLiteDataAdapter dDataAdap = new SQLiteDataAdapter(oCommand);
                        SQLiteCommandBuilder dCmdBuilder = new SQLiteCommandBuilder(dDataAdap);
                        dSet = new DataSet();
                        dDataAdap.Fill(dSet);
                        // Because oCollection is passed by ref, a collection recreated here, as
                        // HashSet or List according to the memory setting, replaces the caller's
                        // null field.
                        if (oCollection == null)
                        {
                            if (cGlobal.eMemoryUsageType.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                            {
                                oCollection = new HashSet<T>();
                            }
                            else
                            {
                                oCollection = new List<T>(dsValue.Tables[0].Rows.Count);
                            }
                        }
                        for (int nValue = 0; nValue < dsValue.Tables[0].Rows.Count; nValue++)
                        {
                            try
                            {
                                DataRow dInstallerNew = dSet.Tables[0].NewRow();
                                dInstallerNew[0] = dsValue.Tables[0].Rows[nValue][0];
                                dInstallerNew[1] = dsValue.Tables[0].Rows[nValue][1];
                                dSet.Tables[0].Rows.Add(dInstallerNew);
                                if (isDb_Sqlite)
                                {
                                    if (typeof(T) != typeof(ulong))
                                    {
                                        // String keys are stored encrypted through
                                        // oUtils.EncryptString, so the collection holds the same
                                        // form as the serialized files.
                                        oCollection.Add((T)Convert.ChangeType(oUtils.EncryptString(dsValue.Tables[0].Rows[nValue][1].ToString()), typeof(T)));
                                    }
                                    else
                                    {
                                        // Numeric keys go through Int64 and are cast to ulong; in
                                        // C#'s default unchecked context an Extra value of -1
                                        // becomes 18446744073709551615.
                                        oCollection.Add((T)Convert.ChangeType((ulong)Convert.ToInt64(dsValue.Tables[0].Rows[nValue][1]), typeof(T)));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                oUtils.WriteToFile("Function GetData :" + ex.Message);
                                // A failing row rolls back the database changes, but keys already
                                // added to oCollection stay in it.
                                oTrans.Rollback();
                                return;
                            }
                        }
                        // The appended rows are written and committed together; afterwards the
                        // adapter, command and builder are disposed.
                        dDataAdap.Update(dSet.Tables[0]);
                        oTrans.Commit();
                        dDataAdap.Dispose();
                        oCommand.Dispose();
                        dCmdBuilder.Dispose();
                        oCommand = null;
                        dCmdBuilder = null;
                        dDataAdap = null;
                        dSet.Clear();
                        dSet.Dispose();
                        return;
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("Function GetData :" + ex.Message);
                        oTrans.Rollback();
                        return;
                    }
                    finally
                    {
                        // Closes the local connection and frees the update query result on every
                        // exit path.
                        oCon.Close();
                        dsValue.Clear();
                        dsValue.Dispose();

                    }
                }
            }
        }
        /// <summary>
        /// Opens one connection to the update database and one to sDatabaseFile, then runs the
        /// formatted delete on the latter; any failure is logged and swallowed.
        /// </summary>
        internal void deleteEntriesFromDatabase(string sTblAction, string sUnInstallerKey, string sMalwareKey, string sDatabaseFile, string sDownloadFolder, string sSigDb)
        {
            try
            {
                cSQliteFunction oDatabaseStore = new cSQliteFunction();
                oDatabaseStore.CreateConnection(sDownloadFolder, sSigDb, false, false);
                cSQliteFunction oSqlFun = new cSQliteFunction();
                oSqlFun.CreateConnection(sDatabaseFile, false, false);
                oSqlFun.deleteData(string.Format("delete from {0} where MalwareKey = {2} AND UNInstallerKey = {1}", System.IO.Path.Combine(sDownloadFolder, sSigDb), sUnInstallerKey, sMalwareKey, sTblAction));
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Function deleteEntriesFromDatabase :" + ex.Message);
            }
        }

        /// <summary>
        /// Reads sSelectQuery from the update database and, when the type's key file exists, adds
        /// each row's first column to oCollection, encrypted for strings and as Int64 for ulong. It
        /// then runs a delete on the local tbl plus the type name, whose subqueries refer to the
        /// update database by its path. Errors are logged and not rethrown.
        /// </summary>
        internal void InstallExceptions<T>(string sSelectQuery, cEnums.eDbType enumDbType, string TblAction, string sDownloadFolder, string sSigDb, ref ICollection<T> oCollection)
        {
            try
            {
                bool isDb_Sqlite = doesTableExist(enumDbType);
                cSQliteFunction oUpdateDbHandler = new cSQliteFunction();
                oUpdateDbHandler.CreateConnection(sDownloadFolder, sSigDb, false, false);
                SQLiteDataReader odtValueReader = oUpdateDbHandler.SelectDataReader(sSelectQuery);
                // With no rows, neither the collection nor the local table is touched; only the
                // update connection is closed.
                if (odtValueReader.HasRows)
                {
                    if (isDb_Sqlite)
                    {
                        while (odtValueReader.Read())
                        {
                            if (typeof(T) != typeof(ulong))
                            {
                                oCollection.Add((T)Convert.ChangeType(oUtils.EncryptString(odtValueReader.GetString(0)), typeof(T)));
                            }
                            else
                            {
                                oCollection.Add((T)Convert.ChangeType((ulong)odtValueReader.GetInt64(0), typeof(T)));
                            }
                        }
                    }
                    // The update database connection is closed before the local database of this
                    // type is opened for the delete.
                    oUpdateDbHandler.DatabaseConnection.Close();
                    cSQliteFunction oTblHandler = new cSQliteFunction();
                    oTblHandler.CreateConnection(enumDbType.DBFileNameValueOf(), false, false);
                    oTblHandler.deleteData(String.Format("delete from tbl{1} where Key in ( Select distinct Key from tbl{1} where Key in (Select distinct Extra from {0}.tbl{1} where MalwareKey in (select distinct(MalwareKey) from {0}.{2} where MalwareKey in (Select distinct MalwareKey from {0}.tbl{1} ) and UNInstallerKey in ( Select distinct UNInstallerKey from {0}.tblUninstallRegistry)))) ", System.IO.Path.Combine(sDownloadFolder, sSigDb), enumDbType, TblAction));
                }
                else
                {
                    oUpdateDbHandler.DatabaseConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure part-way leaves keys added so far in oCollection, even if the delete
                // did not run.
                oUtils.WriteToFile("Function InstallExceptions :" + ex.Message);
            }
        }
        #endregion
    }
}
