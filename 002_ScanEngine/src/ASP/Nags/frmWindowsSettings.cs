/*
 * Lists the Windows-setting items a scan found on an HTML page hosted in a borderless WebBrowser.
 * When the page loads, each cFoundItems in DtResultsOfWinSettings becomes a row through a script
 * call, with its check state taken from ActionPerformed. When the page calls CloseMain, each row's
 * attribute is read back by an id built from the item's section, and ActionPerformed is written
 * into the same item objects before the form closes. Callers must assign DtResultsOfWinSettings
 * before loading completes, because the completion handler reads it. On Windows 6.2 or later with
 * English selected, a suffix is added to resource keys to pick different texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ASP.Properties;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.Nags
{
    
    /// <summary>
    /// ComVisible is required because the form is set as ObjectForScripting; page script calls
    /// CloseMain and OpenHelpLink through it.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name="FullTrust"), ComVisible(true)]
    public class frmWindowsSettings : Form
    {
        // Methods
        public frmWindowsSettings()
        {
            this.utils = new CUtils();
            // Starts with an empty dictionary, so the page gets no rows and a total of "0" if a
            // caller never assigns results.
            this.dtResultsOfWinSettings = new Dictionary<string, List<cFoundItems>>();
            this.Windows_Suffux_for_ini_key = string.Empty;
            this.InitializeComponent();
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = true;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.ObjectForScripting = this;
            this.webBrowser.ScriptErrorsSuppressed = cGlobal.SuppressScriptErrors;
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.WebBrowser_DocumentCompleted);
            this.webBrowser.PreviewKeyDown += new PreviewKeyDownEventHandler(this.WebBrowser_PreviewKeyDown);
            this.webBrowser.DocumentText = Resources.DLG_Windows_Settings;
            this.Windows_Suffux_for_ini_key = string.Empty;
            // Version 6.2 and 6.3 are Windows 8 and 8.1. On Windows 7 (6.1), or with any language
            // other than English, the suffix stays empty and the unsuffixed resource keys are
            // used.
            if (((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor >= 2)) && (cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English))
            {
                this.Windows_Suffux_for_ini_key = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1013694810 ^ -1014909364);
            }
        }

        /// <summary>
        /// Sends one script call per item, across all dictionary entries, with four arguments: a
        /// localized name and a localized description (each key comes from the section enum with
        /// the suffix added), the section name, and a checked flag. The flag is true unless the
        /// action is Ignored or Skipped; for example, NoActionTaken gives true and Skipped gives
        /// false. An exception stops the remaining rows and is logged.
        /// </summary>
        public void AddWindowSettingResults()
        {
            try
            {
                foreach (KeyValuePair<string, List<cFoundItems>> pair in this.DtResultsOfWinSettings)
                {
                    foreach (cFoundItems items in pair.Value)
                    {
                        this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667486651), new object[] { ScanEngine.Core.cResourceManager.LoadString(EnumUtils.DBGeneralValueOf(items.WindowsSettingSection) + this.Windows_Suffux_for_ini_key), ScanEngine.Core.cResourceManager.LoadString(EnumUtils.DescriptionValueOf(items.WindowsSettingSection) + this.Windows_Suffux_for_ini_key), items.WindowsSettingSection.ToString(), ((items.ActionPerformed != cEnums.eActionType.Ignored) && (items.ActionPerformed != cEnums.eActionType.Skipped)) });
                    }
                }
            }
            catch (Exception exception)
            {
                this.utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1206244955 + -2013895713) ^ 1074070692), this, exception.Message));
            }
        }

        /// <summary>
        /// Fills two script elements, found by id, with resource scripts. The two other elements
        /// are looked up but not used. A missing id gives null, which then throws inside the
        /// caller's try block.
        /// </summary>
        private void InjectScripts()
        {
            HtmlElement element = this.webBrowser.Document.GetElementsByTagName(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1167010205 ^ 1167831647))[0];
            HtmlElement element2 = this.webBrowser.Document.CreateElement(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-154228395 >> 6 ^ -3169941));
            HtmlElement element3 = this.webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823572218));
            ((IfacesEnumsStructsClasses.IHTMLScriptElement)this.webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1341711527 ^ -1340867937)).DomElement).text = Resources.alttxt;
            ((IfacesEnumsStructsClasses.IHTMLScriptElement)element3.DomElement).text = Resources.DisableSelection;
        }

        /// <summary>
        /// Called from page script. The element id is a fixed prefix followed by the section enum's
        /// name, the same name AddWindowSettingResults passes to the page. An attribute that reads
        /// false marks the item Skipped, and true marks it NoActionTaken. The items are updated in
        /// place, so the caller's dictionary reflects the choices.
        /// </summary>
        public void CloseMain()
        {
            try
            {
                for (int i = 0; i < this.DtResultsOfWinSettings.Count; i++)
                {
                    for (int j = 0; j < this.DtResultsOfWinSettings.ElementAt<KeyValuePair<string, List<cFoundItems>>>(i).Value.Count; j++)
                    {
                        // Convert.ToBoolean accepts only "True" or "False" in any letter case; any
                        // other text throws FormatException. In that case the items before it are
                        // already updated, the form stays open and the error is logged.
                        if (!Convert.ToBoolean(this.webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2123649077 ^ 2122359225) + this.DtResultsOfWinSettings.ElementAt<KeyValuePair<string, List<cFoundItems>>>(i).Value[j].WindowsSettingSection).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1325223323 ^ 1323846859))))
                        {
                            this.DtResultsOfWinSettings.ElementAt<KeyValuePair<string, List<cFoundItems>>>(i).Value[j].ActionPerformed = cEnums.eActionType.Skipped;
                        }
                        else
                        {
                            this.DtResultsOfWinSettings.ElementAt<KeyValuePair<string, List<cFoundItems>>>(i).Value[j].ActionPerformed = cEnums.eActionType.NoActionTaken;
                        }
                    }
                }
                // Close is reached only after every item has been updated; an exception anywhere
                // above skips it.
                base.Close();
            }
            catch (Exception exception)
            {
                this.utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-77901414 ^ -78717970), this, exception.Message));
            }
        }

        /// <summary>
        /// Order matters: the injected scripts first, then the language, the strings and finally
        /// the rows. An exception at any step skips the later steps and is logged.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object d, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                this.InjectScripts();
                this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1562254850 ^ -1560969740), new string[] { cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
                this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748098119), this.GetStrings());
                this.AddWindowSettingResults();
            }
            catch (Exception exception)
            {
                this.utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(823452472 ^ 822186026), this, exception.Message));
            }
        }

        /// <summary>
        /// Returns seven localized strings with the total item count as the fifth entry. For
        /// example, two entries holding 3 and 2 items give "5". If a load throws, the strings
        /// gathered so far are returned, so the array can be shorter than eight.
        /// </summary>
        public string[] GetStrings()
        {
            List<string> list = new List<string>();
            try
            {
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(514275997 ^ 515027951)));
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1805159067 << 6 ^ 432591074)));
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(536736701 ^ 535329389)));
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1899684579 ^ 722704386 ^ 1513943269)));
                list.Add(this.DtResultsOfWinSettings.Sum<KeyValuePair<string, List<cFoundItems>>>(x => x.Value.Count).ToString());
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1206244955 + -2013895713) ^ 1074071472)));
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1303942266 ^ 1303178556)));
                list.Add(ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823564308)));
            }
            catch (Exception exception)
            {
                this.utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971528327), this, exception.Message));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds a 736 by 389 pixel borderless client area with a 12-pixel font, the browser
        /// filling it, centred on the parent and not shown in the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            base.SuspendLayout();
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.Margin = new Padding(0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(774385564 ^ 775791994);
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new Size(0x2e0, 0x185);
            this.webBrowser.TabIndex = 2;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x2e0, 0x185);
            base.Controls.Add(this.webBrowser);
            base.Font = new Font(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587709424), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.FormBorderStyle = FormBorderStyle.None;
            this.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-154228395 >> 6 ^ -3231317);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(898872283 - 1172482061) ^ -274431808);
            base.ResumeLayout(false);
        }

        private void WebBrowser_PreviewKeyDown(object d, PreviewKeyDownEventArgs e)
        {
            // F1 inside the browser opens the product help address through the shell's default
            // handler.
            if (e.KeyCode == Keys.F1)
            {
                Process.Start(cGlobal.BuildProductUrl(cGlobal.GetHelpUrl(), true));
            }
        }

        /// <summary>
        /// If sId contains the marker, only the text starting four characters past its first
        /// occurrence is kept. The rest must be an eWindowsSettingSection name exactly as spelled;
        /// Enum.Parse is case-sensitive here and throws on unknown names, which is caught and
        /// logged. A section with no URL opens nothing.
        /// </summary>
        public void OpenHelpLink(string sId)
        {
            try
            {
                if (sId.IndexOf(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587677614)) != -1)
                {
                    sId = sId.Substring(sId.IndexOf(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(659811833 >> 3 ^ 83790899)) + 4);
                }
                string url = EnumUtils.URLValueOf((cEnums.eWindowsSettingSection)Enum.Parse(typeof(cEnums.eWindowsSettingSection), sId));
                if (!string.IsNullOrEmpty(url))
                {
                    Process.Start(url);
                }
            }
            catch (Exception exception)
            {
                this.utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1493040758 + -1578862481) ^ -84411313), this, exception.Message));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Properties
        public Dictionary<string, List<cFoundItems>> DtResultsOfWinSettings
        {
            // The getter hands out the live dictionary, so CloseMain's changes to its items are
            // visible to whoever assigned it. Setting null makes the loops throw, which is then
            // caught and logged.
            get
            {
                return this.dtResultsOfWinSettings;
            }
            set
            {
                this.dtResultsOfWinSettings = value;
            }
        }

        // Fields
        private CUtils utils;
        private Dictionary<string, List<cFoundItems>> dtResultsOfWinSettings;
        /// <summary>
        /// Added to every resource key built in AddWindowSettingResults. It is empty unless the
        /// constructor's version and language check sets it.
        /// </summary>
        public string Windows_Suffux_for_ini_key;
        private IContainer components;
        private WebBrowser webBrowser;
    }
}
