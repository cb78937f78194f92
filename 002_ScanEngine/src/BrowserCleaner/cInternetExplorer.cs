using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace BrowserCleaner
{
    /// <summary>
    /// Internet Explorer's add-ons, all registered in the registry: browser helper objects,
    /// toolbars, extensions (buttons and menu items) and downloaded ActiveX controls. An add-on
    /// is named by its COM class (HKCR\CLSID\{id}), implemented by that class's InprocServer32
    /// file, and switched off by the user through Flags=1 under
    /// HKCU\...\Ext\Settings\{id}. Home page and search scopes are IE's settings under HKCU.
    /// </summary>
    public class cInternetExplorer : cBrowser<cAddonDetailIE>
    {
        private const string BHO_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
        private const string BHO_KEY_WOW = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
        private const string TOOLBAR_KEY = @"SOFTWARE\Microsoft\Internet Explorer\Toolbar";
        private const string TOOLBAR_KEY_WOW = @"SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Toolbar";
        private const string EXTENSION_KEY = @"SOFTWARE\Microsoft\Internet Explorer\Extensions";
        private const string EXTENSION_KEY_WOW = @"SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Extensions";
        private const string ACTIVEX_KEY = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units";
        private const string EXT_SETTINGS_KEY = @"Software\Microsoft\Windows\CurrentVersion\Ext\Settings";
        private const string MAIN_KEY = @"Software\Microsoft\Internet Explorer\Main";
        private const string SEARCH_SCOPES_KEY = @"Software\Microsoft\Internet Explorer\SearchScopes";


        public cInternetExplorer()
        {
            try
            {
                string sExePath = string.Empty;
                RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\IEXPLORE.EXE", false);
                if (rkApp != null)
                {
                    sExePath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkApp, string.Empty).Trim('"');
                    rkApp.Close();
                }
                RegistryKey rkIE = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer", false);
                _bInstalled = File.Exists(sExePath) || rkIE != null;
                if (rkIE != null)
                {
                    rkIE.Close();
                }
                if (File.Exists(sExePath))
                {
                    _oIcon = cIcon.GetIcon(sExePath, cIcon.IconSize.Small);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "cInternetExplorer", ex.Message);
            }
        }

        /// <summary>
        /// Raises AddonFoundProgress for every registered BHO, toolbar, extension and ActiveX
        /// control. Returns false only when the listing failed.
        /// </summary>
        public bool ListAddon()
        {
            bool bRetVal = true;
            if (!_bInstalled || AddonFound == null)
            {
                return bRetVal;
            }
            try
            {
                foreach (string sKey in new string[] { BHO_KEY, BHO_KEY_WOW })
                {
                    foreach (string sId in GetSubKeyNames(Registry.LocalMachine, sKey))
                    {
                        ReportClass(sId, enumAddonType.AddonTypeBho, null);
                    }
                }
                foreach (string sKey in new string[] { TOOLBAR_KEY, TOOLBAR_KEY_WOW, TOOLBAR_KEY + @"\WebBrowser" })
                {
                    RegistryKey rkRoot = sKey.EndsWith("WebBrowser") ? Registry.CurrentUser : Registry.LocalMachine;
                    foreach (string sId in GetValueNames(rkRoot, sKey))
                    {
                        if (sId.StartsWith("{"))
                        {
                            ReportClass(sId, enumAddonType.AddonTypeToolbar, null);
                        }
                    }
                }
                foreach (RegistryKey rkRoot in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
                {
                    foreach (string sKey in new string[] { EXTENSION_KEY, EXTENSION_KEY_WOW })
                    {
                        foreach (string sId in GetSubKeyNames(rkRoot, sKey))
                        {
                            RegistryKey rkExt = rkRoot.OpenSubKey(sKey + @"\" + sId, false);
                            if (rkExt == null)
                            {
                                continue;
                            }
                            string sName = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkExt, "ButtonText");
                            if (string.IsNullOrEmpty(sName))
                            {
                                sName = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkExt, "MenuText");
                            }
                            string sPath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkExt, "Exec");
                            if (string.IsNullOrEmpty(sPath))
                            {
                                sPath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkExt, "Script");
                            }
                            rkExt.Close();
                            ReportClass(sId, enumAddonType.AddonTypeExtension, sName, sPath);
                        }
                    }
                }
                foreach (string sId in GetSubKeyNames(Registry.LocalMachine, ACTIVEX_KEY))
                {
                    ReportClass(sId, enumAddonType.AddonTypeActiveX, null);
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "ListAddon", ex.Message);
            }
            return bRetVal;
        }

        private static string[] GetSubKeyNames(RegistryKey rkRoot, string sKey)
        {
            RegistryKey rk = rkRoot.OpenSubKey(sKey, false);
            if (rk == null)
            {
                return new string[0];
            }
            string[] arrNames = rk.GetSubKeyNames();
            rk.Close();
            return arrNames;
        }

        private static string[] GetValueNames(RegistryKey rkRoot, string sKey)
        {
            RegistryKey rk = rkRoot.OpenSubKey(sKey, false);
            if (rk == null)
            {
                return new string[0];
            }
            string[] arrNames = rk.GetValueNames();
            rk.Close();
            return arrNames;
        }

        /// <summary>
        /// Reports one add-on: its name and file are those of its COM class unless given.
        /// </summary>
        private void ReportClass(string sId, enumAddonType oType, string sName, string sPath = null)
        {
            foreach (string sClassKey in new string[] { @"CLSID\" + sId, @"Wow6432Node\CLSID\" + sId })
            {
                RegistryKey rkClass = Registry.ClassesRoot.OpenSubKey(sClassKey, false);
                if (rkClass == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(sName))
                {
                    sName = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkClass, string.Empty);
                }
                RegistryKey rkServer = rkClass.OpenSubKey("InprocServer32", false);
                if (rkServer != null)
                {
                    if (string.IsNullOrEmpty(sPath))
                    {
                        sPath = Environment.ExpandEnvironmentVariables(cBrowserCleanerGlobal.GetValueOfRegistryKey(rkServer, string.Empty));
                    }
                    rkServer.Close();
                }
                rkClass.Close();
                break;
            }
            cAddonDetailIE oDetail = new cAddonDetailIE();
            oDetail.Id = sId;
            oDetail.Name = string.IsNullOrEmpty(sName) ? sId : sName;
            oDetail.Path = sPath ?? string.Empty;
            oDetail.Publisher = File.Exists(oDetail.Path) ? cBrowserCleanerGlobal.getPropertyFromFile(oDetail.Path, "CompanyName") : string.Empty;
            oDetail.Type = oType;
            oDetail.AddonEnabled = IsEnabled(sId);
            AddonFound(oDetail);
        }

        private static bool IsEnabled(string sId)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(EXT_SETTINGS_KEY + @"\" + sId, false);
            if (rk == null)
            {
                return true;
            }
            object oFlags = rk.GetValue("Flags");
            rk.Close();
            return oFlags == null || (Convert.ToInt32(oFlags) & 1) == 0;
        }

        /// <summary>
        /// Switches the add-on off (nState 1) or on (nState 0) for the user: Flags of its
        /// Ext\Settings key.
        /// </summary>
        private static void SetEnabledState(object Id, int nState)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(EXT_SETTINGS_KEY + @"\" + Convert.ToString(Id));
            rk.SetValue("Flags", (nState == 1) ? 1 : 0, RegistryValueKind.DWord);
            rk.Close();
        }

        private void EnableDisable(object Id, int nState, enumAddonType oType, enumAddonType oHandledType, string sMethod)
        {
            try
            {
                if (oType == oHandledType)
                {
                    SetEnabledState(Id, nState);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", sMethod, ex.Message);
            }
        }

        public void EnableDisableBHO(object Id, int nState, enumAddonType oType)
        {
            EnableDisable(Id, nState, oType, enumAddonType.AddonTypeBho, "EnableDisableBHO");
        }

        public void EnableDisableToolbar(object Id, int nState, enumAddonType oType)
        {
            EnableDisable(Id, nState, oType, enumAddonType.AddonTypeToolbar, "EnableDisableToolbar");
        }

        public void EnableDisableAddon(object Id, int nState, enumAddonType oType)
        {
            EnableDisable(Id, nState, oType, enumAddonType.AddonTypeExtension, "EnableDisableAddon");
        }

        public void EnableDisableActivex(object Id, int nState, enumAddonType oType)
        {
            EnableDisable(Id, nState, oType, enumAddonType.AddonTypeActiveX, "EnableDisableActivex");
        }

        /// <summary>
        /// The full names ("HKEY_...\...") of the registry keys that register the add-on as the
        /// given type and exist.
        /// </summary>
        private static List<string> GetRegistrationKeys(string sId, enumAddonType oType)
        {
            List<string> lstKeys = new List<string>();
            List<KeyValuePair<RegistryKey, string>> lstTry = new List<KeyValuePair<RegistryKey, string>>();
            switch (oType)
            {
                case enumAddonType.AddonTypeBho:
                    lstTry.Add(new KeyValuePair<RegistryKey, string>(Registry.LocalMachine, BHO_KEY + @"\" + sId));
                    lstTry.Add(new KeyValuePair<RegistryKey, string>(Registry.LocalMachine, BHO_KEY_WOW + @"\" + sId));
                    break;
                case enumAddonType.AddonTypeExtension:
                    foreach (RegistryKey rkRoot in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
                    {
                        lstTry.Add(new KeyValuePair<RegistryKey, string>(rkRoot, EXTENSION_KEY + @"\" + sId));
                        lstTry.Add(new KeyValuePair<RegistryKey, string>(rkRoot, EXTENSION_KEY_WOW + @"\" + sId));
                    }
                    break;
                case enumAddonType.AddonTypeActiveX:
                    lstTry.Add(new KeyValuePair<RegistryKey, string>(Registry.LocalMachine, ACTIVEX_KEY + @"\" + sId));
                    break;
            }
            lstTry.Add(new KeyValuePair<RegistryKey, string>(Registry.ClassesRoot, @"CLSID\" + sId));
            foreach (KeyValuePair<RegistryKey, string> oTry in lstTry)
            {
                RegistryKey rk = oTry.Key.OpenSubKey(oTry.Value, false);
                if (rk != null)
                {
                    lstKeys.Add(rk.Name);
                    rk.Close();
                }
            }
            return lstKeys;
        }

        /// <summary>
        /// Exports the registration key of the add-on (for a toolbar: its COM class) to a .reg
        /// file, which RestoreRegistryItem imports again.
        /// </summary>
        private bool BackupRegistration(object Id, string sBackupFileName, enumAddonType oType)
        {
            bool bRetVal = false;
            try
            {
                List<string> lstKeys = GetRegistrationKeys(Convert.ToString(Id), oType);
                if (lstKeys.Count > 0)
                {
                    bRetVal = new cRegistryBackupRestore().Backup_Restore_Registry(sBackupFileName, true, lstKeys[0], string.Empty);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "BackupRegistration", ex.Message);
            }
            return bRetVal;
        }

        public bool BackupBho(object Id, string sBackupFileName)
        {
            return BackupRegistration(Id, sBackupFileName, enumAddonType.AddonTypeBho);
        }

        public bool BackupToolbar(object Id, string sBackupFileName)
        {
            return BackupRegistration(Id, sBackupFileName, enumAddonType.AddonTypeToolbar);
        }

        public bool BackupExtension(object Id, string sBackupFileName)
        {
            return BackupRegistration(Id, sBackupFileName, enumAddonType.AddonTypeExtension);
        }

        public bool BackupActiveX(object Id, string sBackupFileName)
        {
            return BackupRegistration(Id, sBackupFileName, enumAddonType.AddonTypeActiveX);
        }

        public bool RestoreRegistryItem(string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                bRetVal = new cRegistryBackupRestore().Backup_Restore_Registry(sBackupFileName, false, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "RestoreRegistryItem", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes an infected add-on: its registration (a toolbar's entry in the toolbar lists)
        /// and its file.
        /// </summary>
        public bool CleanInfections(enumAddonType oType, object Id, string sPath)
        {
            bool bRetVal = false;
            try
            {
                string sId = Convert.ToString(Id);
                if (oType == enumAddonType.AddonTypeToolbar)
                {
                    foreach (string sKey in new string[] { TOOLBAR_KEY, TOOLBAR_KEY_WOW, TOOLBAR_KEY + @"\WebBrowser" })
                    {
                        RegistryKey rk = (sKey.EndsWith("WebBrowser") ? Registry.CurrentUser : Registry.LocalMachine).OpenSubKey(sKey, true);
                        if (rk != null)
                        {
                            rk.DeleteValue(sId, false);
                            rk.Close();
                        }
                    }
                }
                else
                {
                    foreach (string sKeyName in GetRegistrationKeys(sId, oType))
                    {
                        if (sKeyName.StartsWith(Registry.ClassesRoot.Name))
                        {
                            continue;
                        }
                        RegistryKey rkRoot = sKeyName.StartsWith(Registry.CurrentUser.Name) ? Registry.CurrentUser : Registry.LocalMachine;
                        rkRoot.DeleteSubKeyTree(sKeyName.Substring(sKeyName.IndexOf('\\') + 1), false);
                    }
                }
                if (!string.IsNullOrEmpty(sPath) && File.Exists(sPath))
                {
                    File.Delete(sPath);
                }
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "CleanInfections", ex.Message);
            }
            return bRetVal;
        }

        public string GetHomePage()
        {
            string sHomePage = string.Empty;
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(MAIN_KEY, false);
                if (rk != null)
                {
                    sHomePage = cBrowserCleanerGlobal.GetValueOfRegistryKey(rk, "Start Page");
                    rk.Close();
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "GetHomePage", ex.Message);
            }
            return sHomePage;
        }

        /// <summary>
        /// Sets IE's start page; an empty one removes the user's setting, so IE's default comes
        /// back.
        /// </summary>
        public bool SetHomePage(string sHomePage)
        {
            bool bRetVal = false;
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(MAIN_KEY);
                if (string.IsNullOrEmpty(sHomePage))
                {
                    rk.DeleteValue("Start Page", false);
                }
                else
                {
                    rk.SetValue("Start Page", sHomePage);
                }
                rk.Close();
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "SetHomePage", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// IE's search scopes by key, with the key of the default one.
        /// </summary>
        public Dictionary<string, cSearchengineDetail> GetSearchEngines(out string sDefaultSearchEngineKey)
        {
            sDefaultSearchEngineKey = string.Empty;
            Dictionary<string, cSearchengineDetail> dSearchEngines = new Dictionary<string, cSearchengineDetail>();
            try
            {
                RegistryKey rkScopes = Registry.CurrentUser.OpenSubKey(SEARCH_SCOPES_KEY, false);
                if (rkScopes != null)
                {
                    sDefaultSearchEngineKey = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkScopes, "DefaultScope");
                    foreach (string sKey in rkScopes.GetSubKeyNames())
                    {
                        RegistryKey rkScope = rkScopes.OpenSubKey(sKey, false);
                        if (rkScope == null)
                        {
                            continue;
                        }
                        cSearchengineDetail oDetail = new cSearchengineDetail();
                        oDetail.SearchEngineKey = sKey;
                        oDetail.DisplayName = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkScope, "DisplayName");
                        string sFavIcon = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkScope, "FaviconPath");
                        if (File.Exists(sFavIcon))
                        {
                            try
                            {
                                oDetail.FavIconImage = sFavIcon.EndsWith(".ico", StringComparison.OrdinalIgnoreCase) ? new Icon(sFavIcon, 16, 16).ToBitmap() : Image.FromFile(sFavIcon);
                            }
                            catch (Exception)
                            {
                                // A favicon that cannot be read leaves the engine without one.
                            }
                        }
                        rkScope.Close();
                        if (!string.IsNullOrEmpty(oDetail.DisplayName))
                        {
                            dSearchEngines[sKey] = oDetail;
                        }
                    }
                    rkScopes.Close();
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "GetSearchEngines", ex.Message);
            }
            return dSearchEngines;
        }

        /// <summary>
        /// Makes the search scope with this display name IE's default one.
        /// </summary>
        public bool SetSearchEngine(string sSearchEngineName)
        {
            bool bRetVal = false;
            try
            {
                string sDefaultKey;
                foreach (KeyValuePair<string, cSearchengineDetail> oEngine in GetSearchEngines(out sDefaultKey))
                {
                    if (oEngine.Value.DisplayName == sSearchEngineName)
                    {
                        RegistryKey rk = Registry.CurrentUser.CreateSubKey(SEARCH_SCOPES_KEY);
                        rk.SetValue("DefaultScope", oEngine.Key);
                        rk.Close();
                        bRetVal = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cInternetExplorer", "SetSearchEngine", ex.Message);
            }
            return bRetVal;
        }
    }
}
