/*
 * Hosts a WebBrowser that shows a home screen built from an embedded HTML resource, and exposes
 * this control to the page's script through ObjectForScripting so the page can call its public
 * methods. When the document finishes loading, the control injects script and CSS from resources,
 * sets the language and string tables, then calls loadDetails. loadDetails shows either a
 * promotion layout or the standard layout, optionally with a bundle panel. LoadPowerSuiteStrings
 * stores two product install states that the LaunchRCPLink and LaunchADULink methods read later,
 * and SetWelcomeScreenStrings stores the scan state that LoadBaseScanner reads. Most actions cast
 * Parent to frmMain, so the control must sit directly inside that form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Permissions;
using ScanEngine;
using ScanEngine.Core;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanEngine.Utils;
using IfacesEnumsStructsClasses;

namespace ASP.UserControls
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ucHome : UserControl
    {
        #region Member
        /// <summary>
        /// Used both for file logging from the catch blocks and for the checks in loadDetails, so
        /// it is created in the constructor before the browser can raise DocumentCompleted.
        /// </summary>
        CUtils    cUtils; 
        /// <summary>
        /// RCP_Link and ADU_Link start empty and are filled only by PBInstalledStates, for the
        /// Installed and UnRegistered states; other states leave any earlier value in place.
        /// </summary>
        public string RCP_Link = string.Empty;
        public string ADU_Link = string.Empty;
        public string ASP_Link = string.Empty;
        /// <summary>
        /// Zero means LoadBaseScanner picks a quick scan and any other value a deep scan. It is set
        /// from the last scan log in SetWelcomeScreenStrings and forced back to zero by
        /// DateInStringFormat when a date is out of range.
        /// </summary>
        int iScanState = 0;
        /// <summary>
        /// Filled by LoadPowerSuiteStrings; until that runs, the launch methods treat both products
        /// as not installed and start a download.
        /// </summary>
        cEnums.PBInstalledState RCPInstallstate = cEnums.PBInstalledState.NotInstalled;
        cEnums.PBInstalledState ADUInstallstate = cEnums.PBInstalledState.NotInstalled;
  
        #endregion

        #region Properties

        #endregion

        #region Constructors
        /// <summary>
        /// Configures the browser, then assigns DocumentText last. Loading completes
        /// asynchronously, and the rest of the setup happens in wbcHome_DocumentCompleted.
        /// </summary>
        public ucHome()
            : base()
        {
            cUtils    = new CUtils();
            // Must run before the browser properties below are set, because it creates wbcHome.
            InitializeComponent();
            
            wbcHome.AllowWebBrowserDrop = false;
            wbcHome.IsWebBrowserContextMenuEnabled = true;
            wbcHome.WebBrowserShortcutsEnabled = false;  

            // WebBrowser requires a COM-visible object here, which the ComVisible attribute on the
            // class provides. Every public method of this control becomes callable from the page
            // script through window.external.
            wbcHome.ObjectForScripting = this;
            wbcHome.ScriptErrorsSuppressed = cGlobal.m_ScriptErrorSuppressed;

            // The handler is attached before DocumentText is assigned, so it is in place when the
            // loaded page raises DocumentCompleted.
            wbcHome.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(wbcHome_DocumentCompleted);
            wbcHome.DocumentText = Properties.Resources.Dlg_NewHome_Screen_HTML;

        }
        #endregion

        #region IOpenFormCheckDirty Members
        /// <summary>
        /// Must be called after the control is placed in frmMain. If Parent is null or another
        /// type, the cast throws, and the failure is only logged, leaving key handling unattached.
        /// </summary>
        public void InitControl()
        {
            try
            {
                // Attach Event Handlers
                wbcHome.PreviewKeyDown += ((frmMain)this.Parent).webMainWindow_PreviewKeyDown;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0}: Init Control Exception:\n  {1}", this, ex.Message));
            }
        }
        #endregion

        #region Script Call Methods
        /// <summary>
        /// Entries are passed to setImages as positional script arguments, so their order is
        /// significant. Keys such as Home_LblScoreCount and PMC_Threat_Level appear more than once
        /// on purpose, to fill separate positions.
        /// </summary>
        public string[] GetStrings()
        {
            List<string> slStr = new List<string>();
            slStr.Add(cResourceManager.LoadString("PMC_AppVersion"));
            slStr.Add(cResourceManager.LoadString("Home_Btn_LaunchSpywareScanner"));
            slStr.Add(cResourceManager.LoadString("Home_Btn_OpenScheduler"));
            slStr.Add(cResourceManager.LoadString("Home_Btn_LaunchRegistration"));
            slStr.Add(cResourceManager.LoadString("Home_LblScoreCount"));
            slStr.Add(cResourceManager.LoadString("PMC_Update_Is_Available_Msg"));
            slStr.Add(cResourceManager.LoadString("PMC_Update_Now"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Scan_System_Status"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Scan_Last_Result"));
            slStr.Add(cResourceManager.LoadString("PMC_Update_Last_Result"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Quick_Scan_Msg"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Deep_Scan_Msg"));
            slStr.Add(cResourceManager.LoadString("Home_LblScoreCount"));
            // Outside the starter edition an empty string is added instead of being skipped, so
            // every later entry keeps the same position.
            slStr.Add(cGlobal.bIsStarterEdiition? cResourceManager.LoadString("PMC_DaysLeftForTrialExpitration") : string.Empty);
            slStr.Add(cResourceManager.LoadString("Home_LblBuyNow"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_1"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_2"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_3"));
            // Same idea: the else branch pads with an empty string, so the list has the same
            // length in both editions.
            if (cGlobal.bIsStarterEdiition)
            {
                slStr.Add(cResourceManager.LoadString("Home_Str_Starter_Item"));
            }
            else
            {
                slStr.Add(string.Empty);
            }
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_4"));
            // The expired-trial texts are chosen only when no days remain and the product is not
            // registered. For example, DaysLeft 0 on an unregistered copy gives the activate
            // texts, while DaysLeft 0 on a registered copy gives the register texts.
            if (cGlobal.cRegDetails.DaysLeft <= 0 && !cGlobal.cRegDetails.IsRegistered)
            {
                slStr.Add(cResourceManager.LoadString("Home_Dlg_TrailPeriodExpire_BtnActivate"));
                slStr.Add(cResourceManager.LoadString("Home_Dlg_TrailPeriodExpire_MsgTxt"));
            }
            else
            {
                slStr.Add(cResourceManager.LoadString("Home_Btn_RegisterNow"));
                slStr.Add(cResourceManager.LoadString("PMC_Trial_Version_Registration_Reminder_Msg"));
            }
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part3"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part1"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part2"));
            slStr.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part4"));
            slStr.Add(cResourceManager.LoadString("PMC_Last_Scanned_Text"));
            slStr.Add(cResourceManager.LoadString("PMC_Threat_Level"));
            slStr.Add(cResourceManager.LoadString("PMC_Infections_Url_Text"));
            slStr.Add(cResourceManager.LoadString("PMC_Last_Scanned_Now_Text"));
            slStr.Add(cResourceManager.LoadString("PMC_SpyWare_ScannedDaysFromToday"));
            slStr.Add(cResourceManager.LoadString("PMC_SpyWare_ScannedFoundNothing"));
            slStr.Add(cResourceManager.LoadString("PMC_Threat_Level"));
            slStr.Add(cResourceManager.LoadString("PMC_Threat_Level"));
            slStr.Add(cResourceManager.LoadString("Home_Dlg_RegExpiration_Item"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_5"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_6"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_7"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_8"));
            slStr.Add(cResourceManager.LoadString("Home_Str_Item_9"));
            
            return slStr.ToArray();
        }
        /// <summary>
        /// Queries both bundled products, builds the panel strings, and calls
        /// UpdatePowerSuitePanels in the page before returning. In loadDetails this whole method
        /// runs before the LoadPowerSuiteStrings script call that receives its array. If an
        /// exception is thrown, the entries gathered so far are returned, so the array can be
        /// shorter than usual.
        /// </summary>
        public string[] LoadPowerSuiteStrings()
        {
            List<string> asWelcomeScreenString = new List<string>();

            try
            {
                // Reset install states
                RCPInstallstate = cEnums.PBInstalledState.NotInstalled;
                ADUInstallstate = cEnums.PBInstalledState.NotInstalled;

                int nRCPInstalledVersion = 0;
                int nADUInstalledVersion = 0;

                // The states were reset just above. The launch methods therefore see NotInstalled
                // unless these calls report a new state, and never act on a result from an earlier
                // load.
                cGlobal.oScanSettings.GetRCPDetails(out RCPInstallstate, out nRCPInstalledVersion);
                cGlobal.oScanSettings.GetADUDetails(out ADUInstallstate, out nADUInstalledVersion);

                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Recommends"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_RCP_Product_Name"));

                // PBInstalledStates adds two entries for the states it handles and none for any
                // other state, such as NotCheckedYet. In that case every later entry moves up two
                // places.
                asWelcomeScreenString.AddRange(PBInstalledStates(RCPInstallstate, cEnums.ePBProducts.RegCleanPro));
                
                
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ADU_Product_Name"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ADU_Product_Text"));
                
                asWelcomeScreenString.AddRange(PBInstalledStates(ADUInstallstate, cEnums.ePBProducts.DriverUpdater));

                // For Footer HTML
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Sales_Phone_Number"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Support_Link_Text"));

                // Email strings
                string email = "Home_ASP_Reg_Email";
                string button = "Home_ASP_Reg_Btn";
                // Three outcomes: an unregistered copy gets the register texts, a registered but
                // expired copy gets the renew texts, and a registered, unexpired copy keeps the
                // initial keys.
                if (!cGlobal.cRegDetails.IsRegistered)
                {
                    email = "Home_ASP_Register_Email";
                    button = "Home_Btn_RegisterNow";
                }
                else if (cGlobal.cRegDetails.IsRegistered && cGlobal.cRegDetails.IsExpired)
                {
                    email = "Home_ASP_Renew_Email";
                    button = "Home_ASP_Renew_Btn";
                }
                asWelcomeScreenString.Add(cResourceManager.LoadString(email));
                asWelcomeScreenString.Add(cResourceManager.LoadString(button));

                // Reg Link Text
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_My_Computer_Is_Unprotected_Text"));
                // Disabled Text
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_SS_Disabled"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_PowerSuite_Footer_Text"));
                // The three flags are: the first product is registered, the second product is
                // registered, and this product is registered and not expired.
                wbcHome.Document.InvokeScript("UpdatePowerSuitePanels", new object[] { RCPInstallstate == cEnums.PBInstalledState.Registered, ADUInstallstate == cEnums.PBInstalledState.Registered, cGlobal.cRegDetails.IsRegistered && (!cGlobal.cRegDetails.IsExpired) });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0}: loadPowerSuiteStrings Exception:\n  {1}", this, ex.Message));
            }

            return asWelcomeScreenString.ToArray();
        }
        /// <summary>
        /// Fixed list of promotion strings, passed to the page's LoadASOStrings function in this
        /// order. If an exception is thrown, the entries gathered so far are returned.
        /// </summary>
        public string[] LoadASOStrings()
        {
            List<string> asWelcomeScreenString = new List<string>();

            try
            {
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Welcome_Scr_Msg_ASO"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Welcome_Scr_Msg_ASO_Link"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Recommends"));

                // Strings
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Pwr_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Asp_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Cc_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Web_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Scr_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_ASO_Product_Spc_Msg"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Sales_Phone_Number"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Support_Link_Text"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Trial_Period_Days_Remaining"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("Home_Btn_BuyNow"));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0}: loadASOStrings Exception:\n  {1}", this, ex.Message));
            }

            return asWelcomeScreenString.ToArray();
        }
        /// <summary>
        /// Returns an action text and a status text for one product state, and may record a
        /// purchase URL in RCP_Link or ADU_Link as a side effect. A state not listed in the switch
        /// yields an empty list.
        /// </summary>
        public List<string> PBInstalledStates(cEnums.PBInstalledState oInstalledState, cEnums.ePBProducts oProducts)
        {
            List<string> sStates = new List<string>();
            try
            {
                switch (oInstalledState)
                {
                    case cEnums.PBInstalledState.Installed:
                        sStates.Add(cResourceManager.LoadString("PMC_Try_Now_Text"));
                        sStates.Add(cResourceManager.LoadString("PMC_Installed_Text"));
                        switch (oProducts)
                        {
                            case cEnums.ePBProducts.RegCleanPro:
                                RCP_Link = cGlobal.GetBundleBuyNowUrl();
                                break;
                            case cEnums.ePBProducts.DriverUpdater:
                                ADU_Link = cGlobal.GetBundleBuyNowUrl();
                                break;
                        }
                        break;
                    case cEnums.PBInstalledState.NotInstalled:
                        sStates.Add(cResourceManager.LoadString("PMC_Download_Now_Text"));
                        sStates.Add(cResourceManager.LoadString("PMC_Get_More_Text"));
                        break;
                    case cEnums.PBInstalledState.Registered:
                        sStates.Add(cResourceManager.LoadString("PMC_Launch_Now_Text"));
                        sStates.Add(cResourceManager.LoadString("PMC_Registerd_Text"));
                        break;
                    case cEnums.PBInstalledState.UnRegistered:
                        sStates.Add(cResourceManager.LoadString("PMC_Activate_Now_Text"));
                        sStates.Add(cResourceManager.LoadString("PMC_Your_Computer_Is_Unprotected_Text"));
                        switch (oProducts)
                        {
                            case cEnums.ePBProducts.RegCleanPro:
                                RCP_Link = cGlobal.GetBundleBuyNowUrl();
                                break;
                            case cEnums.ePBProducts.DriverUpdater:
                                ADU_Link = cGlobal.GetBundleBuyNowUrl();
                                break;
                        }
                        break;
                    case cEnums.PBInstalledState.Expired:
                        sStates.Add(cResourceManager.LoadString("PMC_News_Now_Text"));
                        sStates.Add(cResourceManager.LoadString("PMC_Registration_Expired_Text"));
                        break;
                }

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0}: PBInstalledStates Exception:\n  {1}", this, ex.Message));
            }

            return sStates;
        }

        /// <summary>
        /// The action depends on the state stored by LoadPowerSuiteStrings: NotInstalled starts a
        /// download through frmMain, UnRegistered or NotCheckedYet opens the buy page, and Expired
        /// opens the renew page. Installed and Registered do nothing.
        /// </summary>
        public void LaunchRCPLink()
        {
            if (RCPInstallstate == cEnums.PBInstalledState.NotInstalled)
            {
                ((frmMain)this.Parent).DownloadPowerBundleUpdates(cEnums.ePBProducts.RegCleanPro);
                return;
            }
            else if (RCPInstallstate == cEnums.PBInstalledState.UnRegistered || RCPInstallstate == cEnums.PBInstalledState.NotCheckedYet)
            {
                cGlobal.OpenBundleBuyNowPage();
                return;
            }
            else if (RCPInstallstate == cEnums.PBInstalledState.Expired)
            {
                cGlobal.OpenBundleRenewPage();
                return;
            }
        }
        /// <summary>
        /// Same decision as LaunchRCPLink, applied to the second product's stored state.
        /// </summary>
        public void LaunchADULink()
        {
            if (ADUInstallstate == cEnums.PBInstalledState.NotInstalled)
            {
               ((frmMain)this.Parent).DownloadPowerBundleUpdates(cEnums.ePBProducts.DriverUpdater);
                return;
            }
            else if (ADUInstallstate == cEnums.PBInstalledState.UnRegistered || ADUInstallstate == cEnums.PBInstalledState.NotCheckedYet)
            {
                cGlobal.OpenBundleBuyNowPage();
                return;
            }
            else if (ADUInstallstate == cEnums.PBInstalledState.Expired)
            {
                cGlobal.OpenBundleRenewPage();
                return;
            }
        }
        /// <summary>
        /// An unregistered copy goes to the purchase flow and a registered but expired copy goes to
        /// renewal. A registered, unexpired copy does nothing.
        /// </summary>
        public void LaunchASPLink()
        {
            if (!cGlobal.cRegDetails.IsRegistered)
            {
                cGlobal.BuyNow();
                return;
            }
            else if (cGlobal.cRegDetails.IsExpired)
            {
                cGlobal.Renew();
                return;
            }
        }
        public void LaunchASOLink()
        {
            ((frmMain)this.Parent).DownloadPowerBundleUpdates(cEnums.ePBProducts.ASO);
        }
        /// <summary>
        /// The settings screen is shown first, so the custom scan handler runs on the screen that
        /// is now displayed. A null EventArgs is passed.
        /// </summary>
        public void ShowCustomScanner()
        {
            ((frmMain)this.Parent).ShowScreen(cEnums.eScreenType.Settings, cEnums.eSettingsScreenType.Settings);
            ((frmMain)this.Parent).oSettingsUI.rbCustomScan_Click(this, null);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs each time a document finishes loading. Script and CSS are injected before any page
        /// function is called, then setLang, setImages and loadDetails run in that order.
        /// </summary>
        private void wbcHome_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Nothing in this handler catches exceptions, so a failure in AddEventHandlers stops
            // the remaining steps.
            this.AddEventHandlers();
            wbcHome.Document.InvokeScript("setLang", new String[] { cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
            wbcHome.Document.InvokeScript("setImages", GetStrings());
            loadDetails();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The promotion layout is used only when the promoted product is absent, the offer flag is
        /// on and cUtils.ShowASOOffer agrees. Otherwise the standard layout is loaded, and the
        /// bundle panel is added only when its flag is on and that product is still absent.
        /// </summary>
        public void loadDetails()
        {
            if (!cUtils.DoesASOExists() && cGlobal.bDisplayASOBundleOffer && cUtils.ShowASOOffer())
            {
                // Load the strings for ASO promotion
                wbcHome.Document.InvokeScript("LoadASO", SetWelcomeScreenStrings());
                wbcHome.Document.InvokeScript("LoadASOStrings", LoadASOStrings());
            }
            else
            {
                wbcHome.Document.InvokeScript("LoadStrings", SetWelcomeScreenStrings());
                if (cGlobal.bDisplayBundleOffer && !cUtils.DoesASOExists())
                {
                    wbcHome.Document.InvokeScript("LoadPowerSuiteStrings", LoadPowerSuiteStrings());
                }
            }
        }
        public void CleanSpywares()
        {
            ((frmMain)this.Parent).CleanSpywares();
           
        }
        public void LoadBaseLastScanResults()
        {
            ((frmMain)this.Parent).LoadLastScanResults_24HourCHK();
        }
        /// <summary>
        /// Builds the welcome panel values from the last scan log, registration details and
        /// definition date, passed to the page in this order. It also stores the scan state used by
        /// LoadBaseScanner. If an exception is thrown, the entries gathered so far are returned.
        /// </summary>
        public string[] SetWelcomeScreenStrings()
        {
            List<string> asWelcomeScreenString = new List<string>();
            try
            {
                cLastScanLogDetails scandetails = cGlobal.oScanSettings.ShowLastScanLogDetails();
                // Stored before DateInStringFormat runs further down. That call can reset the
                // value to zero when the definition date is missing or older than 30 days, which
                // makes LoadBaseScanner pick a quick scan.
                iScanState = scandetails.LastScanState;

                int nFoundItems = Convert.ToInt32(scandetails.FoundItem);

                DateTime dLastScan = DateTime.Now;
                int nDays = -1;
                // nDays stays -1 when the log date cannot be parsed, so the text becomes the
                // not-set message.
                if (DateTime.TryParse(scandetails.LastScanDate, out dLastScan))
                {
                    // TimeSpan.Days keeps only whole days. For example, a scan 36 hours ago gives
                    // 1 and selects PMC_Yesterday.
                    nDays = System.DateTime.Now.Subtract(dLastScan).Days;
                }
                // Future dates, which give negative values, and dates more than 30 days back both
                // become -1. For example, 45 days ago is reported as not set, while 3 days ago
                // gives PMC_X_Days_Ago formatted with 3.
                if (nDays < 0 || nDays > 30)
                {
                    nDays = -1;
                }
                string as30DaysAgo = string.Empty;
                if (nDays < 0)
                {
                    as30DaysAgo = cResourceManager.LoadString("Last_Scan_Status_Text_NotSet");
                }
                else if (nDays == 0)
                { 
                    as30DaysAgo = cResourceManager.LoadString("PMC_Today");          
                }
                else if (nDays == 1)
                {
                    as30DaysAgo = cResourceManager.LoadString("PMC_Yesterday");
                }
                else
                {                    
                    as30DaysAgo= string.Format(cResourceManager.LoadString("PMC_X_Days_Ago"), nDays);
                }
          
                
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Protecting_Your_PC_Title"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part3"));
                asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Spyware_Welcome_Scr_MsgText_Part4"));
                asWelcomeScreenString.Add(nFoundItems.ToString());
                asWelcomeScreenString.Add(scandetails.MaxDamageLevel.ToString());

                string sThreatLevel = string.Empty;
                if (scandetails.MaxDamageLevel > 0 || scandetails.MaxDamageLevel <= 5)
                {
                    // The numeric level is converted to the enum through its string form. A level
                    // of None leaves sThreatLevel empty; any other level is looked up as a
                    // resource key through DBGeneralValueOf.
                    ScanEngine.Core.cEnums.eThreatLevel eDamageLevel = (ScanEngine.Core.cEnums.eThreatLevel)Enum.Parse(typeof(ScanEngine.Core.cEnums.eThreatLevel), scandetails.MaxDamageLevel.ToString());
                    if (eDamageLevel != cEnums.eThreatLevel.None)
                    {
                        sThreatLevel = ScanEngine.Core.cResourceManager.LoadString(ScanEngine.Core.EnumUtils.DBGeneralValueOf(eDamageLevel));
                    }                   
                }
                asWelcomeScreenString.Add(sThreatLevel);

                asWelcomeScreenString.Add(dLastScan.ToLongDateString());
                asWelcomeScreenString.Add(nDays.ToString());
                asWelcomeScreenString.Add(as30DaysAgo);
                // text for scan results
                if (nFoundItems == 0)
                {
                    // The result text varies by count: zero gives the clean message, and one and
                    // more than one use separate templates. In those templates {%MSG_2ARGS%} is
                    // replaced by the count, for example "4" for four items.
                    asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Spyware_Scan_Result_Clean"));
                }
                else if (nFoundItems == 1)
                {
                    asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Spyware_SingleScan_Result_Found").Replace("{%MSG_2ARGS%}", nFoundItems.ToString()));
                }
                else
                {
                    asWelcomeScreenString.Add(cResourceManager.LoadString("PMC_Spyware_Scan_Result_Found").Replace("{%MSG_2ARGS%}", nFoundItems.ToString()));
                }

                // Registration strings
                if (cGlobal.cRegDetails.IsRegistered)
                {
                    asWelcomeScreenString.Add("Home_Btn_OpenUpdater");
                    asWelcomeScreenString.Add(cGlobal.cRegDetails.IsExpired ? "Home_Dlg_RegExpiration_Fail" : cGlobal.cRegDetails.DaysLeft.ToString());
                }
                else
                {
                    asWelcomeScreenString.Add("PMC_Trial_Version_Free_Register_Text");
                    asWelcomeScreenString.Add("");
                }

                #region Update States
                bool bIsUpToDate = false;
                // Definition dates use an 8-day freshness window, so bIsUpToDate is true only for
                // 0 to 8 days.
                string asLastUpdated = DateInStringFormat(cGlobal.DATABASE_DATE, true, out bIsUpToDate);
                asWelcomeScreenString.Add(asLastUpdated);
                // When definitions are stale, the warning text fills this position; when they are
                // fresh, an empty string keeps the position. The next entry passes the flag to the
                // page as the text "True" or "False".
                asWelcomeScreenString.Add(bIsUpToDate ? String.Empty : cResourceManager.LoadString("PMC_Your_Definitions_Are_Old"));
                asWelcomeScreenString.Add(bIsUpToDate.ToString());
                #endregion
            }
            catch (Exception ex)
            {
                // The exception text is logged, and any entries already added are still returned.
                cUtils.WriteToFile(String.Format("SetWelcomeScreenStrings: Exception:\n  {0}", ex.Message));
            }
            return asWelcomeScreenString.ToArray();
        }
        // convert the string date in mm/dd/yyyy format to today, yesterday, 30 days ago, etc
        public string DateInStringFormat(string sInputDate, bool isTypeDbDef, out bool isUpToDate)
        {
            int nOdays = -1;
            // Convenience overload that drops the day count.
            return DateInStringFormat(sInputDate, isTypeDbDef, out isUpToDate, out nOdays);
        }
        // convert the string date in mm/dd/yyyy format to today, yesterday, 30 days ago, etc
        public string DateInStringFormat(string sInputDate, bool isTypeDbDef, out bool isUpToDate, out int  nODays)
        {
            // isUpToDate and nODays keep these defaults on every path except an in-range date.
            // sDays stays empty if an exception is thrown before the text is chosen.
            isUpToDate = false;
            DateTime date = DateTime.Now;
            int iDays = -1;
            nODays = -1;
            int iUpToDateDays = isTypeDbDef ? 8 : 30; // days before which is long ago
            string sDays = string.Empty;

            try
            {

                if (!String.IsNullOrEmpty(sInputDate))
                {
                    // Definition dates are parsed with a fixed year/month/day short pattern rather
                    // than the current culture's. Any other date uses the culture-dependent
                    // DateTime.TryParse.
                    if (isTypeDbDef) // if it is the ddefs comparison
                    {
                        DateTimeFormatInfo en_dateFormat = new DateTimeFormatInfo();
                        // Definition date strings are always returned in this format
                        en_dateFormat.ShortDatePattern = "yyyy/MM/dd";
                        if (DateTime.TryParse(sInputDate, en_dateFormat, System.Globalization.DateTimeStyles.AdjustToUniversal, out date))
                        {
                            // Make Sure there is no -ve value
                            date = date.Date;
                            // A definition date in the future is clamped to today, so it counts as
                            // 0 days and up to date. A future scan date is not clamped; it gives a
                            // negative count and falls to not set.
                            if (System.DateTime.Now.Subtract(date).Days < 0)
                                date = System.DateTime.Now.Date;

                            iDays = System.DateTime.Now.Subtract(date).Days;
                        }
                    }
                    else
                    {
                        // Only the date part is kept, so the time of day does not change the
                        // whole-day count.
                        if (DateTime.TryParse(sInputDate, out date))
                        {
                            date = date.Date;

                            iDays = System.DateTime.Now.Subtract(date).Days;
                        }
                    }
                }
                // more than 30 days is considered as not set
                if (iDays < 0 || iDays > 30) 
                {
                    // Any date outside 0 to 30 days also resets iScanState to zero, as a side
                    // effect on the control's state.
                    iDays = -1;
                    iScanState = 0;
                }

                // The caller receives -1 for not set, otherwise the day count between 0 and 30.
                nODays = iDays;


                if (iDays < 0) // never updated
                {
                    sDays = cResourceManager.LoadString(isTypeDbDef ? "Last_Update_Status_Text_NotSet" : "Last_Scan_Status_Text_NotSet"); // if NULL or Never
                }
                else if (iDays == 0) // today
                {
                    isUpToDate = true;
                    sDays = cResourceManager.LoadString(isTypeDbDef ? "PMC_Today" : "PMC_Today_Last_Scan");
                }
                else if (iDays >= 0 && iDays <= iUpToDateDays)
                {
                    // For definitions, 5 days gives PMC_X_Days_Ago with 5 and counts as up to
                    // date, while 10 days goes to the next branch and is not up to date. For scans
                    // the window is 30 days, the same limit applied above.
                    isUpToDate = true;
                    sDays = string.Format(cResourceManager.LoadString(isTypeDbDef ? "PMC_X_Days_Ago" : "PMC_X_Days_Scan"), iDays);
                }
                else if (iDays > iUpToDateDays)
                {
                    sDays = cResourceManager.LoadString(isTypeDbDef ? "PMC_Not_Available" : "PMC_Not_Scan_In_30_Days");
                }
                else
                {
                    sDays = string.Format(cResourceManager.LoadString(isTypeDbDef ? "PMC_X_Days_In_Future" : "PMC_X_Days_In_Future_Scan"), iDays);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("DateInStringFormat: Exception:\n  {0}", ex.Message));
            }
            return sDays;
        }
        #endregion

        #region Method
       
        /// <summary>
        /// Returns false only for a registered copy whose registration has expired. Unregistered
        /// and active registered copies both give true.
        /// </summary>
        private bool enableDisableScanIcon()
        {
            bool bStatus = false;
            if (cGlobal.cRegDetails.IsRegistered)
            {
                if (!cGlobal.cRegDetails.IsExpired)
                {
                    bStatus = true;
                }
                else
                {
                    bStatus = false;
                }
            }
            else
            {
                bStatus = true;
            }

            return bStatus;
        }
        /// <summary>
        /// Fills the script elements with ids disableSelection and alttxt from resources, and adds
        /// a stylesheet from the RCP resource. The loaded page must contain both ids as script
        /// elements; otherwise the cast or dereference throws.
        /// </summary>
        private void AddEventHandlers()
        {
            // Set event handlers
            HtmlElement head = wbcHome.Document.GetElementsByTagName("head")[0];
            HtmlElement scriptEl = wbcHome.Document.CreateElement("script");

            HtmlElement disableSelection = wbcHome.Document.GetElementById("disableSelection");
            HtmlElement alttxt = wbcHome.Document.GetElementById("alttxt");
            ((IHTMLScriptElement)disableSelection.DomElement).text = Properties.Resources.DisableSelection;//js
            ((IHTMLScriptElement)alttxt.DomElement).text = Properties.Resources.alttxt;//js

            // createStyleSheet with an empty URL creates an empty sheet, whose CSS is then set
            // from the resource.
            IHTMLStyleSheet style = (IHTMLStyleSheet)((IHTMLDocument2)wbcHome.Document.DomDocument).createStyleSheet("", 0);
            style.cssText = Properties.Resources.RCP;

        }

        /// <summary>
        /// BuyNow and RebateLink both run the same purchase flow.
        /// </summary>
        public void BuyNow()
        {
            cGlobal.BuyNow();
        }

        public void RebateLink()
        {
            cGlobal.BuyNow();
        }
       
        /// <summary>
        /// Reuses the help menu handler in frmMain with the update dialog item.
        /// </summary>
        public void LoadBaseUpdater()
        {
            ((frmMain)this.Parent).ofrmHelp_oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.UpdateDialog);
            
        }

        /// <summary>
        /// The scan type is set in shared options before ShowScanner is called, and prompt is
        /// passed through unchanged. A state of zero gives a quick scan, and any other value gives
        /// a deep scan.
        /// </summary>
        public void LoadBaseScanner(object prompt)
        {
            // iScanState is zero when no welcome strings have been built yet, when the last scan
            // state was zero, or after DateInStringFormat reset it.
            cGlobal.oCustomScanOptions.ScanType = iScanState == 0 ? cEnums.eScanType.QuickScan : cEnums.eScanType.DeepScan;
            ((frmMain)this.Parent).ShowScanner(prompt);
        }
       
        /// <summary>
        /// Shows the settings screen, then selects its schedule tab through the tab's click handler
        /// with a null EventArgs.
        /// </summary>
        public void OpenScheduler()
        {
            ((frmMain)this.Parent).ShowScreen(cEnums.eScreenType.Settings, cEnums.eSettingsScreenType.Settings);
            ((frmMain)this.Parent).oSettingsUI.cTabSchedule_Click(this, null);
        }
        #endregion
    }
}
