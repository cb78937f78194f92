using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace BrowserCleaner
{
    /// <summary>
    /// The add-ons of all five browsers, as listed by ListAllAddons. Each browser's list maps the
    /// key of an add-on (GetKeyFromNameAndType: name and type) to every detail found under that
    /// name and type, so one node of the add-on tree stands for all profiles' copies. Also gives
    /// the default browser, the home page and the search engines, and sets them.
    /// </summary>
    public class cBrowsers
    {
        private readonly Dictionary<string, List<cAddonDetailIE>> _IEAddonList = new Dictionary<string, List<cAddonDetailIE>>();
        private readonly Dictionary<string, List<cAddonDetailFF>> _FFAddonList = new Dictionary<string, List<cAddonDetailFF>>();
        private readonly Dictionary<string, List<cAddonDetailGoogleChrome>> _GoogleChromeAddonList = new Dictionary<string, List<cAddonDetailGoogleChrome>>();
        private readonly Dictionary<string, List<cAddonDetailOpera>> _OperaAddonList = new Dictionary<string, List<cAddonDetailOpera>>();
        private readonly Dictionary<string, List<cAddonDetailSafari>> _SafariAddonList = new Dictionary<string, List<cAddonDetailSafari>>();

        public Dictionary<string, List<cAddonDetailIE>> IEAddonList
        {
            get { return _IEAddonList; }
        }

        public Dictionary<string, List<cAddonDetailFF>> FFAddonList
        {
            get { return _FFAddonList; }
        }

        public Dictionary<string, List<cAddonDetailGoogleChrome>> GoogleChromeAddonList
        {
            get { return _GoogleChromeAddonList; }
        }

        public Dictionary<string, List<cAddonDetailOpera>> OperaAddonList
        {
            get { return _OperaAddonList; }
        }

        public Dictionary<string, List<cAddonDetailSafari>> SafariAddonList
        {
            get { return _SafariAddonList; }
        }

        public bool IeInstalled { get; private set; }
        public bool FFInstalled { get; private set; }
        public bool GoogleChromeInstalled { get; private set; }
        public bool OperaInstalled { get; private set; }
        public bool SafariInstalled { get; private set; }

        // Whether the browser was running when the add-ons were listed.
        public bool IeOpen { get; private set; }
        public bool FFOpen { get; private set; }
        public bool GoogleChromeOpen { get; private set; }
        public bool OperaOpen { get; private set; }
        public bool SafariOpen { get; private set; }

        public Icon IconInternetExplorer { get; private set; }
        public Icon IconFirefox { get; private set; }
        public Icon IconChrome { get; private set; }
        public Icon IconOpera { get; private set; }
        public Icon IconSafari { get; private set; }

        // Opera's plugins, or Safari's extensions, switched off as a whole in the browser.
        public bool AllPluginsDisabledFromTopOpera { get; private set; }
        public bool AllExtensionsDisabledFromTopSafari { get; private set; }

        public string GetKeyFromNameAndType(string sName, enumAddonType oType)
        {
            return string.Format("{0}|{1}", sName, (int)oType);
        }

        private void AddToList<T>(Dictionary<string, List<T>> dList, string sName, enumAddonType oType, T oDetail)
        {
            string sKey = GetKeyFromNameAndType(sName, oType);
            if (!dList.ContainsKey(sKey))
            {
                dList.Add(sKey, new List<T>());
            }
            dList[sKey].Add(oDetail);
        }

        /// <summary>
        /// Fills the five lists anew from the browsers installed. A browser whose listing fails
        /// keeps what was found before the failure; the others are still listed.
        /// </summary>
        public void ListAllAddons()
        {
            _IEAddonList.Clear();
            _FFAddonList.Clear();
            _GoogleChromeAddonList.Clear();
            _OperaAddonList.Clear();
            _SafariAddonList.Clear();
            IeOpen = cBrowserCleanerGlobal.IsProcessRunning("iexplore.exe");
            FFOpen = cBrowserCleanerGlobal.IsProcessRunning("firefox.exe");
            GoogleChromeOpen = cBrowserCleanerGlobal.IsProcessRunning("chrome.exe");
            OperaOpen = cBrowserCleanerGlobal.IsProcessRunning("opera.exe");
            SafariOpen = cBrowserCleanerGlobal.IsProcessRunning("safari.exe");
            try
            {
                cInternetExplorer oIE = new cInternetExplorer();
                IeInstalled = oIE.Installed;
                IconInternetExplorer = oIE.ApplicationIcon;
                oIE.AddonFoundProgress += delegate (cAddonDetailIE o) { AddToList(_IEAddonList, o.Name, o.Type, o); };
                oIE.ListAddon();
                oIE.Dispose();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "ListAllAddons IE", ex.Message);
            }
            try
            {
                cFireFox oFireFox = new cFireFox();
                FFInstalled = oFireFox.Installed;
                IconFirefox = oFireFox.ApplicationIcon;
                oFireFox.AddonFoundProgress += delegate (cAddonDetailFF o) { AddToList(_FFAddonList, o.Name, o.Type, o); };
                oFireFox.ListAddon();
                oFireFox.Dispose();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "ListAllAddons Firefox", ex.Message);
            }
            try
            {
                cGoogleChrome oChrome = new cGoogleChrome();
                GoogleChromeInstalled = oChrome.Installed;
                IconChrome = oChrome.ApplicationIcon;
                oChrome.AddonFoundProgress += delegate (cAddonDetailGoogleChrome o) { AddToList(_GoogleChromeAddonList, o.Name, o.Type, o); };
                oChrome.ListAddon();
                oChrome.Dispose();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "ListAllAddons Chrome", ex.Message);
            }
            try
            {
                cOpera oOpera = new cOpera();
                OperaInstalled = oOpera.Installed;
                IconOpera = oOpera.ApplicationIcon;
                oOpera.AddonFoundProgress += delegate (cAddonDetailOpera o) { AddToList(_OperaAddonList, o.Name, o.Type, o); };
                oOpera.ListAddon();
                AllPluginsDisabledFromTopOpera = oOpera.AllPluginsDisabledFromTop;
                oOpera.Dispose();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "ListAllAddons Opera", ex.Message);
            }
            try
            {
                cSafari oSafari = new cSafari();
                SafariInstalled = oSafari.Installed;
                IconSafari = oSafari.ApplicationIcon;
                oSafari.AddonFoundProgress += delegate (cAddonDetailSafari o) { AddToList(_SafariAddonList, o.Name, o.Type, o); };
                oSafari.ListAddon();
                AllExtensionsDisabledFromTopSafari = oSafari.AllExtensionsDisabledFromTop;
                oSafari.Dispose();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "ListAllAddons Safari", ex.Message);
            }
        }

        /// <summary>
        /// The browser that opens http links for the user (the ProgId of the user's choice, else
        /// the command registered for http), or None.
        /// </summary>
        public enumBrowser GetDefaultBrowser()
        {
            string sHandler = string.Empty;
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
                if (rk != null)
                {
                    sHandler = cBrowserCleanerGlobal.GetValueOfRegistryKey(rk, "ProgId");
                    rk.Close();
                }
                if (string.IsNullOrEmpty(sHandler))
                {
                    rk = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false);
                    if (rk != null)
                    {
                        sHandler = cBrowserCleanerGlobal.GetValueOfRegistryKey(rk, string.Empty);
                        rk.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "GetDefaultBrowser", ex.Message);
            }
            sHandler = sHandler.ToLowerInvariant();
            if (sHandler.Contains("chrome"))
            {
                return enumBrowser.GoogleChrome;
            }
            if (sHandler.Contains("firefox"))
            {
                return enumBrowser.Firefox;
            }
            if (sHandler.Contains("opera"))
            {
                return enumBrowser.Opera;
            }
            if (sHandler.Contains("safari"))
            {
                return enumBrowser.Safari;
            }
            if (sHandler.StartsWith("ie.") || sHandler.Contains("iexplore"))
            {
                return enumBrowser.InternetExplorer;
            }
            return enumBrowser.None;
        }

        /// <summary>
        /// The home page of the default browser; without one, that of the first browser (IE,
        /// Firefox, Chrome, Safari) that has one.
        /// </summary>
        public string GetHomePage()
        {
            string sHomePage = string.Empty;
            try
            {
                List<enumBrowser> lstOrder = new List<enumBrowser> { enumBrowser.InternetExplorer, enumBrowser.Firefox, enumBrowser.GoogleChrome, enumBrowser.Safari };
                enumBrowser oDefault = GetDefaultBrowser();
                if (lstOrder.Remove(oDefault))
                {
                    lstOrder.Insert(0, oDefault);
                }
                foreach (enumBrowser oBrowser in lstOrder)
                {
                    switch (oBrowser)
                    {
                        case enumBrowser.InternetExplorer:
                            sHomePage = new cInternetExplorer().GetHomePage();
                            break;
                        case enumBrowser.Firefox:
                            sHomePage = new cFireFox().GetHomePage();
                            break;
                        case enumBrowser.GoogleChrome:
                            sHomePage = new cGoogleChrome().GetHomePage();
                            break;
                        case enumBrowser.Safari:
                            cSafari oSafari = new cSafari();
                            sHomePage = oSafari.Installed ? oSafari.GetStartPageUrl() : string.Empty;
                            break;
                    }
                    if (!string.IsNullOrEmpty(sHomePage))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "GetHomePage", ex.Message);
            }
            return sHomePage ?? string.Empty;
        }

        /// <summary>
        /// Sets the home page of every installed browser that has one (IE, Firefox, Chrome,
        /// Safari); an empty one puts back each browser's own. True when every browser took it.
        /// </summary>
        public bool SetHomePage(string sHomePage)
        {
            bool bRetVal = true;
            try
            {
                cInternetExplorer oIE = new cInternetExplorer();
                if (oIE.Installed)
                {
                    bRetVal &= oIE.SetHomePage(sHomePage);
                }
                cFireFox oFireFox = new cFireFox();
                if (oFireFox.Installed)
                {
                    bRetVal &= oFireFox.SetHomePage(sHomePage);
                }
                cGoogleChrome oChrome = new cGoogleChrome();
                if (oChrome.Installed)
                {
                    bRetVal &= oChrome.SetHomePage(sHomePage);
                }
                cSafari oSafari = new cSafari();
                if (oSafari.Installed)
                {
                    bRetVal &= oSafari.SetStartPageUrl(sHomePage);
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "SetHomePage", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// The search engines offered: Safari's when Safari is the default browser, else IE's
        /// search scopes. sDefaultSearchEngineKey receives the key of the current one.
        /// </summary>
        public Dictionary<string, cSearchengineDetail> GetSearchEngines(out string sDefaultSearchEngineKey)
        {
            sDefaultSearchEngineKey = string.Empty;
            try
            {
                if (GetDefaultBrowser() == enumBrowser.Safari)
                {
                    cSafari oSafari = new cSafari();
                    if (oSafari.Installed)
                    {
                        return oSafari.GetSearchEngines(out sDefaultSearchEngineKey);
                    }
                }
                return new cInternetExplorer().GetSearchEngines(out sDefaultSearchEngineKey);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "GetSearchEngines", ex.Message);
            }
            return new Dictionary<string, cSearchengineDetail>();
        }

        /// <summary>
        /// Makes the search engine with this name the default of IE and of Safari, where
        /// installed. True when a browser took it.
        /// </summary>
        public bool SetSearchEngine(string sSearchEngineName)
        {
            bool bRetVal = false;
            try
            {
                cInternetExplorer oIE = new cInternetExplorer();
                if (oIE.Installed)
                {
                    bRetVal |= oIE.SetSearchEngine(sSearchEngineName);
                }
                cSafari oSafari = new cSafari();
                if (oSafari.Installed)
                {
                    bRetVal |= oSafari.SetSearchEngine(sSearchEngineName);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cBrowsers", "SetSearchEngine", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// The listed add-ons as XML for the scan log: an Addons element with one Addon element
        /// (Browser, Type, Name, Publisher, Path, Enabled, Status) per add-on found. With
        /// bAppendHeader the XML declaration comes first.
        /// </summary>
        public string GetXmlOfAddons(bool bAppendHeader)
        {
            StringBuilder sbXml = new StringBuilder();
            XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.OmitXmlDeclaration = !bAppendHeader;
            using (XmlWriter oWriter = XmlWriter.Create(sbXml, oSettings))
            {
                oWriter.WriteStartElement("Addons");
                foreach (List<cAddonDetailIE> lst in _IEAddonList.Values)
                {
                    foreach (cAddonDetailIE o in lst)
                    {
                        WriteAddon(oWriter, enumBrowser.InternetExplorer, o.Type, o.Name, o.Publisher, o.Path, o.AddonEnabled, o.Infected.ToString());
                    }
                }
                foreach (List<cAddonDetailFF> lst in _FFAddonList.Values)
                {
                    foreach (cAddonDetailFF o in lst)
                    {
                        WriteAddon(oWriter, enumBrowser.Firefox, o.Type, o.Name, o.Publisher, o.Path, o.AddonEnabled, o.Infected.ToString());
                    }
                }
                foreach (List<cAddonDetailGoogleChrome> lst in _GoogleChromeAddonList.Values)
                {
                    foreach (cAddonDetailGoogleChrome o in lst)
                    {
                        WriteAddon(oWriter, enumBrowser.GoogleChrome, o.Type, o.Name, o.Publisher, o.Path, o.AddonEnabled, o.Infected.ToString());
                    }
                }
                foreach (List<cAddonDetailOpera> lst in _OperaAddonList.Values)
                {
                    foreach (cAddonDetailOpera o in lst)
                    {
                        WriteAddon(oWriter, enumBrowser.Opera, o.Type, o.Name, o.Publisher, o.Path, o.AddonEnabled, o.Infected.ToString());
                    }
                }
                foreach (List<cAddonDetailSafari> lst in _SafariAddonList.Values)
                {
                    foreach (cAddonDetailSafari o in lst)
                    {
                        WriteAddon(oWriter, enumBrowser.Safari, o.Type, o.Name, o.Publisher, o.Path, o.AddonEnabled, o.Infected.ToString());
                    }
                }
                oWriter.WriteEndElement();
            }
            return sbXml.ToString();
        }

        private static void WriteAddon(XmlWriter oWriter, enumBrowser oBrowser, enumAddonType oType, string sName, string sPublisher, string sPath, bool bEnabled, string sStatus)
        {
            oWriter.WriteStartElement("Addon");
            oWriter.WriteElementString("Browser", cBrowserCleanerGlobal.GetEnumDescription(oBrowser));
            oWriter.WriteElementString("Type", oType.ToString());
            oWriter.WriteElementString("Name", sName ?? string.Empty);
            oWriter.WriteElementString("Publisher", sPublisher ?? string.Empty);
            oWriter.WriteElementString("Path", sPath ?? string.Empty);
            oWriter.WriteElementString("Enabled", bEnabled ? "1" : "0");
            oWriter.WriteElementString("Status", sStatus);
            oWriter.WriteEndElement();
        }
    }
}
