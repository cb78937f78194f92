using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using ScanEngine.Core;

namespace ScanEngine
{
    /// <summary>
    /// Names, SQL text, registry value names and paths of the settings database (cScanSettings,
    /// cSQliteFunction), the registry settings (cRegistrySettings), the language strings
    /// (cResourceManager) and the log files (CUtils).
    /// </summary>
    public static partial class cGlobal
    {
        // cGlobal.oScanSettings is created while cGlobal's static fields are still being set up,
        // and the order of field initializers across the parts of this class is not fixed. So
        // everything the cScanSettings constructor reads is a constant or a property here, never a
        // field with an initializer.

        #region Files and folders
        internal const string DatabaseFileName = "Settings.db";
        internal const string LogsFolderName = "Logs";
        internal const string TempFolderName = "Temp";
        internal const string DatabaseFolderName = "Database";
        internal const string UpdatesFolderName = "Updates";

        /// <summary>
        /// The Windows service that runs scheduled tasks (SaveData names the same service).
        /// </summary>
        internal const string SR_TASKSCHEDULER = "Schedule";

        /// <summary>
        /// Scan logs are XML files (CUtils.GenerateFinalLogXML loads them as XML) with an extension
        /// of their own: the log sender writes its upload beside them, under the log name with
        /// ".xml", and deletes it after sending.
        /// </summary>
        internal const string LogFileExtension = ".scanlog";

        /// <summary>
        /// The program's own log, written by CUtils.WriteToFile, in the per-user log folder.
        /// </summary>
        internal static string LogFilePath
        {
            get { return Path.Combine(oUtils.getUserAppDataLogPath(), "Application.log"); }
        }

        internal static string YaraLogFilePath
        {
            get { return Path.Combine(oUtils.getUserAppDataLogPath(), "Yara.log"); }
        }

        /// <summary>
        /// Folder that cSQliteFunction puts a bare database name under: the database folder that
        /// the definition databases are unpacked into (cScanEngine.ExtractDatabase).
        /// </summary>
        internal static string InstallationPath
        {
            get { return oUtils.GetDatabasePath(); }
        }
        #endregion

        #region Settings database
        // Table names are lower case: cSQliteFunction.doesTableExist looks the lowered name up in
        // sqlite_master, which compares exactly.

        #region SettingsInternet
        internal const string InternetSettingsTable = "settingsinternet";
        internal const string InternetSettingsIdColumn = "Id";
        internal const string UseProxyColumn = "UseProxy";
        internal const string AutoDetectIESettingsColumn = "AutoDetectIESettings";
        internal const string ProxyAddressColumn = "ProxyAddress";
        internal const string ProxyPortColumn = "ProxyPort";
        internal const string UseAuthenticationColumn = "UseAuthentication";
        internal const string ProxyUserNameColumn = "ProxyUserName";
        internal const string ProxyPasswordColumn = "ProxyPassword";

        internal const string CreateSettingsInternetTable = "CREATE TABLE " + InternetSettingsTable + " (" + InternetSettingsIdColumn + " INTEGER PRIMARY KEY AUTOINCREMENT, "
            + UseProxyColumn + " INTEGER DEFAULT 0, " + AutoDetectIESettingsColumn + " INTEGER DEFAULT 1, " + ProxyAddressColumn + " TEXT, " + ProxyPortColumn + " TEXT, "
            + UseAuthenticationColumn + " INTEGER DEFAULT 0, " + ProxyUserNameColumn + " TEXT, " + ProxyPasswordColumn + " TEXT)";
        internal const string SelectInternetSettingsQuery = "SELECT * FROM " + InternetSettingsTable + " ORDER BY " + InternetSettingsIdColumn;
        /// <summary>
        /// {0} use proxy, {1} auto-detect, {2} address, {3} port, {4} use authentication, {5} user
        /// name, {6} password, {7} row id.
        /// </summary>
        internal const string UpdateInternetSettingsFormat = "UPDATE " + InternetSettingsTable + " SET " + UseProxyColumn + " = {0}, " + AutoDetectIESettingsColumn + " = {1}, "
            + ProxyAddressColumn + " = '{2}', " + ProxyPortColumn + " = '{3}', " + UseAuthenticationColumn + " = {4}, " + ProxyUserNameColumn + " = '{5}', "
            + ProxyPasswordColumn + " = '{6}' WHERE " + InternetSettingsIdColumn + " = {7}";
        #endregion

        #region ShieldSettings
        internal const string ShieldSettingsTable = "shieldsettings";
        internal const string ShieldSettingsInsertTable = ShieldSettingsTable;
        internal const string ShieldTypeIdColumn = "ShieldTypeId";
        internal const string ShieldNameColumn = "ShieldName";
        internal const string ShieldStateColumn = "ShieldState";
        internal const string ShieldTypeColumn = ShieldTypeIdColumn;
        internal const string ShieldEnabledColumn = ShieldStateColumn;
        /// <summary>
        /// cScanSettings.SetShieldSettings passes this as the table of getMax(table, field, where)
        /// and ShieldSettingsMaxSource as its field.
        /// </summary>
        internal const string ShieldSettingsIdColumn = ShieldSettingsTable;
        internal const string ShieldSettingsMaxSource = "Id";
        internal const string ShieldTypeWhereClause = ShieldTypeIdColumn + " = ";

        internal const string CreateShieldSettingsTable = "CREATE TABLE " + ShieldSettingsTable + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, "
            + ShieldTypeIdColumn + " INTEGER, " + ShieldNameColumn + " TEXT, " + ShieldStateColumn + " INTEGER DEFAULT 0)";
        internal const string SelectShieldSettingsQuery = "SELECT * FROM " + ShieldSettingsTable + " ORDER BY Id";
        /// <summary>
        /// {0} enabled state, {1} row id.
        /// </summary>
        internal const string UpdateShieldSettingsFormat = "UPDATE " + ShieldSettingsTable + " SET " + ShieldStateColumn + " = {0} WHERE Id = {1}";
        #endregion

        #region IgnoreList (shield events: paths a shield was told to allow or block)
        internal const string ShieldEventsTable = "ignorelist";
        internal const string ShieldEventIdColumn = "EventId";
        internal const string ShieldEventTypeColumn = "ShieldType";
        internal const string ShieldEventAllowedColumn = "Allowed";
        internal const string ShieldEventPathColumn = "Path";

        /// <summary>
        /// Part1 + HostFileMonitor + Part2 + IEHomePageMonitor + Part3: the shield type column
        /// holds the value of cEnums.eShieldType, whose member names the schema names.
        /// </summary>
        internal const string CreateIgnoreListTablePart1 = "CREATE TABLE " + ShieldEventsTable + " (" + ShieldEventIdColumn + " INTEGER PRIMARY KEY AUTOINCREMENT, "
            + ShieldEventTypeColumn + " INTEGER /* cEnums.eShieldType: ";
        internal const string CreateIgnoreListTablePart2 = ", ";
        internal const string CreateIgnoreListTablePart3 = " */, " + ShieldEventAllowedColumn + " INTEGER, " + ShieldEventPathColumn + " TEXT)";
        internal const string SelectShieldEventsQuery = "SELECT * FROM " + ShieldEventsTable + " ORDER BY " + ShieldEventIdColumn;
        /// <summary>
        /// Part1 + column title + Part2 + column title + Part3 + shield type.
        /// </summary>
        internal const string ShieldEventsQueryPart1 = "SELECT " + ShieldEventIdColumn + ", " + ShieldEventAllowedColumn + " AS [";
        internal const string ShieldEventsQueryPart2 = "], " + ShieldEventPathColumn + " AS [";
        internal const string ShieldEventsQueryPart3 = "] FROM " + ShieldEventsTable + " WHERE " + ShieldEventTypeColumn + " = ";
        /// <summary>
        /// {0} path, {1} shield type.
        /// </summary>
        internal const string DeleteShieldEventByPathFormat = "DELETE FROM " + ShieldEventsTable + " WHERE " + ShieldEventPathColumn + " = '{0}' AND " + ShieldEventTypeColumn + " = {1}";
        /// <summary>
        /// {0} event id, {1} shield type.
        /// </summary>
        internal const string DeleteShieldEventByIdFormat = "DELETE FROM " + ShieldEventsTable + " WHERE " + ShieldEventIdColumn + " = {0} AND " + ShieldEventTypeColumn + " = {1}";
        #endregion

        #region Logs
        internal const string LogsTable = "logs";
        internal const string LogIdColumn = "Id";
        internal const string LogDateColumn = "LogDate";
        internal const string LogProblemsFoundColumn = "ProblemsFound";
        internal const string LogFixedCountColumn = "FixedCount";
        // frmMain.CompareCurrentLogWithOldLogs reads the log path by this name. The path is kept
        // as written (a case-sensitive file system needs it so) and compared without case
        // (COLLATE NOCASE), as the lower-cased lookups of cScanSettings expect.
        internal const string LogPathColumn = "SCAN_LOG";
        internal const string LogDbVersionColumn = "DbVersion";
        internal const string LogThreatLevelColumn = "ThreatLevel";
        internal const string LogObjectsScannedColumn = "ObjectsScanned";
        internal const string LogTimeElapsedColumn = "TimeElapsed";
        internal const string LogCountColumn = LogIdColumn;
        internal const string LogEntryCountColumn = LogIdColumn;

        internal const string CreateLogsTable = "CREATE TABLE " + LogsTable + " (" + LogIdColumn + " INTEGER PRIMARY KEY AUTOINCREMENT, " + LogDateColumn + " TEXT, "
            + LogProblemsFoundColumn + " INTEGER DEFAULT 0, " + LogFixedCountColumn + " INTEGER DEFAULT 0, " + LogPathColumn + " TEXT COLLATE NOCASE, " + LogDbVersionColumn + " INTEGER DEFAULT 0, "
            + LogThreatLevelColumn + " INTEGER DEFAULT 0, " + LogObjectsScannedColumn + " INTEGER DEFAULT 0, " + LogTimeElapsedColumn + " TEXT)";
        /// <summary>
        /// {0} lower-cased log path. The scalar is the row id, 0 when there is none.
        /// </summary>
        internal const string SelectLogIdByPathQuery = "SELECT " + LogIdColumn + " FROM " + LogsTable + " WHERE " + LogPathColumn + " = '{0}'";
        /// <summary>
        /// {0} problems found, {1} date, {2} row id, {3} fixed count (or KeepFixedCountExpression),
        /// {4} database version, {5} threat level, {6} objects scanned, {7} time elapsed.
        /// </summary>
        internal const string UpdateLogEntryFormat = "UPDATE " + LogsTable + " SET " + LogProblemsFoundColumn + " = {0}, " + LogDateColumn + " = '{1}', " + LogFixedCountColumn + " = {3}, "
            + LogDbVersionColumn + " = {4}, " + LogThreatLevelColumn + " = {5}, " + LogObjectsScannedColumn + " = {6}, " + LogTimeElapsedColumn + " = '{7}' WHERE " + LogIdColumn + " = {2}";
        /// <summary>
        /// Sets the fixed count to itself, so the stored value stays.
        /// </summary>
        internal const string KeepFixedCountExpression = LogFixedCountColumn;
        /// <summary>
        /// Prefix + number of rows + Suffix: the oldest entries, first inserted first.
        /// </summary>
        internal const string SelectOldestLogsPrefix = "SELECT " + LogIdColumn + ", " + LogPathColumn + " FROM " + LogsTable + " ORDER BY " + LogIdColumn + " LIMIT ";
        internal const string SelectOldestLogsSuffix = ";";
        internal const string DeleteLogsByIdPrefix = "DELETE FROM " + LogsTable + " WHERE " + LogIdColumn + " IN (";
        internal const string IdListSeparator = ",";
        internal const string DeleteLogsByIdSuffix = ")";
        internal const string SelectLogsQueryPrefix = "SELECT * FROM " + LogsTable + " ";
        internal const string LastLogOrderClause = "ORDER BY " + LogIdColumn + " DESC LIMIT 1";
        internal const string LogPathWhereClausePrefix = "WHERE " + LogPathColumn + " = '";
        internal const string LogPathWhereClauseSuffix = "'";
        internal const string SelectAllLogsQuery = "SELECT * FROM " + LogsTable + " ORDER BY " + LogIdColumn + " DESC";
        /// <summary>
        /// {0} lower-cased log path.
        /// </summary>
        internal const string DeleteLogByPathFormat = "DELETE FROM " + LogsTable + " WHERE " + LogPathColumn + " = '{0}'";
        internal const string TotalCleanItemsQuery = "SELECT IFNULL(SUM(" + LogFixedCountColumn + "), 0) FROM " + LogsTable;
        #endregion

        #region SettingsCustomScan, FoldersToScan, RegScanPath
        internal const string CustomScanSettingsTable = "settingscustomscan";
        internal const string ScanTypeColumn = "ScanType";
        internal const string ScanFileSystemColumn = "ScanFileSystem";
        internal const string ScanRegistryColumn = "ScanRegistry";
        internal const string ScanCookiesColumn = "ScanCookies";
        internal const string ScanMemoryColumn = "ScanMemory";
        internal const string ScanWindowsSettingsColumn = "ScanWindowsSettings";
        internal const string CustomScanCountColumn = "Id";
        /// <summary>
        /// cScanSettings.SaveCustomScanSettings passes this as the table of getMax(table, field)
        /// and as the name of the where parameter in updateData.
        /// </summary>
        internal const string CustomScanIdColumn = CustomScanSettingsTable;
        internal const string CustomScanMaxSource = "Id";
        internal const string CustomScanSettingsWhereClause = "Id = @" + CustomScanIdColumn;

        internal const string CreateSettingsCustomScanTable = "CREATE TABLE " + CustomScanSettingsTable + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, " + ScanTypeColumn + " INTEGER, "
            + ScanFileSystemColumn + " INTEGER DEFAULT 1, " + ScanRegistryColumn + " INTEGER DEFAULT 1, " + ScanCookiesColumn + " INTEGER DEFAULT 1, "
            + ScanMemoryColumn + " INTEGER DEFAULT 1, " + ScanWindowsSettingsColumn + " INTEGER DEFAULT 1)";
        internal const string SelectCustomScanSettingsQuery = "SELECT * FROM " + CustomScanSettingsTable + " ORDER BY Id DESC LIMIT 1";

        // Path lists: column 0 the id, column 1 the path, column 2 its type (GetScanPathList reads
        // them by position).
        internal const string CustomScanPathTable = "folderstoscan";
        internal const string CustomScanPathColumn = "FolderPath";
        internal const string CustomScanPathTypeColumn = "PathType";
        internal const string DeepScanPathTable = "regscanpath";
        internal const string DeepScanPathColumn = "ScanPath";
        internal const string DeepScanPathTypeColumn = "PathType";

        internal const string CreateFoldersToScanTable = "CREATE TABLE " + CustomScanPathTable + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, " + CustomScanPathColumn + " TEXT, " + CustomScanPathTypeColumn + " INTEGER)";
        internal const string CreateRegScanPathTable = "CREATE TABLE " + DeepScanPathTable + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, " + DeepScanPathColumn + " TEXT, " + DeepScanPathTypeColumn + " INTEGER)";
        internal const string ClearCustomScanPathsQuery = "DELETE FROM " + CustomScanPathTable;
        internal const string ClearDeepScanPathsQuery = "DELETE FROM " + DeepScanPathTable;
        internal const string SelectAllFromPrefix = "SELECT * FROM ";
        #endregion

        #region SettingsScan
        internal const string SettingsScanTable = "settingsscan";
        internal const string AutoScanColumn = "AutoScan";
        internal const string AutoUpdateColumn = "AutoUpdate";
        internal const string AutoLaunchColumn = "AutoLaunch";
        internal const string ScanCompressedColumn = "ScanCompressed";
        internal const string ExitOnCloseColumn = "ExitOnClose";
        internal const string LanguagePrefColumn = "LanguagePref";
        internal const string AutoSendLogsColumn = "AutoSendLogs";
        internal const string ProductMessagesColumn = "ProductMessages";
        /// <summary>
        /// Passed as the table of getMax(table, field), with SettingsScanMaxSource as its field.
        /// </summary>
        internal const string SettingsScanIdColumn = SettingsScanTable;
        internal const string SettingsScanMaxSource = "Id";

        /// <summary>
        /// Prefix + default language preference + Suffix. The defaults match the ones the
        /// cScanSettings constructor sets, so a row holding only some columns still loads.
        /// </summary>
        internal const string CreateSettingsScanTablePrefix = "CREATE TABLE " + SettingsScanTable + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, " + AutoScanColumn + " INTEGER DEFAULT 0, "
            + AutoUpdateColumn + " INTEGER DEFAULT 1, " + AutoLaunchColumn + " INTEGER DEFAULT 0, " + ScanCompressedColumn + " INTEGER DEFAULT 0, "
            + ExitOnCloseColumn + " INTEGER DEFAULT 0, " + LanguagePrefColumn + " INTEGER DEFAULT ";
        internal const string CreateSettingsScanTableSuffix = ", " + AutoSendLogsColumn + " INTEGER DEFAULT 0, " + ProductMessagesColumn + " INTEGER DEFAULT 1)";
        internal const string AddProductMessagesColumn = "ALTER TABLE " + SettingsScanTable + " ADD COLUMN " + ProductMessagesColumn + " INTEGER DEFAULT 1";
        internal const string SelectGeneralSettingsQuery = "SELECT * FROM " + SettingsScanTable + " ORDER BY Id DESC LIMIT 1";
        /// <summary>
        /// {0} auto scan, {1} auto update, {2} auto launch, {3} scan compressed, {4} exit on
        /// close, {5} language preference, {6} auto send logs, {7} product messages, {8} row id.
        /// </summary>
        internal const string UpdateGeneralSettingsFormat = "UPDATE " + SettingsScanTable + " SET " + AutoScanColumn + " = {0}, " + AutoUpdateColumn + " = {1}, " + AutoLaunchColumn + " = {2}, "
            + ScanCompressedColumn + " = {3}, " + ExitOnCloseColumn + " = {4}, " + LanguagePrefColumn + " = {5}, " + AutoSendLogsColumn + " = {6}, "
            + ProductMessagesColumn + " = {7} WHERE Id = {8}";
        /// <summary>
        /// {0} auto update, {1} row id.
        /// </summary>
        internal const string UpdateAutoUpdateFormat = "UPDATE " + SettingsScanTable + " SET " + AutoUpdateColumn + " = {0} WHERE Id = {1}";
        #endregion
        #endregion

        #region Objects shared with the settings
        /// <summary>
        /// The options of the custom (or deep) scan that the settings load and save.
        /// </summary>
        internal static cScanParams oCustomScanOptions = new cScanParams();

        /// <summary>
        /// The options of the scan in progress.
        /// </summary>
        internal static cScanParams oCurrentScan = new cScanParams();

        internal static cRegistrySettings oRegistryHelper
        {
            get { return oRegistrySettings; }
        }

        /// <summary>
        /// Language strings, keys upper-cased (cResourceManager.LoadStringsFromIni).
        /// </summary>
        internal static Dictionary<string, string> dicResColl = new Dictionary<string, string>();

        /// <summary>
        /// Malware categories from malware_category.ini: key, then the two parts of the value.
        /// </summary>
        internal static Dictionary<string, KeyValuePair<string, string>> Category = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Action text of a scan log mapped to the text shown in the final report (Key).
        /// </summary>
        internal static Dictionary<string, KeyValuePair<string, string>> dActions = new Dictionary<string, KeyValuePair<string, string>>();

        internal static bool bExitOnClose = false;
        #endregion

        #region Registry
        /// <summary>
        /// The product key below a hive, e.g. Software\&lt;company&gt;\&lt;product&gt;.
        /// </summary>
        internal static string GetAppRegistryPath()
        {
            return GetUserProductRegistryPath();
        }

        /// <summary>
        /// GetAppRegistryPath with a closing backslash, for appending a subkey.
        /// </summary>
        internal static string GetRegistryBasePath()
        {
            return GetAppRegistryPath() + @"\";
        }

        /// <summary>
        /// ReadUserValue; on an exception it gives "" where defaultValue was given before, which every
        /// caller reads the same way.
        /// </summary>
        internal static object GetUserAppdataRegistryValue(string name, object defaultValue)
        {
            return ReadUserValue(name, defaultValue);
        }

        internal static void SetUserAppdataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            WriteUserValue(name, RegistryValueForMono(value, kind), kind);
        }

        internal static void SetCommonAppdataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            WriteRegistryValue(name, RegistryValueForMono(value, kind), kind);
        }

        /// <summary>
        /// .NET stores a non-string value of kind String as its text; Mono's registry refuses it, so
        /// the text is made here. No value (the key of an unregistered copy) is stored as "".
        /// </summary>
        private static object RegistryValueForMono(object value, RegistryValueKind kind)
        {
            return kind == RegistryValueKind.String ? Convert.ToString(value) : value;
        }

        /// <summary>
        /// Brought over from 001_ScanEngine's cGlobal: reads the machine product key, "" on error.
        /// </summary>
        internal static object ReadRegistryValue(string ValueName, object DefaultValue)
        {
            try
            {
                return ReadProductValue(ValueName, DefaultValue);
            }
            catch (Exception aEx)
            {
                oUtils.WriteToFile(string.Format("Exception: GetValue(): {0}", aEx.Message));
                return string.Empty;
            }
        }

        internal static object ReadRegistryValue(string ValueName)
        {
            return ReadRegistryValue(ValueName, null);
        }

        /// <summary>
        /// Support telephone number that the updater stores (cUpdator.UpdateTelephoneNo).
        /// </summary>
        internal static object GetTechSupLnNumFrmDB()
        {
            return GetUserAppdataRegistryValue("PhoneNo", string.Empty);
        }

        internal static object GetTechSupLnNum2FrmDB()
        {
            return ReadRegistryValue("PhoneNoPB", string.Empty);
        }

        // Language key below GetRegistryBasePath(), in HKCU and HKLM.
        internal const string LanguageRegistrySubKey = "Language";
        internal const string LanguageCodeValueName = "LanguageCode";
        /// <summary>
        /// LanguageCodeValueName in lower case, compared with lower-cased value names.
        /// </summary>
        internal const string LanguageCodeValueKey = "languagecode";
        internal const string LanguageIdValueName = "LanguageId";
        // One-time language hand-off, deleted once read.
        internal const string LaunchLanguagePathValueName = "LaunchLanguageCode";
        internal const string LaunchLanguageValueKey = "launchlanguagecode";
        internal const string LaunchLanguageIdValueName = "LaunchLanguageId";
        internal const string UserLaunchPathSubKey = LanguageRegistrySubKey;
        internal const string UserLaunchIdSubKey = LanguageRegistrySubKey;
        internal const string CommonLaunchPathSubKey = LanguageRegistrySubKey;
        internal const string CommonLaunchIdSubKey = LanguageRegistrySubKey;
        internal const string CommonLaunchPathValueName = LaunchLanguagePathValueName;
        internal const string CommonLaunchIdValueName = LaunchLanguageIdValueName;

        // The optimizer's keys below HKCU (and HKLM for the registration).
        internal const string AsoRegistryPath = @"Software\ZaldaNix\ASO";
        internal const string AsoRegistrationPath = @"Software\ZaldaNix\ASO\Registration";

        // Bundle products, read below their CLSID key in HKLM.
        internal const string RcpProductExe = @"RegCleanPro\RegCleanPro.exe";
        internal const string RcpInstallLocationValueName = "InstallLocation";
        internal const string RcpRegisteredValueName = "Registered";
        internal const string RcpExpiredValueName = "Expired";
        internal const string AduProductExe = @"DriverUpdater\DriverUpdater.exe";
        internal const string AduInstallLocationValueName = "InstallLocation";
        internal const string AduExpiryDateValueName = "ExpiryDate";
        internal const string AduExpiredValueName = "Expired";
        #endregion

        #region Start-up entry and context menu
        /// <summary>
        /// Name of the start-up task and of the Run value. Not the product name alone: that names
        /// the scheduled scan's task (GetScheduledScanTaskName), which the start-up code would replace or delete.
        /// </summary>
        internal static string StartupTaskName
        {
            get { return GetProductNameFromDesc() + " Startup"; }
        }

        /// <summary>
        /// Name the start-up entry had in earlier versions.
        /// </summary>
        internal static string LegacyTaskName
        {
            get { return sRegistryMechanicName; }
        }

        internal static bool IsLegacyStartupPresent()
        {
            return !string.IsNullOrEmpty(LegacyTaskName) && !string.Equals(LegacyTaskName, StartupTaskName, StringComparison.OrdinalIgnoreCase);
        }

        internal const string StartupScanArguments = "/startup";
        internal const string StartupCleanArguments = "/startupclean";
        internal const string StartupCleanUnregisteredArguments = "/startupcleannag";
        internal const string DelayedStartupArguments = "/delayedstartup";
        /// <summary>
        /// Run value: Prefix + exe path + Separator + arguments, i.e. "exe" arguments.
        /// </summary>
        internal const string StartupCommandPrefix = "\"";
        internal const string StartupCommandSeparator = "\" ";
        internal const string StartupExistsLogPrefix = "CheckIfStartupExists_XP: ";

        internal const string ContextMenuSubKeyPrefix = "Scan with ";
        internal const string ContextMenuValueName = "Command";
        internal const string ContextMenuExeSuffix = ".exe";
        internal const string ContextMenuCommandPrefix = "\"";
        internal const string ContextMenuCommandSuffix = "\" \"%1\"";
        internal const string ContextMenuShellSubKey = @"\";
        internal const string ContextMenuCommandSubKey = @"\command";
        internal const string ContextMenuArguments = " /scan \"%1\"";
        #endregion

        #region Log messages
        internal const string LogEntryUpdateMessage = "SaveLastScanLogDetails: the log is already listed, its entry is updated";
        internal const string LogEntrySavedMessage = "SaveLastScanLogDetails: log entry saved";
        internal const string LogCleanupStartMessage = "SaveLastScanLogDetails: removing old logs";
        internal const string LogCleanupEndMessage = "SaveLastScanLogDetails: old logs removed";

        // {0} the object, {1} the error message.
        internal const string SaveLastScanLogErrorFormat = "{0}.SaveLastScanLogDetails(): {1}";
        internal const string LogCleanupErrorFormat = "{0}.SaveLastScanLogDetails() removing old logs: {1}";
        internal const string TotalCleanItemsArmErrorFormat = "{0}.GetTotalCleanItemsCountARM(): {1}";
        internal const string TotalCleanItemsErrorFormat = "{0}.GetTotalCleanItemsCount(): {1}";
        internal const string ShowScanLogErrorFormat = "{0}.ShowScanLogDetails(): {1}";
        internal const string ShowAllLogsErrorFormat = "{0}.ShowAllLogDetails(): {1}";
        /// <summary>
        /// {2} the log path.
        /// </summary>
        internal const string DeleteLogErrorFormat = "{0}.DeleteLog({2}): {1}";
        internal const string GetScanPathListErrorFormat = "{0}.GetScanPathList(): {1}";
        internal const string GetCustomScanSettingsErrorFormat = "{0}.GetCustomScanSettings(): {1}";
        internal const string SaveCustomScanSettingsErrorFormat = "{0}.SaveCustomScanSettings(): {1}";
        internal const string ShowGeneralSettingsDataSetErrorFormat = "{0}.ShowGeneralSettingsAsDataSet(): {1}";
        internal const string GetLanguageFromPBErrorFormat = "{0}.GetLanguageFromPB(): {1}";
        internal const string GetLanguageFromRegistryErrorFormat = "{0}.GetLanguageFromRegistry(): {1}";
        internal const string SetLanguageKeysErrorFormat = "{0}.SetLanguageInRegistry() writing the language keys: {1}";
        internal const string SetLanguageUserKeyErrorFormat = "{0}.SetLanguageInRegistry() rewriting the user key: {1}";
        internal const string SetLanguageInRegistryErrorFormat = "{0}.SetLanguageInRegistry(): {1}";
        internal const string SetLanguageErrorFormat = "{0}.SetLanguage(): {1}";
        internal const string ProductMessagesErrorFormat = "{0}.ShowGeneralSettings() reading ProductMessages: {1}";
        internal const string ShowGeneralSettingsErrorFormat = "{0}.ShowGeneralSettings(): {1}";
        internal const string SaveGeneralSettingsErrorFormat = "{0}.SaveGeneralSettings(): {1}";
        internal const string SaveUpdateSettingsErrorFormat = "{0}.SaveUpdateSettings(): {1}";
        internal const string GetRcpDetailsErrorFormat = "{0}.GetRCPDetails(): {1}";
        internal const string GetAduDetailsErrorFormat = "{0}.GetADUDetails(): {1}";
        internal const string IsAduInstalledErrorFormat = "{0}.IsADUInstalled(): {1}";
        internal const string AddContextMenuErrorFormat = "{0}.AddInWindowsContextMenu(): {1}";
        internal const string RemoveContextMenuErrorFormat = "{0}.RemoveFromWindowsContextMenu(): {1}";
        internal const string CreateScheduleErrorFormat = "{0}.CreateScheduleForStartup(): {1}";
        internal const string CreateDelayedScheduleErrorFormat = "{0}.CreateScheduleForStartup(delayed): {1}";
        internal const string CheckStartupErrorFormat = "{0}.CheckIfStartupExists_XP(): {1}";
        internal const string RemoveStartupXpErrorFormat = "{0}.RemoveFromStartup_XP(): {1}";
        internal const string AddStartupErrorFormat = "{0}.AddInStartupList(): {1}";
        internal const string AddStartupForCleanErrorFormat = "{0}.AddInStartupListForClean(): {1}";
        internal const string AddDelayedStartupErrorFormat = "{0}.AddInDelayedStartupList(): {1}";
        internal const string RemoveStartupErrorFormat = "{0}.RemoveFromStartupList(): {1}";
        internal const string GetInternetSettingsErrorFormat = "{0}.GetInternetSettings(): {1}";
        internal const string SetInternetSettingsErrorFormat = "{0}.SetInternetSettings(): {1}";
        internal const string LoadProxySettingsErrorFormat = "{0}.LoadProxySettings(): {1}";
        internal const string GetShieldSettingsErrorFormat = "{0}.GetShieldSettings(): {1}";
        internal const string SetShieldSettingsErrorFormat = "{0}.SetShieldSettings(): {1}";
        internal const string GetShieldEventsErrorFormat = "{0}.GetShieldEvents(): {1}";
        internal const string LoadShieldEventListErrorFormat = "{0}.LoadShieldEventList(): {1}";
        internal const string AddShieldEventErrorFormat = "{0}.AddShieldEvent(): {1}";
        internal const string DeleteShieldEventErrorFormat = "{0}.DeleteShieldEvent(): {1}";
        internal const string DeleteShieldEventByIdErrorFormat = "{0}.DeleteShieldEvent_By_ID(): {1}";
        #endregion
    }
}
