/*
 * Reads, writes and deletes the application's registry settings: license state, install path,
 * last-scan results, install and one-time-clean timestamps, and a YARA version number. Value names
 * are built at run time by passing integer expressions to StringDecoder.Decode. Most reads and
 * writes go through cGlobal helpers, while the delete helpers and the ASO copy call
 * Microsoft.Win32.Registry directly. SaveSettings is the main path: it stores license fields, then
 * the last-scan results from cGlobal.oScanSettings, and, when CUtils.DoesASOExists is true, also
 * writes counts, a formatted time and a localized status message under cGlobal.LogFilePath. Each
 * public method that touches the registry logs exceptions through CUtils.WriteToFile instead of
 * rethrowing; the property accessors do not catch.
 */
namespace ScanEngine.Core
{
    using Decoding;
    using Microsoft.Win32;
    using ScanEngine.Utils;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Holds no registry handles between calls; each method opens, uses and closes what it needs,
    /// so one instance can be reused freely.
    /// </summary>
    public class cRegistrySettings
    {
        /// <summary>
        /// GetSystemTime fills the struct with the current UTC time; SetTime uses it only to get an
        /// initialized SystemTime before overwriting its fields.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError=true)]
        private static extern void GetSystemTime(ref SystemTime lpSystemTime);
        [DllImport("Kernel32.dll", SetLastError=true)]
        private static extern bool SetSystemTime(ref SystemTime lpSystemTime);
        /// <summary>
        /// Registry value names exposed as public constants; the methods of this class build their
        /// names through StringDecoder.Decode instead of reading these fields.
        /// </summary>
        public const string REGSTR_LAST_SCAN_RESULTS = "StrLastScanResults";
        public const string REGSTR_LAST_ERRS_FIXED = "StrLastErrorsFixed";
        public const string REGSTR_CUR_SCAN_TIME = "CurrentScanTime";
        public const string REGSTR_PBSCHEDULED_TIME = "PBScheduledTime";
        public const string REGSTR_PBSCHEDULED_TIME_BIN = "PBScheduledTimeBin";
        public const string REGSTR_SCHEDULED_ENTRY_NAME = "ScheduledEntryName";
        public const string REGSTR_SCHEDULED_TIME = "ScheduledTime";
        public const string REGSTR_SCHEDULED_TYPE = "ScheduledType";
        public const string REGSTR_TOOL_HANDLE = "TOOLHWND";
        public const string REGSTR_PBKEY = "PbKey";
        public const string REGSTR_OLDASP_KEY = "RegisteredPass";
        public const string REGSTR_OLDASP_UNAME = "RegisteredUser";
        public const string REGSTR_OLDASP_REGDATE = "RegisterDate";
        public const string REGSTR_SHOW_TOASTERPOPUP = "ShowResToaster";
        public const string REGSTR_PHONENO = "TELNO";
        public const string REGSTR_PHONENO_FRENCH = "TELNOFR";
        public const string REGSTR_PHONENO_JAPAN = "TELNOJA";
        public const string REGSTR_SILENT_ENALBELD = "issilent";
        public const string REGSTR_POWERBUNDLE_ENABLED = "showpb";
        public const string REGSTR_FILE_TYPE_HELPER_ENABLED = "showfth";
        public const string REGSTR_FILE_TYPE_HELPER_SHOW_SETTING = "showfthsetting";
        public const string REGSTR_STARTUP_MANAGER_ENABLED = "showsm";
        public const string REGSTR_BROWSER_CLEANER_ENABLED = "showbc";
        public const string REGSTR_PHONE_NO_ENABLED = "isphone";
        public const string REGSTR_ASO_ENABLED = "IsASOPromoEnabled";
        public const string REGSTR_SCAN_OPTIONAL_ITEMS = "IsScanOptional";
        public const string REGSTR_ASO_LAST_SCAN_RESULTS = "ErrorCount";
        public const string REGSTR_ASO_ICON_STATUS = "iconStatus";
        public const string REGSTR_ASO_CUR_MSG = "MSG";
        public const string REGSTR_ASO_CUR_MSG_HOME = "MSGOnHome";
        public const string REGSTR_ASO_LASTSCANTIME = "LastScanDateTime";
        public const string REGSTR_SP_DBVERSION = "dbversion";
        public const string REGSTR_REGVER_UINS_ASO = "REGISTEREDVERFOUNINSTALL";
        public const string REGSTR_REGVER_ONLYCOOKIE_ASO = "OnlyCookieFound";
        public const string REGSTR_KEY = "Key";
        public const string REGSTR_EXPIRED = "Expired";
        public const string REGSTR_REGVER = "REGVER";
        public const string REGSTR_REGVER_UINS = "REGVER-UNINSTALL";
        public const string REGSTR_MAXFIXLIMIT = "MaxFixLimit";
        public const string REGSTR_INSTALLEDPATH = "InstalledPath";
        public const string REGSTR_APP_BUYNOW_URL = "BuyNowURL";
        public const string REGSTR_APP_RENEWNOW_URL = "RenewNowURL";
        public const string REGSTR_APP_UTM_SRC = "utm_source";
        public const string REGSTR_APP_UTM_CAMPAIGN = "utm_campaign";
        public const string REGSTR_APP_UTM_MEDIUM = "utm_medium";
        public const string REGSTR_APP_UTM_AFFILIATEID = "affiliateid";
        public const string REGSTR_APP_X_AT = "x-at";
        public const string BUILD_ID = "buildid";
        public const string REGSTR_APP_UTM_DAYS = "utm_days";
        public const string REGSTR_INSTALL_DATE = "FirstInstallDate";
        public const string REGSTR_APP_SUPPORT_PHONE = "G_SUPPORT_PHONE_NUM";
        public const string REGSTR_AFTER_INSTALL_URL = "afterInstallUrl";
        public const string REGSTR_PB_BUYNOW_URL = "BuyNowURLPB";
        public const string REGSTR_ASP_BUYNOW_URL = "BuyNowURLASP";
        public const string REGSTR_ADU_BUYNOW_URL = "BuyNowURLADU";
        public const string REGSTR_RCP_BUYNOW_URL = "BuyNowURLRCP";
        public const string REGSTR_ASP_RENEWNOW_URL = "RenewNowURLASP";
        public const string REGSTR_ADU_RENEWNOW_URL = "RenewNowURLADU";
        public const string REGSTR_RCP_RENEWNOW_URL = "RenewNowURLRCP";
        public const string REGSTR_BC_MONITOR_SHOW = "showbcmonitor";
        public const string REGSTR_BC_MONITOR_LAST_SHOW = "showbcmlastshow";
        public const string REGSTR_YARA_VERSION = "YrVer";
        public const string One_Time_Clean_DateTime = "onetimecleandatetime";
        /// <summary>
        /// Backing fields for the plain ScheduleTime, PbScheduleTime, ScheduleType and TOOLHWND
        /// properties; nothing in this class loads or saves them.
        /// </summary>
        private string m_ScheduleTime;
        private DateTime m_PbScheduleTime;
        private cEnums.SCHEDULE_OPTIONS m_ScheduleType;
        private uint m_hToolHandle;
        /// <summary>
        /// Logging helper, created once in the constructor and used by every catch block to record
        /// failures.
        /// </summary>
        private ScanEngine.Utils.CUtils m_Utils;

        public cRegistrySettings()
        {
            this.m_Utils = new ScanEngine.Utils.CUtils();
        }

        /// <summary>
        /// Shortcut that passes an empty subkey, so the value is deleted directly under the machine
        /// registry path.
        /// </summary>
        public void DeleteCommonAppdataRegistryValue(string value)
        {
            this.DeleteCommonAppdataRegistryValue(string.Empty, value);
        }

        /// <summary>
        /// Deletes one value under HKEY_LOCAL_MACHINE at cGlobal.GetMachineRegistryPath, optionally
        /// one subkey deeper; opening the key needs write access, which usually needs elevated
        /// rights.
        /// </summary>
        public void DeleteCommonAppdataRegistryValue(string sSubKey, string value)
        {
            try
            {
                string path = cGlobal.GetMachineRegistryPath();
                // A null or empty sSubKey leaves the base path as is; otherwise a decoded
                // separator string goes between the base path and the subkey.
                if (!string.IsNullOrEmpty(sSubKey))
                {
                    path = path + StringDecoder.Decode(288069740 ^ 288064650) + sSubKey;
                }
                // OpenSubKey returns null when the key does not exist, so a missing key makes the
                // call do nothing instead of failing.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(path, true);
                if (key != null)
                {
                    // Passing false means a missing value is ignored instead of raising
                    // ArgumentException, so deleting twice is harmless.
                    key.DeleteValue(value, false);
                    key.Close();
                }
            }
            catch (Exception exception)
            {
                // Access errors, such as no write permission on the key, end up here and are only
                // logged; the caller is not told the delete failed.
                this.m_Utils.WriteToFile(string.Format(StringDecoder.Decode((-1805159067 << 6) ^ 433929522), this, exception.Message));
            }
        }

        /// <summary>
        /// Shortcut that passes an empty subkey, deleting the value directly under the base path in
        /// the current-user hive.
        /// </summary>
        public void DeleteUserAppdataRegistryValue(string value)
        {
            this.DeleteUserAppdataRegistryValue(string.Empty, value);
        }

        /// <summary>
        /// Same steps as DeleteCommonAppdataRegistryValue, but the path built from
        /// cGlobal.GetMachineRegistryPath is opened under HKEY_CURRENT_USER.
        /// </summary>
        public void DeleteUserAppdataRegistryValue(string sSubKey, string value)
        {
            try
            {
                string path = cGlobal.GetMachineRegistryPath();
                if (!string.IsNullOrEmpty(sSubKey))
                {
                    path = path + StringDecoder.Decode(379158074 ^ 1311932519 ^ 1487659707) + sSubKey;
                }
                RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true);
                if (key != null)
                {
                    key.DeleteValue(value, false);
                    key.Close();
                }
            }
            catch (Exception exception)
            {
                this.m_Utils.WriteToFile(string.Format(StringDecoder.Decode(unchecked(-1313565168 - 1223430970) ^ 1757996708), this, exception.Message));
            }
        }

        public void SaveScheduleSettings()
        {
            try
            {
            }
            catch (Exception exception)
            {
                this.m_Utils.WriteToFile(string.Format(StringDecoder.Decode(-658464561 ^ -658455343), this, exception.Message));
            }
        }

        /// <summary>
        /// Stores license state, then last-scan results, then optionally the ASO copy of those
        /// results, in that order. The inner try around the license writes lets the scan results
        /// still be saved when a license write fails; any failure after that point is caught by the
        /// outer handler and ends the method.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                DateTime time;
                try
                {
                    // Each license field is written twice: once through WriteCompanyRegistry and
                    // once through WriteRegistrySetting. Booleans go through Convert.ToInt32, so
                    // true is stored as DWORD 1 and false as 0.
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(unchecked(1443090462 + 2018097826) ^ -833759980), cGlobal.cRegDetails.Key, RegistryValueKind.String);
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(267464777 ^ 267472921), Convert.ToInt32(cGlobal.cRegDetails.IsExpired), RegistryValueKind.DWord);
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(unchecked(859119163 + -204953382) ^ 654157687), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(unchecked(1865434237 - -915513506) ^ -1514044051), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(unchecked(1865434237 - -915513506) ^ -1514044023), cGlobal.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);
                    cGlobal.WriteCompanyRegistry(StringDecoder.Decode(-845423360 ^ -845431376), Application.StartupPath, RegistryValueKind.String);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(1565111542 ^ 1565125410), cGlobal.cRegDetails.Key, RegistryValueKind.String);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(unchecked(-1313565168 - 1223430970) ^ 1757995654), Convert.ToInt32(cGlobal.cRegDetails.IsExpired), RegistryValueKind.DWord);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(unchecked(898872283 - 1172482061) ^ -273585236), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(unchecked(-1641426846 - -2138110035) ^ 496675015), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(-1604504848 ^ -1604496794), cGlobal.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(802986452 ^ 803010916), Application.StartupPath, RegistryValueKind.String);
                }
                catch (Exception exception)
                {
                    // Only the message of the failed write is logged; the writes after the failing
                    // one in this block are skipped.
                    this.m_Utils.WriteToFile(StringDecoder.Decode(-1118173518 ^ -1118148996) + exception.Message);
                }
                cLastScanLogDetails lastScanLog = cGlobal.oScanSettings.ShowLastScanLogDetails();
                // With a database version of zero, no scan results are recorded and the three
                // stored values are deleted from the current-user key instead.
                if (cGlobal.DATABASE_VERSION == 0)
                {
                    this.DeleteUserAppdataRegistryValue(StringDecoder.Decode(774385564 ^ 774393488));
                    this.DeleteUserAppdataRegistryValue(StringDecoder.Decode((1514291531 >> 6) ^ 23685169));
                    this.DeleteUserAppdataRegistryValue(StringDecoder.Decode(1131609745 ^ 1131585485));
                }
                else
                {
                    // FoundItem and CurrentFixedCount are stored as REG_SZ text here, whereas the
                    // ASO copy below stores FoundItem as a DWORD.
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(unchecked(-(588500514)) ^ -588492590), lastScanLog.FoundItem, RegistryValueKind.String);
                    cGlobal.WriteRegistrySetting(StringDecoder.Decode(536736701 ^ 536711817), lastScanLog.CurrentFixedCount, RegistryValueKind.String);
                    // The scan date is stored only if LastScanDate parses; the value is the
                    // 16-byte SystemTime layout produced by SetTime, written as REG_BINARY.
                    if (DateTime.TryParse(lastScanLog.LastScanDate, out time))
                    {
                        cGlobal.WriteRegistrySetting(StringDecoder.Decode(710541055 ^ 710516643), SetTime(time), RegistryValueKind.Binary);
                    }
                    if (this.m_Utils.DoesASOExists())
                    {
                        // Creates the LogFilePath subkey under HKEY_CURRENT_USER when it does not
                        // open, before the Registry.SetValue calls below address it by full name.
                        if (Registry.CurrentUser.OpenSubKey(cGlobal.LogFilePath) == null)
                        {
                            Registry.CurrentUser.CreateSubKey(cGlobal.LogFilePath);
                        }
                        // If TryParse failed above, time holds DateTime.MinValue, because TryParse
                        // sets its out argument to the default on failure, so the string is built
                        // from that value.
                        string str = time.ToString(StringDecoder.Decode(unchecked(-974033792 + -1458546046) ^ 1862379132));
                        Registry.SetValue(string.Format(StringDecoder.Decode(unchecked(-1747081524 - 478245951) ^ 2069657565), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode(-(15825961) ^ -15801743), lastScanLog.FoundItem, RegistryValueKind.DWord);
                        // Stores 1 when no items were found and 0 otherwise; for example,
                        // FoundItem 0 gives 1 and FoundItem 5 gives 0.
                        Registry.SetValue(string.Format(StringDecoder.Decode(-455600160 ^ -455585104), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode((-1805159067 << 6) ^ 433928446), (Convert.ToInt32(lastScanLog.FoundItem) > 0) ? 0 : 1, RegistryValueKind.DWord);
                        Registry.SetValue(string.Format(StringDecoder.Decode(288069740 ^ 288087356), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode(774385564 ^ 774393418), str, RegistryValueKind.String);
                        Registry.SetValue(string.Format(StringDecoder.Decode(unchecked(-208356474 - -524834382) ^ 316494980), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode(~-2044498685 ^ 2044510238), cGlobal.DATABASE_VERSION, RegistryValueKind.DWord);
                        string message;
                        string messageWithTime;
                        // Both strings start as the same default resource text; that text stays in
                        // place when no branch below matches, for example when either count is
                        // negative.
                        message = messageWithTime = cResourceManager.LoadString(StringDecoder.Decode(-845423360 ^ -845431558));
                        // Four cases by count: nothing found and nothing fixed; items found but
                        // none fixed; none found but some fixed; both nonzero. Each sets a short
                        // message and a version of it formatted with the scan-time string.
                        if ((lastScanLog.FoundItem == 0) && (lastScanLog.CurrentFixedCount == 0))
                        {
                            message = cResourceManager.LoadString(StringDecoder.Decode(unchecked(-780945901 + -795488421) ^ -1576409230));
                            messageWithTime = string.Format(StringDecoder.Decode(~1849423229 ^ -1849399082), message, str);
                        }
                        else if ((lastScanLog.FoundItem > 0) && (lastScanLog.CurrentFixedCount == 0))
                        {
                            // Only in the two cases where items were found, English and other
                            // languages load different resource ids; the placeholder in the loaded
                            // text is then replaced with the found count, so 7 found items puts
                            // "7" into the message.
                            if (cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English)
                            {
                                message = cResourceManager.LoadString(StringDecoder.Decode(1014890307 ^ -448432866 ^ -650581963)).Replace(StringDecoder.Decode(unchecked(-(-1674980172)) ^ 1674978176), lastScanLog.FoundItem.ToString());
                            }
                            else
                            {
                                message = cResourceManager.LoadString(StringDecoder.Decode(unchecked(-2050013117 - 208698525) ^ 2036246836)).Replace(StringDecoder.Decode(-517223435 ^ -517225671), lastScanLog.FoundItem.ToString());
                            }
                            messageWithTime = string.Format(StringDecoder.Decode(unchecked(-1641426846 - -2138110035) ^ 496675553), message, str);
                        }
                        else if ((lastScanLog.FoundItem == 0) && (lastScanLog.CurrentFixedCount > 0))
                        {
                            message = cResourceManager.LoadString(StringDecoder.Decode(1899684579 ^ 722704386 ^ 1512647451));
                            messageWithTime = string.Format(StringDecoder.Decode(unchecked(-227359562 + 1772410280) ^ 1545074698), message, str);
                        }
                        else if ((lastScanLog.FoundItem > 0) && (lastScanLog.CurrentFixedCount > 0))
                        {
                            if (cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English)
                            {
                                message = cResourceManager.LoadString(StringDecoder.Decode(1131609745 ^ 1131584761)).Replace(StringDecoder.Decode(-455600160 ^ -455598292), lastScanLog.FoundItem.ToString());
                            }
                            else
                            {
                                message = cResourceManager.LoadString(StringDecoder.Decode(1565111542 ^ 1565120100)).Replace(StringDecoder.Decode(1832777025 ^ 1832779149), lastScanLog.FoundItem.ToString());
                            }
                            messageWithTime = string.Format(StringDecoder.Decode(unchecked(-1747081524 - 478245951) ^ 2069647577), message, str);
                        }
                        // Both message forms are stored: the one with the scan time under one
                        // value name and the bare message under another.
                        Registry.SetValue(string.Format(StringDecoder.Decode(unchecked(-(-1674980172)) ^ 1674997276), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode((267519511 >> 4) ^ 16728789), messageWithTime, RegistryValueKind.String);
                        Registry.SetValue(string.Format(StringDecoder.Decode((-1805159067 << 6) ^ 433921040), Registry.CurrentUser.Name, cGlobal.LogFilePath), StringDecoder.Decode(883198627 ^ 118107613 ^ 867091904), message, RegistryValueKind.String);
                    }
                }
            }
            catch (Exception exception2)
            {
                // Catches failures from the scan-log lookup, the scan-result writes and the ASO
                // block; writes that completed before the failure stay in the registry.
                this.m_Utils.WriteToFile(string.Format(StringDecoder.Decode((2038901960 << 4) ^ -1737314732), this, exception2.Message));
            }
        }

        /// <summary>
        /// Uses the license key held in cGlobal.cRegDetails.
        /// </summary>
        public void SetAsoRegistrationDetails()
        {
            this.SetAsoRegistrationDetails(cGlobal.cRegDetails.Key);
        }

        /// <summary>
        /// Writes the license key, an empty string, the current local time and a registered flag,
        /// first under HKEY_CURRENT_USER and then under HKEY_LOCAL_MACHINE, both at
        /// cGlobal.AsoRegistryPath.
        /// </summary>
        public void SetAsoRegistrationDetails(string sKey)
        {
            try
            {
                // Writes happen only when this value is missing or empty; Convert.ToString turns a
                // null from GetValue, returned when the key does not exist, into an empty string.
                if (string.IsNullOrEmpty(Convert.ToString(Registry.GetValue(string.Format(StringDecoder.Decode(710541055 ^ 710523823), Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(-148784724 ^ -148776268), string.Empty))))
                {
                    Registry.SetValue(string.Format(StringDecoder.Decode(288069740 ^ 288087356), Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(1136185980 ^ 1136177508), sKey, RegistryValueKind.String);
                    Registry.SetValue(string.Format(StringDecoder.Decode(-1180999015 ^ -1181014071), Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(-1668700995 ^ -1668692091), string.Empty, RegistryValueKind.String);
                    Registry.SetValue(string.Format(StringDecoder.Decode(1216357645 ^ 1216372829), Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(unchecked(-1747081524 - 478245951) ^ 2069647829), DateTime.Now.ToString(StringDecoder.Decode(-397945138 ^ -397953606)), RegistryValueKind.String);
                    string str = string.Format(StringDecoder.Decode(~1849423229 ^ -1849405486), Registry.CurrentUser.Name, cGlobal.AsoRegistryPath);
                    string str2 = StringDecoder.Decode(1014890307 ^ -448432866 ^ -650581551);
                    // The flag is 1 only when the license is registered and not expired;
                    // registered but expired, or unregistered, gives 0.
                    Registry.SetValue(str, str2, (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired) ? 1 : 0, RegistryValueKind.DWord);
                    // The machine-hive writes come after the current-user ones, so if these fail,
                    // for example without rights to HKEY_LOCAL_MACHINE, the current-user values
                    // are already stored and the error is only logged.
                    Registry.SetValue(string.Format(StringDecoder.Decode(unchecked(-1313565168 - 1223430970) ^ 1757988742), Registry.LocalMachine.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(unchecked(-227359562 + 1772410280) ^ 1545075014), sKey, RegistryValueKind.String);
                    Registry.SetValue(string.Format(StringDecoder.Decode(-1180999015 ^ -1181014071), Registry.LocalMachine.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(321202048 ^ 321209528), string.Empty, RegistryValueKind.String);
                    Registry.SetValue(string.Format(StringDecoder.Decode(unchecked(1521556212 + 1266820562) ^ -1506605674), Registry.LocalMachine.Name, cGlobal.AsoRegistryPath), StringDecoder.Decode(~-2044498685 ^ 2044522916), DateTime.Now.ToString(StringDecoder.Decode(-638020214 ^ -637995266)), RegistryValueKind.String);
                    string str3 = string.Format(StringDecoder.Decode(-1526483858 ^ -1526468290), Registry.LocalMachine.Name, cGlobal.AsoRegistryPath);
                    string str4 = StringDecoder.Decode(883198627 ^ 118107613 ^ 867091698);
                    Registry.SetValue(str3, str4, (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired) ? 1 : 0, RegistryValueKind.DWord);
                }
            }
            catch (Exception exception)
            {
                this.m_Utils.WriteToFile(string.Format(StringDecoder.Decode(-1720622389 ^ -1720647413), this, exception.Message));
            }
        }

        /// <summary>
        /// Converts a DateTime into the 16-byte layout of the Win32 SYSTEMTIME struct. Every field
        /// read from GetSystemTime is overwritten, so the result depends only on dt. No time-zone
        /// conversion is done; dt is used as given.
        /// </summary>
        public byte[] SetTime(DateTime dt)
        {
            DateTime time = dt;
            SystemTime stime = new SystemTime();
            GetSystemTime(ref stime);
            stime.Year = (ushort) time.Year;
            stime.Month = (ushort) time.Month;
            // The DayOfWeek enum counts Sunday as 0, the same numbering SYSTEMTIME uses, so a
            // direct cast keeps the meaning.
            stime.DayOfWeek = (ushort) time.DayOfWeek;
            stime.Day = (ushort) time.Day;
            stime.Hour = (ushort) time.Hour;
            stime.Minute = (ushort) time.Minute;
            stime.Second = (ushort) time.Second;
            stime.Milliseconds = (ushort) time.Millisecond;
            return this.ToByteArray(stime);
        }

        /// <summary>
        /// Marshals the struct into unmanaged memory and copies it back as bytes. Eight ushort
        /// fields give 16 bytes, laid out in the machine's byte order, which is little-endian on
        /// x86 and x64.
        /// </summary>
        private byte[] ToByteArray(SystemTime e)
        {
            int cb = Marshal.SizeOf(e);
            byte[] destination = new byte[cb];
            IntPtr destination1 = Marshal.AllocHGlobal(cb);
            // The true argument asks the marshaler to release any old contents at the target
            // first; the struct holds only ushorts, so it has no references to release.
            Marshal.StructureToPtr(e, destination1, true);
            Marshal.Copy(destination1, destination, 0, cb);
            Marshal.FreeHGlobal(destination1);
            return destination;
        }

        /// <summary>
        /// Stored as REG_SZ; the getter returns an empty string, never null, when the value is
        /// absent or empty, and the setter writes the string as given without checking its format.
        /// </summary>
        public string FirstInstallDate
        {
            get
            {
                string str2 = Convert.ToString(cGlobal.ReadRegistrySetting(StringDecoder.Decode(1623038220 ^ -1893293943 ^ -275030689), ""));
                if (string.IsNullOrEmpty(str2))
                {
                    return "";
                }
                return str2;
            }
            set
            {
                cGlobal.WriteRegistrySetting(StringDecoder.Decode(802986452 ^ 803011854), value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Same pattern as FirstInstallDate: text in, text out, with an empty string for a missing
        /// value.
        /// </summary>
        public string OneTimeCleanDateTime
        {
            get
            {
                string str2 = Convert.ToString(cGlobal.ReadRegistrySetting(StringDecoder.Decode(816363420 ^ 816370530), ""));
                if (string.IsNullOrEmpty(str2))
                {
                    return "";
                }
                return str2;
            }
            set
            {
                cGlobal.WriteRegistrySetting(StringDecoder.Decode(-2097149043 ^ -2097123469), value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// The version is stored as a string and parsed with Convert.ToInt32. A stored value that is
        /// non-numeric makes the getter throw. The setter writes the int as text.
        /// </summary>
        public int YARAVersion
        {
            get
            {
                // A decoded default string is passed in case the value is missing; whatever
                // ReadRegistrySetting returns then goes through Convert.ToString.
                string s = Convert.ToString(cGlobal.ReadRegistrySetting(StringDecoder.Decode(1776626150 ^ 1776635084), StringDecoder.Decode(~-2044498685 ^ 2044500618)));
                if (string.IsNullOrEmpty(s))
                {
                    // Convert.ToInt32 throws FormatException on an empty string, so the empty case
                    // is handled first and maps to 0.
                    return 0;
                }
                return Convert.ToInt32(s);
            }
            set
            {
                cGlobal.WriteRegistrySetting(StringDecoder.Decode(901384715 ^ 901410593), value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Kept only in memory; this class never reads this value from the registry or writes it
        /// there.
        /// </summary>
        public string ScheduleTime
        {
            get
            {
                return this.m_ScheduleTime;
            }
            set
            {
                this.m_ScheduleTime = value;
            }
        }

        public System.DateTime PbScheduleTime
        {
            get
            {
                return this.m_PbScheduleTime;
            }
            set
            {
                this.m_PbScheduleTime = value;
            }
        }

        public cEnums.SCHEDULE_OPTIONS ScheduleType
        {
            get
            {
                return this.m_ScheduleType;
            }
            set
            {
                this.m_ScheduleType = value;
            }
        }

        /// <summary>
        /// Kept in memory as an unsigned 32-bit value; the constant REGSTR_TOOL_HANDLE gives a
        /// value name, but nothing here reads it or writes it.
        /// </summary>
        public uint TOOLHWND
        {
            get
            {
                return this.m_hToolHandle;
            }
            set
            {
                this.m_hToolHandle = value;
            }
        }

        /// <summary>
        /// Sequential layout with eight ushort fields in SYSTEMTIME order, so it can be passed by
        /// reference to the Kernel32 time functions and marshals to exactly 16 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;
        }
    }
}
