using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using HomeClientExports;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.RegistryUtils;

namespace ASP
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// True when the last result has no threats left: set by the reminder timer, the report
        /// and the exit check.
        /// </summary>
        private bool dLXXXGM5rq;

        /// <summary>
        /// The wait for the main page in frmMain_Shown sleeps between its checks.
        /// </summary>
        private bool IS0XCc700d = true;

        private bool bLogExists;
        private bool bUserCallback;
        private bool bPromptAnswer;

        /// <summary>
        /// Frame of the tray animation: 1, 2 or 3.
        /// </summary>
        private int iTrayAnimationFrame;

        /// <summary>
        /// Languages whose texts take the smaller font (the list of
        /// frmHelp.ResetFontSizeForTabControl).
        /// </summary>
        private static readonly string[] arrSmallFontLanguages = { "ar", "ar-ae", "hr", "da", "nl", "no", "pl", "ro", "ru", "sr", "sv", "th", "ar-sa" };

        #region Start

        /// <summary>
        /// The arguments of the process, without the program itself and reduced as
        /// cGlobal.GetCommandLineArgs does ("/Scan" gives "scan").
        /// </summary>
        private void ParseCommandLine()
        {
            try
            {
                cGlobal.CommandLineArgs = cGlobal.GetCommandLineArgs().Skip(1).Where(s => s.Length > 0).ToList();
                cGlobal.ApplicationLaunchedForScanMode = cGlobal.CommandLineArgs.Count > 0;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::ParseCommandLine::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// The main window's auto-update switch. The page draws it, so here it only holds the
        /// enabled state the settings screen gives it.
        /// </summary>
        internal CheckBox chkbxAutoUpdate = new CheckBox();

        /// <summary>
        /// What the constructor reads next: the languages offered and the load configuration.
        /// </summary>
        private void LoadUserSettings()
        {
            try
            {
                if (cGlobal.oScanSettings.LanguageDetails.Count == 0)
                {
                    LoadLanguageDetails();
                }
                // A first start (no language stored, or one the list doesn't hold) starts in the
                // list's first language, stored as the settings screen stores a choice.
                cGlobal.oScanSettings.GetLanguageFromRegistry();
                if (!cGlobal.oScanSettings.LanguageDetails.Any(o => o.NameAbbv.Equals(cGlobal.oScanSettings.LanguageCode, StringComparison.OrdinalIgnoreCase)))
                {
                    cGlobal.oScanSettings.LanguageCode = cGlobal.oScanSettings.LanguageDetails[0].NameAbbv.ToLower();
                    cGlobal.oScanSettings.SetLanguageInRegistry();
                }
                PicoFinalParameters();
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::LoadUserSettings::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Adds the language to the language list of the page (HwVX43tmtn); the current one is
        /// checked.
        /// </summary>
        private void UpdateLanguageResources(cLanguageSettings oLanguage)
        {
            try
            {
                ToolStripMenuItem oItem = new ToolStripMenuItem(oLanguage.DisplayName);
                oItem.Tag = oLanguage;
                oItem.Checked = oLanguage == cGlobal.oScanSettings.CurrentLangSettings;
                oItem.Click += new EventHandler(LanguageMenuItem_Click);
                HwVX43tmtn.Items.Add(oItem);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::UpdateLanguageResources::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Another language is saved as the settings page saves it, then the program restarts in
        /// it, if the user agrees.
        /// </summary>
        private void LanguageMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                cLanguageSettings oLanguage = (cLanguageSettings)((ToolStripMenuItem)sender).Tag;
                if (oLanguage == cGlobal.oScanSettings.CurrentLangSettings)
                {
                    return;
                }
                if (MessageBoxEx.Show(this, cResourceManager.LoadString("51057"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                cGlobal.oScanSettings.LanguagePref = (int)oLanguage.LangIdentifier;
                cGlobal.oScanSettings.CurrentLangSettings = oLanguage;
                cGlobal.oScanSettings.LanguageCode = oLanguage.NameAbbv.ToLower();
                cGlobal.oScanSettings.SaveGeneralSettings();
                cGlobal.oScanSettings.SetLanguageInRegistry();
                Application.Restart();
                Environment.Exit(1);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::LanguageMenuItem_Click::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Texts of the tray menu (Open, Exit) and the tray icon itself.
        /// </summary>
        private void initializeContextMenu()
        {
            try
            {
                shownotificationToolStripMenuItem.Text = cResourceManager.LoadString("IDS_UI_NOTIFYICON_CONTEXTMENU_FORMAT_0x100B_IDS_NOTIFICATION_OPEN_PRODUCTNAME_FORMAT");
                exitToolStripMenuItem.Text = cResourceManager.LoadString("IDS_UI_NOTIFYICON_CONTEXTMENU_EXIT");
                ri6X8GoR5i.Text = cGlobal.GetProductNameFromDesc();
                ri6X8GoR5i.ContextMenuStrip = NotifyIconContextMenu;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::initializeContextMenu::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// A page that the main window lands on besides its own (a link followed inside it) is
        /// opened in the default browser, and the main page is loaded again.
        /// </summary>
        private void loadURL(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (e.Url != null && (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(e.Url.ToString());
                    webMainWindow.DocumentText = ASP.Properties.Resources.mainscreen;
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::loadURL::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Tells the user in the tray that the program runs although its window stays hidden.
        /// </summary>
        private void showBalloontip()
        {
            ri6X8GoR5i.Visible = true;
            ShowNotifyIcon(3, cGlobal.GetProductNameFromDesc(), cResourceManager.LoadString("IDS_UI_NOTIFYICON_OUTPUT_0x1006_IDS_NOTIFICATION_MINIMIZED_FOR_USE"), ToolTipIcon.Info);
        }

        /// <summary>
        /// Shows the in-product message of the start-up (it waits for the helper program, so it
        /// runs on its own thread).
        /// </summary>
        private void SetIPMStartUpURL()
        {
            try
            {
                oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Show);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::SetIPMStartUpURL::{1}", this.Name, ex.Message));
            }
        }

        #endregion

        #region Timers

        /// <summary>
        /// m_InitTimer: the start of the program is over.
        /// </summary>
        private void clearActivatedStatus(object sender, ElapsedEventArgs e)
        {
            m_InitTimer.Stop();
            m_bAPPRunning = false;
        }

        /// <summary>
        /// m_TrayAnimation: the next frame of the tray animation.
        /// </summary>
        private void stepNextFrame(object sender, ElapsedEventArgs e)
        {
            oTimer_Elapsed(sender, e);
        }

        /// <summary>
        /// m_NetDisconnected: a hidden instance waits for the network, then updates once.
        /// </summary>
        private void checkNetTimerEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (!cWin32APIs.IsInternetConnected())
                {
                    return;
                }
                m_NetDisconnected.Stop();
                if (cGlobal.oScanSettings.AutoUpdate && !cGlobal.IsOperationInProgress() && !bgwLiveUpdate.IsBusy)
                {
                    bgwLiveUpdate.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::checkNetTimerEvent::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// m_LiveSupport: the live support prompt has been up long enough.
        /// </summary>
        private void timerLiveSupport_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_LiveSupport.Stop();
            this.UIThread(new Action(HideLiveSupportNag));
        }

        #endregion

        #region Workers

        /// <summary>
        /// The silent automatic update (bgwLiveUpdate).
        /// </summary>
        private void LiveUpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ShowUpdaterUI(false, false, sender, e);
        }

        /// <summary>
        /// Updates on the worker's thread through the settings page's updater. With bShowUpdater
        /// the window comes up on the settings page first; with bScanAfterUpdate a scan follows
        /// once a database is there.
        /// </summary>
        private void ShowUpdaterUI(bool bShowUpdater, bool bScanAfterUpdate, object sender, DoWorkEventArgs e)
        {
            try
            {
                cGlobal.bIsUpdateRunning = true;
                oSettingsUI.StartScanAfterUpdate = bScanAfterUpdate;
                if (bShowUpdater)
                {
                    this.UIThread(delegate
                    {
                        ShowWindow();
                        ShowScreen(5, 5);
                    });
                }
                m_DiableControlsForUpdate = true;
                DiableEnableControls(true, 5);
                oSettingsUI.UpdateSignatures(e);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::ShowUpdaterUI::{1}", this.Name, ex.Message));
            }
            finally
            {
                cGlobal.bIsUpdateRunning = false;
            }
            DiableEnableControls(false, 5);
            if (bScanAfterUpdate && cGlobal.DATABASE_VERSION > 0 && !oSettingsUI.oUpdator.Stop)
            {
                ShowScanner(false);
            }
        }

        /// <summary>
        /// Removes the optional items of the last result (CleanIfOptionalItemsDetected).
        /// </summary>
        private void backgroundWorkerCleanExp_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                oScannerUI.oScanEngine.RemoveOptionalSpywares();
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::backgroundWorkerCleanExp_DoWork::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// After a resume: the scheduled-scan reminder is checked again.
        /// </summary>
        private void bgwScheduler_DoWork(object sender, DoWorkEventArgs e)
        {
            this.UIThread(new Action(CheckScheduledScanMode));
        }

        #endregion

        #region Scan engine events

        /// <summary>
        /// A scan starts: the counters of the last one are reset.
        /// </summary>
        private void oScannerUI_oScanInitializedEvent(bool bStarted)
        {
            ProcessHomeClient_oCleanStatus(bStarted);
            this.UIThread(new Action(StartTrayAnimation));
        }

        private void oScanEngine_oScaningProgressEvent(cProgressArgs oProgress)
        {
            ReportProgressEvent(oProgress);
        }

        /// <summary>
        /// The scan itself is over; its results are loaded next (TiYX0KGKFY).
        /// </summary>
        private void oScanEngine_oScanFinishedEvent(bool bStarted)
        {
            cGlobal.IsScanRunning = false;
            this.UIThread(delegate
            {
                StopTrayAnimation();
                ProcessHomeClient_oActiveScanStatus(bStarted);
            });
        }

        private void oScanEngine_oShowUpdateProgress(cProgressArgs oProgress)
        {
            UpdateUI(oProgress.CustomMessage, false);
        }

        private void oScanEngine_oInitializeScanResultEvent(string sMessage)
        {
            UpdateUI(sMessage, true);
        }

        /// <summary>
        /// The results are loaded: the log and the report follow.
        /// </summary>
        private void oScanEngine_oScanResultLoadCompleteEvent(string sMessage)
        {
            UpdateReport(sMessage);
        }

        private void oScanEngine_oShowScanResultProgressEvent(cFoundItems oFoundItems)
        {
            oResultScreenUI.AddFoundItem(oFoundItems);
        }

        private void oScanEngine_oRegistryFoundEventArgs(int nRegistryFound, ref cFoundItems oFoundRegistry, string sKey)
        {
            HomeClient_oReportRegDetection(nRegistryFound, ref oFoundRegistry, sKey);
        }

        private void oScanEngine_oMemoryFoundEventArgs(int nMemoryFound, ref cFoundItems oFoundMemFile, ulong sKey)
        {
            HomeClient_oReportMemoryDetection(nMemoryFound, ref oFoundMemFile, sKey);
        }

        private void oScanEngine_oFileFoundEventArgs(int nFileFound, ref cFoundItems oFoundFile, ulong sKey)
        {
            HomeClient_oReportFileDetection(nFileFound, ref oFoundFile, sKey);
        }

        private void oScanEngine_oCookieFoundEventArgs(int nCookieFound, ref cFoundItems oFoundCookie, string sKey)
        {
            HomeClient_oReportDetection(nCookieFound, ref oFoundCookie, sKey);
        }

        private void oScanEngine_oWinSettingsFoundEventArgs(int nWinSettingsFound, ref cRegistryDetails oRegistryFound)
        {
            HomeClient_oReportRegistrySettings(nWinSettingsFound, ref oRegistryFound);
        }

        private void oScanEngine_oShowQuarantineProgressEvent(cProgressArgs oQProgressArgs)
        {
            oCleanerUI_ReportCreateAllStatusEvent(oQProgressArgs);
        }

        private void oScanEngine_oShowQuarantineProgressFinishedEvent(bool bFinished)
        {
            oCleanerUI.prgBarClean.UIThread(delegate
            {
                oCleanerUI.prgBarClean.Value = oCleanerUI.prgBarClean.Maximum;
            });
        }

        #endregion

        #region Screens

        public void ShowScreen(cEnums.eScreenType eScreen, cEnums.eSettingsScreenType eTab)
        {
            ShowScreen((int)eScreen, (int)eTab);
        }

        /// <summary>
        /// The result screen with the items of the last scan.
        /// </summary>
        public void ShowScanReport()
        {
            try
            {
                oResultScreenUI.LoadResults(oScannerUI.oScanEngine.DFinalResultList.Values.SelectMany(l => l).ToList());
                oResultScreenUI.Visible = true;
                oResultScreenUI.BringToFront();
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::ShowScanReport::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// A silent scan found threats: they are shown.
        /// </summary>
        private void ShowSilentScanResult()
        {
            this.UIThread(delegate
            {
                ShowWindow();
                ShowScanReport();
            });
        }

        /// <summary>
        /// A silent scan found nothing: the host is told, and the silent instance ends.
        /// </summary>
        private void RequestUninstall()
        {
            try
            {
                HomeClient.RpcSetStateInfo_(0u, HomeClient.RPC_STATES.RPC_STATE_STOPPED, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                cGlobal.Kdi8yZ0TvP = true;
                this.UIThread(new Action(Close));
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::RequestUninstall::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// F1 in a page of the window opens the help menu.
        /// </summary>
        public void webMainWindow_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                FrmShowHelp();
            }
        }

        /// <summary>
        /// Fonts for the languages with longer texts: every control of type T in the collection
        /// (frmHelp.ResetFontSizeForTabControl).
        /// </summary>
        public static void ResetFontSizeForTabControl<T>(ref Control.ControlCollection oCollection)
        {
            frmHelp.ResetFontSizeForTabControl<T>(ref oCollection);
        }

        /// <summary>
        /// The same for one control: in those languages its font takes the language's
        /// ReduceFontSize in pixels.
        /// </summary>
        public static void ResetFontSizeForTabControl<T>(ref T oControl) where T : Control
        {
            if (arrSmallFontLanguages.Contains(cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToLower()))
            {
                oControl.Font = new System.Drawing.Font(oControl.Font.Name, cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            }
        }

        #endregion

        #region Checks

        /// <summary>
        /// False when the drive of the program's data has less than iMinSpaceMB free. At the
        /// start (bAtStartup) the tray says so; otherwise a message does, and the job is not
        /// begun.
        /// </summary>
        public bool CheckMinimumDiskSpace(bool bAtStartup, int iMinSpaceMB = 100)
        {
            try
            {
                if (cWin32APIs.IsMinDiskAvalaible((ulong)iMinSpaceMB))
                {
                    return true;
                }
                string sMessage = cResourceManager.LoadString("strNotenoughspace");
                if (bAtStartup)
                {
                    ShowNotifyIcon(3, cGlobal.GetProductNameFromDesc(), sMessage, ToolTipIcon.Warning);
                }
                else
                {
                    this.UIThread(delegate
                    {
                        MessageBoxEx.Show(this, sMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    });
                }
                return false;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::CheckMinimumDiskSpace::{1}", this.Name, ex.Message));
            }
            return true;
        }

        /// <summary>
        /// True while an update runs, so a scan is not started over it.
        /// </summary>
        public bool CheckForUpdaterRunning()
        {
            return cGlobal.bIsUpdateRunning || bgwUpdate.IsBusy || bgwLiveUpdate.IsBusy || bgwrkCheckForUpdates.IsBusy;
        }

        /// <summary>
        /// True while a scan or an update runs: the window comes forward and the host hears that a
        /// scan is on, so the request is not carried out.
        /// </summary>
        private bool INFORM_BUSY_TO_PB()
        {
            bool bBusy = cGlobal.IsScanRunning || cGlobal.bIsUpdateRunning;
            if (bBusy)
            {
                if (cGlobal.IsScanRunning)
                {
                    HomeClient.RpcSetStateInfo_(0u, HomeClient.RPC_STATES.RPC_STATE_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
                ShowWindow();
            }
            return bBusy;
        }

        /// <summary>
        /// True when sPath is already covered by lstPaths: equal to an entry or below one. With
        /// bCheckChildren an entry below sPath counts as well; with bShowMessage the user is told.
        /// </summary>
        public bool CheckForExistingParentPath(string sPath, List<string> lstPaths, bool bCheckChildren, bool bShowMessage = false)
        {
            try
            {
                string sNewPath = sPath.TrimEnd('\\', '/').ToLower() + System.IO.Path.DirectorySeparatorChar;
                foreach (string sEntry in lstPaths)
                {
                    string sExistingPath = sEntry.TrimEnd('\\', '/').ToLower() + System.IO.Path.DirectorySeparatorChar;
                    if (sNewPath.StartsWith(sExistingPath) || (bCheckChildren && sExistingPath.StartsWith(sNewPath)))
                    {
                        if (bShowMessage)
                        {
                            MessageBoxEx.Show(this, cResourceManager.LoadString("isdDPQfmIf"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}::CheckForExistingParentPath::{1}", this.Name, ex.Message));
            }
            return false;
        }

        /// <summary>
        /// Exit check: true when no threat of the last scan is left, so the program closes without
        /// asking.
        /// </summary>
        private bool IsThresholdChangeNeeded()
        {
            cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
            return oLastScan.FoundItem <= oLastScan.TotalFixedCount;
        }

        /// <summary>
        /// Exit check: the user confirms leaving the program with threats still there.
        /// </summary>
        private bool IsUserAllowingPluginsLoading()
        {
            return MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_UI_MESSAGEBOX_OUTPUT_0x1031_IDS_MESSAGEBOX_SCANHISTORY_QUIT_WINDOW"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        #endregion

        /// <summary>
        /// Installs or updates a product of the bundle through the settings page's updater.
        /// </summary>
        public void DownloadPowerBundleUpdates(cEnums.ePBProducts eProduct)
        {
            oSettingsUI.cBtnDownloadUpdateNow_Click(eProduct, EventArgs.Empty);
        }

        #region Bodies of anonymous methods

        /// <summary>
        /// The trial's finish screen.
        /// </summary>
        private void ShowTrialFinishScreen()
        {
            oFinishUI.Visible = true;
            oFinishUI.InitControl();
            oFinishUI.BringToFront();
        }

        /// <summary>
        /// The screen after a clean.
        /// </summary>
        private void ShowFinishCleanScreen()
        {
            oFinishCleanUI.Visible = true;
            oFinishCleanUI.InitControl();
            oFinishCleanUI.BringToFront();
        }

        // CreateRestorePoint: the cleaning screen tells that a restore point is made.
        private void SetCleanItemPleaseWait()
        {
            oCleanerUI.clblCleanItem.Text = cResourceManager.LoadString("cstrPleaseWait");
        }

        private void SetCleanTitleRestorePoint()
        {
            oCleanerUI.clblCleanTitle.Text = cResourceManager.LoadString("IDS_CREATE_RESTORE_POINT");
        }

        private void SetCleanProgressMinimum()
        {
            oCleanerUI.prgBarClean.Minimum = 0;
        }

        private void SetCleanProgressMaximum()
        {
            oCleanerUI.prgBarClean.Maximum = 100;
        }

        private void ResetCleanProgressValue()
        {
            oCleanerUI.prgBarClean.Value = 0;
        }

        /// <summary>
        /// The cleaning screen, for a full (CleanWorker) and a partial clean.
        /// </summary>
        private void ShowCleanerScreen()
        {
            oCleanerUI.Visible = true;
            oCleanerUI.InitControl();
            oCleanerUI.BringToFront();
        }

        private void ShowCleanerScreenForPartialClean()
        {
            ShowCleanerScreen();
        }

        /// <summary>
        /// Full clean: the engine quarantines every item of the result that is not skipped.
        /// </summary>
        private void CleanAllFoundItems()
        {
            RemoveFoundItems();
        }

        /// <summary>
        /// Partial clean: only as many items as the trial may still clean are quarantined; the
        /// rest are skipped.
        /// </summary>
        private void CleanTrialAllowedItems()
        {
            cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
            int nAllowed = Math.Max(0, cGlobal.cRegDetails.TrialCleanItemCount - oLastScan.TotalFixedCount);
            foreach (cFoundItems oItem in oScannerUI.oScanEngine.DFinalResultList.Values.SelectMany(l => l))
            {
                if (oItem.ActionPerformed != cEnums.eActionType.NoActionTaken)
                {
                    continue;
                }
                if (nAllowed > 0)
                {
                    nAllowed--;
                }
                else
                {
                    oItem.ActionPerformed = cEnums.eActionType.Skipped;
                }
            }
            RemoveFoundItems();
        }

        /// <summary>
        /// The engine quarantines the items of the shown result (RemoveSpywares works on
        /// cGlobal.dFinalResultList), then the clean is logged and a needed restart is asked for.
        /// </summary>
        private void RemoveFoundItems()
        {
            try
            {
                cGlobal.bIsCleaningInProgress = true;
                cGlobal.dFinalResultList = oScannerUI.oScanEngine.DFinalResultList;
                cGlobal.bQuarantine = true;
                oScannerUI.oScanEngine.RemoveSpywares(false);
            }
            finally
            {
                cGlobal.bIsCleaningInProgress = false;
            }
            ScanEngine_ScanCompleted(true);
        }

        /// <summary>
        /// A scan asked for by the service while hidden: the instance ends with the service
        /// (tmrCheckIfProcessIsRunning).
        /// </summary>
        private void EnableLaunchNags()
        {
            cGlobal.bLaunchNags = true;
        }

        /// <summary>
        /// ScanEngine_ScanCompleted: fixed items of one entry.
        /// </summary>
        private sealed class j
        {
            public static readonly j Instance = new j();
            public static Func<KeyValuePair<string, List<cFoundItems>>, int> FixedCountSelector;

            internal int CountQuarantined(KeyValuePair<string, List<cFoundItems>> oEntry)
            {
                return oEntry.Value.Count(oItem => oItem.ActionPerformed == cEnums.eActionType.Quarantine);
            }
        }

        /// <summary>
        /// ScanEngine_ScanCompleted: asks whether to restart now for the items removed at restart.
        /// </summary>
        private sealed class ab
        {
            public frmMain oOwner;
            public DialogResult eAnswer;

            internal void AskForRestart()
            {
                eAnswer = MessageBoxEx.Show(oOwner, cResourceManager.LoadString("IDS_REBOOT_REQUIRED"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        /// <summary>
        /// ScanEngine_ScanCompleted: asks whether to log off now for the items removed at log-off.
        /// </summary>
        private sealed class ac
        {
            public frmMain oOwner;
            public DialogResult eAnswer;

            internal void AskForLogOff()
            {
                eAnswer = MessageBoxEx.Show(oOwner, cResourceManager.LoadString("IDS_LOGOFF_REQUIRED"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        #endregion
    }
}
