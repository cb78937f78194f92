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
    /// Firefox's add-ons. The profiles are named in Mozilla\Firefox\profiles.ini under the
    /// application data folder (on other systems: under the folder Environment.GetFolderPath
    /// gives for ApplicationData). Each profile lists its add-ons in extensions.json (kept by
    /// Firefox) and keeps their files in its extensions folder; its settings are in prefs.js.
    /// </summary>
    public class cFireFox : cBrowser<cAddonDetailFF>
    {
        private const string APP_DISABLED = "<app-disabled>";
        private readonly string _sFirefoxDataPath;

        public cFireFox()
        {
            _sFirefoxDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Mozilla", "Firefox"));
            try
            {
                string sExePath = string.Empty;
                RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\firefox.exe", false);
                if (rkApp != null)
                {
                    sExePath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkApp, string.Empty);
                    rkApp.Close();
                }
                _bInstalled = File.Exists(Path.Combine(_sFirefoxDataPath, "profiles.ini")) || File.Exists(sExePath);
                if (File.Exists(sExePath))
                {
                    _oIcon = cIcon.GetIcon(sExePath, cIcon.IconSize.Small);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "cFireFox", ex.Message);
            }
        }

        /// <summary>
        /// The profile folders named by the Path entries of profiles.ini (relative to the
        /// Firefox folder when IsRelative=1) that exist.
        /// </summary>
        private List<string> GetProfilePaths()
        {
            List<string> lstProfiles = new List<string>();
            string sIniPath = Path.Combine(_sFirefoxDataPath, "profiles.ini");
            if (!File.Exists(sIniPath))
            {
                return lstProfiles;
            }
            string sPath = null;
            bool bRelative = true;
            List<string> lstLines = new List<string>(File.ReadAllLines(sIniPath));
            lstLines.Add("[");
            foreach (string sRawLine in lstLines)
            {
                string sLine = sRawLine.Trim();
                if (sLine.StartsWith("["))
                {
                    if (!string.IsNullOrEmpty(sPath))
                    {
                        string sProfilePath = bRelative ? Path.Combine(_sFirefoxDataPath, sPath.Replace('/', Path.DirectorySeparatorChar)) : sPath;
                        if (Directory.Exists(sProfilePath) && !lstProfiles.Contains(sProfilePath))
                        {
                            lstProfiles.Add(sProfilePath);
                        }
                    }
                    sPath = null;
                    bRelative = true;
                }
                else if (sLine.StartsWith("Path=", StringComparison.OrdinalIgnoreCase))
                {
                    sPath = sLine.Substring(5);
                }
                else if (sLine.StartsWith("IsRelative=", StringComparison.OrdinalIgnoreCase))
                {
                    bRelative = sLine.Substring(11).Trim() == "1";
                }
            }
            return lstProfiles;
        }

        private static Hashtable ReadExtensionsJson(string sProfilePath)
        {
            string sFilePath = Path.Combine(sProfilePath, "extensions.json");
            return File.Exists(sFilePath) ? JSON.JsonDecode(File.ReadAllText(sFilePath)) as Hashtable : null;
        }

        private static ArrayList GetAddons(Hashtable oRoot)
        {
            return (oRoot != null) ? oRoot["addons"] as ArrayList : null;
        }

        private static Hashtable FindAddon(Hashtable oRoot, string sId)
        {
            ArrayList oAddons = GetAddons(oRoot);
            if (oAddons != null)
            {
                foreach (object oItem in oAddons)
                {
                    Hashtable oAddon = oItem as Hashtable;
                    if (oAddon != null && Convert.ToString(oAddon["id"]) == sId)
                    {
                        return oAddon;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Raises AddonFoundProgress for every extension and plugin of every profile that the
        /// user installed (Firefox's own built-in and system add-ons are left out). A profile
        /// without extensions.json is listed from its extensions folder. Returns false only when
        /// the listing failed.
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
                    ArrayList oAddons = GetAddons(ReadExtensionsJson(sProfilePath));
                    if (oAddons != null)
                    {
                        foreach (object oItem in oAddons)
                        {
                            ReportAddon(sProfilePath, oItem as Hashtable);
                        }
                    }
                    else
                    {
                        ReportExtensionsFolder(sProfilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "ListAddon", ex.Message);
            }
            return bRetVal;
        }

        private void ReportAddon(string sProfilePath, Hashtable oAddon)
        {
            if (oAddon == null || AddonFound == null)
            {
                return;
            }
            string sType = Convert.ToString(oAddon["type"]);
            string sLocation = Convert.ToString(oAddon["location"]);
            if ((sType != "extension" && sType != "plugin") || sLocation.StartsWith("app-system") || sLocation == "app-builtin" || Convert.ToBoolean(oAddon["hidden"] ?? false))
            {
                return;
            }
            cAddonDetailFF oDetail = new cAddonDetailFF();
            oDetail.Id = Convert.ToString(oAddon["id"]);
            Hashtable oLocale = oAddon["defaultLocale"] as Hashtable;
            if (oLocale != null)
            {
                oDetail.Name = Convert.ToString(oLocale["name"]);
                oDetail.Description = Convert.ToString(oLocale["description"]);
                oDetail.Publisher = Convert.ToString(oLocale["creator"]);
            }
            if (string.IsNullOrEmpty(oDetail.Name))
            {
                oDetail.Name = oDetail.Id;
            }
            oDetail.Path = Convert.ToString(oAddon["path"]);
            if (string.IsNullOrEmpty(oDetail.Path))
            {
                oDetail.Path = Path.Combine(Path.Combine(sProfilePath, "extensions"), oDetail.Id + ".xpi");
            }
            oDetail.Type = (sType == "plugin") ? enumAddonType.AddonTypePlugin : enumAddonType.AddonTypeExtension;
            oDetail.AddonEnabled = !Convert.ToBoolean(oAddon["userDisabled"] ?? false);
            oDetail.Active = Convert.ToBoolean(oAddon["active"] ?? oDetail.AddonEnabled);
            oDetail.AppDisabled = Convert.ToBoolean(oAddon["appDisabled"] ?? false) ? APP_DISABLED : string.Empty;
            AddonFound(oDetail);
        }

        /// <summary>
        /// Lists the .xpi files and add-on folders of a profile's extensions folder, named by
        /// their manifest.json where a folder has one, else by their id.
        /// </summary>
        private void ReportExtensionsFolder(string sProfilePath)
        {
            string sExtensionsPath = Path.Combine(sProfilePath, "extensions");
            if (!Directory.Exists(sExtensionsPath) || AddonFound == null)
            {
                return;
            }
            List<string> lstEntries = new List<string>(Directory.GetFiles(sExtensionsPath, "*.xpi"));
            lstEntries.AddRange(Directory.GetDirectories(sExtensionsPath));
            foreach (string sEntry in lstEntries)
            {
                cAddonDetailFF oDetail = new cAddonDetailFF();
                oDetail.Id = File.Exists(sEntry) ? Path.GetFileNameWithoutExtension(sEntry) : Path.GetFileName(sEntry);
                oDetail.Path = sEntry;
                Hashtable oManifest = File.Exists(Path.Combine(sEntry, "manifest.json")) ? JSON.JsonDecode(File.ReadAllText(Path.Combine(sEntry, "manifest.json"))) as Hashtable : null;
                if (oManifest != null)
                {
                    oDetail.Name = Convert.ToString(oManifest["name"]);
                    oDetail.Description = Convert.ToString(oManifest["description"]);
                    oDetail.Publisher = Convert.ToString(oManifest["author"]);
                }
                if (string.IsNullOrEmpty(oDetail.Name))
                {
                    oDetail.Name = oDetail.Id;
                }
                oDetail.Type = enumAddonType.AddonTypeExtension;
                oDetail.AddonEnabled = true;
                oDetail.Active = true;
                AddonFound(oDetail);
            }
        }

        /// <summary>
        /// Changes the extensions.json entry of an add-on in every profile that lists it and
        /// writes the file back when the action reports a change.
        /// </summary>
        private bool ChangeAddonEntry(string sId, Func<ArrayList, Hashtable, bool> oChange)
        {
            bool bChanged = false;
            foreach (string sProfilePath in GetProfilePaths())
            {
                Hashtable oRoot = ReadExtensionsJson(sProfilePath);
                Hashtable oAddon = FindAddon(oRoot, sId);
                if (oAddon != null && oChange(GetAddons(oRoot), oAddon))
                {
                    File.WriteAllText(Path.Combine(sProfilePath, "extensions.json"), JSON.JsonEncode(oRoot));
                    bChanged = true;
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Switches an extension on or off for the user. blnNodeActive tells that Firefox runs
        /// it now: its running state then follows the switch too.
        /// </summary>
        public bool EnableExtensions1(string sPath, string sId, bool blnEnableStatus, bool blnNodeActive)
        {
            bool bRetVal = false;
            try
            {
                bRetVal = ChangeAddonEntry(sId, delegate (ArrayList oAddons, Hashtable oAddon)
                {
                    oAddon["userDisabled"] = !blnEnableStatus;
                    if (blnNodeActive)
                    {
                        oAddon["active"] = blnEnableStatus;
                    }
                    return true;
                });
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "EnableExtensions1", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes what Firefox remembers of the extension from its start-up caches
        /// (addonStartup.json.lz4 and extensions.ini of the profiles that list it), so that it
        /// reads the add-on's state from extensions.json again at its next start.
        /// </summary>
        public bool RemoveExtensionsp(string sPath, string sId)
        {
            bool bRetVal = false;
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    if (FindAddon(ReadExtensionsJson(sProfilePath), sId) == null)
                    {
                        continue;
                    }
                    foreach (string sCache in new string[] { "addonStartup.json.lz4", "extensions.ini" })
                    {
                        if (File.Exists(Path.Combine(sProfilePath, sCache)))
                        {
                            File.Delete(Path.Combine(sProfilePath, sCache));
                        }
                    }
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "RemoveExtensionsp", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Zips the add-on's file or folder into sBackupFileName. objData receives the id, the
        /// path and the extensions.json entry (as JSON), which RestoreExtensions reads back.
        /// </summary>
        public bool BackupExtensions(string sId, string sPath, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                string sEntry = string.Empty;
                foreach (string sProfilePath in GetProfilePaths())
                {
                    Hashtable oAddon = FindAddon(ReadExtensionsJson(sProfilePath), sId);
                    if (oAddon != null)
                    {
                        sEntry = JSON.JsonEncode(oAddon);
                        break;
                    }
                }
                bRetVal = cBrowserCleanerGlobal.ZipAddonBackup(sBackupFileName, sPath, sId, sEntry, ref objData);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "BackupExtensions", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Unzips a backup made by BackupExtensions back to the add-on's place and puts its
        /// extensions.json entry back, switched on, in the profile that holds that place.
        /// </summary>
        public bool RestoreExtensions(string sPath, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                ArrayList lstDetails = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject(objData);
                string sId = Convert.ToString(lstDetails[0]);
                Hashtable oEntry = JSON.JsonDecode(Convert.ToString(lstDetails[2])) as Hashtable;
                // A zipped file goes back into its folder; a zipped folder's content into it.
                string sTarget = sPath.EndsWith(".xpi", StringComparison.OrdinalIgnoreCase) ? Path.GetDirectoryName(sPath) : sPath;
                if (!Directory.Exists(sTarget))
                {
                    Directory.CreateDirectory(sTarget);
                }
                cXceedZip oZipper = new cXceedZip();
                bRetVal = oZipper.ExtractArchive(sBackupFileName, sTarget, "*", string.Empty);
                oZipper.Dispose();
                if (oEntry != null)
                {
                    oEntry["userDisabled"] = false;
                    foreach (string sProfilePath in GetProfilePaths())
                    {
                        if (!sPath.StartsWith(sProfilePath, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        Hashtable oRoot = ReadExtensionsJson(sProfilePath) ?? new Hashtable();
                        ArrayList oAddons = GetAddons(oRoot);
                        if (oAddons == null)
                        {
                            oAddons = new ArrayList();
                            oRoot["addons"] = oAddons;
                        }
                        Hashtable oOld = FindAddon(oRoot, sId);
                        if (oOld != null)
                        {
                            oAddons.Remove(oOld);
                        }
                        oAddons.Add(oEntry);
                        File.WriteAllText(Path.Combine(sProfilePath, "extensions.json"), JSON.JsonEncode(oRoot));
                    }
                    RemoveExtensionsp(sPath, sId);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "RestoreExtensions", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Sets plugin.state.&lt;plugin file name&gt; in the prefs.js of every profile: 2 lets
        /// Firefox run the plugin, 0 switches it off.
        /// </summary>
        public bool EnableDisablePlugins_new(string sPath, bool blnEnable)
        {
            bool bRetVal = false;
            try
            {
                string sPref = "plugin.state." + Path.GetFileNameWithoutExtension(sPath).ToLowerInvariant();
                foreach (string sProfilePath in GetProfilePaths())
                {
                    bRetVal = SetUserPref(sProfilePath, sPref, blnEnable ? "2" : "0");
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "EnableDisablePlugins_new", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes an infected add-on: its file or folder and its extensions.json entry (a plugin
        /// only by its file).
        /// </summary>
        public bool CleanInfections(enumAddonType oType, string sId, string sPath)
        {
            bool bRetVal = false;
            try
            {
                if (oType == enumAddonType.AddonTypeExtension)
                {
                    RemoveExtensionsp(sPath, sId);
                    ChangeAddonEntry(sId, delegate (ArrayList oAddons, Hashtable oAddon)
                    {
                        oAddons.Remove(oAddon);
                        return true;
                    });
                }
                if (File.Exists(sPath))
                {
                    File.Delete(sPath);
                }
                else if (Directory.Exists(sPath))
                {
                    Directory.Delete(sPath, true);
                }
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "CleanInfections", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// The user_pref line of prefs.js that sets sPref, or -1.
        /// </summary>
        private static int FindUserPref(List<string> lstLines, string sPref)
        {
            string sStart = "user_pref(\"" + sPref + "\",";
            return lstLines.FindIndex(delegate (string sLine) { return sLine.Replace(" ", string.Empty).StartsWith(sStart); });
        }

        /// <summary>
        /// Writes user_pref(sPref, sValue) into the profile's prefs.js (sValue is written as it
        /// is: quote strings first); a null sValue removes the setting.
        /// </summary>
        private static bool SetUserPref(string sProfilePath, string sPref, string sValue)
        {
            string sFilePath = Path.Combine(sProfilePath, "prefs.js");
            List<string> lstLines = File.Exists(sFilePath) ? new List<string>(File.ReadAllLines(sFilePath)) : new List<string>();
            int nIndex = FindUserPref(lstLines, sPref);
            if (nIndex >= 0)
            {
                lstLines.RemoveAt(nIndex);
            }
            if (sValue != null)
            {
                lstLines.Add("user_pref(\"" + sPref + "\", " + sValue + ");");
            }
            File.WriteAllLines(sFilePath, lstLines.ToArray());
            return true;
        }

        /// <summary>
        /// The browser.startup.homepage of the first profile that sets one, or an empty string.
        /// </summary>
        public string GetHomePage()
        {
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    string sFilePath = Path.Combine(sProfilePath, "prefs.js");
                    List<string> lstLines = File.Exists(sFilePath) ? new List<string>(File.ReadAllLines(sFilePath)) : new List<string>();
                    int nIndex = FindUserPref(lstLines, "browser.startup.homepage");
                    if (nIndex >= 0)
                    {
                        string sLine = lstLines[nIndex];
                        int nStart = sLine.IndexOf('"', sLine.IndexOf(',')) + 1;
                        int nEnd = sLine.LastIndexOf('"');
                        if (nStart > 0 && nEnd > nStart)
                        {
                            return sLine.Substring(nStart, nEnd - nStart);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "GetHomePage", ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets browser.startup.homepage in every profile; an empty one removes the setting, so
        /// Firefox's own home page comes back.
        /// </summary>
        public bool SetHomePage(string sHomePage)
        {
            bool bRetVal = false;
            try
            {
                foreach (string sProfilePath in GetProfilePaths())
                {
                    string sValue = string.IsNullOrEmpty(sHomePage) ? null : "\"" + sHomePage.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                    bRetVal = SetUserPref(sProfilePath, "browser.startup.homepage", sValue);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cFireFox", "SetHomePage", ex.Message);
            }
            return bRetVal;
        }
    }
}
