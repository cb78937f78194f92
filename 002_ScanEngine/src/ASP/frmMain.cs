/*
 * Builds and wires the application's main window: the constructor reads the global command-line
 * switches, settings and language resources, then creates the screen user controls, subscribes to
 * the scan engine's events and sets up the timers. Several switches change start-up before any UI
 * exists: some keep the window and tray icon hidden, one runs a routine and exits the process, and
 * the first-launch path may open a landing page or end the process through checkInstallerSvc.
 * Visibility is then decided in SetVisibleCore, which asks a script in the embedded browser
 * whether hiding is allowed. Much state is shared through static cGlobal members, such as
 * StartHidden, ContextMenuInvoked and CommandLineArgs, and the static frmLiveSupport.IsOpen flag.
 * ShowLiveSupportNag and HideLiveSupportNag keep that flag in step with the supportNag instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using ScanEngine;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Drawing;
using ScanEngine.Utils;
using System.Web;
using Microsoft.Win32.TaskScheduler;
using ScanEngine.Core;
using ScanEngine.Data;
using ASP.UserControls;

namespace ASP
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class frmMain : Form
    {
        /// <summary>
        /// Screen controls created in the constructor; most share oHomeUI's location and size and
        /// are stacked in this form's Controls.
        /// </summary>
        public ucHome oHomeUI;
        public ucScanStatus oScanStatus;
        public ucScanner oScannerUI;
        public ucSettings oSettingsUI;
        public ucResultScreen oResultScreenUI;
        public ucQuarantine oQuarantineUI;
        public ucFinish oFinishUI;
        public ucCleaner oCleanerUI;
        public ucShields oShieldsUI;
        public ucFinishClean oFinishCleanUI;
        public ucStartupManager oStartupManagerUI;

        private cResourceManager oResourceManager;

        private CUtils oUtilities;
        public frmShowTransDialog oShowProgressTrans;
        private cSQliteFunction oSQliteFunctions;
        public cSerializer oSerializer;

        private frmHelp ofrmHelp;
        public frmLiveSupport supportNag;

        /// <summary>
        /// Set to false in the constructor; nothing else in this class reads it.
        /// </summary>
        private bool IsHidden;

        private cBrowserMonitor bMonitor;
        bool m_bShowSplash;
        /// <summary>
        /// Starts at 1 in the constructor.
        /// </summary>
        public int sSelectedMainTab;
        public string m_CurrentLogName;
        public bool minimizedToTray;

        #region variables
        public bool ShowSplash
        {
            get { return m_bShowSplash; }
            set { m_bShowSplash = value; }
        }

        private static volatile bool m_bAPPRunning;
        private static volatile bool m_bIsWinInteg;

        internal System.Timers.Timer m_InitTimer = new System.Timers.Timer();
        internal System.Timers.Timer m_TrayAnimation = new System.Timers.Timer();
        internal System.Timers.Timer m_NetDisconnected = new System.Timers.Timer();
        internal System.Timers.Timer m_LiveSupport = new System.Timers.Timer();
        /// <summary>
        /// Replaced in three places: the args passed to the two-argument constructor, or a copy of
        /// cGlobal.CommandLineArgs when a switch marks the launch as context-menu or start-up
        /// invoked.
        /// </summary>
        public List<string> COMMAND_LINE_PARAM = new List<string>();
        public bool HAS_CMD_PARAM;
        /// <summary>
        /// Set only when the start-up switch is seen; that path also forces a hidden start and
        /// waits STARTUP_DELAY.
        /// </summary>
        public bool LAUNCHED_FROM_STARTUP;
        public bool m_DiableControlsForUpdate;

        public bool DiableControlsForUpdate
        {
            get { return m_DiableControlsForUpdate; }
            set { m_DiableControlsForUpdate = value; }
        }

        private System.Timers.Timer m_HeuristicProgress;
        private int ANIMATION_INTERVAL = 1;
        private System.Windows.Forms.Timer watMonitorTimer = new System.Windows.Forms.Timer();
        private System.Timers.Timer watMonitorTransition = new System.Timers.Timer();
        private int watMonitorDisplayCount = 0;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.WebBrowser webMainWindow;
        public System.Windows.Forms.ContextMenuStrip NotifyIconContextMenu;
        private System.Windows.Forms.ToolStripMenuItem shownotificationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        /// <summary>
        /// Tray icon; it is made invisible by both the hidden-start and start-up switches, and its
        /// text is the product name with a decoded prefix.
        /// </summary>
        private System.Windows.Forms.NotifyIcon ri6X8GoR5i;
        private System.ComponentModel.BackgroundWorker bgwInitialize;
        private TransparentLabel lblTitle;
        private TransparentLabel lblVersion;
        private System.ComponentModel.BackgroundWorker bgwUpdate;
        private System.ComponentModel.BackgroundWorker oDSXMYZkok;
        private System.ComponentModel.BackgroundWorker bgwQuarantine;
        private System.ComponentModel.BackgroundWorker bgwRestore;
        private System.Windows.Forms.ContextMenuStrip contextMenuScan;
        private System.Windows.Forms.ContextMenuStrip contextMenuResult;
        private System.ComponentModel.BackgroundWorker bgwScheduler;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.BackgroundWorker bgwLiveUpdate;
        private System.ComponentModel.BackgroundWorker bgwStartupItems;
        private System.ComponentModel.BackgroundWorker h8KXvFSaG8;
        #endregion

        #region Form Initialization
        /// <summary>
        /// Replaces the window style and class style of the native window; the style value includes
        /// both flags named in the comments below.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                //WS_SYSMENU = &H80000
                //WS_MINIMIZEBOX = &H20000
                cp.Style = 34209792;
                cp.ClassStyle = 0x00000008;
                return cp;
            }
        }

        /// <summary>
        /// Decides whether a requested show really happens; the first request before a handle
        /// exists only creates the handle and keeps the form hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            try
            {
                if (value && !this.IsHandleCreated)
                {
                    // Turning the request into a hide means the window is never shown just because
                    // Application.Run or Show made it visible before the handle existed.
                    value = false;
                    this.CreateHandle();
                }
                // Stays true unless the page script says otherwise, so a failing or non-boolean
                // script result leaves unloading allowed.
                bool bAllowUnloading = true;

                webMainWindow.UIThread(delegate()
                {
                    // Injects and runs a script built from decoded pieces; the result is cast with
                    // "as bool?", so null or any non-bool result counts as false and leaves the
                    // flag true.
                    if ((webMainWindow.Document.InvokeScript(string.Concat(StringDecoder.Decode(406567039 ^ 407119762), "function ", StringDecoder.Decode(-1724707659 - -2137250465), "\r\n(", StringDecoder.Decode(1236046550 >> 5 ^ 80266696), ") {\r\n", " var ", StringDecoder.Decode(1851858055 ^ 819007040), ";\r\n", " if (", StringDecoder.Decode(1099112545 + -181123814), ")\r\n", " return false;\r\n", " return true", StringDecoder.Decode(-1544315172 + 115599441), "\r\n"), null) as bool?) == true)
                    {
                        bAllowUnloading = false;
                    }
                });

                // Only a hidden start combined with a true script result keeps the window hidden,
                // with a balloon tip instead of the form.
                if (cGlobal.StartHidden && !bAllowUnloading)
                {
                    base.SetVisibleCore(false);
                    showBalloontip();
                    return;
                }
                base.SetVisibleCore(value);
            }
            catch (Exception ex)
            {
                // On any exception base.SetVisibleCore is skipped, so the requested visibility
                // change does not take place.
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(321202048 ^ 322022736), this, ex.Message));
            }
        }

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("USER32.DLL")]
        public static extern int SetWindowLong(IntPtr window, int index, int value);

        [DllImport("USER32.DLL")]
        public static extern int GetWindowLong(IntPtr window, int index);

        [DllImport("kernel32", EntryPoint = "GetCommandLine")]
        private extern static IntPtr GetCommand();

        /// <summary>
        /// Runs the parameterless constructor first, so all command-line handling there has already
        /// happened; args are kept only if that pass did not already mark the launch as
        /// context-menu invoked.
        /// </summary>
        public frmMain(String[] args, bool bres)
            : this()
        {
            if (!cGlobal.ContextMenuInvoked)
            {
                COMMAND_LINE_PARAM = new List<string>(args);
            }
            HAS_CMD_PARAM = bres;
            // Clears the shared argument list after use so later readers of
            // cGlobal.CommandLineArgs see none of this launch's switches.
            cGlobal.CommandLineArgs.Clear();
        }

        /// <summary>
        /// All setup runs inside one try block, so the first exception stops every later step and
        /// is only logged.
        /// </summary>
        public frmMain()
        {
            oUtilities = new CUtils();
            oSQliteFunctions = new cSQliteFunction();
            #region Initialize forms
            oShowProgressTrans = new frmShowTransDialog();
            oSerializer = new cSerializer();
            bMonitor = new cBrowserMonitor();
            #endregion

            sSelectedMainTab = 1;
            m_CurrentLogName = string.Empty;

            #region initialize main form
            try
            {
                this.ParseCommandLine();
                // Reading Handle forces the native window to be created before
                // InitializeComponent; Convert.ToUInt32 throws for a negative value, which would
                // skip the rest of setup.
                cGlobal.MainWindowHandle = Convert.ToUInt32(this.Handle.ToInt32());
                InitializeComponent();
                IsHidden = false;
                m_bShowSplash = true;
                cGlobal.ContextMenuInvoked = false;
                // Switches are handled only when the shared list is non-empty; the first-launch
                // block runs before the three mutually exclusive switch branches below.
                if (cGlobal.CommandLineArgs.Count > 0)
                {
                    if (cGlobal.IsFirstLaunch)
                    {
                        if (cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(-941119366 ^ -940366992)) || cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(unchecked(-1747081524 - 478245951) ^ 2068363695)))
                        {
                            // The landing page is opened only when DATABASE_VERSION is 0; which of
                            // the two switches is present picks the embedded browser (true) or the
                            // shell (false).
                            if (cGlobal.DATABASE_VERSION == 0 && cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(627601655 ^ 628947965)))
                            {
                                goToURL(true);
                            }
                            else if (cGlobal.DATABASE_VERSION == 0 && cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(1674980172 ^ 1673699438)))
                            {
                                goToURL(false);
                            }
                            // Called for both first-launch switches regardless of database
                            // version, and may end the process.
                            checkInstallerSvc();
                        }

                        if (cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(-112438070 ^ -111616064)))
                        {
                            // Replaces the whole argument list with a single entry and marks the
                            // launch as context-menu invoked, which also makes the two-argument
                            // constructor ignore its args.
                            cGlobal.CommandLineArgs.Clear();
                            cGlobal.CommandLineArgs.Add(StringDecoder.Decode(unchecked(-2050013117 - 208698525) ^ 2034909336));
                            cGlobal.ContextMenuInvoked = true;
                            COMMAND_LINE_PARAM = new List<string>(cGlobal.CommandLineArgs);
                        }
                    }

                    if (cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(316477908 ^ 315202282)))
                    {
                        cGlobal.StartHidden = true;
                        ri6X8GoR5i.Visible = false;
                        m_bShowSplash = false;
                        // The network-check timer starts only for a plain hidden start, not one
                        // marked as context-menu invoked.
                        m_NetDisconnected.Enabled = !cGlobal.ContextMenuInvoked;
                    }
                    else if (cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(-216454540 ^ -217210566)))
                    {
                        string strErrMsg = string.Empty;
                        // After this call the process exits with code 1 and the constructor
                        // returns, so no UI is built.
                        dtLyjvBfdZDW3bX3RGW.l0HdgUB3ACQwRAq7rys.mBoCLKTZfQ(true, ref strErrMsg, "");
                        Application.Exit();
                        Environment.Exit(1);
                        return;
                    }
                    else if (cGlobal.CommandLineArgs.Contains(StringDecoder.Decode(710541055 ^ 709719449)))
                    {
                        COMMAND_LINE_PARAM = new List<string>(cGlobal.CommandLineArgs);
                        cGlobal.ContextMenuInvoked = true;
                        cGlobal.StartHidden = true;
                        LAUNCHED_FROM_STARTUP = true;
                        ri6X8GoR5i.Visible = false;

                        // Blocks the constructing thread for STARTUP_DELAY milliseconds before any
                        // further setup.
                        System.Threading.Thread.Sleep(cGlobal.STARTUP_DELAY);
                        m_bShowSplash = false;
                    }
                }
                LoadUserSettings();
                cGlobal.oScanSettings.ShowGeneralSettings();

                cGlobal.oScanSettings.GetLanguageFromRegistry();
                if (String.IsNullOrEmpty(cGlobal.oScanSettings.LanguageCode))
                {
                    // With no saved language code the entry whose abbreviation matches a fixed
                    // decoded value is used; First throws when no entry matches, which jumps to
                    // the catch and skips all remaining setup.
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(o => o.NameAbbv.ToUpper().Equals(StringDecoder.Decode(565622215 ^ 565222032))).First();
                }
                else
                {
                    // The comparison is case-insensitive because both sides are upper-cased.
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(o => o.NameAbbv.ToUpper().Equals(cGlobal.oScanSettings.LanguageCode.ToUpper())).First();
                }

                #region load Language settings
                oResourceManager = new cResourceManager(cGlobal.oScanSettings.CurrentLangSettings);
                oResourceManager.LoadStringsFromIni();

                // Create and show the Splash screen
                if (m_bShowSplash)
                {
                    // The splash runs on a background thread so construction continues; the tray
                    // menu is disabled meanwhile.
                    this.Hide();
                    Thread loadSplash = new Thread(SplashScreen.ShowSplashScreen) { IsBackground = true };
                    loadSplash.Start();
                    NotifyIconContextMenu.Enabled = false;
                }
                // End create and show the Splash Screen
                cGlobal.oScanSettings.LanguageDetails.ForEach(UpdateLanguageResources);

                oResourceManager.LoadCategoryFromIni();

                #endregion
                initializeContextMenu();
                InitializeTrayAnimation();

                #region init user controls
                oHomeUI = new ucHome();
                oScanStatus = new ucScanStatus();
                oScannerUI = new ucScanner();
                oSettingsUI = new ucSettings();
                oResultScreenUI = new ucResultScreen();
                oQuarantineUI = new ucQuarantine();
                oFinishUI = new ucFinish();
                oCleanerUI = new ucCleaner();
                oShieldsUI = new ucShields();
                oFinishCleanUI = new ucFinishClean();
                oStartupManagerUI = new ucStartupManager();
                #endregion

                this.Text = cGlobal.GetProductNameFromDesc();
                // The same text is used for the tray tooltip and the show-window menu item.
                ri6X8GoR5i.Text = shownotificationToolStripMenuItem.Text = StringDecoder.Decode(1652372514 ^ 1651097436) + cGlobal.GetProductNameFromDesc();

                // The form starts minimized; whether it becomes visible is decided later in
                // SetVisibleCore.
                WindowState = FormWindowState.Minimized;
                GC.Collect();

                webMainWindow.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(loadURL);
                // oHomeUI's position and size are the reference; each following screen copies them
                // so all screens overlap in the same area.
                oHomeUI.Location = new System.Drawing.Point(6, 128);
                oHomeUI.Size = new System.Drawing.Size(758, 436);
                this.Controls.Add(oHomeUI);

                oScanStatus.Location = oHomeUI.Location;
                oScanStatus.Size = oHomeUI.Size;
                this.Controls.Add(oScanStatus);

                oScannerUI.Location = oHomeUI.Location;
                oScannerUI.Size = oHomeUI.Size;
                this.Controls.Add(oScannerUI);

                oSettingsUI.Location = oHomeUI.Location;
                oSettingsUI.Size = oHomeUI.Size;
                this.Controls.Add(oSettingsUI);

                oResultScreenUI.Location = oHomeUI.Location;
                oResultScreenUI.Size = oHomeUI.Size;
                this.Controls.Add(oResultScreenUI);

                oQuarantineUI.Location = oHomeUI.Location;
                oQuarantineUI.Size = oHomeUI.Size;
                this.Controls.Add(oQuarantineUI);

                oFinishUI.Location = oHomeUI.Location;
                oFinishUI.Size = oHomeUI.Size;
                this.Controls.Add(oFinishUI);

                oCleanerUI.Location = oHomeUI.Location;
                oCleanerUI.Size = oHomeUI.Size;
                this.Controls.Add(oCleanerUI);

                oShieldsUI.Location = oHomeUI.Location;
                oShieldsUI.Size = oHomeUI.Size;
                this.Controls.Add(oShieldsUI);

                // The start-up manager is sized like the shields control and placed inside one of
                // its tab pages instead of the form.
                oStartupManagerUI.Size = oShieldsUI.Size;
                oShieldsUI.cTabShields.TabPages[StringDecoder.Decode(-1575005975 ^ -1576281243)].Controls.Add(oStartupManagerUI);

                oFinishCleanUI.Location = oHomeUI.Location;
                oFinishCleanUI.Size = oHomeUI.Size;
                this.Controls.Add(oFinishCleanUI);

                // InitControl runs only after every control has been added; the scanner, result,
                // quarantine and cleaner controls are not initialised here.
                oHomeUI.InitControl();
                oScanStatus.InitControl();
                oSettingsUI.InitControl();
                oFinishUI.InitControl();
                oShieldsUI.InitControl();
                oFinishCleanUI.InitControl();
                oStartupManagerUI.InitControl();

                // The form handles all scan, result-loading, infection-found, update and
                // quarantine events raised by the scanner control's engine.
                oScannerUI.oScanEngine.oShowScanResultProgressEvent += new cScanEngine.delScanResultProgress(oScanEngine_oShowScanResultProgressEvent);
                oScannerUI.oScanEngine.oShowScanInitializedEvent += new cScanEngine.delScanInitialized(oScannerUI_oScanInitializedEvent);
                oScannerUI.oScanEngine.oShowScanProgressEvent += new cScanEngine.delScaningProgress(oScanEngine_oScaningProgressEvent);
                oScannerUI.oScanEngine.oShowScanFinishedEvent += new cScanEngine.delScanFinished(oScanEngine_oScanFinishedEvent);
                oScannerUI.oScanEngine.oShowUpdateProgress += new cScanEngine.delUpdateProgress(oScanEngine_oShowUpdateProgress);
                oScannerUI.oScanEngine.oInitializeScanResultEvent += new cScanEngine.delScanInitializeResultLoad(oScanEngine_oInitializeScanResultEvent);
                oScannerUI.oScanEngine.oScanResultLoadCompleteEvent += new cScanEngine.delScanResultLoadComplete(oScanEngine_oScanResultLoadCompleteEvent);
                oScannerUI.oScanEngine.oRegistryFoundEventArgs += new cScanEngine.delRegistryInfectionFound(oScanEngine_oRegistryFoundEventArgs);
                oScannerUI.oScanEngine.oMemoryFoundEventArgs += new cScanEngine.delMemoryInfectionFound(oScanEngine_oMemoryFoundEventArgs);
                oScannerUI.oScanEngine.oFileFoundEventArgs += new cScanEngine.delFileInfectionFound(oScanEngine_oFileFoundEventArgs);
                oScannerUI.oScanEngine.oCookieFoundEventArgs += new cScanEngine.delCookieInfectionFound(oScanEngine_oCookieFoundEventArgs);
                oScannerUI.oScanEngine.oWinSettingsFoundEventArgs += new cScanEngine.delWinSettingInfectionFound(oScanEngine_oWinSettingsFoundEventArgs);

                //Quarantine calls
                oScannerUI.oScanEngine.oShowQuarantineProgressEvent += new cScanEngine.delShowQuarantineProgress(oScanEngine_oShowQuarantineProgressEvent);
                oScannerUI.oScanEngine.oShowQuarantineProgressFinishedEvent += new cScanEngine.delShowQuarantineProgressFinished(oScanEngine_oShowQuarantineProgressFinishedEvent);
                oScannerUI.oScanEngine.oAskForCompressedDelConfirmationEvent += new cScanEngine.delAskForCompressedDelConfirmation(oScanEngine_oAskForConfirmationEvent);

                // These System.Timers.Timer instances raise Elapsed on thread-pool threads, so
                // their handlers run off the UI thread; only m_NetDisconnected may have been
                // enabled above.
                m_InitTimer.Interval = cGlobal.INIT_TIMER_INTERVAL;
                m_InitTimer.Elapsed += new ElapsedEventHandler(clearActivatedStatus);
                m_TrayAnimation.Interval = cGlobal.TRAY_ANIMATION_INTERVAL;
                m_TrayAnimation.Elapsed += new ElapsedEventHandler(stepNextFrame);
                m_NetDisconnected.Interval = cGlobal.NET_CHECK_INTERVAL;
                m_NetDisconnected.Elapsed += new ElapsedEventHandler(checkNetTimerEvent);

                m_LiveSupport.Interval = cGlobal.LIVE_SUPPORT_INTERVAL;
                m_LiveSupport.Elapsed += new ElapsedEventHandler(timerLiveSupport_Elapsed);

                #region registry settings
                // Saves user settings before the file-type helper reads cGlobal.EnableFileHelper.
                cGlobal.oUserSettings.SaveSettings();
                SetFileTypehelperSettings();
                #endregion

                // The live-support form is pre-created only when the current language abbreviation
                // matches one decoded value; its phone number comes from the registry, defaulting
                // to an empty string.
                if (cGlobal.oScanSettings.CurrentLangSettings != null)
                {
                    if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() == StringDecoder.Decode(-1562254850 ^ -1560974766))
                    {
                        string PhoneAdjusted = Convert.ToString(cGlobal.GetRegValue(StringDecoder.Decode(1136185980 ^ 1135368648), string.Empty));
                        supportNag = new frmLiveSupport(this, 0.03999999910593033f, PhoneAdjusted);
                    }
                }
            }
            catch (Exception exp)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-687134919 ^ -685789719), this, exp.Message));
            }
            #endregion
        }

        /// <summary>
        /// Shows the live-support form at most once; IsOpen is a static flag shared with
        /// HideLiveSupportNag and the form class.
        /// </summary>
        public void ShowLiveSupportNag()
        {
            try
            {
                if (frmLiveSupport.IsOpen)
                {
                    return;
                }
                // Nothing is shown until cGlobal.shown is true.
                if (!cGlobal.shown)
                {
                    return;
                }
                else
                {
                    // If a form with the decoded name is already open it is focused and reused, so
                    // no second instance is created.
                    foreach (Form item in Application.OpenForms)
                    {
                        if (item.Name == StringDecoder.Decode(1652372514 ^ 1651097258))
                        {
                            frmLiveSupport.IsOpen = true;
                            item.Focus();
                            break;
                        }
                    }
                    if (frmLiveSupport.IsOpen == false)
                    {
                        // Any earlier instance, including the one pre-created in the constructor,
                        // is closed and disposed before a fresh one is made.
                        if (supportNag != null)
                        {
                            supportNag.Close();
                            supportNag.Dispose();
                        }
                        // IsOpen is set before the form is shown so a repeated call returns at the
                        // first check.
                        frmLiveSupport.IsOpen = true;
                        string PhoneAdjusted = Convert.ToString(cGlobal.GetRegValue(StringDecoder.Decode(-115037 ^ -1395433), string.Empty));
                        supportNag = new frmLiveSupport(this, 0.03999999910593033f, PhoneAdjusted);
                        // The phone number is passed to the constructor and also assigned to the
                        // property.
                        supportNag.phoneNumber = PhoneAdjusted;
                        supportNag.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-1280724119 ^ -1279444821), this, ex.Message));
            }
        }

        /// <summary>
        /// Clears the shared flag first, so a later ShowLiveSupportNag can open the form again even
        /// if closing fails.
        /// </summary>
        public void HideLiveSupportNag()
        {
            try
            {
                frmLiveSupport.IsOpen = false;
                // supportNag itself is not set to null, so a later show call closes and disposes
                // this instance again.
                if (supportNag != null)
                {
                    supportNag.Close();
                    supportNag.Dispose();
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(unchecked(-1747081524 - 478245951) ^ 2068364959), this, ex.Message));
            }
        }

        /// <summary>
        /// Keeps the unknown-file-extension entry in step with cGlobal.EnableFileHelper and records
        /// the state as a DWORD flag of 1 or 0.
        /// </summary>
        public void SetFileTypehelperSettings()
        {
            try
            {
                cFileHelper objFileHelper = new cFileHelper();
                if (cGlobal.EnableFileHelper)
                {
                    // The entry is added only when missing and the compatibility check passes; the
                    // registry flag is written either way.
                    if (objFileHelper.CheckIfFileHelperExists() == false && objFileHelper.CheckCompatibilty())
                    {
                        objFileHelper.AddUnknownFileExtEntry();
                    }
                    cGlobal.SetRegValue(StringDecoder.Decode(-1576434322 ^ -1575155444), 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                else
                {
                    // Removal likewise needs an existing entry and a passing compatibility check.
                    if (objFileHelper.CheckIfFileHelperExists() && objFileHelper.CheckCompatibilty())
                    {
                        objFileHelper.RemoveUnknownFileExtEntry();
                    }
                    cGlobal.SetRegValue(StringDecoder.Decode(965088257 ^ 965908579), 0, Microsoft.Win32.RegistryValueKind.DWord);
                }
                objFileHelper = null;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(~1849423229 ^ -1848604938), this, ex.Message));

            }
        }
        /// <summary>
        /// Pauses a running scan or update on suspend and resumes work on resume.
        /// </summary>
        private void OnPowerModeChanged(Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            try
            {
                switch (e.Mode)
                {
                    case Microsoft.Win32.PowerModes.Resume:
                        // Waits five seconds on the calling thread before showing the window.
                        System.Threading.Thread.Sleep(5000);
                        ShowWindow();

                        // The else-if chain means at most one of these actions runs per resume: a
                        // paused scan wins over a paused update, and the scheduler starts only
                        // when neither is running.
                        if (cGlobal.IsScanRunning)
                        {
                            oScannerUI.oScanEngine.PauseScan = false;
                        }
                        else if (cGlobal.bIsUpdateRunning)
                        {
                            oSettingsUI.oUpdator.Pause = false;
                        }
                        else if (!cGlobal.IsTaskRunning())
                        {
                            // RunWorkerAsync throws if the worker is still busy; that exception
                            // lands in the catch and is logged.
                            bgwScheduler.RunWorkerAsync();
                        }
                        break;

                    // On suspend the scan and the update are paused independently, so both may be
                    // paused at once.
                    case Microsoft.Win32.PowerModes.Suspend:
                        if (cGlobal.IsScanRunning)
                        {
                            oScannerUI.oScanEngine.PauseScan = true;
                        }
                        if (cGlobal.bIsUpdateRunning)
                        {
                            oSettingsUI.oUpdator.Pause = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-941119366 ^ -940366680), this, ex.Message));
            }
        }

        /// <summary>
        /// true loads the landing page in an off-screen WebBrowser control, only on first launch;
        /// false hands the same URL to the shell with Process.Start.
        /// </summary>
        private void goToURL(bool bdefaultBrowser)
        {
            try
            {
                if (bdefaultBrowser)
                {
                    if (cGlobal.IsFirstLaunch)
                    {
                        cGlobal.BrowserLaunched = true;
                        string Url = cGlobal.FormatURL(cGlobal.GetLandingPageURL(), true);
                        // The control is never added to a form; delLinkClicked disposes it once
                        // its first document finishes loading.
                        WebBrowser webBrowser = new WebBrowser();
                        webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(delLinkClicked);
                        webBrowser.ScriptErrorsSuppressed = true;
                        webBrowser.Navigate(Url);
                    }
                }
                else
                {
                    Process.Start(cGlobal.FormatURL(cGlobal.GetLandingPageURL(), true));
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-1604504848 ^ -1605779528), this, ex.Message));
            }
        }
        /// <summary>
        /// Reads a number from a key under HKEY_LOCAL_MACHINE built from the company name; the
        /// default -1 is returned only when the value is missing.
        /// </summary>
        private void checkInstallerSvc()
        {
            try
            {
                int bResult = 0;
                // When the key itself is absent Registry.GetValue returns null and
                // Convert.ToInt32(null) gives 0, so that case takes neither branch below.
                bResult = Convert.ToInt32(Microsoft.Win32.Registry.GetValue(String.Format(StringDecoder.Decode(-115037 ^ -1395963), Microsoft.Win32.Registry.LocalMachine.Name, String.Format(StringDecoder.Decode(-1069202580 ^ -1068380460), cGlobal.GetCompanyName())),
                    StringDecoder.Decode(1424673965 ^ 1425949007), -1));

                // A positive value, for example 3, is added to the delayed start-up list and the
                // process exits with code 1 before any UI is built.
                if (bResult > 0)
                {
                    cGlobal.oScanSettings.AddInDelayedStartupList(bResult);
                    cGlobal.DelayedStartup = true;
                    Application.Exit();
                    Environment.Exit(1);
                }
                else if (bResult < 0)
                {
                    // A negative value, such as the -1 default for a missing value, is only
                    // logged.
                    oUtilities.WriteToFile(string.Format(StringDecoder.Decode(2038901960 << 4 ^ -1738129034), this, bResult));
                }
            }
            catch (Exception exp)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-419682219 << 5 ^ -544111390), this, exp.Message));
            }
        }

        /// <summary>
        /// DocumentCompleted handler for the temporary browser made in goToURL; it disposes that
        /// browser when its document completes.
        /// </summary>
        private void delLinkClicked(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                (sender as WebBrowser).Dispose();
                sender = null;
            }
            catch (Exception exp)
            {
                oUtilities.WriteToFile(string.Format(StringDecoder.Decode(-1430891025 ^ -1432167575), this, exp.Message));
            }
        }
    }
    #endregion
}
