/*
 * Converts between concrete Windows folder paths and placeholder tokens such as %APPDATA%\ or
 * %TEMP%\, in both directions. The constructor calls initEnvironmentVars, which reads every shell
 * folder, the temp path in short and full form, and any profile paths listed in a backup INI file;
 * the conversion methods then only read this cached state. ValidateFilePath and CheckForEnvVars
 * turn real paths into tokens, while ValidateRegPath and ExpandEnvVarReverse turn tokens back into
 * real paths. Every conversion is a chain of cWin32APIs.Replace calls that stops at the first one
 * returning 1, so the order of the calls decides which token wins.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using ScanEngine.Utils;
using ScanEngine.Core;
using cReadINI = BrowserCleaner.cReadINI;

namespace ScanEngine.Utils {

	public partial class cFileCacheManager
    {
        #region Variables
        /// <summary>
        /// Local (non-roaming) AppData folder from CSIDL_LOCAL_APPDATA; it is set last in
        /// initEnvironmentVars and is used only by the XP and Vista chains.
        /// </summary>
        private string sLocalAppData = string.Empty;
        	
		private string  mStartUp						= string.Empty;
		private string  mProgFiles						= string.Empty;
		private string  mDesktop						= string.Empty;
		private string  mFavorites						= string.Empty;
		private string  mCommFavorites					= string.Empty;
		private string  mProgramFiles					= string.Empty;
		private string  mStartMenu						= string.Empty;
		private string  mCommStartMenu					= string.Empty;
		private string  mCommStartUp					= string.Empty;
		private string  mCommDesktop					= string.Empty;
		private string  mDocAndSettings					= string.Empty;
		private string  mDocAndSettingsLocal			= string.Empty;
		private string  mUserProfile					= string.Empty;
		private string  mSystemFolder					= string.Empty;
		private string  mProfileFolder					= string.Empty;
		private string  mWindowsDir						= string.Empty;
		private string  mInternetCache					= string.Empty;
		private string  mTempPath						= string.Empty;
		private string  mTempShortPath					= string.Empty;
		private string  mSentToDir						= string.Empty;
		/// <summary>
		/// Set to true only when GetProfilePath added at least one entry to cProfilePath;
		/// ValidateFilePath checks those entries only when this is true.
		/// </summary>
		private bool    mResetProfilePath				= false;
        /// <summary>
        /// Decides whether ValidateFilePath finishes with the XP chain or the Vista chain.
        /// </summary>
        private bool    bIsWindowsXP                    = false;
		/// <summary>
		/// The *Var fields hold the tokens that ValidateFilePathForVars writes; the constructor
		/// assigns them, each ending in a backslash.
		/// </summary>
		private string  mAppDataVar						= string.Empty;
		private string  mLocalAppDataVar				= string.Empty;
		private string  mProgramFilesVar				= string.Empty;
		private string  mWindowsVar						= string.Empty;
		private string  mTempVar						= string.Empty;
		private string  mDesktopVar						= string.Empty;
		private string  mCommDesktopVar					= string.Empty;
		private string  mUserProfileVar					= string.Empty;
		private string  mCommStartMenuVar				= string.Empty;
		private string  mStartMenuVar					= string.Empty;
        /// <summary>
        /// Extra folders read from the backup INI, each mapped to %USERPROFILE%\ before any other
        /// rule in ValidateFilePath.
        /// </summary>
        private List<string> cProfilePath                = null;
        #endregion
        #region Constants
        #endregion  
        #region Constructors
        /// <summary>
        /// Clears every cached path, sets the token strings, creates cProfilePath and only then
        /// fills the folders, because GetProfilePath adds to the list and needs it to exist.
        /// </summary>
        public cFileCacheManager()
		{
            sLocalAppData = string.Empty;
			
			mStartUp						        = string.Empty;
			mProgFiles						        = string.Empty;
			mDesktop						        = string.Empty;
			mFavorites						        = string.Empty;
			mCommFavorites					        = string.Empty;
			mProgramFiles					        = string.Empty;
			mStartMenu						        = string.Empty;
			mCommStartMenu					        = string.Empty;
			mCommStartUp					        = string.Empty;
			mCommDesktop					        = string.Empty;
			mUserProfile					        = string.Empty;
			mSystemFolder					        = string.Empty;
			mProfileFolder					        = string.Empty;
			mWindowsDir						        = string.Empty;
			mInternetCache					        = string.Empty;
			mDocAndSettings						    = string.Empty;
            mDocAndSettingsLocal				    = string.Empty;
			mTempPath							    = string.Empty;
			mTempShortPath						    = string.Empty;
			mSentToDir							    = string.Empty;
            mAppDataVar                             = "%APPDATA%\\";
            mLocalAppDataVar                        = "%LOCALAPPDATA%\\";
            mProgramFilesVar                        = "%PROGRAMFILES%\\";
            mWindowsVar                             = "%WINDOWS%\\";
            mTempVar                                = "%TEMP%\\";
            mDesktopVar                             = "%DESKTOP%\\";
            mCommDesktopVar                         = "%COMMONDESKTOP%\\";
            mUserProfileVar                         = "%USERPROFILE%\\";
            mCommStartMenuVar                       = "%COMMONSTARTMENU%\\";
            mStartMenuVar                           = "%STARTMENU%\\";
            cProfilePath                            = new List<string>();
            initEnvironmentVars();
        }
        #endregion
        #region Methods
		/// <summary>
		/// Can be called again to refresh the cache. GetProfilePath appends to cProfilePath without
		/// clearing it, so a repeat call adds the INI entries a second time.
		/// </summary>
		public void initEnvironmentVars()
		{            
			mResetProfilePath = false;            
            // mUserProfile receives the roaming AppData folder (CSIDL_APPDATA), not the profile
            // root; the profile root goes into mProfileFolder. Each value gets a trailing
            // backslash so it lines up with the tokens, which all end in one.
            mUserProfile      = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_APPDATA).AddBackSlash();
			mStartUp          = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_STARTUP).AddBackSlash();
			mProgFiles        = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES_COMMON).AddBackSlash();
			mDesktop          = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_DESKTOPDIRECTORY).AddBackSlash();
			mFavorites        = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_FAVORITES).AddBackSlash();
			mCommFavorites    = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COMMON_FAVORITES).AddBackSlash();
			mProgramFiles     = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES).AddBackSlash();				
			mStartMenu        = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_STARTMENU).AddBackSlash();
			mCommStartMenu    = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COMMON_STARTMENU).AddBackSlash();
			mCommStartUp      = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_STARTUP).AddBackSlash();
			mCommDesktop      = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COMMON_STARTUP).AddBackSlash();
            mDocAndSettings   = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COMMON_DESKTOPDIRECTORY).AddBackSlash();
            // Local AppData and temp come from environment variables rather than shell folders;
            // ValidateRegPath and ValidateFilePathForVars use them for %LOCALAPPDATA% and %TMP%.
            mDocAndSettingsLocal = System.Environment.GetEnvironmentVariable("LOCALAPPDATA").AddBackSlash();
            mSystemFolder     = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).AddBackSlash();				
			mProfileFolder    = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROFILE).AddBackSlash();
			mWindowsDir       = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_WINDOWS).AddBackSlash();
			mInternetCache    = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_COOKIES).AddBackSlash();
            mTempPath         = System.Environment.GetEnvironmentVariable("TEMP").AddBackSlash();
        
        // Fixed buffer of 255 characters for the short-name form of the temp folder.
        StringBuilder cbuilder = new StringBuilder(255); // allocate the memory
        cWin32APIs.GetShortPathName(Path.GetTempPath(), cbuilder, cbuilder.Capacity);
        mTempShortPath = cbuilder.ToString(); //Here we get the temp path with the name of each folder upto 8 chars
        cbuilder = null;

        // The full-path form of the short temp path, kept as a second spelling of temp so both
        // forms can be matched to %TEMP%\.
        mSentToDir        = Path.GetFullPath(mTempShortPath);
			
			// Must run before the check below, which reads the list it fills.
			GetProfilePath();

			if(cProfilePath != null && cProfilePath.Count > 0 )
			{
				mResetProfilePath = true;
			}

            bIsWindowsXP = cGlobal.gController.IsWindowsXP();

            // Read after bIsWindowsXP, but it is needed only by the XP and Vista chains, so the
            // order has no effect here.
            sLocalAppData = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_LOCAL_APPDATA).AddBackSlash();

        }

		/// <summary>
		/// XP order: local and roaming AppData come first, then the remaining folders, with the
		/// profile root and temp last. The first rule that returns 1 ends the method, so a folder
		/// nested inside the profile gets its own token before %USERPROFILE%\ can claim it.
		/// </summary>
		private void ValidateFilePathForXP(ref string d)
		{
			if(cWin32APIs.Replace(d, sLocalAppData, "%LOCALAPPDATA%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mUserProfile, "%APPDATA%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mCommDesktop, "%COMMONSTARTUP%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mCommStartMenu, "%COMMONSTARTMENU%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mCommStartUp,  "%STARTUP%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mStartMenu,    "%STARTMENU%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mInternetCache, "%COOKIES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mFavorites, "%FAVORITES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mCommFavorites, "%COMMONFAVORITES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mProfileFolder, "%USERPROFILE%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            // After temp becomes %TEMP%\, a following Low folder is renamed to %TEMPLOW%\. The
            // method returns whether or not that second step matched.
            if (cWin32APIs.Replace(d, mTempPath, "%TEMP%\\", ref d, StringComparison.Ordinal) == 1) {
				cWin32APIs.Replace(d, "%TEMP%\\Low\\", "%TEMPLOW%\\", ref d, StringComparison.Ordinal);
				return;
			}
		}

		/// <summary>
		/// Same rules as the XP chain, but the common startup, common start menu, startup and start
		/// menu folders are tried before the local and roaming AppData folders.
		/// </summary>
		private void ValidateFilePathForVista(ref string d)
		{
			if(cWin32APIs.Replace(d, mCommDesktop,  "%COMMONSTARTUP%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mCommStartMenu, "%COMMONSTARTMENU%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mCommStartUp,  "%STARTUP%\\", ref d, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(d, mStartMenu,    "%STARTMENU%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, sLocalAppData, "%LOCALAPPDATA%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mUserProfile, "%APPDATA%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mInternetCache, "%COOKIES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mFavorites, "%FAVORITES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mCommFavorites, "%COMMONFAVORITES%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mProfileFolder, "%USERPROFILE%\\", ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mTempPath, "%TEMP%\\", ref d, StringComparison.Ordinal) == 1) {
				cWin32APIs.Replace(d, "%TEMP%\\Low\\", "%TEMPLOW%\\", ref d, StringComparison.Ordinal);
				return;
			}
		}        

        /// <summary>
        /// Turns a concrete path into its token form in place and changes at most one prefix.
        /// Profile paths from the INI come first, then temp, desktop, system, Windows and program
        /// files, then the OS-specific chain if nothing has matched yet.
        /// </summary>
        public void ValidateFilePath(ref string sFilePath)
		{
			if(mResetProfilePath == true)
			{
				foreach (string e in cProfilePath)
				{
					if(cWin32APIs.Replace(sFilePath, e, "%USERPROFILE%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
				}
			}

			// The short and full temp spellings are both tried, so either form of a temp path ends
			// up as %TEMP%\.
			if(cWin32APIs.Replace(sFilePath, mTempShortPath, "%TEMP%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(sFilePath, mSentToDir, "%TEMP%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(sFilePath, mDesktop, "%DESKTOP%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
			if(cWin32APIs.Replace(sFilePath, mDocAndSettings, "%COMMONDESKTOP%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, mSystemFolder, "%SYSTEM%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // Checked before the plain Windows folder. Because this path begins with mWindowsDir,
            // the later Windows rule would otherwise return first.
            if (cWin32APIs.Replace(sFilePath, mWindowsDir + @"Microsoft Shared\", "%MICROSOFTSHARED%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, mWindowsDir, "%WINDOWS%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, mWindowsDir, "%WINDIR%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, mProgFiles, "%COMMONPROGRAMFILES%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, mProgramFiles, "%PROGRAMFILES%\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // Only paths that no rule above changed reach the OS-specific chain.
            if (bIsWindowsXP == true)
			{
				ValidateFilePathForXP(ref sFilePath);
			}
			else
			{
				ValidateFilePathForVista(ref sFilePath);
			}
		}

		/// <summary>
		/// Reads SettingsBkup\BackupInfo.Ini under roaming AppData and adds one path to
		/// cProfilePath for each section that has a sub-path value. If the file is missing, the
		/// method logs C_BACKUP_INI_MISSING and leaves the list unchanged.
		/// </summary>
		private void GetProfilePath()
		{
			try
			{
				string sAppDatapath				= Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\";
				string sSettingsPath			= sAppDatapath+@"SettingsBkup\BackupInfo.Ini";
				string[] nSections				= null;;
				string sAllSection				= string.Empty;
                string sAction;

                if (!File.Exists(sSettingsPath))
				{
					cGlobal.gController.WriteToFile(cMessage.C_BACKUP_INI_MISSING);
					return;
				}
				cReadINI oFile					    = new cReadINI();
				oFile.FileName					    = sSettingsPath;                
                // Returns all section names in one string separated by '\0', which the split below
                // takes apart.
                sAllSection						    = oFile.GetSectionNames();
				
				if(!string.IsNullOrEmpty(sAllSection))
				{
					nSections = sAllSection.Split('\0');
					foreach (string item in nSections)
					{
						// The section name is lowercased before the comparison, so it matches only
						// when C_GLOBALSETTINGS is itself lowercase.
						if (item.ToLower() != C_GLOBALSETTINGS)
						{
							
							string sInstallLocation	    = string.Empty;
							oFile.GetValue(item, C_MASTERPATH, out sInstallLocation);
							// Collapses doubled backslashes in the stored location before it is
							// joined to other parts.
							sInstallLocation		    = sInstallLocation.Replace("\\\\", "\\");

							oFile.GetValue(item, C_SUBPATH, out sAction);
							// A section with an empty sub-path adds nothing.
							if (!string.IsNullOrEmpty(sAction))
							{
                                string sCalPath = string.Empty;
                                // For C_MICROSOFT the location is relative to AppData\Microsoft\.
                                // For C_MICROSOFTOUTLOOK it is used as given. For any other
                                // non-empty value sCalPath stays empty, and only the suffix is
                                // added.
                                if (sAction == eScanMode.C_MICROSOFT.ToString())
								{
                                    sCalPath = sAppDatapath + @"Microsoft\" + sInstallLocation;
								}
								else if (sAction == eScanMode.C_MICROSOFTOUTLOOK.ToString())
								{
                                    sCalPath = sInstallLocation;
								}
                                cProfilePath.Add(sCalPath + cConstants.C_DOUBLE_CHAR_SLASH);
							}
						}
					}
				}

                if(oFile != null) { oFile = null; }
				if(nSections != null) { nSections = null;}
			}
			catch(Exception ex)
			{
				// Any failure is logged with its message. Entries added before the failure stay in
				// cProfilePath.
				cGlobal.gController.WriteToFile("Exception while ->" + ex.Message);
			}
		}
        
		/// <summary>
		/// Reverse of ValidateFilePath: expands the first matching token at the start of a stored
		/// path into the cached folder, for example %SYSTEM%\x.dll into the system folder followed
		/// by x.dll.
		/// </summary>
		public void ValidateRegPath(ref string sFilePath)
		{
            if (cWin32APIs.Replace(sFilePath, "%LOCALAPPDATA%\\", mDocAndSettingsLocal, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%COMMONDESKTOP%\\", mDocAndSettings, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // %TEMP%\ expands to the short-name temp path, one of the spellings ValidateFilePath
            // turns into %TEMP%\.
            if (cWin32APIs.Replace(sFilePath, "%TEMP%\\", mTempShortPath, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%SYSTEM%\\", mSystemFolder, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // The SysWOW64 folder is built from the Windows folder rather than read from a shell
            // folder.
            if (cWin32APIs.Replace(sFilePath, "%SYSWOW64%\\", mWindowsDir + "SysWOW64\\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%WINDIR%\\", mWindowsDir, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%SYSTEMROOT%\\", mWindowsDir, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%PROGRAMFILES%\\", mProgramFiles, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // %PROGRAMFILES(X86)%\ expands to the same cached Program Files folder as
            // %PROGRAMFILES%\.
            if (cWin32APIs.Replace(sFilePath, "%PROGRAMFILES(X86)%\\", mProgramFiles, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%COMMONSTARTUP%\\", mCommDesktop, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%STARTMENU%\\", mStartMenu, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%COMMONSTARTMENU%\\", mCommStartMenu, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%COOKIES%\\", mInternetCache, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%WINDOWS%\\", mWindowsDir, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%FAVORITES%\\", mFavorites, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(sFilePath, "%USERPROFILE%\\", mProfileFolder, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // %HOMEPATH%\ expands to the profile root, the same folder as %USERPROFILE%\.
            if (cWin32APIs.Replace(sFilePath, "%HOMEPATH%\\", mProfileFolder, ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // %TEMPLOW% expands to the Low subfolder of the temp path.
            if (cWin32APIs.Replace(sFilePath, "%TEMPLOW%\\", mTempPath + @"Low\", ref sFilePath, StringComparison.Ordinal) == 1) { return; }
            // %TMP%\ is the token ValidateFilePathForVars writes for the environment temp path.
            // After expanding it, a %TEMPLOW%\ left in the string is also expanded.
            if (cWin32APIs.Replace(sFilePath, "%TMP%\\", mTempPath, ref sFilePath, StringComparison.Ordinal) == 1)
            {
                cWin32APIs.Replace(sFilePath, "%TEMPLOW%\\", mTempPath + @"Low\", ref sFilePath, StringComparison.Ordinal);
                return;
            }
        }

        /// <summary>
        /// Tokenizes a path with ValidateFilePathForVars and then replaces each pair of backslashes
        /// with one, so four backslashes in a row become two.
        /// </summary>
        public string CheckForEnvVars(string sFilePath)
        {
            ValidateFilePathForVars(ref sFilePath);
            return sFilePath.Replace(@"\\", @"\");
        }

        internal void ValidateFilePathForVars(ref string d)
		{
            if (cWin32APIs.Replace(d, mUserProfile, mAppDataVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mTempShortPath, mTempVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mSentToDir, mTempVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mDocAndSettings, mCommDesktopVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mDesktop, mDesktopVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mWindowsDir, mWindowsVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mCommStartMenu, mCommStartMenuVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mProgramFiles, mProgramFilesVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mStartMenu, mStartMenuVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mDocAndSettingsLocal, mLocalAppDataVar, ref d, StringComparison.Ordinal) == 1) { return; }
            if (cWin32APIs.Replace(d, mProfileFolder, mUserProfileVar, ref d, StringComparison.Ordinal) == 1) { return; }
            // The environment temp path becomes %TMP%\, which ValidateRegPath can expand back to
            // the same folder.
            if (cWin32APIs.Replace(d, mTempPath, "%TMP%\\", ref d, StringComparison.Ordinal) == 1) 
            {
                // Both Low and low are accepted for the folder after %TMP%\. The method returns
                // whether or not either form matched.
                if (cWin32APIs.Replace(d, "%TMP%\\Low\\", "%TEMPLOW%\\", ref d, StringComparison.Ordinal) == 1) { return; }
                cWin32APIs.Replace(d, "%TMP%\\low\\", "%TEMPLOW%\\", ref d, StringComparison.Ordinal);
                return;
            }
        }

        /// <summary>
        /// Expands only %SYSTEMDRIVE%\ into C_SYSTEM_DRIVE_NAME. Only when that matches is
        /// %TEMPLOW%\ also expanded into the Low folder under temp.
        /// </summary>
        public void ExpandEnvVarReverse(ref string sFilePath)
        {
            if (cWin32APIs.Replace(sFilePath, "%SYSTEMDRIVE%\\", C_SYSTEM_DRIVE_NAME, ref sFilePath, StringComparison.Ordinal) == 1) { cWin32APIs.Replace(sFilePath, "%TEMPLOW%\\", mTempPath + @"Low\", ref sFilePath, StringComparison.Ordinal); return; }
        }
        #endregion
        #region LLConstants
        #endregion
        #region Enumerations
        #endregion
    }
}
