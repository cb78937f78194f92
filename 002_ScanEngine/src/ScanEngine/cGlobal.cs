/*
 * Holds process-wide state for the scan engine: folder and registry names, timing constants, run
 * flags, shared settings objects, and cached strings such as URLs, versions and identifiers. Each
 * cached string getter fills its backing field on first use from the registry or the app config,
 * and returns it from then on. Setters overwrite the field directly. Registry reads go through
 * ReadUserValue (HKCU product key), ReadMachineValue (HKLM company key) and ReadProductValue (HKLM
 * product key), and getters try them in a fixed order. The page-opening methods pick a URL, add
 * query parameters through BuildProductUrl or BuildPurchaseUrl, and pass the result to
 * Process.Start; if no URL is found they show a message box instead. The class also provides
 * extension helpers for registry paths and directories, OS version detection, and nested holders
 * for registration state and browser settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ScanEngine
{
    public static partial class cGlobal
    {
        /// <summary>
        /// Feeds sAppFolder, SR_IPM_SCHEDULE_NAME, sKlogPath, sKnFileName, GetProductNameFromDesc
        /// and every registry path built below. Static initializers in one file run in text order,
        /// so any field whose initializer uses this one must stay declared after it.
        /// </summary>
        public static string DATABASE_DIR_APP_NAME = "PC Tools Registry Mechanic";

        internal static string sCompanyFolderName = @"PC Tools";

        internal static string sInfoGuardName = @"Info Guard";

        /// <summary>
        /// Built from the two fields above it, so it must stay below them. If it were moved above,
        /// both would still be null when it runs, and concatenation would produce only a leading
        /// backslash followed by nothing.
        /// </summary>
        internal static string sInfoGuardFolder = sCompanyFolderName + @"\" + sInfoGuardName;

        /// <summary>
        /// Company folder and application name joined with a backslash. This is a relative folder
        /// name with no drive or root.
        /// </summary>
        internal static string sAppFolder = sCompanyFolderName + @"\" + DATABASE_DIR_APP_NAME;

        /// <summary>
        /// Nests one level under sInfoGuardFolder, so changing either of the fields above also
        /// changes this path.
        /// </summary>
        internal static string sInfoGuardLibFolder = sInfoGuardFolder + @"\DLib";

        internal static string sProductKeyCode = "YOUR_PRODUCT_KEY_CODE";
        internal static string sProductKeyFileName = "AlroTra-Registry-Mechanic - Key.tar.gz";

        /// <summary>
        /// Formatted once during type initialization. A later assignment to DATABASE_DIR_APP_NAME
        /// does not update this string.
        /// </summary>
        public static string SR_IPM_SCHEDULE_NAME = string.Format(@"Updater for {0}", DATABASE_DIR_APP_NAME);
        public static string SR_IPM_SCHEDULE_NAME_NEW = @"\PC Tools\Registry Mechanic\Updater for Registry Mechanic";

        /// <summary>
        /// Private, so the only ways to read or change it are IsAsoEnabled and SetAsoEnabled.
        /// </summary>
        private static bool bUseAso = true;

        internal static string sTrayExeName = @"AlroTraTray.exe";

        /// <summary>
        /// Created during static initialization. The bundle paths and sYaraRulesFilePath call into
        /// it in their own initializers, so it must stay declared above them.
        /// </summary>
        internal static CUtils oUtils = new CUtils();

        internal static string sUpgradeState = string.Empty;
        internal static string sUpgradeStatusRegPath = @"PC\UpgradeStatus";
        internal static string sLiveMode = "Live";
        internal static string sRegMode = "Reg";
        internal static string sAppsFolderName = "apps";
        internal static string sPbcRegPath = @"PC\PBC";
        /// <summary>
        /// Evaluated once when the type loads. If getAppDataApplicationPath throws here, the whole
        /// type fails to initialize, and every later use of cGlobal throws
        /// TypeInitializationException.
        /// </summary>
        internal static string sRegistryMechanicBundlePath = Path.Combine(oUtils.getAppDataApplicationPath(), @"Bundle\Registry Mechanic");
        internal static string sTurboMechanicBundlePath = Path.Combine(oUtils.getAppDataApplicationPath(), @"Bundle\Turbo Mechanic");
        internal static string sSecurityGuardBundlePath = Path.Combine(oUtils.getAppDataApplicationPath(), @"Bundle\Security Guard");
        internal static string sLibBundleUpdateCheckPath = @"Library\SharedServices\RMBundleUpdateCheck.exe";
        internal static string sTmBundleUpdateCheckPath = @"TMChonfoBundle\shared exe\RMBundleUpdateCheck.exe";
        internal static string sRegistryMechanicName = @"Registry Mechanic";
        internal static string sRegistryMechanicKeyName = @"Registry_Mechanic";
        internal static bool bRegScanPending = false;
        internal static string sScanStartMessage = @"You must close this message, then click the Next or Scan button to start scanning for errors.";
        internal static bool bShowScanStartMessage = true;

        /// <summary>
        /// Calls GetProductNameFromDesc during initialization. That method returns
        /// DATABASE_DIR_APP_NAME, so the result is the application name with "kn" appended and no
        /// separator.
        /// </summary>
        internal static string sKnFileName = GetProductNameFromDesc() + "kn";
        /// <summary>
        /// A relative path that embeds DATABASE_DIR_APP_NAME. A caller must combine it with a root
        /// folder.
        /// </summary>
        internal static string sKlogPath = @"Library\AlroTra\" + DATABASE_DIR_APP_NAME + @"\Shared\Team38\Client\el\klog.txt";
        /// <summary>
        /// Starts as an empty array rather than null, so iterating it before any assignment is a
        /// no-op.
        /// </summary>
        public static string[] ASP_CONTEXTMENU_PATH = new string[] { };

        /// <summary>
        /// Written as a side effect by IsWindows7SP1OrAbove. It reads false until that method has
        /// run.
        /// </summary>
        public static bool bIsWindows7SP1OrAbove = false;

        public static bool bIsYARADLLLoaded = true;

        public static string sYaraDecryptionKey = "YOUR_YARA_DECRYPTION_KEY";

        /// <summary>
        /// Built by plain string concatenation with a leading backslash, so the app-data path it is
        /// appended to should not end in a separator.
        /// </summary>
        public static string sYaraRulesFilePath = oUtils.getCommonAppDataApplicationPath() + @"\Gupyr.tar.gz";

        /// <summary>
        /// Both lists start as null, not empty. Code that iterates them before they are assigned
        /// throws NullReferenceException.
        /// </summary>
        public static List<String> sLstYaraScanPaths = null;
        public static List<String> sLstYaraScanPaths_Recursive = null;

        /// <summary>
        /// 600 seconds, which is ten minutes.
        /// </summary>
        internal static ulong uScanTimeoutSeconds = 600ul;
        /// <summary>
        /// Volatile, so a scan thread's write is seen by the UI thread's reads, such as in
        /// IsScanOpen, without locking.
        /// </summary>
        internal static volatile bool IsScanRunning = false;

        public static uint DATABASE_VERSION = 0;

        public static int DATABASE_YARA_VERSION = 0;

        internal static string sStatusMessage = string.Empty;

        internal static volatile bool bIsRepairRunning = false;

        /// <summary>
        /// 14,400,000 ms, which is four hours (4 × 3,600,000).
        /// </summary>
        internal static int iUpdateCheckIntervalMs = 14400000;

        /// <summary>
        /// 3,600,000 ms is one hour. The constants below express one minute (60,000), ten seconds
        /// (10,000) and five minutes (300,000) in milliseconds.
        /// </summary>
        internal static int iHourIntervalMs = 3600000;

        internal static int iMinuteIntervalMs = 1000 * 60;

        internal static int iTenSecondIntervalMs = 1000 * 10;

        internal static int iFiveMinuteIntervalMs = 1000 * 60 * 5;

        internal static bool bAllowUpdates = true;

        internal static string sAffiliateId = string.Empty;

        /// <summary>
        /// Backing fields for the lazy getters below. An empty string means "not yet resolved", so
        /// a source that yields nothing is queried again on every call until a value is found or a
        /// setter stores one.
        /// </summary>
        private static string sCleanerBuyNowPath = string.Empty;

        private static string sBuyNowUrl = string.Empty;

        private static string sRenewUrl = string.Empty;

        private static string sBundleBuyNowUrl = string.Empty;

        private static string sBundleRenewUrl = string.Empty;

        private static string sSupportUrl = string.Empty;

        private static string sHelpUrl = string.Empty;

        private static string sSecurityGuardBuyNowUrl = string.Empty;

        private static string sFeedbackUrl = string.Empty;

        private static string sContactUrl = string.Empty;

        private static string sClientVersion = string.Empty;

        private static string sProductVersion = string.Empty;

        private static string sAffiliate = string.Empty;

        private static string sProductNumber = string.Empty;

        private static string sCoreVersion = string.Empty;

        private static string sCampaignId = string.Empty;

        private static string sDaysSinceInstall = string.Empty;

        private static string sInstallId = string.Empty;

        /// <summary>
        /// Filled on the first GetLocalIpAddress call and kept for the rest of the process.
        /// </summary>
        private static string sLocalIpAddress = string.Empty;

        /// <summary>
        /// Seven days.
        /// </summary>
        internal static int iBackupRetentionDays = 7;

        internal static int iMaxScanThreads = 4;

        internal static int iMaxRetries = 3;
        internal static int iMaxDownloadRetries = 3;

        internal static int iMinThreads = 1;

        /// <summary>
        /// 2,000 ms wait between retry attempts.
        /// </summary>
        internal static int iRetryDelayMs = 1000 * 2;

        internal static bool bSilentMode = false;

        internal static bool bIsOemMode = false;

        internal static bool bBundleCheckEnabled = true;

        internal static bool bIsAutoMode = false;

        internal static List<string> lstExcludedItems = new List<string>();

        internal static bool bCreateRestorePointIfNone = true;

        internal static bool bCreateRestorePoint = true;

        internal static bool bOptimizeDaily = true;

        internal static bool bAutoRestart = false;

        internal static bool bRestartBeforeUpgrade = false;

        internal static bool bShutdownAfterRepair = false;

        internal static bool bDeleteTempBeforeUpgrade = false;

        internal static bool bPromptBeforeRepair = false;

        internal static bool bRepairOnStartup = false;
        internal static bool bShowNotifications = true;

        internal static uint uParallelScanCount = 0u;
        /// <summary>
        /// Volatile so that pause and stop requests set on one thread are seen promptly by the
        /// scanning threads polling them.
        /// </summary>
        internal static volatile bool bParallelScanRunning = false;
        internal static volatile bool bParallelScanPaused = false;
        internal static volatile bool bParallelScanStopRequested = false;
        internal static volatile bool bParallelScanEnabled = true;

        /// <summary>
        /// Private. It is filled lazily by GetTempFolders and replaced wholesale by SetTempFolders.
        /// </summary>
        private static List<string> lstTempFolders = new List<string>();

        internal static List<string> lstTempFiles = new List<string>();

        internal static bool bIsUpdateRunning = false;

        public static bool m_IsMessageDisplayed = false;

        internal static cEnums.POWER_BUNDLE_MSG ePowerBundleMessage = cEnums.POWER_BUNDLE_MSG.POWER_BUNDLE_MSG_NONE;

        /// <summary>
        /// 52,428,800 bytes is 50 × 1024 × 1024, i.e. 50 MiB.
        /// </summary>
        internal static long lMaxLogFileSize = 52428800;

        internal static cEnums.eLoadConfiguration LoadConfiguration = cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE;

        /// <summary>
        /// Settings holders are created once when the type loads and shared by all callers.
        /// IsBundleMode and BuildPurchaseUrl read oScanSettings, and GetDaysSinceInstall reads
        /// oRegistrySettings.
        /// </summary>
        public static cScanSettings oScanSettings = new cScanSettings();
        internal static cScanParams ScanParameters = new cScanParams();

        internal static cRegistrySettings oRegistrySettings = new cRegistrySettings();

        internal static Dictionary<String, String> dictPathRevisions = new Dictionary<String, String>();

        internal static Dictionary<String, KeyValuePair<String, String>> dictLogUpdates = new Dictionary<string, KeyValuePair<string, string>>();

        internal static List<cIESetting> lstIESettings = new List<cIESetting>();

        /// <summary>
        /// Thirty days.
        /// </summary>
        internal static int iTrialDays = 30;

        /// <summary>
        /// 180,000 ms, which is three minutes.
        /// </summary>
        internal static int iTrayRefreshIntervalMs = 180000;

        internal static bool bIsTrialExpiredShown = false;

        internal static bool bRegistryMechanicBundleFound = false;
        internal static bool bTurboMechanicBundleFound = false;
        internal static bool bSecurityGuardBundleFound = false;

        /// <summary>
        /// Null until GetTaskSchedulerLibraryPath or GetTaskSchedulerDllPath fills them on first
        /// call.
        /// </summary>
        internal static string sTaskSchedulerLibraryPath;

        internal static string sTaskSchedulerDllPath;

        internal static string sInstallationPath = String.Empty;

        /// <summary>
        /// A relative folder name. It must be joined to a profile root before use.
        /// </summary>
        internal static string sLocalAppDataFolder = @"Local Settings\App Data";
        internal static string sWshRuntimeDllPath;

        /// <summary>
        /// The &amp;&amp; short-circuits, so DoesASOExists is only called while bUseAso is true.
        /// After SetAsoEnabled(false), this returns false without touching oUtils.
        /// </summary>
        internal static bool IsAsoEnabled()
        {
            return bUseAso && oUtils.DoesASOExists();
        }

        internal static void SetAsoEnabled(bool value)
        {
            bUseAso = value;
        }

        /// <summary>
        /// Uses only the app config, with no registry step. A missing or empty key leaves the cache
        /// empty, so the config is read again on the next call.
        /// </summary>
        internal static string GetCleanerBuyNowPath()
        {
            if (string.IsNullOrEmpty(sCleanerBuyNowPath))
            {
                if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Cleaner_BuyNow_Path"])))
                {
                    sCleanerBuyNowPath = Convert.ToString(ConfigurationManager.AppSettings["Cleaner_BuyNow_Path"]);
                }
            }

            return sCleanerBuyNowPath;
        }

        internal static void SetCleanerBuyNowPath(string value)
        {
            sCleanerBuyNowPath = value;
        }

        #region Open Link
        /// <summary>
        /// Lookup order is cache, then the HKCU product value BuyNowUrl, then the appSettings key.
        /// For example, with no registry value and a config entry "x", the first call stores and
        /// returns "x", and later calls return "x" without reading either source.
        /// </summary>
        internal static string GetBuyNowUrl()
        {
            if (string.IsNullOrEmpty(sBuyNowUrl))
            {
                // ReadUserValue returns an empty string on failure, and Convert.ToString turns a
                // null object into an empty string. Either way the empty check below handles it.
                sBuyNowUrl = Convert.ToString(ReadUserValue("BuyNowUrl", string.Empty));
                if (string.IsNullOrEmpty(sBuyNowUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Registry_Mechanic_BuyNow_Url"])))
                    {
                        sBuyNowUrl = Convert.ToString(ConfigurationManager.AppSettings["Registry_Mechanic_BuyNow_Url"]);
                    }
                }
            }

            return sBuyNowUrl;
        }

        /// <summary>
        /// Storing an empty string or null makes the next GetBuyNowUrl call resolve again from the
        /// registry and config.
        /// </summary>
        internal static void SetBuyNowUrl(string value)
        {
            sBuyNowUrl = value;
        }

        /// <summary>
        /// Same three-step lookup as GetBuyNowUrl, using the RenewUrl registry value and its own
        /// config key.
        /// </summary>
        internal static string GetRenewUrl()
        {
            if (string.IsNullOrEmpty(sRenewUrl))
            {
                sRenewUrl = Convert.ToString(ReadUserValue("RenewUrl", string.Empty));
                if (string.IsNullOrEmpty(sRenewUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Registry_Mechanic_Renew_Url"])))
                    {
                        sRenewUrl = Convert.ToString(ConfigurationManager.AppSettings["Registry_Mechanic_Renew_Url"]);
                    }
                }
            }

            return sRenewUrl;
        }

        internal static void SetRenewUrl(string value)
        {
            sRenewUrl = value;
        }

        /// <summary>
        /// Used by BuyNow and OpenBundleBuyNowPage when IsBundleMode is true. The lookup order is
        /// the same as for the single-product URL.
        /// </summary>
        internal static string GetBundleBuyNowUrl()
        {
            if (string.IsNullOrEmpty(sBundleBuyNowUrl))
            {
                sBundleBuyNowUrl = Convert.ToString(ReadUserValue("BundleBuyNowUrl", string.Empty));
                if (string.IsNullOrEmpty(sBundleBuyNowUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Bundle_BuyNow_Url"])))
                    {
                        sBundleBuyNowUrl = Convert.ToString(ConfigurationManager.AppSettings["Bundle_BuyNow_Url"]);
                    }
                }
            }

            return sBundleBuyNowUrl;
        }

        internal static void SetBundleBuyNowUrl(string value)
        {
            sBundleBuyNowUrl = value;
        }

        /// <summary>
        /// Paired with GetRenewUrl. Renew selects this one when IsBundleMode returns true.
        /// </summary>
        internal static string GetBundleRenewUrl()
        {
            if (string.IsNullOrEmpty(sBundleRenewUrl))
            {
                sBundleRenewUrl = Convert.ToString(ReadUserValue("BundleRenewUrl", string.Empty));
                if (string.IsNullOrEmpty(sBundleRenewUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Bundle_Renew_Url"])))
                    {
                        sBundleRenewUrl = Convert.ToString(ConfigurationManager.AppSettings["Bundle_Renew_Url"]);
                    }
                }
            }

            return sBundleRenewUrl;
        }

        internal static void SetBundleRenewUrl(string value)
        {
            sBundleRenewUrl = value;
        }

        /// <summary>
        /// Registry value SupportUrl first, then config key Support_Url. OpenSupportPage relies on
        /// the result being non-empty to launch it.
        /// </summary>
        internal static string GetSupportUrl()
        {
            if (string.IsNullOrEmpty(sSupportUrl))
            {
                sSupportUrl = Convert.ToString(ReadUserValue("SupportUrl", string.Empty));
                if (string.IsNullOrEmpty(sSupportUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Support_Url"])))
                    {
                        sSupportUrl = Convert.ToString(ConfigurationManager.AppSettings["Support_Url"]);
                    }
                }
            }

            return sSupportUrl;
        }

        internal static void SetSupportUrl(string value)
        {
            sSupportUrl = value;
        }

        internal static string GetHelpUrl()
        {
            if (string.IsNullOrEmpty(sHelpUrl))
            {
                sHelpUrl = Convert.ToString(ReadUserValue("HelpUrl", string.Empty));
                if (string.IsNullOrEmpty(sHelpUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Help_Url"])))
                    {
                        sHelpUrl = Convert.ToString(ConfigurationManager.AppSettings["Help_Url"]);
                    }
                }
            }

            return sHelpUrl;
        }

        internal static void SetHelpUrl(string value)
        {
            sHelpUrl = value;
        }

        /// <summary>
        /// Read by OpenSecurityGuardBuyNowPage, which wraps it with BuildProductUrl rather than
        /// BuildPurchaseUrl.
        /// </summary>
        internal static string GetSecurityGuardBuyNowUrl()
        {
            if (string.IsNullOrEmpty(sSecurityGuardBuyNowUrl))
            {
                sSecurityGuardBuyNowUrl = Convert.ToString(ReadUserValue("SecurityGuardBuyNowUrl", string.Empty));
                if (string.IsNullOrEmpty(sSecurityGuardBuyNowUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Security_Guard_BuyNow_Url"])))
                    {
                        sSecurityGuardBuyNowUrl = Convert.ToString(ConfigurationManager.AppSettings["Security_Guard_BuyNow_Url"]);
                    }
                }
            }

            return sSecurityGuardBuyNowUrl;
        }

        internal static void SetSecurityGuardBuyNowUrl(string value)
        {
            sSecurityGuardBuyNowUrl = value;
        }

        internal static string GetFeedbackUrl()
        {
            if (string.IsNullOrEmpty(sFeedbackUrl))
            {
                sFeedbackUrl = Convert.ToString(ReadUserValue("FeedbackUrl", string.Empty));
                if (string.IsNullOrEmpty(sFeedbackUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Feedback_Url"])))
                    {
                        sFeedbackUrl = Convert.ToString(ConfigurationManager.AppSettings["Feedback_Url"]);
                    }
                }
            }

            return sFeedbackUrl;
        }

        internal static void SetFeedbackUrl(string value)
        {
            sFeedbackUrl = value;
        }

        internal static string GetContactUrl()
        {
            if (string.IsNullOrEmpty(sContactUrl))
            {
                sContactUrl = Convert.ToString(ReadUserValue("ContactUrl", string.Empty));
                if (string.IsNullOrEmpty(sContactUrl))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["Contact_Url"])))
                    {
                        sContactUrl = Convert.ToString(ConfigurationManager.AppSettings["Contact_Url"]);
                    }
                }
            }

            return sContactUrl;
        }

        internal static void SetContactUrl(string value)
        {
            sContactUrl = value;
        }
        #endregion

        /// <summary>
        /// Reads the HKLM company-level key first, then the HKCU product key. Unlike
        /// GetProductVersion, there is no third fallback to the HKLM product key.
        /// </summary>
        internal static string GetClientVersion()
        {
            if (string.IsNullOrEmpty(sClientVersion))
            {
                sClientVersion = Convert.ToString(ReadMachineValue("ClientVersion", string.Empty));
                if (string.IsNullOrEmpty(sClientVersion))
                {
                    sClientVersion = Convert.ToString(ReadUserValue("ClientVersion", string.Empty));
                }
            }

            return sClientVersion;
        }

        internal static void SetClientVersion(string value)
        {
            sClientVersion = value;
        }

        /// <summary>
        /// Three sources are tried in order: HKLM company key, HKCU product key, HKLM product key.
        /// ReadProductValue has no try/catch, so an exception from that last read propagates to the
        /// caller.
        /// </summary>
        internal static string GetProductVersion()
        {
            if (string.IsNullOrEmpty(sProductVersion))
            {
                sProductVersion = Convert.ToString(ReadMachineValue("ProductVersion", string.Empty));
                if (string.IsNullOrEmpty(sProductVersion))
                {
                    sProductVersion = Convert.ToString(ReadUserValue("ProductVersion", string.Empty));
                }
                if (string.IsNullOrEmpty(sProductVersion))
                {
                    sProductVersion = Convert.ToString(ReadProductValue("ProductVersion", string.Empty));
                }
            }

            return sProductVersion;
        }

        internal static void SetProductVersion(string value)
        {
            sProductVersion = value;
        }

        /// <summary>
        /// Same three-source chain as GetProductVersion. The result is sent as the al parameter in
        /// BuildProductUrl.
        /// </summary>
        internal static string GetAffiliate()
        {
            if (string.IsNullOrEmpty(sAffiliate))
            {
                sAffiliate = Convert.ToString(ReadMachineValue("Affiliate", string.Empty));
                if (string.IsNullOrEmpty(sAffiliate))
                {
                    sAffiliate = Convert.ToString(ReadUserValue("Affiliate", string.Empty));
                }
                if (string.IsNullOrEmpty(sAffiliate))
                {
                    sAffiliate = Convert.ToString(ReadProductValue("Affiliate", string.Empty));
                }
            }

            return sAffiliate;
        }

        internal static void SetAffiliate(string value)
        {
            sAffiliate = value;
        }

        /// <summary>
        /// Same three-source chain. The result becomes the pn parameter in BuildProductUrl.
        /// </summary>
        internal static string GetProductNumber()
        {
            if (string.IsNullOrEmpty(sProductNumber))
            {
                sProductNumber = Convert.ToString(ReadMachineValue("ProductNumber", string.Empty));
                if (string.IsNullOrEmpty(sProductNumber))
                {
                    sProductNumber = Convert.ToString(ReadUserValue("ProductNumber", string.Empty));
                }
                if (string.IsNullOrEmpty(sProductNumber))
                {
                    sProductNumber = Convert.ToString(ReadProductValue("ProductNumber", string.Empty));
                }
            }

            return sProductNumber;
        }

        internal static void SetProductNumber(string value)
        {
            sProductNumber = value;
        }

        /// <summary>
        /// Same chain. BuildProductUrl adds a ccver parameter only when this returns non-empty.
        /// </summary>
        internal static string GetCoreVersion()
        {
            if (string.IsNullOrEmpty(sCoreVersion))
            {
                sCoreVersion = Convert.ToString(ReadMachineValue("CoreVersion", string.Empty));
                if (string.IsNullOrEmpty(sCoreVersion))
                {
                    sCoreVersion = Convert.ToString(ReadUserValue("CoreVersion", string.Empty));
                }
                if (string.IsNullOrEmpty(sCoreVersion))
                {
                    sCoreVersion = Convert.ToString(ReadProductValue("CoreVersion", string.Empty));
                }
            }

            return sCoreVersion;
        }

        internal static void SetCoreVersion(string value)
        {
            sCoreVersion = value;
        }

        internal static string GetCampaignId()
        {
            if (string.IsNullOrEmpty(sCampaignId))
            {
                sCampaignId = Convert.ToString(ReadMachineValue("CampaignId", string.Empty));
                if (string.IsNullOrEmpty(sCampaignId))
                {
                    sCampaignId = Convert.ToString(ReadUserValue("CampaignId", string.Empty));
                }
                if (string.IsNullOrEmpty(sCampaignId))
                {
                    sCampaignId = Convert.ToString(ReadProductValue("CampaignId", string.Empty));
                }
            }
            // Runs after the lookup, so a complete miss stores "0" in the cache. Later calls then
            // return "0" without reading the registry again, even if a value is written there
            // afterwards.
            if (string.IsNullOrEmpty(sCampaignId))
            {
                sCampaignId = "0";
            }

            return sCampaignId;
        }

        internal static void SetCampaignId(string value)
        {
            sCampaignId = value;
        }

        /// <summary>
        /// Recomputed on every call rather than cached. FirstInstallDate must be in MM/dd/yyyy form
        /// with US culture; any other form makes ParseExact throw out of this method.
        /// </summary>
        internal static string GetDaysSinceInstall()
        {
            if (!string.IsNullOrEmpty(oRegistrySettings.FirstInstallDate))
            {
                CultureInfo culture = new CultureInfo("en-US");
                string format = "MM/dd/yyyy";
                DateTime installDate = DateTime.ParseExact(oRegistrySettings.FirstInstallDate, format, culture.DateTimeFormat);
                // Today's date is formatted and parsed back so the time of day is dropped. The
                // difference is then whole days: an install date three days before today gives 3.
                TimeSpan elapsed = DateTime.ParseExact(DateTime.Now.ToString(format), format, culture.DateTimeFormat) - installDate;
                int days = elapsed.Days;
                // A negative count, meaning an install date in the future, leaves
                // sDaysSinceInstall at whatever it held before.
                if (days >= 0)
                {
                    sDaysSinceInstall = days.ToString();
                }
            }
            else
            {
                sDaysSinceInstall = string.Empty;
            }

            // Written to the HKLM product key on every call, including when the result is empty.
            // Because WriteProductValue has no try/catch, a failed write throws here.
            WriteProductValue("DaysSinceInstall", sDaysSinceInstall, RegistryValueKind.String);
            return sDaysSinceInstall;
        }

        /// <summary>
        /// Only writes the registry and leaves sDaysSinceInstall unchanged. The next
        /// GetDaysSinceInstall call recomputes and overwrites the stored value.
        /// </summary>
        internal static void SetDaysSinceInstall(string value)
        {
            WriteProductValue("DaysSinceInstall", value, RegistryValueKind.String);
        }

        /// <summary>
        /// Machine key first, then user key. There is no HKLM product-key fallback.
        /// </summary>
        internal static string GetInstallId()
        {
            if (string.IsNullOrEmpty(sInstallId))
            {
                sInstallId = Convert.ToString(ReadMachineValue("InstallId", string.Empty));
                if (string.IsNullOrEmpty(sInstallId))
                {
                    sInstallId = Convert.ToString(ReadUserValue("InstallId", string.Empty));
                }
            }

            return sInstallId;
        }

        internal static void SetInstallId(string value)
        {
            sInstallId = value;
        }

        /// <summary>
        /// Takes the first address the resolver lists for the local host name and caches it. There
        /// is no try/catch, so a resolution failure or an empty address list throws to the caller.
        /// </summary>
        internal static string GetLocalIpAddress()
        {
            if (string.IsNullOrEmpty(sLocalIpAddress))
            {
                sLocalIpAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            }

            return sLocalIpAddress;
        }

        internal static void SetLocalIpAddress(string value)
        {
            sLocalIpAddress = value;
        }

        #region Temp Ops
        internal static List<string> GetTempFolders()
        {
            // Filled only when the list is empty, so setting an empty list refills the defaults on
            // the next call. Setting null makes the Count check throw.
            if (lstTempFolders.Count == 0)
            {
                // Entries keep their %VARIABLE% tokens unexpanded. Whoever consumes them must
                // expand them before using them as paths.
                lstTempFolders.Add(@"%USERPROFILE%\Local Settings\Temp\");
                lstTempFolders.Add(@"%USERPROFILE%\RECENT\");
                lstTempFolders.Add(@"%WINDIR%\TEMP\");
                lstTempFolders.Add(@"%WINDIR%\Prefetch\");
                lstTempFolders.Add(@"%USERPROFILE%\Cookies\");
                lstTempFolders.Add(@"%USERPROFILE%\Local Settings\History\");
                lstTempFolders.Add(@"%USERPROFILE%\Local Settings\Temporary Internet Files\");
            }

            // Returns the live list, not a copy, so changes a caller makes persist for every later
            // caller.
            return lstTempFolders;
        }

        internal static void SetTempFolders(List<string> value)
        {
            lstTempFolders = value;
        }
        #endregion

        /// <summary>
        /// Check if Scan is opened Only 
        /// </summary>
        /// <returns></returns>
        internal static bool IsScanOpen()
        {

            // Reports the application as busy when any long-running operation flag is set or when
            // more than one visible form exists.
            int OpenForm = 0;
            bool bScanIsOpend = false;

            // Any one of these flags settles the answer without enumerating forms.
            if (IsScanRunning
                || bIsRepairRunning
                || bIsUpdateRunning
                || m_IsMessageDisplayed)
            {
                bScanIsOpend = true;
                return bScanIsOpend;
            }

            // Counts only visible forms and stops as soon as the count passes one. For example, a
            // visible main window plus a visible scan dialog gives 2 and returns true, while a
            // main window alone returns false.
            foreach (object f in Application.OpenForms)
            {
                if (((Form)f).Visible == true)
                {
                    OpenForm = OpenForm + 1;
                }
                if (OpenForm > 1)
                {
                    bScanIsOpend = true;
                    break;
                }
            }

            return bScanIsOpend;
        }

        internal static string BuildProductUrl(string url, bool appendResultId = false)
        {
            try
            {
                // Makes sure the base URL ends in a separator before the query string is added:
                // "/" when there is no "?", otherwise a backslash. A URL already ending in either
                // separator is left as is.
                if ((!url.EndsWith("/")) && (!url.EndsWith(@"\")))
                {
                    if (!url.Contains("?"))
                    {
                        url += "/";
                    }
                    else
                    {
                        url += @"\";
                    }
                }
                string m = String.Empty;

                if (string.IsNullOrEmpty(GetCoreVersion()))
                {
                    m = String.Format("{0}?al={1}&cver={2}&pver={3}&pn={4}&cokp={5}",
                        url, GetAffiliate(), GetClientVersion(),
                        GetProductVersion(), GetProductNumber(),
                        GetBiosInfo());
                }
                else
                {
                    m = String.Format("{0}?al={1}&cver={2}&pver={3}&pn={4}&ccver={5}&cokp={6}",
                                         url, GetAffiliate(), GetClientVersion(),
                                         GetProductVersion(), GetProductNumber(),
                                          GetCoreVersion(),
                                        GetBiosInfo());

                }

                // rid comes from the HKCU value Result_Id. A missing value becomes an empty string
                // through Convert.ToString, giving a trailing "&rid=".
                if (appendResultId)
                {
                    var id = Convert.ToString(ReadUserValue("Result_Id"));
                    m = String.Format("{0}&rid={1}", m, id);
                }

                return m;
            }
            catch (Exception)
            {
                // On any exception, returns url as modified so far, including any appended
                // separator, with no query parameters.
                return url;
            }
        }

        /// <summary>
        /// Uses the same separator rule as BuildProductUrl but different parameters: mid from
        /// oScanSettings.LanguageCode, ar from sAffiliateId, and appver from the assembly file
        /// version.
        /// </summary>
        internal static string BuildPurchaseUrl(string url, bool appendResultId = false)
        {
            try
            {
                if ((!url.EndsWith("/")) && (!url.EndsWith(@"\")))
                {
                    if (!url.Contains("?"))
                    {
                        url += "/";
                    }
                    else
                    {
                        url += @"\";
                    }
                }
                string m = string.Empty;

                Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                m = String.Format("{0}?mid={1}&ar={2}&appver={3}", url, oScanSettings.LanguageCode,
                    sAffiliateId, GetApplicationVersion());
                // rid is appended the same way as in BuildProductUrl, from the HKCU Result_Id
                // value.
                if (appendResultId)
                {
                    var id = Convert.ToString(ReadUserValue("Result_Id"));
                    m = String.Format("{0}&rid={1}", m, id);
                }

                return m;
            }
            catch (Exception)
            {
                // Any exception along the way, including a host-name lookup failure, yields url
                // with only the separator change applied.
                return url;
            }
        }

        internal static string GetBiosInfo()
        {
            string s = string.Empty;
            try
            {
                Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\SYSTEM\BIOS");
            }
            catch (Exception eEx)
            {
                // Failures are logged through oUtils.WriteToFile, and the method still returns
                // normally.
                oUtils.WriteToFile(@"GetBiosInfo " + eEx.ToString());
            }

            return s;
        }

        #region SCAN SETTINGS
        internal static bool IsBundleMode()
        {
            var bBundle = false;
            // When OEM mode is on or bundle checking is off, the method skips the status queries
            // and returns false.
            if (bIsOemMode != true && bBundleCheckEnabled == true)
            {
                cEnums.PBInstalledState lPBInstalledState_RMStatus = cEnums.PBInstalledState.NotInstalled;
                cEnums.PBInstalledState lPBInstalledState_TMStatus = cEnums.PBInstalledState.NotInstalled;
                int lDaysLeft_RM = 0;
                int lDaysLeft_TM = 0;
                // Fills the install state and days-left values for the two companion products.
                // Only the states are used in the decision below.
                oScanSettings.GetRCPDetails(out lPBInstalledState_RMStatus, out lDaysLeft_RM);
                oScanSettings.GetADUDetails(out lPBInstalledState_TMStatus, out lDaysLeft_TM);

                // Decision table: both NotInstalled gives false. Exactly one Registered gives
                // true. Either one Expired gives true. Anything else gives false. For example,
                // Registered plus NotInstalled hits the second branch and returns true, while
                // Registered plus Registered falls through every branch and returns false.
                if (lPBInstalledState_RMStatus == cEnums.PBInstalledState.NotInstalled
                    && lPBInstalledState_TMStatus == cEnums.PBInstalledState.NotInstalled)
                {
                    bBundle = false;
                }
                else if (lPBInstalledState_RMStatus == cEnums.PBInstalledState.Registered
                        && lPBInstalledState_TMStatus != cEnums.PBInstalledState.Registered)
                {
                    bBundle = true;
                }
                else if (lPBInstalledState_RMStatus != cEnums.PBInstalledState.Registered
                        && lPBInstalledState_TMStatus == cEnums.PBInstalledState.Registered)
                {
                    bBundle = true;
                }
                else if (lPBInstalledState_RMStatus == cEnums.PBInstalledState.Expired)
                {
                    bBundle = true;
                }
                else if (lPBInstalledState_TMStatus == cEnums.PBInstalledState.Expired)
                {
                    bBundle = true;
                }
                else
                {
                    bBundle = false;
                }
            }
            return bBundle;
        }
        #endregion

        #region Internet related
        public static void BuyNow()
        {
            // A registered or expired registration goes to Renew instead. Only the remaining
            // state, neither registered nor expired, takes the buy path below.
            if (cGlobal.cRegDetails.IsExpired || cGlobal.cRegDetails.IsRegistered)
            {
                Renew();
            }
            else
            {           
            
                string str = string.Empty;

                // Bundle mode chooses between the single-product and bundle buy URLs. Both go
                // through BuildPurchaseUrl with rid appended.
                if (!IsBundleMode())
                {
                    str = GetBuyNowUrl();
                }
                else
                {
                    str = GetBundleBuyNowUrl();
                }

                if (!string.IsNullOrEmpty(str))
                {
                    // Process.Start with a URL hands it to the shell to open in the default
                    // handler.
                    Process.Start(BuildPurchaseUrl(str, true));
                }
                else
                {
                    MessageBox.Show("Error in opening the URL page. Please try again later.");
                }
            }
        }

        /// <summary>
        /// Mirrors BuyNow's URL selection with the renew URLs, and is reached directly from BuyNow
        /// for registered or expired registrations.
        /// </summary>
        internal static void Renew()
        {
            string str = string.Empty;

            if (!IsBundleMode())
            {
                str = GetRenewUrl();
            }
            else
            {
                str = GetBundleRenewUrl();
            }

            if (!string.IsNullOrEmpty(str))
            {
                Process.Start(BuildPurchaseUrl(str, true));
            }
            else
            {
                MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }
        #endregion

        #region Internet Explorer
        /// <summary>
        /// Reads from the HKCU product key. On an exception it logs the message and returns an
        /// empty string, not defaultValue.
        /// </summary>
        internal static object ReadUserSettingValue(string name, object defaultValue)
        {
            try
            {
                return Microsoft.Win32.Registry.GetValue(GetUserRegistryPath(), name, defaultValue);
            }
            catch (Exception eEx)
            {
                oUtils.WriteToFile(String.Format(@"ReadUserSettingValue   {0}", eEx.Message));
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Unlike BuyNow, this wraps the bundle URL with BuildProductUrl, so it carries
        /// al/cver/pver/pn parameters and no rid. The getter is called twice, and the second call
        /// is a cache hit.
        /// </summary>
        internal static void OpenBundleBuyNowPage()
        {
            if (!string.IsNullOrEmpty(GetBundleBuyNowUrl()))
                Process.Start(BuildProductUrl(GetBundleBuyNowUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        /// <summary>
        /// Same pattern as OpenBundleBuyNowPage, using the bundle renew URL.
        /// </summary>
        internal static void OpenBundleRenewPage()
        {
            if (!string.IsNullOrEmpty(GetBundleRenewUrl()))
                Process.Start(BuildProductUrl(GetBundleRenewUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        internal static void OpenSecurityGuardBuyNowPage()
        {
            if (!string.IsNullOrEmpty(GetSecurityGuardBuyNowUrl()))
                Process.Start(BuildProductUrl(GetSecurityGuardBuyNowUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }
        #region "Open URLs"
        /// <summary>
        /// The contact URL goes through BuildProductUrl. When no URL is found, the message box is
        /// the only feedback.
        /// </summary>
        internal static void OpenContactPage()
        {
            if (!string.IsNullOrEmpty(GetContactUrl()))
                Process.Start(BuildProductUrl(GetContactUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }
        internal static void OpenFeedbackPage()
        {
            if (!string.IsNullOrEmpty(GetFeedbackUrl()))
                Process.Start(BuildProductUrl(GetFeedbackUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        internal static void OpenSupportPage()
        {
            if (!string.IsNullOrEmpty(GetSupportUrl()))
                Process.Start(BuildProductUrl(GetSupportUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        internal static void OpenHelpPage()
        {
            if (!string.IsNullOrEmpty(GetHelpUrl()))
                Process.Start(BuildProductUrl(GetHelpUrl()));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        /// <summary>
        /// Reads the config key directly on each call, with no caching or registry step, and
        /// launches it without added query parameters.
        /// </summary>
        internal static void OpenUpgradePage()
        {
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Upgrade_Url"].ToString()))
                Process.Start(ConfigurationManager.AppSettings["Upgrade_Url"]);
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }

        /// <summary>
        /// Same as OpenUpgradePage for the Register_Url key. The launched value is passed through
        /// Convert.ToString before Process.Start.
        /// </summary>
        internal static void OpenRegisterPage()
        {
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Register_Url"].ToString()))
                Process.Start(Convert.ToString(ConfigurationManager.AppSettings["Register_Url"]));
            else
            {
                System.Windows.Forms.MessageBox.Show("Error in opening the URL page. Please try again later.");
            }
        }


        /// <summary>
        /// Inserts GetProductNameFromDesc as a path segment exactly as stored, including any
        /// spaces.
        /// </summary>
        internal static string GetSupportPageUrl()
        {
            return String.Format(@"https://www.alrotra.example/support/{0}/", GetProductNameFromDesc());
        }
        #endregion

        /// <summary>
        /// Every registry path below is built from this constant, so changing it moves where all
        /// product, user and machine values are read and written.
        /// </summary>
        public static string GetCompanyName()
        {
            return "PC Tools";
        }

        internal static string GetCompanyShortName()
        {
            return "AlroTra";
        }

        /// <summary>
        /// Indexes the first AssemblyProductAttribute of the executing assembly. If the attribute
        /// is absent, [0] throws IndexOutOfRangeException.
        /// </summary>
        public static string GetProductName()
        {
            return ((System.Reflection.AssemblyProductAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true)[0]).Product;
        }

        /// <summary>
        /// Takes the AssemblyFileVersion, not the assembly version. BuildPurchaseUrl sends it as
        /// appver.
        /// </summary>
        public static string GetApplicationVersion()
        {
            return ((System.Reflection.AssemblyFileVersionAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), true)[0]).Version;
        }

        /// <summary>
        /// Returns the DATABASE_DIR_APP_NAME constant rather than reading any assembly attribute.
        /// </summary>
        public static string GetProductNameFromDesc()
        {
            return cGlobal.DATABASE_DIR_APP_NAME;
        }

        public static string GetCopyrightDetails()
        {

            return ((System.Reflection.AssemblyCopyrightAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true)[0]).Copyright;
        }

        #region Wrappers

        internal static string GetCopyright()
        {
            return ((System.Reflection.AssemblyCopyrightAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true)[0]).Copyright;
        }

        /// <summary>
        /// Both task-scheduler getters cache a path next to the executable. They differ only in the
        /// file name's letter case, which Windows file lookups ignore.
        /// </summary>
        internal static string GetTaskSchedulerLibraryPath()
        {
            if (string.IsNullOrEmpty(sTaskSchedulerLibraryPath))
            {
                sTaskSchedulerLibraryPath = Path.Combine(Application.StartupPath, @"Microsoft.Win32.TaskScheduler.dll");
            }

            return sTaskSchedulerLibraryPath;
        }

        internal static string GetTaskSchedulerDllPath()
        {
            if (string.IsNullOrEmpty(sTaskSchedulerDllPath))
            {
                sTaskSchedulerDllPath = Path.Combine(Application.StartupPath, "Microsoft.Win32.Taskscheduler.DLL");
            }

            return sTaskSchedulerDllPath;
        }

        /// <summary>
        /// Reads the HKCU InstallationPath value, at most twice per call. An empty result is not
        /// cached, so the registry is read again on the next call.
        /// </summary>
        internal static string GetInstallationPath()
        {
            if (string.IsNullOrEmpty(sInstallationPath))
            {
                if (!string.IsNullOrEmpty(Convert.ToString(ReadUserValue("InstallationPath"))))
                {
                    sInstallationPath = Convert.ToString(ReadUserValue("InstallationPath"));
                }
            }

            return sInstallationPath;
        }

        internal static string GetWshRuntimeDllPath()
        {
            if (string.IsNullOrEmpty(sWshRuntimeDllPath))
            {
                // Cached after the first call. Application.StartupPath is the executable's folder.
                sWshRuntimeDllPath = Path.Combine(Application.StartupPath, @"Interop.IWshRuntimeLibrary.DLL");
            }

            return sWshRuntimeDllPath;
        }

        internal static string GetProductRegistryPath()
        {
            // Path to the product-specific areas in the registry.
            return string.Format(@"HKEY_LOCAL_MACHINE\Software\{0}\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        internal static string GetUserProductRegistryPath()
        {
            string userRegistryName = System.Windows.Forms.Application.UserAppDataRegistry.Name;
            // Returns a hive-less relative key path, for use with an already opened HKCU or other
            // root key rather than with Registry.GetValue.
            return string.Format(@"Software\{0}\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        internal static string GetRoamingProductRegistryPath()
        {
            // The same relative path as GetUserProductRegistryPath, with no hive prefix.
            return string.Format(@"Software\{0}\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        /// <summary>
        /// Registry.GetValue returns null when the key itself does not exist and defaultValue when
        /// only the value is missing. There is no try/catch, so access errors propagate.
        /// </summary>
        internal static object ReadProductValue(string name, object defaultValue)
        {
            return Microsoft.Win32.Registry.GetValue(GetProductRegistryPath(), name, defaultValue);
        }

        /// <summary>
        /// Passing null as the default means a missing value comes back as null.
        /// </summary>
        internal static object ReadProductValue(string name)
        {
            return ReadProductValue(name, null);
        }

        /// <summary>
        /// Registry.SetValue creates the key if it does not exist. An exception, such as lacking
        /// write access to HKLM, propagates to the caller.
        /// </summary>
        internal static void WriteProductValue(string name, object value, RegistryValueKind kind)
        {
            Microsoft.Win32.Registry.SetValue(GetProductRegistryPath(), name, value, kind);
        }

        internal static string GetUserRegistryPath()
        {
            try
            {
                // A full path including the HKEY_CURRENT_USER root, as Registry.GetValue and
                // Registry.SetValue require.
                return string.Format(@"HKEY_CURRENT_USER\Software\{0}\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
            }
            catch (Exception eEx)
            {
                oUtils.WriteToFile(string.Format(@"GetUserRegistryPath  : {0}", eEx.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike ReadProductValue, failures are logged and turned into an empty string. Callers
        /// therefore see the same result for an error as for an empty value.
        /// </summary>
        internal static object ReadUserValue(string name, object defaultValue)
        {
            try
            {
                return Microsoft.Win32.Registry.GetValue(GetUserRegistryPath(), name, defaultValue);
            }
            catch (Exception eEx)
            {
                oUtils.WriteToFile(string.Format(@"ReadUserValue   {0}", eEx.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// A missing value returns null. Callers wrapping this in Convert.ToString get an empty
        /// string either way.
        /// </summary>
        internal static object ReadUserValue(string name)
        {
            return ReadUserValue(name, null);
        }

        /// <summary>
        /// Write failures are only logged. The caller gets no indication that the value was not
        /// stored.
        /// </summary>
        internal static void WriteUserValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue(GetUserRegistryPath(), name, value, kind);
            }
            catch (Exception eEx)
            {
                oUtils.WriteToFile(string.Format(@"WriteUserValue   {0}", eEx.Message));
            }
        }

        /// <summary>
        /// Reads the company-level HKLM key, one level above GetProductRegistryPath. The version
        /// and identity getters check this key first.
        /// </summary>
        internal static object ReadMachineValue(string name, object defaultValue)
        {
            try
            {
                return Microsoft.Win32.Registry.GetValue(string.Format(@"HKEY_LOCAL_MACHINE\Software\{0}", GetCompanyName()), name, defaultValue);
            }
            catch (Exception eEx)
            {
                oUtils.WriteToFile(string.Format(@"ReadMachineValue   {0}", eEx.Message));
                return string.Empty;
            }
        }
        #endregion

        public static List<string> GetCommandLineArgs()
        {
            // Removes every "/", "\" and "-" anywhere in each argument, then lowercases and trims
            // it. For example, "/Silent" becomes "silent" and "-auto-run" becomes "autorun". The
            // first element is the program path, which also loses its backslashes.
            return System.Environment.GetCommandLineArgs()
                .Select(rStr =>
                    rStr.Replace("/", "")
                        .Replace("\\", "")
                        .Replace("-", "").ToLower().Trim()).ToList();
        }
        public static string ReplaceRegSID(this string RegKey)
        {
            // Only keys containing hkey_users, in any letter case, are rewritten. All other keys
            // are returned unchanged, with their case preserved.
            if (RegKey.ToLower().IndexOf("hkey_users") != -1)
            {
                // Lowercases the whole key and removes a SID segment that has at least five
                // dash-separated parts and is followed by a backslash. For example,
                // "s-1-5-21-111-222" is removed from "hkey_users\s-1-5-21-111-222\software\x",
                // leaving "hkey_users\\software\x". A short SID such as s-1-5-18 does not match
                // and stays.
                RegKey = Regex.Replace(
                    RegKey.ToLower(),
                    @"s-1-\d-\d\d-([^\\]+)(?=\\)",
                    "");
                // After this replacement the root is uppercase while the rest of the key stays
                // lowercase.
                RegKey = RegKey.Replace("hkey_users", "HKEY_CURRENT_USER");
            }
            return RegKey;
        }


        public static bool IsSubDirectoryOf(this string candidate, string other)
        {
            // Walks up the candidate's parent chain and stops at the first parent whose FullName
            // equals the other directory's FullName.
            var isChild = false;
            try
            {
                var candidateInfo = new DirectoryInfo(candidate);
                var otherInfo = new DirectoryInfo(other);

                while (candidateInfo.Parent != null)
                {
                    // The comparison is exact and case-sensitive. For example, "C:\a\b\c" against
                    // "C:\a" is true on the second step, but "C:\a\" never matches because its
                    // FullName keeps the trailing backslash. A directory compared with itself is
                    // false, since only parents are tested.
                    if (candidateInfo.Parent.FullName == otherInfo.FullName)
                    {
                        isChild = true;
                        break;
                    }
                    else candidateInfo = candidateInfo.Parent;
                }
            }
            catch (Exception error)
            {
                var message = String.Format("Unable to check directories {0} and {1}: {2}", candidate, other, error);
            }

            // An invalid path makes the DirectoryInfo constructor throw, and that case ends here
            // with false.
            return isChild;
        }

        public static bool IsWindows7SP1OrAbove()
        {           
            // Resets the shared flag on every call, so it always reflects the latest check, and
            // false after an exception.
            bIsWindows7SP1OrAbove = false;
            bool bIsWin7SP1OrAbove = false;
            try
            {
                // Major 10 or other values above 6 return true at once. Environment.OSVersion can
                // report 6.2 on later releases for programs without a compatibility manifest,
                // which still takes the true branch.
                if (Environment.OSVersion.Version.Major > 6)
                {
                    bIsWindows7SP1OrAbove = true;
                    return true;
                }
                else if (Environment.OSVersion.Version.Major == 6)
                {
                    // 6.2 and 6.3 return true. Only 6.1 goes on to the service-pack test.
                    if (Environment.OSVersion.Version.Minor > 1)
                    {
                        bIsWindows7SP1OrAbove = true;
                        return true;
                    }
                    else if (Environment.OSVersion.Version.Minor == 1)
                    {
                        oUtils.WriteToFile("Major: " + Environment.OSVersion.Version.Major + ";    Minor: " + Environment.OSVersion.Version.Minor + ";    ServicePackMajor: " + OSInfo.ServicePackVersion);

                        // Version 6.1 counts only with service pack 1 or higher. 6.1 with no
                        // service pack falls through to return false.
                        if (OSInfo.ServicePackVersion >= 1)
                        {
                            bIsWindows7SP1OrAbove = true;
                            return true;
                        }
                    }
                }
            }
            catch (Exception eEx)
            {
                // On any exception the message is logged and the method returns false, with the
                // shared flag already reset.
                oUtils.WriteToFile("IsWindows7SP1OrAbove : " + eEx.Message);
            }

            return bIsWin7SP1OrAbove;
        }

        /// <summary>
        /// Static registration state shared by the whole process. BuyNow reads IsExpired and
        /// IsRegistered to choose between the buy and renew flows.
        /// </summary>
        public static class cRegDetails
        {
            #region Client Info

            private static bool bIsRegistered;

            public static bool IsRegistered
            {
                get
                {
                    return bIsRegistered;
                }
                set
                {
                    bIsRegistered = value;
                }
            }

            /// <summary>
            /// Stored as a long. It is set from outside and not derived from anything here.
            /// </summary>
            private static long lDaysLeft;

            public static long DaysLeft
            {
                get
                {
                    return lDaysLeft;
                }
                set
                {
                    lDaysLeft = value;
                }
            }

            private static bool bIsExpired;

            public static bool IsExpired
            {
                get
                {
                    return bIsExpired;
                }
                set
                {
                    bIsExpired = value;
                }
            }
            private static string sKey;

            public static string Key
            {
                get
                {
                    return sKey;
                }
                set
                {
                    sKey = value;
                }
            }

            /// <summary>
            /// Starts at zero and only changes through the setter.
            /// </summary>
            private static int iTrialCleanItemCount = 0;

            public static int TrialCleanItemCount
            {
                get
                {
                    return iTrialCleanItemCount;
                }
                set
                {
                    iTrialCleanItemCount = value;
                }
            }

            #endregion

            /// <summary>
            /// Starts as ONLINE_ACTIVATION_NEEDED and keeps that value until something assigns
            /// App_Activation_Status.
            /// </summary>
            private static cEnums.ACTIVATION_STATUS eActivationStatus = cEnums.ACTIVATION_STATUS.ONLINE_ACTIVATION_NEEDED;


            public static cEnums.ACTIVATION_STATUS App_Activation_Status
            {
                get
                {
                    return eActivationStatus;
                }
                set
                {
                    eActivationStatus = value;
                }
            }
        }


        /// <summary>
        /// Plain data holder. Instances are kept in lstIESettings, and each pairs a browser setting
        /// with a registry value, a zone number and an updated flag.
        /// </summary>
        public class cIESetting
        {
            private int iActualRegValue;
            public int ActualRegValue
            {
                get
                {
                    return iActualRegValue;
                }
                set
                {
                    iActualRegValue = value;
                }
            }

            private int iRegistryZone;
            public int RegistryZone
            {
                get
                {
                    return iRegistryZone;
                }
                set
                {
                    iRegistryZone = value;
                }
            }

            /// <summary>
            /// Only changes through its setter. Nothing in this class reads it.
            /// </summary>
            private bool bValueUpdated;
            public bool ValueUpdated
            {
                get
                {
                    return bValueUpdated;
                }
                set
                {
                    bValueUpdated = value;
                }
            }

            private cEnums.eWebBrowserSettings eBrowserSetting;
            public cEnums.eWebBrowserSettings BrowserSetting
            {
                get
                {
                    return eBrowserSetting;
                }
                set
                {
                    eBrowserSetting = value;
                }
            }
        }
    }
}
