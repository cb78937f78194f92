/*
 * Handles navigation and lifecycle for the main form: closing and minimizing, locking the UI while
 * a scan or update runs, switching the visible screen by numeric id, starting a scan, and acting
 * on requests relayed from another instance. WndProc receives the custom show message, reads the
 * argument string from the registry, splits it on '|' and hands it to
 * SingleInstance_OnMessageReceivedEvent. That method chooses an action from the first argument,
 * often ending in ShowScanner or ShowScreen. ShowScanner checks its preconditions, sets
 * cGlobal.IsScanRunning, disables controls, starts the oDSXMYZkok worker and brings up screen 2.
 * State is shared through static cGlobal flags such as IsScanRunning, bIsUpdateRunning,
 * StartHidden, w9pMDjk4aE and CommandLineArgs. Most methods catch exceptions and log them through
 * oUtilities.WriteToFile instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using ASP.UserControls;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System.Timers;
using ASP.Nags;
using System.Runtime.InteropServices.ComTypes;
using System.Linq;

using System.Management;
using Microsoft.Win32.TaskScheduler;

using static tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe;

namespace ASP
{
    public partial class frmMain : Form
    {
        #region "Local Functions"        

        /// <summary>
        /// Close Main window
        /// </summary>
        public void CloseMain()
        {
            // Any exception is logged and not rethrown, so a failed close leaves the form open.
            try
            {
                // The nag is hidden first so it is gone whether or not the close goes ahead.
                HideLiveSupportNag();

                // When ExitOnClose is set and the tray menu's third item exists but is disabled,
                // the close is refused. The Count > 2 test guards Items[2] from an out-of-range
                // index when the menu has two items or fewer.
                if(cGlobal.oScanSettings.ExitOnClose && NotifyIconContextMenu.Items.Count > 2 &&  !NotifyIconContextMenu.Items[2].Enabled)
                {
                    // Informs the user with a resource string, owned by this form and titled with
                    // the product name.
                    MessageBoxEx.Show(this, cResourceManager.LoadString(EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823586864)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Returns without closing the form.
                    return;
                }

                // Form.Close raises FormClosing, so handlers elsewhere can still cancel the close.
                this.Close();
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(-517223435 ^ -515937609), this, ex.Message));
            }
        }

        /// <summary>
        /// Show last scan log details
        /// </summary>
        internal bool SaveScanFileRecord()
        {
            // ret_val is never reassigned, so callers get true even when the call below throws;
            // such failures only reach the log.
            bool ret_val = true;

            try
            {
                // All of the work is delegated to the scan settings object.
                cGlobal.oScanSettings.ShowLastScanLogDetails();
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(-1180999015 ^ -1181760743), this, ex.Message));
            }

            return ret_val;
        }

        /// <summary>
        /// Minimize Main window
        /// </summary>
        public void MinimizeMain()
        {            
            // Sets ri6X8GoR5i's Text to the product name before the window is minimized.
            this.ri6X8GoR5i.Text = cGlobal.GetProductNameFromDesc();
            this.WindowState = FormWindowState.Minimized;
            // Pumps pending messages so the minimize is processed before control returns to the
            // caller.
            Application.DoEvents();
        }

        /// <summary>
        /// Disable all controls
        /// </summary>
        /// <param name="Disable"></param>
        public void DiableEnableControls(bool Disable, int nDisableTabIdToSetSelected)
        {
            // Disable = true locks the page, and sometimes the settings control and tray menu;
            // false unlocks all three. nDisableTabIdToSetSelected is used only in the disable
            // branch.
            try
            {
                if(Disable == true)
                {
                    // pslMoKrmcQ is true for as long as controls are disabled, and the enable
                    // branch resets it to false.
                    cGlobal.pslMoKrmcQ = true;
                    // UIThread marshals onto the browser control's thread, because callers such as
                    // ScanResultsWorker_DoWork run on a worker thread.
                    webMainWindow.UIThread(delegate
                    {
                        webMainWindow.Enabled = false;
                        // Passes the tab id to a page script; ShowScanner passes 2.
                        webMainWindow.Document.InvokeScript(EMTsF2yiTkU(1298364082 ^ 1298827170), new Object[] { nDisableTabIdToSetSelected });
                    });

                    // The settings control is disabled only while an update runs; during a scan
                    // alone it stays enabled.
                    if (cGlobal.bIsUpdateRunning == true)
                        oSettingsUI.UIThread(delegate { oSettingsUI.Enabled = false; });

                    // The tray menu is disabled only when no scan is running. ShowScanner sets
                    // IsScanRunning to true before calling this, so starting a scan leaves the
                    // tray menu usable.
                    if (cGlobal.IsScanRunning == false)                    
                        NotifyIconContextMenu.UIThread(delegate { NotifyIconContextMenu.Enabled = false; });                    
                }
                else
                {                    
                    // The enable branch is unconditional and does not depend on which flags caused
                    // the disable.
                    cGlobal.pslMoKrmcQ = false;
                    webMainWindow.UIThread(delegate
                    {
                        webMainWindow.Enabled = true;
                        // The enable script always gets the fixed argument 2.
                        webMainWindow.Document.InvokeScript(EMTsF2yiTkU(1419225744 ^ 1419804530), new Object[] { 2 });
                    });

                    // Both are re-enabled even if the disable branch skipped them.
                    oSettingsUI.UIThread(delegate { oSettingsUI.Enabled = true; });
                    NotifyIconContextMenu.UIThread(delegate { NotifyIconContextMenu.Enabled = true; });
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, and the UI may be left partly toggled.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(1579566067 ^ 1580393019), this, ex.Message));
            }
        }

        /// <summary>
        /// Show screen associated with screen id.
        /// </summary>
        /// <param name="sTableIdToShow"></param>
        public void ShowScreen(int sTableIdToShow, int SelectTabNo)
        {
            // Shows the screen for sTableIdToShow, moves the page's tab highlight to SelectTabNo
            // and remembers the main tab for later reselection.
            try
            {
                // Each id appears once, so at most one branch below runs. An id not in the list,
                // such as 9, matches nothing, and only the tab script and the sSelectedMainTab
                // update take effect.
                var arrTableIds = new int[] { 1, 2, 4, 5, 3, 6, 10, 7, 8 };

                // Ids 7 and 8 trigger outside actions, BuyNow and LaunchASOLink, rather than a
                // screen, so the page's tab selection is left as it was.
                if (sTableIdToShow != 7 && sTableIdToShow != 8)
                    webMainWindow.Document.InvokeScript(EMTsF2yiTkU(1514291531 >> 6 ^ 25013017), new Object[] { SelectTabNo });

                /* Previously selected Main-Tab was getting changed when Help menu was clicked
                 * by setting main tab to Register-Dialog. To fix this issue tab is set as white
                 * and Register-Dialog is shown (no need for tab setting).*/
                if (SelectTabNo != 6)
                    sSelectedMainTab = sTableIdToShow;

                // A linear search for the requested id; the break after each branch stops the loop
                // at the first match.
                foreach (int arrTableId in arrTableIds)
                {
                    if (arrTableId.Equals(sTableIdToShow))
                    {
                        // Each screen branch makes its control visible, refreshes its data, then
                        // brings it to the top of the z-order so it covers the other user
                        // controls.
                        if (arrTableId.Equals(1))
                        {
                            oHomeUI.Visible = true;
                            oHomeUI.loadDetails();
                            oHomeUI.BringToFront();
                        }
                        else if (arrTableId.Equals(2))
                        {
                            oScanStatus.Visible = true;
                            oScanStatus.LoadAllDetails();
                            oScanStatus.BringToFront();
                        }
                        else if (arrTableId.Equals(5))
                        {
                            oSettingsUI.Visible = true;
                            oSettingsUI.InitControl();
                            oSettingsUI.BringToFront();
                        }
                        else if (arrTableId.Equals(3))
                        {
                            oQuarantineUI.Visible = true;
                            oQuarantineUI.InitControl();
                            oQuarantineUI.BringToFront();
                        }
                        else if (arrTableId.Equals(6))
                        {
                            // Id 6 shows the register nag through Progress_Show and Progress_Close
                            // instead of swapping in a user control.
                            Form oOwnerForm = this;
                            // The main form is passed by ref as the dialog's owner.
                            ASP.Nags.frmRegisterNag ofrmRegisterNag = new Nags.frmRegisterNag(ref oOwnerForm);

                            Progress_Show(ofrmRegisterNag, true);
                            Progress_Close(ofrmRegisterNag);

                            // If the dialog asks for a restart, the application restarts and the
                            // loop ends, skipping the tab reselection.
                            if (ofrmRegisterNag.RestartApplication == true)
                            {
                                RestartApplication();
                                break;
                            }

                            // Puts the page's tab highlight back on sSelectedMainTab, which was
                            // left unchanged when SelectTabNo was 6.
                            webMainWindow.Document.InvokeScript(EMTsF2yiTkU(-2097149043 ^ -2095797871), new Object[] { sSelectedMainTab });
                        }
                        else if (arrTableId.Equals(10))
                        {
                            oCleanerUI.Visible = true;
                            oCleanerUI.InitControl();
                            oCleanerUI.BringToFront();
                        }
                        else if (arrTableId.Equals(4))
                        {
                            oShieldsUI.Visible = true;
                            oShieldsUI.InitControl();
                            oShieldsUI.BringToFront();
                        }
                        else if (arrTableId.Equals(7))
                            cGlobal.BuyNow();
                        else if (arrTableId.Equals(8))
                            oHomeUI.LaunchASOLink();
                        // Reached after any matched id, including 7 and 8.
                        break;
                    }
                }

                // Messages are pumped only when the app was not started hidden.
                if (cGlobal.StartHidden == false)
                    Application.DoEvents();
            }
            catch (Exception ex)
            {
                // The log entry includes the requested id.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(-78648214 ^ -77902248), this, sTableIdToShow, ex.Message));
            }
        }

        /// <summary>
        /// Show first instance of scanner
        /// </summary>
        public void ShowScanner(Object PromptConfirmationMsg)
        {
            // The free-use check runs on whichever thread called. When this call is marshalled,
            // the marshalled call runs the check again on the UI thread.
            try
            {
                // For an unregistered copy, a ParseDateToTimeInHours value over 24 shows the nag
                // instead of a scan. A value of exactly 24 passes, and the scan goes ahead.
                if (cGlobal.cRegDetails.IsRegistered == false)
                {
                    if (ParseDateToTimeInHours() > 24)
                    {
                        AfterFree24HoursCleanNag oAfterFree24HoursCleanNag = new Nags.AfterFree24HoursCleanNag();
                        // The nag is set not to start a free clean before it is shown.
                        oAfterFree24HoursCleanNag.StartFreeClean = false;
    
                        // Progress_Show is followed immediately by Progress_Close on the same nag,
                        // and the method then returns without scanning.
                        Progress_Show(oAfterFree24HoursCleanNag, true);

                        Progress_Close(oAfterFree24HoursCleanNag);
                        return;
                    }
                }

                // Off the UI thread, the call is queued with BeginInvoke and this call returns at
                // once. The real work happens when the queued call runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<Object>(ShowScanner), PromptConfirmationMsg);
                }
                else
                {
                    try
                    {
                        // Checks for a minimum of 200, in CheckMinimumDiskSpace's units, and
                        // passes false as its first argument. The scan is abandoned if the check
                        // fails.
                        if (CheckMinimumDiskSpace(false, 200) == false)
                            return;

                        // No scan starts while the updater is running.
                        if (CheckForUpdaterRunning() == true)
                            return;

                        // When DATABASE_VERSION is 0, no scan starts here. QuickScan is selected
                        // and bgwUpdate is started with { true, true }.
                        if (cGlobal.DATABASE_VERSION == 0)
                        {
                            // w9pMDjk4aE is set by SingleInstance_OnMessageReceivedEvent for
                            // certain first arguments. When it is set, the update starts without
                            // asking.
                            if (cGlobal.w9pMDjk4aE == true)
                            {
                                cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.QuickScan;
                                bgwUpdate.RunWorkerAsync(new object[] { true, true });
                                return;
                            }
                            else
                            {
                                // Otherwise the user is asked, and the update starts only on Yes.
                                if (MessageBoxEx.Show(this, cResourceManager.LoadString(EMTsF2yiTkU(193613577-880748496 ^ -685800127)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.QuickScan;
                                    bgwUpdate.RunWorkerAsync(new object[] { true, true });
                                }
                                // Returns on both answers, so a scan never follows directly from
                                // this branch.
                                return;
                            }
                        }

                        // Set before DiableEnableControls so that method sees a running scan and
                        // leaves the tray menu enabled.
                        cGlobal.IsScanRunning = true;

                        // To cancel scan if scan abort is issued
                        oScannerUI.BStop = false;

                        // This is done for freeing up resources for performing the work
                        System.GC.Collect();

                        //If Scanning is completed then clean is clicked 
                        if (oDSXMYZkok.IsBusy == true)
                            return;

                        // Inform scan status to the home client
                        try
                        {
                            // The handle is read through UIThread and narrowed to 32 bits. A value
                            // outside the unsigned range throws OverflowException, which the inner
                            // catch logs.
                            uint ulHandle = 0;
                            this.UIThread(delegate
                            {
                                ulHandle = Convert.ToUInt32(this.Handle.ToInt32());
                            });

                            // Three calls in order: scan started, progress at 1, then scanning. A
                            // failure here is logged and the scan still starts.
                            HomeClientExports.HomeClient.RpcSetStateInfo_(ulHandle, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SCAN_STARTED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                            HomeClientExports.HomeClient.RpcSetProgress_(ulHandle, 1, string.Empty, string.Empty, 0, 0, 0);
                            HomeClientExports.HomeClient.RpcSetStateInfo_(ulHandle, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SCANNING, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                        }
                        catch (Exception ex)
                        {
                            // The log entry carries the form name.
                            oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(1799332851 ^ 1797980497), this.Name, ex.Message));
                        }

                        // Disable other controls
                        DiableEnableControls(true, 2);

                        // The IsBusy check above keeps RunWorkerAsync from being called on a busy
                        // worker, which would throw InvalidOperationException.
                        oDSXMYZkok.RunWorkerAsync(null);

                        // Id 2 with tab 2 makes the scan status screen current and records it as
                        // the selected main tab.
                        ShowScreen(2, 2);

                        // The scanner control is placed over the home control.
                        oScannerUI.Visible = true;
                        oHomeUI.SendToBack();
                        oScannerUI.BringToFront();

                        // If an abort was already requested by the time the UI is shown, the stop
                        // button handler runs on the scanner control's thread.
                        if (oScannerUI.oScanEngine.AbortScan == true)
                            oScannerUI.UIThread(delegate { oScannerUI.BtnStop_Click(null, null); });
                    }
                    catch (Exception ex)
                    {
                        // Errors after the thread check are logged here; those from the nag check
                        // or BeginInvoke go to the outer catch.
                        oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(~-1444363799 ^ 1443077406), this.Name, ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer log, reached by exceptions raised before or during marshalling.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(unchecked(-1313565168 - 1223430970) ^ 1759256980), this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Process user-defined singal message for inter-process communication
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Only WM_SHOWFIRSTINSTANCE and message 28 get extra handling; all other messages fall
            // through to the base handler at the end.
            try
            {
                // The message carries no arguments itself; they are read from the registry value
                // written for this purpose.
                if (m.Msg == cWin32APIs.WM_SHOWFIRSTINSTANCE)
                {
                    String arrRecvUniqueIdNParams = String.Empty;

                    // GetRegValue defaults to an empty string. Splitting on '|' turns "a|b" into
                    // ["a", "b"] and an empty value into [""], so the list always has at least one
                    // element.
                    arrRecvUniqueIdNParams = cGlobal.GetRegValue(EMTsF2yiTkU(unchecked(-(-1141146214)) ^ 1141907950), string.Empty);
                    cGlobal.CommandLineArgs = System.Convert.ToString(arrRecvUniqueIdNParams).Split('|').ToList();

                    // Handled synchronously, then the return skips base.WndProc, so the default
                    // handler never sees this message.
                    SingleInstance_OnMessageReceivedEvent(cGlobal.CommandLineArgs.ToArray());

                    HideLiveSupportNag();
                    return;
                }
                else if (m.Msg == 28)
                {
                    base.WndProc(ref m);
                    HideLiveSupportNag();
                }
            }
            catch (Exception ex)
            {
                // The log entry records the message id.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(unchecked(-(-1076274193)) ^ 1077020551), m.Msg.ToString(), ex.Message));
            }

            // Unhandled messages and those whose handling threw reach the default handler here.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Close all other windows except main form
        /// </summary>
        /// <param name="oColl"></param>
        public void CloseIfOtherWindowsOpen(FormCollection oColl)
        {
            // A null collection means all open forms.
            try
            {
                // Passing null is the usual call, as in SingleInstance_OnMessageReceivedEvent.
                if (oColl == null)
                    oColl = Application.OpenForms;

                // Closing a form changes Application.OpenForms, so after one close the method
                // recurses with a fresh collection and breaks out of the stale loop. Recursion
                // ends when no visible form with a different Name remains.
                foreach (Form ofrmEachOpenForm in oColl)
                {
                    // Hidden forms and any form whose Name equals the main form's are left open.
                    if (!ofrmEachOpenForm.IsDisposed && ofrmEachOpenForm != null && ofrmEachOpenForm.Visible && ofrmEachOpenForm.Name != this.Name)
                    {
                        if (!ofrmEachOpenForm.IsDisposed && ofrmEachOpenForm != null)
                        {
                            // Each form is closed and disposed on its own UI thread.
                            ofrmEachOpenForm.UIThread(delegate
                            {
                                ofrmEachOpenForm.Close();
                                ofrmEachOpenForm.Dispose();
                            });

                            oColl = Application.OpenForms;
                            CloseIfOtherWindowsOpen(oColl);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the sweep, and any remaining forms stay open.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(1757083132 ^ 1756255802), this.Name, ex.Message));
            }
        }


        /// <summary>
        /// single instance events;
        /// Open this Application1 window when another instance of this same Application1, message box OK button is clicked.
        /// </summary>
        /// <param name="sParams"></param>
        public void SingleInstance_OnMessageReceivedEvent(string[] sParams)
        {
            // Off the UI thread, the call is re-queued with BeginInvoke. The finally block still
            // runs for this call and clears CommandLineArgs, but the queued call keeps its own
            // sParams array.
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<string[]>(SingleInstance_OnMessageReceivedEvent), new object[] { sParams });
                }
                else
                {
                    // Get parameters as lower-case
                    if (sParams != null)
                        sParams = sParams.Select(x => x.ToLower()).ToArray();

                    // A null sParams throws here, and a null element throws in the lowering above.
                    // Both are logged, and no action is taken.
                    this.COMMAND_LINE_PARAM = sParams.ToList();

                    // sParams[0] is read before any length check, so an empty array throws
                    // IndexOutOfRangeException and is logged. Six first arguments set w9pMDjk4aE.
                    if (sParams[0] == EMTsF2yiTkU(unchecked(1521556212 + 1266820562) ^ -1507336442) || sParams[0] == EMTsF2yiTkU(-1180999015 ^ -1181750873)
                        || sParams[0] == EMTsF2yiTkU(2123649077 ^ 2122370891) || sParams[0] == EMTsF2yiTkU(1303942266 ^ 1303118938)
                        || sParams[0] == EMTsF2yiTkU(1514291531 >> 6 ^ 25003647) || sParams[0] == EMTsF2yiTkU(859119163 + -204953382 ^ 652826817))
                    {
                        // Nothing in this file resets the flag, so it stays true for later
                        // ShowScanner calls.
                        cGlobal.w9pMDjk4aE = true;
                    }

                    if (sParams.Length != 0)
                    {
                        // Four first arguments request a scan. They are handled entirely inside
                        // this block, which returns at its end.
                        if (sParams[0].ToLower() == EMTsF2yiTkU(514275997 ^ 515089777) || sParams[0].ToLower() == EMTsF2yiTkU(-1401531672 ^ -1402801438) || sParams[0].ToLower() == EMTsF2yiTkU(unchecked(1521556212 + 1266820562) ^ -1507335982) || sParams[0].ToLower() == EMTsF2yiTkU(-1720622389 ^ -1721384221))
                        {
                            // While a scan or update is running, the request only brings the
                            // window forward.
                            if (cGlobal.IsScanRunning == false && cGlobal.bIsUpdateRunning == false)
                            {
                                DialogResult result = DialogResult.No;

                                // The user confirms only when IsScanOpen reports true; otherwise
                                // the answer is taken as Yes.
                                if (cGlobal.IsScanOpen())
                                {
                                    result = MessageBoxEx.Show(this, cResourceManager.LoadString(EMTsF2yiTkU(-1805159067 << 6 ^ 432667992)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                                else
                                {
                                    result = DialogResult.Yes;
                                }

                                if (result != DialogResult.Yes)
                                {
                                    return;
                                }

                                // Other open forms are closed before the main window is shown and
                                // the scan begins.
                                CloseIfOtherWindowsOpen(null);

                                this.ShowWindow();

                                // One value selects a deep scan and another a custom scan with
                                // custom settings; every other value in this group selects a quick
                                // scan.
                                if (sParams[0].ToLower() == EMTsF2yiTkU(-78648214 ^ -77892730))
                                {
                                    oScannerUI.UseCustomScanSettings = false;
                                    cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.DeepScan;
                                }
                                else if (sParams[0].ToLower() == EMTsF2yiTkU(2038901960 << 4 ^ -1738118006))
                                {
                                    oScannerUI.UseCustomScanSettings = true;
                                    cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.CustomScan;
                                }
                                else
                                {
                                    oScannerUI.UseCustomScanSettings = false;
                                    cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.QuickScan;
                                }

                                // The argument is only carried through when ShowScanner marshals
                                // itself.
                                ShowScanner(false);
                            }
                            else
                            {
                                this.ShowWindow();
                            }

                            // Ends handling so the chain of checks below is skipped.
                            return;
                        }
                    }

                    // A deep scan is requested without the confirmation and busy checks used
                    // above.
                    if (sParams[0] == EMTsF2yiTkU(-549374222 ^ -548034300))
                    {
                        oScannerUI.UseCustomScanSettings = false;
                        cGlobal.oCustomScanOptions.ScanType = cEnums.eScanType.DeepScan;
                        ShowScanner(false);
                    }
                    else if (sParams[0].ToLower() == EMTsF2yiTkU(-989304165 ^ -987962971)) //act: prompt scan
                    {
                        // Inform busy to plesk
                        if (INFORM_BUSY_TO_PB() == false)
                        {
                            // When started hidden, the process-check timer and launch nags are
                            // switched on before scanning.
                            if (cGlobal.StartHidden == true)
                            {
                                tmrCheckIfProcessIsRunning.Enabled = true;
                                EnableLaunchNags();
                            }

                            oScannerUI.UseCustomScanSettings = true;
                            ShowScanner(false);
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(601109945 ^ 599822845))
                    {
                        // Nothing to do for this parameter
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(-1112218795 ^ -1113555925))
                    {
                        //Inform busy to plesk
                        if (INFORM_BUSY_TO_PB() == false)
                        {
                            // The schedule is synced from Task Scheduler, then the settings screen
                            // opens on its schedule tab.
                            oSettingsUI.SaveScheduleFromTaskScheduler();

                            ShowScreen(5, 5);
                            oSettingsUI.cTabSchedule_Click(this, null);
                            ShowWindow();
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(774385564 ^ 775733180))  //open the last scan results with all results.
                    {
                        // Clearing StartHidden lets ShowScreen pump messages and lets the window
                        // be shown.
                        cGlobal.fkiMXteSeZ = false;
                        cGlobal.StartHidden = false;

                        // Logs a prefix with the argument.
                        oUtilities.WriteToFile(EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954616094) + sParams[0]);

                        // If the results screen is already frontmost, the window is just shown.
                        // Otherwise results load only when INFORM_BUSY_TO_PB returns false and the
                        // hours value is under 24, with no registration check.
                        if (IsControlAtFront(oResultScreenUI) == false)
                        {
                            if (INFORM_BUSY_TO_PB() == false && ParseDateToTimeInHours() < 24)
                            {
                                LoadLastScanResults();
                            }
                        }
                        else
                        {
                            this.ShowWindow();
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(-1805159067 << 6 ^ 432657978))  //prompt scan results
                    {
                        cGlobal.fkiMXteSeZ = false;
                        cGlobal.StartHidden = false;

                        oUtilities.WriteToFile(EMTsF2yiTkU(1832777025 ^ 1831424285) + sParams[0]);

                        if (IsControlAtFront(oResultScreenUI) == false)
                        {
                            if (INFORM_BUSY_TO_PB() == false)
                            {
                                // This variant loads results with (false, true) and has no hours
                                // limit.
                                LoadLastScanResults(false, true);
                            }
                        }
                        else
                        {
                            this.ShowWindow();
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(288069740 ^ 289343404)) //Open the instance only. No actions as there is no multiple parameters passed.
                    {
                        // Only brings the window forward.
                        this.ShowWindow();
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(-480935798 << 6 ^ -713769644)) //act: prompt to stop any process/scan.
                    {
                        // Scan and update are each stopped only when m_IsMessageDisplayed is
                        // false.
                        if (cGlobal.IsScanRunning == true && cGlobal.m_IsMessageDisplayed == false)
                        {
                            oScannerUI.StopScan();                            
                        }

                        if (cGlobal.bIsUpdateRunning == true && cGlobal.m_IsMessageDisplayed == false)
                        {
                            oSettingsUI.cBtnUpdateStop_Click(this, null);
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(unchecked(-(-1674980172)) ^ 1673704656))  //Save Schedule from Task Scheduler to Database
                    {
                        // Syncs the schedule without showing any UI.
                        oSettingsUI.SaveScheduleFromTaskScheduler();
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(-1526483858 ^ -1525203168))  //act: restart application
                    {
                        string sUpdateErrMsg = string.Empty;
                        // Restarts only when mBoCLKTZfQ returns true; the error text it fills in
                        // is not used here.
                        if (dtLyjvBfdZDW3bX3RGW.l0HdgUB3ACQwRAq7rys.mBoCLKTZfQ(true, ref sUpdateErrMsg, ""))
                        {
                            RestartApplication();
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(514275997 ^ 515089919)) //act: register dlg.
                    {
                        // The registration dialog opens only when IsScanOpen reports false;
                        // otherwise the window is just shown.
                        if (cGlobal.IsScanOpen() == false)
                        {
                            this.ShowWindow();
                            ofrmHelp_oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.RegistrationDialog);
                        }
                        else
                        {
                            this.ShowWindow();
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823588264)) //act: start real time shield
                    {
                        // Writes the argument to the log, then writes it again with a suffix.
                        oUtilities.WriteToFile(sParams[0]);
                        oUtilities.WriteToFile(sParams[0] + EMTsF2yiTkU(-549374222 ^ -548040088));

                        // Runs only for a registered, unexpired copy; StopRegistryMonitor is
                        // called with false.
                        if (cGlobal.cRegDetails.IsRegistered == true && cGlobal.cRegDetails.IsExpired == false)
                        {
                            oShieldsUI.StopRegistryMonitor(false);
                        }
                    }
                    else if (sParams.Length != 0 && sParams[0].ToLower() == EMTsF2yiTkU(unchecked(-227359562 + 1772410280) ^ 1543716604)) //act: start start web shield
                    {
                        oUtilities.WriteToFile(sParams[0]);
                        oUtilities.WriteToFile(sParams[0] + EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315209038));

                        // Runs only for a registered, unexpired copy.
                        if (cGlobal.cRegDetails.IsRegistered == true && cGlobal.cRegDetails.IsExpired == false)
                        {
                            oShieldsUI.InitIEHomeMonitor();
                        }
                    }
                    else
                    {
                        // Any unrecognized first argument just brings the window forward.
                        this.ShowWindow();
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry includes the form.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(-1908265897 >> 2 ^ -477876309), this, ex.Message));
            }
            finally
            {
                // Runs on every path, including early returns and exceptions, so the registry
                // arguments from WndProc are never reused.
                cGlobal.CommandLineArgs.Clear();
            }
        }

        /// <summary>
        /// Check if control is a main parent of all controls
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsControlAtFront(Control control)
        {
            // Reports whether the control is topmost at every level of its parent chain, meaning
            // child index 0 in each parent up to the root.
            try
            {
                // For example, a control at index 0 in a panel that is at index 0 in a parentless
                // form returns true. A control at index 1 anywhere returns false, and a control
                // with no parent returns false because the loop never runs.
                while (control.Parent != null)
                {
                    if (control.Parent.Controls.GetChildIndex(control) == 0)
                    {
                        control = control.Parent;
                        if (control.Parent == null)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the result falls through to false.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(-1020427814 ^ -1019665170), this, ex.Message));
            }

            // Also reached when the starting control has no parent.
            return false;
        }
        #endregion

        #region "Events"

        /// <summary>
        /// TiYX0KGKFY starts however the update ended, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void UpdateWorker_RunWorkerCompleted(object d, RunWorkerCompletedEventArgs e)
        {
            TiYX0KGKFY.RunWorkerAsync();
        }

        /// <summary>
        /// The event args are passed by ref so StartScan can set Result or Cancel on them.
        /// </summary>
        private void ScanWorker_DoWork(object d, DoWorkEventArgs e)
        {
            oScannerUI.StartScan(ref e);
        }
        
        /// <summary>
        /// Scan results are loaded here
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void ScanResultsWorker_DoWork(object d, DoWorkEventArgs e)
        {
            // Runs on a worker thread, which is why DiableEnableControls marshals its UI changes.
            try
            {
                // Display results in that window
                oScannerUI.oScanEngine.LoadResults();

                //Enables all controls
                DiableEnableControls(false, 2);

                // h8KXvFSaG8 starts only for a registered, unexpired copy whose scan was not
                // stopped and whose COMMAND_LINE_PARAM, set by
                // SingleInstance_OnMessageReceivedEvent, contains a specific value.
                if (cGlobal.cRegDetails.IsRegistered == true && cGlobal.cRegDetails.IsExpired == false && oScannerUI.BStop == false && this.COMMAND_LINE_PARAM.Count > 0 && this.COMMAND_LINE_PARAM.Contains(EMTsF2yiTkU(-517223435 ^ -515937315)))
                {
                    h8KXvFSaG8.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Logs with the form name; controls stay disabled if LoadResults throws.
                oUtilities.WriteToFile(string.Format(EMTsF2yiTkU(unchecked(934471034 + 1307833309) ^ -2051900201), this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Load last scan result.
        /// If not registered, only if the last scan was completed within 24 hours.
        /// </summary>
        public void LoadLastScanResults_24HourCHK()
        {
            // A registered copy always loads results. An unregistered copy loads them only under
            // 24 hours, so at exactly 24 results are blocked while ShowScanner would still scan.
            if (cGlobal.cRegDetails.IsRegistered == true)
            {
                LoadLastScanResults(false, false);
            }
            else
            {
                if (ParseDateToTimeInHours() < 24)
                {
                    LoadLastScanResults(false, false);
                }
                else
                {
                    // Shows the free-use nag instead of results, using the same Progress_Show then
                    // Progress_Close pattern as ShowScanner.
                    AfterFree24HoursCleanNag oAfterFree24HoursCleanNag = new Nags.AfterFree24HoursCleanNag();
                    oAfterFree24HoursCleanNag.StartFreeClean = false;
                    
                    Progress_Show(oAfterFree24HoursCleanNag, true);

                    Progress_Close(oAfterFree24HoursCleanNag);
                    return;
                }
            }
        }

        /// <summary>
        /// Load last scan result
        /// </summary>
        public void LoadLastScanResults()
        {
            // Skips the 24-hour check and passes (false, false).
            LoadLastScanResults(false, false);
        }

        #endregion
    }        
}
