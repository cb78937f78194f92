/*
 * Detects an installed application by a registry value that must name an existing file, then lists
 * its extensions and plugin modules and reads or rewrites settings held in property-list files.
 * The constructor runs GetDirandProfilePath, which sets _bInstalled and three paths: a support
 * folder, a bundle directory, and the settings plist in _sAccessTokenFilePath. Most public methods
 * return early when _bInstalled is false. ListAddon drives a scan: GetExtensions raises
 * ShowProgress, then calls GetSafariExtensions and GetPlugins, which report each find through the
 * found-item events. Each method catches its own exceptions and logs them, so callers see only a
 * false, empty or null result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using System.Web;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using ScanEngine.Utils;

namespace BrowserCleaner
{
    public class cSafari : IDisposable
    {
        #region Events
        /// <summary>
        /// Raised by GetExtensions before each scan step. Every raise passes the same
        /// cProgressEventArg instance, with only CustomStatus changed between raises.
        /// </summary>
        public event delShowProgress ShowProgress;
        /// <summary>
        /// Receives seven items per extension, in this order: name, publisher, description,
        /// version, bundle directory name, archive file name and the enabled flag.
        /// </summary>
        public event delItemFoundProgress ExtensionFoundProgress;
        /// <summary>
        /// Receives six items per plugin file, in this order: product name, full file path, product
        /// version, file description, company name and the location it was found under (a folder
        /// path or a registry key name).
        /// </summary>
        public event delItemFoundProgress PluginFoundProgress;
        /// <summary>
        /// Raised for both extensions and plugins. The Type field of the cAddonDetailSafari tells
        /// them apart, and only extensions fill ArchiveFileName and BundleDirectoryName.
        /// </summary>
        public event delAddonFoundProgress AddonFoundProgress;
        #endregion

        #region Global variable declaration
        /// <summary>
        /// Directory of the file named by the registry value. It stays empty unless installation
        /// was detected. GetExtensions skips both the extension and the plugin steps when this
        /// directory does not exist.
        /// </summary>
        private string _sDirectLoc;
        private List<string> _lstFilesPattern;
        /// <summary>
        /// Cancellation flag, read between steps and inside every enumeration loop. No scan method
        /// resets it, so after a stop the caller must set Stop back to false before scanning again.
        /// </summary>
        private bool _bStop;
        /// <summary>
        /// Set by GetPlugins from the settings plist. ParseFileForPlugin reports its inverse as
        /// AddonEnabled, so every plugin in one run gets the same enabled state.
        /// </summary>
        private bool _bPluginsDisabled;
        /// <summary>
        /// True only when the registry value is non-empty and names a file that exists at
        /// construction time.
        /// </summary>
        private bool _bInstalled;
        /// <summary>
        /// Per-extension metadata folder under LocalApplicationData. Extension folders are this
        /// path joined with an entry's directory name.
        /// </summary>
        private string _sSupportFolderPath;
        /// <summary>
        /// Folder under roaming ApplicationData that holds the bundle list plist and each
        /// extension's archive file.
        /// </summary>
        private string _sBundleDirectoryPath;
        /// <summary>
        /// Settings plist under roaming ApplicationData. The enable flags, start page and search
        /// engine key are all read from and written to this one file.
        /// </summary>
        private string _sAccessTokenFilePath;
        /// <summary>
        /// File names of plugins already reported in the current GetPlugins run. A name is added
        /// before its events fire, so a file with the same name found later in another folder or
        /// registry key is skipped.
        /// </summary>
        private List<string> _lstAppExts;
        #endregion

        #region Global strings

        #endregion

        #region Global members

        /// <summary>
        /// Set from the settings plist by GetSafariExtensions. While true, every extension is
        /// reported as disabled whatever its own entry says. It is only assigned when the key
        /// exists, so a value from an earlier scan carries over otherwise.
        /// </summary>
        private bool _AllExtensionsDisabledFromTop = false;

        #endregion

        #region Public Properties

        public bool AllExtensionsDisabledFromTop
        {
            get { return _AllExtensionsDisabledFromTop; }
            set { _AllExtensionsDisabledFromTop = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Fields are set to empty values first, so that a failed detection leaves empty paths and
        /// _bInstalled false rather than nulls.
        /// </summary>
        public cSafari()
        {
            _sDirectLoc = string.Empty;
            _lstFilesPattern = new List<string>();
            _bStop = false;
            _bInstalled = false;
            _sSupportFolderPath = string.Empty;
            _sBundleDirectoryPath = string.Empty;
            _sAccessTokenFilePath = string.Empty;
            try
            {
                // Detection happens once, here. A later install or uninstall is not seen unless
                // GetDirandProfilePath is called again.
                GetDirandProfilePath();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1112218795 ^ -1113352317), cStrings.Get(533012207 ^ 533872105), ex.Message);
            }
        }
        #endregion

        #region Global Functions
        /// <summary>
        /// Setting this to true makes any running scan leave its loops at the next check. Work
        /// already reported through events is not undone.
        /// </summary>
        public bool Stop
        {
            get { return _bStop; }
            set { _bStop = value; }
        }
        public bool Installed
        {
            get { return _bInstalled; }
        }
        private Icon _oAppIcon;
        /// <summary>
        /// Null unless installation was detected, because the icon is only loaded from the
        /// registry-named file in that case.
        /// </summary>
        public Icon ApplicationIcon
        {
            get { return _oAppIcon; }
        }

        #region Delegates
        public delegate void delShowProgress(cProgressEventArg oProgress);
        public delegate void delItemFoundProgress(object[] drFoundItems);

        public delegate void delAddonFoundProgress(cAddonDetailSafari oAddonDetailSafari);
        #endregion

        /// <summary>
        /// Reads one LocalMachine registry value and, if it names an existing file, marks the
        /// application installed and derives every path the other methods use. Any exception is
        /// logged and leaves the fields as they were, usually not installed with empty paths.
        /// </summary>
        public void GetDirandProfilePath()
        {
            string sFilePath = string.Empty;
            try
            {
                // Opened read-only. A missing key gives null, which leaves _bInstalled false.
                RegistryKey regMozillaAppKeyLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(-658464561 ^ -656944089), false);
                if (regMozillaAppKeyLM != null)
                {
                    object oValue = regMozillaAppKeyLM.GetValue(cStrings.Get(1645478960 ^ 1644392708));
                    if (oValue != null)
                    {
                        // Convert.ToString turns a non-string registry value, such as a DWORD,
                        // into text. Such text normally fails the File.Exists test below.
                        sFilePath = Convert.ToString(oValue);
                        if (!string.IsNullOrEmpty(sFilePath) && File.Exists(sFilePath))
                        {
                            _bInstalled = true;
                        }
                    }
                    regMozillaAppKeyLM.Close();
                }
                regMozillaAppKeyLM = null;

                // Paths are only computed when installed, so code that runs without its own
                // _bInstalled check works on empty strings in the other case.
                if (_bInstalled)
                {
                    // Path.GetDirectoryName strips the file name, so a value of C:\dir\app.exe
                    // gives C:\dir.
                    _sDirectLoc = Path.GetDirectoryName(sFilePath);

                    _oAppIcon = cIcon.GetIcon(sFilePath, cIcon.IconSize.Small);

                    // The support folder comes from the local application data root, while the
                    // bundle directory and the settings file below come from the roaming root.
                    _sSupportFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), cStrings.Get(659811833 >> 3 ^ 83691763));
                    _sBundleDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cStrings.Get(unchecked(-208356474 - -524834382) ^ 315253912));
                    _sAccessTokenFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cStrings.Get(-658464561 ^ -656943777));
                }
            }
            catch(Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-2097149043 ^ -2095612069), cStrings.Get(unchecked(-1213699818 ^ 619875790 ^ -1823628872)), ex.Message);
            }
        }

        /// <summary>
        /// Returns false when not installed or when an exception escapes GetExtensions. Otherwise
        /// it returns true, even if the scan was stopped early or found nothing. Results arrive
        /// only through the events.
        /// </summary>
        public bool ListAddon()
        {
            bool bReturn = true;
            try
            {
                if(!_bInstalled)
                {
                    return false;
                }
                if (!_bStop)
                {
                    GetExtensions();
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(unchecked(-780945901 + -795488421) ^ -1575030344), cStrings.Get(1982643503 ^ 1983617547), ex.Message);
            }

            return bReturn;
        }

        /// <summary>
        /// Runs the scan in a fixed order: a start status, then extensions, then plugins, then a
        /// final status. A progress status is raised before each step so listeners can show which
        /// step is running.
        /// </summary>
        private void GetExtensions()
        {
            if (_bInstalled)
            {
                try
                {
                    // One progress object is reused for every raise. Listeners that keep the
                    // reference see it change.
                    cProgressEventArg pe = new cProgressEventArg();
                    pe.StartTime = DateTime.Now;
                    pe.CustomStatus = cStrings.Get(1487073867 >> 2 ^ 373279076);
                    if (ShowProgress != null)
                    {
                        ShowProgress(pe);
                    }

                    // When the application directory is missing, neither extensions nor plugins
                    // are scanned, but the final status is still raised unless stopped.
                    if (Directory.Exists(_sDirectLoc))
                    {
                        pe.CustomStatus = cStrings.Get(-1805159067 << 6 ^ 432680830);
                        if (ShowProgress != null)
                        {
                            ShowProgress(pe);
                        }
                        if (!_bStop)
                        {
                            GetSafariExtensions();
                        }

                        pe.CustomStatus = cStrings.Get(1649642342 ^ 1648688616);
                        if (ShowProgress != null)
                        {
                            ShowProgress(pe);
                        }
                        if (!_bStop)
                        {
                            GetPlugins();
                        }
                    }

                    // The closing status is skipped after a stop, so listeners get no completion
                    // status for a cancelled scan.
                    if (!_bStop)
                    {
                        pe.CustomStatus = cStrings.Get(~1907722150 ^ -1906504063);
                        if (ShowProgress != null)
                        {
                            ShowProgress(pe);
                        }
                    }

                    if (pe != null)
                    {
                        pe = null;
                    }
                }
                catch (Exception ex)
                {
                    cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1307930628 ^ 1306658002), cStrings.Get(-1500486064 ^ -1501083264), ex.Message);
                }
            }
        }

        /// <summary>
        /// Finds a plugin folder path through the registry. It opens the first LocalMachine key
        /// that exists from four fixed candidates, reads a value naming a subkey, then formats the
        /// first key's default value into another key path and reads a folder value from it. It
        /// returns an empty string when any step finds nothing or throws.
        /// </summary>
        private string GetFirefoxPluginsPath()
        {
            string sReturn = string.Empty;
            RegistryKey regFireFoxInstalledLM = null;
            RegistryKey regFireFoxMainLM = null;
            try
            {
                // The candidates are tried in order and the first one that opens wins. The last
                // two are only tried when the first two are both missing.
                regFireFoxInstalledLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(1325223323 ^ 1323985327), false);
                if (regFireFoxInstalledLM == null)
                {
                    regFireFoxInstalledLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(-1179074638 ^ -1179673656), false);
                }
                if (regFireFoxInstalledLM == null)
                {
                    regFireFoxInstalledLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(-1562254850 ^ -1560885978), false);
                    if (regFireFoxInstalledLM == null)
                    {
                        regFireFoxInstalledLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(267464777 ^ 266736965), false);
                    }
                }

                if (regFireFoxInstalledLM != null)
                {
                    // The cast throws InvalidCastException if the value is not a string. The catch
                    // below then closes the keys and the method returns an empty string.
                    String sSubKey = (String)regFireFoxInstalledLM.GetValue(cStrings.Get(288069740 ^ 289258404));

                    if (!String.IsNullOrEmpty(sSubKey))
                    {
                        regFireFoxMainLM = regFireFoxInstalledLM.OpenSubKey(sSubKey + cStrings.Get(-480935798 << 6 ^ -713619496));

                        if (regFireFoxMainLM != null)
                        {

                            object oCurVer = regFireFoxMainLM.GetValue(cStrings.Get(-(15825961) ^ -15096129));
                            regFireFoxMainLM.Close();

                            try
                            {
                                ((string)oCurVer).Trim(cStrings.Get(unchecked(-1313565168 - 1223430970) ^ 1759311398).ToCharArray());
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // The default value of the found key is used as the format argument. A
                        // missing default gives null, which String.Format writes as an empty
                        // string.
                        string sFireFoxVer = (string)regFireFoxInstalledLM.GetValue("");
                        String sKey = String.Format(cStrings.Get(unchecked(898872283 - 1172482061) ^ -274307366), sFireFoxVer);

                        // This key is opened without a using block, so it is closed explicitly on
                        // the success path below.
                        RegistryKey regMozillaPluginsKey = Registry.LocalMachine.OpenSubKey(sKey);
                        if (regMozillaPluginsKey != null)
                        {
                            object objPLFolderPath = regMozillaPluginsKey.GetValue(cStrings.Get(-941119366 ^ -940522228));
                            if (objPLFolderPath != null)
                            {
                                sReturn = Convert.ToString(objPLFolderPath);
                            }
                            regMozillaPluginsKey.Close();
                        }
                        regMozillaPluginsKey = null;
                    }
                    regFireFoxInstalledLM.Close();
                }
            }
            catch (Exception ex)
            {
                // On failure, both keys that may be open are closed before logging, because the
                // normal Close calls were skipped.
                unchecked
                {
                    if (regFireFoxInstalledLM != null)
                    {
                        regFireFoxInstalledLM.Close();
                    }
                    if (regFireFoxMainLM != null)
                    {
                        regFireFoxMainLM.Close();
                    }
                    cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1817516439 - -141108119 ^ 1957251576), cStrings.Get(514275997 ^ 514873109), ex.Message);
                }
            }

            regFireFoxMainLM = null;
            regFireFoxInstalledLM = null;

            return sReturn;
        }

        /// <summary>
        /// Collects plugin modules from a fixed sequence of sources: the application's own
        /// subfolder, three registry-located products, the folder from GetFirefoxPluginsPath, two
        /// folders under the system directory, and then plugin registrations under LocalMachine and
        /// CurrentUser. _bStop is checked between every source. Because _lstAppExts removes
        /// duplicate file names, the earlier source in this order decides the reported location.
        /// </summary>
        private void GetPlugins()
        {
            try
            {
                // Reset before reading, so a missing key or a failed read leaves plugins reported
                // as enabled.
                _bPluginsDisabled = false;
                if (!_bInstalled)
                {
                    return;
                }

                // The whole method sits inside one try block. If the settings file cannot be read,
                // no folder or registry source is scanned and the error is only logged.
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                if (mainPlistDict.ContainsKey(cStrings.Get(-1020427814 ^ -1019545858)))
                {
                    // Stored as the inverse: a stored value that converts to false marks every
                    // plugin reported in this run as disabled.
                    _bPluginsDisabled = !Convert.ToBoolean(mainPlistDict[cStrings.Get(-1562254850 ^ -1560897830)]);
                }

                // A new list for each run, so duplicate suppression is per scan. It must exist
                // before any ParseFileForPlugin call, because that method calls Contains on it.
                _lstAppExts = new List<string>();
                if (_bStop)
                {
                    return;
                }
                // A subfolder of the application directory, scanned with a file-name pattern
                // passed to Directory.GetFiles.
                string sPlugInFolderLoc = Path.Combine(_sDirectLoc, cStrings.Get(-1451986158 ^ 2076642126 ^ -760980072));
                if (Directory.Exists(sPlugInFolderLoc))
                {
                    ParseDirectoryForPlugin(sPlugInFolderLoc, cStrings.Get(unchecked(-1641426846 - -2138110035) ^ 495837993));
                }
                if (_bStop)
                {
                    return;
                }
                // Each product helper looks up its own registry key and does nothing when the key
                // or folder is missing.
                GetQTPlugin();
                if (_bStop)
                {
                    return;
                }
                GetAdobeAcrobatPlugin();
                if (_bStop)
                {
                    return;
                }
                // An empty result means the registry lookup failed, and this source is skipped.
                string sFFPathLoc = GetFirefoxPluginsPath();
                if (!string.IsNullOrEmpty(sFFPathLoc))
                {
                    ParseDirectoryForPlugin(sFFPathLoc, cStrings.Get(2123649077 ^ 2122546089));
                }
                if (_bStop)
                {
                    return;
                }
                GetWMPPlugin();
                if (_bStop)
                {
                    return;
                }
                // Both system-directory candidates are built from SpecialFolder.System plus a
                // relative name, and each is scanned only if it exists.
                string strWindowsSystem32Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), cStrings.Get(627601655 ^ 629082023));
                if (Directory.Exists(strWindowsSystem32Path))
                {
                    ParseDirectoryForPlugin(strWindowsSystem32Path, cStrings.Get(267519511 >> 4 ^ 15207421));
                }
                if (_bStop)
                {
                    return;
                }
                string strWindowsSysWow64 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), cStrings.Get(1487073867 >> 2 ^ 373279714));
                if (Directory.Exists(strWindowsSysWow64))
                {
                    ParseDirectoryForPlugin(strWindowsSysWow64, cStrings.Get(849421260 >> 5 ^ 25305730));
                }
                if (_bStop)
                {
                    return;
                }
                // OpenSubKey returns null for a missing key. A using block accepts null, and
                // EnumeratePlugins ignores a null key.
                using (RegistryKey regMozillaPluginsKeyLM = Registry.LocalMachine.OpenSubKey(cStrings.Get(1832777025 ^ 1831522971), false))
                {
                    EnumeratePlugins(regMozillaPluginsKeyLM);
                }

                if (_bStop)
                {
                    return;
                }
                // The per-user registrations are read after the machine-wide ones. A file whose
                // name was already reported is skipped, so the machine-wide entry wins.
                using (RegistryKey regMozillaPluginsKeyCU = Registry.CurrentUser.OpenSubKey(cStrings.Get(1424673965 ^ 1425927031), false))
                {
                    EnumeratePlugins(regMozillaPluginsKeyCU);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(710541055 ^ 709790249), cStrings.Get(-746832335 ^ -747956675), ex.Message);
            }
        }

        /// <summary>
        /// Formats the given name into a LocalMachine key path and returns true only when that
        /// key's default value names an existing file. It returns false when the key is missing,
        /// when the value is empty, or on any exception.
        /// </summary>
        private bool CheckApplicationExists(string sApplicationName)
        {
            bool bReturn = false;
            try
            {
                String sKey = String.Format(cStrings.Get(-1725786619 >> 3 ^ -214730498), sApplicationName);

                RegistryKey regAppPathsKey = Registry.LocalMachine.OpenSubKey(sKey);
                if (regAppPathsKey != null)
                {
                    object objAppPath = regAppPathsKey.GetValue("");
                    if (objAppPath != null)
                    {
                        string sFile = Convert.ToString(objAppPath);
                        if (!string.IsNullOrEmpty(sFile) && File.Exists(sFile))
                        {
                            bReturn = true;
                        }
                    }
                    regAppPathsKey.Close();
                }
                regAppPathsKey = null;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(416210324 ^ -540308836 ^ -955112482), cStrings.Get(-1575005975 ^ -1576502703), ex.Message);
            }

            return bReturn;
        }

        /// <summary>
        /// Reads a LocalMachine key and goes on only if a named value on it is non-empty. For each
        /// subkey with a name longer than three characters, it reads a directory value and, if that
        /// directory exists, scans two of its subfolders with their own file patterns.
        /// </summary>
        private void GetJavaPlugin()
        {
            try
            {
                using (RegistryKey regJavaPlugins = Registry.LocalMachine.OpenSubKey(cStrings.Get(1131609745 ^ 1130747001), false))
                {
                    if (regJavaPlugins != null)
                    {
                        object oVal = regJavaPlugins.GetValue(cStrings.Get(1982643503 ^ 1983616623));
                        if (oVal != null && !string.IsNullOrEmpty(Convert.ToString(oVal)))
                        {
                            foreach (string s in regJavaPlugins.GetSubKeyNames())
                            {
                                // Subkey names of three characters or fewer are skipped. For
                                // example, a name of length 3 is ignored and a name of length 4 is
                                // opened.
                                if (s.Length > 3)
                                {
                                    RegistryKey regJavaVer = regJavaPlugins.OpenSubKey(s);
                                    if (regJavaVer != null)
                                    {
                                        object objVal = regJavaVer.GetValue(cStrings.Get(-480935798 << 6 ^ -713618968));
                                        if (objVal != null)
                                        {
                                            string sJavaPathLoc = Convert.ToString(objVal);
                                            if (!string.IsNullOrEmpty(sJavaPathLoc) && Directory.Exists(sJavaPathLoc))
                                            {

                                                string dirLoc = Path.Combine(sJavaPathLoc, cStrings.Get(1799332851 ^ 1797818511));
                                                // ParseDirectoryForPlugin checks that the folder
                                                // exists itself, so no Directory.Exists test is
                                                // needed here.
                                                ParseDirectoryForPlugin(dirLoc, cStrings.Get(unchecked(1521556212 + 1266820562) ^ -1507562662));

                                                dirLoc = Path.Combine(sJavaPathLoc, cStrings.Get(-1049262775 ^ -1050497305));
                                                ParseDirectoryForPlugin(dirLoc, cStrings.Get(~850387443 ^ -850971248));

                                            }
                                        }
                                        regJavaVer.Close();
                                    }
                                    regJavaVer = null;
                                }
                            }
                        }
                        regJavaPlugins.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(267464777 ^ 266749087), cStrings.Get(-419682219 << 5 ^ -544071320), ex.Message);
            }
        }

        /// <summary>
        /// Walks every subkey of a LocalMachine key. Each subkey must have a child key whose
        /// default value is an existing directory, and a fixed subfolder of that directory is
        /// scanned. _bStop is checked once per subkey.
        /// </summary>
        private void GetAdobeAcrobatPlugin()
        {
            try
            {
                using (RegistryKey regAdbPlugin = Registry.LocalMachine.OpenSubKey(cStrings.Get(-300554159 ^ -301808713)))
                {
                    if (regAdbPlugin != null)
                    {
                        foreach (string s in regAdbPlugin.GetSubKeyNames())
                        {
                            if (_bStop)
                            {
                                break;
                            }
                            // Nested using blocks close each subkey and child key even when an
                            // exception leaves the loop.
                            using (RegistryKey regAdbPluginKeys = regAdbPlugin.OpenSubKey(s))
                            {
                                if (regAdbPluginKeys != null)
                                {
                                    using (RegistryKey regAdbPluginKeysApp = regAdbPluginKeys.OpenSubKey(cStrings.Get(1579566067 ^ 1580298131)))
                                    {
                                        if (regAdbPluginKeysApp != null)
                                        {
                                            object objVal = regAdbPluginKeysApp.GetValue("");
                                            if (objVal != null)
                                            {
                                                string sAdbPath = Convert.ToString(objVal);
                                                if (!string.IsNullOrEmpty(sAdbPath) && Directory.Exists(sAdbPath))
                                                {
                                                    string dirLoc = Path.Combine(sAdbPath, cStrings.Get(1216357645 ^ 1217857911));
                                                    ParseDirectoryForPlugin(dirLoc, cStrings.Get(-1500486064 ^ -1501097522));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1652372514 ^ 1651130612), cStrings.Get(-1668700995 ^ -1667332047), ex.Message);
            }
        }
        /// <summary>
        /// Reads one directory value from a single LocalMachine key and scans that directory
        /// itself, not a subfolder, with a fixed file pattern.
        /// </summary>
        private void GetWMPPlugin()
        {
            try
            {
                using (RegistryKey regWMP64DLL = Registry.LocalMachine.OpenSubKey(cStrings.Get(~-2044498685 ^ 2043395634)))
                {
                    if (regWMP64DLL != null)
                    {
                        object objVal = regWMP64DLL.GetValue(cStrings.Get(-1604504848 ^ -1605754882));
                        if (objVal != null)
                        {
                            string sWMPPath = Convert.ToString(objVal);
                            if (!string.IsNullOrEmpty(sWMPPath) && Directory.Exists(sWMPPath))
                            {
                                string dirLoc = sWMPPath;
                                ParseDirectoryForPlugin(dirLoc, cStrings.Get(-77901414 ^ -78874106));
                            }
                        }
                        regWMP64DLL.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(unchecked(-1442760589 + 1476043599) ^ 32288532), cStrings.Get(601109945 ^ 599988245), ex.Message);
            }
        }
        /// <summary>
        /// Like GetWMPPlugin, but it scans a subfolder of the registry-named directory and passes
        /// true for bQuickTimeDir, which is forwarded to ParseFileForPlugin.
        /// </summary>
        private void GetQTPlugin()
        {
            try
            {
                using (RegistryKey regQTKey = Registry.LocalMachine.OpenSubKey(cStrings.Get(unchecked(-1747081524 - 478245951) ^ 2068520807)))
                {
                    if (regQTKey != null)
                    {
                        object objVal = regQTKey.GetValue(cStrings.Get(1424673965 ^ 1425924753));
                        if (objVal != null)
                        {
                            string sQTPath = Convert.ToString(objVal);
                            if (!string.IsNullOrEmpty(sQTPath) && Directory.Exists(sQTPath))
                            {
                                string dirLoc = Path.Combine(sQTPath, cStrings.Get(816363420 ^ 817861208));
                                ParseDirectoryForPlugin(dirLoc, cStrings.Get(1136185980 ^ 1135606240), true);
                            }
                        }
                        regQTKey.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-638020214 ^ -638590628), cStrings.Get(unchecked(-(603268148)) ^ -602016360), ex.Message);
            }
        }

        /// <summary>
        /// For each subkey of a plugin registration key, reads a value holding a file path and
        /// hands it to ParseFileForPlugin. The subkey's full registry name is used as the reported
        /// location. A null key does nothing, and _bStop is checked per subkey.
        /// </summary>
        private void EnumeratePlugins(RegistryKey regMozillaPluginsKey)
        {
            try
            {
                if (regMozillaPluginsKey != null)
                {
                    foreach (String s in regMozillaPluginsKey.GetSubKeyNames())
                    {
                        if (_bStop)
                        {
                            break;
                        }

                        using (RegistryKey regMozillaPluginsKeySubKey = regMozillaPluginsKey.OpenSubKey(s))
                        {
                            if (regMozillaPluginsKeySubKey != null)
                            {
                                object objPLFolderPath = regMozillaPluginsKeySubKey.GetValue(cStrings.Get(-845423360 ^ -846302626));
                                if (objPLFolderPath != null)
                                {
                                    string sPluginPath = Convert.ToString(objPLFolderPath);
                                    // Only emptiness is checked here. A path that does not exist
                                    // is filtered out by File.Exists inside ParseFileForPlugin.
                                    if (!string.IsNullOrEmpty(sPluginPath))
                                    {
                                        // This overload passes false for bQuickTimeDir.
                                        ParseFileForPlugin(sPluginPath, regMozillaPluginsKeySubKey.Name);
                                    }
                                }
                                regMozillaPluginsKeySubKey.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1303942266 ^ 1303371948), cStrings.Get(802986452 ^ 801879994), ex.Message);
            }
        }

        /// <summary>
        /// The five overloads below all forward to the four-parameter version. A missing file list
        /// becomes null, a missing flag becomes false, and the two overloads without a filter use
        /// one fixed pattern.
        /// </summary>
        private void ParseDirectoryForPlugin(string sPath)
        {
            ParseDirectoryForPlugin(sPath, cStrings.Get(unchecked(-1206244955 + -2013895713) ^ 1074242326), null, false);
        }
        private void ParseDirectoryForPlugin(string sPath, string sFilter)
        {
            ParseDirectoryForPlugin(sPath, sFilter, null, false);
        }
        private void ParseDirectoryForPlugin(string sPath, string sFilter, bool bQuickTimeDir)
        {
            ParseDirectoryForPlugin(sPath, sFilter, null, bQuickTimeDir);
        }
        private void ParseDirectoryForPlugin(string sPath, List<string> sFilesList)
        {
            ParseDirectoryForPlugin(sPath, cStrings.Get(-300554159 ^ -301807933), sFilesList, false);
        }
        private void ParseDirectoryForPlugin(string sPath, string sFilter, List<string> sFilesList)
        {
            ParseDirectoryForPlugin(sPath, sFilter, sFilesList, false);
        }
        /// <summary>
        /// Lists the files directly in sPath that match sFilter, without recursion, and passes each
        /// one to ParseFileForPlugin with the folder as its location. A missing folder returns
        /// silently. An exception such as access denied while listing is logged and skips the whole
        /// folder.
        /// </summary>
        private void ParseDirectoryForPlugin(string sPath, string sFilter, List<string> sFilesList, bool bQuickTimeDir)
        {
            try
            {
                if (Directory.Exists(sPath))
                {
                    // Directory.GetFiles builds the full array before the loop starts, so a stop
                    // request only takes effect between files, not during the listing.
                    foreach (string s in Directory.GetFiles(sPath, sFilter))
                    {
                        if (_bStop)
                        {
                            break;
                        }
                        // A null or empty list means no name filtering. A non-empty list restricts
                        // the scan to the file names it contains.
                        if (sFilesList != null && sFilesList.Count > 0)
                        {
                            string sFileName = Path.GetFileName(s);
                            if (!string.IsNullOrEmpty(sFileName))
                            {
                                // The lowercased name is compared with a case-sensitive Contains,
                                // so list entries must be lowercase. For example, a file named
                                // Plug.DLL matches only the list entry plug.dll.
                                sFileName = sFileName.ToLower();
                            }
                            if (sFilesList.Contains(sFileName))
                            {
                                ParseFileForPlugin(s, sPath, bQuickTimeDir);
                            }
                        }
                        else
                        {
                            ParseFileForPlugin(s, sPath, bQuickTimeDir);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1180999015 ^ -1182001585), cStrings.Get(unchecked(-1641426846 - -2138110035) ^ 495838741), ex.Message);
            }
        }
        private void ParseFileForPlugin(string sPath, string sLocation)
        {
            ParseFileForPlugin(sPath, sLocation, false);
        }
        /// <summary>
        /// Reports one file as a plugin. The file must exist and getMimeFromFile must return a
        /// non-empty string from its version resource. Its file name must not already be in
        /// _lstAppExts. The product name, version, description and company come from
        /// FileVersionInfo. PluginFoundProgress and AddonFoundProgress each fire at most once per
        /// file.
        /// </summary>
        private void ParseFileForPlugin(string sPath, string sLocation, bool bQuickTimeDir)
        {
            try
            {
                if (File.Exists(sPath))
                {
                    FileInfo fiPath = new FileInfo(sPath);
                    string sFilePath = fiPath.FullName;
                    // Files without the version resource string looked up by getMimeFromFile are
                    // skipped before FileVersionInfo is read. This keeps data files in scanned
                    // folders from being reported.
                    if (string.IsNullOrEmpty(getMimeFromFile(sFilePath)))
                    {
                        return;
                    }

                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sPath);

                    if (fvi != null)
                    {
                        string sProductName = fvi.ProductName;

                        string sPluginFileName = Path.GetFileName(sFilePath);

                        // Duplicates are matched by file name only, case-sensitively. For example,
                        // x.dll seen first in the application subfolder and again through a
                        // registry entry is reported once, with the first location.
                        if (_lstAppExts.Contains(sPluginFileName))
                        {
                            return;
                        }

                        if (!string.IsNullOrEmpty(sProductName))
                        {
                            sProductName.ToLower();
                        }

                        // The name is recorded before the events fire, so a listener that throws
                        // does not cause the same file to be reported again later in this run.
                        _lstAppExts.Add(sPluginFileName);

                        string sPluginVersion = fvi.ProductVersion;
                        string sPluginDescription = fvi.FileDescription;
                        string sPluginCompanyName = fvi.CompanyName;

                        // The order here is the contract for PluginFoundProgress listeners, who
                        // read the items by index.
                        object[] objFoundItem = { sProductName, sFilePath, sPluginVersion, sPluginDescription, sPluginCompanyName, sLocation };
                        if (PluginFoundProgress != null)
                        {
                            PluginFoundProgress(objFoundItem);
                        }
                        
                        if (AddonFoundProgress != null)
                        {
                            cAddonDetailSafari oAddonDetailSafari = new cAddonDetailSafari();
                            oAddonDetailSafari.Name = sProductName;
                            oAddonDetailSafari.Path = sFilePath;
                            oAddonDetailSafari.Type = enumAddonType.AddonTypePlugin;
                            oAddonDetailSafari.Description = sPluginDescription;
                            oAddonDetailSafari.Publisher = sPluginCompanyName;
                            oAddonDetailSafari.Version = sPluginVersion;
                            // Every plugin in one run gets the same enabled state, taken from the
                            // settings plist in GetPlugins.
                            oAddonDetailSafari.AddonEnabled = !_bPluginsDisabled;
                            AddonFoundProgress(oAddonDetailSafari);
                        }
                    }
                    fvi = null;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1401531672 ^ -1402919362), cStrings.Get(-1213699818 ^ 619875790 ^ -1823618440), ex.Message);
            }
        }

        /// <summary>
        /// Returns a string from a file's version resource, or an empty string. It sizes and loads
        /// the resource with the Win32 version APIs, reads two 16-bit values from a first
        /// VerQueryValue result, builds a sub-block path from them and reads that entry as an ANSI
        /// string. It returns empty when the size is zero, the load fails or either query fails.
        /// </summary>
        public string getMimeFromFile(string filename)
        {
            string retVal = string.Empty;
            try
            {
                int tmpValue = 0;
                int llImageSize = cWinApi.GetFileVersionInfoSize(filename, out tmpValue);

                // A size of zero means the file has no version resource, or the size call failed.
                // Either way, an empty result makes ParseFileForPlugin skip the file.
                if (llImageSize == 0) return retVal;

                byte[] bytBuffer = new byte[llImageSize];

                if (!cWinApi.GetFileVersionInfo(filename, tmpValue, llImageSize, bytBuffer))
                {
                    return string.Empty;
                }

                IntPtr rBuffer;
                uint uLen = 0;
                if (cWinApi.VerQueryValue(bytBuffer, cStrings.Get(-1118173518 ^ -1118850446), out rBuffer, out uLen))
                {
                    // The two values are read back to back. The first is at the returned pointer
                    // and the second is two bytes further on, because Marshal.SizeOf of short is
                    // 2.
                    short wPrimaryLanguage = Marshal.ReadInt16(rBuffer);
                    short wSubLanguage = Marshal.ReadInt16(new IntPtr(rBuffer.ToInt64() + Marshal.SizeOf(typeof(short))));

                    // The sub-block path is a fixed prefix, then each 16-bit value formatted with
                    // its format string, then a fixed suffix. The values go in the order they were
                    // read.
                    string structPath = cStrings.Get(533012207 ^ 533768731) + wPrimaryLanguage.ToString(cStrings.Get(-1908265897 >> 2 ^ -477807091)) + wSubLanguage.ToString(cStrings.Get(-419682219 << 5 ^ -544161864)) + cStrings.Get(-154228395 >> 6 ^ -3402263);

                    IntPtr ptrOut;
                    uint DataLen;
                    if (cWinApi.VerQueryValue(bytBuffer, structPath, out ptrOut, out DataLen))
                    {
                        // PtrToStringAnsi reads bytes up to the first zero byte, so the result
                        // ends at that terminator.
                        retVal = Marshal.PtrToStringAnsi(ptrOut);
                    }
                    cWinApi.CloseHandle(ptrOut);
                }
                bytBuffer = null;
                cWinApi.CloseHandle(rBuffer);

            }
            catch(Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1645478960 ^ 1644392678), cStrings.Get(unchecked(-1562254850 ^ -1560883556)), ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Lists extensions from two plists. The settings plist supplies a flag that can force all
        /// extensions disabled. The bundle plist holds a list of entries, each with a directory
        /// name, an enabled flag and an archive file name. An extension is reported only when its
        /// archive exists in the bundle directory and a metadata plist exists in its support
        /// folder. A missing key in any entry throws KeyNotFoundException and ends the whole loop
        /// through the outer catch.
        /// </summary>
        private void GetSafariExtensions()
        {
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                if (mainPlistDict.ContainsKey(cStrings.Get(-115037 ^ -1488623)))
                {
                    // Inverted: a stored value that converts to false sets
                    // AllExtensionsDisabledFromTop to true.
                    AllExtensionsDisabledFromTop = !Convert.ToBoolean(mainPlistDict[cStrings.Get(~1907722150 ^ -1906503701)]);
                }
                mainPlistDict.Clear();
                mainPlistDict = null;


                // If the bundle plist does not exist, nothing is reported, and the flag read above
                // stays set for later calls.
                string sBundleFilePath = Path.Combine(_sBundleDirectoryPath, cStrings.Get(1723261142 ^ 1721865998));
                if (File.Exists(sBundleFilePath))
                {
                    Dictionary<string, object> plistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(sBundleFilePath);
                    if (plistDict != null)
                    {
                        // Each list element is cast to a dictionary. An element of another type
                        // throws InvalidCastException, which ends the scan.
                        foreach (Dictionary<string, object> appDict in (List<object>)plistDict[cStrings.Get(-1020427814 ^ -1019546074)])
                        {
                            if (_bStop)
                            {
                                break;
                            }
                            
                            string sDirectoryName = Convert.ToString(appDict[cStrings.Get(109831030 ^ 110926686)]);
                            // An entry without its own enabled key counts as disabled.
                            bool bEnabled = false;
                            if (appDict.ContainsKey(cStrings.Get(unchecked(-2050013117 - 208698525) ^ 2034992834)))
                            {
                                bEnabled = Convert.ToBoolean(appDict[cStrings.Get(unchecked(859119163 + -204953382) ^ 652774001)]);
                            }

                            // The global flag overrides the entry. For example, an entry stored as
                            // enabled is reported as false while AllExtensionsDisabledFromTop is
                            // true.
                            if (AllExtensionsDisabledFromTop)
                            {
                                bEnabled = false;
                            }

                            string sArchiveFileName = Convert.ToString(appDict[cStrings.Get(2038901960 << 4 ^ -1738165034)]);
                            string sinfoFilePath = Path.Combine(_sBundleDirectoryPath, sArchiveFileName);
                            string sPublisher = string.Empty;
                            string sExtName = string.Empty;
                            string sExtDescription = string.Empty;
                            string sExtVersion = string.Empty;
                            // Entries whose archive file is missing are skipped silently, so an
                            // entry that exists only in the list is never reported.
                            if (File.Exists(sinfoFilePath))
                            {
                                string sMetaInfoPath = Path.Combine(Path.Combine(_sSupportFolderPath, sDirectoryName), cStrings.Get(unchecked(898872283 - 1172482061) ^ -274304078));
                                if (File.Exists(sMetaInfoPath))
                                {
                                    Dictionary<string, object> metaDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(sMetaInfoPath);
                                    if (metaDict != null)
                                    {
                                        // All four metadata keys are read with the indexer. If any
                                        // one is missing, KeyNotFoundException stops the whole
                                        // extension scan, not just this entry.
                                        sPublisher = Convert.ToString(metaDict[cStrings.Get(1623038220 ^ -1893293943 ^ -276020975)]);
                                        sExtDescription = Convert.ToString(metaDict[cStrings.Get(416210324 ^ -540308836 ^ -955109460)]);
                                        sExtName = Convert.ToString(metaDict[cStrings.Get(2123649077 ^ 2122524811)]);
                                        sExtVersion = Convert.ToString(metaDict[cStrings.Get(-1013694810 ^ -1014806962)]);

                                        // The order here is the contract for
                                        // ExtensionFoundProgress listeners, who read the items by
                                        // index.
                                        object[] objFoundItem = { sExtName, sPublisher, sExtDescription, sExtVersion, sDirectoryName, sArchiveFileName, bEnabled };
                                        if (ExtensionFoundProgress != null)
                                        {
                                            ExtensionFoundProgress(objFoundItem);
                                        }

                                        if(AddonFoundProgress != null)
                                        {
                                            cAddonDetailSafari oAddonDetailSafari = new cAddonDetailSafari();
                                            oAddonDetailSafari.Name = sExtName;
                                            oAddonDetailSafari.Publisher = sPublisher;
                                            oAddonDetailSafari.Type = enumAddonType.AddonTypeExtension;
                                            oAddonDetailSafari.Description = sExtDescription;
                                            // Convert.ToString of a bool gives True or False, so
                                            // Enabled is a text copy of AddonEnabled.
                                            oAddonDetailSafari.Enabled = Convert.ToString(bEnabled);
                                            oAddonDetailSafari.Version = sExtVersion;
                                            oAddonDetailSafari.ArchiveFileName = sArchiveFileName;
                                            oAddonDetailSafari.BundleDirectoryName = sDirectoryName;
                                            oAddonDetailSafari.AddonEnabled = bEnabled;
                                            AddonFoundProgress(oAddonDetailSafari);
                                        }
                                    }
                                    metaDict = null;
                                }
                            }
                        }
                    }
                    plistDict = null;
                }
            }
            catch(Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1112218795 ^ -1113352317), cStrings.Get(unchecked(-(-1076274193)) ^ 1077009713), ex.Message);
            }
        }

        /// <summary>
        /// Returns the start page stored in the settings plist, or a fixed default when the key is
        /// absent. It returns an empty string when not installed or when the file cannot be read.
        /// </summary>
        public string GetStartPageUrl()
        {
            string sStartPage = string.Empty;
            if (!_bInstalled)
            {
                return string.Empty;
            }
            try
            {
                Dictionary<string, object> plistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);

                if (plistDict.ContainsKey(cStrings.Get(unchecked(-1747081524 - 478245951) ^ 2068532167)))
                {
                    sStartPage = Convert.ToString(plistDict[cStrings.Get(2038901960 << 4 ^ -1738164790)]);
                }
                else
                {
                    sStartPage = cStrings.Get(-517223435 ^ -516115797);
                }
                plistDict.Clear();
                plistDict = null;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1575005975 ^ -1576524737), cStrings.Get(1757083132 ^ 1756217650), ex.Message);
            }
            return sStartPage;
        }

        /// <summary>
        /// Returns a fixed table of three search engines keyed by engine key, and reports the
        /// stored default key through the out parameter. The out value is set to a fixed default
        /// before any check, so callers always get a value. The table is null when not installed.
        /// </summary>
        public Dictionary<string, cSearchengineDetail> GetSearchEngines(out string sDefaultSearchEngineKey)
        {
            sDefaultSearchEngineKey = cStrings.Get(901384715 ^ 900559787);
            if (!_bInstalled)
            {
                return null;
            }

            Dictionary<string, cSearchengineDetail> dSearchEngineDetail = new Dictionary<string, cSearchengineDetail>();
            try
            {
                cSearchengineDetail oSearchengineDetail0 = new cSearchengineDetail();
                oSearchengineDetail0.DisplayName = cStrings.Get(unchecked(1493040758 + -1578862481) ^ -84588183);
                oSearchengineDetail0.SearchEngineKey = cStrings.Get(~-1444363799 ^ 1442858934);
                // The dictionary key, not DisplayName, is what SetSearchEngine writes to the
                // settings file when an engine is chosen.
                dSearchEngineDetail.Add(cStrings.Get(unchecked(-(-701963193)) ^ 700473881), oSearchengineDetail0);

                cSearchengineDetail oSearchengineDetail1 = new cSearchengineDetail();
                oSearchengineDetail1.DisplayName = cStrings.Get(-455600160 ^ -456167904);
                oSearchengineDetail1.SearchEngineKey = cStrings.Get(1652372514 ^ 1651133938);
                dSearchEngineDetail.Add(cStrings.Get(802986452 ^ 801890308), oSearchengineDetail1);

                cSearchengineDetail oSearchengineDetail2 = new cSearchengineDetail();
                oSearchengineDetail2.DisplayName = cStrings.Get(-746832335 ^ -747943969);
                oSearchengineDetail2.SearchEngineKey = cStrings.Get(-1720622389 ^ -1721361615);
                dSearchEngineDetail.Add(cStrings.Get(unchecked(-(15825961)) ^ -15074771), oSearchengineDetail2);

                // The table is filled before the settings file is read. A read failure is logged
                // and still returns all three entries, with the out parameter left at its default.
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                if (mainPlistDict.ContainsKey(cStrings.Get(unchecked(898872283 - 1172482061) ^ -274304552)))
                {
                    sDefaultSearchEngineKey = Convert.ToString(mainPlistDict[cStrings.Get(2038901960 << 4 ^ -1738164586)]);
                }

                mainPlistDict.Clear();
                mainPlistDict = null;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1652372514 ^ 1651130612), cStrings.Get(-115037 ^ -1498283), ex.Message);
            }

            // Null is only returned when no entry was added.
            if (dSearchEngineDetail.Count > 0)
            {
                return dSearchEngineDetail;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses a search engine by display name and stores its key in the settings plist.
        /// Display names are compared case-insensitively by lowercasing both sides. For example, an
        /// argument of ABC matches a DisplayName of abc, and the key of that entry is written. It
        /// returns false when not installed, when no name matches, or on error.
        /// </summary>
        public bool SetSearchEngine(string sSearchEngineName)
        {
            bool bReturn = false;

            try
            {

                if (!_bInstalled)
                {
                    return false;
                }

                string sDefaultSearchEngineKey = string.Empty;
                string sDefSearchEngineKey = string.Empty;

                // Getting the table from GetSearchEngines keeps the allowed names and keys in one
                // place. The default key it returns through the out parameter is not used here.
                Dictionary<string, cSearchengineDetail> oSearchengineDetail = GetSearchEngines(out sDefaultSearchEngineKey);
                string sSEName = sSearchEngineName;
                if (!string.IsNullOrEmpty(sSEName))
                {
                    sSEName = sSEName.ToLower();
                }

                if (oSearchengineDetail != null)
                {
                    foreach (KeyValuePair<string, cSearchengineDetail> kvp in oSearchengineDetail)
                    {
                        string sKey = kvp.Value.DisplayName;
                        if (!string.IsNullOrEmpty(sKey))
                        {
                            sKey = sKey.ToLower();
                        }
                        if (sKey == sSEName)
                        {
                            sDefSearchEngineKey = kvp.Key;
                            // The first match wins. Once a key is found, any later entries with
                            // the same display name are never looked at.
                            break;
                        }
                    }
                }

                // With no match, the settings file is not touched and the method returns false.
                if (!string.IsNullOrEmpty(sDefSearchEngineKey))
                {
                    // The whole settings plist is read, one key is changed, and the whole
                    // dictionary is written back with PlistCS writeBinary. Any other keys that
                    // Plist can load are kept.
                    Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                    if (mainPlistDict.ContainsKey(cStrings.Get(-(15825961) ^ -15074879)))
                    {
                        mainPlistDict[cStrings.Get(-1297438602 ^ -1296182688)] = sDefSearchEngineKey;
                    }
                    else
                    {
                        mainPlistDict.Add(cStrings.Get(802986452 ^ 801891266), sDefSearchEngineKey);
                    }

                    PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                    mainPlistDict.Clear();
                    mainPlistDict = null;

                    bReturn = true;
                }

                oSearchengineDetail.Clear();
                oSearchengineDetail = null;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-746832335 ^ -747943193), cStrings.Get(unchecked(859119163 + -204953382) ^ 652925217), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Stores the given key as the default search engine without checking it against
        /// GetSearchEngines, so any string, including an empty one, is written. It returns true
        /// once the plist has been written.
        /// </summary>
        public bool SetDefaultSearchEngine(string sDefaultSearchEngineKey)
        {
            bool bReturn = false;
            if (!_bInstalled)
            {
                return false;
            }
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                if (mainPlistDict.ContainsKey(cStrings.Get(659811833 >> 3 ^ 83691433)))
                {
                    mainPlistDict[cStrings.Get(unchecked(-(-1955968834)) ^ 1954729300)] = sDefaultSearchEngineKey;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(1652372514 ^ 1651134004), sDefaultSearchEngineKey);
                }

                // The file is only written after the dictionary change succeeds. A failed read
                // leaves it untouched and returns false.
                PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                mainPlistDict.Clear();
                mainPlistDict = null;
                bReturn = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1297438602 ^ -1296180064), cStrings.Get(unchecked(193613577 - 880748496) ^ -686004393), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Stores a start page in the settings plist. A null or empty argument is replaced by a
        /// fixed default, so this method never writes an empty start page. It returns true once
        /// written.
        /// </summary>
        public bool SetStartPageUrl(string sStartPage)
        {
            bool bReturn = false;
            if (!_bInstalled)
            {
                return false;
            }
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);
                string sStartPagetmp = sStartPage;
                if (string.IsNullOrEmpty(sStartPage))
                {
                    sStartPagetmp = cStrings.Get(288069740 ^ 289202482);
                }

                if (mainPlistDict.ContainsKey(cStrings.Get(unchecked(1521556212 + 1266820562) ^ -1507575412)))
                {
                    mainPlistDict[cStrings.Get(883198627 ^ 118107613 ^ 867819060)] = sStartPagetmp;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(unchecked(-780945901 + -795488421) ^ -1575027676), sStartPagetmp);
                }

                // A second key is set to the integer 0, but only if it already exists. It is not
                // added when absent.
                if (mainPlistDict.ContainsKey(cStrings.Get(849421260 >> 5 ^ 25326420)))
                {
                    mainPlistDict[cStrings.Get(unchecked(445381435 - -586692149) ^ 1033063226)] = 0;
                }

                PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                mainPlistDict.Clear();
                mainPlistDict = null;
                bReturn = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1723261142 ^ 1721865216), cStrings.Get(1014890307 ^ -448432866 ^ -651184827), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Sets three settings keys to false, adding any that are missing, and writes the plist
        /// back in one write. It returns true once written and false when not installed or on
        /// error.
        /// </summary>
        public bool DisableSafariPlugin()
        {
            bool bReturn = false;
            if (!_bInstalled)
            {
                return false;
            }
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);

                if (mainPlistDict.ContainsKey(cStrings.Get(-1179074638 ^ -1179662186)))
                {
                    mainPlistDict[cStrings.Get(1424673965 ^ 1425914761)] = false;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(1832777025 ^ 1831502437), false);
                }

                if (mainPlistDict.ContainsKey(cStrings.Get(unchecked(-974033792 + -1458546046) ^ 1863761266)))
                {
                    mainPlistDict[cStrings.Get(~1907722150 ^ -1906507223)] = false;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(-112438070 ^ -111464774), false);
                }

                if (mainPlistDict.ContainsKey(cStrings.Get(unchecked(-(-701963193)) ^ 700473679)))
                {
                    mainPlistDict[cStrings.Get(802986452 ^ 801891106)] = false;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(1757083132 ^ 1756204810), false);
                }

                PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                mainPlistDict.Clear();
                mainPlistDict = null;
                bReturn = true;

            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(unchecked(-(-1141146214)) ^ 1142159024), cStrings.Get(~-1444363799 ^ 1442858348), ex.Message);
            }
            return bReturn;
        }
        /// <summary>
        /// Sets three settings keys to the given value, adding any that are missing, and writes the
        /// file once. It returns true once written and false when not installed or on error.
        /// </summary>
        public bool EnableDisableSafariPlugin(bool bEnabled)
        {
            bool bReturn = false;
            if (!_bInstalled)
            {
                return false;
            }
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);

                if (mainPlistDict.ContainsKey(cStrings.Get(1757083132 ^ 1756201688)))
                {
                    mainPlistDict[cStrings.Get(-148784724 ^ -147403128)] = bEnabled;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(-1280724119 ^ -1279343539), bEnabled);
                }

                if (mainPlistDict.ContainsKey(cStrings.Get(-397945138 ^ -397366082)))
                {
                    mainPlistDict[cStrings.Get(1873212123 ^ 1873905835)] = bEnabled;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(-1106918233 ^ -1106067753), bEnabled);
                }

                if (mainPlistDict.ContainsKey(cStrings.Get(1799332851 ^ 1797839109)))
                {
                    mainPlistDict[cStrings.Get(1832777025 ^ 1831505847)] = bEnabled;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(1899684579 ^ 722704386 ^ 1514012695), bEnabled);
                }

                PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                mainPlistDict.Clear();
                mainPlistDict = null;
                bReturn = true;

            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-1908265897 >> 2 ^ -477626429), cStrings.Get(109831030 ^ 110925836), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Backs up one extension, matched by directory name ignoring case, without changing the
        /// bundle list. It serializes the argument name, the archive file name and the whole entry
        /// into objData. It then builds a zip at sBackupFileName from the extension's support
        /// folder and appends the archive file. It returns true whenever the bundle plist exists,
        /// even if no entry matched, in which case objData is left unchanged.
        /// </summary>
        public bool BackupSafariExtensions(string sBundleDirectoryNameToRemove, ref byte[] objData, string sBackupFileName)
        {
            bool bReturn = false;

            if (!_bInstalled)
            {
                return false;
            }
            if(string.IsNullOrEmpty(sBundleDirectoryNameToRemove))
            {
                return bReturn;
            }
            try
            {
                string sBundleFilePath = Path.Combine(_sBundleDirectoryPath, cStrings.Get(2123649077 ^ 2122524653));
                if (File.Exists(sBundleFilePath))
                {
                    Dictionary<string, object> plistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(sBundleFilePath);
                    if (plistDict != null)
                    {
                        foreach (Dictionary<string, object> appDict in (List<object>)plistDict[cStrings.Get(unchecked(-(-1955968834)) ^ 1954726078)])
                        {
                            string sDirectoryName = Convert.ToString(appDict[cStrings.Get(unchecked(1817516439 - -141108119) ^ 1957250310)]);
                            // Both sides are lowercased, so DirA and dira match. Only the first
                            // match is backed up, because the loop breaks after it.
                            if(sDirectoryName.ToLower() == sBundleDirectoryNameToRemove.ToLower() )
                            {
                                bool bEnabled = Convert.ToBoolean(appDict[cStrings.Get(~-1298494791 ^ 1299200034)]);
                                string sArchiveFileName = Convert.ToString(appDict[cStrings.Get(unchecked(-1641426846 - -2138110035) ^ 495825123)]);
                                string sFilePh = Path.Combine(_sBundleDirectoryPath, sArchiveFileName);
                                string sExtensionFolder = Path.Combine(_sSupportFolderPath, sDirectoryName);

                                // The order of these three items is the contract that
                                // RestoreSafariExtensions reads back by index: directory name,
                                // archive file name, entry dictionary.
                                ArrayList alExtDetails = new ArrayList();
                                alExtDetails.Add(sBundleDirectoryNameToRemove);
                                alExtDetails.Add(sArchiveFileName);
                                alExtDetails.Add(appDict);
                                // objData and the zip file must be kept together. Restore needs
                                // both, because the bundle list entry is stored only in objData.
                                objData = cBrowserCleanerGlobal.GetObjectToByteArray(alExtDetails);

                                cXceedZip oXceedZip = new cXceedZip();


                                // An existing file at the backup path is deleted first, so the
                                // archive is created fresh rather than added to.
                                if(File.Exists(sBackupFileName))
                                {
                                    File.Delete(sBackupFileName);
                                }

                                oXceedZip.CreateArchive(sBackupFileName, sExtensionFolder);
                                // The archive file is stored under a fixed prefix plus its own
                                // file name. RestoreSafariExtensions looks for it at the extract
                                // folder joined with the archive file name, so these two must
                                // agree.
                                oXceedZip.Append(sBackupFileName, sFilePh, cStrings.Get(-1430891025 ^ -1430895797) + Path.GetFileName(sFilePh));

                                oXceedZip.Dispose();
                                break;
                            }
                        }

                    }
                    plistDict = null;
                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-2097149043 ^ -2095612069), cStrings.Get(-1462990784 ^ -1461980188), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Restores an extension saved by BackupSafariExtensions. It adds the saved entry back to
        /// the bundle plist list, extracts the zip into the extension's support folder, moves the
        /// archive file into the bundle directory and writes the bundle plist.
        /// sBundleDirectoryNameToRemove only has to be non-empty; the folder and archive names come
        /// from objData.
        /// </summary>
        public bool RestoreSafariExtensions(string sBundleDirectoryNameToRemove, ref byte[] objData, string sBackupFileName)
        {
            bool bReturn = false;

            if (!_bInstalled)
            {
                return false;
            }
            if (string.IsNullOrEmpty(sBundleDirectoryNameToRemove))
            {
                return bReturn;
            }

            try
            {
                string sBundleFilePath = Path.Combine(_sBundleDirectoryPath, cStrings.Get(unchecked(898872283 - 1172482061) ^ -274301930));

                if (File.Exists(sBundleFilePath))
                {
                    Dictionary<string, object> plistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(sBundleFilePath);

                    if (plistDict != null)
                    {
                        List<object> lstObj = (List<object>)plistDict[cStrings.Get(unchecked(-(-947459109)) ^ 946758617)];

                        // objData must be the byte array produced by BackupSafariExtensions,
                        // holding three items in the order the backup wrote them. Other data fails
                        // the cast or the index reads, and the error is logged.
                        ArrayList alExtDetails = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject(objData);

                        string sDirLoc = Convert.ToString(alExtDetails[0]);
                        string sArchiveFile = Convert.ToString(alExtDetails[1]);
                        Dictionary<string, object> dictPlist = (Dictionary<string, object>)alExtDetails[2];

                        string sRestorePath = Path.Combine(_sBundleDirectoryPath, sArchiveFile);
                        string sDelLoc = Path.Combine(_sSupportFolderPath, sDirLoc);

                        // No check is made for an entry that is already there, so restoring twice
                        // leaves two entries with the same directory name.
                        lstObj.Add(dictPlist);

                        cXceedZip oXceedZip = new cXceedZip();

                        // The extension folder is created if needed so extraction has a target.
                        if (!Directory.Exists(sDelLoc))
                        {
                            Directory.CreateDirectory(sDelLoc);
                        }

                        oXceedZip.ExtractArchive(sBackupFileName, sDelLoc, cStrings.Get(-1881735812 ^ -1882997562), string.Empty);

                        string sArchiveFilePath = sArchiveFile;
                        string sCopyPath = Path.Combine(sDelLoc, sArchiveFilePath);

                        if (File.Exists(sCopyPath))
                        {
                            // File.Move throws if the destination already exists. That exception
                            // skips the plist write below, so the added list entry stays in memory
                            // only and the method returns false.
                            File.Move(sCopyPath, sRestorePath);
                        }

                        oXceedZip.Dispose();
                    }
                    // The bundle plist is written only after extraction and the move have finished
                    // without an exception.
                    PlistCS.Plist.writeBinary(plistDict, sBundleFilePath);
                    plistDict = null;
                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                unchecked
                {
                    cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(-227359562 + 1772410280 ^ 1543564936), cStrings.Get(1865434237 - -915513506 ^ -1512661317), ex.Message);
                }
            }
            return bReturn;
        }
        /// <summary>
        /// First writes true under a key in the settings plist and saves it, whatever value
        /// EnableExtension has. Then it sets the enabled key of every bundle list entry whose
        /// directory name matches, ignoring case, and writes the bundle plist. It has no
        /// _bInstalled check and returns true once the bundle plist has been written.
        /// </summary>
        public bool EnableDisableSafariExtensions(string sBundleDirectoryNameToEnable, bool EnableExtension)
        {
            bool bReturn = false;
            try
            {
                Dictionary<string, object> mainPlistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(_sAccessTokenFilePath);

                if (mainPlistDict.ContainsKey(cStrings.Get(-1720622389 ^ -1721363079)))
                {
                    mainPlistDict[cStrings.Get(-1112218795 ^ -1113352985)] = true;
                }
                else
                {
                    mainPlistDict.Add(cStrings.Get(unchecked(898872283 - 1172482061) ^ -274301828), true);
                }

                // The settings plist is saved before the bundle plist is opened, so a later
                // failure leaves the first change on disk.
                PlistCS.Plist.writeBinary(mainPlistDict, _sAccessTokenFilePath);

                mainPlistDict.Clear();
                mainPlistDict = null;

                string sBundleFilePath = Path.Combine(_sBundleDirectoryPath, cStrings.Get(unchecked(-974033792 + -1458546046) ^ 1863758042));
                if (File.Exists(sBundleFilePath))
                {
                    Dictionary<string, object> plistDict = (Dictionary<string, object>)PlistCS.Plist.readPlist(sBundleFilePath);
                    if (plistDict != null)
                    {
                        foreach (Dictionary<string, object> appDict in (List<object>)plistDict[cStrings.Get(-1280724119 ^ -1279343467)])
                        {
                            if (_bStop)
                            {
                                break;
                            }
                            string sDirectoryName = Convert.ToString(appDict[cStrings.Get(~-2044498685 ^ 2043407060)]);

                            if (!string.IsNullOrEmpty(sDirectoryName))
                            {
                                sDirectoryName = sDirectoryName.ToLower();
                            }

                            if (!string.IsNullOrEmpty(sBundleDirectoryNameToEnable))
                            {
                                sBundleDirectoryNameToEnable = sBundleDirectoryNameToEnable.ToLower();
                            }
                            // Every matching entry is updated, not only the first, because the
                            // loop does not break on a match.
                            if (sBundleDirectoryNameToEnable.ToLower() == sDirectoryName.ToLower())
                            {
                                appDict[cStrings.Get(-1704318935 ^ -1702927027)] = EnableExtension;
                            }
                        }
                    }
                    // The bundle plist is written even when a stop request ended the loop early,
                    // which saves a partial update.
                    PlistCS.Plist.writeBinary(plistDict, sBundleFilePath);
                    plistDict = null;
                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(416210324 ^ -540308836 ^ -955112482), cStrings.Get(-455600160 ^ -456168396), ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Only handles plugins: it deletes the file at sPath and returns true, including when the
        /// file was already gone. Every other addon type returns false without doing anything.
        /// </summary>
        public bool CleanInfections(enumAddonType oType, string sBundleDirectoryNameToRemove, string sPath)
        {
            bool bReturn = false;
            try
            {
                if (oType == enumAddonType.AddonTypePlugin)
                {
                    if (File.Exists(sPath))
                    {
                        File.Delete(sPath);
                    }
                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(cStrings.Get(1652372514 ^ 1651130612), cStrings.Get(unchecked(-227359562 + 1772410280) ^ 1543559414), ex.Message);
            }
            return bReturn;
        }

        #region AccessTokenPlist

        #endregion

        #endregion
        #region Local functions

        /// <summary>
        /// Treats the value as a count of microseconds from the epoch built below. It divides by
        /// 1000 to get milliseconds, adds them and converts to local time. For example, 2,500,000
        /// gives the epoch plus 2.5 seconds, and 1,999 gives 1 millisecond because of integer
        /// division. It returns DateTime.MinValue if the value cannot be converted.
        /// </summary>
        private DateTime ConvertTimeFormat(object objValue)
        {
            DateTime dtReturn = DateTime.MinValue;
            try
            {
                Int64 iLong = Convert.ToInt64(objValue);
                dtReturn = new DateTime(1601, 1, 1, 0, 0, 0, 0);
                dtReturn = dtReturn.AddMilliseconds(iLong / 1000);
                // The epoch has DateTimeKind.Unspecified, which ToLocalTime treats as UTC, so the
                // offset of the local time zone is applied.
                dtReturn = dtReturn.ToLocalTime();
            }
            catch (Exception)
            {
            }
            return dtReturn;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Empty, so calling Dispose or using the object in a using block changes no state.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
