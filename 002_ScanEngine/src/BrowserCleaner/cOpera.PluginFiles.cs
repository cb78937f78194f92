using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace BrowserCleaner
{
    /// <summary>
    /// Opera's plugins: the plugin files found in the folders and registry entries GetPlugins
    /// looks at, and their on/off state in the plugin.content list of Opera's Preferences.
    /// </summary>
    public partial class cOpera : IDisposable
    {
        // Plugin files already reported by this listing (lower case), so each is listed once.
        private List<string> _lstReportedPlugins;

        // Whether Adobe Reader 7 is installed (set by GetPlugins).
        private bool _bAdobeAcrobatInstalled;

        /// <summary>
        /// Reports every file of the folder whose name matches sPattern (by default the
        /// np*.dll names of browser plugins); bSearchSubFolders looks in its subfolders too.
        /// </summary>
        private void ParseDirectoryForPlugin(string sPath, string sPattern = @"np[^\.]*\.dll", bool bSearchSubFolders = false)
        {
            try
            {
                if (!Directory.Exists(sPath))
                {
                    return;
                }
                Regex oPattern = new Regex("^" + sPattern + "$", RegexOptions.IgnoreCase);
                foreach (string sFile in Directory.GetFiles(sPath, "*", bSearchSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    if (_StopIt)
                    {
                        break;
                    }
                    if (oPattern.IsMatch(Path.GetFileName(sFile)))
                    {
                        ParseFileForPlugin(sFile, string.Empty, false, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("ParseDirectoryForPlugin", "Exception", ex.Message);
            }
        }

        /// <summary>
        /// Reports one plugin file, named from its version information. bUseStateList takes its
        /// on/off state from Opera's plugin list where that lists the file, else bEnabled is used.
        /// A plugin brought by an extension carries that extension's key.
        /// </summary>
        private void ParseFileForPlugin(string sPluginPath, string sKeyOfExtension, bool bPluginWithExtension, bool bUseStateList, bool bEnabled)
        {
            try
            {
                if (string.IsNullOrEmpty(sPluginPath) || !File.Exists(sPluginPath))
                {
                    return;
                }
                string sFullPath = new FileInfo(sPluginPath).FullName;
                if (_lstReportedPlugins == null)
                {
                    _lstReportedPlugins = new List<string>();
                }
                if (_lstReportedPlugins.Contains(sFullPath.ToLower()))
                {
                    return;
                }
                _lstReportedPlugins.Add(sFullPath.ToLower());
                if (bUseStateList && _dicPluginStates != null && _dicPluginStates.ContainsKey(sFullPath.ToLower()))
                {
                    bool bListed;
                    if (bool.TryParse(_dicPluginStates[sFullPath.ToLower()], out bListed))
                    {
                        bEnabled = bListed;
                    }
                }
                string sName = cBrowserCleanerGlobal.getPropertyFromFile(sFullPath, "ProductName");
                if (string.IsNullOrEmpty(sName))
                {
                    sName = Path.GetFileNameWithoutExtension(sFullPath);
                }
                cAddonDetailOpera oDetail = new cAddonDetailOpera();
                oDetail.Name = sName;
                oDetail.Path = sFullPath;
                oDetail.Key = sFullPath;
                oDetail.Version = cBrowserCleanerGlobal.getPropertyFromFile(sFullPath, "FileVersion");
                oDetail.Publisher = cBrowserCleanerGlobal.getPropertyFromFile(sFullPath, "CompanyName");
                oDetail.Description = cBrowserCleanerGlobal.getPropertyFromFile(sFullPath, "FileDescription");
                oDetail.Type = enumAddonType.AddonTypePlugin;
                oDetail.AddonEnabled = bEnabled;
                oDetail.PluginWithExtension = bPluginWithExtension;
                oDetail.KeyOfExtension = sKeyOfExtension;
                oDetail.PathWithForwardSlash = sFullPath.Replace('\\', '/');
                if (PluginFoundProgress != null)
                {
                    PluginFoundProgress(oDetail.Name, oDetail.Path, oDetail.Publisher);
                }
                if (AddonFoundProgress != null)
                {
                    AddonFoundProgress(oDetail);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("ParseFileForPlugin", "Exception", ex.Message);
            }
        }

        /// <summary>
        /// Reports the plugin file named by the Path value of every subkey of a MozillaPlugins
        /// key.
        /// </summary>
        private void EnumeratePlugins(RegistryKey rkPlugins)
        {
            try
            {
                foreach (string sSubKey in rkPlugins.GetSubKeyNames())
                {
                    if (_StopIt)
                    {
                        break;
                    }
                    RegistryKey rkPlugin = rkPlugins.OpenSubKey(sSubKey, false);
                    if (rkPlugin != null)
                    {
                        ParseFileForPlugin(Convert.ToString(rkPlugin.GetValue("Path")), string.Empty, false, true, true);
                        rkPlugin.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("EnumeratePlugins", "Exception", ex.Message);
            }
        }

        /// <summary>
        /// Switches a plugin on or off in the plugin.content list of Opera's Preferences (matched
        /// by path, either slash); a plugin not listed yet is added with its name and version.
        /// </summary>
        public bool EnableDisableOperaPlugins(string sPath, string sName, string sVersion, bool blnEnable, bool bPluginWithExtension, string sPathWithForwardSlash, string sKey)
        {
            bool bRetVal = false;
            try
            {
                string sPreferencesPath = Path.Combine(_sProfilePath, "Preferences");
                Hashtable oRoot = File.Exists(sPreferencesPath) ? JSON.JsonDecode(File.ReadAllText(sPreferencesPath)) as Hashtable : null;
                if (oRoot == null)
                {
                    return bRetVal;
                }
                Hashtable oPlugin = oRoot["plugin"] as Hashtable;
                if (oPlugin == null)
                {
                    oPlugin = new Hashtable();
                    oRoot["plugin"] = oPlugin;
                }
                ArrayList oContent = oPlugin["content"] as ArrayList;
                if (oContent == null)
                {
                    oContent = new ArrayList();
                    oPlugin["content"] = oContent;
                }
                Hashtable oFound = null;
                foreach (object oItem in oContent)
                {
                    Hashtable oEntry = oItem as Hashtable;
                    string sListedPath = (oEntry != null) ? Convert.ToString(oEntry["path"]).Replace('\\', '/') : string.Empty;
                    if (string.Equals(sListedPath, sPath.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase) || string.Equals(sListedPath, sPathWithForwardSlash, StringComparison.OrdinalIgnoreCase))
                    {
                        oFound = oEntry;
                        break;
                    }
                }
                if (oFound == null)
                {
                    oFound = new Hashtable();
                    oFound["path"] = sPath;
                    oFound["name"] = sName;
                    oFound["version"] = sVersion;
                    oContent.Add(oFound);
                }
                oFound["enabled"] = blnEnable;
                File.WriteAllText(sPreferencesPath, JSON.JsonEncode(oRoot));
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "EnableDisableOperaPlugins", ex.Message);
            }
            return bRetVal;
        }
    }
}
