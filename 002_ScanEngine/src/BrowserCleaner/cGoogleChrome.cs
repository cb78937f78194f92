using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using ScanEngine.Utils;

namespace BrowserCleaner
{
    /// <summary>
    /// Google Chrome's extensions, apps and plugins. Chrome keeps one folder per profile under
    /// "Google\Chrome\User Data" in the local application data folder ("Default", "Profile 1" ...);
    /// each extension lives in the profile's Extensions\&lt;id&gt;\&lt;version&gt; folder with its
    /// manifest.json, and its state in the extensions.settings part of the profile's Preferences
    /// (or Secure Preferences). On other systems the same layout is looked for under the folder
    /// Environment.GetFolderPath gives for LocalApplicationData.
    /// </summary>
    public class cGoogleChrome : cBrowser<cAddonDetailGoogleChrome>
    {
        private readonly string _sUserDataPath;

        public cGoogleChrome()
        {
            _sUserDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.Combine("Google", Path.Combine("Chrome", "User Data")));
            try
            {
                string sExePath = string.Empty;
                RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe", false);
                if (rkApp != null)
                {
                    sExePath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkApp, string.Empty);
                    rkApp.Close();
                }
                _bInstalled = Directory.Exists(_sUserDataPath) || File.Exists(sExePath);
                if (File.Exists(sExePath))
                {
                    _oIcon = cIcon.GetIcon(sExePath, cIcon.IconSize.Small);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "cGoogleChrome", ex.Message);
            }
        }

        /// <summary>
        /// The profile folders: folders of User Data that hold a Preferences file or an
        /// Extensions folder.
        /// </summary>
        private List<string> GetProfilePaths()
        {
            List<string> lstProfiles = new List<string>();
            if (Directory.Exists(_sUserDataPath))
            {
                foreach (string sDir in Directory.GetDirectories(_sUserDataPath))
                {
                    if (File.Exists(Path.Combine(sDir, "Preferences")) || Directory.Exists(Path.Combine(sDir, "Extensions")))
                    {
                        lstProfiles.Add(sDir);
                    }
                }
            }
            return lstProfiles;
        }

        private static Hashtable ReadJsonFile(string sFilePath)
        {
            if (!File.Exists(sFilePath))
            {
                return null;
            }
            return JSON.JsonDecode(File.ReadAllText(sFilePath)) as Hashtable;
        }

        private static Hashtable GetChild(Hashtable oTable, string sKey)
        {
            return (oTable != null) ? oTable[sKey] as Hashtable : null;
        }

        /// <summary>
        /// extensions.settings of a profile: Secure Preferences first, then Preferences, whose
        /// entries win.
        /// </summary>
        private static Hashtable GetExtensionSettings(string sProfilePath)
        {
            Hashtable oSettings = new Hashtable();
            foreach (string sFile in new string[] { "Secure Preferences", "Preferences" })
            {
                Hashtable oFileSettings = GetChild(GetChild(ReadJsonFile(Path.Combine(sProfilePath, sFile)), "extensions"), "settings");
                if (oFileSettings != null)
                {
                    foreach (DictionaryEntry oEntry in oFileSettings)
                    {
                        oSettings[oEntry.Key] = oEntry.Value;
                    }
                }
            }
            return oSettings;
        }

        /// <summary>
        /// Resolves a "__MSG_name__" text of a manifest from the extension's _locales folder (the
        /// manifest's default_locale, else "en"); other texts come back as they are.
        /// </summary>
        private static string GetManifestText(Hashtable oManifest, string sKey, string sVersionPath)
        {
            string sText = Convert.ToString(oManifest[sKey]);
            if (!sText.StartsWith("__MSG_") || !sText.EndsWith("__"))
            {
                return sText;
            }
            string sMessageName = sText.Substring(6, sText.Length - 8);
            string sLocale = Convert.ToString(oManifest["default_locale"]);
            foreach (string sTryLocale in new string[] { sLocale, "en", "en_US" })
            {
                Hashtable oMessages = string.IsNullOrEmpty(sTryLocale) ? null : ReadJsonFile(Path.Combine(sVersionPath, Path.Combine("_locales", Path.Combine(sTryLocale, "messages.json"))));
                if (oMessages == null)
                {
                    continue;
                }
                foreach (DictionaryEntry oEntry in oMessages)
                {
                    if (string.Equals(Convert.ToString(oEntry.Key), sMessageName, StringComparison.OrdinalIgnoreCase) && oEntry.Value is Hashtable)
                    {
                        return Convert.ToString(((Hashtable)oEntry.Value)["message"]);
                    }
                }
            }
            return sText;
        }

        /// <summary>
        /// The folder of the newest version of an extension (the last one, in name order, that
        /// holds a manifest.json), or an empty string.
        /// </summary>
        private static string GetVersionPath(string sExtensionPath)
        {
            string sVersionPath = string.Empty;
            if (File.Exists(Path.Combine(sExtensionPath, "manifest.json")))
            {
                return sExtensionPath;
            }
            if (Directory.Exists(sExtensionPath))
            {
                string[] arrVersions = Directory.GetDirectories(sExtensionPath);
                Array.Sort(arrVersions, StringComparer.OrdinalIgnoreCase);
                foreach (string sDir in arrVersions)
                {
                    if (File.Exists(Path.Combine(sDir, "manifest.json")))
                    {
                        sVersionPath = sDir;
                    }
                }
            }
            return sVersionPath;
        }

        /// <summary>
        /// Raises AddonFoundProgress for every extension and app of every profile, for the plugins
        /// these extensions bring and for the plugins listed in the profile's Preferences.
        /// Returns false only when the listing failed.
        /// </summary>
        public bool ListAddon()
        {
            bool bRetVal = true;
            if (!_bInstalled)
            {
                return bRetVal;
            }
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    Hashtable oSettings = GetExtensionSettings(sProfilePath);
                    List<string> lstExtensionPaths = new List<string>();
                    string sExtensionsPath = Path.Combine(sProfilePath, "Extensions");
                    if (Directory.Exists(sExtensionsPath))
                    {
                        lstExtensionPaths.AddRange(Directory.GetDirectories(sExtensionsPath));
                    }
                    // Unpacked extensions are loaded from the folder their settings name.
                    foreach (DictionaryEntry oEntry in oSettings)
                    {
                        Hashtable oSetting = oEntry.Value as Hashtable;
                        string sPath = (oSetting != null) ? Convert.ToString(oSetting["path"]) : string.Empty;
                        if (Path.IsPathRooted(sPath) && Directory.Exists(sPath))
                        {
                            lstExtensionPaths.Add(sPath);
                        }
                    }
                    foreach (string sExtensionPath in lstExtensionPaths)
                    {
                        ReportExtension(sExtensionPath, oSettings);
                    }
                    ReportPreferencePlugins(sProfilePath);
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "ListAddon", ex.Message);
            }
            return bRetVal;
        }

        private void ReportExtension(string sExtensionPath, Hashtable oSettings)
        {
            try
            {
                string sVersionPath = GetVersionPath(sExtensionPath);
                Hashtable oManifest = ReadJsonFile(Path.Combine(sVersionPath, "manifest.json"));
                if (oManifest == null || AddonFound == null)
                {
                    return;
                }
                string sKey = Path.GetFileName(sExtensionPath);
                Hashtable oSetting = null;
                foreach (DictionaryEntry oEntry in oSettings)
                {
                    Hashtable oTry = oEntry.Value as Hashtable;
                    if (Convert.ToString(oEntry.Key) == sKey || (oTry != null && string.Equals(Convert.ToString(oTry["path"]), sExtensionPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        sKey = Convert.ToString(oEntry.Key);
                        oSetting = oTry;
                        break;
                    }
                }
                cAddonDetailGoogleChrome oDetail = new cAddonDetailGoogleChrome();
                oDetail.Key = sKey;
                oDetail.Name = GetManifestText(oManifest, "name", sVersionPath);
                oDetail.Description = GetManifestText(oManifest, "description", sVersionPath);
                oDetail.Version = Convert.ToString(oManifest["version"]);
                object oAuthor = oManifest["author"];
                oDetail.Publisher = (oAuthor is Hashtable) ? Convert.ToString(((Hashtable)oAuthor)["email"]) : Convert.ToString(oAuthor);
                oDetail.Path = sExtensionPath;
                oDetail.Type = oManifest.ContainsKey("app") ? enumAddonType.AddonTypeApps : enumAddonType.AddonTypeExtension;
                // state 0 (or a disable reason) marks an extension the user switched off.
                oDetail.AddonEnabled = true;
                if (oSetting != null)
                {
                    object oReasons = oSetting["disable_reasons"];
                    bool bReasons = (oReasons is ArrayList) ? ((ArrayList)oReasons).Count > 0 : (oReasons != null && Convert.ToInt64(oReasons) != 0);
                    if (bReasons || (oSetting.ContainsKey("state") && Convert.ToInt64(oSetting["state"]) == 0))
                    {
                        oDetail.AddonEnabled = false;
                    }
                }
                if (string.IsNullOrEmpty(oDetail.Name))
                {
                    oDetail.Name = sKey;
                }
                AddonFound(oDetail);

                ArrayList oPlugins = oManifest["plugins"] as ArrayList;
                if (oPlugins != null)
                {
                    foreach (object oPluginItem in oPlugins)
                    {
                        Hashtable oPlugin = oPluginItem as Hashtable;
                        if (oPlugin == null || string.IsNullOrEmpty(Convert.ToString(oPlugin["path"])))
                        {
                            continue;
                        }
                        cAddonDetailGoogleChrome oPluginDetail = new cAddonDetailGoogleChrome();
                        oPluginDetail.Path = Path.Combine(sVersionPath, Convert.ToString(oPlugin["path"]));
                        oPluginDetail.Name = Path.GetFileName(oPluginDetail.Path);
                        oPluginDetail.Key = oPluginDetail.Path;
                        oPluginDetail.Version = oDetail.Version;
                        oPluginDetail.Publisher = oDetail.Publisher;
                        oPluginDetail.Type = enumAddonType.AddonTypePlugin;
                        oPluginDetail.AddonEnabled = oDetail.AddonEnabled;
                        oPluginDetail.PluginWithExtension = true;
                        oPluginDetail.KeyOfExtension = sKey;
                        oPluginDetail.PathWithForwardSlash = oPluginDetail.Path.Replace('\\', '/');
                        AddonFound(oPluginDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "ReportExtension", ex.Message);
            }
        }

        /// <summary>
        /// The plugins of plugins.plugins_list in the profile's Preferences.
        /// </summary>
        private void ReportPreferencePlugins(string sProfilePath)
        {
            Hashtable oPreferences = ReadJsonFile(Path.Combine(sProfilePath, "Preferences"));
            ArrayList oPlugins = GetChild(oPreferences, "plugins") != null ? GetChild(oPreferences, "plugins")["plugins_list"] as ArrayList : null;
            if (oPlugins == null || AddonFound == null)
            {
                return;
            }
            foreach (object oPluginItem in oPlugins)
            {
                Hashtable oPlugin = oPluginItem as Hashtable;
                string sPath = (oPlugin != null) ? Convert.ToString(oPlugin["path"]) : string.Empty;
                if (string.IsNullOrEmpty(sPath))
                {
                    continue;
                }
                cAddonDetailGoogleChrome oDetail = new cAddonDetailGoogleChrome();
                oDetail.Path = sPath.Replace('/', Path.DirectorySeparatorChar);
                oDetail.PathWithForwardSlash = sPath.Replace('\\', '/');
                oDetail.Key = oDetail.Path;
                oDetail.Name = Convert.ToString(oPlugin["name"]);
                if (string.IsNullOrEmpty(oDetail.Name))
                {
                    oDetail.Name = Path.GetFileName(oDetail.Path);
                }
                oDetail.Version = Convert.ToString(oPlugin["version"]);
                oDetail.Description = Convert.ToString(oPlugin["description"]);
                oDetail.Type = enumAddonType.AddonTypePlugin;
                oDetail.AddonEnabled = !oPlugin.ContainsKey("enabled") || Convert.ToBoolean(oPlugin["enabled"]);
                AddonFound(oDetail);
            }
        }

        /// <summary>
        /// Changes the settings entry of an extension in every profile file that has one. The
        /// action gets the entry and returns whether the file must be written; the file is
        /// written back only then.
        /// </summary>
        private bool ChangeExtensionSetting(string sKey, Func<Hashtable, Hashtable, bool> oChange)
        {
            bool bChanged = false;
            foreach (string sProfilePath in GetProfilePaths())
            {
                foreach (string sFile in new string[] { "Preferences", "Secure Preferences" })
                {
                    string sFilePath = Path.Combine(sProfilePath, sFile);
                    Hashtable oRoot = ReadJsonFile(sFilePath);
                    Hashtable oSettings = GetChild(GetChild(oRoot, "extensions"), "settings");
                    if (oSettings != null && oChange(oSettings, oSettings[sKey] as Hashtable))
                    {
                        File.WriteAllText(sFilePath, JSON.JsonEncode(oRoot));
                        bChanged = true;
                    }
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Switches an extension off (nState 1) or on (nState 0) in its settings entry.
        /// </summary>
        public bool EnableExtensions(string sKey, int nState)
        {
            bool bRetVal = false;
            try
            {
                bRetVal = ChangeExtensionSetting(sKey, delegate (Hashtable oSettings, Hashtable oSetting)
                {
                    if (oSetting == null)
                    {
                        return false;
                    }
                    oSetting["state"] = (nState == 1) ? 0L : 1L;
                    oSetting["disable_reasons"] = (nState == 1) ? 1L : 0L;
                    return true;
                });
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "EnableExtensions", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Zips the extension folder sPath into sBackupFileName. objData receives the key, the
        /// folder and the settings entry (as JSON), which RestoreChromeExtensions reads back.
        /// </summary>
        public bool BackupChromeExtensions(string sKey, string sPath, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                string sSetting = string.Empty;
                foreach (string sProfilePath in GetProfilePaths())
                {
                    Hashtable oSetting = GetExtensionSettings(sProfilePath)[sKey] as Hashtable;
                    if (oSetting != null)
                    {
                        sSetting = JSON.JsonEncode(oSetting);
                        break;
                    }
                }
                bRetVal = cBrowserCleanerGlobal.ZipAddonBackup(sBackupFileName, sPath, sKey, sSetting, ref objData);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "BackupChromeExtensions", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Unzips a backup made by BackupChromeExtensions into the extension folder and puts its
        /// settings entry back, switched on.
        /// </summary>
        public bool RestoreChromeExtensions(string sPath, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                ArrayList lstDetails = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject(objData);
                string sKey = Convert.ToString(lstDetails[0]);
                Hashtable oSetting = JSON.JsonDecode(Convert.ToString(lstDetails[2])) as Hashtable;
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                cXceedZip oZipper = new cXceedZip();
                bRetVal = oZipper.ExtractArchive(sBackupFileName, sPath, "*", string.Empty);
                oZipper.Dispose();
                if (oSetting != null)
                {
                    oSetting["state"] = 1L;
                    oSetting["disable_reasons"] = 0L;
                    string sProfilePath = Path.GetDirectoryName(Path.GetDirectoryName(sPath));
                    string sFilePath = Path.Combine(sProfilePath, "Preferences");
                    Hashtable oRoot = ReadJsonFile(sFilePath) ?? new Hashtable();
                    if (GetChild(oRoot, "extensions") == null)
                    {
                        oRoot["extensions"] = new Hashtable();
                    }
                    Hashtable oExtensions = GetChild(oRoot, "extensions");
                    if (GetChild(oExtensions, "settings") == null)
                    {
                        oExtensions["settings"] = new Hashtable();
                    }
                    GetChild(oExtensions, "settings")[sKey] = oSetting;
                    File.WriteAllText(sFilePath, JSON.JsonEncode(oRoot));
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "RestoreChromeExtensions", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Switches a plugin on or off in plugins.plugins_list of every profile's Preferences,
        /// matched by its path as Chrome writes it; a plugin not listed there yet is added.
        /// </summary>
        public bool EnableDisableChromePlugins(string sPath, string sName, string sVersion, bool blnEnable, bool bPluginWithExtension, string sPathWithForwardSlash, string sKeyOfExtension)
        {
            bool bRetVal = false;
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    string sFilePath = Path.Combine(sProfilePath, "Preferences");
                    Hashtable oRoot = ReadJsonFile(sFilePath);
                    if (oRoot == null)
                    {
                        continue;
                    }
                    if (GetChild(oRoot, "plugins") == null)
                    {
                        oRoot["plugins"] = new Hashtable();
                    }
                    Hashtable oPluginsNode = GetChild(oRoot, "plugins");
                    ArrayList oPlugins = oPluginsNode["plugins_list"] as ArrayList;
                    if (oPlugins == null)
                    {
                        oPlugins = new ArrayList();
                        oPluginsNode["plugins_list"] = oPlugins;
                    }
                    Hashtable oFound = null;
                    foreach (object oItem in oPlugins)
                    {
                        Hashtable oPlugin = oItem as Hashtable;
                        string sListedPath = (oPlugin != null) ? Convert.ToString(oPlugin["path"]).Replace('\\', '/') : string.Empty;
                        if (string.Equals(sListedPath, sPathWithForwardSlash, StringComparison.OrdinalIgnoreCase))
                        {
                            oFound = oPlugin;
                            break;
                        }
                    }
                    if (oFound == null)
                    {
                        oFound = new Hashtable();
                        oFound["path"] = string.IsNullOrEmpty(sPathWithForwardSlash) ? sPath : sPathWithForwardSlash;
                        oFound["name"] = sName;
                        oFound["version"] = sVersion;
                        oPlugins.Add(oFound);
                    }
                    oFound["enabled"] = blnEnable;
                    File.WriteAllText(sFilePath, JSON.JsonEncode(oRoot));
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "EnableDisableChromePlugins", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes an infected extension or app (its folder and its settings entries) or deletes
        /// an infected plugin file.
        /// </summary>
        public bool CleanInfections(enumAddonType oType, string sKey, string sPath)
        {
            bool bRetVal = false;
            try
            {
                switch (oType)
                {
                    case enumAddonType.AddonTypeExtension:
                    case enumAddonType.AddonTypeApps:
                        ChangeExtensionSetting(sKey, delegate (Hashtable oSettings, Hashtable oSetting)
                        {
                            if (oSetting == null)
                            {
                                return false;
                            }
                            oSettings.Remove(sKey);
                            return true;
                        });
                        if (Directory.Exists(sPath))
                        {
                            Directory.Delete(sPath, true);
                        }
                        bRetVal = true;
                        break;
                    case enumAddonType.AddonTypePlugin:
                        if (File.Exists(sPath))
                        {
                            File.Delete(sPath);
                        }
                        bRetVal = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "CleanInfections", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// The home page of the first profile that sets one, or an empty string.
        /// </summary>
        public string GetHomePage()
        {
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    Hashtable oRoot = ReadJsonFile(Path.Combine(sProfilePath, "Preferences"));
                    if (oRoot != null && !string.IsNullOrEmpty(Convert.ToString(oRoot["homepage"])))
                    {
                        return Convert.ToString(oRoot["homepage"]);
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "GetHomePage", ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the home page of every profile; an empty one puts back Chrome's own (the new tab
        /// page).
        /// </summary>
        public bool SetHomePage(string sHomePage)
        {
            bool bRetVal = false;
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    string sFilePath = Path.Combine(sProfilePath, "Preferences");
                    Hashtable oRoot = ReadJsonFile(sFilePath);
                    if (oRoot == null)
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(sHomePage))
                    {
                        oRoot.Remove("homepage");
                    }
                    else
                    {
                        oRoot["homepage"] = sHomePage;
                    }
                    oRoot["homepage_is_newtabpage"] = string.IsNullOrEmpty(sHomePage);
                    File.WriteAllText(sFilePath, JSON.JsonEncode(oRoot));
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cGoogleChrome", "SetHomePage", ex.Message);
            }
            return bRetVal;
        }
    }
}
