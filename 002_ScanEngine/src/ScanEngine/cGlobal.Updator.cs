using Microsoft.Win32;
using ScanEngine.Core;

namespace ScanEngine
{
    /// <summary>
    /// Members of cGlobal that the updaters (cUpdator, cXUpdator, cUpdateInstall) read: retry
    /// counts and waits of the update check and download, the definitions' date and folders, and
    /// the registry values they store.
    /// </summary>
    public static partial class cGlobal
    {
        /// <summary>
        /// Date of the installed definitions (VersionDetails), set with DATABASE_VERSION.
        /// </summary>
        public static string DATABASE_DATE = string.Empty;

        /// <summary>
        /// Rounds over all update addresses before the check gives up, with RetryWaitMilliseconds
        /// between rounds.
        /// </summary>
        internal static int UpdateCheckRetryCount = 3;

        /// <summary>
        /// Wait between two update checks or two download attempts: 2 seconds.
        /// </summary>
        internal static int RetryWaitMilliseconds = 2000;

        /// <summary>
        /// Download attempts on one server, and servers tried in turn (primary, then alternate).
        /// </summary>
        internal static int DownloadRetryCount = 3;
        internal static int DownloadServerAttempts = 2;

        /// <summary>
        /// Minutes a downloaded update ini is used again instead of asking the server.
        /// </summary>
        internal static int IniCacheTimeoutMinutes = 10;

        /// <summary>
        /// More incremental updates than this are replaced by the merged database.
        /// </summary>
        internal static int MaxIncrementalUpdates = 10;

        /// <summary>
        /// Folder of the definitions database: the database folder (cSQliteFunction's
        /// InstallationPath), into which updates are unpacked and where the caches lie.
        /// </summary>
        internal static string ApplicationDataPath
        {
            get { return InstallationPath; }
        }

        /// <summary>
        /// Folder of cXUpdator's signature files: the same database folder.
        /// </summary>
        internal static string SIG_DIR
        {
            get { return InstallationPath; }
        }

        /// <summary>
        /// The scan-path ini of the YARA rules that cUpdator downloads (YaraParameter).
        /// </summary>
        internal static string YaraScanPathsFilePath
        {
            get { return cstrYaraIniPath; }
        }

        /// <summary>
        /// Settings kept in the registry (YARAVersion).
        /// </summary>
        internal static cRegistrySettings oGeneralSettings
        {
            get { return oRegistrySettings; }
        }

        /// <summary>
        /// The load configuration under the names the updaters use.
        /// </summary>
        internal static cEnums.eLoadConfiguration m_LoadConfiguration
        {
            get { return LoadConfiguration; }
        }

        internal static cEnums.eLoadConfiguration eMemoryUsageType
        {
            get { return LoadConfiguration; }
        }

        /// <summary>
        /// The product's per-user registry values (PhoneNo), read back by GetTechSupLnNumFrmDB.
        /// </summary>
        internal static object GetRegistryValue(string name, object defaultValue)
        {
            return GetUserAppdataRegistryValue(name, defaultValue);
        }

        internal static void SetRegistryValue(string name, object value, RegistryValueKind kind)
        {
            SetUserAppdataRegistryValue(name, value, kind);
        }

        /// <summary>
        /// The product's machine registry values (PhoneNoPB), read back by GetTechSupLnNum2FrmDB.
        /// </summary>
        internal static void SetMachineRegistryValue(string name, object value, RegistryValueKind kind)
        {
            SetCommonAppdataRegistryValue(name, value, kind);
        }
    }
}
