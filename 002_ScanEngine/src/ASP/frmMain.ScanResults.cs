/*
 * Loads a saved scan log back into the scan engine and sends the UI to the results, scanner or
 * finish screen. It also handles help-menu commands, refreshes the UI after a registration change,
 * and keeps per-area counts and threat levels while the home client reports detections during a
 * scan. LoadLastScanResults fills oScanEngine.DFinalResultList from the XML log and calls
 * SetAllCounts. The clean-status handler zeroes those same counts and clears the list before a new
 * scan, and the detection handlers then raise the counts one report at a time. Web views are
 * always navigated through UIThread wrappers, and most methods log exceptions with
 * oUtilities.WriteToFile instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.RegistryUtils;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Permissions;
using ASP.Nags;
using ASP.UserControls;
using ScanEngine.Utils;
using System.Drawing;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Security.Cryptography;
using ScanEngine.Core;
using System.Security.Principal;

namespace ASP
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Restores the previous scan's results from the log path stored in scan settings and picks
        /// the screen to show. bShowFinishScreen chooses the finish screen over the scanner when
        /// there are no usable results, and cleanOptional lets a successful load start
        /// optional-item cleaning. Any exception is logged, and the progress indicator is still
        /// closed in finally.
        /// </summary>
        public void LoadLastScanResults(bool bShowFinishScreen, bool cleanOptional = false)
        {
            bool bLastScan = false;
            try
            {
                cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
                bool bSkipLoadingDetails = false;
                int i = 0;
                // Only the out value i is used here: when it comes back as -1 the log is not
                // loaded, bLastScan stays false and the method goes to the scanner or finish
                // screen.
                oHomeUI.DateInStringFormat(oLastScan.LastScanDate, false, out bSkipLoadingDetails, out i);
                // The progress indicator is shown only when the last scan reported items, but the
                // finally block closes it in every case.
                if (oLastScan.FoundItem > 0)
                {
                    Progress_Show(cResourceManager.LoadString("IDS_SIMILAR_Searching"));
                }
                oUtilities.WriteToFile(string.Format("Log Path={0}, File Exists={1}", oLastScan.LogPath, File.Exists(oLastScan.LogPath)));
                if (!String.IsNullOrEmpty(oLastScan.LogPath) && i != -1)
                {
                    m_CurrentLogName = oLastScan.LogPath;
                    Dictionary<string, List<cFoundItems>> dict = new Dictionary<string, List<cFoundItems>>();
                    // bLastScan takes the deserializer's result, so an unreadable log leads to the
                    // same no-results path as an empty log path.
                    bLastScan = oSerializer.DeserializeFromXML<string, List<cFoundItems>>(ref dict, oLastScan.LogPath);
                    oScannerUI.oScanEngine.DFinalResultList = dict.ToDictionary(k => k.Key, v => v.Value);

                    // Drops entries whose first item is in the Digsigs area, then orders the rest
                    // by the numeric value of the first item's area. Each entry is judged by its
                    // first item only, so an entry with an empty list makes First() throw, which
                    // lands in the catch below.
                    oScannerUI.oScanEngine.DFinalResultList = oScannerUI.oScanEngine.DFinalResultList.Where(k => k.Value.First().FoundArea != cEnums.eScanArea.Digsigs).ToDictionary(k => k.Key, v => v.Value);
                    oScannerUI.oScanEngine.DFinalResultList = oScannerUI.oScanEngine.DFinalResultList.OrderBy(key => (short)key.Value.First().FoundArea).ToDictionary(k => k.Key, v => v.Value);

                    // iCount counts entries whose first item has Skipped status. isEmpty is true
                    // only when at least one entry remains and none is skipped. For example, 5
                    // entries with 0 skipped give 1, 5 entries with 1 skipped give 0, and no
                    // entries give 0.
                    int iCount = oScannerUI.oScanEngine.DFinalResultList.Count(k => k.Value.First().cStatus == ScanEngine.Core.cEnums.eActionType.Skipped);
                    bool isEmpty = oScannerUI.oScanEngine.DFinalResultList.Count > 0 && iCount == 0;

                    if (cGlobal.IsUserAdmin())
                    {
                        // Writes that flag as a DWORD named by iThreatsDetected under the
                        // current-user key formed from m_sRegpath plus ScanDb.
                        // Registry.CurrentUser.Name supplies the HKEY_CURRENT_USER root that
                        // SetValue needs in the key path. This happens only when IsUserAdmin
                        // returns true.
                        Microsoft.Win32.Registry.SetValue(string.Format("{0}{1}ScanDb", Microsoft.Win32.Registry.CurrentUser.Name, cGlobal.m_sRegpath)
                                    , cGlobal.cRegValues.iThreatsDetected
                                    , Convert.ToInt32(isEmpty)
                                    , Microsoft.Win32.RegistryValueKind.DWord);
                    }

                    // The engine now holds dictionaries built by ToDictionary, so the deserialized
                    // one is released.
                    dict.Clear();
                    dict = null;
                }

                if (bLastScan)
                {
                    // SetAllCounts runs before TotalItemCount is read, because that count chooses
                    // between the results views and the scanner or finish screen.
                    SetAllCounts();
                    if (oScannerUI.TotalItemCount > 0)
                    {
                        webMainWindow.UIThread(() => this.webMainWindow.Navigate(path.urlMainForm));
                        oScannerUI.webScaner.UIThread(() => this.oScannerUI.webScaner.Navigate(path.urlLogViewer));

                        // The window is shown unless the scan was started after an update.
                        // Optional-item cleaning runs only when both the caller and the global
                        // setting ask for it.
                        if (!cGlobal.bStartScanAfterUpdate)
                            ShowWindow();
                        if (cleanOptional && cGlobal.bDeleteOptionals)
                            CleanIfOptionalItemsDetected();
                    }
                    else
                    {
                        if (!bShowFinishScreen)
                            ShowScanner(false);
                        else
                            ShowFinshCleanedScreen();
                    }
                }
                else
                {
                    // With no usable log, the scanner is set back to non-custom settings with
                    // DeepScan as the scan type before it is shown, unless the finish screen was
                    // requested.
                    if (!bShowFinishScreen)
                    {
                        oScannerUI.UseCustomScanSettings = false;
                        cGlobal.oLastScanSettings.ScanType = cEnums.eScanType.DeepScan;
                        ShowScanner(false);
                    }
                    else
                    {
                        ShowFinshCleanedScreen();
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Perfrom LoadLastScanResults. Msg={1}", this.Name, ex.Message));
            }
            finally
            {
                Progress_Close();
            }
        }

        /// <summary>
        /// Opens the help menu as a form owned by the main window. It returns at once while
        /// cleaning or scanning is in progress, and exceptions are logged.
        /// </summary>
        public void FrmShowHelp()
        {
            try
            {
                if (cGlobal.bIsCleaningInProgress || cGlobal.bIsScanModeOn)
                    return;
                // The help form is built once and reused. A new one, with its close event wired,
                // is made only when none exists or the old one was disposed, so the handler is
                // never attached twice to one form.
                if (ofrmHelp == null || ofrmHelp.IsDisposed)
                {
                    ofrmHelp = new frmHelp();
                    ofrmHelp.oOpenForm_CloseMe_Event += new frmHelp.delOpenForm(ofrmHelp_oOpenForm_CloseMe_Event);
                    ofrmHelp.Owner = this;
                }
                ofrmHelp.Owner = this;

                // The help form is placed at a fixed offset from the main window's top-left
                // corner: a main window at (100, 200) puts it at (675, 248).
                int x = this.Location.X;
                int y = this.Location.Y;
                x = x + 575;
                y = y + 48;
                ofrmHelp.Location = new Point(x, y);
                ofrmHelp.Show(this);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Showing HelpMenu. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Handles a help-menu choice: the help form is closed first, then the chosen item is
        /// carried out. Exceptions from any branch, such as a failing Process.Start, are logged.
        /// </summary>
        public void ofrmHelp_oOpenForm_CloseMe_Event(ScanEngine.Core.cEnums.eOpenHelpMenuItem eFromNo)
        {
            try
            {
                if (ofrmHelp != null && !ofrmHelp.IsDisposed)
                    ofrmHelp.Close();
                switch (eFromNo)
                {
                    case cEnums.eOpenHelpMenuItem.HelpFile:
                        System.Diagnostics.Process.Start(cGlobal.dSecurityEliminatorDir1(cGlobal.dAppDir(), true));
                        break;
                    case cEnums.eOpenHelpMenuItem.RegistrationDialog:
                        Form frmOwner = this;
                        // The registration form's RestartApplication flag is read after
                        // Progress_Show returns, and it decides whether the UI is refreshed for
                        // the new registration state.
                        frmRegisterNag oRegNag = new frmRegisterNag(ref frmOwner);
                        Progress_Show(oRegNag, true);
                        Progress_Close();

                        if (oRegNag.RestartApplication)
                        {
                            RestartApplication();
                        }
                        break;
                    case cEnums.eOpenHelpMenuItem.AboutDialog:

                        // ShowRegistrationForm is cleared before the dialog opens so only the
                        // dialog can set it. When it does, this handler calls itself with
                        // RegistrationDialog to open registration after About.
                        frmAboutUs oAbout = new frmAboutUs();
                        oAbout.ShowRegistrationForm = false;
                        Progress_Show(oAbout, true);
                        Progress_Close();
                        if (oAbout.ShowRegistrationForm)
                        {
                            ofrmHelp_oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.RegistrationDialog);
                        }

                        break;
                    case cEnums.eOpenHelpMenuItem.UpdateDialog:
                        // The update check starts only when the worker is idle, because
                        // RunWorkerAsync throws on a busy BackgroundWorker. StartScanAfterUpdate
                        // is cleared first so this manual check does not start a scan when it
                        // finishes.
                        if (!this.bgwrkCheckForUpdates.IsBusy)
                        {
                            oSettingsUI.StartScanAfterUpdate = false;
                            this.bgwrkCheckForUpdates.RunWorkerAsync(true);
                        }
                        break;
                    case cEnums.eOpenHelpMenuItem.CompanyWebsite:
                        System.Diagnostics.Process.Start(cGlobal.szUrlWebsite());
                        break;
                    case cEnums.eOpenHelpMenuItem.SendFeedback:

                        // Opens the feedback form with a null first argument and the SubmitSample
                        // type, then closes the progress indicator.
                        ASP.Forms.frmSubmitFeedback objSubmit = new ASP.Forms.frmSubmitFeedback(null, cEnums.eFeedbackType.SubmitSample);
                        Progress_Show(objSubmit, true);
                        Progress_Close();

                        break;
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Recieving Event from Form. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Navigates the main window to the power bundle page in one of two cases; otherwise it
        /// leaves the page alone and logs any exception.
        /// </summary>
        public void ShowPowerBundleTab()
        {
            try
            {
                // First case: the registry cleaner is not installed, DoesASOExists is false and
                // the bundle offer is enabled.
                if (!cGlobal.oScanSettings.IsRegistryCleanerInstalled() && !oUtilities.DoesASOExists() && cGlobal.bDisplayBundleOffer)
                {
                    cEnums.PBInstalledState oState = cEnums.PBInstalledState.NotInstalled;
                    cEnums.PBInstalledState oStateADU = cEnums.PBInstalledState.NotInstalled;
                    int iSubId = 0;
                    int iSubIdADU = 0;
                    cGlobal.oScanSettings.GetRCPDetails(out oState, out iSubId);
                    cGlobal.oScanSettings.GetADUDetails(out oStateADU, out iSubIdADU);

                    // Within the first case, the page is shown if either bundled product is not in
                    // Registered state, or if this copy is unregistered or expired.
                    if (oState != cEnums.PBInstalledState.Registered || oStateADU != cEnums.PBInstalledState.Registered || !cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        this.webMainWindow.UIThread(() => this.webMainWindow.Navigate(path.urlInstallPowerBundle));
                    }
                }
                else if (!oUtilities.DoesASOExists() && cGlobal.bDisplayASOBundleOffer && oUtilities.ShowASOOffer())
                {
                    // Second case: reached only when the first condition fails, for example when
                    // the registry cleaner is installed. It needs DoesASOExists to be false, the
                    // ASO offer flag to be set and ShowASOOffer to return true.
                    this.webMainWindow.UIThread(() => this.webMainWindow.Navigate(path.urlInstallPowerBundle));//Force To Show ASO Bundle Offer.
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Show Power Bundle Tab. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Refreshes the UI after a registration change without restarting the process. CleanUp
        /// runs first, and everything after it happens only for a registered, unexpired copy.
        /// </summary>
        public void RestartApplication()
        {
            try
            {
                {
                    string sFileName = string.Empty;
                    cGlobal.CleanUp(false, ref sFileName, "");

                    if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                    {
                        try
                        {
                            // For the tr language abbreviation a different page style is loaded;
                            // for other languages element link2 on the current document is made
                            // visible. Any failure here, such as a missing document or element, is
                            // ignored so the navigation below still runs.
                            if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() == "tr")
                            {
                                this.webMainWindow.UIThread(() => this.webMainWindow.Navigate(path.urlSitLowStyle));
                            }
                            else
                            {
                                this.webMainWindow.Document.GetElementById("link2").Style = "visibility:visible";
                            }
                        }
                        catch (Exception)
                        {
                        }

                        this.webMainWindow.UIThread(() => this.webMainWindow.Navigate(path.urlMainForm));
                        ShowPowerBundleTab();

                        // While a scan is running the current screen is left as it is. Otherwise
                        // the last results are reloaded when the engine holds found items, or
                        // screen (1, 1) is shown.
                        if (!cGlobal.IsScanRunning)
                        {
                            if (oScannerUI.oScanEngine.TotalItemsFound > 0)
                                LoadLastScanResults();
                            else
                                ShowScreen(1, 1);
                        }
                        // Activation details are sent only when automatic log sending is on; the
                        // file info output is not used.
                        if (cGlobal.oScanSettings.AutoSendLogs)
                        {
                            cServiceManager oSeriveManager = new cServiceManager();
                            string sFileInfo = string.Empty;
                            oSeriveManager.SendActiviationDetails(out sFileInfo);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Restarting Application. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Runs when the scan ends: clears the scan-mode flag whatever bIsCompleted says and
        /// reloads the status panel.
        /// </summary>
        private void ProcessHomeClient_oActiveScanStatus(bool bIsCompleted)
        {
            cGlobal.bIsScanModeOn = false;
            oScanStatus.LoadAllDetails();
        }

        /// <summary>
        /// Runs when the home client starts a scan and logs it as Scan Started; bStarted is not
        /// read. It zeroes every per-area count and threat level, clears the result list and the
        /// engine results, and then turns scan mode on. It must come before any detection report,
        /// because the detection handlers only add to these counts.
        /// </summary>
        private void ProcessHomeClient_oCleanStatus(bool bStarted)
        {
            try
            {
                oUtilities.WriteToFile(string.Format("{0}. Scan Started. Previous Scan, Log Name={1}", this.Name, m_CurrentLogName));
                bLogExists = false;
                m_CurrentLogName = string.Empty;

                oScannerUI.RegistryThreatLevel = oScannerUI.MemoryThreatLevel = oScannerUI.FileThreatLevel = oScannerUI.CookieThreatLevel = oScannerUI.WindowsSettingsThreatLevel = 0;
                oScannerUI.TotalCookiesFound = oScannerUI.TotalFilesFound = oScannerUI.TotalRegistryFound = oScannerUI.TotalMemoryFound = oScannerUI.TotalWindowsSettingsFound = oScannerUI.TotalItemCount = 0;

                oScannerUI.oScanEngine.FileScanCount = 0;
                // The result list can be null before any log has been loaded, hence the check.
                if (oScannerUI.oScanEngine.DFinalResultList != null)
                    oScannerUI.oScanEngine.DFinalResultList.Clear();
                oScannerUI.oScanEngine.ResetAllResults();
                oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlScanResult));
                cGlobal.bIsCleanerMode = false;
                cGlobal.bIsScanModeOn = true;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error Operation @ ProcessHomeClient_oCleanStatus. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Cookie detection: the item is counted unless its action is Skipped. Unlike the file,
        /// memory and registry handlers, the cookie threat level is overwritten by each report's
        /// level instead of keeping the lowest non-zero value.
        /// </summary>
        private void HomeClient_oReportDetection(int iRetVal, ref cFoundItems oFoundDetails, string sResourceString)
        {
            try
            {
                if (oFoundDetails.ActionPerformed != cEnums.eActionType.Skipped)
                {
                    oScannerUI.TotalCookiesFound++;
                    oScannerUI.TotalItemCount++;
                }

                oScannerUI.CookieThreatLevel = oFoundDetails.ThreatLevel;

                oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlLogViewer));
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error HomeClient_oReportDetection. Msg={1}", this.Name, ex.Message));
            }
        }

        private void HomeClient_oReportFileDetection(int iRetVal, ref cFoundItems oFoundDetails, ulong ID)
        {
            try
            {
                bool bSkipped = false;
                if (oFoundDetails.ActionPerformed != cEnums.eActionType.Skipped)
                {
                    oScannerUI.TotalFilesFound++;
                    oScannerUI.TotalItemCount++;

                    // For FilePaths items whose name is tracked in oFoundItemsByName, a name seen
                    // once so far is held back: the increment is undone and IsbSkipped marks it.
                    // When that name's FoundCount passes 1 while it is still held back, it is
                    // released and counted once more to cover the earlier hit. For example, the
                    // first hit (FoundCount 1) adds 0, the second (FoundCount 2) adds 2 and the
                    // third (FoundCount 3, not held) adds 1, for a total of 3.
                    if (oFoundDetails.FoundType == cEnums.eDbType.FilePaths && oScannerUI.oScanEngine.oFoundItemsByName.ContainsKey(oFoundDetails.SpywareName))
                        if (oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].FoundCount == 1)
                        {
                            bSkipped = true;
                            oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped = true;
                            oScannerUI.TotalFilesFound--;
                            oScannerUI.TotalItemCount--;
                        }
                        else if (oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].FoundCount > 1 && oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped == true)
                            {
                                oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped = false;
                                oScannerUI.TotalFilesFound++;
                                oScannerUI.TotalItemCount++;
                            }
                }

                if (!bSkipped)
                {
                    // Keeps the lowest non-zero threat level, with 0 meaning none yet: levels 3
                    // then 2 give 2, and 2 then 3 keep 2. Items whose action is Skipped still
                    // reach this point, because only a held-back name sets bSkipped.
                    if (oScannerUI.FileThreatLevel > oFoundDetails.ThreatLevel || oScannerUI.FileThreatLevel == 0)
                        oScannerUI.FileThreatLevel = oFoundDetails.ThreatLevel;

                    oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlLogViewer));
                    // Sends progress to the home client with the running item total, only for
                    // detections that were not held back.
                    HomeClientExports.HomeClient.RpcSetProgress_(0U, 6, oFoundDetails.DisplayValue, string.Empty, oScannerUI.TotalItemCount, 0, 0);
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error HomeClient_oReportFileDetection. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Memory detection follows the same counting, hold-back and lowest-threat rules as file
        /// detection, using the memory counters, but sends no progress RPC.
        /// </summary>
        private void HomeClient_oReportMemoryDetection(int iRetVal, ref cFoundItems oFoundDetails, ulong ID)
        {
            try
            {
                bool bSkipped = false;

                if (oFoundDetails.ActionPerformed != cEnums.eActionType.Skipped)
                {
                    oScannerUI.TotalMemoryFound++;
                    oScannerUI.TotalItemCount++;

                    if (oFoundDetails.FoundType == cEnums.eDbType.FilePaths && oScannerUI.oScanEngine.oFoundItemsByName.ContainsKey(oFoundDetails.SpywareName))
                        if (oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].FoundCount == 1)
                        {
                            bSkipped = true;
                            oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped = true;
                            oScannerUI.TotalMemoryFound--;
                            oScannerUI.TotalItemCount--;
                        }
                        else if (oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].FoundCount > 1 && oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped == true)
                            {
                                oScannerUI.oScanEngine.oFoundItemsByName[oFoundDetails.SpywareName].IsbSkipped = false;
                                oScannerUI.TotalMemoryFound++;
                                oScannerUI.TotalItemCount++;
                            }
                }

                if (!bSkipped)
                {
                    if (oScannerUI.MemoryThreatLevel > oFoundDetails.ThreatLevel || oScannerUI.MemoryThreatLevel == 0)
                        oScannerUI.MemoryThreatLevel = oFoundDetails.ThreatLevel;

                    oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlLogViewer));
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error HomeClient_oReportMemoryDetection. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Registry detection: non-skipped items are counted, and the lowest non-zero registry
        /// threat level is kept as for files.
        /// </summary>
        private void HomeClient_oReportRegDetection(int iRetVal, ref cFoundItems oFoundDetails, string sResourceString)
        {
            try
            {
                if (oFoundDetails.ActionPerformed != cEnums.eActionType.Skipped)
                {
                    oScannerUI.TotalRegistryFound++;
                    oScannerUI.TotalItemCount++;
                }

                if (oScannerUI.RegistryThreatLevel > oFoundDetails.ThreatLevel || oScannerUI.RegistryThreatLevel == 0)
                    oScannerUI.RegistryThreatLevel = oFoundDetails.ThreatLevel;

                cEnums.eScanArea eArea = oFoundDetails.FoundArea;
                if (eArea == cEnums.eScanArea.RegistryValueData)
                    eArea = cEnums.eScanArea.Registry;
                oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlLogViewer));
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error HomeClient_oReportRegDetection. Msg={1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Windows settings report: every report is counted, with no skip check, and the settings
        /// threat level is set to the fixed value 4.
        /// </summary>
        private void HomeClient_oReportRegistrySettings(int iRetVal, ref cRegistryDetails oFoundDetails)
        {
            try
            {
                oScannerUI.TotalWindowsSettingsFound++;
                oScannerUI.TotalItemCount++;
                oScannerUI.WindowsSettingsThreatLevel = 4;

                oScannerUI.webScaner.UIThread(() => oScannerUI.webScaner.Navigate(path.urlLogViewer));

                // Blocks the calling thread for 200 ms after each report, once the refresh has
                // been requested.
                System.Threading.Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format("{0}. Error HomeClient_oReportRegistrySettings. Msg={1}", this.Name, ex.Message));
            }
        }

        private void oScanEngine_oEncryptedFileDetected(cFoundItems oFoundItem)
        {
        }

        private void oScanEngine_oCurrentTaskName(string sTaskName)
        {
        }

        private void oScanEngine_oCurrentDirectoryCount(string sCurrentDirectory)
        {
        }

        /// <summary>
        /// Asks the user a yes/no question in a message box titled with the product name; only Yes
        /// returns true. If showing the box throws, the error goes to the console, bUserCallback
        /// and bPromptAnswer are cleared, and false is returned as a No.
        /// </summary>
        public bool oScanEngine_oAskForConfirmationEvent(string sQuestion)
        {
            try
            {
                if (MessageBoxEx.Show(sQuestion, oUtilities.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
            catch (Exception err)
            {
                System.Console.WriteLine("Error asking for confirmation. Msg={0}", err.Message);
                bUserCallback = false;

                if (bPromptAnswer)
                    bPromptAnswer = false;

                return false;
            }
        }

        /// <summary>
        /// Starts background cleaning when at least one result entry holds only Optional
        /// threat-level items, and returns whether it started. An entry with any non-optional item
        /// does not count, while All returns true for an empty list, so an empty entry does count.
        /// </summary>
        public bool CleanIfOptionalItemsDetected()
        {
            if (!cGlobal.bDeleteOptionals)
                return false;


            bool Started = false;
            // There is no try/catch here: a null result list, or RunWorkerAsync on a busy worker,
            // throws to the caller. In LoadLastScanResults that exception is logged by its catch.
            int count = oScannerUI.oScanEngine.DFinalResultList.Count(k => k.Value.All(vv => vv.ThreatLevel == (int)cEnums.eThreatLevel.Optional));
            if (cGlobal.bDeleteOptionals && count > 0)
            {
                backgroundWorkerCleanExp.RunWorkerAsync();
                Started = true;
            }
            return Started;
        }
    }

}
