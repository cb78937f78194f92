using System;

namespace ScanEngine.Core
{
    /// <summary>
    /// Enumerations shared by the scan engine and the user interface. Members whose numbers are
    /// stored in a database, an ini file or compared with numbers carry explicit values.
    /// </summary>
    public static class cEnums
    {
        /// <summary>
        /// Suffix of the uninstall-registry table of an update database ("tbl" + DBFORMAT).
        /// </summary>
        public const string DBFORMAT = "UninstallRegistry";

        public enum ACTIVATION_STATUS
        {
            ONLINE_ACTIVATION_NEEDED
        }

        /// <summary>
        /// Flags of the Windows AnimateWindow call.
        /// </summary>
        [Flags]
        public enum AnimateWindowFlags
        {
            AW_HOR_POSITIVE = 0x00000001,
            AW_VER_NEGATIVE = 0x00000008,
            AW_ACTIVATE = 0x00020000,
            AW_SLIDE = 0x00040000
        }

        /// <summary>
        /// Windows shell folder ids; the values are the CSIDL numbers, which are also the values
        /// of Environment.SpecialFolder.
        /// </summary>
        public enum CSIDL
        {
            CSIDL_FAVORITES = 0x0006,
            CSIDL_STARTUP = 0x0007,
            CSIDL_STARTMENU = 0x000b,
            CSIDL_DESKTOPDIRECTORY = 0x0010,
            CSIDL_NETHOOD = 0x0013,
            CSIDL_COMMON_STARTMENU = 0x0016,
            CSIDL_COMMON_STARTUP = 0x0018,
            CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019,
            CSIDL_APPDATA = 0x001a,
            CSIDL_LOCAL_APPDATA = 0x001c,
            CSIDL_COMMON_FAVORITES = 0x001f,
            CSIDL_COOKIES = 0x0021,
            CSIDL_WINDOWS = 0x0024,
            CSIDL_SYSTEM = 0x0025,
            CSIDL_PROGRAM_FILES = 0x0026,
            CSIDL_PROFILE = 0x0028,
            CSIDL_SYSTEMX86 = 0x0029,
            CSIDL_PROGRAM_FILESX86 = 0x002a,
            CSIDL_PROGRAM_FILES_COMMON = 0x002b
        }

        /// <summary>
        /// The value is stored as the language preference (cScanSettings.LanguagePref), whose
        /// default is 33, English.
        /// </summary>
        public enum LanguageIdentifier
        {
            Lang_Chinese__Taiwan_ = 30,
            Lang_Danish = 31,
            Lang_Dutch__Standard_ = 32,
            Lang_English = 33,
            Lang_Finnish = 34,
            Lang_French__Standard_ = 35,
            Lang_German__Standard_ = 36,
            Lang_Italian__Standard_ = 37,
            Lang_Japanese = 38,
            Lang_Norwegian__Nynorsk_ = 39,
            Lang_Portuguese__Brazil_ = 40,
            Lang_Russian = 41,
            Lang_Spanish__Spain_ = 42,
            Lang_Swedish = 43
        }

        public enum PBInstalledState
        {
            NotCheckedYet,
            NotInstalled,
            Installed,
            Registered,
            UnRegistered,
            Expired
        }

        public enum POWER_BUNDLE_MSG
        {
            POWER_BUNDLE_MSG_NONE
        }

        public enum Platform
        {
            X86,
            X64
        }

        public enum SCHEDULE_OPTIONS
        {
            SCHEDULE_NEVER = 0,
            SCHEDULE_RUNONCE = 1,
            SCHEDULE_DAILY = 2,
            SCHEDULE_WEEKLY = 3,
            SCHEDULE_CUSTOM = 4
        }

        public enum eActionToPerform
        {
            ChangeValue,
            AddValue,
            DeleteValue
        }

        public enum eActionType
        {
            NoActionTaken,
            Quarantine,
            Quarantine_Failed,
            Skipped,
            Ignored
        }

        public enum eCheckForUpdateType
        {
            Check_All_Servers,
            Check_Primary_Server,
            Check_Alternate_Server_1,
            Check_Alternate_Server_2
        }

        public enum eCurrentAction
        {
            Scan_In_Progress,
            Scan_Finished,
            Quarantine_In_Progress,
            Delete_In_Progress,
            QuarantineRestore_In_Progess,
            QuarantineRestore_Finished,
            QuarantineDelete_In_Progress,
            QuarantineDelete_In_Finished,
            Update_In_Progress,
            Update_Finished
        }

        /// <summary>
        /// Definition tables; the member name is the table name (EnumUtils.DBFileNameValueOf gives
        /// the database file that holds it).
        /// </summary>
        public enum eDbType
        {
            None = 0,
            Spyware,
            SpywareMaster,
            Md5,
            MD5Signatures,
            Malwares,
            FilePaths,
            FilePathFIX,
            FileSignature,
            Folders,
            Registry,
            Cookies,
            DigSign,
            SetupSign,
            StrSetupSign,
            SafeMd5,
            SafeFilePaths,
            SafeSign,
            SafeFolders,
            SafeReg,
            SafeCookies,
            SafeDigSign,
            SafeSetupSign,
            SafeStrSetupSign,
            YARARuleSet,
            AddonSafelist,
            BothUnInstallReg,
            PortScanner
        }

        public enum eDetectedRegistryType
        {
            None,
            RegistryValue,
            RegistryValueData
        }

        public enum eDownloadData
        {
            Registry,
            UninstallRegistry,
            Whitelist
        }

        public enum eDownloadStatus
        {
            DownloadSucessFull,
            PartialDownload,
            DownloadAborted,
            DownloadError,
            DownloadFailed_LowDiskSpace,
            InstallError
        }

        public enum eFeedbackType
        {
            SubmitFeedback,
            SubmitSample,
            ReportFalsePositive
        }

        public enum eFileType
        {
            PE,
            PE_BY_EXT,
            NONPE
        }

        /// <summary>
        /// Stored as a number in the ignore list (Item_Type, table suffix "_data_" + value).
        /// </summary>
        public enum eIgnoreListType
        {
            Any = 0,
            Files = 1,
            Folder = 2,
            Spyware = 3
        }

        public enum eLoadConfiguration
        {
            BEST_APPLICATION_PERFORMANCE,
            BEST_SYSTEM_PERFORMANCE
        }

        public enum eOpenHelpMenuItem
        {
            HelpFile,
            CompanyWebsite,
            SendFeedback,
            UpdateDialog,
            RegistrationDialog,
            AboutDialog
        }

        public enum ePBProducts
        {
            RegCleanPro,
            DriverUpdater,
            ASO
        }

        public enum ePackedType
        {
            NotPacked,
            Packed,
            Setup,
            CompressedZip
        }

        public enum eRestartType
        {
            None,
            LogOff,
            Restart
        }

        public enum eScanArea
        {
            None,
            Memory,
            Registry,
            RegistryValueData,
            FileSystem,
            Cookies,
            WindowsSettings,
            Digsigs
        }

        /// <summary>
        /// Stored as a number in the custom scan settings.
        /// </summary>
        public enum eScanType
        {
            None = 0,
            QuickScan = 1,
            DeepScan = 2,
            CustomScan = 3,
            ContextMenuScan = 4,
            SingleFileScan = 5,
            File = 6,
            AuditScan = 7,
            UnknownScan = 8
        }

        /// <summary>
        /// Screen id of frmMain.ShowScreen.
        /// </summary>
        public enum eScreenType
        {
            Settings = 5
        }

        /// <summary>
        /// Tab number of frmMain.ShowScreen.
        /// </summary>
        public enum eSettingsScreenType
        {
            Settings = 5
        }

        /// <summary>
        /// Stored as a number in the shield settings and the ignore list.
        /// </summary>
        public enum eShieldType
        {
            HostFileMonitor = 1,
            IEHomePageMonitor = 2
        }

        /// <summary>
        /// Threat_Level of a definition: 1 to 5, 0 for none. Window settings and cookies are
        /// found at 5.
        /// </summary>
        public enum eThreatLevel
        {
            None = 0,
            Critical = 1,
            High = 2,
            Medium = 3,
            Low = 4,
            Optional = 5
        }

        public enum eUpdateStatus
        {
            None,
            UptoDate,
            NewUpdateAvailable,
            NewAppUpdateAvailable,
            NewAppUpdateAvailableMandatory,
            NewAppUpdateAvailable_ForceUpdate,
            NewAppUpDateOpenBrowser,
            NewAppUpDateOpenBrowserMandatory,
            NewAppUpDateOpenBrowser_ForceUpdate,
            ConnectionError
        }

        /// <summary>
        /// Type of a downloaded update, as numbered in the update ini (Type / _type entries):
        /// 0 incremental, 1 complete database, 2 application, 4 optional, 5 YARA rules.
        /// </summary>
        public enum eUpdateType
        {
            Inc_Merged_Database = 0,
            Database = 1,
            CompleteDatabase = 1,
            Application = 2,
            OptionalUpdate = 4,
            YaraUpdate = 5
        }

        public enum eWebBrowserSettings
        {
        }

        public enum eWindowsSettingSection
        {
            Folder_Option,
            Registry_Tools,
            Task_Manager,
            Run_Command,
            No_Search,
            No_Display,
            Window_Update,
            IE_Closing,
            IE_Internet_Option,
            IE_Address_Bar,
            CMD_Prompt,
            Control_Pannel,
            Hidden_File_Check,
            System_Files_Check,
            Show_All_Files_Check,
            Show_Desktop_Icon,
            File_Extensions_Check,
            Shut_Down_Command,
            Settings_Folder,
            Task_Bar_Contex_Menu,
            Loggoff_Command,
            Start_Menu_Loggof,
            Add_Remove_Program,
            No_Windows_Update,
            Hidden_Drives,
            Restricted_Drives,
            Internet_Connection_Sharing,
            Window_Security_Center,
            Hidden_File_Folder_Missing,
            No_Internet_Explorer
        }
    }
}
