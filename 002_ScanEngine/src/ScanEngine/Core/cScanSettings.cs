/*
 * Stores and loads the scan engine's settings across a local SQLite database, the Windows registry
 * and the Task Scheduler. The constructor makes sure the database file and each table it checks
 * exist, then loads proxy settings, shield states and the shield event list into fields. Other
 * settings are read only when a caller asks, through ShowGeneralSettings, GetCustomScanSettings or
 * GetLanguageFromRegistry. Much of the state is shared through cGlobal: custom scan options,
 * registration details and the exit-on-close flag are read or written there rather than on this
 * object. Nearly every method catches its own exceptions and logs them through CUtils.WriteToFile,
 * so a failure surfaces as a default value, false or null instead of an exception. Startup
 * registration tries a scheduled task first and falls back to a Run-key value, and removal clears
 * both.
 */
using System;
using System.Collections.Generic;
using ScanEngine.Data;
using System.Data.SQLite;
using System.Data;
using System.Net;
using Microsoft.Win32;
using ScanEngine.Utils;
using Microsoft.Win32.TaskScheduler;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace ScanEngine.Core
{
    /// <summary>
    /// Keeps the loaded values in private fields behind plain get/set properties. It owns one
    /// cSQliteFunction helper, which the constructor points at the application-data database and
    /// which almost every method then uses. SaveLastScanLogDetails is the exception: it builds a
    /// second helper from the same connection string.
    /// </summary>
    public class cScanSettings
    {
        private bool _UseProxy;
        private bool _UseAuthentication;
        private bool _AutoDetectIESettings;
        private string _IPAddress;
        private int _Port;
        private string _username;
        private string _password;
        private bool _HostShieldEnabled;
        private bool _IEHomeScanEnabled;
        /// <summary>
        /// Starts empty and is filled once by LoadShieldEventList in the constructor.
        /// AddShieldEvent, DeleteShieldEvent and DeleteShieldEvent_By_ID keep it in step with the
        /// rows they write or remove.
        /// </summary>
        private List<cShieldEventItem> _ShieldEventList = new List<cShieldEventItem>();
        /// <summary>
        /// The constructor calls CreateConnection on this helper before any query in the class
        /// runs, and later replaces its oConnection.
        /// </summary>
        private cSQliteFunction oSQliteHelper = new cSQliteFunction();
        private CUtils oUtils = new CUtils();
        /// <summary>
        /// Asked by the startup methods whether the scheduler service is present, and given each
        /// new task definition to finish before it is registered.
        /// </summary>
        private cTaskScheduler _oTaskSchure = new cTaskScheduler();
        /// <summary>
        /// The same relative path is opened under both HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER.
        /// Values under this Run key launch their command at logon, and here they are the fallback
        /// when no scheduled task could be made.
        /// </summary>
        private string sRegBaseKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// Relative to HKEY_CLASSES_ROOT, the '*' entry applies to every file type, so anything
        /// added beneath it appears on the context menu of any file.
        /// </summary>
        private string sShellExtnKey_DND = @"*\shellex\ContextMenuHandlers";
        /// <summary>
        /// Serves both as the scheduled task's name and as the Run value's name, so each add and
        /// remove method finds either form of startup entry under one name.
        /// </summary>
        private string m_sTaskName = cGlobal.StartupTaskName;
        private cLanguageSettings _oLangSettings;
        private bool _bAutoScan;
        private bool _bAutoLaunch;
        private bool _bProductMessages;
        private bool _bAutoupdate;
        private int _nLanguagePref;
        private bool _bExitOnClose;
        private bool _bScanCompressed;
        private List<cLanguageSettings> _LanguageDetails = new List<cLanguageSettings>();
        private bool _bAutoSendLogs;
        private string _sLanguageCode;
        private int _nLanguageID;

        //properties

        public bool UseProxy
        {
            get { return this._UseProxy; }
            set{this._UseProxy = value;}
        }
        public bool UseAuthenication
        {
            get { return this._UseAuthentication; }
            set{this._UseAuthentication = value;}
        }
        public bool AutoDetectIESettings
        {
            get{ return this._AutoDetectIESettings; }
            set { this._AutoDetectIESettings = value; }
        }
        public string IPAddress
        {
            get { return this._IPAddress; }
            set { this._IPAddress = value; }
        }
        public int Port
        {
            get { return this._Port; }
            set { this._Port = value; }
        }
        public string UserName
        {
            get { return this._username; }
            set { this._username = value; }
        }
        public string Passoword
        {
            get { return this._password; }
            set { this._password = value; }
        }
        public bool HostShieldEnabled
        {
            get { return this._HostShieldEnabled; }
            set { this._HostShieldEnabled = value; }
        }
        public bool IEHomeScanEnabled
        {
            get { return this._IEHomeScanEnabled; }
            set { this._IEHomeScanEnabled = value; }
        }
        public List<cShieldEventItem> ShieldEventList
        {
            get { return this._ShieldEventList; }
            set { this._ShieldEventList = value; }
        }
        public cLanguageSettings CurrentLangSettings
        {
            get { return this._oLangSettings; }
            set { this._oLangSettings = value; }
        }
        public bool AutoScan
        {
            get { return this._bAutoScan; }
            set { this._bAutoScan = value; }
        }
        public bool AutoLaunch
        {
            get { return this._bAutoLaunch; }
            set { this._bAutoLaunch = value; }
        }
        public bool ProductMessages
        {
            get { return this._bProductMessages; }
            set { this._bProductMessages = value; }
        }
        public bool AutoUpdate
        {
            get { return this._bAutoupdate; }
            set { this._bAutoupdate = value; }
        }
        public int LanguagePref
        {
            get { return this._nLanguagePref; }
            set { this._nLanguagePref = value; }
        }
        public bool ExitOnClose
        {
            get { return this._bExitOnClose; }
            // Also copies the value into cGlobal.bExitOnClose, so code that reads the global flag
            // sees any change made here, including the one ShowGeneralSettings makes when it loads
            // settings.
            set { cGlobal.bExitOnClose = this._bExitOnClose = value; }
        }
        public bool ScanCompressedFile
        {
            get { return this._bScanCompressed; }
            set { this._bScanCompressed = value; }
        }
        public List<cLanguageSettings> LanguageDetails
        {
            get { return this._LanguageDetails; }
            set { this._LanguageDetails = value; }
        }
        public bool AutoSendLogs
        {
            get { return this._bAutoSendLogs; }
            set { this._bAutoSendLogs = value; }
        }
        public string LanguageCode
        {
            get { return this._sLanguageCode; }
            set { this._sLanguageCode = value; }
        }
        public int LanguageID
        {
            get { return this._nLanguageID; }
            set { this._nLanguageID = value; }
        }


        /// <summary>
        /// The order matters: the file is created, every table is checked and added if missing, the
        /// checking connection is closed, and only then are the stored values loaded. The loading
        /// calls at the end depend on the tables made here.
        /// </summary>
        public cScanSettings()
        {
            string sDatabasePath;

            // The database sits in the per-application data folder that CUtils reports, under the
            // file name kept in cGlobal.
            sDatabasePath = Path.Combine(oUtils.getAppDataApplicationPath(), cGlobal.DatabaseFileName);

            if (File.Exists(sDatabasePath) == false)
            {
                // SQLiteConnection.CreateFile writes an empty database file; the table checks
                // below then fill in the schema.
                SQLiteConnection.CreateFile(sDatabasePath);
            }
            oSQliteHelper.CreateConnection(sDatabasePath);

            //check and fix Connection Settings
            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // The connection state is checked before every GetSchema call in this constructor,
                // so each schema query runs on an open connection whatever state the previous
                // helper call left it in.
                oSQliteHelper.DatabaseConnection.Open();
            }

            // GetSchema("Tables") returns one row per table, and DataTable.Select filters those
            // rows by name. No match means the table is absent, so the matching cGlobal statement
            // is run through deleteData, which this class also uses for statements other than
            // deletes.
            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'SettingsInternet'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateSettingsInternetTable);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'ShieldSettings'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateShieldSettingsTable);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'Logs'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateLogsTable);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'SettingsCustomScan'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateSettingsCustomScanTable);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'SettingsScan'").Length == 0)
            {
                // The SettingsScan statement has the number 33 spliced between its prefix and
                // suffix. It is the same number the constructor later gives _nLanguagePref.
                oSQliteHelper.deleteData(cGlobal.CreateSettingsScanTablePrefix + 33 + cGlobal.CreateSettingsScanTableSuffix);
            }
            else
            {
                // When SettingsScan already exists but has no ProductMessages column,
                // cGlobal.AddProductMessagesColumn is run. That gives the table the column that
                // SaveGeneralSettings writes and ShowGeneralSettings reads.
                if (!oSQliteHelper.IsFieldExists("SettingsScan", "ProductMessages"))
                {
                    oSQliteHelper.deleteData(cGlobal.AddProductMessagesColumn);
                }
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'RegScanPath'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateRegScanPathTable);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'FoldersToScan'").Length == 0)
            {
                oSQliteHelper.deleteData(cGlobal.CreateFoldersToScanTable);
            }


            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                oSQliteHelper.DatabaseConnection.Open();
            }

            if (oSQliteHelper.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME = 'IgnoreList'").Length == 0)
            {
                // The IgnoreList statement has the names of two eShieldType members spliced
                // between its three parts, so renaming either enum member changes the text of the
                // statement.
                oSQliteHelper.deleteData(cGlobal.CreateIgnoreListTablePart1 + cEnums.eShieldType.HostFileMonitor.ToString() + cGlobal.CreateIgnoreListTablePart2 + cEnums.eShieldType.IEHomePageMonitor.ToString() + cGlobal.CreateIgnoreListTablePart3);
            }

            if (oSQliteHelper.DatabaseConnection.State == System.Data.ConnectionState.Open)
            {
                // The checking connection is closed here, and the helper's oConnection is replaced
                // with a new SQLiteConnection on the same connection string before any settings
                // are loaded.
                oSQliteHelper.DatabaseConnection.Close();
            }
            //check and fix Connection Settings


            //Set the connection string and Initialize 
            oSQliteHelper.oConnection = new SQLiteConnection(oSQliteHelper.DatabaseConnectionString);


            // These are the general-setting defaults. They stay in effect until a caller runs
            // ShowGeneralSettings, which the constructor does not do.
            _bAutoScan = false;
            _bAutoupdate = true;
            _bAutoLaunch = false;
            _nLanguagePref = 33;

            // Only internet settings, shield settings and shield events are loaded here. If
            // cGlobal.cRegDetails is not set yet, GetShieldSettings logs the exception and both
            // shield flags stay false.
            GetInternetSettings();
            GetShieldSettings();
            LoadShieldEventList();
        }

        /// <summary>
        /// Doubles every single quote, so the value can sit inside a quoted SQL literal; it's
        /// becomes it''s. A null value returns null, and nothing else is changed.
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Records one scan result in the Logs table and then trims the table to its 20 newest
        /// entries. A row whose path matches an existing entry is updated instead of added again.
        /// Problems in the trimming step are logged on their own, so they cannot undo the entry
        /// that was just saved.
        /// </summary>
        public void SaveLastScanLogDetails(string LogPath, int TotalProblemFound, int TotalFixedCount, bool bResetFixedCount,int nThreatLevel, int uObjectsScanned,string sTimeElapsed)
        {
            // This local helper hides the field of the same name for the rest of the method. It is
            // built from the field's connection string, so both helpers work on the same database.
            cSQliteFunction oSQliteHelper = null;
            try
            {
                oSQliteHelper = new cSQliteFunction(this.oSQliteHelper.DatabaseConnectionString);
                string sConfiguredLogPath = LogPath;
                // A bare file name becomes a full path. For example, "scan1" becomes the user log
                // folder plus "scan1", and then gets cGlobal.LogFileExtension because it has no
                // extension. A path that already holds a backslash is kept as given.
                if (!sConfiguredLogPath.Contains(@"\"))
                {
                    sConfiguredLogPath = Path.Combine(this.oUtils.getUserAppDataLogPath(), sConfiguredLogPath);
                }
                if (string.IsNullOrEmpty(Path.GetExtension(sConfiguredLogPath)))
                {
                    sConfiguredLogPath += cGlobal.LogFileExtension;
                }
                // The lowercased, quote-escaped path is looked up. Zero means no matching entry,
                // and any other value is passed into UpdateLogEntryFormat as the key of the row to
                // change.
                uint rowCount = oSQliteHelper.getScalar(string.Format(cGlobal.SelectLogIdByPathQuery, EscapeSql(sConfiguredLogPath.ToLower())));
                if (rowCount == 0)
                {
                    // The byte array has one code for each column name and sits in the same order
                    // as the columns and values. DateTime.Now.ToString uses the current culture,
                    // and ShowScanLogDetails reads it back with DateTime.Parse under the culture
                    // in effect then.
                    oSQliteHelper.insertData(cGlobal.LogsTable,
                        new string[]{cGlobal.LogDateColumn,cGlobal.LogProblemsFoundColumn,cGlobal.LogFixedCountColumn,cGlobal.LogPathColumn,
                    cGlobal.LogDbVersionColumn,cGlobal.LogThreatLevelColumn,cGlobal.LogObjectsScannedColumn,cGlobal.LogTimeElapsedColumn},
                        new byte[] { 1, 2, 2, 1, 2, 2, 2, 1 },
                        new string[] { DateTime.Now.ToString(), TotalProblemFound.ToString(), TotalFixedCount.ToString(), 
                            sConfiguredLogPath,cGlobal.DATABASE_VERSION.ToString(), nThreatLevel.ToString(),
                            uObjectsScanned.ToString(),sTimeElapsed});
                }
                else
                {
                    this.oUtils.WriteToFile(cGlobal.LogEntryUpdateMessage);
                    // When bResetFixedCount is false, cGlobal.KeepFixedCountExpression goes into
                    // the statement in place of the number, so the stored fixed count is not
                    // replaced by TotalFixedCount.
                    oSQliteHelper.deleteData(string.Format(cGlobal.UpdateLogEntryFormat, TotalProblemFound, DateTime.Now.ToString(),
                            rowCount, (bResetFixedCount == true ? TotalFixedCount.ToString() : cGlobal.KeepFixedCountExpression), cGlobal.DATABASE_VERSION,
                        nThreatLevel, uObjectsScanned, sTimeElapsed));
                }
                this.oUtils.WriteToFile(cGlobal.LogEntrySavedMessage);
                int TotalCleanItemsCount = Convert.ToInt32(GetTotalCleanItemsCountARM());

                // The trimming runs inside its own try, so a failure to delete old logs is logged
                // and the method still reaches the end-of-cleanup log line.
                try
                {
                    this.oUtils.WriteToFile(cGlobal.LogCleanupStartMessage);
                    uint LogCount = oSQliteHelper.getCount(cGlobal.LogsTable, cGlobal.LogCountColumn);
                    // Only the surplus is removed. With 23 entries, diff is 3, so the query built
                    // from cGlobal.SelectOldestLogsPrefix and Suffix receives 3, and those rows
                    // have their files and entries removed.
                    if (LogCount > 20)
                    {
                        uint diff = LogCount - 20;
                        List<int> rows = new List<int>();
                        DataSet ds = oSQliteHelper.SelectData(cGlobal.SelectOldestLogsPrefix + diff + cGlobal.SelectOldestLogsSuffix);
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string sln = ds.Tables[0].Rows[i][cGlobal.LogPathColumn].ToString();
                            rows.Add(Convert.ToInt32(ds.Tables[0].Rows[i][cGlobal.LogIdColumn]));

                            // Each file named in a selected row is deleted before any database row
                            // goes, and a path that no longer exists on disk is skipped without
                            // error.
                            if (File.Exists(sln))
                            {
                                File.Delete(sln);
                            }
                        }
                        // The collected ids are joined with cGlobal.IdListSeparator into a single
                        // delete statement, so every surplus row goes in one call. For ids 4, 7
                        // and 9 the list reads 4, 7 and 9 separated by that separator.
                        if (rows.Count > 0)
                        {
                            oSQliteHelper.deleteData(cGlobal.DeleteLogsByIdPrefix + string.Join(cGlobal.IdListSeparator, rows.Select(x => x.ToString()).ToArray()) + cGlobal.DeleteLogsByIdSuffix);
                        }
                        rows.Clear();
                        rows = null;
                    }
                }
                catch (Exception e)
                {
                    this.oUtils.WriteToFile(string.Format(cGlobal.LogCleanupErrorFormat, this, e.Message));
                }
                this.oUtils.WriteToFile(cGlobal.LogCleanupEndMessage);
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.SaveLastScanLogErrorFormat, this, e.Message));
            }
            finally
            {
                // Clearing the local reference affects only this method's helper; the field helper
                // used elsewhere stays as it was.
                oSQliteHelper = null;
            }
        }
        public uint GetTotalCleanItemsCountARM()
        {
            uint TotalCleanItemsCount = 0;
            try
            {
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.TotalCleanItemsArmErrorFormat, this, e.Message));
            }
            return TotalCleanItemsCount;
        }
        /// <summary>
        /// Runs cGlobal.TotalCleanItemsQuery through getScalar on the shared helper. If an
        /// exception is logged, the result stays 0.
        /// </summary>
        public uint GetTotalCleanItemsCount()
        {
            uint TotalCleanItemsCount = 0;
            try
            {
                TotalCleanItemsCount = this.oSQliteHelper.getScalar(cGlobal.TotalCleanItemsQuery);
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.TotalCleanItemsErrorFormat, this, e.Message));
            }
            return TotalCleanItemsCount;
        }
        /// <summary>
        /// An empty path makes ShowScanLogDetails use cGlobal.LastLogOrderClause instead of
        /// filtering by path.
        /// </summary>
        public cLastScanLogDetails ShowLastScanLogDetails()
        {
            return ShowScanLogDetails(string.Empty);
        }
        /// <summary>
        /// Returns a filled cLastScanLogDetails whose defaults stand for "no scan". The values come
        /// from the first row the query returns: the row matching sLogPath, or the row picked by
        /// LastLogOrderClause when the path is empty.
        /// </summary>
        public cLastScanLogDetails ShowScanLogDetails(string sLogPath)
        {
            cLastScanLogDetails oLastScanLogDetails = null;
            try
            {
                oLastScanLogDetails = new cLastScanLogDetails();
                // The defaults come first, so a caller gets a usable object even when the table is
                // empty, no row matches, or a later conversion throws. In that last case, fields
                // set before the failure keep their read values.
                oLastScanLogDetails.FoundItem = oLastScanLogDetails.LastScanState = 0;
                oLastScanLogDetails.LastScanDate = cResourceManager.LoadString("LBL_NO_SCAN_DETAILS");
                oLastScanLogDetails.TotalFixedCount = 0;
                oLastScanLogDetails.CurrentFixedCount = 0;
                oLastScanLogDetails.LogPath = string.Empty;
                oLastScanLogDetails.DbVersion = 0;
                oLastScanLogDetails.MaxDamageLevel = 0;
                oLastScanLogDetails.ObjectScanned = 0;
                oLastScanLogDetails.TimeElapsed = string.Empty;
                string sQuery = cGlobal.LastLogOrderClause;
                if (!string.IsNullOrEmpty(sLogPath))
                {
                    // The path is lowercased and quote-escaped before it is spliced in, which
                    // matches how SaveLastScanLogDetails and DeleteLog look paths up.
                    sQuery = cGlobal.LogPathWhereClausePrefix + EscapeSql(sLogPath.ToLower()) + cGlobal.LogPathWhereClauseSuffix;
                }

                // The count check skips the select on an empty Logs table, leaving the "no scan
                // details" text in LastScanDate.
                if (this.oSQliteHelper.getCount(cGlobal.LogsTable, cGlobal.LogEntryCountColumn) > 0)
                {

                    DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectLogsQueryPrefix + sQuery);
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        oLastScanLogDetails.FoundItem = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LogProblemsFoundColumn]);
                        oLastScanLogDetails.LastScanDate = DateTime.Parse(ds.Tables[0].Rows[0][cGlobal.LogDateColumn].ToString()).ToLongDateString();
                        // TotalFixedCount is filled from GetTotalCleanItemsCountARM, not from the
                        // row; only CurrentFixedCount comes from the stored entry.
                        oLastScanLogDetails.TotalFixedCount = Convert.ToInt32(GetTotalCleanItemsCountARM());
                        oLastScanLogDetails.CurrentFixedCount = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LogFixedCountColumn]);
                        oLastScanLogDetails.LogPath = Convert.ToString(ds.Tables[0].Rows[0][cGlobal.LogPathColumn]);
                        oLastScanLogDetails.DbVersion = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LogDbVersionColumn]);
                        oLastScanLogDetails.MaxDamageLevel = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LogThreatLevelColumn]);
                        oLastScanLogDetails.ObjectScanned = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LogObjectsScannedColumn]);
                        oLastScanLogDetails.TimeElapsed = Convert.ToString(ds.Tables[0].Rows[0][cGlobal.LogTimeElapsedColumn]);
                        // LastScanState is 1 whenever FoundItem is above zero, 2 when it is zero,
                        // and stays 0 when no row was read.
                        if (oLastScanLogDetails.FoundItem > 0)
                        {
                            if (oLastScanLogDetails.FoundItem > oLastScanLogDetails.CurrentFixedCount)
                            {
                                oLastScanLogDetails.LastScanState = 1;//problem!! please clean
                            }
                            else
                            {
                                oLastScanLogDetails.LastScanState = 1;//all problems are fixed
                            }
                        }
                        else
                        {
                            oLastScanLogDetails.LastScanState = 2;//no treats found
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.ShowScanLogErrorFormat, this, e.Message));
            }
            return oLastScanLogDetails;
        }

        /// <summary>
        /// The DataSet is created before the query, so a caller gets an empty DataSet rather than
        /// null when the select throws.
        /// </summary>
        public DataSet ShowAllLogDetails()
        {
            DataSet oLastScanLogDetails = new DataSet();
            try
            {
                oLastScanLogDetails = this.oSQliteHelper.SelectData(cGlobal.SelectAllLogsQuery);
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.ShowAllLogsErrorFormat, this, e.Message));
            }
            return oLastScanLogDetails;
        }

        /// <summary>
        /// The database entry is removed by its lowercased, escaped path, and the file is then
        /// deleted by the path exactly as given. True means both steps ran without an exception; a
        /// file that was already gone still counts as success.
        /// </summary>
        public bool DeleteLog(string sLogPath)
        {
            bool bRet = false;
            try
            {
                this.oSQliteHelper.deleteData(string.Format(cGlobal.DeleteLogByPathFormat, EscapeSql(sLogPath.ToLower())));
                if (File.Exists(sLogPath))
                {
                    File.Delete(sLogPath);
                }
                bRet = true;
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.DeleteLogErrorFormat, this, e.Message, sLogPath));
            }
            return bRet;
        }
        /// <summary>
        /// Reloads cGlobal.oCustomScanOptions.CustomScanItems from the path table for the given
        /// scan type. CustomScan reads the custom table, and every other type reads the deep-scan
        /// table.
        /// </summary>
        public void GetScanPathList(cEnums.eScanType oScanType)
        {
            try
            {
                string sScanTable = (oScanType == cEnums.eScanType.CustomScan) ? cGlobal.CustomScanPathTable : cGlobal.DeepScanPathTable;
                DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectAllFromPrefix + sScanTable);
                if (ds.Tables.Count > 0)
                {
                    // The list is replaced, not appended to, so items from an earlier load or an
                    // unsaved edit are dropped whenever the select returns a table.
                    cGlobal.oCustomScanOptions.CustomScanItems = new List<KeyValuePair<string, int>>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Columns are read by position. Column 1 holds the path and column 2 an
                        // integer kind, matching the two columns SaveCustomScanSettings inserts
                        // after the row key.
                        cGlobal.oCustomScanOptions.CustomScanItems.Add(new KeyValuePair<string, int>(ds.Tables[0].Rows[i][1].ToString(), Convert.ToInt32(ds.Tables[0].Rows[i][2])));
                    }
                }
                ds.Dispose();
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetScanPathListErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Copies the first stored row into cGlobal.oCustomScanOptions, then loads the path list
        /// for custom and deep scans. If the table does not exist or has no rows, the global
        /// options are left as they were.
        /// </summary>
        public void GetCustomScanSettings()
        {
            try
            {
                if (this.oSQliteHelper.doesTableExist(cGlobal.CustomScanSettingsTable))
                {
                    DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectCustomScanSettingsQuery);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        cGlobal.oCustomScanOptions.ScanCookies = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanCookiesColumn]);
                        cGlobal.oCustomScanOptions.ScanFileSystem = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanFileSystemColumn]);
                        cGlobal.oCustomScanOptions.ScanMemory = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanMemoryColumn]);
                        cGlobal.oCustomScanOptions.ScanRegistry = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanRegistryColumn]);
                        cGlobal.oCustomScanOptions.ScanWindowsSettings = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanWindowsSettingsColumn]);
                        // ScanType is saved as its integer, and Enum.Parse accepts that numeric
                        // text. For example, "2" parses to the member whose value is 2, or to an
                        // unnamed value if none has it.
                        cGlobal.oCustomScanOptions.ScanType = (cEnums.eScanType)Enum.Parse(typeof(cEnums.eScanType), ds.Tables[0].Rows[0][cGlobal.ScanTypeColumn].ToString());
                        if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.CustomScan || cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.DeepScan)
                        {
                            GetScanPathList(cGlobal.oCustomScanOptions.ScanType);
                        }
                    }
                    ds.Dispose();
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetCustomScanSettingsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// The parameterless form always rewrites the path list as well as the option row.
        /// </summary>
        public bool SaveCustomScanSettings()
        {
            return SaveCustomScanSettings(true);
        }
        public bool SaveCustomScanSettings(bool bUpdateScanItemList)
        {
            bool bRet = false;
            try
            {
                // The first save inserts a row. After that, the row with the highest id from
                // cGlobal.CustomScanMaxSource is updated in place, so the table keeps using one
                // row.
                if (this.oSQliteHelper.getCount(cGlobal.CustomScanSettingsTable, cGlobal.CustomScanCountColumn) > 0)
                {

                    var rowCount = this.oSQliteHelper.getMax(cGlobal.CustomScanIdColumn, cGlobal.CustomScanMaxSource);
                    // ScanType is written as its integer text so that GetCustomScanSettings can
                    // parse it back. The six option values and their six byte codes line up column
                    // by column.
                    this.oSQliteHelper.updateData(cGlobal.CustomScanSettingsTable, new[]{cGlobal.ScanTypeColumn,cGlobal.ScanFileSystemColumn,cGlobal.ScanRegistryColumn,
                         cGlobal.ScanCookiesColumn,cGlobal.ScanMemoryColumn,cGlobal.ScanWindowsSettingsColumn},
                        new byte[] { 2, 2, 2, 2, 2, 2 },
                        new[] { ((int)cGlobal.oCustomScanOptions.ScanType).ToString(), cGlobal.oCustomScanOptions.ScanFileSystem.ToString(),
                        cGlobal.oCustomScanOptions.ScanRegistry.ToString(), cGlobal.oCustomScanOptions.ScanCookies.ToString(),cGlobal.oCustomScanOptions.ScanMemory.ToString(),
                        cGlobal.oCustomScanOptions.ScanWindowsSettings.ToString()},
                        cGlobal.CustomScanSettingsWhereClause, new[] { cGlobal.CustomScanIdColumn },
                        new byte[] { 2 }, new[] { rowCount.ToString() });
                }
                else
                {
                    this.oSQliteHelper.insertData(cGlobal.CustomScanSettingsTable, new[]{cGlobal.ScanTypeColumn,cGlobal.ScanFileSystemColumn,cGlobal.ScanRegistryColumn,
                         cGlobal.ScanCookiesColumn,cGlobal.ScanMemoryColumn,cGlobal.ScanWindowsSettingsColumn},
                        new byte[] { 2, 2, 2, 2, 2, 2 },
                        new[] { ((int)cGlobal.oCustomScanOptions.ScanType).ToString(), cGlobal.oCustomScanOptions.ScanFileSystem.ToString(),
                        cGlobal.oCustomScanOptions.ScanRegistry.ToString(), cGlobal.oCustomScanOptions.ScanCookies.ToString(),cGlobal.oCustomScanOptions.ScanMemory.ToString(),
                        cGlobal.oCustomScanOptions.ScanWindowsSettings.ToString()});
                }

                // Passing false saves only the option row and leaves both stored path lists
                // untouched.
                if (bUpdateScanItemList)
                {
                    // The stored list is cleared first and then every current item is inserted, so
                    // the table ends up matching CustomScanItems exactly. An empty list leaves the
                    // table empty. A scan type that is neither CustomScan nor DeepScan writes no
                    // list at all.
                    if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.CustomScan)
                    {
                        this.oSQliteHelper.deleteData(cGlobal.ClearCustomScanPathsQuery);
                        foreach (KeyValuePair<string, int> item in cGlobal.oCustomScanOptions.CustomScanItems)
                        {
                            this.oSQliteHelper.insertData(cGlobal.CustomScanPathTable,
                                new[] { cGlobal.CustomScanPathColumn,cGlobal.CustomScanPathTypeColumn},
                                new byte[] { 1, 2 },
                                new[] { item.Key,  item.Value.ToString() });
                        }
                    }
                    if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.DeepScan)
                    {
                        this.oSQliteHelper.deleteData(cGlobal.ClearDeepScanPathsQuery);
                        foreach (KeyValuePair<string, int> item in cGlobal.oCustomScanOptions.CustomScanItems)
                        {
                            this.oSQliteHelper.insertData(cGlobal.DeepScanPathTable,
                                new[] { cGlobal.DeepScanPathColumn,cGlobal.DeepScanPathTypeColumn },
                                new byte[] { 1, 2 },
                                new[] { item.Key,  item.Value.ToString() });
                        }
                    }
                }
                // True is returned only if the option row and any list rewrite all finished
                // without an exception.
                bRet = true;
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.SaveCustomScanSettingsErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Returns null when the SettingsScan table is missing or the select throws, so callers
        /// must check for null.
        /// </summary>
        public DataSet ShowGeneralSettingsAsDataSet()
        {
            DataSet ds = null;
            try
            {
                if (this.oSQliteHelper.doesTableExist(cGlobal.SettingsScanTable))
                {
                    ds = this.oSQliteHelper.SelectData(cGlobal.SelectGeneralSettingsQuery);
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.ShowGeneralSettingsDataSetErrorFormat, this, e.Message));
            }
            return ds;
        }
        /// <summary>
        /// Looks for a launch-time language under the product's language key. Values are read from
        /// HKEY_LOCAL_MACHINE first, then from HKEY_CURRENT_USER, which overrides them when it has
        /// the marker value. When either key has the marker, the four launch values are deleted and
        /// the found code and id become LanguageCode and LanguageID. It returns whether anything
        /// was found.
        /// </summary>
        public bool GetLanguageFromPB()
        {
            bool bRet = false;

            string lpath = "en_us";
            int lId = 0;
            try
            {
                try
                {
                    // Failures reading the machine key are swallowed silently, so missing rights
                    // or a missing key just leave the per-user check to decide.
                    RegistryKey LMkey = Registry.LocalMachine.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, false);
                    if (LMkey != null)
                    {
                        // Value names are lowercased before they are compared with
                        // cGlobal.LaunchLanguageValueKey, so the marker is found whatever case it
                        // was written in. Only its presence matters; the code and id come from
                        // their own value names.
                        string sVal = LMkey.GetValueNames().FirstOrDefault(x => x.ToLower() == cGlobal.LaunchLanguageValueKey);
                        if (!string.IsNullOrEmpty(sVal))
                        {
                            lpath = Convert.ToString(LMkey.GetValue(cGlobal.LaunchLanguagePathValueName, string.Empty));
                            lId = Convert.ToInt32(LMkey.GetValue(cGlobal.LaunchLanguageIdValueName, 0));
                            bRet = true;
                        }
                    }
                }
                catch (Exception)
                {
                }

                RegistryKey Cukey = Registry.CurrentUser.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, false);
                if (Cukey != null)
                {
                    string sVal = Cukey.GetValueNames().FirstOrDefault(x => x.ToLower() == cGlobal.LaunchLanguageValueKey);
                    if (!string.IsNullOrEmpty(sVal))
                    {
                        lpath = Convert.ToString(Cukey.GetValue(cGlobal.LaunchLanguagePathValueName, string.Empty));
                        lId = Convert.ToInt32(Cukey.GetValue(cGlobal.LaunchLanguageIdValueName, 0));
                        bRet = true;
                    }
                }
                // The launch values are removed only after a language has been found, so each
                // launch-time choice is picked up once and then cleared from both the user and the
                // common areas.
                if (bRet)
                {
                    cGlobal.oRegistryHelper.DeleteUserAppdataRegistryValue(cGlobal.UserLaunchPathSubKey, cGlobal.LaunchLanguagePathValueName);
                    cGlobal.oRegistryHelper.DeleteUserAppdataRegistryValue(cGlobal.UserLaunchIdSubKey, cGlobal.LaunchLanguageIdValueName);
                    cGlobal.oRegistryHelper.DeleteCommonAppdataRegistryValue(cGlobal.CommonLaunchPathSubKey, cGlobal.CommonLaunchPathValueName);
                    cGlobal.oRegistryHelper.DeleteCommonAppdataRegistryValue(cGlobal.CommonLaunchIdSubKey, cGlobal.CommonLaunchIdValueName);
                    this.LanguageID = lId;
                    this.LanguageCode = lpath;
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(string.Format(cGlobal.GetLanguageFromPBErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Decides LanguageCode and LanguageID. If GetLanguageFromPB finds launch-time values,
        /// those win and are written back under the regular names through SetLanguageInRegistry.
        /// Otherwise the regular values are read from the machine key, and then from the user key,
        /// which overrides the machine values when it holds a language code.
        /// </summary>
        public void GetLanguageFromRegistry()
        {
            string lpath = "en_us";
            int lId = 0;
            try
            {
                if (!GetLanguageFromPB())
                {
                    try
                    {
                        RegistryKey LMkey = Registry.LocalMachine.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, false);
                        if (LMkey != null)
                        {
                            // If the machine key exists but lacks the values, the code becomes an
                            // empty string and the id 0. In that case it replaces the "en_us"
                            // default, unless the user key overrides it.
                            lpath = Convert.ToString(LMkey.GetValue(cGlobal.LanguageCodeValueName, string.Empty));
                            lId = Convert.ToInt32(LMkey.GetValue(cGlobal.LanguageIdValueName, 0));
                        }
                    }
                    catch (Exception)
                    {
                    }

                    RegistryKey Cukey = Registry.CurrentUser.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, false);
                    if (Cukey != null)
                    {
                        // The user key is consulted only when a value whose lowercased name equals
                        // cGlobal.LanguageCodeValueKey is present. Otherwise the machine result,
                        // or the default "en_us" and 0, stands.
                        string sVal = Cukey.GetValueNames().FirstOrDefault(x => x.ToLower() == cGlobal.LanguageCodeValueKey);
                        if (!string.IsNullOrEmpty(sVal))
                        {
                            lpath = Convert.ToString(Cukey.GetValue(cGlobal.LanguageCodeValueName, string.Empty));
                            lId = Convert.ToInt32(Cukey.GetValue(cGlobal.LanguageIdValueName, 0));
                        }
                    }
                    this.LanguageID = lId;
                    this.LanguageCode = lpath;
                }
                else
                {
                    // GetLanguageFromPB has already set the properties and removed the launch
                    // values, so this call stores the chosen language under the regular value
                    // names.
                    SetLanguageInRegistry();
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(string.Format(cGlobal.GetLanguageFromRegistryErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Writes LanguageCode and LanguageID to the product's language key, first for the current
        /// user and then for the machine. Each key is created if it is missing. An empty code is
        /// stored as "en_us".
        /// </summary>
        public void SetLanguageInRegistry()
        {
            try
            {
                try
                {
                    if (string.IsNullOrEmpty(LanguageCode))
                    {
                        LanguageCode = "en_us";
                    }
                    // The user key is written first, so a failure on the machine key, such as
                    // missing rights to HKEY_LOCAL_MACHINE, still leaves the user setting saved
                    // before the exception is logged.
                    RegistryKey Cukey = Registry.CurrentUser.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, true);
                    if (Cukey == null)
                    {
                        Cukey = Registry.CurrentUser.CreateSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey);
                    }
                    if (Cukey != null)
                    {
                        Cukey.SetValue(cGlobal.LanguageCodeValueName, LanguageCode, RegistryValueKind.String);
                        // The id is written as a DWORD and the code as a string, which matches how
                        // the readers convert them with Convert.ToInt32 and Convert.ToString.
                        Cukey.SetValue(cGlobal.LanguageIdValueName, LanguageID, RegistryValueKind.DWord);
                    }

                    RegistryKey LMkey = Registry.LocalMachine.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, true);
                    if (LMkey == null)
                    {
                        LMkey = Registry.LocalMachine.CreateSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey);
                    }
                    if (LMkey != null)
                    {
                        LMkey.SetValue(cGlobal.LanguageCodeValueName, LanguageCode, RegistryValueKind.String);
                        LMkey.SetValue(cGlobal.LanguageIdValueName, LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (Exception e)
                {
                    this.oUtils.WriteToFile(String.Format(cGlobal.SetLanguageKeysErrorFormat, this, e.Message));
                }
                try
                {
                    RegistryKey cukey = Registry.CurrentUser.OpenSubKey(cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey, true);
                    if (cukey != null)
                    {
                        // First throws when no value matches, and that exception is caught and
                        // logged just below. The second user-key write happens only when the code
                        // value already exists.
                        string sVal = cukey.GetValueNames().First(x => x.ToLower() == cGlobal.LanguageCodeValueKey);
                        if (!string.IsNullOrEmpty(sVal))
                        {
                            cukey.SetValue(cGlobal.LanguageCodeValueName, LanguageCode, RegistryValueKind.String);
                            cukey.SetValue(cGlobal.LanguageIdValueName, LanguageID, RegistryValueKind.DWord);
                        }
                    }
                }
                catch (Exception e)
                {
                    this.oUtils.WriteToFile(string.Format(cGlobal.SetLanguageUserKeyErrorFormat, this, e.Message));
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.SetLanguageInRegistryErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Loads the first SettingsScan row into the general-setting properties. When the table is
        /// missing or empty, the constructor defaults stay.
        /// </summary>
        public void ShowGeneralSettings()
        {
            try
            {
                if (this.oSQliteHelper.doesTableExist(cGlobal.SettingsScanTable))
                {
                    DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectGeneralSettingsQuery);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.AutoScan = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoScanColumn]);
                        this.AutoUpdate = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoUpdateColumn]);
                        this.AutoLaunch = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoLaunchColumn]);
                        this.ScanCompressedFile = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ScanCompressedColumn]);
                        // Going through the property, not the field, also updates
                        // cGlobal.bExitOnClose.
                        this.ExitOnClose = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ExitOnCloseColumn]);
                        this.LanguagePref = Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.LanguagePrefColumn]);
                        this.AutoSendLogs = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoSendLogsColumn]);
                        // ProductMessages has its own try, so a database value that cannot be
                        // converted, such as a null in a column that was added later, gives true
                        // instead of stopping the whole load.
                        try
                        {
                            this.ProductMessages = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.ProductMessagesColumn]);
                        }
                        catch (Exception e)
                        {
                            this.ProductMessages = true;
                            this.oUtils.WriteToFile(String.Format(cGlobal.ProductMessagesErrorFormat, this, e.Message));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.ShowGeneralSettingsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Saves the current property values. AutoSendLogs is taken from the property in both
        /// overloads because it has no parameter.
        /// </summary>
        public bool SaveGeneralSettings()
        {
            return SaveGeneralSettings(AutoScan, AutoUpdate, AutoLaunch, ScanCompressedFile, ExitOnClose, LanguagePref, ProductMessages);
        }
        /// <summary>
        /// Updates the row with the highest id when one exists, otherwise inserts one, then always
        /// writes the language to the registry. True means the table existed and no step threw. A
        /// missing table returns false even though the registry write still runs.
        /// </summary>
        public bool SaveGeneralSettings(bool oAutoScan, bool oAutoUpdate, bool oAutoLaunch, bool oScanCompressed, bool oExitOnClose, int olanguagePref, bool oProductMessages)
        {
            bool bRet = false;
            try
            {
                if (this.oSQliteHelper.doesTableExist(cGlobal.SettingsScanTable))
                {
                    var rowCount = this.oSQliteHelper.getMax(cGlobal.SettingsScanIdColumn, cGlobal.SettingsScanMaxSource);
                    if (rowCount > 0)
                    {
                        // The update writes each flag as 1 or 0 through Convert.ToInt32. The row
                        // key from getMax is the last format argument.
                        this.oSQliteHelper.deleteData(string.Format(cGlobal.UpdateGeneralSettingsFormat, Convert.ToInt32(oAutoScan), Convert.ToInt32(oAutoUpdate), Convert.ToInt32(oAutoLaunch),
                            Convert.ToInt32(oScanCompressed), Convert.ToInt32(oExitOnClose), olanguagePref, Convert.ToInt32(AutoSendLogs), Convert.ToInt32(oProductMessages), rowCount));
                    }
                    else
                    {
                        // The insert passes the flags as the strings True and False, paired with
                        // their byte codes, instead of the 1 and 0 the update uses.
                        this.oSQliteHelper.insertData(cGlobal.SettingsScanTable, new[] { cGlobal.AutoScanColumn, cGlobal.AutoUpdateColumn, cGlobal.AutoLaunchColumn, cGlobal.ScanCompressedColumn, cGlobal.ExitOnCloseColumn, cGlobal.LanguagePrefColumn, cGlobal.AutoSendLogsColumn, cGlobal.ProductMessagesColumn },
                        new byte[] { 2, 2, 2, 2, 2, 2, 2, 2 },
                        new string[] { oAutoScan.ToString(), oAutoUpdate.ToString(), oAutoLaunch.ToString(), oScanCompressed.ToString(), oExitOnClose.ToString(), olanguagePref.ToString(), AutoSendLogs.ToString(), oProductMessages.ToString() });

                    }
                    bRet = true;
                }
                SetLanguageInRegistry();
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.SaveGeneralSettingsErrorFormat, this, e.Message));
            }
            return bRet;
        }

        /// <summary>
        /// Stores only the update setting. It changes the AutoUpdate column of the highest-id row,
        /// or inserts a row with just that column when the table is empty. The integer is written
        /// as given, so callers choose its value.
        /// </summary>
        public bool SaveUpdateSettings(int AutoUpdate)
        {
            bool bRet = false;
            try
            {
                if (this.oSQliteHelper.doesTableExist(cGlobal.SettingsScanTable))
                {

                    var rowCount = this.oSQliteHelper.getMax(cGlobal.SettingsScanIdColumn, cGlobal.SettingsScanMaxSource);
                    if (rowCount > 0)
                    {
                        this.oSQliteHelper.deleteData(string.Format(cGlobal.UpdateAutoUpdateFormat, AutoUpdate, rowCount));
                    }
                    else
                    {
                        this.oSQliteHelper.insertData(cGlobal.SettingsScanTable, new[] { cGlobal.AutoUpdateColumn }, new byte[] { 2 }, new string[] { AutoUpdate.ToString() });
                    }
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.SaveUpdateSettingsErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Works out the install and registration state from a CLSID key under HKEY_LOCAL_MACHINE.
        /// The key's subkey that starts with "file" is checked for an install location holding the
        /// product exe, with the Program Files copy as the fallback. Registration values then
        /// refine the result. If anything is missing, the state stays NotInstalled.
        /// </summary>
        public void GetRCPDetails(out cEnums.PBInstalledState InstalledState, out int ErrorFound)
        {
            InstalledState = cEnums.PBInstalledState.NotInstalled;
            ErrorFound = 0;
            int nIsRegistered = 0, isxpiredd = 0;
            string sInstallLocation = string.Empty;
            try
            {
                string sProductExe = cGlobal.RcpProductExe;
                string defaultProductExe = string.Empty;
                // On 64-bit Windows the default copy is looked for under the 32-bit Program Files
                // folder, otherwise under Program Files.
                if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                {
                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86) + @"\", sProductExe);
                }
                else
                {
                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES) + @"\", sProductExe);
                }
                string sRegPath = @"SOFTWARE\Classes\CLSID\{52AD3CA6-60AF-4C8A-8627-9D80F51864F8}";
                if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                {
                    // First throws when no subkey name starts with "file". The catch below then
                    // logs it and the state stays NotInstalled.
                    string sKey = Registry.LocalMachine.OpenSubKey(sRegPath).GetSubKeyNames().Where(x => x.ToLower().StartsWith(@"file")).
                        First();
                    if (!string.IsNullOrEmpty(sKey))
                    {
                        sRegPath = Path.Combine(sRegPath, sKey);
                        if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                        {
                            sInstallLocation = Convert.ToString(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.RcpInstallLocationValueName, string.Empty));
                            // If a location is recorded, its exe is checked first and then the
                            // default path. If no location is recorded, only the default path
                            // decides.
                            if (!string.IsNullOrEmpty(sInstallLocation))
                            {
                                if (File.Exists(Path.Combine(sInstallLocation, sProductExe)))
                                {
                                    InstalledState = cEnums.PBInstalledState.Installed;
                                }
                                else if (File.Exists(defaultProductExe))
                                {
                                    InstalledState = cEnums.PBInstalledState.Installed;
                                }
                                else
                                {
                                    InstalledState = cEnums.PBInstalledState.NotInstalled;
                                }
                            }
                            else if (File.Exists(defaultProductExe))
                            {
                                InstalledState = cEnums.PBInstalledState.Installed;
                            }
                            else
                            {
                                InstalledState = cEnums.PBInstalledState.NotInstalled;
                            }
                            // The default path is rebuilt exactly as at the top and checked once
                            // more, so this step gives the same answer as the checks above.
                            if (InstalledState == cEnums.PBInstalledState.NotInstalled)
                            {
                                if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                                {
                                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86) + @"\", sProductExe);
                                }
                                else
                                {
                                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES) + @"\", sProductExe);
                                }
                                InstalledState = File.Exists(defaultProductExe) ? cEnums.PBInstalledState.Installed : cEnums.PBInstalledState.NotInstalled;
                            }
                            // Both values default to -1 when they are absent. The registration
                            // step applies only when both are present; otherwise the file-based
                            // state stands.
                            nIsRegistered = Convert.ToInt32(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.RcpRegisteredValueName, -1));
                            isxpiredd = Convert.ToInt32(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.RcpExpiredValueName, -1));
                            // Both present: registered 1 with expired 0 gives Registered,
                            // registered 1 with any other expired value gives Expired, and any
                            // registered value other than 1 gives UnRegistered. For example, 1 and
                            // 0 gives Registered, and 0 and 0 gives UnRegistered.
                            if (nIsRegistered != -1 && isxpiredd != -1)
                            {
                                if (nIsRegistered == 1)
                                {
                                    if (isxpiredd == 0)
                                    {
                                        InstalledState = cEnums.PBInstalledState.Registered;
                                    }
                                    else
                                    {
                                        InstalledState = cEnums.PBInstalledState.Expired;
                                    }
                                }
                                else
                                {
                                    InstalledState = cEnums.PBInstalledState.UnRegistered;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetRcpDetailsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// The key's presence alone gives Installed. The exe check can only lower that to
        /// NotInstalled when a recorded install location holds no exe and none is at the default
        /// path.
        /// </summary>
        /// <summary>
        /// True when the registry cleaner is installed, as GetRCPDetails finds it.
        /// </summary>
        public bool IsRegistryCleanerInstalled()
        {
            cEnums.PBInstalledState oState;
            int iErrorFound;
            // The result is true only when the state is exactly Installed. Registered, Expired,
            // UnRegistered and NotInstalled all return false.
            GetRCPDetails(out oState, out iErrorFound);
            return oState == cEnums.PBInstalledState.Installed;
        }

        /// <summary>
        /// Starts at Installed as soon as the CLSID key exists. A recorded install location can
        /// drop that to NotInstalled when neither its exe nor the default copy exists. Then the
        /// expiry values always replace the file-based answer.
        /// </summary>
        public void GetADUDetails(out cEnums.PBInstalledState InstalledState, out int ErrorFound)
        {
            InstalledState = cEnums.PBInstalledState.NotInstalled;
            ErrorFound = 0;
            try
            {
                string ProductExe = cGlobal.AduProductExe;
                string defaultExePath = string.Empty;
                if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                {
                    defaultExePath = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86) + @"\", ProductExe);
                }
                else
                {
                    defaultExePath = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES) + @"\", ProductExe);
                }
                string sRegPath = @"SOFTWARE\Classes\CLSID\{C64368B9-2077-46DC-B70E-1880A16B51AB}";
                int nIsRegistered = 0;
                string sLocInstallation = string.Empty;
                if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                {
                    InstalledState = cEnums.PBInstalledState.Installed;
                    if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                    {
                        sLocInstallation = Convert.ToString(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.AduInstallLocationValueName, string.Empty));
                        if (!string.IsNullOrEmpty(sLocInstallation))
                        {
                            if (File.Exists(Path.Combine(sLocInstallation, ProductExe)))
                            {
                                InstalledState = cEnums.PBInstalledState.Installed;
                            }
                            else if (File.Exists(defaultExePath))
                            {
                                InstalledState = cEnums.PBInstalledState.Installed;
                            }
                            else
                            {
                                InstalledState = cEnums.PBInstalledState.NotInstalled;
                            }
                        }
                        // An empty expiry date gives UnRegistered. Otherwise the expired flag,
                        // which defaults to 0, decides: 0 gives Registered and any other number
                        // gives Expired. So with the key present, the final state never comes from
                        // the exe check.
                        string sExpiredDate = Convert.ToString(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.AduExpiryDateValueName, string.Empty));
                        nIsRegistered = Convert.ToInt32(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.AduExpiredValueName, 0));
                        if (!string.IsNullOrEmpty(sExpiredDate))
                        {
                            if (nIsRegistered == 0)
                            {
                                InstalledState = cEnums.PBInstalledState.Registered;
                            }
                            else
                            {
                                InstalledState = cEnums.PBInstalledState.Expired;
                            }
                        }
                        else
                        {
                            InstalledState = cEnums.PBInstalledState.UnRegistered;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetAduDetailsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Returns true when the product exe exists under the recorded install location or, failing
        /// that, in the Program Files default. Unlike GetADUDetails, it checks files only and
        /// ignores the registration values.
        /// </summary>
        internal bool IsADUInstalled()
        {
            bool retVal = false;
            try
            {
                string ProductExe = cGlobal.AduProductExe;
                string defaultProductExe = string.Empty;
                if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                {
                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86), ProductExe);
                }
                else
                {
                    defaultProductExe = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), ProductExe);
                }
                string sRegPath = @"SOFTWARE\Classes\CLSID\{C64368B9-2077-46DC-B70E-1880A16B51AB}";
                if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                {
                    if (Registry.LocalMachine.OpenSubKey(sRegPath) != null)
                    {
                        // When no location is recorded, Path.Combine returns just the exe name, so
                        // File.Exists then looks in the current working directory.
                        if (File.Exists(Path.Combine(Convert.ToString(Registry.LocalMachine.OpenSubKey(sRegPath).GetValue(cGlobal.AduInstallLocationValueName, string.Empty)), ProductExe)))
                        {
                            retVal = true;
                        }
                    }
                }
                if (!retVal)
                {
                    retVal = File.Exists(defaultProductExe);
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.IsAduInstalledErrorFormat, this, e.Message));
            }
            return retVal;
        }
        /// <summary>
        ///Add ino context menu
        /// </summary>
        public void AddInWindowsContextMenu()
        {
            // Adds two entries under the all-files class key: a handler subkey whose value holds
            // the command built from the startup folder, and a shell command subkey whose default
            // value runs this executable with cGlobal.ContextMenuArguments.
            try
            {
                RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sShellExtnKey_DND, true);
                if (rk != null)
                {
                    // CreateSubKey opens the subkey if it already exists, so running this again
                    // overwrites the value instead of failing.
                    RegistryKey rk1 = rk.CreateSubKey(cGlobal.ContextMenuSubKeyPrefix + cGlobal.GetProductNameFromDesc());
                    rk1.SetValue(cGlobal.ContextMenuValueName, cGlobal.ContextMenuCommandPrefix + Path.Combine(Application.StartupPath, cGlobal.GetProductName() + cGlobal.ContextMenuExeSuffix) + cGlobal.ContextMenuCommandSuffix);
                    rk1.Close();
                    rk.Close();
                }
                // This key is made with CreateSubKey, so it and any missing parent keys are
                // created even when the handler key above could not be opened.
                RegistryKey rk2 = Registry.ClassesRoot.CreateSubKey(sShellExtnKey_DND +
                    cGlobal.ContextMenuShellSubKey + cGlobal.GetProductNameFromDesc() + cGlobal.ContextMenuCommandSubKey);
                if (rk2 != null)
                {
                    rk2.SetValue("", Application.ExecutablePath +
                        cGlobal.ContextMenuArguments);
                    rk2.Close();

                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.AddContextMenuErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Remove from context menu
        /// </summary>
        public void RemoveFromWindowsContextMenu()
        {
            try
            {
                RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sShellExtnKey_DND, true);
                if (rk != null)
                {
                    // Only the handler subkey is removed here; the shell command subkey written by
                    // AddInWindowsContextMenu is not touched. DeleteSubKeyTree throws when the
                    // subkey is missing, and that is logged.
                    rk.DeleteSubKeyTree(cGlobal.ContextMenuSubKeyPrefix + cGlobal.GetProductNameFromDesc());
                    rk.Close();
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.RemoveContextMenuErrorFormat, this, e.Message));
            }

        }
        /// <summary>
        /// Replaces any task with the startup name with one that runs this executable with sParams
        /// when any member of the built-in Users group logs on. The return value is the result of
        /// cTaskScheduler.CreateSchedule, yet the definition is registered whatever that result is.
        /// An exception anywhere gives false.
        /// </summary>
        private bool CreateScheduleForStartup(string sParams)
        {
            bool bRet = false;
            try
            {
                TaskService taskService = new TaskService();
                // The name comparison is case-insensitive, so a task whose name differs only in
                // case is also deleted before the new one is registered.
                if (taskService.RootFolder.Tasks.Count(oTask => oTask.Name.ToLower() == m_sTaskName.ToLower()) > 0)
                {
                    taskService.RootFolder.DeleteTask(m_sTaskName);
                }
                TaskDefinition td = taskService.NewTask();
                // The task is allowed to start and keep running on battery power.
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                // The task runs under a group rather than one account: GetUserGroups gives the
                // local name of the built-in Users group, and the Group logon type starts it in
                // the session of whichever member logs on.
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;
                // Highest run level is set only for Windows major versions above 5, because the
                // 5.x scheduler has no run-level setting.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                }
                cTaskScheduler.TriggerSettings oTriggerSettings = new cTaskScheduler.TriggerSettings();
                td.Triggers.Add(new LogonTrigger());
                td.Actions.Add(new ExecAction(Application.ExecutablePath, sParams, null));
                // The trigger settings passed by reference are freshly made defaults, and
                // CreateSchedule may change the definition before it is registered.
                bRet = _oTaskSchure.CreateSchedule(ref oTriggerSettings, ref td, false);
                taskService.RootFolder.RegisterTaskDefinition(m_sTaskName, td);
                taskService.Dispose();
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.CreateScheduleErrorFormat, this, e.ToString()));
            }
            return bRet;
        }

        /// <summary>
        /// Same as the single-argument form, except the logon trigger only becomes active once its
        /// start boundary passes.
        /// </summary>
        private bool CreateScheduleForStartup(string sParams, int delayDays)
        {
            bool bRet = false;
            try
            {
                TaskService taskService = new TaskService();
                if (taskService.RootFolder.Tasks.Count(oTask => oTask.Name.ToLower() == m_sTaskName.ToLower()) > 0)
                {
                    taskService.RootFolder.DeleteTask(m_sTaskName);
                }
                TaskDefinition td = taskService.NewTask();
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;

                if (Environment.OSVersion.Version.Major > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                }
                cTaskScheduler.TriggerSettings oTriggerSettings = new cTaskScheduler.TriggerSettings();
                // The start boundary is now plus delayDays. For a delay of 3, logons during the
                // next three days do not start the task.
                td.Triggers.Add(new LogonTrigger());
                (td.Triggers[0] as LogonTrigger).StartBoundary = DateTime.Now.AddDays(delayDays);
                td.Actions.Add(new ExecAction(Application.ExecutablePath, sParams, null));
                bRet = _oTaskSchure.CreateSchedule(ref oTriggerSettings, ref td, false);
                taskService.RootFolder.RegisterTaskDefinition(m_sTaskName, td);
                taskService.Dispose();
            }
            catch (Exception e)
            {
                bRet = false;
                this.oUtils.WriteToFile(String.Format(cGlobal.CreateDelayedScheduleErrorFormat, this, e.ToString()));
            }
            return bRet;
        }
        /// <summary>
        /// Translates the well-known BUILTIN\Users SID to its account name, so the group is found
        /// on localized Windows where the name differs. Exceptions are not caught here; the
        /// callers' catch blocks log them.
        /// </summary>
        public string GetUserGroups()
        {
            SecurityIdentifier usersSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            NTAccount usersAccount = (NTAccount)usersSid.Translate(typeof(NTAccount));
            return usersAccount.Value;
        }


        public bool CheckIfStartupExists_XP()
        {
            // The result starts as true, so an exception while opening the key is logged and the
            // method still reports that the entry exists.
            bool bRet = true;
            try
            {
                // CreateSubKey opens the Run key for writing and creates it if absent, which needs
                // write access to HKEY_LOCAL_MACHINE just to read one value.
                RegistryKey HKLMRegKey = Registry.LocalMachine.CreateSubKey(sRegBaseKey);
                if (HKLMRegKey != null)
                {
                    if (HKLMRegKey.GetValue(m_sTaskName) == null)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                    HKLMRegKey.Close();
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.CheckStartupErrorFormat, this, e.Message));
            }
            this.oUtils.WriteToFile(cGlobal.StartupExistsLogPrefix + bRet.ToString());
            return bRet;
        }
        public void RemoveFromStartup_XP()
        {
            try
            {
                RegistryKey HKLMRegKey = Registry.LocalMachine.CreateSubKey(sRegBaseKey);
                if (HKLMRegKey != null)
                {
                    // DeleteValue throws when the value is absent, so removing an entry that is
                    // not there is logged as an error.
                    HKLMRegKey.DeleteValue(m_sTaskName);
                    HKLMRegKey.Close();
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.RemoveStartupXpErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Registers a logon start with cGlobal.StartupScanArguments. A scheduled task is tried
        /// only when the scheduler service is present and the Windows major version is above 5.
        /// Otherwise, or if task creation fails, a machine-wide Run value is written instead.
        /// </summary>
        public void AddInStartupList()
        {
            try
            {
                bool bSuccess = false;
                string sParams = cGlobal.StartupScanArguments;
                if (_oTaskSchure.IsSchedulerService())
                {
                    if (Environment.OSVersion.Version.Major > 5)
                    {
                        bSuccess = CreateScheduleForStartup(sParams);
                    }
                }
                if (!bSuccess)
                {
                    RegistryKey HKLMRegKey = Registry.LocalMachine.CreateSubKey(sRegBaseKey);
                    if (HKLMRegKey != null)
                    {
                        // The Run value's data is the cGlobal prefix, the executable path, the
                        // separator and then the arguments, all joined into one command line.
                        HKLMRegKey.SetValue("" + m_sTaskName, cGlobal.StartupCommandPrefix + Application.ExecutablePath +
                                      cGlobal.StartupCommandSeparator + sParams);
                        HKLMRegKey.Close();
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.AddStartupErrorFormat, this, e.Message));
            }
        }

        /// <summary>
        /// Clears every existing startup entry before adding one that uses the clean arguments, so
        /// only one startup entry remains afterwards.
        /// </summary>
        public void AddInStartupListForClean()
        {
            try
            {
                RemoveFromStartupList();
                bool bSuccess = false;
                string sParams = cGlobal.StartupCleanArguments;
                // For an "en_us" language setting on an unregistered copy, the unregistered clean
                // arguments are used instead. A null CurrentLangSettings throws here and the whole
                // method is logged and skipped.
                if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() == "en_us" && !cGlobal.cRegDetails.IsRegistered)
                    sParams = cGlobal.StartupCleanUnregisteredArguments;
                if (_oTaskSchure.IsSchedulerService())
                {
                    if (Environment.OSVersion.Version.Major > 5)
                    {
                        bSuccess = CreateScheduleForStartup(sParams);
                    }
                }
                if (!bSuccess)
                {
                    RegistryKey HKLMRegKey = Registry.LocalMachine.CreateSubKey(sRegBaseKey);
                    if (HKLMRegKey != null)
                    {
                        HKLMRegKey.SetValue("" + m_sTaskName, cGlobal.StartupCommandPrefix + Application.ExecutablePath +
                                      cGlobal.StartupCommandSeparator + sParams);
                        HKLMRegKey.Close();
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.AddStartupForCleanErrorFormat, this, e.Message));
            }
        }

        /// <summary>
        /// Adds a logon start with cGlobal.DelayedStartupArguments, using the dated trigger when a
        /// scheduled task can be made.
        /// </summary>
        public void AddInDelayedStartupList(int DelayDays)
        {
            try
            {
                bool bSuccess = false;
                string sParams = cGlobal.DelayedStartupArguments;
                if (_oTaskSchure.IsSchedulerService())
                {
                    if (Environment.OSVersion.Version.Major > 5)
                    {
                        bSuccess = CreateScheduleForStartup(sParams, DelayDays);
                    }
                }
                // The Run-key fallback carries no delay, so there the program starts at the next
                // logon.
                if (!bSuccess)
                {
                    RegistryKey HKLMRegKey = Registry.LocalMachine.CreateSubKey(sRegBaseKey);
                    if (HKLMRegKey != null)
                    {
                        HKLMRegKey.SetValue("" + m_sTaskName, cGlobal.StartupCommandPrefix + Application.ExecutablePath +
                                      cGlobal.StartupCommandSeparator + sParams);
                        HKLMRegKey.Close();
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.AddDelayedStartupErrorFormat, this, e.Message));
            }
        }

        /// <summary>
        /// Removes the startup task and both Run values, under the local machine and the current
        /// user. It does the same for the legacy name when cGlobal reports a legacy startup. Each
        /// removal is skipped when its entry is absent.
        /// </summary>
        public void RemoveFromStartupList()
        {
            try
            {

                // Without the scheduler service no task is looked for, but the registry entries
                // below are still cleared.
                if (_oTaskSchure.IsSchedulerService())
                {
                    TaskService taskService = new TaskService();
                    if (taskService.RootFolder.Tasks.Count(oTask => oTask.Name.ToLower() == m_sTaskName.ToLower()) > 0)
                    {
                        taskService.RootFolder.DeleteTask(m_sTaskName);
                    }

                    if (cGlobal.IsLegacyStartupPresent())
                    {
                        if (taskService.RootFolder.Tasks.Count(oTask => oTask.Name.ToLower() == cGlobal.LegacyTaskName.ToLower()) > 0)
                        {
                            taskService.RootFolder.DeleteTask(cGlobal.LegacyTaskName);
                        }
                    }
                }

                RegistryKey HKLMkey = Registry.LocalMachine.OpenSubKey(sRegBaseKey, true);
                if (HKLMkey != null)
                {
                    String[] names = HKLMkey.GetValueNames();
                    List<string> valuesList = new List<string>(names.Length);
                    valuesList.AddRange(names);
                    // Checking the listed value names first avoids the exception DeleteValue
                    // throws for a missing name. List.Contains matches names with exact case.
                    if (valuesList.Contains(m_sTaskName))
                    {
                        HKLMkey.DeleteValue(m_sTaskName);
                    }
                    if (cGlobal.IsLegacyStartupPresent())
                    {
                        if (valuesList.Contains(cGlobal.LegacyTaskName))
                        {
                            HKLMkey.DeleteValue(cGlobal.LegacyTaskName);
                        }
                    }
                    HKLMkey.Close();
                }


                // A per-user Run value is also removed even though the add methods only write the
                // machine key.
                RegistryKey CUkey = Registry.CurrentUser.OpenSubKey(sRegBaseKey, true);
                if (CUkey != null)
                {
                    String[] names = CUkey.GetValueNames();
                    List<string> valuesList = new List<string>(names.Length);
                    valuesList.AddRange(names);
                    if (valuesList.Contains(m_sTaskName))
                    {
                        CUkey.DeleteValue(m_sTaskName);
                    }
                    if (cGlobal.IsLegacyStartupPresent())
                    {
                        if (valuesList.Contains(cGlobal.LegacyTaskName))
                        {
                            CUkey.DeleteValue(cGlobal.LegacyTaskName);
                        }
                    }
                    CUkey.Close();
                }

            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.RemoveStartupErrorFormat, this, e.Message));
            }
        }
        public void SetLanguage(string sLangaugeName)
        {
            try
            {
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(string.Format(cGlobal.SetLanguageErrorFormat, this, e.Message));
            }
        }

        /// <summary>
        /// Resets the proxy fields to their defaults and then loads the first stored row. The row
        /// is used only when its id column equals 1; any other row, or no row, leaves the defaults:
        /// auto-detect on, no proxy, empty address and credentials, and port 0.
        /// </summary>
        public void GetInternetSettings()
        {
            try
            {
                this._AutoDetectIESettings = true;
                this._UseProxy = false;
                this._IPAddress = this._username = this._password = string.Empty;
                this._Port = 0;
                DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectInternetSettingsQuery);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToInt32(ds.Tables[0].Rows[0][cGlobal.InternetSettingsIdColumn]) == 1)
                    {
                        this._UseProxy = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.UseProxyColumn]);
                        this._IPAddress = Convert.ToString(ds.Tables[0].Rows[0][cGlobal.ProxyAddressColumn]);
                        // An empty port value becomes 0 before conversion. A port stored as "8080"
                        // becomes 8080.
                        this._Port = Convert.ToInt32(Convert.ToString(ds.Tables[0].Rows[0][cGlobal.ProxyPortColumn])==string.Empty?0:ds.Tables[0].Rows[0][cGlobal.ProxyPortColumn]);
                        this._AutoDetectIESettings = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoDetectIESettingsColumn]);
                        this._UseAuthentication = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.UseAuthenticationColumn]);
                        this._username = Convert.ToString(ds.Tables[0].Rows[0][cGlobal.ProxyUserNameColumn]);
                        this._password = Convert.ToString(ds.Tables[0].Rows[0][cGlobal.ProxyPasswordColumn]);
                    }
                    else
                    {
                        this._AutoDetectIESettings = true;
                        this._UseProxy = false;
                        this._IPAddress = this._username = this._password = string.Empty;
                        this._Port = 0;
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetInternetSettingsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Stores the proxy settings by updating the row with the highest id, or inserting one when
        /// the table is empty. Flags go in as 1 or 0 on update and as True or False on insert. True
        /// means no exception was raised.
        /// </summary>
        public bool SetInternetSettings(bool UseProxy, bool AutoDetectIESettings, string IPAddress, int Port, bool UseAuthentication, string userName, string sPassword)
        {
            bool bRet = false;
            try
            {
                var rowCount = this.oSQliteHelper.getMax(cGlobal.InternetSettingsTable, cGlobal.InternetSettingsIdColumn);
                if (rowCount > 0)
                {

                    // The address, user name and password are quote-escaped before they go into
                    // the update statement text; the insert passes them as separate values.
                    this.oSQliteHelper.deleteData(String.Format(cGlobal.UpdateInternetSettingsFormat,
                              Convert.ToInt32(UseProxy), Convert.ToInt32(AutoDetectIESettings), EscapeSql(IPAddress), Port,
                              Convert.ToInt32(UseAuthentication), EscapeSql(userName), EscapeSql(sPassword), rowCount));
                }
                else
                {
                    this.oSQliteHelper.insertData(cGlobal.InternetSettingsTable, new[] { cGlobal.UseProxyColumn, cGlobal.AutoDetectIESettingsColumn, cGlobal.ProxyAddressColumn, cGlobal.ProxyPortColumn, cGlobal.UseAuthenticationColumn, cGlobal.ProxyUserNameColumn, cGlobal.ProxyPasswordColumn },
                     new byte[] { 2, 2, 1, 1, 2, 1, 1 },
                     new string[] { UseProxy.ToString(), AutoDetectIESettings.ToString(), IPAddress, Port.ToString(), UseAuthentication.ToString(), userName, sPassword });
                }
                bRet = true;
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.SetInternetSettingsErrorFormat, this, e.Message));
            }
            return bRet;
        }

        /// <summary>
        /// Builds the proxy for network calls from freshly reloaded settings. An explicit address
        /// and port are used only when a proxy is on and auto-detect is off, with credentials added
        /// when authentication is on. Every other case uses WebProxy.GetDefaultProxy, the system
        /// proxy settings. An exception yields null.
        /// </summary>
        public WebProxy LoadProxySettings()
        {
            WebProxy IEWebProxy = null;
            try
            {
                // Reloading first means a change saved with SetInternetSettings is used without
                // constructing a new settings object.
                GetInternetSettings();
                if (_UseProxy)
                {
                    if (!_AutoDetectIESettings)
                    {
                        IEWebProxy = new WebProxy(_IPAddress, _Port);
                        if (_UseAuthentication)
                        {
                            NetworkCredential myProxyCredentials = new NetworkCredential(_username, _password);
                            IEWebProxy.Credentials = myProxyCredentials;
                        }
                    }
                    else
                    {
                        IEWebProxy = WebProxy.GetDefaultProxy();
                    }
                }
                else
                {
                    IEWebProxy = WebProxy.GetDefaultProxy();

                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(string.Format(cGlobal.LoadProxySettingsErrorFormat, this, e.Message));
            }

            return IEWebProxy;
        }

        public void GetShieldSettings()
        {
            try
            {
                // An unregistered or expired copy turns both shields off and returns before the
                // table is read, whatever is stored.
                if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                {
                    HostShieldEnabled = this.IEHomeScanEnabled = false;
                    return;
                }
                if (this.oSQliteHelper.doesTableExist(cGlobal.ShieldSettingsTable))
                {
                    DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectShieldSettingsQuery);
                    // Rows are applied in order, so when a type appears twice the later row wins.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The stored type is parsed with Enum.Parse. A number with no named member
                        // parses without error and reaches the default branch, which turns both
                        // shields off, including one an earlier row turned on.
                        switch ((cEnums.eShieldType)Enum.Parse(typeof(cEnums.eShieldType), ds.Tables[0].Rows[i][cGlobal.ShieldTypeColumn].ToString()))
                        {
                            case cEnums.eShieldType.HostFileMonitor:
                                HostShieldEnabled = Convert.ToBoolean(ds.Tables[0].Rows[i][cGlobal.ShieldEnabledColumn]);
                                break;
                            case cEnums.eShieldType.IEHomePageMonitor:
                                this.IEHomeScanEnabled = Convert.ToBoolean(ds.Tables[0].Rows[i][cGlobal.ShieldEnabledColumn]);
                                break;
                            default: HostShieldEnabled = IEHomeScanEnabled = false; break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(string.Format(cGlobal.GetShieldSettingsErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Stores the on or off state of one shield type in the row found for that type, or inserts
        /// a row when none exists. It then reloads both shield properties. True means the table
        /// existed and nothing threw.
        /// </summary>
        public bool SetShieldSettings(cEnums.eShieldType oShieldType, bool EnabledState)
        {
            bool bRet = false;
            try
            {
                if (oSQliteHelper.doesTableExist(cGlobal.ShieldSettingsTable))
                {
                    // The where clause takes the shield type's integer, so getMax returns the
                    // highest row id for that type, or 0 when the type has no row yet.
                    var rowCount = this.oSQliteHelper.getMax(cGlobal.ShieldSettingsIdColumn, cGlobal.ShieldSettingsMaxSource,
                        cGlobal.ShieldTypeWhereClause + (int)oShieldType);
                    if (rowCount > 0)
                    {

                        this.oSQliteHelper.deleteData(string.Format(cGlobal.UpdateShieldSettingsFormat,
                              Convert.ToInt32(EnabledState), rowCount));
                    }
                    else
                    {
                        this.oSQliteHelper.insertData(cGlobal.ShieldSettingsInsertTable, new[] { cGlobal.ShieldTypeIdColumn, cGlobal.ShieldNameColumn, cGlobal.ShieldStateColumn },
                    new byte[] { 2, 1, 2 },
                    new string[] { ((int)oShieldType).ToString(), oShieldType.ToString(), EnabledState.ToString() });
                    }
                    // Reloading runs the registration check again, so on an unregistered or
                    // expired copy the property reads false even right after it was saved as true.
                    GetShieldSettings();
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.SetShieldSettingsErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Returns the stored events for one shield type. The two localized resource strings are
        /// spliced into the statement between the cGlobal query parts, so changing their
        /// translations changes the query text. An exception returns an empty DataSet.
        /// </summary>
        public DataSet GetShieldEvents(cEnums.eShieldType oShieldType)
        {
            DataSet ds = new DataSet();
            try
            {
                string sWhrClause = cResourceManager.LoadString("MN_SHADOW_EXPLORER_WINDOWS");
                string ScanCookies = cResourceManager.LoadString("LBL_GRD_LOCATION");
                ds = this.oSQliteHelper.SelectData(cGlobal.ShieldEventsQueryPart1 + sWhrClause
                    + cGlobal.ShieldEventsQueryPart2 + ScanCookies + cGlobal.ShieldEventsQueryPart3 + (int)oShieldType);
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.GetShieldEventsErrorFormat, this, e.Message));
            }
            return ds;
        }
        /// <summary>
        /// Appends one cShieldEventItem for each stored event row, with the path lowercased so
        /// lookups can compare against lowercased paths. The list is not cleared first; the
        /// constructor calls this once on the fresh empty list.
        /// </summary>
        public void LoadShieldEventList()
        {
            try
            {
                DataSet ds = this.oSQliteHelper.SelectData(cGlobal.SelectShieldEventsQuery);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Stored types are parsed with Enum.Parse, so a value that cannot be parsed
                    // throws. The catch then logs it, and rows before it stay in the list.
                    cEnums.eShieldType ShieldType = (cEnums.eShieldType)Enum.Parse(typeof(cEnums.eShieldType), ds.Tables[0].Rows[i][cGlobal.ShieldEventTypeColumn].ToString());
                    ShieldEventList.Add(new cShieldEventItem()
                    {
                        EventID = Convert.ToInt32(ds.Tables[0].Rows[i][cGlobal.ShieldEventIdColumn]),
                        Path = Convert.ToString(ds.Tables[0].Rows[i][cGlobal.ShieldEventPathColumn]).ToLower(),
                        Allowed = Convert.ToInt32(ds.Tables[0].Rows[i][cGlobal.ShieldEventAllowedColumn]),
                        ShieldType = ShieldType
                    });
                }
                ds.Clear();
                ds.Dispose();
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.LoadShieldEventListErrorFormat, this, e.Message));
            }
        }
        /// <summary>
        /// Always inserts a database row for the lowercased path. The in-memory list gets an item
        /// only when it has none for the same path and type, so repeated calls add duplicate rows
        /// but not duplicate list items.
        /// </summary>
        public bool AddShieldEvent(cEnums.eShieldType oShieldType, int IsAllowed, string sPath)
        {
            bool bRet = false;
            sPath = sPath.ToLower();
            try
            {
                this.oSQliteHelper.insertData(cGlobal.ShieldEventsTable, new[] { cGlobal.ShieldEventTypeColumn, cGlobal.ShieldEventAllowedColumn, cGlobal.ShieldEventPathColumn },
                    new byte[] { 2, 2, 1 },
                    new string[] { ((int)oShieldType).ToString(), IsAllowed.ToString(), sPath });
                if (ShieldEventList.Count(x => x.Path == sPath && x.ShieldType == oShieldType) == 0)
                {
                    // The new item's EventID keeps its default because the inserted row's id is
                    // not read back. DeleteShieldEvent_By_ID therefore cannot match it until the
                    // list is reloaded.
                    ShieldEventList.Add(new cShieldEventItem()
                    {
                        Path = sPath,
                        Allowed = IsAllowed,
                        ShieldType = oShieldType
                    });
                }
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.AddShieldEventErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Deletes the stored rows for the escaped path and the shield type, then drops list items
        /// with the same path and type.
        /// </summary>
        public bool DeleteShieldEvent(cEnums.eShieldType oShieldType, string sPath)
        {
            bool bRet = false;
            try
            {
                this.oSQliteHelper.deleteData(string.Format(cGlobal.DeleteShieldEventByPathFormat,
                    EscapeSql(sPath), (int)oShieldType));
                // The list is rebuilt with Where and ToList and assigned back, so a reference to
                // the old list taken earlier from ShieldEventList still holds the removed item.
                ShieldEventList = ShieldEventList.Where(x => !(x.Path == sPath && x.ShieldType == oShieldType)).ToList();
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.DeleteShieldEventErrorFormat, this, e.Message));
            }
            return bRet;
        }
        /// <summary>
        /// Deletes by row id and shield type, then drops list items whose EventID and type both
        /// match.
        /// </summary>
        public bool DeleteShieldEvent_By_ID(cEnums.eShieldType oShieldType, int nId)
        {
            bool bRet = false;
            try
            {
                this.oSQliteHelper.deleteData(string.Format(cGlobal.DeleteShieldEventByIdFormat,
                    nId, (int)oShieldType));
                // Matching needs both fields to agree, so an id under a different shield type is
                // left in place in the database and in the list.
                ShieldEventList = ShieldEventList.Where(x => !(x.EventID == nId && x.ShieldType == oShieldType)).ToList();
            }
            catch (Exception e)
            {
                this.oUtils.WriteToFile(String.Format(cGlobal.DeleteShieldEventByIdErrorFormat, this, e.Message));
            }
            return bRet;
        }
    }
}
