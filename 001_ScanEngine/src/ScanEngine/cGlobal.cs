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
    public static class cGlobal
    {
        /// <summary>
        /// Many of the static initializers below build on this value, and C# runs static field
        /// initializers in textual order, so this line must stay above them.
        /// </summary>
        public static string DATABASE_DIR_APP_NAME = "AppManager";
        internal static string LegacyBaseName = "AppManager-legacy";
        internal static string LogFileName = "Amvstub_a_";
        internal static string LogBaseName = "log_" + LogFileName;
        internal static string ProductDataFolder = "SOFTWARE\\ExampleSoft\\" + DATABASE_DIR_APP_NAME;
        internal static string LogFilePath = LogBaseName + "_SI" + "\\";
        internal static string UpdateFileName = "DefDataGroupD_BZCW_";
        internal static string ReportFileName = "Loca" + "lSys" + "tem\\a" + "gent" + "core" + "s.pe" + "rfct" + "1";

        public static string SR_IPM_SCHEDULE_NAME = string.Format("Schedule Scanner On Startup {0}", DATABASE_DIR_APP_NAME);
        public static string SR_IPM_SCHEDULE_NAME_NEW = DATABASE_DIR_APP_NAME + " Security Settings";
        private static bool _RepairAppSettingsOnLoad = true;

        internal static string sigFileName_NonArpaf = DATABASE_DIR_APP_NAME + "-" + "l" + "s" + "t-" + "sig" + "-" + "rep";

        /// <summary>
        /// This must be declared before the AppData and common-AppData path fields below. Their
        /// initializers call it, and static fields are initialized top to bottom, so moving this
        /// lower would leave it null when they run.
        /// </summary>
        internal static CUtils Utilities = new CUtils();

        internal static string licKey = string.Empty;

        internal static string ApplicationTitle = "vm" + "cw";
        internal static string ProductNameLabel = "ToolBar_Runner_r";
        internal static string ShortAppName = "AppManager";
        internal static string ConfigBackupName = DATABASE_DIR_APP_NAME + "-d" + "ll" + "-fu" + "l" + "lpa" + "th";
        internal static string ConfigBackupSuffix = DATABASE_DIR_APP_NAME + "-ba" + "cku" + "p-dl" + "ls" + "--dic" + "to";
        /// <summary>
        /// The three AppData paths are worked out once, when the type is first used. A later change
        /// to the AppData location is not reflected here.
        /// </summary>
        internal static string AppDataConfigPath = Path.Combine(Utilities.getAppDataApplicationPath(), "AppManager-config.xml");
        internal static string AppDataCachePath = Path.Combine(Utilities.getAppDataApplicationPath(), "AppManager-cache.db");
        internal static string AppDataReportPath = Path.Combine(Utilities.getAppDataApplicationPath(), "AppManager-report.xml");
        internal static string MaxScanDuration = "3600";
        internal static string ScanTimeout = "600";
        internal static string DefaultLanguage = "en";
        internal static string StatusFileName = "AppManager-status.dat";
        internal static bool IsDebugMode = false;
        internal static string SafeBootNetworkKey = "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\SafeBoot\\Network";
        internal static bool InstallAfterSetup = true;
        internal static string ProductDisplayName = GetProductNameFromDesc() + "\\AppManager.exe";
        internal static string ContextMenuKey = DATABASE_DIR_APP_NAME + "-r" + "ep" + "airs" + "-c" + "t" + ".bat";

        public static string[] ASP_CONTEXTMENU_PATH = new string[0];

        #region Yara Lib Data

        public static bool bIsWindows7SP1OrAbove = false;
        public static bool bIsYARADLLLoaded = true;
        public static string sYaraDecryptionKey = "YARA_DECRYPTION_KEY_PLACEHOLDER";
        public static string sYaraRulesFilePath = Utilities.getCommonAppDataApplicationPath() + "\\AppManager-yara-rule.arpaf";
        public static List<string> sLstYaraScanPaths = null;
        public static List<string> sLstYaraScanPaths_Recursive = null;
        #endregion

        internal static ulong ScanIntervalSeconds = 600;

        internal static volatile bool IsScanRunning = false;

        public static uint DATABASE_VERSION = 0;
        public static int DATABASE_YARA_VERSION = 0;

        internal static string DatabaseVersionText = string.Empty;
        internal static volatile bool IsUpdating = false;
        /// <summary>
        /// 14,400,000 ms is 4 hours.
        /// </summary>
        internal static int UpdateCheckIntervalMs = 14400000;
        /// <summary>
        /// 3,600,000 ms is 1 hour.
        /// </summary>
        internal static int ScanIntervalMs = 3600000;
        /// <summary>
        /// 60,000 ms is 1 minute.
        /// </summary>
        internal static int PopupIntervalMs = 60000;
        internal static int RetryDelayMs = 10000;
        /// <summary>
        /// 300,000 ms is 5 minutes.
        /// </summary>
        internal static int CleanupIntervalMs = 300000;
        internal static bool IsFirstRun = true;
        internal static string ProductBuild = string.Empty;
        private static string primaryUrl = string.Empty;
        private static string registrationUrl = string.Empty;
        private static string renewUrl = string.Empty;
        private static string buyUrl = string.Empty;
        private static string upgradeUrl = string.Empty;
        private static string supportUrl = string.Empty;
        private static string feedbackUrl = string.Empty;
        private static string forumUrl = string.Empty;
        private static string helpUrl = string.Empty;
        private static string privacyUrl = string.Empty;
        private static string uninstallUrl = string.Empty;
        private static string affiliateId = string.Empty;
        private static string deviceId = string.Empty;
        private static string userId = string.Empty;
        private static string licenseKey = string.Empty;
        private static string trialKey = string.Empty;
        private static string daysSinceInstall = string.Empty;
        private static string serialNumber = string.Empty;
        private static string hostAddress = string.Empty;
        internal static int MaxParallelScans = 7;
        internal static int RetryCount = 4;
        internal static int MaxAttempts = 3;
        internal static int MaxQueueDepth = 3;
        internal static int MinimumLevel = 1;
        internal static int SleepIntervalMs = 2000;
        internal static bool IsCloudEnabled = false;
        internal static bool IsSilentMode = false;
        internal static bool IsPaidBuild = true;
        internal static bool IsTelemetryOn = false;
        internal static List<string> ExcludedItems = new List<string>();
        internal static bool ShowTips = true;
        internal static bool AutoUpdate = true;
        internal static bool ShowNotifications = true;
        internal static bool StartMinimized = false;
        internal static bool ShowTrayIcon = false;
        internal static bool RequireUac = false;
        internal static bool DisableRecording = false;
        internal static bool IsFirstRunDone = false;
        internal static bool IsMigrated = false;
        internal static bool CheckForUpdates = true;
        internal static uint SessionCount = 0;
        internal static volatile bool IsPaused = false;
        internal static volatile bool IsStopRequested = false;
        internal static volatile bool IsCancelled = false;

        internal static volatile bool IsReady = true;

        private static List<string> defaultScanItems = new List<string>();
        internal static List<string> ItemsToScan = new List<string>();
        internal static bool IsBusy = false;

        public static bool m_IsMessageDisplayed = false;

        internal static cEnums.POWER_BUNDLE_MSG PowerBundleMessage = cEnums.POWER_BUNDLE_MSG.POWER_BUNDLE_MSG_NONE;

        /// <summary>
        /// 52,428,800 bytes is 50 MiB (50 × 1024 × 1024).
        /// </summary>
        internal static long MaxFileSize = 52428800;
        internal static cEnums.eLoadConfiguration LoadConfiguration = cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE;
        public static cScanSettings oScanSettings = new cScanSettings();
        internal static cScanParams ScanParameters = new cScanParams();
        internal static cRegistrySettings RegistryStore = new cRegistrySettings();

        internal static Dictionary<string, string> LanguageSettings = new Dictionary<string, string>();
        internal static Dictionary<string, KeyValuePair<string, string>> PairSettings = new Dictionary<string, KeyValuePair<string, string>>();
        internal static List<cGlobal.cIESetting> IESettings = new List<cGlobal.cIESetting>();
        internal static int PollSeconds = 30;
        /// <summary>
        /// 3 × 60 × 1000 = 180,000 ms, which is 3 minutes.
        /// </summary>
        internal static int PollTimeoutMs = 3 * 60 * 1000;
        internal static bool IsInitialized = false;
        internal static bool IsDemo = false;
        internal static bool IsLoggingEnabled = false;
        internal static bool IsWarned = false;
        internal static string StartupFilePath;
        internal static string StartupDataFilePath;
        internal static string InstallPath = string.Empty;
        internal static string ConfigurationName = "AppManager-run-history.xml";
        internal static string localDataFilePath;

        /// <summary>
        /// This is true only when the flag is still set and the utility check succeeds. Clearing
        /// the flag skips the check entirely.
        /// </summary>
        internal static bool IsAsoReady()
        {
            return _RepairAppSettingsOnLoad && Utilities.DoesASOExists();
        }

        internal static void SetAsoEnabled(bool value)
        {
            _RepairAppSettingsOnLoad = value;
        }

        /// <summary>
        /// Only a non-empty config value is cached. While the setting is missing or empty, every
        /// call reads app config again.
        /// </summary>
        internal static string GetPrimaryUrl()
        {
            if (string.IsNullOrEmpty(primaryUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["PrimaryUrl"])))
            {
                primaryUrl = Convert.ToString(ConfigurationManager.AppSettings["PrimaryUrl"]);
            }
            return primaryUrl;
        }

        internal static void SetPrimaryUrl(string value)
        {
            primaryUrl = value;
        }

        /// <summary>
        /// Lookup order is the product key under HKLM first, then app config. Only a non-empty
        /// result is cached, so an empty result is looked up again on the next call. Setting an
        /// empty value also forces a fresh lookup.
        /// </summary>
        internal static string GetRegistrationUrl()
        {
            if (string.IsNullOrEmpty(registrationUrl))
            {
                registrationUrl = Convert.ToString(ReadCompanyRegistry("RegistrationUrl", string.Empty));
                if (string.IsNullOrEmpty(registrationUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["RegistrationUrl"])))
                {
                    registrationUrl = Convert.ToString(ConfigurationManager.AppSettings["RegistrationUrl"]);
                }
            }
            return registrationUrl;
        }

        internal static void SetRegistrationUrl(string value)
        {
            registrationUrl = value;
        }

        internal static string GetRenewUrl()
        {
            if (string.IsNullOrEmpty(renewUrl))
            {
                renewUrl = Convert.ToString(ReadCompanyRegistry("RenewUrl", string.Empty));
                if (string.IsNullOrEmpty(renewUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["RenewUrl"])))
                {
                    renewUrl = Convert.ToString(ConfigurationManager.AppSettings["RenewUrl"]);
                }
            }
            return renewUrl;
        }

        internal static void SetRenewUrl(string value)
        {
            renewUrl = value;
        }

        internal static string GetBuyUrl()
        {
            if (string.IsNullOrEmpty(buyUrl))
            {
                buyUrl = Convert.ToString(ReadCompanyRegistry("BuyUrl", string.Empty));
                if (string.IsNullOrEmpty(buyUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["BuyUrl"])))
                {
                    buyUrl = Convert.ToString(ConfigurationManager.AppSettings["BuyUrl"]);
                }
            }
            return buyUrl;
        }

        internal static void SetBuyUrl(string value)
        {
            buyUrl = value;
        }

        internal static string GetUpgradeUrl()
        {
            if (string.IsNullOrEmpty(upgradeUrl))
            {
                upgradeUrl = Convert.ToString(ReadCompanyRegistry("UpgradeUrl", string.Empty));
                if (string.IsNullOrEmpty(upgradeUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["UpgradeUrl"])))
                {
                    upgradeUrl = Convert.ToString(ConfigurationManager.AppSettings["UpgradeUrl"]);
                }
            }
            return upgradeUrl;
        }

        internal static void SetUpgradeUrl(string value)
        {
            upgradeUrl = value;
        }

        internal static string GetSupportUrl()
        {
            if (string.IsNullOrEmpty(supportUrl))
            {
                supportUrl = Convert.ToString(ReadCompanyRegistry("SupportUrl", string.Empty));
                if (string.IsNullOrEmpty(supportUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["SupportUrl"])))
                {
                    supportUrl = Convert.ToString(ConfigurationManager.AppSettings["SupportUrl"]);
                }
            }
            return supportUrl;
        }

        internal static void SetSupportUrl(string value)
        {
            supportUrl = value;
        }

        internal static string GetFeedbackUrl()
        {
            if (string.IsNullOrEmpty(feedbackUrl))
            {
                feedbackUrl = Convert.ToString(ReadCompanyRegistry("FeedbackUrl", string.Empty));
                if (string.IsNullOrEmpty(feedbackUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["FeedbackUrl"])))
                {
                    feedbackUrl = Convert.ToString(ConfigurationManager.AppSettings["FeedbackUrl"]);
                }
            }
            return feedbackUrl;
        }

        internal static void SetFeedbackUrl(string value)
        {
            feedbackUrl = value;
        }

        internal static string GetForumUrl()
        {
            if (string.IsNullOrEmpty(forumUrl))
            {
                forumUrl = Convert.ToString(ReadCompanyRegistry("ForumUrl", string.Empty));
                if (string.IsNullOrEmpty(forumUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["ForumUrl"])))
                {
                    forumUrl = Convert.ToString(ConfigurationManager.AppSettings["ForumUrl"]);
                }
            }
            return forumUrl;
        }

        internal static void SetForumUrl(string value)
        {
            forumUrl = value;
        }

        internal static string GetHelpUrl()
        {
            if (string.IsNullOrEmpty(helpUrl))
            {
                helpUrl = Convert.ToString(ReadCompanyRegistry("HelpUrl", string.Empty));
                if (string.IsNullOrEmpty(helpUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["HelpUrl"])))
                {
                    helpUrl = Convert.ToString(ConfigurationManager.AppSettings["HelpUrl"]);
                }
            }
            return helpUrl;
        }

        internal static void SetHelpUrl(string value)
        {
            helpUrl = value;
        }

        internal static string GetPrivacyUrl()
        {
            if (string.IsNullOrEmpty(privacyUrl))
            {
                privacyUrl = Convert.ToString(ReadCompanyRegistry("PrivacyUrl", string.Empty));
                if (string.IsNullOrEmpty(privacyUrl) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["PrivacyUrl"])))
                {
                    privacyUrl = Convert.ToString(ConfigurationManager.AppSettings["PrivacyUrl"]);
                }
            }
            return privacyUrl;
        }

        internal static void SetPrivacyUrl(string value)
        {
            privacyUrl = value;
        }

        /// <summary>
        /// Lookup order is the company root key under HKLM first, then the product key beneath it.
        /// App config is not consulted.
        /// </summary>
        internal static string GetUninstallUrl()
        {
            if (string.IsNullOrEmpty(uninstallUrl))
            {
                uninstallUrl = Convert.ToString(ReadCompanyRegistryValue("UninstallUrl", string.Empty));
                if (string.IsNullOrEmpty(uninstallUrl))
                {
                    uninstallUrl = Convert.ToString(ReadCompanyRegistry("UninstallUrl", string.Empty));
                }
            }
            return uninstallUrl;
        }

        internal static void SetUninstallUrl(string value)
        {
            uninstallUrl = value;
        }

        /// <summary>
        /// Lookup order is the HKLM company root key, then the HKLM product key, then the HKCU
        /// product key. The first non-empty value wins and is cached for the rest of the process.
        /// </summary>
        internal static string GetAffiliateId()
        {
            if (string.IsNullOrEmpty(affiliateId))
            {
                affiliateId = Convert.ToString(ReadCompanyRegistryValue("AffiliateId", string.Empty));
                if (string.IsNullOrEmpty(affiliateId))
                {
                    affiliateId = Convert.ToString(ReadCompanyRegistry("AffiliateId", string.Empty));
                }
                if (string.IsNullOrEmpty(affiliateId))
                {
                    affiliateId = Convert.ToString(ReadRegistrySetting("AffiliateId", string.Empty));
                }
            }
            return affiliateId;
        }

        internal static void SetAffiliateId(string value)
        {
            affiliateId = value;
        }

        internal static string GetDeviceId()
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Convert.ToString(ReadCompanyRegistryValue("DeviceId", string.Empty));
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Convert.ToString(ReadCompanyRegistry("DeviceId", string.Empty));
                }
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Convert.ToString(ReadRegistrySetting("DeviceId", string.Empty));
                }
            }
            return deviceId;
        }

        internal static void SetDeviceId(string value)
        {
            deviceId = value;
        }

        internal static string GetUserId()
        {
            if (string.IsNullOrEmpty(userId))
            {
                userId = Convert.ToString(ReadCompanyRegistryValue("UserId", string.Empty));
                if (string.IsNullOrEmpty(userId))
                {
                    userId = Convert.ToString(ReadCompanyRegistry("UserId", string.Empty));
                }
                if (string.IsNullOrEmpty(userId))
                {
                    userId = Convert.ToString(ReadRegistrySetting("UserId", string.Empty));
                }
            }
            return userId;
        }

        internal static void SetUserId(string value)
        {
            userId = value;
        }

        internal static string GetLicenseKey()
        {
            if (string.IsNullOrEmpty(licenseKey))
            {
                licenseKey = Convert.ToString(ReadCompanyRegistryValue("LicenseKey", string.Empty));
                if (string.IsNullOrEmpty(licenseKey))
                {
                    licenseKey = Convert.ToString(ReadCompanyRegistry("LicenseKey", string.Empty));
                }
                if (string.IsNullOrEmpty(licenseKey))
                {
                    licenseKey = Convert.ToString(ReadRegistrySetting("LicenseKey", string.Empty));
                }
            }
            return licenseKey;
        }

        internal static void SetLicenseKey(string value)
        {
            licenseKey = value;
        }

        /// <summary>
        /// If all three registry locations are empty, a built-in default is used. That default is
        /// cached like a real value, so this method never returns an empty string. Setting an empty
        /// value only lasts until the next get.
        /// </summary>
        internal static string GetTrialKey()
        {
            if (string.IsNullOrEmpty(trialKey))
            {
                trialKey = Convert.ToString(ReadCompanyRegistryValue("TrialKey", string.Empty));
                if (string.IsNullOrEmpty(trialKey))
                {
                    trialKey = Convert.ToString(ReadCompanyRegistry("TrialKey", string.Empty));
                }
                if (string.IsNullOrEmpty(trialKey))
                {
                    trialKey = Convert.ToString(ReadRegistrySetting("TrialKey", string.Empty));
                }
            }
            if (string.IsNullOrEmpty(trialKey))
            {
                trialKey = "TRIAL_KEY_PLACEHOLDER";
            }
            return trialKey;
        }

        internal static void SetTrialKey(string value)
        {
            trialKey = value;
        }

        /// <summary>
        /// Whole days from the stored first-install date to today. For example, an install date ten
        /// days before today gives "10".
        /// </summary>
        internal static string GetDaysSinceInstall()
        {
            if (!string.IsNullOrEmpty(RegistryStore.FirstInstallDate))
            {
                CultureInfo culture = new CultureInfo("en-US");
                string dateFormat = "yyyy-MM-dd";
                // The stored date must be exactly yyyy-MM-dd. Any other form makes ParseExact
                // throw, and nothing here catches it.
                DateTime installDate = DateTime.ParseExact(RegistryStore.FirstInstallDate, dateFormat, culture.DateTimeFormat);
                // Today is formatted and parsed back so that both sides are midnight dates. The
                // time of day then never adds or removes a day.
                TimeSpan span = DateTime.ParseExact(DateTime.Now.ToString("yyyy-MM-dd"), dateFormat, culture.DateTimeFormat) - installDate;
                int days = span.Days;
                // A negative span, meaning an install date after today, leaves the previous cached
                // value in place instead of replacing it.
                if (days >= 0)
                {
                    daysSinceInstall = days.ToString();
                }
            }
            else
            {
                daysSinceInstall = string.Empty;
            }
            // The result is written to HKCU every call, including an empty string when no install
            // date is stored.
            WriteRegistrySetting("DaysSinceInstall", daysSinceInstall, RegistryValueKind.String);
            return daysSinceInstall;
        }

        /// <summary>
        /// This only writes the registry. The cached field is not changed, so the next get
        /// recomputes and overwrites the value.
        /// </summary>
        internal static void SetDaysSinceInstall(string value)
        {
            WriteRegistrySetting("DaysSinceInstall", value, RegistryValueKind.String);
        }

        internal static string GetSerialNumber()
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                serialNumber = Convert.ToString(ReadCompanyRegistryValue("SerialNumber", string.Empty));
                if (string.IsNullOrEmpty(serialNumber))
                {
                    serialNumber = Convert.ToString(ReadCompanyRegistry("SerialNumber", string.Empty));
                }
            }
            return serialNumber;
        }

        internal static void SetSerialNumber(string value)
        {
            serialNumber = value;
        }

        internal static string GetHostAddress()
        {
            if (string.IsNullOrEmpty(hostAddress))
            {
                // The first resolved address is taken as is. It may be IPv6 or loopback, and an
                // empty address list throws here without a catch.
                hostAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            }
            return hostAddress;
        }

        internal static void SetHostAddress(string value)
        {
            hostAddress = value;
        }

        /// <summary>
        /// The list is filled only while empty and the same instance is returned each time, so
        /// callers that change it change the defaults. Passing null to the setter makes the next
        /// call throw.
        /// </summary>
        internal static List<string> GetDefaultScanItems()
        {
            if (defaultScanItems.Count == 0)
            {
                defaultScanItems.Add("Registry");
                defaultScanItems.Add("Startup");
                defaultScanItems.Add("Services");
                defaultScanItems.Add("ScheduledTasks");
                defaultScanItems.Add("BrowserExtensions");
                defaultScanItems.Add("TemporaryFiles");
                defaultScanItems.Add("Shortcuts");
            }
            return defaultScanItems;
        }

        internal static void SetDefaultScanItems(List<string> value)
        {
            defaultScanItems = value;
        }

        /// <summary>
        /// True if any busy or message flag is set, or if more than one form is visible. Hidden
        /// forms are not counted.
        /// </summary>
        internal static bool bMoreThanOneInstanceRunning()
        {
            int nCount = 0;
            bool bval = false;

            if (IsScanRunning == true ||
                IsUpdating == true ||
                IsBusy == true ||
                m_IsMessageDisplayed == true)
                bval = true;
            else
            {
                foreach (Form frm in System.Windows.Forms.Application.OpenForms)
                {
                    if (frm.Visible == true)
                        nCount += 1;

                    if (nCount > 1)
                    {
                        bval = true;
                        break;
                    }
                }
            }

            return bval;
        }

        /// <summary>
        /// Appends identity parameters to the link. A "?" is added if the URL has no query yet,
        /// otherwise "&amp;". For example, "a?x=1" becomes "a?x=1&amp;did=...". URLs ending in "/"
        /// or "\" get no separator.
        /// </summary>
        internal static string BuildDiagnosticUrl(string tarUrl, bool bAppendReferrer = false)
        {
            try
            {
                if (tarUrl.EndsWith("/") == false &&
                   tarUrl.EndsWith("\\") == false)
                {
                    if (tarUrl.Contains("?") == false)
                        tarUrl += "?";
                    else
                        tarUrl += "&";
                }

                string rStr = string.Empty;
                // The lic parameter is included only when a licence key is found. The getters
                // above fill their caches as a side effect.
                if (string.IsNullOrEmpty(GetLicenseKey()))
                {
                    // CheckRegistryAccess always returns an empty string, so ra is sent with no
                    // value.
                    rStr = string.Format("{0}did={1}&un={2}&aff={3}&uid={4}&ra={5}",
                                         tarUrl, GetDeviceId(), GetUninstallUrl(), GetAffiliateId(), GetUserId(), CheckRegistryAccess());
                }
                else
                {
                    rStr = string.Format("{0}did={1}&un={2}&aff={3}&uid={4}&lic={5}&ra={6}",
                                         tarUrl, GetDeviceId(), GetUninstallUrl(), GetAffiliateId(), GetUserId(), GetLicenseKey(), CheckRegistryAccess());
                }

                if (bAppendReferrer)
                {
                    string referrer = Convert.ToString(ReadCompanyRegistryDefault("ReferrerId"));
                    rStr = string.Format("{0}&ref={1}", rStr, referrer);
                }
                return rStr;
            }
            catch (Exception)
            {
                return tarUrl;
            }
        }

        /// <summary>
        /// Like BuildDiagnosticUrl, but it sends language, build and version instead of identity
        /// values, and the referrer comes from CampaignId.
        /// </summary>
        internal static string BuildOnlineUrl(string tarUrl, bool bAppendReferrer = false)
        {
            try
            {
                if (tarUrl.EndsWith("/") == false &&
                   tarUrl.EndsWith("\\") == false)
                {
                    if (tarUrl.Contains("?") == false)
                        tarUrl += "?";
                    else
                        tarUrl += "&";
                }

                string rStr = string.Empty;
                Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);
                rStr = string.Format("{0}lc={1}&build={2}&ver={3}",
                                     tarUrl, oScanSettings.LanguageCode, ProductBuild, GetApplicationVersion());

                if (bAppendReferrer)
                {
                    string referrer = Convert.ToString(ReadCompanyRegistryDefault("CampaignId"));
                    rStr = string.Format("{0}&ref={1}", rStr, referrer);
                }
                return rStr;
            }
            catch (Exception)
            {
                return tarUrl;
            }
        }

        /// <summary>
        /// The opened key is neither kept nor closed, and the result is always an empty string.
        /// Only a thrown exception leaves a trace, in the log.
        /// </summary>
        internal static string CheckRegistryAccess()
        {
            string rStr = string.Empty;
            try
            {
                Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion");
            }
            catch (Exception ex)
            {
                Utilities.WriteToFile("Exception: CheckRegistryAccess(): " + ex.ToString());
            }
            return rStr;
        }

        /// <summary>
        /// Always false in silent mode or in a non-paid build. Otherwise it is false when both
        /// states are NotInstalled, true when exactly one is Registered, true when either is
        /// Expired, and false for every other combination.
        /// </summary>
        internal static bool NeedsActivation()
        {
            bool isRegistered = false;
            if (!IsSilentMode && IsPaidBuild)
            {
                cEnums.PBInstalledState RState = cEnums.PBInstalledState.NotInstalled;
                cEnums.PBInstalledState AStatus = cEnums.PBInstalledState.NotInstalled;

                int _RDays = 0;
                int _ADUDays = 0;

                oScanSettings.GetRCPDetails(out RState, out _RDays);

                oScanSettings.GetADUDetails(out AStatus, out _ADUDays);

                if (RState == cEnums.PBInstalledState.NotInstalled && AStatus == cEnums.PBInstalledState.NotInstalled)
                {
                    isRegistered = false;
                }
                else if (RState == cEnums.PBInstalledState.Registered && AStatus != cEnums.PBInstalledState.Registered)
                {
                    isRegistered = true;
                }
                else if (RState != cEnums.PBInstalledState.Registered && AStatus == cEnums.PBInstalledState.Registered)
                {
                    isRegistered = true;
                }
                else if (RState == cEnums.PBInstalledState.Expired)
                {
                    isRegistered = true;
                }
                else if (AStatus == cEnums.PBInstalledState.Expired)
                {
                    isRegistered = true;
                }
                else
                    isRegistered = false;
            }
            return isRegistered;
        }

        /// <summary>
        /// Expired or registered installs always go to the renew path. Otherwise a false from
        /// NeedsActivation selects the registration URL and a true selects the buy URL.
        /// </summary>
        public static void BuyNow()
        {
            if (cRegDetails.IsExpired || cRegDetails.IsRegistered)
            {
                OpenRenewPage();
                return;
            }

            string tmpAddr = string.Empty;
            if (!NeedsActivation())
            {
                tmpAddr = GetRegistrationUrl();
            }
            else
            {
                tmpAddr = GetBuyUrl();
            }

            if (!String.IsNullOrEmpty(tmpAddr))
                Process.Start(BuildOnlineUrl(tmpAddr, true));
            else
                MessageBox.Show("Sorry no information");
        }

        /// <summary>
        /// A false from NeedsActivation opens the renew URL, and a true opens the upgrade URL.
        /// </summary>
        internal static void OpenRenewPage()
        {
            string tmpAddr = string.Empty;
            if (!NeedsActivation())
            {
                tmpAddr = GetRenewUrl();
            }
            else
            {
                tmpAddr = GetUpgradeUrl();
            }

            if (!String.IsNullOrEmpty(tmpAddr))
                Process.Start(BuildOnlineUrl(tmpAddr, true));
            else
                MessageBox.Show("Sorry no information");
        }

        /// <summary>
        /// On failure this returns an empty string rather than DefaultValue, so callers see ""
        /// instead of their default.
        /// </summary>
        internal static object ReadRegistryValue(string ValueName, object DefaultValue)
        {
            try
            {
                return Registry.GetValue(GetCompanyRegistryPath(), ValueName, DefaultValue);
            }
            catch (Exception aEx)
            {
                Utilities.WriteToFile(string.Format("Exception: GetValue(): {0}", aEx.Message));
                return string.Empty;
            }
        }

        internal static void OpenBuyPage()
        {
            if (!string.IsNullOrEmpty(GetBuyUrl()))
                Process.Start(BuildDiagnosticUrl(GetBuyUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenUpgradePage()
        {
            if (!string.IsNullOrEmpty(GetUpgradeUrl()))
                Process.Start(BuildDiagnosticUrl(GetUpgradeUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenForumPage()
        {
            if (!string.IsNullOrEmpty(GetForumUrl()))
                Process.Start(BuildDiagnosticUrl(GetForumUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenHelpPage()
        {
            if (!string.IsNullOrEmpty(GetHelpUrl()))
                Process.Start(BuildDiagnosticUrl(GetHelpUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenPrivacyPage()
        {
            if (!string.IsNullOrEmpty(GetPrivacyUrl()))
                Process.Start(BuildDiagnosticUrl(GetPrivacyUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenSupportPage()
        {
            if (!string.IsNullOrEmpty(GetSupportUrl()))
                Process.Start(BuildDiagnosticUrl(GetSupportUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenFeedbackPage()
        {
            if (!string.IsNullOrEmpty(GetFeedbackUrl()))
                Process.Start(BuildDiagnosticUrl(GetFeedbackUrl(), false));
            else
                MessageBox.Show("Sorry no information");
        }

        /// <summary>
        /// This reads app config directly and bypasses the cached primaryUrl, so SetPrimaryUrl has
        /// no effect here.
        /// </summary>
        internal static void OpenPrimaryUrl()
        {
            if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["PrimaryUrl"])))
                Process.Start(ConfigurationManager.AppSettings["PrimaryUrl"]);
            else
                MessageBox.Show("Sorry no information");
        }

        internal static void OpenWebsite()
        {
            if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings["WebsiteUrl"])))
                Process.Start(Convert.ToString(ConfigurationManager.AppSettings["WebsiteUrl"]));
            else
                MessageBox.Show("Sorry no information");
        }

        internal static string GetProductTitle()
        {
            return string.Format("{0}", GetProductNameFromDesc());
        }

        public static string GetCompanyName()
        {
            return "ExampleSoft";
        }

        internal static string GetBuildLabel()
        {
            return "Release";
        }

        /// <summary>
        /// This assumes the attribute is present. If the assembly lacks it, o[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string GetProductName()
        {
            object[] o = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), true);
            AssemblyProductAttribute copy = (AssemblyProductAttribute)(o[0]);
            string TheProductName = copy.Product;
            return TheProductName;
        }

        public static string GetApplicationVersion()
        {
            object[] o = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
            AssemblyFileVersionAttribute fileVersion = (AssemblyFileVersionAttribute)(o[0]);
            return fileVersion.Version;
        }

        public static string GetProductNameFromDesc()
        {
            string rStr = DATABASE_DIR_APP_NAME;
            return rStr;
        }

        public static string GetCopyrightDetails()
        {
            object[] o = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
            AssemblyCopyrightAttribute copyTextRight = (AssemblyCopyrightAttribute)(o[0]);
            string TheProductCopyright = copyTextRight.Copyright;
            return TheProductCopyright;
        }

        internal static string GetCopyrightNotice()
        {
            object[] o = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
            AssemblyCopyrightAttribute copyTextRight = (AssemblyCopyrightAttribute)(o[0]);
            string TheProductCopyright = copyTextRight.Copyright;
            return TheProductCopyright;
        }

        internal static string GetStartupFilePath()
        {
            if (string.IsNullOrEmpty(StartupFilePath))
            {
                StartupFilePath = Path.Combine(Application.StartupPath, "AppManager-update.dat");
            }
            return StartupFilePath;
        }

        internal static string GetStartupDataFilePath()
        {
            if (string.IsNullOrEmpty(StartupDataFilePath))
            {
                StartupDataFilePath = Path.Combine(Application.StartupPath, "AppManager-update-data.dat");
            }
            return StartupDataFilePath;
        }

        internal static string GetInstallPath()
        {
            if (string.IsNullOrEmpty(InstallPath) && !string.IsNullOrEmpty(Convert.ToString(ReadCompanyRegistryDefault("InstallPath"))))
            {
                InstallPath = Convert.ToString(ReadCompanyRegistryDefault("InstallPath"));
            }
            return InstallPath;
        }

        internal static string GetLocalDataFilePath()
        {
            if (string.IsNullOrEmpty(localDataFilePath))
            {
                localDataFilePath = Path.Combine(Application.StartupPath, "AppManager-version.dat");
            }
            return localDataFilePath;
        }

        /// <summary>
        /// HKCU product key. It is used for per-user settings and as the last fallback in the
        /// identity getters.
        /// </summary>
        internal static string GetRegistryKeyPath()
        {
            return string.Format("HKEY_CURRENT_USER\\SOFTWARE\\{0}\\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        internal static string GetUserRegistryPath()
        {
            string strCurrentUserRegKey = Application.UserAppDataRegistry.Name;
            return string.Format("HKEY_CURRENT_USER\\SOFTWARE\\{0}\\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        internal static string GetMachineRegistryPath()
        {
            return string.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}\\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
        }

        /// <summary>
        /// This read is not wrapped in a try. Registry.GetValue returns null when the key does not
        /// exist and DefaultValue when only the value is missing, and any other failure propagates
        /// to the caller.
        /// </summary>
        internal static object ReadRegistrySetting(string ValueName, object DefaultValue)
        {
            return Registry.GetValue(GetRegistryKeyPath(), ValueName, DefaultValue);
        }

        internal static object ReadRegistryDefault(string ValueName)
        {
            return ReadRegistrySetting(ValueName, null);
        }

        /// <summary>
        /// Registry.SetValue creates the key if it does not exist. Errors are not caught here.
        /// </summary>
        internal static void WriteRegistrySetting(string ValueName, object Value, RegistryValueKind Kind)
        {
            Registry.SetValue(GetRegistryKeyPath(),
                              ValueName, Value, Kind);
        }

        internal static string GetCompanyRegistryPath()
        {
            try
            {
                return string.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}\\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
            }
            catch (Exception aEx)
            {
                Utilities.WriteToFile(string.Format("Exception: GetRegKey(): {0}", aEx.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// HKLM product key. On an exception it logs and returns an empty string, which the getters
        /// treat the same as "not set".
        /// </summary>
        internal static object ReadCompanyRegistry(string ValueName, object DefaultValue)
        {
            try
            {
                return Registry.GetValue(GetCompanyRegistryPath(), ValueName, DefaultValue);
            }
            catch (Exception aEx)
            {
                Utilities.WriteToFile(string.Format("Exception: LMGetValue(): {0}", aEx.Message));
                return string.Empty;
            }
        }

        internal static object ReadCompanyRegistryDefault(string ValueName)
        {
            return ReadCompanyRegistry(ValueName, null);
        }

        internal static void WriteCompanyRegistry(string ValueName, object Value, RegistryValueKind Kind)
        {
            try
            {
                Registry.SetValue(GetCompanyRegistryPath(),
                                  ValueName, Value, Kind);
            }
            catch (Exception aEx)
            {
                Utilities.WriteToFile(string.Format("Exception: LMSetValue(): {0}", aEx.Message));
            }
        }

        /// <summary>
        /// This reads from the HKLM company root key, one level above the product key. It is the
        /// first source in the identity getters.
        /// </summary>
        internal static object ReadCompanyRegistryValue(string ValueName, object DefaultValue)
        {
            try
            {
                return Registry.GetValue(string.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}", GetCompanyName()),
                                         ValueName, DefaultValue);
            }
            catch (Exception aEx)
            {
                Utilities.WriteToFile(string.Format("Exception: LMCYGetValue(): {0}", aEx.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Index 0 is the executable path. Every argument has double quotes, apostrophes and
        /// backticks stripped, is lowercased and is trimmed, so comparisons against these must use
        /// lowercase literals.
        /// </summary>
        public static List<string> GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs().Select(rStr => rStr.Replace("\"", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty).ToLower().Trim()).ToList();
        }

        /// <summary>
        /// Only keys that contain hkey_users are changed, and the whole key is then lowercased. For
        /// example, "HKEY_USERS\S-1-5-21-11-22-33-1001\Run" becomes
        /// "hkey_current_user\software\run". A SID that does not match the pattern's digit groups
        /// is left in place, but the key is still lowercased.
        /// </summary>
        public static string ReplaceRegSID(this string RegKey)
        {
            if (RegKey.ToLower().IndexOf("hkey_users") != -1)
            {
                string exp = @"hkey_users\\s-\d-\d-\d\d-\d+-\d+-\d+-\d+";
                RegKey = Regex.Replace(RegKey.ToLower(), exp, "hkey_current_user");
                // This inserts software\ after every hkey_current_user\ in the key, including ones
                // that already contained it before the replacement.
                RegKey = RegKey.Replace(@"hkey_current_user\", @"hkey_current_user\software\");
            }
            return RegKey;
        }

        /// <summary>
        /// Walks up the parents of the candidate path. A path equal to the other one returns false.
        /// The comparison is an exact, case-sensitive string match of full names, so differing case
        /// or a trailing separator on other makes it fail.
        /// </summary>
        public static bool IsSubDirectoryOf(this string candidate, string other)
        {
            bool rBool = false;
            try
            {
                var candidateInfo = new DirectoryInfo(candidate);
                var otherInfo = new DirectoryInfo(other);

                while (candidateInfo.Parent != null)
                {
                    if (candidateInfo.Parent.FullName == otherInfo.FullName)
                    {
                        rBool = true;
                        break;
                    }
                    else candidateInfo = candidateInfo.Parent;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an invalid path, makes the method return false.
                string.Format("Exception: IsSubDirectoryOf():: candidate= {0} other= {1} ex= {2}", candidate, other, ex);
            }
            return rBool;
        }

        /// <summary>
        /// 6.2 and above, or any major version above 6, passes. 6.1 passes only with service pack 1
        /// or later, and 6.0 and below fail. The static flag is cleared first, so a failed or
        /// throwing check leaves it false.
        /// </summary>
        public static bool IsWindows7SP1OrAbove()
        {
            bIsWindows7SP1OrAbove = false;
            bool blnReturn = false;
            try
            {
                if ((Environment.OSVersion.Version.Major > 6) || ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor > 1)))
                {
                    bIsWindows7SP1OrAbove = true;
                    return true;
                }
                else if ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 1))
                {
                    Utilities.WriteToFile("Win OS: " + Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor + " SP: " + OSInfo.ServicePackVersion);
                    if (OSInfo.ServicePackVersion >= 1)
                    {
                        bIsWindows7SP1OrAbove = true;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.WriteToFile("Win OS: Exception: " + ex.Message);
            }
            return blnReturn;
        }

        /// <summary>
        /// Process-wide registration state shared by every caller. BuyNow reads IsExpired and
        /// IsRegistered from here.
        /// </summary>
        public static class cRegDetails
        {
            private static bool isRegistered;
            public static bool IsRegistered
            {
                get
                {
                    return isRegistered;
                }
                set
                {
                    isRegistered = value;
                }
            }

            private static long daysLeft;
            public static long DaysLeft
            {
                get
                {
                    return daysLeft;
                }
                set
                {
                    daysLeft = value;
                }
            }

            private static bool isExpired;
            public static bool IsExpired
            {
                get
                {
                    return isExpired;
                }
                set
                {
                    isExpired = value;
                }
            }

            private static string key;
            public static string Key
            {
                get
                {
                    return key;
                }
                set
                {
                    key = value;
                }
            }

            private static int trialCleanItemCount = 0;
            public static int TrialCleanItemCount
            {
                get
                {
                    return trialCleanItemCount;
                }
                set
                {
                    trialCleanItemCount = value;
                }
            }

            /// <summary>
            /// Starts as ONLINE_ACTIVATION_NEEDED until something sets it.
            /// </summary>
            private static cEnums.ACTIVATION_STATUS activationStatus = cEnums.ACTIVATION_STATUS.ONLINE_ACTIVATION_NEEDED;
            public static cEnums.ACTIVATION_STATUS App_Activation_Status
            {
                get
                {
                    return activationStatus;
                }
                set
                {
                    activationStatus = value;
                }
            }
        }

        /// <summary>
        /// One browser-related registry setting: its value, zone, and whether it has been changed.
        /// </summary>
        public class cIESetting
        {
            private int actualRegValue;
            public int ActualRegValue
            {
                get
                {
                    return actualRegValue;
                }
                set
                {
                    actualRegValue = value;
                }
            }

            private int registryZone;
            public int RegistryZone
            {
                get
                {
                    return registryZone;
                }
                set
                {
                    registryZone = value;
                }
            }

            private bool valueUpdated;
            public bool ValueUpdated
            {
                get
                {
                    return valueUpdated;
                }
                set
                {
                    valueUpdated = value;
                }
            }

            private cEnums.eWebBrowserSettings browserSetting;
            public cEnums.eWebBrowserSettings BrowserSetting
            {
                get
                {
                    return browserSetting;
                }
                set
                {
                    browserSetting = value;
                }
            }
        }
    }
}
