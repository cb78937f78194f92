/*
 * Saves license state and a summary of the last scan to the Windows registry, and reads a few
 * per-user values back. SaveSettings is the main path. It copies the registration details in
 * cGlobal.cRegDetails into both the common and the per-user app key. It then writes or clears the
 * last-scan values depending on cGlobal.DATABASE_VERSION. When _oUtils.DoesASOExists() returns
 * true, it also mirrors counts, a timestamp and localized status messages under
 * cGlobal.AsoRegistryPath. Every public method catches its own exceptions and logs them through
 * the CUtils instance made in the constructor, so callers never see a registry failure.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScanEngine.Core
{
	public class cRegistrySettings
	{
		/// <summary>
		/// These constants are registry value names. The methods below pass the same strings as
		/// literals, so renaming or editing a constant does not change what they write or read.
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
		/// These four backing fields live only in memory: nothing in this class loads them from, or
		/// saves them to, the registry.
		/// </summary>
		private string _ScheduleTime;

		private DateTime _PbScheduleTime;

		private cEnums.SCHEDULE_OPTIONS _ScheduleType;

		private uint _TOOLHWND;

		/// <summary>
		/// Used by every catch block for logging, so it must be set before any method runs; the
		/// constructor does this.
		/// </summary>
		private ScanEngine.Utils.CUtils _oUtils;

		public string ScheduleTime
		{
			get
			{
				return _ScheduleTime;
			}
			set
			{
				_ScheduleTime = value;
			}
		}

		public DateTime PbScheduleTime
		{
			get
			{
				return _PbScheduleTime;
			}
			set
			{
				_PbScheduleTime = value;
			}
		}

		public cEnums.SCHEDULE_OPTIONS ScheduleType
		{
			get
			{
				return _ScheduleType;
			}
			set
			{
				_ScheduleType = value;
			}
		}

		public uint TOOLHWND
		{
			get
			{
				return _TOOLHWND;
			}
			set
			{
				_TOOLHWND = value;
			}
		}

		public void SaveSettings()
		{
			try
			{
				// If LastScanDate does not parse, this stays default(DateTime), and the ASO branch
				// still formats it, giving "0001-01-01 00:00:00".
				DateTime result = default(DateTime);
				// The inner try isolates the license writes: if one throws, the error is logged
				// and the scan summary below is still saved.
				try
				{
					// The same six values go first to the common key, then to the per-user key.
					// Booleans become DWORD 0 or 1 through Convert.ToInt32.
					cGlobal.SetCommonAppdataRegistryValue("Key", cGlobal.cRegDetails.Key, RegistryValueKind.String);
					cGlobal.SetCommonAppdataRegistryValue("Expired", Convert.ToInt32(cGlobal.cRegDetails.IsExpired), RegistryValueKind.DWord);
					cGlobal.SetCommonAppdataRegistryValue("REGVER", Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
					// RegisteredPass receives the same IsRegistered flag as REGVER here, unlike
					// SetAsoRegistrationDetails, which also folds in IsExpired.
					cGlobal.SetCommonAppdataRegistryValue("RegisteredPass", Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
					cGlobal.SetCommonAppdataRegistryValue("MaxFixLimit", cGlobal.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);
					cGlobal.SetCommonAppdataRegistryValue("InstalledPath", Application.StartupPath, RegistryValueKind.String);
					cGlobal.SetUserAppdataRegistryValue("Key", cGlobal.cRegDetails.Key, RegistryValueKind.String);
					cGlobal.SetUserAppdataRegistryValue("Expired", Convert.ToInt32(cGlobal.cRegDetails.IsExpired), RegistryValueKind.DWord);
					cGlobal.SetUserAppdataRegistryValue("REGVER", Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
					cGlobal.SetUserAppdataRegistryValue("RegisteredPass", Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
					cGlobal.SetUserAppdataRegistryValue("MaxFixLimit", cGlobal.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);
					cGlobal.SetUserAppdataRegistryValue("InstalledPath", Application.StartupPath, RegistryValueKind.String);
				}
				catch (Exception ex)
				{
					_oUtils.WriteToFile("SaveSettings - Error in DaedalusPro InstalledPath & MaxFixLimit" + ex.Message);
				}
				// This call is outside the inner try: if it throws, the outer catch logs the error
				// and no scan values are written or deleted.
				cLastScanLogDetails cLastScanLogDetails = cGlobal.oScanSettings.ShowLastScanLogDetails();
				// With a database version of 0, the three last-scan values are removed from the
				// per-user key instead of written, so no earlier summary remains there.
				if (cGlobal.DATABASE_VERSION == 0)
				{
					DeleteUserAppdataRegistryValue("StrLastScanResults");
					DeleteUserAppdataRegistryValue("StrLastErrorsFixed");
					DeleteUserAppdataRegistryValue("CurrentScanTime");
				}
				else
				{
					cGlobal.SetUserAppdataRegistryValue("StrLastScanResults", cLastScanLogDetails.FoundItem, RegistryValueKind.String);
					cGlobal.SetUserAppdataRegistryValue("StrLastErrorsFixed", cLastScanLogDetails.CurrentFixedCount, RegistryValueKind.String);
					// CurrentScanTime is only rewritten when the date parses; otherwise the
					// previously stored binary value is left as it was.
					if (DateTime.TryParse(cLastScanLogDetails.LastScanDate, out result))
					{
						cGlobal.SetUserAppdataRegistryValue("CurrentScanTime", SetTime(result), RegistryValueKind.Binary);
					}
					if (_oUtils.DoesASOExists())
					{
						// Creates the ASO key under HKCU when it is missing, before the full-path
						// Registry.SetValue calls below.
						if (Registry.CurrentUser.OpenSubKey(cGlobal.AsoRegistryPath) == null)
						{
							Registry.CurrentUser.CreateSubKey(cGlobal.AsoRegistryPath);
						}
						// Sortable 24-hour text. For example, 2:05:09 PM becomes "14:05:09" after
						// the date part, and the same string feeds both LastScanDateTime and the
						// home message.
						string text = result.ToString("yyyy-MM-dd HH:mm:ss");
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "ErrorCount", cLastScanLogDetails.FoundItem, RegistryValueKind.DWord);
						// iconStatus is the inverse of having findings: FoundItem 3 gives 0, and
						// FoundItem 0 gives 1.
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "iconStatus", (Convert.ToInt32(cLastScanLogDetails.FoundItem) > 0) ? 0 : 1, RegistryValueKind.DWord);
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "LastScanDateTime", text, RegistryValueKind.String);
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "dbversion", cGlobal.DATABASE_VERSION, RegistryValueKind.DWord);
						string text5;
						// Both messages start as the default text. If no branch below matches, for
						// example when a count is negative, both keep it.
						string valueData = text5 = cResourceManager.LoadString("Top_Last_Scan_Found_Default");
						// The four branches cover zero or positive found and fixed counts. In
						// each, MSG gets a short message, and MSGOnHome wraps it with the
						// timestamp through the Home_Last_Scan_Msg format, with the message as {0}
						// and the time as {1}.
						if (cLastScanLogDetails.FoundItem == 0 && cLastScanLogDetails.CurrentFixedCount == 0)
						{
							valueData = cResourceManager.LoadString("Top_Last_Scan_NotFoundAnyErrors_Msg");
							text5 = string.Format(cResourceManager.LoadString("Home_Last_Scan_Msg"), valueData, text);
						}
						else if (cLastScanLogDetails.FoundItem > 0 && cLastScanLogDetails.CurrentFixedCount == 0)
						{
							// Any language other than English takes the FR resource. In both,
							// #ITEM# is replaced by the count, so FoundItem 5 yields the template
							// with "5" in place of #ITEM#.
							if (cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English)
							{
								valueData = cResourceManager.LoadString("Top_Last_Scan_Found_Msg").Replace("#ITEM#", cLastScanLogDetails.FoundItem.ToString());
							}
							else
							{
								valueData = cResourceManager.LoadString("Top_Last_Scan_Found_FR_Msg").Replace("#ITEM#", cLastScanLogDetails.FoundItem.ToString());
							}
							text5 = string.Format(cResourceManager.LoadString("Home_Last_Scan_Msg"), valueData, text);
						}
						else if (cLastScanLogDetails.FoundItem == 0 && cLastScanLogDetails.CurrentFixedCount > 0)
						{
							valueData = cResourceManager.LoadString("Top_Last_Scan_Fixed_Msg");
							text5 = string.Format(cResourceManager.LoadString("Home_Last_Scan_Msg"), valueData, text);
						}
						else if (cLastScanLogDetails.FoundItem > 0 && cLastScanLogDetails.CurrentFixedCount > 0)
						{
							if (cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English)
							{
								valueData = cResourceManager.LoadString("Top_Last_Scan_Found_Msg").Replace("#ITEM#", cLastScanLogDetails.FoundItem.ToString());
							}
							else
							{
								valueData = cResourceManager.LoadString("Top_Last_Scan_Found_FR_Msg").Replace("#ITEM#", cLastScanLogDetails.FoundItem.ToString());
							}
							text5 = string.Format(cResourceManager.LoadString("Home_Last_Scan_Msg"), valueData, text);
						}
						// MSGOnHome is written before MSG. Both land under the same HKCU ASO path
						// as the counts above.
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "MSGOnHome", text5, RegistryValueKind.String);
						Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistryPath), "MSG", valueData, RegistryValueKind.String);
					}
				}
			}
			catch (Exception ex2)
			{
				_oUtils.WriteToFile($"SaveSettings - Exception - {this} - {ex2.Message}");
			}
		}

		/// <summary>
		/// Uses the key currently held in cGlobal.cRegDetails.
		/// </summary>
		public void SetAsoRegistrationDetails()
		{
			SetAsoRegistrationDetails(cGlobal.cRegDetails.Key);
		}

		public void SetAsoRegistrationDetails(string sKey)
		{
			try
			{
				// Only the HKCU value decides: if a non-empty Key already exists there, nothing is
				// written to either hive.
				if (string.IsNullOrEmpty(Registry.GetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistrationPath), "Key", string.Empty).ToString()))
				{
					Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistrationPath), "Key", sKey, RegistryValueKind.String);
					Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistrationPath), "RegisteredUser", string.Empty, RegistryValueKind.String);
					// Month first with underscores, so March 7 becomes "03_07_" followed by the
					// four-digit year.
					Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistrationPath), "RegisterDate", DateTime.Now.ToString("MM_dd_yyyy"), RegistryValueKind.String);
					// RegisteredPass is 1 only when the product is registered and not expired.
					// Every other combination stores 0.
					Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, cGlobal.AsoRegistrationPath), "RegisteredPass", (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired) ? 0 : 1, RegistryValueKind.DWord);
					// The HKLM writes come after the HKCU ones. If they throw, the four HKCU
					// values already set stay in place and the exception is logged.
					Registry.SetValue(string.Format("{0}\\{1}", Registry.LocalMachine.Name, cGlobal.AsoRegistrationPath), "Key", sKey, RegistryValueKind.String);
					Registry.SetValue(string.Format("{0}\\{1}", Registry.LocalMachine.Name, cGlobal.AsoRegistrationPath), "RegisteredUser", string.Empty, RegistryValueKind.String);
					Registry.SetValue(string.Format("{0}\\{1}", Registry.LocalMachine.Name, cGlobal.AsoRegistrationPath), "RegisterDate", DateTime.Now.ToString("MM_dd_yyyy"), RegistryValueKind.String);
					Registry.SetValue(string.Format("{0}\\{1}", Registry.LocalMachine.Name, cGlobal.AsoRegistrationPath), "RegisteredPass", (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired) ? 0 : 1, RegistryValueKind.DWord);
				}
			}
			catch (Exception ex)
			{
				_oUtils.WriteToFile($"SaveSettings - Exception - {this} - {ex.Message}");
			}
		}

		public void SaveScheduleSettings()
		{
			try
			{
			}
			catch (Exception ex)
			{
				_oUtils.WriteToFile($"SaveScheduleSettings - Exception - {this} - {ex.Message}");
			}
		}

		/// <summary>
		/// An empty subkey makes the two-argument overload act on the app key itself.
		/// </summary>
		public void DeleteUserAppdataRegistryValue(string value)
		{
			DeleteUserAppdataRegistryValue(string.Empty, value);
		}

		/// <summary>
		/// Builds the path from GetAppRegistryPath plus an optional subkey and opens it under HKCU
		/// for writing. A missing key, or a missing value with throwOnMissingValue false, is a
		/// silent no-op.
		/// </summary>
		public void DeleteUserAppdataRegistryValue(string sSubKey, string value)
		{
			try
			{
				string text = cGlobal.GetAppRegistryPath();
				if (!string.IsNullOrEmpty(sSubKey))
				{
					text = text + "\\" + sSubKey;
				}
				RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(text, writable: true);
				if (registryKey != null)
				{
					registryKey.DeleteValue(value, throwOnMissingValue: false);
					registryKey.Close();
				}
			}
			catch (Exception ex)
			{
				_oUtils.WriteToFile($"DeleteUserAppdataRegistryValue - Exception - {this} - {ex.Message}");
			}
		}

		public void DeleteCommonAppdataRegistryValue(string value)
		{
			DeleteCommonAppdataRegistryValue(string.Empty, value);
		}

		/// <summary>
		/// Same steps as the HKCU version, but under HKLM. Opening that hive writable can throw for
		/// lack of rights, and the exception is then logged.
		/// </summary>
		public void DeleteCommonAppdataRegistryValue(string sSubKey, string value)
		{
			try
			{
				string text = cGlobal.GetAppRegistryPath();
				if (!string.IsNullOrEmpty(sSubKey))
				{
					text = text + "\\" + sSubKey;
				}
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(text, writable: true);
				if (registryKey != null)
				{
					registryKey.DeleteValue(value, throwOnMissingValue: false);
					registryKey.Close();
				}
			}
			catch (Exception ex)
			{
				_oUtils.WriteToFile($"DeleteCommonAppdataRegistryValue - Exception - {this} - {ex.Message}");
			}
		}

		/// <summary>
		/// Packs dt into a Win32 SYSTEMTIME byte image for a binary registry value. Every field is
		/// set from dt, so no GetSystemTime pre-fill (kernel32, missing under Mono). The result
		/// therefore keeps dt's own clock, local or UTC as given, with no conversion.
		/// </summary>
		public byte[] SetTime(DateTime dt)
		{
			DateTime dateTime = dt;
			SYSTEMTIME systemTime = default(SYSTEMTIME);
			systemTime.wYear = (ushort)dateTime.Year;
			systemTime.wMonth = (ushort)dateTime.Month;
			// DayOfWeek counts from Sunday as 0, so a Wednesday stores 3 in wDayOfWeek.
			systemTime.wDayOfWeek = (ushort)dateTime.DayOfWeek;
			systemTime.wDay = (ushort)dateTime.Day;
			systemTime.wHour = (ushort)dateTime.Hour;
			systemTime.wMinute = (ushort)dateTime.Minute;
			systemTime.wSecond = (ushort)dateTime.Second;
			systemTime.wMilliseconds = (ushort)dateTime.Millisecond;
			return StructToBytes(systemTime);
		}

		/// <summary>
		/// Copies the struct through unmanaged memory to get its raw bytes. Eight ushorts give a
		/// size of 16, and each field is stored in the machine's byte order. On x86 and x64, a
		/// wYear of 2000 (0x07D0) comes out as 0xD0 then 0x07.
		/// </summary>
		private byte[] StructToBytes(SYSTEMTIME d)
		{
			int num = Marshal.SizeOf(d);
			byte[] array = new byte[num];
			IntPtr intPtr = Marshal.AllocHGlobal(num);
			Marshal.StructureToPtr(d, intPtr, fDeleteOld: true);
			Marshal.Copy(intPtr, array, 0, num);
			// The unmanaged buffer is freed only after Marshal.Copy has filled the managed array,
			// which is what gets returned.
			Marshal.FreeHGlobal(intPtr);
			return array;
		}

		public string FirstInstallDate
		{
			get
			{
				// A missing value turns into an empty string. Any stored text is returned as is,
				// without being parsed as a date.
				string text = Convert.ToString(cGlobal.GetUserAppdataRegistryValue("FirstInstallDate", ""));
				if (string.IsNullOrEmpty(text))
				{
					return "";
				}
				return text;
			}
			set
			{
				// The setter stores whatever string it is given. It does not check the format.
				cGlobal.SetUserAppdataRegistryValue("FirstInstallDate", value, RegistryValueKind.String);
			}
		}

		public string OneTimeCleanDateTime
		{
			get
			{
				// Works like FirstInstallDate: a missing or empty value yields "", and anything
				// else is returned unparsed.
				string text = Convert.ToString(cGlobal.GetUserAppdataRegistryValue("onetimecleandatetime", ""));
				if (string.IsNullOrEmpty(text))
				{
					return "";
				}
				return text;
			}
			set
			{
				cGlobal.SetUserAppdataRegistryValue("onetimecleandatetime", value, RegistryValueKind.String);
			}
		}

		public int YARAVersion
		{
			get
			{
				// A missing value defaults to "0". A non-numeric value throws instead of returning.
				string text = Convert.ToString(cGlobal.GetUserAppdataRegistryValue("YrVer", "0"));
				if (string.IsNullOrEmpty(text))
				{
					return 0;
				}
				return Convert.ToInt32(text);
			}
			set
			{
				// The int is handed over with RegistryValueKind.String, and the getter reads it
				// back through Convert.ToInt32.
				cGlobal.SetUserAppdataRegistryValue("YrVer", value, RegistryValueKind.String);
			}
		}

		public cRegistrySettings()
		{
			// Creates the logger before any method can run, because every catch block relies on
			// it.
			_oUtils = new ScanEngine.Utils.CUtils();
		}

		[DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
		private static extern void GetSystemTime(ref SYSTEMTIME lpSystemTime);

		[DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
		private static extern bool SetSystemTime(ref SYSTEMTIME lpSystemTime);

		/// <summary>
		/// The field order and ushort widths form the 16-byte layout that StructToBytes emits and
		/// that the binary CurrentScanTime value holds. Reordering or retyping a field changes the
		/// stored bytes.
		/// </summary>
		private struct SYSTEMTIME
		{
			public ushort wYear;

			public ushort wMonth;

			public ushort wDayOfWeek;

			public ushort wDay;

			public ushort wHour;

			public ushort wMinute;

			public ushort wSecond;

			public ushort wMilliseconds;
		}
	}
}
