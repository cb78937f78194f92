using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanEngine.Core;

namespace ScanEngine
{
    /// <summary>
    /// Members of cGlobal that the user controls (ucHome, ucScanner, ucSettings) read and set.
    /// </summary>
    public static partial class cGlobal
    {
        #region Scanner

        /// <summary>
        /// The scan also repairs the file paths it finds broken (cScanEngine.AllowScanFileFix).
        /// </summary>
        internal static bool bEnableFileFix = false;

        /// <summary>
        /// Devices are allowed: a stop asked for during a scan needs no confirmation.
        /// </summary>
        internal static bool WhiteListedDevices = false;

        /// <summary>
        /// Drives the scan has to leave (root paths such as "E:\"). A stop asked for while one of
        /// them is a storage drive stops the scan at once.
        /// </summary>
        internal static List<string> ScanRestrictions = new List<string>();

        /// <summary>
        /// Root paths of the removable drives that are ready.
        /// </summary>
        internal static List<string> GetStorageDrives()
        {
            return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable && d.IsReady).Select(d => d.Name).ToList();
        }

        #endregion

        #region Settings

        /// <summary>
        /// The starter edition shows its trial texts on the home page.
        /// </summary>
        internal static bool bIsStarterEdiition = false;

        /// <summary>
        /// The general settings offer the "user is administrator" option.
        /// </summary>
        internal static bool bIsAdminOptionEnabled = false;

        /// <summary>
        /// Scan results are checked with the cloud (general settings).
        /// </summary>
        internal static bool CloudScanEnabled = false;

        /// <summary>
        /// Events queued for the program's next run; cleared before a restart.
        /// </summary>
        internal static List<string> lstEventCall = new List<string>();

        /// <summary>
        /// Makes sure the folder of the program's log exists before a schedule is written.
        /// </summary>
        internal static void SetLogFiles()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
        }

        /// <summary>
        /// Name of the scheduled scan's task: the product name.
        /// </summary>
        internal static string GetScheduledScanTaskName()
        {
            return GetProductNameFromDesc();
        }

        /// <summary>
        /// Kind of installation passed to the IPM scheduler: registered or live (trial).
        /// </summary>
        internal static string GetInstallationType()
        {
            return cRegDetails.IsRegistered ? sRegMode : sLiveMode;
        }

        /// <summary>
        /// The IPM alert scheduler, a program in the program's folder.
        /// </summary>
        internal static string GetSchedulerExecutableFilePath()
        {
            return Path.Combine(Application.StartupPath, "IPMAlertScheduler.exe");
        }

        #endregion

        #region Updates

        /// <summary>
        /// An update is running, so the network is in use.
        /// </summary>
        internal static bool INetworkAvailable = false;

        /// <summary>
        /// The user stopped the update: a stop needs no confirmation.
        /// </summary>
        internal static bool boolIsManualUpdateStop = false;

        /// <summary>
        /// Partner products whose update is under way.
        /// </summary>
        internal static List<cEnums.ePBProducts> lstProductsForUpdate = new List<cEnums.ePBProducts>();

        /// <summary>
        /// The partner products this edition updates.
        /// </summary>
        internal static List<cEnums.ePBProducts> GetProductsSelectedToUpdate()
        {
            return new List<cEnums.ePBProducts> { cEnums.ePBProducts.RegCleanPro, cEnums.ePBProducts.DriverUpdater, cEnums.ePBProducts.ASO };
        }

        #endregion
    }
}
