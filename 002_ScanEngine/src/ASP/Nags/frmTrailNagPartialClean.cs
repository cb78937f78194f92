/*
 * Shows a borderless dialog filled by an embedded web browser that renders a bundled HTML page
 * about a partly finished clean-up, and lets that page drive the dialog. Once the page has loaded,
 * the document-completed handler injects a script and a style sheet. It then calls page functions
 * with the language, the localized strings from GetStrings, three counts and the learn-more flag.
 * The form is COM-visible and is the browser's scripting object, so page script can call its
 * public methods. LearnMore and ShowRegistration record a choice in a boolean property and close
 * the form, while BuyNow leaves it open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using ScanEngine.Utils;
using ASP.Properties;
using ScanEngine;

namespace ASP.Nags
{
    /// <summary>
    /// ComVisible is needed because the constructor passes this instance to the browser as
    /// ObjectForScripting, which WebBrowser refuses for classes that are not COM-visible.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class frmTrailNagPartialClean : Form
    {
        private bool m_ShowRegistrationForm;
        /// <summary>
        /// Set only by LearnMore, right before the form closes.
        /// </summary>
        private bool m_ShowFinishScreen;
        private bool m_ShowLearnMore;
        private CUtils m_utils;
        private int m_nInfectionCount;
        private int m_imageThreatLevelCount;
        /// <summary>
        /// Third count, sent to the page as the last setnums argument; it stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        private int m_nFixedCount;
        private IContainer components;
        private WebBrowser browser;

        public bool ShowRegistrationForm
        {
            get
            {
                return this.m_ShowRegistrationForm;
            }
            set
            {
                this.m_ShowRegistrationForm = value;
            }
        }

        public bool ShowFinishScreen
        {
            get
            {
                return this.m_ShowFinishScreen;
            }
            set
            {
                this.m_ShowFinishScreen = value;
            }
        }

        public bool ShowLearnMore
        {
            get
            {
                return this.m_ShowLearnMore;
            }
            set
            {
                this.m_ShowLearnMore = value;
            }
        }

        /// <summary>
        /// InitializeComponent has to come first because it creates the browser used below. The
        /// handler is hooked before DocumentText is assigned so the load started by that assignment
        /// reaches it. ShowLearnMore starts true and is what finalize receives.
        /// </summary>
        public frmTrailNagPartialClean()
        {
            m_utils = new CUtils();
            InitializeComponent();
            browser.AllowWebBrowserDrop = false;
            browser.IsWebBrowserContextMenuEnabled = true;
            browser.WebBrowserShortcutsEnabled = false;
            browser.ObjectForScripting = this;
            browser.ScriptErrorsSuppressed = cGlobal.SuppressScriptErrors;
            browser.DocumentCompleted += Browser_DocumentCompleted;
            browser.DocumentText = Resources.Dlg_NAG_AFTER_HTML_PARTIALCLEAN;

            ShowFinishScreen = false;
            ShowLearnMore = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the page is already loading when the three
        /// counts are stored; only the document-completed handler reads them.
        /// </summary>
        public frmTrailNagPartialClean(int nInfectionCount, int imageThreatLevelCount, int nFixedCount)
            : this()
        {
            this.m_nInfectionCount = nInfectionCount;
            this.m_imageThreatLevelCount = imageThreatLevelCount;
            this.m_nFixedCount = nFixedCount;
        }

        /// <summary>
        /// Returns 20 strings in a fixed order that the page's setcontent reads by position, so
        /// moving an entry shifts all later indexes. Entries 4 and 6 choose a different resource
        /// key when the current language abbreviation equals dutchAbbv; with that language active,
        /// for example, entry 6 loads FULLSCANFINISHEDNAGEXMPLWARN_Dutch. Entries 4, 8 and 14 swap
        /// the VirusName resource text for the product name. Entry 19 is the PARTIALCLEANNAGEXTRA
        /// value itself, not looked up through LoadString, so it is the same for every language.
        /// </summary>
        public string[] GetStrings()
        {
            var content = new List<string>() {
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.AppName), // 0
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.NOBTN), // 1
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.YESBTN), // 2
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGMAL), // 3
                    ScanEngine.Core.cResourceManager.LoadString(
                        ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == IfacesEnumsStructsClasses.SCF.dutchAbbv ? IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGPOR_Dutch : IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGPOR).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 4
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGWARN), // 5
                    ScanEngine.Core.cResourceManager.LoadString(
                        ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == IfacesEnumsStructsClasses.SCF.dutchAbbv ? IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGEXMPLWARN_Dutch : IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGEXMPLWARN), // 6
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.SCANNING), // 7
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDPARTIALLY).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 8
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.WELCOME), // 9
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.UPGRADEGETFULL), // 10
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.UPGRADE247), // 11
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.INTHISUPGRADE), // 12
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.REQUESTTOUSEFRINDLY), // 13
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.REALTIMEPROTECTION).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 14
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.EMAILSCANNING), // 15
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.SPYPROTECTION), // 16
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.BUYNOW), // 17
                    ScanEngine.Core.cResourceManager.LoadString(
                        IfacesEnumsStructsClasses.SCF.PARTIALCLEANNAGLINE1), // 18
                    IfacesEnumsStructsClasses.SCF.PARTIALCLEANNAGEXTRA // 19
                };

            
            return content.ToArray();
        }

        void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            setRemoveSelectionScript();
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setlang, new string[] { ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
            // The string[] binds as the params object[] list, so each of the 20 strings becomes
            // its own script argument.
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setcontent, GetStrings());
            // Sends three numbers, the fixed count last, where Free24HoursCleanNag sends two to
            // its page.
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setnums, 
                new Object[] { m_nInfectionCount, m_imageThreatLevelCount, m_nFixedCount });
            // Called last, once language, text and numbers have been set.
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.finalize, new Object[] { ShowLearnMore });
        }

        /// <summary>
        /// The page must contain an element with the BottomScript id, or reading DomElement on the
        /// null that GetElementById returns throws. The DisableSelection script goes into that
        /// element, and a new style sheet at index 0 of the document's collection receives the RCP
        /// resource text.
        /// </summary>
        void setRemoveSelectionScript()
        {
            object htmlBody = this.browser.Document.GetElementsByTagName(IfacesEnumsStructsClasses.SCF.body_HTML)[0];
            object htmlElement = this.browser.Document.CreateElement(IfacesEnumsStructsClasses.SCF.HTMLScriptElement);
            ((IfacesEnumsStructsClasses.IHTMLScriptElement)this.browser.Document.GetElementById(IfacesEnumsStructsClasses.SCF.BottomScript).DomElement).text = Properties.Resources.DisableSelection;

            IfacesEnumsStructsClasses.IHTMLDocument2 document2 = (IfacesEnumsStructsClasses.IHTMLDocument2)this.browser.Document.DomDocument;
            IfacesEnumsStructsClasses.IHTMLStyleSheet styleSheet = (IfacesEnumsStructsClasses.IHTMLStyleSheet)document2.createStyleSheet(IfacesEnumsStructsClasses.SCF.emptyString, 0);

            styleSheet.cssText = Resources.RCP;
        }

        /// <summary>
        /// Called from page script; ShowFinishScreen is set before Close, so it already holds true
        /// once the form has closed.
        /// </summary>
        public void LearnMore()
        {
            ShowFinishScreen = true;
            this.Close();
        }
        /// <summary>
        /// Only calls cGlobal.BuyNow. It sets no flag and does not close the form, so the dialog
        /// stays up for another choice.
        /// </summary>
        public void BuyNow()
        {
            cGlobal.BuyNow();
        }

        /// <summary>
        /// Sets the registration flag, then closes the form.
        /// </summary>
        public void ShowRegistration()
        {
            ShowRegistrationForm = true;
            this.Close();
        }
        /// <summary>
        /// Base disposal also releases the browser, since it is one of the form's Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the browser that the constructor then configures. The browser and client area
        /// are a fixed 568 by 375, and AutoScaleMode None prevents DPI or font scaling from
        /// changing that. The form has no border or taskbar entry and opens centered on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            browser = new WebBrowser();
            this.SuspendLayout();
            // 
            // web
            // 
            browser.Dock = DockStyle.Fill;
            browser.Location = new System.Drawing.Point(0, 0);
            browser.MinimumSize = new System.Drawing.Size(20, 20);
            browser.Name = IfacesEnumsStructsClasses.SCF.Welcome;
            browser.ScrollBarsEnabled = false;
            browser.Size = new System.Drawing.Size(568, 375);
            browser.TabIndex = 0;
            // 
            // frmTrailNagPartialClean
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(568, 375);
            this.Controls.Add(browser);
            this.Font = new System.Drawing.Font(IfacesEnumsStructsClasses.SCF.FontName, 8.25f);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = IfacesEnumsStructsClasses.SCF.frmTrailNagPartialClean;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = IfacesEnumsStructsClasses.SCF.AppName;
            this.ResumeLayout(false);
        }

    }
}
