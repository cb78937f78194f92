/*
 * Shows an HTML page in a borderless WebBrowser that fills the form, and hands the form to page
 * script so the page can call back into LearnMore, BuyNow and ShowRegistration. Loading starts in
 * the default constructor. When the page finishes loading, the completion handler injects a script
 * and a stylesheet, then passes the page the language abbreviation, the localized strings, the two
 * counts and the learn-more flag, in that order. LearnMore and ShowRegistration each set one flag
 * before closing, so the owner can tell which of them ended the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ASP.Properties;
using ScanEngine;
using ScanEngine.Utils;

namespace ASP.Nags
{
    
    /// <summary>
    /// WebBrowser.ObjectForScripting only accepts an instance of a COM-visible class, so this
    /// attribute is what lets the page reach the public methods.
    /// </summary>
    [ComVisible(true), PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    public class frmTrailNag : Form
    {
        // Methods
        public frmTrailNag()
        {
            this.utils = new CUtils();
            this.InitializeComponent();
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = true;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            // Page script sees this form as window.external, so it can call any public method
            // here.
            this.webBrowser.ObjectForScripting = this;
            this.webBrowser.ScriptErrorsSuppressed = cGlobal.SuppressScriptErrors;
            // The handler is attached before DocumentText is assigned, so the completion event of
            // the first load is not missed.
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.WebBrowser_DocumentCompleted);
            // Assigning DocumentText only starts loading; any work that needs the page waits for
            // WebBrowser_DocumentCompleted.
            this.webBrowser.DocumentText = Resources.Dlg_NAG_AFTER_HTML;
            // Both flags start in a known state: the finish screen is off and the learn-more
            // option is shown unless a caller clears it before loading completes.
            this.ShowFinishScreen = false;
            this.ShowLearnMore = true;
        }

        /// <summary>
        /// The default constructor runs first and has already started loading, so these counts are
        /// read when the completion handler runs rather than here.
        /// </summary>
        public frmTrailNag(int nInfectionCount, int imageThreatLevelCount) : this()
        {
            this.infectionCount = nInfectionCount;
            this.imageThreatLevelCount = imageThreatLevelCount;
        }

        /// <summary>
        /// Loads 18 localized strings in a fixed order and replaces a placeholder with the product
        /// name in three of them (the 5th, 9th and 15th). The query selects each item unchanged, so
        /// the result is just the list copied into an array. The array becomes the whole argument
        /// list of one script call, so each string is told apart only by its position.
        /// </summary>
        public string[] GetStrings()
        {
            return (from t in new List<string>() { ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971537991)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(934471034 + 1307833309) ^ -2051929443)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1799332851 ^ 1798008851)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-780945901 + -795488421) ^ -1575160812)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748099025)).Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1649642342 ^ 1648840932), cGlobal.GetProductNameFromDesc()), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1424673965 ^ 1425938591)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652809043)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(536736701 ^ 535373775)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1805159067 << 6 ^ 432548244)).Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1442760589 + 1476043599) ^ 32440384), cGlobal.GetProductNameFromDesc()), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267519511 >> 4 ^ 15455217)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-989304165 ^ -987972087)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971536651)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1873212123 ^ 1873946581)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(710541055 ^ 709700571)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(823452472 ^ 822186624)).Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1873212123 ^ 1873946969), cGlobal.GetProductNameFromDesc()), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-999279716 + 2110489778) ^ 1110362498)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-154228395 >> 6 ^ -3149921)), ScanEngine.Core.cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1470256946 << 1 ^ -1353680080)) } select t).ToArray<string>();
        }

        /// <summary>
        /// Runs once the page has loaded. InjectScripts goes first so its script is present before
        /// the page functions below are called.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object d, WebBrowserDocumentCompletedEventArgs e)
        {
            this.InjectScripts();
            this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1451986158 ^ 2076642126 ^ -760748970), new string[] { cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
            // The string array is passed as the argument list itself, so the page receives 18
            // separate arguments rather than one array.
            this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(445381435 - -586692149) ^ 1032905464), this.GetStrings());
            // Both counts are sent as they stand; with the default constructor they are 0.
            this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1565111542 ^ 1566402388), new object[] { this.infectionCount, this.imageThreatLevelCount });
            this.webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748073919), new object[] { this.ShowLearnMore });
        }

        public void LearnMore()
        {
            // Setting the flag before Close lets whoever owns the form read it after the dialog
            // has closed.
            this.ShowFinishScreen = true;
            base.Close();
        }

        public void BuyNow()
        {
            // Unlike LearnMore and ShowRegistration, this leaves the form open and sets no flag.
            cGlobal.BuyNow();
        }

        public void ShowRegistration()
        {
            this.ShowRegistrationForm = true;
            base.Close();
        }

        // Properties
        public bool ShowRegistrationForm
        {
            get
            {
                return this.showRegistrationForm;
            }
            set
            {
                this.showRegistrationForm = value;
            }
        }
        public bool ShowFinishScreen
        {
            get
            {
                return this.showFinishScreen;
            }
            set
            {
                this.showFinishScreen = value;
            }
        }
        public bool ShowLearnMore
        {
            get
            {
                return this.showLearnMore;
            }
            set
            {
                this.showLearnMore = value;
            }
        }

        // Fields
        private bool showRegistrationForm;
        private IContainer components;
        private bool showFinishScreen;
        private bool showLearnMore;
        private CUtils utils;
        private WebBrowser webBrowser;
        private int infectionCount;
        private int imageThreatLevelCount;

        // Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes a resource script into an existing element found by id and adds a new stylesheet
        /// whose CSS text comes from a resource. If the page has no element with that id,
        /// GetElementById returns null and this throws. No try block here or in the completion
        /// handler catches that.
        /// </summary>
        private void InjectScripts()
        {
            HtmlElement element = this.webBrowser.Document.GetElementsByTagName(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-941119366 ^ -940362824))[0];
            HtmlElement element2 = this.webBrowser.Document.CreateElement(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267519511 >> 4 ^ 15449007));
            ((IfacesEnumsStructsClasses.IHTMLScriptElement)this.webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1206244955 + -2013895713) ^ 1074009690)).DomElement).text = Resources.DisableSelection;
            ((IfacesEnumsStructsClasses.IHTMLStyleSheet)((IfacesEnumsStructsClasses.IHTMLDocument2)this.webBrowser.Document.DomDocument).createStyleSheet("", 0)).cssText = Resources.RCP;
        }

        /// <summary>
        /// Builds a 568 by 375 pixel borderless client area with the browser docked to fill it,
        /// centred on the parent and not shown in the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            base.SuspendLayout();
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315121980);
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new Size(0x238, 0x177);
            this.webBrowser.TabIndex = 0;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x238, 0x177);
            base.Controls.Add(this.webBrowser);
            base.Font = new Font(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214883392), 8.25f);
            base.FormBorderStyle = FormBorderStyle.None;
            this.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(627601655 ^ 628949399);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1443090462 + 2018097826) ^ -833029216);
            base.ResumeLayout(false);
        }
    }
}
