using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine.Core;

namespace ScanEngine
{
    /// <summary>
    /// Members of cGlobal that the main window (frmMain) reads: the state of the start, of the
    /// window and of its jobs, the registry values it keeps, and the addresses it opens.
    /// </summary>
    public static partial class cGlobal
    {
        #region Start

        /// <summary>
        /// Arguments of the process (frmMain.ParseCommandLine), or those a second instance sent
        /// (frmMain.WndProc).
        /// </summary>
        internal static List<string> CommandLineArgs = new List<string>();

        internal static bool ApplicationLaunchedForScanMode;
        internal static bool ContextMenuInvoked;

        /// <summary>
        /// Started hidden: no window, no balloons, no tray animation until ShowWindow.
        /// </summary>
        internal static bool StartHidden;

        /// <summary>
        /// Tray balloons are held back (ShowNotifyIcon).
        /// </summary>
        internal static bool fkiMXteSeZ;

        /// <summary>
        /// A scan asked for by a second instance may update first without asking.
        /// </summary>
        internal static bool w9pMDjk4aE;

        internal static bool m_IsStartUpWindow;
        internal static bool m_StartMinimized;
        internal static bool m_MAIN_GUI_STARTUP = true;
        internal static bool m_UpgradeInProgress;
        internal static bool m_FactoryResetInProgress;
        internal static bool m_InstallInProgress;
        internal static bool DelayedStartup;
        internal static bool BrowserLaunched;
        internal static bool bLaunchNags;
        internal static string m_UserID = string.Empty;

        // Brought over from 001_ScanEngine's cGlobal: AppManager sets it once a schedule is applied.
        internal static bool IsDebugMode = false;
        internal static string StartupDataFilePath;

        /// <summary>
        /// Handle of the main window, as the constructor read it.
        /// </summary>
        internal static uint MainWindowHandle;

        // Timer intervals (ms) and the wait of a start with Windows.
        internal const int INIT_TIMER_INTERVAL = 5000;
        internal const int TRAY_ANIMATION_INTERVAL = 300;
        internal const int NET_CHECK_INTERVAL = 60000;
        internal const int LIVE_SUPPORT_INTERVAL = 30000;
        internal const int STARTUP_DELAY = 30000;

        private static bool? m_bIsFirstLaunch;

        /// <summary>
        /// First start for this user: no install date was recorded yet. The date is recorded on
        /// the first question, so the answer stays the same for the whole process.
        /// </summary>
        internal static bool IsFirstLaunch
        {
            get
            {
                if (m_bIsFirstLaunch == null)
                {
                    m_bIsFirstLaunch = string.IsNullOrEmpty(oRegistrySettings.FirstInstallDate);
                    if (m_bIsFirstLaunch.Value)
                    {
                        oRegistrySettings.FirstInstallDate = DateTime.Now.ToString("MM/dd/yyyy", new System.Globalization.CultureInfo("en-US"));
                    }
                }
                return m_bIsFirstLaunch.Value;
            }
        }

        /// <summary>
        /// The process was started with arguments.
        /// </summary>
        internal static bool isCommandLineArgs
        {
            get { return GetCommandLineArgs().Count > 1; }
        }

        internal static bool isCommandLineScan;
        internal static bool isWSCAlert;

        #endregion

        #region Window and jobs

        /// <summary>
        /// The main window has been on screen.
        /// </summary>
        internal static bool shown;

        /// <summary>
        /// The program really ends when its window closes (otherwise it goes to the tray): the
        /// exit-on-close setting, bExitOnClose, under the names the code sets it by.
        /// </summary>
        internal static bool Kdi8yZ0TvP
        {
            get { return bExitOnClose; }
            set { bExitOnClose = value; }
        }

        internal static bool ExitOnClose
        {
            get { return bExitOnClose; }
            set { bExitOnClose = value; }
        }

        /// <summary>
        /// The program is closing (ucSettings.Update.cs): the updater's handlers stop pumping messages.
        /// </summary>
        internal static bool close;

        internal static bool DoWeNeedTocloseTheApplication()
        {
            return Kdi8yZ0TvP;
        }

        /// <summary>
        /// The page and the tray menu are locked (frmMain.DiableEnableControls).
        /// </summary>
        internal static bool pslMoKrmcQ;

        /// <summary>
        /// The window is kept hidden (frmMain.HideRMQuickActionsWindow).
        /// </summary>
        internal static bool m_ControlsDisabled;

        internal static bool m_IsErrorInProgress;
        internal static bool m_ToReloadWebBrowser;
        internal static bool m_ScriptErrorSuppressed = true;

        /// <summary>
        /// The current clean is the partial clean of a trial.
        /// </summary>
        internal static bool bIsPartialClean;

        internal static bool bIsCleaningInProgress;
        internal static bool bIsCleanerMode;
        internal static bool bIsScanModeOn;
        internal static bool bStartScanAfterUpdate;
        internal static bool bDeleteOptionals;

        /// <summary>
        /// A host client drives the scan and is told its progress.
        /// </summary>
        internal static bool bIsIntelliScan;

        internal static bool isIntelliScan()
        {
            return bIsIntelliScan;
        }

        internal static bool IsOperationInProgress()
        {
            return IsScanRunning || bIsUpdateRunning || bIsRepairRunning || bIsCleaningInProgress;
        }

        internal static bool IsTaskRunning()
        {
            return bIsRepairRunning || bIsCleaningInProgress;
        }

        internal static bool IsUserAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Clears the temporary files before a restart; a failure is passed back in sMessage.
        /// </summary>
        internal static void CleanUp(bool bAll, ref string sMessage, string sArgs)
        {
            try
            {
                oUtils.ClearTempDir();
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                oUtils.WriteToFile(string.Format("CleanUp   {0}", ex.Message));
            }
        }

        #endregion

        #region Settings objects

        internal static cRegistrySettings oUserSettings
        {
            get { return oRegistrySettings; }
        }

        internal static cRegistrySettings oAppSettings
        {
            get { return oRegistrySettings; }
        }

        /// <summary>
        /// Options of the next scan: the scan options the settings keep.
        /// </summary>
        internal static cScanParams oRecentScanDetails
        {
            get { return oCustomScanOptions; }
        }

        internal static cScanParams oLastScanSettings
        {
            get { return oCustomScanOptions; }
        }

        /// <summary>
        /// Date of the installed definitions.
        /// </summary>
        internal static string m_LastUpdateDate
        {
            get { return DATABASE_DATE; }
        }

        #endregion

        #region Registry

        /// <summary>
        /// The product's per-user value as text; defaultValue also when the key is not there yet.
        /// </summary>
        internal static string GetRegValue(string name, object defaultValue)
        {
            return Convert.ToString(ReadUserValue(name, defaultValue) ?? defaultValue);
        }

        internal static void SetRegValue(string name, object value, RegistryValueKind kind)
        {
            WriteUserValue(name, value, kind);
        }

        internal static void SaveRegValue(string name, object value, RegistryValueKind kind)
        {
            WriteUserValue(name, value, kind);
        }

        internal static void WriteUserRegistryValue(string name, object value, RegistryValueKind kind)
        {
            WriteUserValue(name, value, kind);
        }

        /// <summary>
        /// Writes the product value that ReadRegistryValue reads.
        /// </summary>
        internal static void WriteRegistryValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                WriteProductValue(name, value, kind);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("WriteRegistryValue   {0}", ex.Message));
            }
        }

        /// <summary>
        /// The product key below HKEY_CURRENT_USER.
        /// </summary>
        internal static string AppRegistryPath
        {
            get { return GetAppRegistryPath(); }
        }

        /// <summary>
        /// The product key with a backslash on both sides, to put between a hive and a value.
        /// </summary>
        internal static string m_sRegpath
        {
            get { return @"\" + GetRegistryBasePath(); }
        }

        /// <summary>
        /// The optimizer's key below HKEY_CURRENT_USER\Software.
        /// </summary>
        internal static string WOYREG
        {
            get { return AsoRegistryPath.Substring(@"Software\".Length); }
        }

        internal static class cRegValues
        {
            internal const string iThreatsDetected = "ThreatsDetected";
        }

        // Switches of the product that the installer sets (names in cRegistrySettings).
        internal static bool EnableFileHelper
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_FILE_TYPE_HELPER_ENABLED, 0)) == 1; }
        }

        internal static bool bDisplayBundleOffer
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_POWERBUNDLE_ENABLED, 0)) == 1; }
        }

        internal static bool bDisplayASOBundleOffer
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_ASO_ENABLED, 0)) == 1; }
        }

        internal static bool isAddonScanEnabled
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_BROWSER_CLEANER_ENABLED, 0)) == 1; }
        }

        internal static bool isStartupScanEnabled
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_STARTUP_MANAGER_ENABLED, 0)) == 1; }
        }

        internal static bool isSilentScan
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_SILENT_ENALBELD, 0)) == 1; }
        }

        /// <summary>
        /// The phone support prompt of the title strip is on.
        /// </summary>
        internal static bool xGaMd8s3wd
        {
            get { return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_PHONE_NO_ENABLED, 0)) == 1; }
        }

        internal static bool CanWeShowGoodNesOnTheToaster()
        {
            return Convert.ToInt32(GetRegValue(cRegistrySettings.REGSTR_SHOW_TOASTERPOPUP, 1)) == 1;
        }

        #endregion

        #region Addresses and files

        /// <summary>
        /// Name of the process of the program that launches the nags (the tray program).
        /// </summary>
        internal static string WinSvcName
        {
            get { return m_sTrayName; }
        }

        internal static string dAppDir()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// Brought over from 001_ScanEngine's cGlobal: the program that AppManager starts and
        /// schedules. The 001 copy named a file of its own beside AppManager; here it is the main
        /// program, the assembly of cGlobal (Security.exe, which AppManager's folder also holds).
        /// </summary>
        internal static string GetStartupDataFilePath()
        {
            if (string.IsNullOrEmpty(StartupDataFilePath))
            {
                StartupDataFilePath = typeof(cGlobal).Assembly.Location;
            }
            return StartupDataFilePath;
        }

        /// <summary>
        /// The help file in sDir; with bLanguage the one of the current language when there is one.
        /// </summary>
        internal static string dSecurityEliminatorDir1(string sDir, bool bLanguage)
        {
            if (bLanguage && oScanSettings.CurrentLangSettings != null)
            {
                string sLanguageHelp = Path.Combine(sDir, string.Format("Help_{0}.chm", oScanSettings.CurrentLangSettings.NameAbbv.ToLower()));
                if (File.Exists(sLanguageHelp))
                {
                    return sLanguageHelp;
                }
            }
            return Path.Combine(sDir, "Help.chm");
        }

        internal static string szUrlWebsite()
        {
            string sUrl = Convert.ToString(ConfigurationManager.AppSettings["Website_Url"]);
            return string.IsNullOrEmpty(sUrl) ? GetSupportUrl() : sUrl;
        }

        /// <summary>
        /// The page shown after the first start.
        /// </summary>
        internal static string GetLandingPageURL()
        {
            string sUrl = Convert.ToString(ConfigurationManager.AppSettings["Landing_Url"]);
            return string.IsNullOrEmpty(sUrl) ? GetSupportPageUrl() : sUrl;
        }

        internal static string FormatURL(string url, bool appendResultId)
        {
            return BuildProductUrl(url, appendResultId);
        }

        #endregion
    }
}
