/*
 * Checks remote servers for application and signature-database updates, downloads them with pause,
 * stop and resume support, verifies them and installs them into the local scan databases.
 * CheckForUpdate gets an INI description, either cached for a limited time or from the server
 * list, saves it lowercased to temp_update.ini and turns its sections into the ordered LsUpdates
 * list. StartDownloadUpdates then drives DownloadUpdates, which fetches each entry and calls
 * InstallUpdates. Application updates run an installer, full database updates replace the database
 * file, and incremental archives stage rows in the shared dictionaries before committing them and
 * reserializing the scan data. Progress reaches the caller only through the events, and the
 * progress events reuse one cProgressArgs instance.
 */
#region

using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanEngine.Core;
using ScanEngine.Data;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Windows.Forms;

#endregion

namespace ScanEngine.Updator
{
    /// <summary>
    /// One instance carries state through a check, download and install sequence: a check must fill
    /// LsUpdates before StartDownloadUpdates runs, and the staging dictionaries are created only in
    /// the constructor.
    /// </summary>
    public class cUpdator
	{
		/// <summary>
		/// Base update URL from CUtils. CheckForUpdate_old appends m_sUpdateUrlParams to it, while
		/// CheckForUpdate uses the list from GetUpdateUrlCollection instead.
		/// </summary>
		private string m_sUpdateUrl;

		/// <summary>
		/// Query string built from the app id, product name and database version. It is rebuilt on
		/// each check so that it carries the version installed at that moment.
		/// </summary>
		private string m_sUpdateUrlParams;

		/// <summary>
		/// Highest Version in the VersionDetails table. It is refreshed by
		/// GetDatabaseVersionDetails at construction, on each check and after a successful install.
		/// </summary>
		private uint m_nUpdateVersion;

		private string m_sProductName;

		private string m_sAppId;

		private string m_sMachineID;

		private int m_nTrialDaysLeft;

		private string m_sAdvParams;

		/// <summary>
		/// Set through Stop. DownloadUpdates checks it before each file and the download loops
		/// check it between 16 KB chunks; once it is true they return DownloadAborted.
		/// </summary>
		private bool m_bStop;

		/// <summary>
		/// Set through Pause. While it is true the download loops sleep in 200 ms steps, keeping
		/// the current response open.
		/// </summary>
		private bool m_bPause;

		/// <summary>
		/// Folder that downloads are saved in; it is created on demand before each
		/// LocalDownloadPath is built.
		/// </summary>
		private string m_sLocalSavePath;

		/// <summary>
		/// Date of the installed database. It falls back to the DATABASE_DATE resource when
		/// VersionDetails has no matching row.
		/// </summary>
		private string m_sVersionDate;

		/// <summary>
		/// Reset together with mbDownloaded to zero before each file in DownloadUpdates.
		/// </summary>
		private long mbTransfer;

		private long mbDownloaded;

		/// <summary>
		/// Passed as the third argument of every ExtractArchive call in this class; it is assigned
		/// once, in the constructor.
		/// </summary>
		private string strTempVariable;

		private Thread oUpdateThread;

		private int FilesTotal;

		/// <summary>
		/// Number of files handled so far in the current DownloadUpdates pass; it feeds the "n of
		/// total" progress text.
		/// </summary>
		private int FilesRead;

		private static int nInstanceCount;

		/// <summary>
		/// Ordered pending updates. The first entry decides the returned status and the browser
		/// mode, and DownloadUpdates may append to the list while it iterates.
		/// </summary>
		public List<cUpdateDetails> LsUpdates;

		private int nRetryCount;

		public CUtils oUtils;

		public cSQliteFunction oSqlFunc;

		public cSerializer oSerializer;

		public cLoadDatabase oLoadDatabase;

		public cUnrarWrapper oUnRar;

		public cUpdateInstall oUpdateInstall;

		/// <summary>
		/// Staging buffers for incremental installs, keyed by int. The Safe* dictionaries do not
		/// follow their names: tkScanPaths holds SafeMd5 rows, tkSafePaths holds SafeSign rows and
		/// md5sSafe holds SafeFilePaths rows. InstallUpdates pairs each with its main table Md5,
		/// FileSignature or FilePaths.
		/// </summary>
		private Dictionary<int, List<ulong>> tkScanPaths;

		private Dictionary<int, List<ulong>> tkSafePaths;

		private Dictionary<int, List<ulong>> md5sSafe;

		private Dictionary<int, List<ulong>> folderSafe;

		private Dictionary<int, List<string>> cookiesSafe;

		private Dictionary<int, List<string>> regSafe;

		private Dictionary<int, List<ulong>> digSignSafe;

		private Dictionary<int, List<ulong>> setupSignSafe;

		private Dictionary<int, List<string>> strsetupSafe;

		/// <summary>
		/// Main-table buffers. They are filled across all incremental archives by the
		/// Insert*IncUpdate calls and written out once by the CommitDataInMainDb* calls after the
		/// install loop.
		/// </summary>
		private Dictionary<int, List<ulong>> md5s;

		private Dictionary<int, List<ulong>> fileSignatures;

		private Dictionary<int, List<ulong>> folders;

		private Dictionary<int, List<ulong>> filePathsScan;

		private Dictionary<int, List<string>> registries;

		private Dictionary<int, List<string>> cookies;

		private Dictionary<int, List<ulong>> digSigns;

		private Dictionary<int, List<ulong>> setupSigns;

		private Dictionary<int, List<string>> strsetups;

		/// <summary>
		/// Rows for the FilePathFIX table; UpdateFixPathDB clears it before each optional update is
		/// inserted.
		/// </summary>
		private Dictionary<int, List<string>> fixlist;

		/// <summary>
		/// Existing FilePathFIX data, passed as the comparison set when FilePathFIX rows are
		/// inserted. The constructor does not create it; the only writes in this class go through
		/// ref arguments.
		/// </summary>
		private Dictionary<int, List<string>> oldfixlist;

		/// <summary>
		/// Shared progress object used by every progress event and by StartDownloadUpdates for its
		/// final message. It is created lazily wherever it is first needed.
		/// </summary>
		public cProgressArgs oUpdateProgressClass;

		/// <summary>
		/// Gates the progress events, the install messages and StartDownloadUpdates' finished
		/// event. CheckForUpdate() forces it on and CheckForUpdateForPB copies its argument into
		/// it.
		/// </summary>
		public bool _RaiseEvents;

		/// <summary>
		/// Cache of the last downloaded INI. It never holds more than one entry, because the only
		/// Add is preceded by a Clear.
		/// </summary>
		public List<cUpdator.cUpdateAvaiableDetails> LsLastUpdateCheckedStatus;

		/// <summary>
		/// Phone settings parsed from the INI by CheckForUpdate; it stays null until a check
		/// reaches that step.
		/// </summary>
		public cPhoneNoDetails PhoneDetails;

		public string CurrentVersionDate
		{
			get
			{
				return this.m_sVersionDate;
			}
			set
			{
				this.m_sVersionDate = value;
			}
		}

		public string LocalSavePath
		{
			get
			{
				return this.m_sLocalSavePath;
			}
			set
			{
				this.m_sLocalSavePath = value;
			}
		}

		public string UpdateUrl
		{
			get
			{
				return this.m_sUpdateUrl;
			}
			set
			{
				this.m_sUpdateUrl = value;
			}
		}

		public string UpdateParams
		{
			get
			{
				return this.m_sUpdateUrlParams;
			}
			set
			{
				this.m_sUpdateUrlParams = value;
			}
		}

		/// <summary>
		/// Setting this does not rebuild UpdateParams. The check methods overwrite it from the
		/// database in any case.
		/// </summary>
		public uint CurrentUpdateVersion
		{
			get
			{
				return this.m_nUpdateVersion;
			}
			set
			{
				this.m_nUpdateVersion = value;
			}
		}

		public string ProductName
		{
			get
			{
				return this.m_sProductName;
			}
			set
			{
				this.m_sProductName = value;
			}
		}

		public string ApplicationId
		{
			get
			{
				return this.m_sAppId;
			}
			set
			{
				this.m_sAppId = value;
			}
		}

		public string MachineID
		{
			get
			{
				return this.m_sMachineID;
			}
			set
			{
				this.m_sMachineID = value;
			}
		}

		public int DaysLeft
		{
			get
			{
				return this.m_nTrialDaysLeft;
			}
			set
			{
				this.m_nTrialDaysLeft = value;
			}
		}

		/// <summary>
		/// Setting it true aborts downloads at the next check point. Nothing in this class sets it
		/// back to false after the constructor, so a stopped instance keeps returning
		/// DownloadAborted.
		/// </summary>
		public bool Stop
		{
			get
			{
				return this.m_bStop;
			}
			set
			{
				this.m_bStop = value;
			}
		}

		/// <summary>
		/// While it is true the download loops block in 200 ms sleeps. A stop request is only
		/// noticed after the pause has been cleared.
		/// </summary>
		public bool Pause
		{
			get
			{
				return this.m_bPause;
			}
			set
			{
				this.m_bPause = value;
			}
		}

		public string UpdateParamsAdvanced
		{
			get
			{
				return this.m_sAdvParams;
			}
			set
			{
				this.m_sAdvParams = value;
			}
		}

		/// <summary>
		/// Raised when a check starts, with a status message.
		/// </summary>
		public event cUpdator.delUpdateInitalized oShowUpdateInitializedEvent;

		/// <summary>
		/// Raised through LogEntry for each downloaded chunk.
		/// </summary>
		public event cUpdator.delUpdateProgress oShowUpdateProgress;

		/// <summary>
		/// OnProgress tests this subscription before it raises the total-progress event.
		/// </summary>
		public event cUpdator.delUpdateTotalInitialized oShowUpdateTotalInitializedEvent;

		/// <summary>
		/// Raised through OnProgress and OnTotalProgress with the file counts.
		/// </summary>
		public event cUpdator.delUpdateTotalProgress oShowUpdateTotalProgress;

		/// <summary>
		/// Reports the end of a check or download; its last argument carries success or failure.
		/// </summary>
		public event cUpdator.delUpdateFinished oShowUpdateFinishedEvent;

		/// <summary>
		/// Raised with installation and rebuild messages.
		/// </summary>
		public event cUpdator.delUpdateInstallStatus oShowUpdateInstallEvent;

		/// <summary>
		/// Creates the helpers, opens the spyware database connection and reads the installed
		/// version before building the URL parameters, because GetUpdateParamsBasic takes that
		/// version.
		/// </summary>
		public cUpdator()
		{
			this.strTempVariable = string.Empty;
			this.LsUpdates = new List<cUpdateDetails>();
			this.oUtils = new CUtils();
			this.oSqlFunc = new cSQliteFunction();
			this.oSerializer = new cSerializer();
			this.oLoadDatabase = new cLoadDatabase();
			this.oUnRar = new cUnrarWrapper();
			this.oUpdateInstall = new cUpdateInstall();
			this._RaiseEvents = true;
			this.LsLastUpdateCheckedStatus = new List<cUpdator.cUpdateAvaiableDetails>();
			this.tkScanPaths = new Dictionary<int, List<ulong>>();
			this.tkSafePaths = new Dictionary<int, List<ulong>>();
			this.md5sSafe = new Dictionary<int, List<ulong>>();
			this.folderSafe = new Dictionary<int, List<ulong>>();
			this.cookiesSafe = new Dictionary<int, List<string>>();
			this.regSafe = new Dictionary<int, List<string>>();
			this.digSignSafe = new Dictionary<int, List<ulong>>();
			this.setupSignSafe = new Dictionary<int, List<ulong>>();
			this.strsetupSafe = new Dictionary<int, List<string>>();
			this.md5s = new Dictionary<int, List<ulong>>();
			this.filePathsScan = new Dictionary<int, List<ulong>>();
			this.folders = new Dictionary<int, List<ulong>>();
			this.fileSignatures = new Dictionary<int, List<ulong>>();
			this.cookies = new Dictionary<int, List<string>>();
			this.registries = new Dictionary<int, List<string>>();
			this.digSigns = new Dictionary<int, List<ulong>>();
			this.setupSigns = new Dictionary<int, List<ulong>>();
			this.strsetups = new Dictionary<int, List<string>>();
			this.fixlist = new Dictionary<int, List<string>>();
			// The version queries in GetDatabaseVersionDetails and the index statements in
			// buildIndex and CreateIndexIfNotExists run on this connection.
			this.oSqlFunc.CreateConnection(EnumUtils.DBFileNameValueOf(cEnums.eDbType.Spyware), true, false);
			this.m_sAppId = this.oUtils.GetApplicationVersion();
			this.m_sProductName = this.oUtils.GetShortProductName();
			this.m_sUpdateUrl = this.oUtils.GetUpdateUrl();
			// Both values are copied into cGlobal, so other components see the installed database
			// version.
			this.GetDatabaseVersionDetails(out this.m_nUpdateVersion, out this.m_sVersionDate);
			cGlobal.DATABASE_VERSION = this.m_nUpdateVersion;
			cGlobal.DATABASE_DATE = this.m_sVersionDate;
			this.m_sUpdateUrlParams = this.oUtils.GetUpdateParamsBasic(this.m_sAppId, this.m_sProductName, this.m_nUpdateVersion);
			this.m_sLocalSavePath = this.oUtils.GetUpdatePath();
			this.strTempVariable = "<ARCHIVE_PASSWORD>";
			this.m_bPause = false;
			this.m_bStop = false;
			this.LsLastUpdateCheckedStatus.Clear();
		}

		/// <summary>
		/// Reads the highest Version in VersionDetails, then the Date of the row whose Version
		/// equals m_nUpdateVersion. Callers in this class pass m_nUpdateVersion as the out target,
		/// so that field already holds the new maximum when the query is built. A missing table or
		/// a zero maximum leaves 0 and the resource date, and errors are only logged.
		/// </summary>
		public bool GetDatabaseVersionDetails(out uint nVersion, out string sDatabasedate)
		{
			bool flag = false;
			nVersion = 0U;
			sDatabasedate = cResourceManager.LoadString("DATABASE_DATE");
			try
			{
				if (this.oSqlFunc.doesTableExist("VersionDetails"))
				{
					nVersion = this.oSqlFunc.getMax("VersionDetails", "Version");
					if (nVersion > 0U)
					{
						DataSet ds = this.oSqlFunc.SelectData("select Date from VersionDetails where Version = " + this.m_nUpdateVersion);
						if (ds.Tables.Count > 0)
						{
							if (ds.Tables[0].Rows.Count > 0)
							{
								sDatabasedate = Convert.ToString(ds.Tables[0].Rows[0]["Date"]);
							}
						}
						ds.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("{0}::GetDatabaseVersionDetails -> {1}", this, ex.Message));
			}
			return flag;
		}

		/// <summary>
		/// Parameterless entry point: it turns events on and checks all servers.
		/// </summary>
		public cEnums.eUpdateStatus CheckForUpdate()
		{
			this._RaiseEvents = true;
			return this.CheckForUpdate(this._RaiseEvents);
		}

		public cEnums.eUpdateStatus CheckForUpdate(bool _RaiseEvents)
		{
			return this.CheckForUpdate(_RaiseEvents, cEnums.eCheckForUpdateType.Check_All_Servers);
		}

		/// <summary>
		/// Fetches the text at the YaraParameter app setting and overwrites YaraScanPathsFilePath
		/// with it. A failed download or an empty response leaves the existing file as it is, and
		/// errors are only logged.
		/// </summary>
		public void downloadYaraScanPathsINI()
		{
			try
			{
				string sSourceURL = Convert.ToString(ConfigurationManager.AppSettings["YaraParameter"]);
				string PageContent = string.Empty;
				if (this.DownloadWebPage(sSourceURL, out PageContent) && !string.IsNullOrEmpty(PageContent))
				{
					FileStream fileStream = new FileStream(cGlobal.YaraScanPathsFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					StreamWriter streamWriter = new StreamWriter(fileStream);
					streamWriter.Write(PageContent);
					streamWriter.Close();
					fileStream.Close();
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("{0}::downloadYaraScanPathsINI -> {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Checks one product's update INI, whose URL comes from DBGeneralValueOf. The page is
		/// saved lowercased to par.ini, and its MAIN Url and Size become a single entry of type 3
		/// with an empty Sha1, which later steps verify by size rather than by hash. A missing Url,
		/// a failed download and an exception all return ConnectionError; this method has no
		/// UptoDate result.
		/// </summary>
		public cEnums.eUpdateStatus CheckForUpdateForPB(bool bRaiseEvents, cEnums.ePBProducts oProduct)
		{
			cEnums.eUpdateStatus result;
			try
			{
				this._RaiseEvents = bRaiseEvents;
				if (this.oShowUpdateInitializedEvent != null && bRaiseEvents)
				{
					this.oShowUpdateInitializedEvent(cResourceManager.LoadString("strFileUpdate_AuproIniDownloadMsg"), true);
				}
				this.LsUpdates.Clear();
				string sSourceURL = EnumUtils.DBGeneralValueOf(oProduct);
				string PageContent = string.Empty;
				if (!this.DownloadWebPage(sSourceURL, out PageContent))
				{
					if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
					{
						this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError"), true, false);
					}
					result = cEnums.eUpdateStatus.ConnectionError;
				}
				else
				{
					string text = Path.Combine(this.oUtils.getAppDataApplicationPath(), "par.ini");
					FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					StreamWriter streamWriter = new StreamWriter(fileStream);
					streamWriter.Write(PageContent.ToLower());
					streamWriter.Close();
					fileStream.Close();
					string text3 = cWin32APIs.IniReadValue("MAIN", "Url", text);
					if (!string.IsNullOrEmpty(text3))
					{
						cUpdateDetails cUpdateDetails = new cUpdateDetails();
						cUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue("MAIN", "Url", text);
						int totalSize = 0;
						// A missing or non-numeric Size leaves TotalSize at 0.
						int.TryParse(cWin32APIs.IniReadValue("MAIN", "Size", text), out totalSize);
						cUpdateDetails.TotalSize = totalSize;
						cUpdateDetails.UpdateSha1 = "";
						cUpdateDetails.UpdateType = 3;
						cUpdateDetails.Secquence = 1;
						// The local file name is the URL tail after the last '/'; for example, a
						// URL ending in /setup.exe gives setup.exe.
						string text4 = cUpdateDetails.UpdateUrl.Substring(cUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);
						if (!Directory.Exists(this.m_sLocalSavePath))
						{
							Directory.CreateDirectory(this.m_sLocalSavePath);
						}
						cUpdateDetails.LocalDownloadPath = Path.Combine(this.m_sLocalSavePath, text4);
						cUpdateDetails.UpdateName = text4;
						this.LsUpdates.Add(cUpdateDetails);
						cUpdateDetails = null;
					}
					if (this.LsUpdates.Count > 0)
					{
						result = cEnums.eUpdateStatus.NewAppUpdateAvailable;
					}
					else
					{
						result = cEnums.eUpdateStatus.ConnectionError;
					}
				}
			}
			catch (Exception ex)
			{
				if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
				{
					this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError"), true, false);
				}
				this.oUtils.WriteToFile("cUpdator::CheckForUpdate_new ->" + ex.Message);
				result = cEnums.eUpdateStatus.ConnectionError;
			}
			return result;
		}

		/// <summary>
		/// Handles the older INI format, reached when the INI sets Force_OLD_CHECK_UPDATE=1. It
		/// downloads again from m_sUpdateUrl instead of reusing the text already fetched. A MAIN
		/// Url means one application update; otherwise MAIN Count lists entries, and entry 2, for
		/// example, reads keys 2, Size2, Type2 and Sha1_2. A Count of 0 returns UptoDate.
		/// </summary>
		public cEnums.eUpdateStatus CheckForUpdate_old(bool bRaiseEvents)
		{
			cEnums.eUpdateStatus result;
			try
			{
				if (this.oShowUpdateInitializedEvent != null && bRaiseEvents)
				{
					this.oShowUpdateInitializedEvent(cResourceManager.LoadString("strFileUpdate_FetchingInfoMsg"), true);
				}
				this.LsUpdates.Clear();
				this.GetDatabaseVersionDetails(out this.m_nUpdateVersion, out this.m_sVersionDate);
				this.m_sUpdateUrlParams = this.oUtils.GetUpdateParamsBasic(this.m_sAppId, this.m_sProductName, this.m_nUpdateVersion);
				string PageContent = string.Empty;
				if (!this.DownloadWebPage(this.m_sUpdateUrl + this.m_sUpdateUrlParams, out PageContent))
				{
					if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
					{
						this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError"), true, false);
					}
					result = cEnums.eUpdateStatus.ConnectionError;
				}
				else
				{
					string text = Path.Combine(this.oUtils.getAppDataApplicationPath(), "temp_update.ini");
					FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					StreamWriter streamWriter = new StreamWriter(fileStream);
					streamWriter.Write(PageContent.ToLower());
					streamWriter.Close();
					fileStream.Close();
					string text3 = cWin32APIs.IniReadValue("MAIN", "Url", text);
					if (!string.IsNullOrEmpty(text3))
					{
						cUpdateDetails cUpdateDetails = new cUpdateDetails();
						cUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue("MAIN", "Url", text);
						// Convert.ToInt32 throws on a non-numeric Size or Browser value, which the
						// outer catch turns into ConnectionError.
						cUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Size", text));
						cUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("MAIN", "Sha1", text));
						cUpdateDetails.OpenInBrowser = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Browser", text));
						cUpdateDetails.UpdateType = (int)cEnums.eUpdateType.Application;
						cUpdateDetails.Secquence = 1;
						string text4 = cUpdateDetails.UpdateUrl.Substring(cUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);
						if (!Directory.Exists(this.m_sLocalSavePath))
						{
							Directory.CreateDirectory(this.m_sLocalSavePath);
						}
						cUpdateDetails.LocalDownloadPath = Path.Combine(this.m_sLocalSavePath, text4);
						cUpdateDetails.UpdateName = text4;
						this.LsUpdates.Add(cUpdateDetails);
						cUpdateDetails = null;
					}
					else
					{
						int num = 0;
						int.TryParse(cWin32APIs.IniReadValue("MAIN", "Count", text), out num);
						if (num > 0)
						{
							for (int i = 0; i < num; i++)
							{
								int num2 = i + 1;
								cUpdateDetails cUpdateDetails2 = new cUpdateDetails();
								cUpdateDetails2.UpdateUrl = cWin32APIs.IniReadValue("MAIN", num2.ToString(), text);
								cUpdateDetails2.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Size" + num2, text));
								cUpdateDetails2.UpdateType = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Type" + num2, text));
								cUpdateDetails2.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("MAIN", "Sha1_" + num2, text));
								cUpdateDetails2.Secquence = num2;
								string text4 = string.Empty;
								text4 = cUpdateDetails2.UpdateUrl.Substring(cUpdateDetails2.UpdateUrl.LastIndexOf("/") + 1);
								if (!Directory.Exists(this.m_sLocalSavePath))
								{
									Directory.CreateDirectory(this.m_sLocalSavePath);
								}
								cUpdateDetails2.LocalDownloadPath = Path.Combine(this.m_sLocalSavePath, text4);
								cUpdateDetails2.UpdateName = text4;
								this.LsUpdates.Add(cUpdateDetails2);
								cUpdateDetails2 = null;
							}
						}
						else
						{
							if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
							{
								this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_UptoDateMsg"), true, true);
							}
							result = cEnums.eUpdateStatus.UptoDate;
							return result;
						}
					}
					// The status follows only the first entry: an application entry maps to the
					// browser or installer status, and any other type maps to NewUpdateAvailable.
					if (this.LsUpdates.Count > 0)
					{
						if (this.LsUpdates[0].UpdateType == (int)cEnums.eUpdateType.Application)
						{
							if (this.LsUpdates[0].OpenInBrowser == 1)
							{
								result = cEnums.eUpdateStatus.NewAppUpDateOpenBrowser;
							}
							else
							{
								result = cEnums.eUpdateStatus.NewAppUpdateAvailable;
							}
						}
						else
						{
							result = cEnums.eUpdateStatus.NewUpdateAvailable;
						}
					}
					else
					{
						result = cEnums.eUpdateStatus.ConnectionError;
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::CheckForUpdate ->" + ex.Message);
				result = cEnums.eUpdateStatus.ConnectionError;
			}
			return result;
		}

		/// <summary>
		/// Returns the cached INI text while its one entry is younger than IniCacheTimeoutMinutes.
		/// With a 10-minute timeout, for example, an entry fetched 4 minutes ago is reused, while
		/// one fetched 12 minutes ago is cleared and the caller downloads again.
		/// </summary>
		public bool GetLastModifiedIniDetails(out string sIniDetails)
		{
			sIniDetails = string.Empty;
			bool result = false;
			try
			{
				if (this.LsLastUpdateCheckedStatus.Count > 0)
				{
					if (DateTime.Now.Subtract(this.LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < (double)cGlobal.IniCacheTimeoutMinutes)
					{
						sIniDetails = this.LsLastUpdateCheckedStatus[0].IniDetails;
						result = true;
					}
					else
					{
						this.LsLastUpdateCheckedStatus.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("GetLastModifiedDatetime ->" + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Builds a request with the configured proxy and a NoCacheNoStore policy, so the INI and
		/// file data always come from the server. A timeout of 0 or less keeps the WebRequest
		/// default. The caller owns the returned response and must close it.
		/// </summary>
		public WebResponse GetResponseNoCache(Uri uri, int nTimeOutInMilliSecond)
		{
			WebRequest webRequest = WebRequest.Create(uri);
			webRequest.Proxy = cGlobal.oScanSettings.LoadProxySettings();
			if (nTimeOutInMilliSecond > 0)
			{
				webRequest.Timeout = nTimeOutInMilliSecond;
			}
			HttpRequestCachePolicy cachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
			webRequest.CachePolicy = cachePolicy;
			WebResponse response = webRequest.GetResponse();
			Console.WriteLine("Response from cache " + response.IsFromCache);
			return response;
		}

		/// <summary>
		/// Main check. It takes the INI from the cache or from the server list, saves it lowercased
		/// to temp_update.ini and builds LsUpdates. That list holds one application entry if
		/// AppVersion is newer than the running program; otherwise it holds database, optional,
		/// YARA and incremental entries. The returned status follows the first entry, finding
		/// nothing new returns UptoDate, and download failures or exceptions return
		/// ConnectionError.
		/// </summary>
		public cEnums.eUpdateStatus CheckForUpdate(bool bRaiseEvents, cEnums.eCheckForUpdateType eCheckUpdateType)
		{
			cEnums.eUpdateStatus result;
			try
			{
				if (this.oShowUpdateInitializedEvent != null && bRaiseEvents)
				{
					this.oShowUpdateInitializedEvent(cResourceManager.LoadString("DEF_CheckForUpdate"), true);
				}
				this.LsUpdates.Clear();
				// Rereads the installed version so the URL parameters report the current database,
				// for example after an earlier install by this instance.
				this.GetDatabaseVersionDetails(out this.m_nUpdateVersion, out this.m_sVersionDate);
				this.m_sUpdateUrlParams = this.oUtils.GetUpdateParamsBasic(this.m_sAppId, this.m_sProductName, this.m_nUpdateVersion);
				string PageContent = string.Empty;
				// Server URLs chosen by eCheckUpdateType. StartDownloadUpdates passes a specific
				// server here when it switches servers after failures.
				List<string> updateUrlCollection = this.oUtils.GetUpdateUrlCollection(eCheckUpdateType);
				bool flag2 = this.GetLastModifiedIniDetails(out PageContent);
				if (!flag2)
				{
					// Makes up to UpdateCheckRetryCount passes over all URLs. The first URL that
					// answers wins and its text is cached. Each failed pass sleeps
					// RetryWaitMilliseconds, including the last one.
					for (int i = 0; i < cGlobal.UpdateCheckRetryCount; i++)
					{
						foreach (string text in updateUrlCollection)
						{
							flag2 = this.DownloadWebPage(text + this.m_sUpdateUrlParams, out PageContent);
							if (flag2)
							{
								this.LsLastUpdateCheckedStatus.Clear();
								this.LsLastUpdateCheckedStatus.Add(new cUpdator.cUpdateAvaiableDetails
								{
									isIniChecked = true,
									IniFoundFromURL = text,
									IniDetails = PageContent,
									LastCheckTime = DateTime.Now
								});
								break;
							}
						}
						if (flag2)
						{
							break;
						}
						Thread.Sleep(cGlobal.RetryWaitMilliseconds);
					}
				}
				if (!flag2)
				{
					if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
					{
						this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError"), true, false);
					}
					result = cEnums.eUpdateStatus.ConnectionError;
				}
				else
				{
					string text2 = Path.Combine(this.oUtils.getAppDataApplicationPath(), "temp_update.ini");
					FileStream fileStream = new FileStream(text2, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					StreamWriter streamWriter = new StreamWriter(fileStream);
					// The text is lowercased before saving, so values read back from it, such as
					// URLs and Sha1 digests, are lowercase; CheckDownloadedUpdate compares digests
					// without regard to case.
					streamWriter.Write(PageContent.ToLower());
					streamWriter.Close();
					fileStream.Close();
					string text3 = string.Empty;
					int num = 0;
					// Force_OLD_CHECK_UPDATE=1 hands the whole check to the older format handler.
					if (int.TryParse(cWin32APIs.IniReadValue("MAIN", "Force_OLD_CHECK_UPDATE", text2), out num) && num == 1)
					{
						result = this.CheckForUpdate_old(bRaiseEvents);
						return result;
					}
					else
					{
						text3 = string.Empty;
						text3 = cWin32APIs.IniReadValue("MAIN", "AppVersion", text2);
						Version version = new Version(cGlobal.GetApplicationVersion());
						Version version2 = new Version(string.IsNullOrEmpty(text3) ? "1.0.0.1" : text3);
						// Phone data is parsed whichever branch follows.
						this.PhoneDetails = this.ReadPhoneSection(text2);
						if (version2 > version)
						{
							cUpdateDetails cUpdateDetails = new cUpdateDetails();
							cUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue("MAIN", "Url", text2);
							cUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Size", text2));
							cUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("MAIN", "Sha1", text2));
							cUpdateDetails.OpenInBrowser = Convert.ToInt32(cWin32APIs.IniReadValue("MAIN", "Browser", text2));
							int isMandatoryUpdate = 0;
							// ForceUpdate=1 marks the update as mandatory, which selects the
							// _ForceUpdate statuses below.
							int.TryParse(cWin32APIs.IniReadValue("MAIN", "ForceUpdate", text2), out isMandatoryUpdate);
							cUpdateDetails.IsMandatoryUpdate = isMandatoryUpdate;
							cUpdateDetails.UpdateType = (int)cEnums.eUpdateType.Application;
							cUpdateDetails.Secquence = 1;
							string text4 = cUpdateDetails.UpdateUrl.Substring(cUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);
							if (!Directory.Exists(this.m_sLocalSavePath))
							{
								Directory.CreateDirectory(this.m_sLocalSavePath);
							}
							cUpdateDetails.LocalDownloadPath = Path.Combine(this.m_sLocalSavePath, text4);
							cUpdateDetails.UpdateName = text4;
							this.LsUpdates.Add(cUpdateDetails);
							cUpdateDetails = null;
						}
						else
						{
							int num2 = 0;
							int.TryParse(cWin32APIs.IniReadValue("Database", "Count", text2), out num2);
							// A full database is queued only when the INI lists one whose version
							// is higher than DATABASE_VERSION.
							if (num2 > 0 && Convert.ToInt32(cWin32APIs.IniReadValue("Database", "Version", text2)) > (long)((ulong)cGlobal.DATABASE_VERSION))
							{
								cUpdateDetails cUpdateDetails2 = this.GetDetailsFromINI("Database", text2, cEnums.eUpdateType.CompleteDatabase, 0, 1);
								this.LsUpdates.Add(cUpdateDetails2);
							}
							try
							{
								int num3 = 0;
								int.TryParse(cWin32APIs.IniReadValue("Merged", "Count", text2), out num3);
								if (num3 > 0)
								{
									// Only the parse matters here: a non-numeric NewVersion throws
									// and skips the Merged section through the catch below.
									Convert.ToInt32(cWin32APIs.IniReadValue("Merged", "NewVersion", text2));
									cUpdateDetails cUpdateDetails3 = this.GetDetailsFromINI("Merged", text2, cEnums.eUpdateType.OptionalUpdate, 0, 1);
									// Optional updates have no version test. They are queued
									// whenever the local file does not match its Sha1, and the
									// mismatching file is deleted first so that DownloadFileE_1
									// does not resume onto it.
									if (!this.CheckDownloadedUpdate(cUpdateDetails3))
									{
										try
										{
											if (File.Exists(cUpdateDetails3.LocalDownloadPath))
											{
												File.Delete(cUpdateDetails3.LocalDownloadPath);
											}
										}
										catch (Exception ex)
										{
											this.oUtils.WriteToFile("cUpdator::CheckForUpdate deleteing optional update :" + ex.ToString());
										}
										this.LsUpdates.Add(cUpdateDetails3);
									}
								}
							}
							catch (Exception ex2)
							{
								this.oUtils.WriteToFile("cUpdator::CheckForUpdate getting optional update :" + ex2.ToString());
							}
							try
							{
								int num4 = 0;
								int.TryParse(cWin32APIs.IniReadValue("YaraScanRules", "Count", text2), out num4);
								if (num4 > 0)
								{
									int num5 = Convert.ToInt32(cWin32APIs.IniReadValue("YaraScanRules", "Version", text2));
									cGlobal.DATABASE_YARA_VERSION = cGlobal.oGeneralSettings.YARAVersion;
									// Queued when the INI version is newer than the stored
									// YARAVersion or the rules file is absent. A stale download is
									// deleted first for the same resume reason.
									if ((long)num5 > (long)cGlobal.oGeneralSettings.YARAVersion || !File.Exists(cGlobal.sYaraRulesFilePath))
									{
										cUpdateDetails cUpdateDetails4 = this.GetDetailsFromINI("YaraScanRules", text2, cEnums.eUpdateType.YaraUpdate, 0, 1);
										try
										{
											if (File.Exists(cUpdateDetails4.LocalDownloadPath))
											{
												File.Delete(cUpdateDetails4.LocalDownloadPath);
											}
										}
										catch (Exception ex3)
										{
											this.oUtils.WriteToFile("cUpdator::CheckForUpdate deleteing YaraScanRules :" + ex3.ToString());
										}
										this.LsUpdates.Add(cUpdateDetails4);
									}
								}
							}
							catch (Exception ex4)
							{
								this.oUtils.WriteToFile("cUpdator::CheckForUpdate YaraScanRules :" + ex4.ToString());
							}
							int num6 = 0;
							int.TryParse(cWin32APIs.IniReadValue("Incremental", "Count", text2), out num6);
							if (num6 > 0)
							{
								// Incremental entry n reads keys suffixed with n through
								// GetDetailsFromINI; n=2, for example, reads Version2, Url2, Size2
								// and Sha12. Its sequence number continues after the entries
								// already queued.
								for (int j = 0; j < num6; j++)
								{
									int sequence = j + 1;
									cUpdateDetails cUpdateDetails5 = this.GetDetailsFromINI("Incremental", text2, cEnums.eUpdateType.Inc_Merged_Database, sequence, this.LsUpdates.Count + 1);
									this.LsUpdates.Add(cUpdateDetails5);
									cUpdateDetails5 = null;
								}
								// Drops every entry that is not newer than the installed database,
								// except optional and YARA entries, which have their own tests.
								// For example, with version 10 installed and incrementals 9, 10
								// and 11 listed, only 11 is kept.
								this.LsUpdates.RemoveAll((cUpdateDetails x) => (long)x.UpdateVersion <= (long)cGlobal.DATABASE_VERSION && x.UpdateType != (int)cEnums.eUpdateType.OptionalUpdate && x.UpdateType != (int)cEnums.eUpdateType.YaraUpdate);
								if (this.LsUpdates.Count == 0)
								{
									if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
									{
										this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_UptoDateMsg"), true, true);
									}
									result = cEnums.eUpdateStatus.UptoDate;
									return result;
								}
								// Too many incrementals are collapsed. With version 10 installed,
								// incrementals 11 to 15 and MaxIncrementalUpdates at 3, the entry
								// matching Incremental Version (15) is replaced by the Database
								// section's file, typed as incremental with sequence 2. Entries 11
								// to 14 are removed. If no entry has that version, the older ones
								// are removed and an entry built from the unsuffixed Incremental
								// keys is appended.
								if (this.LsUpdates.Count((cUpdateDetails x) => x.UpdateType == (int)cEnums.eUpdateType.Inc_Merged_Database) > cGlobal.MaxIncrementalUpdates)
								{
									int nLatestVersion = 0;
									int nCount = 0;
									int.TryParse(cWin32APIs.IniReadValue("Incremental", "Count", text2), out nCount);
									if (nCount > 0)
									{
										nLatestVersion = Convert.ToInt32(cWin32APIs.IniReadValue("Incremental", "Version", text2));
										int num7 = this.LsUpdates.FindIndex((cUpdateDetails x) => (long)x.UpdateVersion == (long)nLatestVersion);
										if (num7 > -1)
										{
											this.LsUpdates[num7] = this.GetDetailsFromINI("Database", text2, cEnums.eUpdateType.Inc_Merged_Database, 0, 2);
											this.LsUpdates.RemoveAll((cUpdateDetails x) => (long)x.UpdateVersion < (long)nLatestVersion && x.UpdateType == (int)cEnums.eUpdateType.Inc_Merged_Database);
										}
										else
										{
											this.LsUpdates.RemoveAll((cUpdateDetails x) => (long)x.UpdateVersion < (long)nLatestVersion && x.UpdateType == (int)cEnums.eUpdateType.Inc_Merged_Database);
											this.LsUpdates.Add(this.GetDetailsFromINI("Incremental", text2, cEnums.eUpdateType.Inc_Merged_Database, 0, this.LsUpdates.Count + 1));
										}
									}
								}
							}
							else
							{
								// Without incrementals, an empty list means the installation is up
								// to date.
								if (this.LsUpdates.Count == 0)
								{
									if (this.oShowUpdateFinishedEvent != null && bRaiseEvents)
									{
										this.oShowUpdateFinishedEvent(cResourceManager.LoadString("strFileUpdate_UptoDateMsg"), true, true);
									}
									result = cEnums.eUpdateStatus.UptoDate;
									return result;
								}
							}
						}
					}
					// An application entry maps to the browser or installer status, using the
					// forced variant when IsMandatoryUpdate is 1; any other first entry gives
					// NewUpdateAvailable.
					if (this.LsUpdates.Count > 0)
					{
						if (this.LsUpdates[0].UpdateType == (int)cEnums.eUpdateType.Application)
						{
							if (this.LsUpdates[0].OpenInBrowser == 1)
							{
								result = ((this.LsUpdates[0].IsMandatoryUpdate == 1) ? cEnums.eUpdateStatus.NewAppUpDateOpenBrowser_ForceUpdate : cEnums.eUpdateStatus.NewAppUpDateOpenBrowser);
							}
							else
							{
								result = ((this.LsUpdates[0].IsMandatoryUpdate == 1) ? cEnums.eUpdateStatus.NewAppUpdateAvailable_ForceUpdate : cEnums.eUpdateStatus.NewAppUpdateAvailable);
							}
						}
						else
						{
							result = cEnums.eUpdateStatus.NewUpdateAvailable;
						}
					}
					else
					{
						result = cEnums.eUpdateStatus.ConnectionError;
					}
				}
			}
			catch (Exception ex5)
			{
				this.oUtils.WriteToFile("cUpdator::CheckForUpdateAdv ->" + ex5.Message);
				result = cEnums.eUpdateStatus.ConnectionError;
			}
			return result;
		}

		/// <summary>
		/// Reads PHONE_SETTINGS DefaultPhone and the values of PHONE_PAIRS. Each value of the form
		/// key:number becomes one dictionary entry: values without ':' are skipped, a repeated key
		/// keeps its first number, and text after a second ':' is dropped. For example, the values
		/// a:1 and a:2 give {a: 1}. PhoneListForUpdate stays null when no pairs exist, and an
		/// exception returns whatever was filled so far.
		/// </summary>
		public cPhoneNoDetails ReadPhoneSection(string TempPathForUpdate)
		{
			cPhoneNoDetails PhoneDetails = null;
			try
			{
				PhoneDetails = new cPhoneNoDetails();
				cIniFile cIniFile = new cIniFile(TempPathForUpdate);
				PhoneDetails.DefaultPhoneNo = Convert.ToString(cIniFile.IniReadValue("PHONE_SETTINGS", "DefaultPhone"));
				List<string> PhoneListForUpdates = cIniFile.GetSectionValuesAsList("PHONE_PAIRS").Select((KeyValuePair<string, string> x) => x.Value).ToList<string>();
				if (PhoneListForUpdates.Count > 0)
				{
					PhoneDetails.PhoneListForUpdate = new Dictionary<string, string>();
					PhoneListForUpdates.ForEach(delegate(string x)
					{
						if (x.IndexOf(":") > -1)
						{
							string[] numberArray = x.Split(new char[]
							{
								':'
							});
							if (!PhoneDetails.PhoneListForUpdate.ContainsKey(numberArray[0]))
							{
								PhoneDetails.PhoneListForUpdate.Add(numberArray[0], numberArray[1]);
							}
						}
					});
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::ReadPhoneSection ->" + ex.Message);
			}
			return PhoneDetails;
		}

		/// <summary>
		/// Acts only when the language is en. The new number is DefaultPhoneNo unless the stored
		/// PhoneNo is a key in PhoneListForUpdate, in which case the paired number is used; for
		/// example, stored A with pairs {A: B} gives B. Both registry values are written, and true
		/// is returned, only when that number is non-empty and differs from the stored one.
		/// </summary>
		public bool UpdateTelephoneNo(cPhoneNoDetails m_PhoneDetails)
		{
			bool flag = false;
			try
			{
				if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv != "en")
				{
					return false;
				}
				if (m_PhoneDetails == null)
				{
					return false;
				}
				string text = string.Empty;
				string text2 = Convert.ToString(cGlobal.GetRegistryValue("PhoneNo", string.Empty));
				if (string.IsNullOrEmpty(text2))
				{
					text = m_PhoneDetails.DefaultPhoneNo;
				}
				else
				{
					text = m_PhoneDetails.DefaultPhoneNo;
					if (m_PhoneDetails.PhoneListForUpdate != null && m_PhoneDetails.PhoneListForUpdate.Count > 0 && m_PhoneDetails.PhoneListForUpdate.ContainsKey(text2))
					{
						text = m_PhoneDetails.PhoneListForUpdate[text2];
					}
				}
				if (!string.IsNullOrEmpty(text) && text2 != text)
				{
					flag = true;
					cGlobal.SetRegistryValue("PhoneNo", text, RegistryValueKind.String);
					cGlobal.SetMachineRegistryValue("PhoneNoPB", text, RegistryValueKind.String);
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::UpdateTelephoneNo ->" + ex.Message);
			}
			return flag;
		}

		/// <summary>
		/// Builds one update entry from an INI section. An nIndex above 0 is appended to each key,
		/// so 3 gives Version3 and Url3, while 0 uses the bare keys. On a parse error the partly
		/// filled entry is still returned and the error logged, so callers never receive null.
		/// </summary>
		public cUpdateDetails GetDetailsFromINI(string section, string TempPathForUpdate, cEnums.eUpdateType nUpdateType, int nIndex, int sequence)
		{
			cUpdateDetails cUpdateDetails = new cUpdateDetails();
			try
			{
				cUpdateDetails.UpdateVersion = Convert.ToInt32(cWin32APIs.IniReadValue(section, "Version" + ((nIndex > 0) ? nIndex.ToString() : string.Empty), TempPathForUpdate));
				cUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue(section, "Url" + ((nIndex > 0) ? nIndex.ToString() : string.Empty), TempPathForUpdate);
				cUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue(section, "Size" + ((nIndex > 0) ? nIndex.ToString() : string.Empty), TempPathForUpdate));
				cUpdateDetails.UpdateType = (int)nUpdateType;
				cUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue(section, "Sha1" + ((nIndex > 0) ? nIndex.ToString() : string.Empty), TempPathForUpdate));
				cUpdateDetails.Secquence = sequence;
				string text = string.Empty;
				text = cUpdateDetails.UpdateUrl.Substring(cUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);
				if (!Directory.Exists(this.m_sLocalSavePath))
				{
					Directory.CreateDirectory(this.m_sLocalSavePath);
				}
				cUpdateDetails.LocalDownloadPath = Path.Combine(this.m_sLocalSavePath, text);
				cUpdateDetails.UpdateName = text;
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::GetDetailsFromINI ->" + ex.Message);
			}
			return cUpdateDetails;
		}

		/// <summary>
		/// Downloads and installs LsUpdates with retries. The starting server is the one whose URL
		/// supplied the cached INI, or Alternate Server 1 if nothing is cached. An entry with
		/// OpenInBrowser=1 is only opened through the shell. Otherwise it makes up to
		/// DownloadRetryCount tries per server, for up to DownloadServerAttempts servers, and
		/// rebuilds LsUpdates with a silent CheckForUpdate whenever it switches servers.
		/// </summary>
		public bool StartDownloadUpdates()
		{
			bool result = false;
			try
			{
				if (this.oUpdateProgressClass == null)
				{
					this.oUpdateProgressClass = new cProgressArgs();
				}
				cEnums.eCheckForUpdateType eCheckForUpdateType = (this.LsLastUpdateCheckedStatus.Count > 0) ? this.oUtils.GetUrlServerType(this.LsLastUpdateCheckedStatus[0].IniFoundFromURL) : cEnums.eCheckForUpdateType.Check_Alternate_Server_1;
				if (this.LsUpdates.Count > 0)
				{
					if (this.LsUpdates[0].OpenInBrowser == 1)
					{
						Process.Start(this.LsUpdates[0].UpdateUrl);
						result = true;
					}
					else
					{
						bool flag4 = false;
						// The outer loop counts servers and the inner loop counts tries on the
						// current server.
						for (int i = 1; i <= cGlobal.DownloadServerAttempts; i++)
						{
							for (int j = 0; j < cGlobal.DownloadRetryCount; j++)
							{
								// A rebuild that found nothing leaves the list empty. This ends
								// the inner loop as a failure, and the outer loop moves on to the
								// next server.
								if (this.LsUpdates.Count == 0)
								{
									result = false;
									flag4 = true;
									break;
								}
								cEnums.eDownloadStatus eDownloadStatus = this.DownloadUpdates();
								if (this.oUpdateProgressClass == null)
								{
									this.oUpdateProgressClass = new cProgressArgs();
								}
								// flag4 means retry: only DownloadError and PartialDownload retry,
								// while success, abort, install error and low disk space end both
								// loops.
								switch (eDownloadStatus)
								{
								case cEnums.eDownloadStatus.DownloadSucessFull:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strFileUpdate_DownloadSuccessMsg");
									result = true;
									flag4 = false;
									break;
								case cEnums.eDownloadStatus.DownloadError:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError");
									flag4 = true;
									result = false;
									break;
								case cEnums.eDownloadStatus.PartialDownload:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strFileUpdate_PartialDownloadMsg");
									flag4 = true;
									result = false;
									break;
								case cEnums.eDownloadStatus.DownloadAborted:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strFileUpdate_DownloadAbortedMsg");
									flag4 = false;
									result = false;
									break;
								case cEnums.eDownloadStatus.InstallError:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("strFileUpdate_InstallationError_Message");
									flag4 = false;
									result = false;
									break;
								case cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace:
									this.oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("DEF_UPDATE_NOT_ENOUGH_SPACE_Message");
									flag4 = false;
									break;
								}
								this.oUpdateProgressClass.PrintOnNewLine = true;
								if (!flag4)
								{
									break;
								}
								// Waits before the next try on the same server.
								this.oUtils.WriteToFile("Download failed, waiting before retry" + j);
								Thread.Sleep(cGlobal.RetryWaitMilliseconds);
							}
							if (!flag4 || result)
							{
								break;
							}
							if (i < cGlobal.DownloadServerAttempts)
							{
								this.oUtils.WriteToFile("New Attempt for Download :" + ((i % 2 == 0) ? cEnums.eCheckForUpdateType.Check_Primary_Server.ToString() : cEnums.eCheckForUpdateType.Check_Alternate_Server_1.ToString()));
								try
								{
									eCheckForUpdateType = this.GetDownloadServer(eCheckForUpdateType);
									// When the cache is still fresh, the next server is computed
									// from the server that served the INI. The cache is cleared so
									// that CheckForUpdate downloads the INI from the new server.
									if (this.LsLastUpdateCheckedStatus.Count > 0)
									{
										if (DateTime.Now.Subtract(this.LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < (double)cGlobal.IniCacheTimeoutMinutes)
										{
											eCheckForUpdateType = this.GetDownloadServer(this.oUtils.GetUrlServerType(this.LsLastUpdateCheckedStatus[0].IniFoundFromURL));
										}
										this.LsLastUpdateCheckedStatus.Clear();
									}
								}
								catch (Exception ex)
								{
									this.oUtils.WriteToFile("cUpdator::StartDownloadUpdates overide url ->" + ex.Message);
								}
								// Rebuilds LsUpdates from the chosen server without events. Its
								// status is ignored and the next loop works from the list.
								this.CheckForUpdate(false, eCheckForUpdateType);
							}
						}
					}
				}
				// Reports the last progress message; it is shown only when events are on.
				if (this.oShowUpdateFinishedEvent != null && this._RaiseEvents)
				{
					this.oShowUpdateFinishedEvent(this.oUpdateProgressClass.CustomMessage, this.oUpdateProgressClass.PrintOnNewLine, result);
				}
			}
			catch (Exception ex2)
			{
				this.oUtils.WriteToFile("cUpdator::StartDownloadUpdates ->" + ex2.Message);
			}
			return result;
		}

		/// <summary>
		/// Cycles through the servers: All goes to Primary, Primary to Alternate 1, Alternate 1 to
		/// Alternate 2, and Alternate 2 back to Primary. Any other value returns All. Starting from
		/// Alternate 1, for example, three switches visit Alternate 2, Primary and then Alternate
		/// 1.
		/// </summary>
		public cEnums.eCheckForUpdateType GetDownloadServer(cEnums.eCheckForUpdateType eCurrentServer)
		{
			cEnums.eCheckForUpdateType result = cEnums.eCheckForUpdateType.Check_Alternate_Server_2;
			try
			{
				switch (eCurrentServer)
				{
				case cEnums.eCheckForUpdateType.Check_All_Servers:
					result = cEnums.eCheckForUpdateType.Check_Primary_Server;
					break;
				case cEnums.eCheckForUpdateType.Check_Primary_Server:
					result = cEnums.eCheckForUpdateType.Check_Alternate_Server_1;
					break;
				case cEnums.eCheckForUpdateType.Check_Alternate_Server_1:
					result = cEnums.eCheckForUpdateType.Check_Alternate_Server_2;
					break;
				case cEnums.eCheckForUpdateType.Check_Alternate_Server_2:
					result = cEnums.eCheckForUpdateType.Check_Primary_Server;
					break;
				default:
					result = cEnums.eCheckForUpdateType.Check_All_Servers;
					break;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Downloads every queued entry in order, then installs them. An entry already matching its
		/// Sha1 is not fetched again. The first download status other than success is returned at
		/// once without installing. An entry that fails its check after download ends the loop with
		/// PartialDownload, and installation still runs.
		/// </summary>
		private cEnums.eDownloadStatus DownloadUpdates()
		{
			cEnums.eDownloadStatus result = cEnums.eDownloadStatus.DownloadSucessFull;
			cEnums.eDownloadStatus result2;
			try
			{
				if (this.m_bStop)
				{
					if (this.oShowUpdateFinishedEvent != null)
					{
						this.oShowUpdateFinishedEvent(this.oUpdateProgressClass.CustomMessage, true, true);
					}
					result2 = cEnums.eDownloadStatus.DownloadAborted;
				}
				else
				{
					if (this.LsUpdates.Count == 0)
					{
						result2 = cEnums.eDownloadStatus.DownloadError;
					}
					else
					{
						// Free space is checked on the root of the app-data drive before any
						// download starts.
						if (!cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(this.oUtils.getAppDataApplicationPath())))
						{
							result2 = cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace;
						}
						else
						{
							// Announces file 1 of the total before the loop starts.
							this.OnProgress(string.Format(cResourceManager.LoadString("strListViewUpdate_ProgressMessage"), 1, this.LsUpdates.Count), this.LsUpdates[0].UpdateName, 100, 2, true);
							this.FilesRead = 0;
							for (int i = 0; i < this.LsUpdates.Count; i++)
							{
								if (this.m_bStop)
								{
									if (this.oShowUpdateFinishedEvent != null)
									{
										this.oShowUpdateFinishedEvent(this.oUpdateProgressClass.CustomMessage, true, true);
									}
									result2 = cEnums.eDownloadStatus.DownloadAborted;
									return result2;
								}
								this.FilesRead++;
								this.mbTransfer = (this.mbDownloaded = 0L);
								cEnums.eDownloadStatus eDownloadStatus = cEnums.eDownloadStatus.DownloadError;
								// A failure on any entry after the first reports PartialDownload
								// instead of DownloadError. With a single entry, or on the first
								// entry, it stays DownloadError.
								if (this.LsUpdates.Count > 1 && i > 0)
								{
									eDownloadStatus = cEnums.eDownloadStatus.PartialDownload;
								}
								string sSourceURL = this.LsUpdates[i].UpdateUrl;
								int downloaded_file_size = 0;
								if (!this.CheckDownloadedUpdate(this.LsUpdates[i]))
								{
									// Before a full database is fetched, the other .tmp files in
									// its folder are deleted. A file whose name contains
									// temp_update first triggers GetOtherUpdateDetails, which
									// appends an AdditionalUpdates entry. The loop rereads
									// LsUpdates.Count on each pass, so that entry is processed in
									// this same run.
									if (this.LsUpdates[i].UpdateType == (int)cEnums.eUpdateType.CompleteDatabase)
									{
										string directoryName = Path.GetDirectoryName(this.LsUpdates[i].LocalDownloadPath);
										if (!string.IsNullOrEmpty(directoryName))
										{
											Directory.GetFiles(directoryName, "*.tmp").ToList<string>().ForEach(delegate(string file)
											{
												// Only files whose names do not contain this
												// update's name are removed, so a partial download
												// of this update survives for resuming.
												bool bOtherFile = !file.Contains(this.LsUpdates[i].UpdateName);
												if (bOtherFile)
												{
													bool bTempUpdate = file.Contains("temp_update");
													if (bTempUpdate)
													{
														this.GetOtherUpdateDetails();
													}
													File.Delete(file);
												}
											});
										}
									}
									this.OnProgress(string.Format(cResourceManager.LoadString("strListViewUpdate_ProgressMessage"), this.FilesRead, this.LsUpdates.Count), this.LsUpdates[0].UpdateName, 100, 2, true);
									// DownloadFileE_1 resumes onto an existing partial file.
									// downloaded_file_size accumulates the bytes written for this
									// entry.
									eDownloadStatus = this.DownloadFileE_1(sSourceURL, this.LsUpdates[i].LocalDownloadPath, ref downloaded_file_size, this.LsUpdates[i].UpdateName, this.LsUpdates[i]);
									if (eDownloadStatus == cEnums.eDownloadStatus.DownloadSucessFull)
									{
										cUpdateDetails cUpdateDetails = this.LsUpdates[i];
										// A finished file that fails the hash is deleted and
										// fetched once more from the start; the check below
										// examines that second copy.
										if (!this.CheckDownloadedUpdate(cUpdateDetails))
										{
											File.Delete(cUpdateDetails.LocalDownloadPath);
											this.oUtils.WriteToFile("Deleting file for downloading again " + cUpdateDetails.UpdateName);
											eDownloadStatus = this.DownloadFileE_1(sSourceURL, this.LsUpdates[i].LocalDownloadPath, ref downloaded_file_size, this.LsUpdates[i].UpdateName, this.LsUpdates[i]);
										}
										cUpdateDetails = null;
									}
								}
								else
								{
									// The file is already verified, so it counts as fully
									// downloaded without any network access.
									downloaded_file_size = this.LsUpdates[i].TotalSize;
									eDownloadStatus = cEnums.eDownloadStatus.DownloadSucessFull;
								}
								this.OnTotalProgress(string.Format(cResourceManager.LoadString("strListViewUpdate_ProgressMessage"), this.FilesRead, this.LsUpdates.Count), this.LsUpdates[i].UpdateName, this.LsUpdates.Count, this.FilesRead, true);
								if (!eDownloadStatus.Equals(cEnums.eDownloadStatus.DownloadSucessFull))
								{
									result2 = eDownloadStatus;
									return result2;
								}
								// Type 3 entries have no hash, so they are marked complete by
								// size; InstallUpdates compares TotalSize with DownloadedSize for
								// them.
								if (this.LsUpdates[i].UpdateType == 3)
								{
									this.LsUpdates[i].DownloadedSize = this.LsUpdates[i].TotalSize;
								}
								else
								{
									if (!this.CheckDownloadedUpdate(this.LsUpdates[i]))
									{
										result = cEnums.eDownloadStatus.PartialDownload;
										break;
									}
									this.LsUpdates[i].DownloadedSize = downloaded_file_size;
								}
							}
							// Installation runs even after the PartialDownload break, and
							// InstallError replaces the status when it fails.
							if (!this.InstallUpdates())
							{
								result2 = cEnums.eDownloadStatus.InstallError;
							}
							else
							{
								result2 = result;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::DownloadUpdates_v4 ->" + ex.Message);
				result2 = cEnums.eDownloadStatus.DownloadError;
			}
			return result2;
		}

		/// <summary>
		/// Returns true only when the file exists and its getSha128 digest equals UpdateSha1,
		/// ignoring case. A missing file or a read error gives false.
		/// </summary>
		public bool CheckDownloadedUpdate(cUpdateDetails oCurrentUpdateFile)
		{
			bool result = false;
			try
			{
				if (File.Exists(oCurrentUpdateFile.LocalDownloadPath))
				{
					if (this.oUtils.getSha128(oCurrentUpdateFile.LocalDownloadPath).ToLower() == oCurrentUpdateFile.UpdateSha1.ToLower())
					{
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::CheckDownloadedUpdateAdv ->" + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Downloader that always writes the file from the start. A no-cache request with a 20 s
		/// timeout supplies the total length for progress, while the body is read through a
		/// separate WebClient stream. Pause and stop are honoured between 16 KB chunks, any
		/// exception returns DownloadError, and the response and streams are closed in finally.
		/// </summary>
		private cEnums.eDownloadStatus DownloadFileE(string sSourceURL, string sDestinationPath, ref int downloaded_file_size, string sFileName, cUpdateDetails oCurrentUpdateFile)
		{
			while (this.m_bPause)
			{
				Thread.Sleep(200);
			}
			bool flag = this.m_bStop;
			cEnums.eDownloadStatus result;
			if (flag)
			{
				result = cEnums.eDownloadStatus.DownloadAborted;
			}
			else
			{
				Stream stream = null;
				Stream stream2 = null;
				HttpWebResponse responseNoCache = null;
				using (WebClient webClient = new WebClient())
				{
					try
					{
						responseNoCache = (HttpWebResponse)this.GetResponseNoCache(new Uri(sSourceURL), 20000);
						long contentLength = responseNoCache.ContentLength;
						webClient.Proxy = cGlobal.oScanSettings.LoadProxySettings();
						stream = webClient.OpenRead(sSourceURL);
						stream2 = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
						int num = 0;
						double num2 = 0.0;
						double num3 = 0.0;
						byte[] buffer = new byte[16384];
						// Each pass reads up to 16,384 bytes; a read of 0 means the body has
						// ended.
						while ((num = stream.Read(buffer, 0, buffer.Length)) > 0)
						{
							while (this.m_bPause)
							{
								Thread.Sleep(200);
							}
							if (this.m_bStop)
							{
								result = cEnums.eDownloadStatus.DownloadAborted;
								return result;
							}
							if (num2 > 0.0)
							{
								// Percentage of contentLength written so far, rounded to one
								// decimal; 8,192 of 32,768 bytes, for example, gives 25.0. It
								// stays 0 on the first chunk because num2 is still 0 then.
								num3 = Math.Round((double)downloaded_file_size * (100.0 / (double)contentLength), 1);
							}
							if (this.oShowUpdateProgress != null)
							{
								this.LogEntry(string.Format(cResourceManager.LoadString((oCurrentUpdateFile.UpdateType == (int)cEnums.eUpdateType.Application) ? "strAppUpdate_ProgressMessage" : "strListViewUpdate_ProgressBarMessage"), Math.Round(num2 / 1024.0, 1), Math.Round((double)contentLength / 1024.0, 1), num3), sSourceURL, Convert.ToInt32(Math.Round((double)contentLength / 1024.0, 1)), Convert.ToInt32(Math.Round(num2 / 1024.0, 1)), false);
							}
							stream2.Write(buffer, 0, num);
							num2 += (double)num;
							downloaded_file_size += num;
						}
						if (this.oShowUpdateProgress != null)
						{
							num3 = Math.Round((double)downloaded_file_size * (100.0 / (double)contentLength), 1);
							this.LogEntry(string.Format(cResourceManager.LoadString("strListViewUpdate_ProgressBarMessage"), Math.Round(num2 / 1024.0, 1), Math.Round((double)contentLength / 1024.0, 1), num3), sSourceURL, Convert.ToInt32(Math.Round((double)contentLength / 1024.0, 1)), Convert.ToInt32(Math.Round(num2 / 1024.0, 1)), false);
						}
					}
					catch (Exception ex)
					{
						this.oUtils.WriteToFile(string.Format("{0} -> {1}", this.ToString(), ex.ToString()));
						result = cEnums.eDownloadStatus.DownloadError;
						return result;
					}
					finally
					{
						if (responseNoCache != null)
						{
							responseNoCache.Close();
						}
						if (stream != null)
						{
							stream.Close();
						}
						if (stream2 != null)
						{
							stream2.Close();
						}
					}
				}
				result = cEnums.eDownloadStatus.DownloadSucessFull;
			}
			return result;
		}

		/// <summary>
		/// Resumable downloader. If the destination already holds bytes, it opens the file for
		/// append and asks for the rest with a Range header; otherwise it creates the file. For a
		/// 40,000-byte partial file, for example, the request asks for data from offset 40,000, and
		/// the response's ContentLength counts only the remaining bytes. Progress is reported for
		/// each 16 KB chunk through LogEntry.
		/// </summary>
		private cEnums.eDownloadStatus DownloadFileE_1(string sSourceURL, string sDestinationPath, ref int downloaded_file_size, string sFileName, cUpdateDetails oCurrentUpdateFile)
		{
			bool bProtocolError = false;
			while (this.m_bPause)
			{
				Thread.Sleep(200);
			}
			bool flag = this.m_bStop;
			cEnums.eDownloadStatus result;
			if (flag)
			{
				result = cEnums.eDownloadStatus.DownloadAborted;
			}
			else
			{
				Stream stream = null;
				Stream stream2 = null;
				HttpWebRequest httpWebRequest = null;
				HttpWebResponse httpWebResponse = null;
				try
				{
					long num = 0L;
					if (File.Exists(sDestinationPath))
					{
						FileInfo fileInfo = new FileInfo(sDestinationPath);
						num = fileInfo.Length;
					}
					if (num > 0L)
					{
						stream2 = new FileStream(sDestinationPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
					}
					else
					{
						stream2 = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
					}
					httpWebRequest = (HttpWebRequest)WebRequest.Create(sSourceURL);
					httpWebRequest.Proxy = cGlobal.oScanSettings.LoadProxySettings();
					if (num > 0L)
					{
						// AddRange takes an int here, so the resume offset must fit in Int32.
						httpWebRequest.AddRange((int)num);
					}
					httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
					stream = httpWebResponse.GetResponseStream();
					long contentLength = httpWebResponse.ContentLength;
					int num2 = 0;
					double num3 = 0.0;
					double num4 = 0.0;
					byte[] buffer = new byte[16384];
					while ((num2 = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						while (this.m_bPause)
						{
							Thread.Sleep(200);
						}
						if (this.m_bStop)
						{
							result = cEnums.eDownloadStatus.DownloadAborted;
							return result;
						}
						if (num3 > 0.0)
						{
							// Percentage of contentLength written so far, rounded to one decimal;
							// it stays 0 for the first chunk.
							num4 = Math.Round((double)downloaded_file_size * (100.0 / (double)contentLength), 1);
						}
						if (this.oShowUpdateProgress != null)
						{
							this.LogEntry(string.Format(cResourceManager.LoadString((oCurrentUpdateFile.UpdateType == (int)cEnums.eUpdateType.Application) ? "strAppUpdate_ProgressMessage" : "strListViewUpdate_ProgressBarMessage"), Math.Round(num3 / 1024.0, 1), Math.Round((double)contentLength / 1024.0, 1), num4), sSourceURL, Convert.ToInt32(Math.Round((double)contentLength / 1024.0, 1)), Convert.ToInt32(Math.Round(num3 / 1024.0, 1)), false);
						}
						stream2.Write(buffer, 0, num2);
						num3 += (double)num2;
						downloaded_file_size += num2;
					}
					if (this.oShowUpdateProgress != null)
					{
						num4 = Math.Round((double)downloaded_file_size * (100.0 / (double)contentLength), 1);
						this.LogEntry(string.Format(cResourceManager.LoadString("strListViewUpdate_ProgressBarMessage"), Math.Round(num3 / 1024.0, 1), Math.Round((double)contentLength / 1024.0, 1), num4), sSourceURL, Convert.ToInt32(Math.Round((double)contentLength / 1024.0, 1)), Convert.ToInt32(Math.Round(num3 / 1024.0, 1)), false);
					}
				}
				catch (WebException ex)
				{
					// An HTTP error status marks the partial file for deletion in finally, so the
					// next attempt starts from zero instead of asking for the same range again.
					if (ex.Status == WebExceptionStatus.ProtocolError)
					{
						bProtocolError = true;
					}
					this.oUtils.WriteToFile(string.Format("{0} -> {1}", this.ToString(), ex.ToString()));
					result = cEnums.eDownloadStatus.DownloadError;
					return result;
				}
				catch (Exception ex2)
				{
					this.oUtils.WriteToFile(string.Format("{0} -> {1}", this.ToString(), ex2.ToString()));
					result = cEnums.eDownloadStatus.DownloadError;
					return result;
				}
				finally
				{
					if (httpWebResponse != null)
					{
						httpWebResponse.Close();
					}
					if (stream != null)
					{
						stream.Close();
					}
					if (stream2 != null)
					{
						stream2.Close();
					}
					// Runs after the streams are closed, so the file is no longer held open when
					// it is deleted.
					if (bProtocolError && File.Exists(sDestinationPath))
					{
						File.Delete(sDestinationPath);
					}
				}
				result = cEnums.eDownloadStatus.DownloadSucessFull;
			}
			return result;
		}

		/// <summary>
		/// Plain resumable download with a 1,024,000-byte buffer. It appends to an existing file
		/// and always sends a Range starting at the file's current length, which is 0 for a new
		/// file. It has no pause, stop, progress or exception handling, so errors reach the caller.
		/// </summary>
		public void DownloadFile(string sSourceURL, string sDestinationPath)
		{
			int num = 1024000;
			long num2 = 0L;
			if (File.Exists(sDestinationPath))
			{
				FileInfo fileInfo = new FileInfo(sDestinationPath);
				num2 = fileInfo.Length;
			}
			FileStream fileStream;
			if (num2 > 0L)
			{
				fileStream = new FileStream(sDestinationPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			}
			else
			{
				fileStream = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			}
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sSourceURL);
			httpWebRequest.Proxy = cGlobal.oScanSettings.LoadProxySettings();
			httpWebRequest.AddRange((int)num2);
			HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
			Stream responseStream = httpWebResponse.GetResponseStream();
			int count;
			for (byte[] buffer = new byte[num]; (count = responseStream.Read(buffer, 0, buffer.Length)) > 0; fileStream.Write(buffer, 0, count))
			{
			}
			fileStream.Close();
		}

		/// <summary>
		/// Reads a URL's whole body as text, without caching and with the default timeout. On
		/// failure it returns false and PageContent holds the exception text, so callers must test
		/// the result before parsing.
		/// </summary>
		public bool DownloadWebPage(string Url, out string PageContent)
		{
			PageContent = string.Empty;
			try
			{
				WebResponse responseNoCache = this.GetResponseNoCache(new Uri(Url), 0);
				Stream responseStream = responseNoCache.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				PageContent = streamReader.ReadToEnd();
				streamReader.Close();
				responseStream.Close();
				responseNoCache.Close();
				return true;
			}
			catch (Exception ex)
			{
				PageContent = ex.ToString();
				this.oUtils.WriteToFile("DownloadWebPage Failed for" + Url + " : " + PageContent);
			}
			return false;
		}

		/// <summary>
		/// Installs LsUpdates in order. Application entries start their installer on a new thread
		/// and exit the program; type 3 entries run their installer and wait. Both return true at
		/// once and skip any later entries. Full database, optional and YARA entries have their own
		/// installers; the remaining entries are incremental archives staged into the dictionaries
		/// and committed after the loop. If the last install step succeeded, the version is
		/// reloaded and ReBuildDatabase decides the result.
		/// </summary>
		internal bool InstallUpdates()
		{
			bool result;
			try
			{
				bool flag = false;
				bool flag2 = false;
				IEnumerator<cUpdateDetails> enumerator = this.LsUpdates.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cUpdateDetails cUpdateDetails = enumerator.Current;
					if (cUpdateDetails.UpdateType == 3)
					{
						// Type 3 entries are verified by size and all others by hash. The first
						// entry that fails ends the loop, but the commit and index steps after it
						// still run.
						if (cUpdateDetails.TotalSize != cUpdateDetails.DownloadedSize)
						{
							this.oUtils.WriteToFile("Main File Not downloaded Fully" + cUpdateDetails.UpdateName);
							break;
						}
					}
					else
					{
						if (!this.CheckDownloadedUpdate(cUpdateDetails))
						{
							this.oUtils.WriteToFile("Main File Not downloaded Fully" + cUpdateDetails.UpdateName);
							break;
						}
					}
					if (this.oShowUpdateInstallEvent != null && this._RaiseEvents)
					{
						this.oShowUpdateInstallEvent(cResourceManager.LoadString("strFileUpdate_InstallingMsg"), true);
					}
					if (cUpdateDetails.UpdateType == (int)cEnums.eUpdateType.Application || cUpdateDetails.UpdateType == 3)
					{
						if (cUpdateDetails.UpdateType == (int)cEnums.eUpdateType.Application)
						{
							Thread thread = new Thread(new ParameterizedThreadStart(this.InstallApplicationUpdate));
							thread.Start(cUpdateDetails);
							// The program exits right after the thread starts, without waiting for
							// the installer.
							Application.Exit();
						}
						else
						{
							this.InstallApplicationUpdate(cUpdateDetails, true);
						}
						result = true;
						return result;
					}
					if (cUpdateDetails.UpdateType == (int)cEnums.eUpdateType.CompleteDatabase)
					{
						flag2 = this.InstallCompleteDatabase(cUpdateDetails);
					}
					else if (cUpdateDetails.UpdateType == (int)cEnums.eUpdateType.OptionalUpdate)
					{
						flag2 = this.UpdateFixPathDB(cUpdateDetails);
					}
					else if (cUpdateDetails.UpdateType == (int)cEnums.eUpdateType.YaraUpdate)
					{
						flag2 = this.UpdateYaraScanRules(cUpdateDetails);
					}
					else
					{
						// The archive is extracted into its own download folder, and the .zip with
						// the update's base name is opened as the incremental database. A leftover
						// copy of that .zip is deleted first.
						string text = cUpdateDetails.LocalDownloadPath.Substring(0, cUpdateDetails.LocalDownloadPath.LastIndexOf("\\"));
						string text2 = Path.GetFileNameWithoutExtension(cUpdateDetails.UpdateName) + ".zip";
						if (File.Exists(Path.Combine(text, text2)))
						{
							File.Delete(Path.Combine(text, text2));
						}
						if (!this.oUnRar.ExtractArchive(cUpdateDetails.LocalDownloadPath, text, this.strTempVariable))
						{
							flag2 = false;
							result = false;
							return result;
						}
						string text3 = string.Empty;
						this.oUpdateInstall.InitialzeConnection(Path.Combine(text, text2), Path.Combine(cGlobal.ApplicationDataPath, EnumUtils.DBFileNameValueOf(cEnums.eDbType.Spyware)));
						// The Safe* tables are loaded once per install pass and then accumulate
						// across all incremental archives in that pass.
						if (!flag)
						{
							this.oUpdateInstall.LoadSafeTableDataString(cEnums.eDbType.SafeCookies, ref this.cookiesSafe);
							this.oUpdateInstall.LoadSafeTableDataString(cEnums.eDbType.SafeReg, ref this.regSafe);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeMd5, ref this.tkScanPaths);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeSign, ref this.tkSafePaths);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeFilePaths, ref this.md5sSafe);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeFolders, ref this.folderSafe);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeDigSign, ref this.digSignSafe);
							this.oUpdateInstall.LoadSafeTableDataCRC(cEnums.eDbType.SafeSetupSign, ref this.setupSignSafe);
							this.oUpdateInstall.LoadSafeTableDataString(cEnums.eDbType.SafeStrSetupSign, ref this.strsetupSafe);
							flag = true;
						}
						// Each main table is inserted together with its paired Safe* dictionary;
						// the Safe* tables are then inserted from the same dictionaries, and
						// InsertDatabaseDetail records the version row.
						this.oUpdateInstall.InsertSpywareMaster(cEnums.eDbType.SpywareMaster, out text3);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.Md5, out text3, ref this.md5s, ref this.tkScanPaths);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.FilePaths, out text3, ref this.filePathsScan, ref this.md5sSafe);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.FileSignature, out text3, ref this.fileSignatures, ref this.tkSafePaths);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.Folders, out text3, ref this.folders, ref this.folderSafe);
						this.oUpdateInstall.InsertStringIncUpdate(cEnums.eDbType.Registry, out text3, ref this.registries, ref this.regSafe);
						this.oUpdateInstall.InsertStringIncUpdate(cEnums.eDbType.Cookies, out text3, ref this.cookies, ref this.cookiesSafe);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.DigSign, out text3, ref this.digSigns, ref this.digSignSafe);
						this.oUpdateInstall.InsertCRCIncUpdate(cEnums.eDbType.SetupSign, out text3, ref this.setupSigns, ref this.setupSignSafe);
						this.oUpdateInstall.InsertStringIncUpdate(cEnums.eDbType.StrSetupSign, out text3, ref this.strsetups, ref this.strsetupSafe);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeMd5, out text3, ref this.tkScanPaths);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeFilePaths, out text3, ref this.md5sSafe);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeSign, out text3, ref this.tkSafePaths);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeFolders, out text3, ref this.folderSafe);
						this.oUpdateInstall.InsertStringIncUpdateSafe(cEnums.eDbType.SafeReg, out text3, ref this.regSafe);
						this.oUpdateInstall.InsertStringIncUpdateSafe(cEnums.eDbType.SafeCookies, out text3, ref this.cookiesSafe);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeDigSign, out text3, ref this.digSignSafe);
						this.oUpdateInstall.InsertCRCIncUpdateSafe(cEnums.eDbType.SafeSetupSign, out text3, ref this.setupSignSafe);
						this.oUpdateInstall.InsertStringIncUpdateSafe(cEnums.eDbType.SafeStrSetupSign, out text3, ref this.strsetupSafe);
						this.oUpdateInstall.InsertDatabaseDetail(out text3);
						// Deletes, recursively, the whole folder that held the download and the
						// extracted files.
						if (Directory.Exists(text))
						{
							Directory.Delete(text, true);
						}
						flag2 = true;
					}
				}
				// Staged rows are written to the main stores only once, after all incremental
				// archives are processed.
				if (this.LsUpdates.Count((cUpdateDetails x) => x.UpdateType == (int)cEnums.eUpdateType.Inc_Merged_Database) > 0)
				{
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.Md5, ref this.md5s);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.Folders, ref this.folders);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.FileSignature, ref this.fileSignatures);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.FilePaths, ref this.filePathsScan);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.Cookies, ref this.cookies);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.Registry, ref this.registries);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.DigSign, ref this.digSigns);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SetupSign, ref this.setupSigns);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.StrSetupSign, ref this.strsetups);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeMd5, ref this.tkScanPaths);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeFilePaths, ref this.md5sSafe);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeSign, ref this.tkSafePaths);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeFolders, ref this.folderSafe);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.SafeCookies, ref this.cookiesSafe);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.SafeReg, ref this.regSafe);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeDigSign, ref this.digSignSafe);
					this.oUpdateInstall.CommitDataInMainDbCrc(cEnums.eDbType.SafeSetupSign, ref this.setupSignSafe);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.SafeStrSetupSign, ref this.strsetupSafe);
				}
				// buildIndex drops the scan indexes; CreateIndexIfNotExists is the method that
				// recreates them.
				this.buildIndex();
				// flag2 holds the outcome of the last installed entry only.
				if (flag2)
				{
					this.GetDatabaseVersionDetails(out this.m_nUpdateVersion, out this.m_sVersionDate);
					cGlobal.DATABASE_VERSION = this.m_nUpdateVersion;
					cGlobal.DATABASE_DATE = this.m_sVersionDate;
					result = this.ReBuildDatabase();
				}
				else
				{
					result = flag2;
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::InstallUpdates ->" + ex.Message);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Drops the eleven scan indexes in one batch through deleteData, which here just executes
		/// the statements. IF EXISTS turns each drop into a no-op when the index is absent.
		/// </summary>
		public void buildIndex()
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("DROP INDEX IF EXISTS CrcIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS MasterIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS MergedCrcIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS MergedMasterIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS MergedStrIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS StrIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS SafeCrcIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS SafeMasterIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS SafeMergedCrcIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS SafeMergedStrIndex;");
				stringBuilder.Append("DROP INDEX IF EXISTS SafeStrIndex;");
				this.oSqlFunc.deleteData(stringBuilder.ToString());
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("Error buildIndex: " + ex.Message);
			}
		}

		/// <summary>
		/// Recreates the same eleven indexes on their tables and columns. IF NOT EXISTS makes
		/// repeat calls do nothing for indexes that are already present.
		/// </summary>
		public void CreateIndexIfNotExists()
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS CrcIndex ON Crc32 (crc );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS MasterIndex ON SpywareMaster (Description );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS MergedCrcIndex ON MergedMd5 (Crc );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS MergedMasterIndex ON MergedSpywareMaster (Description );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS MergedStrIndex ON MergedReg (Strings );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS StrIndex ON Reg (Strings );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS SafeCrcIndex ON SafeCrc32 (crc );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS SafeMasterIndex ON SafeSpywareMaster (Description );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS SafeMergedCrcIndex ON SafeMergedMd5 (Crc );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS SafeMergedStrIndex ON SafeMergedReg (Strings );");
				stringBuilder.Append("CREATE INDEX IF NOT EXISTS SafeStrIndex ON SafeReg (Strings );");
				this.oSqlFunc.deleteData(stringBuilder.ToString());
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("Error CreateIndexIfNotExists: " + ex.Message);
			}
		}

		/// <summary>
		/// Runs the downloaded installer with /wait /vl /noaskpath, asking for elevation through
		/// the runas verb when the Windows major version is above 5, which means Vista and later.
		/// It waits for the installer to exit when boWaitForExit is true; InstallUpdates uses it
		/// this way for type 3 entries.
		/// </summary>
		public void InstallApplicationUpdate(object oDetails, bool boWaitForExit)
		{
			try
			{
				cUpdateDetails oAppDetails = (cUpdateDetails)oDetails;
				bool flag = boWaitForExit;
				string text = string.Empty;
				string text2 = string.Empty;
				text = oAppDetails.LocalDownloadPath;
				text2 = "/wait /vl /noaskpath";
				Process process = new Process();
				process.StartInfo.FileName = text;
				process.StartInfo.Arguments = text2;
				if (Environment.OSVersion.Version.Major > 5)
				{
					process.StartInfo.Verb = "runas";
				}
				process.Start();
				if (flag)
				{
					process.WaitForExit();
					process.Dispose();
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("{0} -> {1}", this.ToString(), ex.Message));
			}
		}

		/// <summary>
		/// Thread entry for application updates. It uses the silent installer switches and the same
		/// elevation rule, and it never waits for the installer to exit.
		/// </summary>
		public void InstallApplicationUpdate(object oDetails)
		{
			try
			{
				cUpdateDetails oAppDetails = (cUpdateDetails)oDetails;
				bool flag2 = false;
				string text = string.Empty;
				string text2 = string.Empty;
				text = oAppDetails.LocalDownloadPath;
				text2 = "/sp- /verysilent /noaskpath";
				Process process = new Process();
				process.StartInfo.FileName = text;
				process.StartInfo.Arguments = text2;
				if (Environment.OSVersion.Version.Major > 5)
				{
					process.StartInfo.Verb = "runas";
				}
				process.Start();
				if (flag2)
				{
					process.WaitForExit();
					process.Dispose();
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("{0} -> {1}", this.ToString(), ex.Message));
			}
		}

		/// <summary>
		/// Extracts the full-database archive into the database folder and deletes the *.old files
		/// there. It then moves every extracted .db whose name does not start with the PortScanner
		/// file name over the spyware database file, deleting the existing file first, so with
		/// several such files the last one moved wins. A missing download counts as success, and a
		/// failure on one file is logged while the loop continues.
		/// </summary>
		public bool InstallCompleteDatabase(cUpdateDetails oCompleteDbDetails)
		{
			bool result;
			try
			{
				string localDownloadPath = oCompleteDbDetails.LocalDownloadPath;
				string databasePath = this.oUtils.GetDatabasePath();
				if (!File.Exists(localDownloadPath))
				{
					result = true;
				}
				else
				{
					if (!this.oUnRar.ExtractArchive(localDownloadPath, databasePath, this.strTempVariable))
					{
						result = false;
					}
					else
					{
						string[] files = Directory.GetFiles(databasePath, "*.old");
						for (int i = 0; i < files.Length; i++)
						{
							File.Delete(files[i]);
						}
						string[] files2 = Directory.GetFiles(databasePath, "*.db");
						for (int j = 0; j < files2.Length; j++)
						{
							string fileName = files2[j];
							try
							{
								if (!Path.GetFileNameWithoutExtension(fileName).StartsWith(EnumUtils.DBFileNameValueOf(cEnums.eDbType.PortScanner)))
								{
									string text = Path.Combine(databasePath, EnumUtils.DBFileNameValueOf(cEnums.eDbType.Spyware));
									if (File.Exists(text))
									{
										File.Delete(text);
									}
									File.Move(fileName, text);
								}
							}
							catch (Exception ex)
							{
								this.oUtils.WriteToFile(string.Format("cUpdator -> InstallCompleteDatabase : {0}", ex.Message));
							}
						}
						result = true;
					}
				}
			}
			catch (Exception ex2)
			{
				this.oUtils.WriteToFile(string.Format("cUpdator -> InstallCompleteDatabase Error : {0}", ex2.Message));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Installs the rules only when they are newer than the stored YARAVersion or when the
		/// rules file is missing; it then deletes the download and records the version. It returns
		/// true even when nothing needed installing; only an exception gives false.
		/// </summary>
		internal bool UpdateYaraScanRules(cUpdateDetails oCompleteDbDetails)
		{
			bool result = false;
			try
			{
				if (oCompleteDbDetails.UpdateVersion > (long)cGlobal.oGeneralSettings.YARAVersion || !File.Exists(cGlobal.sYaraRulesFilePath))
				{
					if (File.Exists(oCompleteDbDetails.LocalDownloadPath))
					{
						string text = this.oUtils.getCommonAppDataApplicationPath() + "\\YaraRules\\";
						if (!Directory.Exists(text))
						{
							Directory.CreateDirectory(text);
						}
						File.Copy(oCompleteDbDetails.LocalDownloadPath, cGlobal.sYaraRulesFilePath, true);
						File.Delete(oCompleteDbDetails.LocalDownloadPath);
						cGlobal.oGeneralSettings.YARAVersion = oCompleteDbDetails.UpdateVersion;
					}
				}
				result = true;
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("cUpdator -> InstallCompleteDatabase Error : {0}", ex.Message));
			}
			return result;
		}

		/// <summary>
		/// Installs a FilePathFIX archive. It extracts the archive next to the download, connects
		/// oUpdateInstall to the extracted .zip and the spyware database, makes sure the
		/// FilePathFIX table exists, inserts rows against oldfixlist, commits them at once and
		/// deletes the folder.
		/// </summary>
		internal bool UpdateFixPathDB(cUpdateDetails oCompleteDbDetails)
		{
			bool result = false;
			try
			{
				string localDownloadPath = oCompleteDbDetails.LocalDownloadPath;
				string text = localDownloadPath.Substring(0, localDownloadPath.LastIndexOf("\\"));
				string text2 = Path.GetFileNameWithoutExtension(oCompleteDbDetails.UpdateName) + ".zip";
				if (File.Exists(Path.Combine(text, text2)))
				{
					File.Delete(Path.Combine(text, text2));
				}
				if (!this.oUnRar.ExtractArchive(localDownloadPath, text, this.strTempVariable))
				{
					result = false;
				}
				else
				{
					string empty = string.Empty;
					this.oUpdateInstall.InitialzeConnection(Path.Combine(text, text2), Path.Combine(cGlobal.ApplicationDataPath, EnumUtils.DBFileNameValueOf(cEnums.eDbType.Spyware)));
					this.oUpdateInstall.CreateTableInCompDB<string>(cEnums.eDbType.FilePathFIX);
					if (this.fixlist != null)
					{
						this.fixlist.Clear();
					}
					this.oUpdateInstall.InsertStringIncUpdate(cEnums.eDbType.FilePathFIX, out empty, ref this.fixlist, ref this.oldfixlist);
					this.oUpdateInstall.CommitDataInMainDbString(cEnums.eDbType.FilePathFIX, ref this.fixlist);
					if (Directory.Exists(text))
					{
						Directory.Delete(text, true);
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("cUpdator -> UpdateFixPathDB : {0}", ex.Message));
			}
			return result;
		}

		private void OnShowTotal(cProgressArgs oprogDetails)
		{
		}

		/// <summary>
		/// Merges staged data into a serialized store: it loads the store, removes each value in
		/// oIncTable, adds oMergedTable, removes duplicates and saves. BEST_APPLICATION_PERFORMANCE
		/// uses a HashSet with set operations; otherwise a sorted List is searched by binary
		/// search, which removes one copy per value. For example, a store of {1,2,3} with inc {2}
		/// and merged {3,4} ends as {1,3,4}. Empty inputs return true, and a failed load returns
		/// false.
		/// </summary>
		internal bool CommitDataInMainDbCrc<T>(cEnums.eDbType nDatabaseType, ref ICollection<T> oIncTable, ref ICollection<T> oMergedTable, bool bSafe)
		{
			bool result = false;
			try
			{
				if (oIncTable.Count <= 0 && oMergedTable.Count <= 0)
				{
					result = true;
				}
				else
				{
					ICollection<T> collection = null;
					if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
					{
						collection = new HashSet<T>();
					}
					else
					{
						collection = new List<T>();
					}
					if (this.oSerializer.DeserializeData<T>(ref collection, nDatabaseType, false))
					{
						if (oIncTable.Count > 0)
						{
							if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
							{
								((HashSet<T>)collection).ExceptWith(oIncTable);
							}
							else
							{
								List<T> list = collection as List<T>;
								list.Sort();
								foreach (T t in (oIncTable as List<T>))
								{
									int num = list.BinarySearch(t);
									if (num > -1)
									{
										list.RemoveAt(num);
									}
								}
							}
						}
						if (oMergedTable.Count > 0)
						{
							if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
							{
								((HashSet<T>)collection).UnionWith(oMergedTable);
							}
							else
							{
								((List<T>)collection).AddRange(oMergedTable);
								collection = this.RemoveDuplicatesList<T>(collection as List<T>);
							}
						}
						this.oSerializer.SerializeData<T>(ref collection, nDatabaseType);
						collection.Clear();
						collection = null;
						GC.Collect(2, GCCollectionMode.Forced);
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format("cUpdator->CommitDataInMainDbCrc : {0}", ex.Message));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Keeps the first occurrence of each value in its original order; [3,1,3,2], for example,
		/// becomes [3,1,2]. The dictionary gives constant-time membership tests, and a null item
		/// throws because it cannot be a key.
		/// </summary>
		internal List<T> RemoveDuplicatesList<T>(List<T> list)
		{
			List<T> list2 = new List<T>(list.Count);
			Dictionary<T, object> dictionary = new Dictionary<T, object>();
			foreach (T t in list)
			{
				if (!dictionary.ContainsKey(t))
				{
					list2.Add(t);
					dictionary.Add(t, null);
				}
			}
			return list2;
		}

		/// <summary>
		/// Message-only form with no scan item and zero progress values.
		/// </summary>
		internal void LogEntry(string sLogEntry, bool printOnNewLine)
		{
			this.LogEntry(sLogEntry, string.Empty, 0, 0, printOnNewLine);
		}

		/// <summary>
		/// Fills the shared progress object and raises the per-chunk progress event when events are
		/// on. Handlers receive the same instance every time, so they must copy any values they
		/// want to keep.
		/// </summary>
		internal void LogEntry(string sLogEntry, string strScanItem, int nMaxProgress, int nprogress, bool printOnNewLine)
		{
			if (this.oShowUpdateProgress != null && this._RaiseEvents)
			{
				if (this.oUpdateProgressClass == null)
				{
					this.oUpdateProgressClass = new cProgressArgs();
				}
				this.oUpdateProgressClass.CustomMessage = sLogEntry;
				this.oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
				this.oUpdateProgressClass.MaxCount = nMaxProgress;
				this.oUpdateProgressClass.Progress = nprogress;
				this.oUpdateProgressClass.ScanItem = strScanItem;
				this.oUpdateProgressClass.StartTime = DateTime.Now;
				this.oShowUpdateProgress(this.oUpdateProgressClass);
			}
		}

		/// <summary>
		/// Fills the shared progress object and raises the total-progress event. DownloadUpdates
		/// calls it with the "file n of total" text before each download.
		/// </summary>
		internal void OnProgress(string sLogEntry, string strScanItem, int nMaxProgress, int nprogress, bool printOnNewLine)
		{
			if (this.oShowUpdateTotalInitializedEvent != null && this._RaiseEvents)
			{
				if (this.oUpdateProgressClass == null)
				{
					this.oUpdateProgressClass = new cProgressArgs();
				}
				this.oUpdateProgressClass.CustomMessage = sLogEntry;
				this.oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
				this.oUpdateProgressClass.MaxCount = nMaxProgress;
				this.oUpdateProgressClass.Progress = nprogress;
				this.oUpdateProgressClass.ScanItem = strScanItem;
				this.oUpdateProgressClass.StartTime = DateTime.Now;
				this.oShowUpdateTotalProgress(this.oUpdateProgressClass);
			}
		}

		/// <summary>
		/// Called after each file with MaxCount set to the number of entries and Progress set to
		/// FilesRead, for example 2 of 5.
		/// </summary>
		internal void OnTotalProgress(string sLogEntry, string strScanItem, int nMaxProgress, int nprogress, bool printOnNewLine)
		{
			if (this.oShowUpdateTotalProgress != null && this._RaiseEvents)
			{
				if (this.oUpdateProgressClass == null)
				{
					this.oUpdateProgressClass = new cProgressArgs();
				}
				this.oUpdateProgressClass.CustomMessage = sLogEntry;
				this.oUpdateProgressClass.PrintOnNewLine = printOnNewLine;
				this.oUpdateProgressClass.MaxCount = nMaxProgress;
				this.oUpdateProgressClass.Progress = nprogress;
				this.oUpdateProgressClass.ScanItem = strScanItem;
				this.oUpdateProgressClass.StartTime = DateTime.Now;
				this.oShowUpdateTotalProgress(this.oUpdateProgressClass);
			}
		}

		/// <summary>
		/// Regenerates the serialized scan data from the database after an install. It checks free
		/// space with IsMinDiskAvalaible(200), deletes the *.old files in the app-data folder,
		/// serializes each main table and FilePathFIX through SerializeDataFromDB, then clears and
		/// nulls the staging dictionaries. A space shortfall or an exception returns false.
		/// </summary>
		internal bool ReBuildDatabase()
		{
			bool result = true;
			try
			{
				if (!cWin32APIs.IsMinDiskAvalaible(200UL))
				{
					if (this.oShowUpdateFinishedEvent != null)
					{
						this.oShowUpdateFinishedEvent(cResourceManager.LoadString("DEF_UPDATEDB_NOT_ENOUGH_SPACE_Message"), true, false);
					}
					result = false;
				}
				else
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(cGlobal.ApplicationDataPath);
					if (directoryInfo.GetFiles("*.old").Length > 0)
					{
						FileInfo[] files = directoryInfo.GetFiles("*.old");
						for (int i = 0; i < files.Length; i++)
						{
							try
							{
								files[i].Delete();
							}
							catch (Exception ex)
							{
								this.oUtils.WriteToFile(string.Format("cUpdator->ReBuildDatabase : {0}", ex.Message));
							}
						}
					}
					if (this.oShowUpdateInstallEvent != null)
					{
						this.oShowUpdateInstallEvent(string.Format(cResourceManager.LoadString("strFileUpdate_RebuildMsg_Cookies"), new object[0]), false);
					}
					// The staging dictionaries serve as buffers for serializing the main tables;
					// Md5, for example, goes through tkScanPaths.
					this.oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.Cookies, ref this.cookiesSafe);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.FilePaths, ref this.md5sSafe);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.FileSignature, ref this.tkSafePaths);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.Folders, ref this.folderSafe);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.Md5, ref this.tkScanPaths);
					this.oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.Registry, ref this.regSafe);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.DigSign, ref this.digSignSafe);
					this.oSerializer.SerializeDataFromDB<ulong>(cEnums.eDbType.SetupSign, ref this.setupSignSafe);
					this.oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.StrSetupSign, ref this.strsetupSafe);
					this.oSerializer.SerializeDataFromDB<string>(cEnums.eDbType.FilePathFIX, ref this.oldfixlist);
					if (this.oShowUpdateInstallEvent != null)
					{
						this.oShowUpdateInstallEvent(string.Format(cResourceManager.LoadString("strFileUpdate_RebuildMsg_Success"), new object[0]), false);
					}
					if (this.cookies != null)
					{
						this.cookies.Clear();
					}
					if (this.fileSignatures != null)
					{
						this.fileSignatures.Clear();
					}
					if (this.folders != null)
					{
						this.folders.Clear();
					}
					if (this.registries != null)
					{
						this.registries.Clear();
					}
					if (this.filePathsScan != null)
					{
						this.filePathsScan.Clear();
					}
					if (this.md5s != null)
					{
						this.md5s.Clear();
					}
					if (this.digSigns != null)
					{
						this.digSigns.Clear();
					}
					if (this.setupSigns != null)
					{
						this.setupSigns.Clear();
					}
					if (this.strsetups != null)
					{
						this.strsetups.Clear();
					}
					if (this.cookiesSafe != null)
					{
						this.cookiesSafe.Clear();
					}
					if (this.tkSafePaths != null)
					{
						this.tkSafePaths.Clear();
					}
					if (this.folderSafe != null)
					{
						this.folderSafe.Clear();
					}
					if (this.regSafe != null)
					{
						this.regSafe.Clear();
					}
					if (this.md5sSafe != null)
					{
						this.md5sSafe.Clear();
					}
					if (this.tkScanPaths != null)
					{
						this.tkScanPaths.Clear();
					}
					if (this.digSignSafe != null)
					{
						this.digSignSafe.Clear();
					}
					if (this.setupSignSafe != null)
					{
						this.setupSignSafe.Clear();
					}
					if (this.strsetupSafe != null)
					{
						this.strsetupSafe.Clear();
					}
					// The constructor is the only place these dictionaries are created, so after
					// this point they stay null for the rest of the instance's life.
					this.cookies = null;
					this.folders = null;
					this.filePathsScan = null;
					this.fileSignatures = null;
					this.md5s = null;
					this.registries = null;
					this.digSigns = null;
					this.setupSigns = null;
					this.strsetups = null;
					this.tkScanPaths = null;
					this.tkSafePaths = null;
					this.md5sSafe = null;
					this.folderSafe = null;
					this.cookiesSafe = null;
					this.regSafe = null;
					this.digSignSafe = null;
					this.setupSignSafe = null;
					this.strsetupSafe = null;
					GC.Collect();
				}
			}
			catch (Exception ex2)
			{
				this.oUtils.WriteToFile(string.Format("cUpdator->ReBuildDatabase : {0}", ex2.Message));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Copies rows between two SQLite files in one transaction. Rows come from TableName, which
		/// is passed to SelectData unchanged, over the connection opened for destDBFile and
		/// destDBName. They are added to LocalTableName over a connection to srcDBName, whose first
		/// 10 rows are loaded only to give the adapter its schema. Columns are copied by position,
		/// up to LocalTableName's column count, and an error on any row rolls back and returns.
		/// </summary>
		internal void MergeDatabase(string TableName, string LocalTableName, string srcDBName, string destDBFile, string destDBName)
		{
			cSQliteFunction cSQliteFunction = new cSQliteFunction();
			cSQliteFunction.CreateConnection(destDBFile, destDBName, false, false);
			DataSet dataSet = null;
			SQLiteConnection sqliteConnection = new SQLiteConnection(cSQliteFunction.CreateConnectionString(srcDBName, false, false));
			sqliteConnection.Open();
			using (SQLiteTransaction transaction = sqliteConnection.BeginTransaction())
			{
				try
				{
					SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(new SQLiteCommand("select * from " + LocalTableName + " limit 0, 10", sqliteConnection));
					SQLiteCommandBuilder sqliteCommandBuilder = new SQLiteCommandBuilder(sqliteDataAdapter);
					dataSet = new DataSet();
					sqliteDataAdapter.Fill(dataSet);
					DataSet dataSet2 = cSQliteFunction.SelectData(TableName);
					for (int i = 0; i < dataSet2.Tables[0].Rows.Count; i++)
					{
						try
						{
							DataRow dataRow = dataSet.Tables[0].NewRow();
							for (int j = 0; j < dataSet.Tables[0].Columns.Count; j++)
							{
								dataRow[j] = dataSet2.Tables[0].Rows[i][j];
							}
							dataSet.Tables[0].Rows.Add(dataRow);
						}
						catch (Exception ex)
						{
							this.oUtils.WriteToFile("cUpdator::MergeDatabase ->" + ex.Message);
							transaction.Rollback();
							return;
						}
					}
					// Update inserts only the added rows; the 10 loaded rows are unchanged, so
					// they are not written back.
					sqliteDataAdapter.Update(dataSet.Tables[0]);
					transaction.Commit();
					dataSet2.Clear();
					dataSet2.Dispose();
				}
				catch (Exception ex2)
				{
					this.oUtils.WriteToFile("cUpdator::MergeDatabase ->" + ex2.Message);
					transaction.Rollback();
				}
				finally
				{
					sqliteConnection.Close();
					dataSet.Clear();
					dataSet.Dispose();
				}
			}
		}

		/// <summary>
		/// Tests only whether a file named after the enum value plus .db exists in the app-data
		/// folder; no table inside that file is queried.
		/// </summary>
		internal bool doesDatabaseContainTable(cEnums.eDbType nType)
		{
			return File.Exists(Path.Combine(cGlobal.ApplicationDataPath, nType.ToString() + ".db"));
		}

		/// <summary>
		/// Copies the first two columns of each row returned by the query on srcDBPath/srcDBName
		/// into the table named after nDatabaseType, loading that entire table so the adapter can
		/// append to it. If that database file existed beforehand, each row's second column is also
		/// added to loadCollection: strings pass through EncryptString, and ulong values come from
		/// Int64. A null loadCollection is created, and an error on any row rolls back the whole
		/// copy.
		/// </summary>
		internal void LoadDataToCollection<T>(string sqlCommandString, cEnums.eDbType nDatabaseType, string srcDBPath, string srcDBName, ref ICollection<T> loadCollection)
		{
			// This is checked before any connection is opened, so the file's state at call time
			// decides whether values are collected.
			bool flag = this.doesDatabaseContainTable(nDatabaseType);
			cSQliteFunction cSQliteFunction = new cSQliteFunction();
			cSQliteFunction.CreateConnection(srcDBPath, srcDBName, false, false);
			DataSet dataSet = cSQliteFunction.SelectData(sqlCommandString);
			if (dataSet.Tables[0].Rows.Count > 0)
			{
				SQLiteConnection sqliteConnection = new SQLiteConnection(cSQliteFunction.CreateConnectionString(EnumUtils.DBFileNameValueOf(nDatabaseType), false, false));
				sqliteConnection.Open();
				using (SQLiteTransaction transaction = sqliteConnection.BeginTransaction())
				{
					try
					{
						DataSet dataSet2 = null;
						SQLiteCommand selectCommand = new SQLiteCommand("select * from " + nDatabaseType, sqliteConnection);
						SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(selectCommand);
						SQLiteCommandBuilder sqliteCommandBuilder = new SQLiteCommandBuilder(sqliteDataAdapter);
						dataSet2 = new DataSet();
						sqliteDataAdapter.Fill(dataSet2);
						if (loadCollection == null)
						{
							// BEST_APPLICATION_PERFORMANCE uses a HashSet; otherwise the List is
							// presized to the source row count.
							if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
							{
								loadCollection = new HashSet<T>();
							}
							else
							{
								loadCollection = new List<T>(dataSet.Tables[0].Rows.Count);
							}
						}
						for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
						{
							try
							{
								DataRow dataRow = dataSet2.Tables[0].NewRow();
								dataRow[0] = dataSet.Tables[0].Rows[i][0];
								dataRow[1] = dataSet.Tables[0].Rows[i][1];
								dataSet2.Tables[0].Rows.Add(dataRow);
								if (flag)
								{
									if (typeof(T) != typeof(ulong))
									{
										loadCollection.Add((T)((object)Convert.ChangeType(this.oUtils.EncryptString(dataSet.Tables[0].Rows[i][1].ToString()), typeof(T))));
									}
									else
									{
										loadCollection.Add((T)((object)Convert.ChangeType((ulong)Convert.ToInt64(dataSet.Tables[0].Rows[i][1]), typeof(T))));
									}
								}
							}
							catch (Exception ex)
							{
								this.oUtils.WriteToFile("cUpdator::doesDatabaseContainTable -> " + ex.Message);
								transaction.Rollback();
								return;
							}
						}
						sqliteDataAdapter.Update(dataSet2.Tables[0]);
						transaction.Commit();
						selectCommand.Dispose();
						sqliteDataAdapter.Dispose();
						sqliteCommandBuilder.Dispose();
						dataSet2.Clear();
						dataSet2.Dispose();
						return;
					}
					catch (Exception ex2)
					{
						this.oUtils.WriteToFile("cUpdator::doesDatabaseContainTable -> " + ex2.Message);
						transaction.Rollback();
						return;
					}
					finally
					{
						sqliteConnection.Close();
						dataSet.Clear();
						dataSet.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Deletes the rows in sTableName of the FixPaths database that match the fix location
		/// (srcDBPath combined with srcDBName), the file path and the defect name. Single quotes
		/// are doubled for the SQL literals, so a'b becomes a''b, and a null path or name becomes
		/// an empty string. Errors are only logged.
		/// </summary>
		internal void DeleteDataFixPaths(string sTableName, string fullPath, string defectName, string FixPaths, string srcDBPath, string srcDBName)
		{
			try
			{
				cSQliteFunction cSQliteFunction = new cSQliteFunction();
				cSQliteFunction.CreateConnection(srcDBPath, srcDBName, false, false);
				cSQliteFunction cSQliteFunction2 = new cSQliteFunction();
				cSQliteFunction2.CreateConnection(FixPaths, false, false);
				cSQliteFunction2.deleteData(string.Format("delete from {3} where FixLocation = '{0}' and FilePath = '{1}' and DefectName = '{2}';", new object[]
				{
					Path.Combine(srcDBPath, srcDBName).Replace("'", "''"),
					(fullPath ?? string.Empty).Replace("'", "''"),
					(defectName ?? string.Empty).Replace("'", "''"),
					sTableName
				}));
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::DeleteDataFixPaths -> " + ex.Message);
			}
		}

		/// <summary>
		/// Reads column 0 of each row that the query returns from the source database. When the
		/// target database file exists, each value is added to loadCollection, with strings passed
		/// through EncryptString. The method then deletes the nDatabaseType rows whose FixLocation
		/// is the source path and whose DefectName is sFilterValue. Unlike LoadDataToCollection it
		/// does not create loadCollection, and a query with no rows deletes nothing.
		/// </summary>
		internal void FilterDataAndSerialize<T>(string sqlCommandString, cEnums.eDbType nDatabaseType, string sFilterValue, string srcDBPath, string srcDBName, ref ICollection<T> loadCollection)
		{
			try
			{
				bool flag = this.doesDatabaseContainTable(nDatabaseType);
				cSQliteFunction cSQliteFunction = new cSQliteFunction();
				cSQliteFunction.CreateConnection(srcDBPath, srcDBName, false, false);
				SQLiteDataReader sqliteDataReader = cSQliteFunction.SelectDataReader(sqlCommandString);
				bool hasRows = sqliteDataReader.HasRows;
				if (hasRows)
				{
					if (flag)
					{
						while (sqliteDataReader.Read())
						{
							if (typeof(T) != typeof(ulong))
							{
								loadCollection.Add((T)((object)Convert.ChangeType(this.oUtils.EncryptString(sqliteDataReader.GetString(0)), typeof(T))));
							}
							else
							{
								loadCollection.Add((T)((object)Convert.ChangeType((ulong)sqliteDataReader.GetInt64(0), typeof(T))));
							}
						}
					}
					// The source connection is closed before the target database is opened for the
					// delete.
					cSQliteFunction.DatabaseConnection.Close();
					cSQliteFunction cSQliteFunction2 = new cSQliteFunction();
					cSQliteFunction2.CreateConnection(EnumUtils.DBFileNameValueOf(nDatabaseType), false, false);
					cSQliteFunction2.deleteData(string.Format("delete from {1} where FixLocation = '{0}' and DefectName = '{2}';", new object[]
					{
						Path.Combine(srcDBPath, srcDBName).Replace("'", "''"),
						nDatabaseType,
						(sFilterValue ?? string.Empty).Replace("'", "''")
					}));
				}
				else
				{
					cSQliteFunction.DatabaseConnection.Close();
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::FilterDataAndSerialize -> " + ex.Message);
			}
		}

		/// <summary>
		/// Appends the AdditionalUpdates entry from temp_update.ini to LsUpdates as an optional
		/// update when that section's Count is positive. DownloadUpdates calls it while iterating
		/// the list.
		/// </summary>
		public void GetOtherUpdateDetails()
		{
			try
			{
				string text = Path.Combine(this.oUtils.getAppDataApplicationPath(), "temp_update.ini");
				int num = 0;
				int.TryParse(cWin32APIs.IniReadValue("AdditionalUpdates", "Count", text), out num);
				if (num > 0)
				{
					Convert.ToInt32(cWin32APIs.IniReadValue("AdditionalUpdates", "Version1", text));
					cUpdateDetails cUpdateDetails = this.GetDetailsFromINI("AdditionalUpdates", text, cEnums.eUpdateType.OptionalUpdate, 0, 1);
					this.LsUpdates.Add(cUpdateDetails);
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile("cUpdator::CheckForUpdate getting optional update :" + ex.Message);
			}
		}

		/// <summary>
		/// Cache record for one downloaded INI: its text, the URL that served it, which
		/// StartDownloadUpdates uses to choose the next server, and the time it was fetched.
		/// </summary>
		public class cUpdateAvaiableDetails
		{
			private bool m_bIniChecked;

			private string m_sURL;

			private string m_sIniDetails;

			/// <summary>
			/// Backing field of LastCheckTime.
			/// </summary>
			private DateTime m_nExecCount;

			public bool isIniChecked
			{
				get
				{
					return this.m_bIniChecked;
				}
				set
				{
					this.m_bIniChecked = value;
				}
			}

			public string IniFoundFromURL
			{
				get
				{
					return this.m_sURL;
				}
				set
				{
					this.m_sURL = value;
				}
			}

			public string IniDetails
			{
				get
				{
					return this.m_sIniDetails;
				}
				set
				{
					this.m_sIniDetails = value;
				}
			}

			public DateTime LastCheckTime
			{
				get
				{
					return this.m_nExecCount;
				}
				set
				{
					this.m_nExecCount = value;
				}
			}
		}

		/// <summary>
		/// Signatures for the events above; delUpdateFinished passes overall success as its last
		/// argument.
		/// </summary>
		public delegate void delUpdateInitalized(string sMessage, bool PrintInNewLine);

		public delegate void delUpdateProgress(cProgressArgs oProgress);

		public delegate void delUpdateTotalInitialized(cProgressArgs oProgress, bool PrintInNewLine);

		public delegate void delUpdateTotalProgress(cProgressArgs oProgress);

		public delegate void delUpdateFinished(string sMessage, bool PrintInNewLine, bool bSuccess);

		public delegate void delUpdateInstallStatus(string sMessage, bool PrintInNewLine);

		public delegate void delUpdateUI(int nNumber, cEnums.eDownloadStatus enumStatus);

		private delegate void updateCommandFinishedEvent();

		private delegate void updatePhoneNumberControl(string text);

		private delegate void DigSignFilesRead(int filesRead, int totalFiles);
	}
}
