/*
 * Shows a borderless dialog whose whole surface is an embedded web browser rendering a bundled
 * HTML page, and lets that page drive the dialog. The constructor starts loading the page. When
 * loading finishes, the document-completed handler injects a script and a style sheet, then calls
 * page functions to pass the language, the localized strings from GetStrings, the two counts and
 * the learn-more flag. The form is COM-visible and is set as the browser's scripting object, so
 * page script can call its public methods. Those methods record the user's choice in a boolean
 * property and close the form, and the properties stay readable after it closes.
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
    /// ComVisible is what allows the constructor to hand this instance to the browser as
    /// ObjectForScripting; WebBrowser rejects a scripting object whose class is not COM-visible.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class Free24HoursCleanNag : Form
    {
        /// <summary>
        /// Set by BuyNow and ShowRegistration, each time just before the form closes.
        /// </summary>
        private bool m_ShowRegistrationForm;
        private bool m_ShowFinishScreen;
        private bool m_ShowLearnMore;
        /// <summary>
        /// Set only by Start24FreeClean, just before closing.
        /// </summary>
        private bool m_StartFreeClean;
        private CUtils m_utils;
        /// <summary>
        /// Both counts stay 0 when the parameterless constructor is used; they reach the page only
        /// through the setnums call.
        /// </summary>
        private int m_nInfectionCount;
        private int m_imageThreatLevelCount;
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

        public bool StartFreeClean
        {
            get
            {
                return this.m_StartFreeClean;
            }
            set
            {
                this.m_StartFreeClean = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the browser configured below. The
        /// handler is attached before DocumentText is assigned, so the load that assignment starts
        /// reports to it. ShowLearnMore defaults to true and is the value finalize later receives.
        /// </summary>
        public Free24HoursCleanNag()
        {
            m_utils = new CUtils();
            InitializeComponent();
            browser.AllowWebBrowserDrop = false;
            browser.IsWebBrowserContextMenuEnabled = true;
            browser.WebBrowserShortcutsEnabled = false;
            browser.ObjectForScripting = this;
            browser.ScriptErrorsSuppressed = cGlobal.SuppressScriptErrors;
            browser.DocumentCompleted += Browser_DocumentCompleted;
            browser.DocumentText = Resources.Free24CleanNag;

            ShowFinishScreen = false;
            ShowLearnMore = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the page load has already been started when
        /// the counts are stored; they are read only later, in the document-completed handler.
        /// </summary>
        public Free24HoursCleanNag(int nInfectionCount, int imageThreatLevelCount)
            : this()
        {
            this.m_nInfectionCount = nInfectionCount;
            this.m_imageThreatLevelCount = imageThreatLevelCount;
        }

        /// <summary>
        /// Builds the localized strings in a fixed order, and the page's setcontent function
        /// receives them by position, so inserting or reordering an entry shifts every later index.
        /// Entries 4, 8 and 14 replace the VirusName resource text with the name from
        /// GetProductNameFromDesc.
        /// </summary>
        public string[] GetStrings()
        {
            var content = new List<string>() {
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.AppName),  // 0
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.NOBTN), // 1
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.YESBTN), // 2
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGMAL), // 3
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGPOR).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 4
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGWARN), // 5
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FULLSCANFINISHEDNAGEXMPLWARN), // 6
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.SCANNING), // 7
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FULLSCANFINISHED).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 8
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.WELCOME), // 9
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.UPGRADEGETFULL), // 10
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.UPGRADE247), // 11
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.INTHISUPGRADE), // 12
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.REQUESTTOUSEFRINDLY), // 13
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.REALTIMEPROTECTION).Replace(ASP.Properties.Resources.VirusName, cGlobal.GetProductNameFromDesc()), // 14
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.EMAILSCANNING),                        // 15
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.SPYPROTECTION), // 16
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.BUYNOW), // 17
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FREE24CLEANNAGLINE1), // 18
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FREE24CLEANNAGLINE2), // 19
                    ScanEngine.Core.cResourceManager.LoadString(IfacesEnumsStructsClasses.SCF.FREE24CLEANNAGLINE3) // 20
                };
            return content.ToArray();
        }

        void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            setRemoveSelectionScript();
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setlang, new string[] { ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
            // The string[] binds as InvokeScript's params object[] list, so each of the 21 strings
            // arrives as a separate script argument rather than as one array.
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setcontent, GetStrings());
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.setnums, new Object[] { m_nInfectionCount, m_imageThreatLevelCount });
            // finalize runs last, after the language, the text and the numbers are in place.
            this.browser.Document.InvokeScript(IfacesEnumsStructsClasses.SCF.finalize, new Object[] { ShowLearnMore });
        }

        /// <summary>
        /// Requires the loaded page to have an element with the BottomScript id: GetElementById
        /// returns null otherwise, and reading DomElement then throws. The DisableSelection script
        /// is written into that existing element, and a new style sheet is created at index 0 of
        /// the document's collection and filled with the RCP resource.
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
        /// Called from page script through the scripting object; the flag is set before Close, so
        /// it is already true once the form has closed.
        /// </summary>
        public void Start24FreeClean()
        {
            StartFreeClean = true;
            this.Close();
        }
        /// <summary>
        /// Unlike ShowRegistration, this first calls cGlobal.BuyNow, then still sets the
        /// registration flag and closes.
        /// </summary>
        public void BuyNow()
        {
            cGlobal.BuyNow();
            ShowRegistrationForm = true;
            this.Close();
        }

        public void ShowRegistration()
        {
            ShowRegistrationForm = true;
            this.Close();
        }
        /// <summary>
        /// Base disposal also disposes the browser, because it sits in the form's Controls
        /// collection.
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
        /// Creates the browser that the constructor configures afterwards. The browser and client
        /// area are a fixed 620 by 420, and AutoScaleMode None keeps DPI or font scaling from
        /// resizing them. The form has no border or taskbar entry and centers on its parent.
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
            browser.Size = new System.Drawing.Size(620, 420);
            browser.TabIndex = 0;
            // 
            // Free24HoursCleanNag
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(620, 420);
            this.Controls.Add(browser);
            this.Font = new System.Drawing.Font(IfacesEnumsStructsClasses.SCF.FontName, 8.25f);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = IfacesEnumsStructsClasses.SCF.Free24HoursCleanNag;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = IfacesEnumsStructsClasses.SCF.AppName;
            this.ResumeLayout(false);
        }

    }
}
