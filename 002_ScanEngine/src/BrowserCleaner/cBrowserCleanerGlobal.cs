/*
 * Holds the browser cleaner's shared state and helpers in one static class. Its static constructor
 * runs on first use of any member: it resolves the per-user and common data folders, sets up the
 * logger, creates the registry backup folder, names the main database and seeds both databases
 * from copies beside the program. The three loaders read tables of the add-on whitelist database
 * into static lists, and CanAddItemToList later matches scanned add-ons against two of those
 * lists, so LoadAllSafeLists has to run before those checks can find anything. The other members
 * wrap Win32 resource and version reads, process and registry lookups, signer extraction, add-on
 * backup zipping and byte-array serialization. Many of them catch any exception, log it through
 * oLogger and return the result built so far instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Data;

using Microsoft.Win32;

using ScanEngine.Utils;
using ScanDll;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data.SQLite;

namespace BrowserCleaner
{
    public static class cBrowserCleanerGlobal
    {
        /// <summary>
        /// Second part of the registry path built by VersionIndependentCommonRegKey.
        /// </summary>
        public static string DATABASE_DIR_APP_NAME = "Browser Cleaner";
        public static string sDatabasePath = string.Empty;
        public static string sDatabaseName = string.Empty;
        /// <summary>
        /// Created first in the static constructor, before any step that can log, so every catch
        /// block here calls it without a null check.
        /// </summary>
        public static cLogger oLogger = null;
        public static string sLogPath = string.Empty;
        public const string REGSTR_PHONENO = "TELNO";

        //database constants
        public static string m_DatabaseUserName = string.Empty;
        /// <summary>
        /// Filled by InitializeDb from the company name; the whitelist loaders open their database
        /// with an empty password instead.
        /// </summary>
        public static string m_DatabasePassword = string.Empty;

        //registry backup applicationdirectory
        public static string sRegistryBackupPath = string.Empty;

        //path of the addon addon_whitelist.s3d file
        public static string m_AddonWhitelistPath = string.Empty;
        /// <summary>
        /// Read by all three loaders, which open it from m_AddonWhitelistPath, the common data
        /// folder, while the main database lives in the per-user folder.
        /// </summary>
        public static string m_AddonWhitelistFileName = string.Empty;

        public static string m_AppDataApplicationPath = string.Empty;
        public static string m_CommonAppDataApplicationPath = string.Empty;

        //Add-on whitelist
        public static List<cBCSafeItems> oAddonWhiteList = new List<cBCSafeItems>();

        //safelist for addons
        public static List<cBCSafeItems> oAddonSafeList = new List<cBCSafeItems>();
        /// <summary>
        /// Matched against the add-on name after HTML tags are stripped, still by exact equality
        /// rather than by pattern.
        /// </summary>
        public static List<cBCSafeItems> oAddonSafeLikeList = new List<cBCSafeItems>();

        /// <summary>
        /// Order matters here: the logger must exist before anything can fail and log, and
        /// InitializeDb must set sDatabaseName before the first CopyShippedDatabase call, or that
        /// call would combine the folder with an empty file name.
        /// </summary>
        static cBrowserCleanerGlobal()
        {
            CUtils utils = new CUtils();
            m_AppDataApplicationPath = utils.getAppDataApplicationPath();
            m_CommonAppDataApplicationPath = utils.getCommonAppDataApplicationPath();
            oLogger = new cLogger();
            oLogger.LogFileName = Path.Combine(m_AppDataApplicationPath, "Log.txt");
            // The backup folder is created up front so code writing registry backups can assume it
            // exists.
            sRegistryBackupPath = Path.Combine(m_AppDataApplicationPath, "BC_Registry_Backup");
            if (!System.IO.Directory.Exists(sRegistryBackupPath))
                System.IO.Directory.CreateDirectory(sRegistryBackupPath);
            // The whitelist goes to the common folder shared by all users, unlike the main
            // database, which is per user.
            m_AddonWhitelistPath = m_CommonAppDataApplicationPath;
            m_AddonWhitelistFileName = "addon_whitelist.s3d";

            sDatabasePath = m_AppDataApplicationPath;
            InitializeDb();
            CopyShippedDatabase(sDatabaseName, sDatabasePath);
            CopyShippedDatabase(m_AddonWhitelistFileName, m_AddonWhitelistPath);
        }

        /// <summary>
        /// Puts the database shipped beside the program into its data folder when that folder has
        /// none yet, so an existing database with the user's data is never replaced.
        /// </summary>
        private static void CopyShippedDatabase(string sFileName, string sFolder)
        {
            // A failed copy, such as one into a folder that cannot be written, is only logged; for
            // the whitelist, the loaders later call CreateDatabase when IsDatabaseExists reports
            // no file.
            try
            {
                string sShippedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFileName);
                string sDataFile = Path.Combine(sFolder, sFileName);
                // Both checks are needed: with no shipped file there is nothing to copy, and an
                // existing data file is left as it is.
                if (File.Exists(sShippedFile) && !File.Exists(sDataFile))
                {
                    File.Copy(sShippedFile, sDataFile);
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("CopyShippedDatabase", "cBrowserCleanerGlobal", ex.Message);
            }
        }
        /// <summary>
        /// Public and callable again; each call resets the same three values, and the password
        /// follows whatever GetCompanyName returns at that moment.
        /// </summary>
        public static void InitializeDb()
        {
            sDatabaseName = "BC.s3d";
            m_DatabaseUserName = string.Empty;

            //data base password
            m_DatabasePassword = GetCompanyName() + "#BRC";
        }

        /// <summary>
        /// Returns a string-table entry by id from a module, first from the module itself and then
        /// from its language resource file beside it, or an empty string if neither yields text or
        /// an exception is logged.
        /// </summary>
        public static string GetStringFromResourceDll(string sPath, int nId)
        {
            string sStringVal = string.Empty;
            try
            {
                if (File.Exists(sPath))
                {
                    IntPtr hLib = cWinApi.LoadLibrary(sPath);

                    if (hLib != IntPtr.Zero)
                    {
                        IntPtr hString;
                        // With a buffer size of zero, LoadString hands back a pointer to the
                        // string inside the loaded module and its length in characters instead of
                        // copying; resource strings are not null-terminated, so the length must be
                        // passed to PtrToStringAuto.
                        int nReadByytes = cWinApi.LoadString(hLib, nId, out hString, 0);
                        if (hString != IntPtr.Zero && nReadByytes != 0)
                        {
                            sStringVal = Marshal.PtrToStringAuto(hString, nReadByytes);
                        }
                    }

                    // The managed string is already built by this point, so the module can be
                    // unloaded without losing the text.
                    cWinApi.FreeLibrary(hLib);
                }

                // Fallback for modules whose strings live in a separate resource file: for a path
                // ending in "foo.dll" it tries "foo.dll.mui" in the same folder.
                if (string.IsNullOrEmpty(sStringVal))
                {
                    string sResPath = sPath + ".mui";
                    if (File.Exists(sResPath))
                    {
                        IntPtr hLib = cWinApi.LoadLibrary(sResPath);
                        
                        if (hLib != IntPtr.Zero)
                        {
                            IntPtr hString;
                            int nReadBytes = cWinApi.LoadString(hLib, nId, out hString, 0);
                            if (hString != IntPtr.Zero && nReadBytes != 0)
                            {
                                sStringVal = Marshal.PtrToStringAuto(hString, nReadBytes);
                            }
                        }

                        cWinApi.FreeLibrary(hLib);
                    }
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetStringFromResourceDll", "cBrowserCleanerGlobal", ex.Message);
            }

            return sStringVal;
        }

        /// <summary>
        /// Returns false both when no process matches and when the lookup throws; a name with any
        /// other extension also loses it, so "name.bin" is searched as "name".
        /// </summary>
        public static bool IsProcessRunning(string sProcessName)
        {
            bool result = false;
            try
            {
                // Process names carry no ".exe", which the callers pass ("chrome.exe").
                Process[] p = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(sProcessName));

                if (p != null && p.Length > 0)
                    result = true;
                
                p = null;

            }
            catch (Exception ex)
            {
                oLogger.WriteLog("IsProcessRunning", "cBrowserCleanerGlobal", ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Reads a named string, such as "CompanyName" or "FileVersion", from a file's version
        /// resource; it returns an empty string when the file has no version info or the read
        /// fails.
        /// </summary>
        public static string getPropertyFromFile(string filename, string sProperty)
        {
            string value = "";
            try
            {
                int dummy;
                // The second value is an out handle that GetFileVersionInfo takes back as its own
                // parameter.
                int buflen = cWinApi.GetFileVersionInfoSize(filename, out dummy);
                if (buflen == 0)
                {
                    return value;
                }

                byte[] buf = new byte[buflen];

                if (!cWinApi.GetFileVersionInfo(filename, dummy, buflen, buf))
                {
                    return string.Empty;
                }

                IntPtr tmp;
                uint tmpLen = 0;
                // The translation entry begins with two 16-bit words that select the string block;
                // the first entry is used.
                if (cWinApi.VerQueryValue(buf, @"\VarFileInfo\Translation", out tmp, out tmpLen))
                {
                    short locale = Marshal.ReadInt16(tmp);
                    short lcid = Marshal.ReadInt16((IntPtr)((long)tmp + Marshal.SizeOf(typeof(short))));
                    // Each word becomes four uppercase hex digits, so words 0x0001 and 0x0002 with
                    // "CompanyName" give the key \StringFileInfo\00010002\CompanyName.
                    string key = @"\StringFileInfo\" + locale.ToString("X4") + lcid.ToString("X4") + @"\" + sProperty;
                    IntPtr pvEx;
                    uint tmpEx;
                    if (cWinApi.VerQueryValue(buf, key, out pvEx, out tmpEx))
                    {
                        value = Marshal.PtrToStringAnsi(pvEx);
                    }

                    // When the block named by the translation table has no such value, three fixed
                    // block keys are tried in order, and the first non-empty result wins.
                    if (string.IsNullOrEmpty(value))
                    {
                        string[] defaultLCIDs = { "040904E4", "040004E4", "000004E4" };

                        foreach (string defaultLangCode in defaultLCIDs)
                        {
                            if (cWinApi.VerQueryValue(buf, string.Format(@"\StringFileInfo\{0}\{1}", defaultLangCode, sProperty), out pvEx, out tmpEx))
                            {
                                value = Marshal.PtrToStringAnsi(pvEx);
                                if (!string.IsNullOrEmpty(value))
                                    break;
                            }
                        }
                    }

                    cWinApi.CloseHandle(pvEx);
                }

                buf = null;

                cWinApi.CloseHandle(tmp);
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("getPropertyFromFile", "cBrowserCleanerGlobal", ex.Message);
            }

            return value;
        }

        /// <summary>
        /// The value must be a named member of its enum; a combined flag value or an undefined
        /// number has no field, so GetField returns null and the call throws, uncaught here.
        /// Without a Description attribute, the member name is returned.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Hash code of the named member of an enum type, which for an enum is its number; the
        /// databases store enum members as that number.
        /// </summary>
        public static int GetEnumHashCode(Type oEnumType, string sMemberName)
        {
            // Enum.Parse is case-sensitive here and throws for an unknown name; nothing here
            // catches that.
            return Enum.Parse(oEnumType, sMemberName).GetHashCode();
        }

        /// <summary>
        /// Returns an empty string when the value is missing, and also when regSubKey is null,
        /// because that exception is caught and logged.
        /// </summary>
        public static string GetValueOfRegistryKey(RegistryKey regSubKey, string sValueName)
        {
            string sRetVal = string.Empty;

            try
            {
                object oValue = regSubKey.GetValue(sValueName);

                if (oValue != null)
                    sRetVal = Convert.ToString(oValue);
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetValueOfRegistryKey", "cBrowserCleanerGlobal", ex.Message);
            }

            return sRetVal;
        }

        /// <summary>
        /// Relative to a registry hive: the company name, then DATABASE_DIR_APP_NAME, with no
        /// version number in the path.
        /// </summary>
        public static string VersionIndependentCommonRegKey
        {
            get
            {
                return string.Format("SOFTWARE\\{0}\\{1}", GetCompanyName(), DATABASE_DIR_APP_NAME);
            }
        }

        public static object GetCommonAppDataRegistryValue(string name, object defaultValue)
        {
            return Registry.GetValue(cBrowserCleanerGlobal.VersionIndependentCommonRegKey, name, defaultValue);
        }

        public static string GetCopyrightInformation()
        {
            return ScanEngine.cGlobal.GetCopyrightDetails();
        }
        public static string GetCompanyName()
        {
            return ScanEngine.cGlobal.GetCompanyName();
        }
        public static string GetProductName()
        {
            return ScanEngine.cGlobal.GetProductName();
        }
        public static string GetApplicationVersion()
        {
            return ScanEngine.cGlobal.GetApplicationVersion();
        }
        /// <summary>
        /// The name of the assembly holding this class, not the entry program's, since
        /// GetExecutingAssembly is used.
        /// </summary>
        public static string GetAssemblyName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }
        public static string GetProductDescription()
        {
            return ScanEngine.cGlobal.GetProductNameFromDesc();
        }
        public static string GetCopyrightDetails()
        {
            return ScanEngine.cGlobal.GetCopyrightDetails();
        }
        /// <summary>
        /// Zips sPath into sBackupFileName (replacing an older backup) and returns in objData the
        /// add-on's id, its path and its settings entry, which the browser's restore reads back.
        /// </summary>
        public static bool ZipAddonBackup(string sBackupFileName, string sPath, string sId, string sEntry, ref byte[] objData)
        {
            // An older backup is deleted first so the archive starts empty instead of merging with
            // a previous run.
            if (File.Exists(sBackupFileName))
            {
                File.Delete(sBackupFileName);
            }
            cXceedZip oZipper = new cXceedZip();
            // The result reflects only the archive step; objData is filled even when archiving
            // fails.
            bool bRetVal = oZipper.CreateArchive(sBackupFileName, sPath);
            oZipper.Dispose();
            System.Collections.ArrayList lstDetails = new System.Collections.ArrayList();
            lstDetails.Add(sId);
            lstDetails.Add(sPath);
            lstDetails.Add(sEntry);
            // The list order (id, then path, then settings entry) is the layout a reader of
            // objData must index, at 0, 1 and 2.
            objData = GetObjectToByteArray(lstDetails);
            return bRetVal;
        }

        /// <summary>
        /// Returns null for a null object and also when serialization fails, for example with a
        /// type not marked serializable.
        /// </summary>
        public static byte[] GetObjectToByteArray(object obj)
        {
            byte[] bytes = null;

            if (obj == null)
                return null;

            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, obj);
                bytes = ms.ToArray();
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetObjectToByteArray", "cGlobal", ex.Message);
            }

            return bytes;
        }

        /// <summary>
        /// Counterpart of GetObjectToByteArray; a null or unreadable array is logged and gives
        /// null, so callers must check the result before casting.
        /// </summary>
        public static object GetByteArrayToObject(byte[] arrBytes)
        {
            object obj = null;

            try
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                ms.Write(arrBytes, 0, arrBytes.Length);

                ms.Seek(0, System.IO.SeekOrigin.Begin);
                obj = bf.Deserialize(ms);
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetObjectFromByteArrayStream", "cGlobal", ex.Message);
            }
            return obj;
        }

        /// <summary>
        /// The XML pair needs the serialized type again on reading, because XmlSerializer is built
        /// per type; GetByteArrayToObjectXml must get the same type that was written.
        /// </summary>
        public static byte[] GetObjectToByteArrayXml(object obj)
        {
            byte[] bytes = null;

            if (obj == null)
                return null;

            try
            {
                System.Xml.Serialization.XmlSerializer bf = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, obj);
                bytes = ms.ToArray();
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetObjectToByteArrayXml", "cGlobal", ex.Message);
            }

            return bytes;
        }

        /// <summary>
        /// Returns null when the bytes do not deserialize as oReturnType or the array is null.
        /// </summary>
        public static object GetByteArrayToObjectXml(byte[] arrBytes, Type oReturnType)
        {
            object obj = null;

            try
            {
                MemoryStream ms = new MemoryStream();
                System.Xml.Serialization.XmlSerializer bf = new System.Xml.Serialization.XmlSerializer(oReturnType);

                ms.Write(arrBytes, 0, arrBytes.Length);

                ms.Seek(0, System.IO.SeekOrigin.Begin);
                obj = bf.Deserialize(ms);
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetObjectFromByteArrayStreamXml", "cGlobal", ex.Message);
            }
            return obj;
        }

        /// <summary>
        /// Returns the signer's common name when the file is signed, otherwise an empty string; the
        /// signature is read only after VerifyTrust reports a signature.
        /// </summary>
        public static string GetPublisherFromDigitalSignature(string m_FileName)
        {
            String sPublisher = string.Empty;
            cDigitalCertificate oDigitalInfo = null;

            try
            {
                oDigitalInfo = new cDigitalCertificate();
                oDigitalInfo.VerifyTrust(m_FileName);
                if (oDigitalInfo.IsDigitallySigned)
                {
                    oDigitalInfo.GetDigitalSignature(m_FileName);
                    // The lazy group stops at the first comma, so the subject "CN=Example Ltd,
                    // O=Example Ltd, C=US" gives "Example Ltd"; a subject where CN is last and has
                    // no comma after it gives no match and an empty result.
                    String regularExpression = "CN=(.*?),";
                    String sSignerInfo = oDigitalInfo.Subject;
                    if (!String.IsNullOrEmpty(sSignerInfo))
                    {
                        Match matchCertificate = Regex.Match(sSignerInfo, regularExpression, RegexOptions.IgnoreCase);
                        if (matchCertificate != null && !String.IsNullOrEmpty(matchCertificate.Value))
                        {
                            if (matchCertificate.Groups.Count > 1)
                            {
                                sPublisher = matchCertificate.Groups[1].Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetDigitalSignature", "cSysInfo", ex.Message);   
            }
            oDigitalInfo = null;
            return sPublisher;
        }

        /// <summary>
        /// The loaders catch their own errors and their false results are ignored, so true only
        /// means that no exception reached this method.
        /// </summary>
        public static bool LoadAllSafeLists()
        {
            bool bRet = false; 
            try
            {
                LoadWhiteListDatabase();
                LoadSafeListForLikeDatabase();
                LoadSafeListDatabase();
                
                bRet = true;

            }
            catch (Exception ex)
            {
                oLogger.WriteLog("LoadAllSafeLists", "cGlobal", ex.Message);   
            }
            return bRet;
        }

        /// <summary>
        /// Each loader opens its own connection to the same whitelist file, fills one list from one
        /// table and closes the connection in finally. A missing table leaves the list empty and
        /// returns false.
        /// </summary>
        public static bool LoadWhiteListDatabase()
        {
            bool bResult = false;
            
            cData oData = new cData();

            try
            {
                oAddonWhiteList.Clear();

                oData.DatabaseName = m_AddonWhitelistFileName;
                oData.DatabasePath = m_AddonWhitelistPath;
                oData.Password = string.Empty;
                oData.UserName = string.Empty;

                // A missing whitelist file gives a new, empty database; no table then exists, so
                // the method returns false.
                if (!oData.IsDatabaseExists())
                    oData.CreateDatabase();

                if (oData.OpenDatabase())
                {
                    if (oData.IsTableExists("addon_whitelist"))
                    {
                        SQLiteDataAdapter objSqlDataAdapter = new SQLiteDataAdapter("SELECT * FROM addon_whitelist", oData.oSQLiteConnection);

                        DataSet objSqlData = new DataSet();

                        objSqlDataAdapter.Fill(objSqlData);

                        // Each row must carry the columns id, browser, type and browser_addon; a
                        // missing column or a value that does not convert throws, and rows already
                        // added stay in the list.
                        for (int nRowCounter = 0; nRowCounter < objSqlData.Tables[0].Rows.Count; nRowCounter++)
                        {
                            cBCSafeItems objAddonWhiteListing = new cBCSafeItems();

                            objAddonWhiteListing.nID = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["id"]);
                            objAddonWhiteListing.nBrowser = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["browser"]);
                            objAddonWhiteListing.nType = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["type"]);
                            objAddonWhiteListing.sAddonName = Convert.ToString(objSqlData.Tables[0].Rows[nRowCounter]["browser_addon"]);
                            oAddonWhiteList.Add(objAddonWhiteListing);
                        }
                        bResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("LoadWhiteListDatabase", "cBAGlobal", ex.Message);
            }
            finally
            {
                if (oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oData.oSQLiteConnection.Close();
                    oData.Dispose();
                    oData = null;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Same steps as LoadWhiteListDatabase, reading the table addon_safelist into
        /// oAddonSafeList.
        /// </summary>
        public static bool LoadSafeListDatabase()
        {
            bool bResult = false;
            
            cData oData = new cData();

            try
            {
                oAddonSafeList.Clear();
                oData.DatabaseName = m_AddonWhitelistFileName;
                oData.DatabasePath = m_AddonWhitelistPath;
                oData.Password = string.Empty;
                oData.UserName = string.Empty;

                if (!oData.IsDatabaseExists())
                    oData.CreateDatabase();

                if (oData.OpenDatabase())
                {
                    if (oData.IsTableExists("addon_safelist"))
                    {
                        SQLiteDataAdapter objSqlDataAdapter = new SQLiteDataAdapter("SELECT * FROM addon_safelist", oData.oSQLiteConnection);

                        DataSet objSqlData = new DataSet();
                        
                        objSqlDataAdapter.Fill(objSqlData);

                        for (int nRowCounter = 0; nRowCounter < objSqlData.Tables[0].Rows.Count; nRowCounter++)
                        {
                            cBCSafeItems objAddonWhiteListing = new cBCSafeItems();

                            objAddonWhiteListing.nID = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["id"]);
                            objAddonWhiteListing.nBrowser = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["browser"]);
                            objAddonWhiteListing.nType = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["type"]);
                            objAddonWhiteListing.sAddonName = Convert.ToString(objSqlData.Tables[0].Rows[nRowCounter]["browser_addon"]);
                            oAddonSafeList.Add(objAddonWhiteListing);
                        }
                        bResult = true;
                    }

                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("LoadSafeListDatabase", "cBAGlobal", ex.Message);
            }
            finally
            {
                if (oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oData.oSQLiteConnection.Close();
                    oData.Dispose();
                    oData = null;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Same steps again, reading the table addon_safelist_like into oAddonSafeLikeList.
        /// </summary>
        public static bool LoadSafeListForLikeDatabase()
        {
            bool bResult = false;
            
            cData oData = new cData();

            try
            {
                oAddonSafeLikeList.Clear();
                oData.DatabaseName = m_AddonWhitelistFileName;
                oData.DatabasePath = m_AddonWhitelistPath;
                oData.Password = string.Empty;
                oData.UserName = string.Empty;

                if (!oData.IsDatabaseExists())
                    oData.CreateDatabase();

                if (oData.OpenDatabase())
                {
                    if (oData.IsTableExists("addon_safelist_like"))
                    {
                        SQLiteDataAdapter objSqlDataAdapter = new SQLiteDataAdapter("SELECT * FROM addon_safelist_like", oData.oSQLiteConnection);

                        DataSet objSqlData = new DataSet();

                        objSqlDataAdapter.Fill(objSqlData);

                        for (int nRowCounter = 0; nRowCounter < objSqlData.Tables[0].Rows.Count; nRowCounter++)
                        {
                            cBCSafeItems objAddonWhiteListing = new cBCSafeItems();

                            objAddonWhiteListing.nID = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["id"]);
                            objAddonWhiteListing.nBrowser = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["browser"]);
                            objAddonWhiteListing.nType = Convert.ToInt32(objSqlData.Tables[0].Rows[nRowCounter]["type"]);
                            objAddonWhiteListing.sAddonName = Convert.ToString(objSqlData.Tables[0].Rows[nRowCounter]["browser_addon"]);
                            oAddonSafeLikeList.Add(objAddonWhiteListing);
                        }
                        bResult = true;
                    }

                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("LoadSafeListForLikeDatabase", "cGlobal", ex.Message);
            }
            finally
            {
                if (oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oData.oSQLiteConnection.Close();
                    oData.Dispose();
                    oData = null;
                }
            }

            return bResult;
        }      

        /// <summary>
        /// Checks the add-on against the safe lists
        /// </summary>
        /// <param name="sBrowserName">Browser name(IE/Firefox/Chrome)</param>
        /// <param name="oAddonType">Addon type(BHO,Add-on,Toolbar)</param>
        /// <param name="sAddonName">Addon name</param>        
        /// <param name="oSafeListType">Safe list the add-on was found in</param>        
        /// <returns>true if the add-on can be added to the list</returns>
        public static bool CanAddItemToList(string sBrowserName, enumAddonType oAddonType, string sAddonName, out enumSafeListType oSafeListType)
        {
            // Returns false only for names containing the fixed phrase tested at the end; a match
            // in either safe list still returns true and only sets oSafeListType. A match in both
            // lists ends as Top50ListLike, since the second check overwrites the first.
            bool bRetVal = true;

            oSafeListType = enumSafeListType.None;

            try
            {
                // The browser argument must be a numeric string; text such as a browser name makes
                // Convert throw, which is logged, and the method then returns true with
                // oSafeListType None.
                int nBrowser = Convert.ToInt32(sBrowserName);
                int nType = Convert.ToInt32(oAddonType);

                if (bRetVal == true)
                {
                    // Stored names are compared with single quotes doubled, so the add-on "A'B
                    // Toolbar" must appear as "A''B Toolbar" in the list to match.
                    bRetVal = oAddonSafeList.FirstOrDefault(x => x.nBrowser == nBrowser && x.nType == nType && x.sAddonName == sAddonName.Replace(@"'", @"''").Trim()) == null;
                    if (!bRetVal)
                    {
                        oSafeListType = enumSafeListType.Top50List;
                        bRetVal = true;
                    }
                }

                if (bRetVal == true)
                {
                    // The second check also strips tags after doubling quotes, so "<b>Tool</b>" is
                    // compared as "Tool".
                    string sAddonNameModified = sAddonName.Replace(@"'", @"''").Trim();
                    //remove html tags
                    sAddonNameModified = Regex.Replace(sAddonNameModified, @"<[^>]*>", "").Trim();

                    //check in like tables also
                    bRetVal = oAddonSafeLikeList.FirstOrDefault(x => x.nBrowser == nBrowser && x.nType == nType && x.sAddonName == sAddonNameModified) == null;
                    if (!bRetVal)
                    {
                        oSafeListType = enumSafeListType.Top50ListLike;
                        bRetVal = true;
                    }
                }

                // This phrase check runs after both list checks, so it overrides any list result
                // and marks the item as Top50ListLike.
                if (bRetVal == true && sAddonName.ToLower().Contains("microsoft chinese"))
                {
                    bRetVal = false;
                    oSafeListType = enumSafeListType.Top50ListLike;
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("CanAddItemToList", "cGlobal", ex.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Returns 0 when the key or value is missing, when the version has no dot, or when its
        /// first part is not a number.
        /// </summary>
        public static int GetIeMajorVersion()
        {
            int nIEMajorVersion = 0;

            try
            {
                RegistryKey objSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer", false);

                if (objSubKey != null)
                {
                    string sVersion = cBrowserCleanerGlobal.GetValueOfRegistryKey(objSubKey, "Version");

                    if (!string.IsNullOrEmpty(sVersion))
                    {
                        string[] arrVersion = sVersion.Split('.');

                        // "11.0.9600.0" splits into four parts and gives 11, while a bare "11" has
                        // only one part and leaves the result at 0.
                        if (arrVersion.Length > 1)
                            nIEMajorVersion = Convert.ToInt32(arrVersion[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                oLogger.WriteLog("GetIeMajorVersion", "cBrowserCleanerGlobal", ex.Message);
            }

            return nIEMajorVersion;
        }
    }    
}
