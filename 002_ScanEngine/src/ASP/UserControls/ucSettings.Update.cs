/*
 * Implements the schedule radio buttons, the general-settings Apply button and the
 * signature-update workflow of the settings control. An update starts in
 * cBtnDownloadUpdateNow_Click, which sets m_chkForAppUpdate and StartScanAfterUpdate and runs
 * bgwUpdate with the sender as its argument. On the worker thread, bgwUpdate_DoWork calls
 * UpdateSignatures, which asks oUpdator for the update status and may start a download. The
 * oUpdator_ handlers then push progress to the labels through UIThread and to HomeClient through
 * RPC calls. oUpdator_OnCompleteCallBack and bgwUpdate_RunWorkerCompleted re-enable the controls
 * and send the final RPC state, and both read the shared flags cGlobal.close,
 * cGlobal.DATABASE_VERSION and oMainForm.minimizedToTray.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanEngine;
using ScanEngine.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using HomeClientExports;
using System.Security.Principal;
using Action = System.Action;

namespace ASP.UserControls
{
    public partial class ucSettings : UserControl
    {
        /// <summary>
        /// Builds an HTML fragment, starting with "&lt;BR&gt;", from the first trigger of the task
        /// only; the task must have at least one trigger. A Daily trigger gives string 52019 plus
        /// the short start time, a Time trigger gives 52018 plus the "t" format, and a Weekly
        /// trigger also appends the DaysOfWeek flags as text. Any other trigger type returns an
        /// empty string.
        /// </summary>
        private string GetTaskSchedText(TaskDefinition oTask)
        {
            string strmsg = string.Empty;
            Trigger oTrigger = oTask.Triggers[0];
            string strTrigType = oTrigger.TriggerType.ToString();
            switch (oTrigger.TriggerType)
            {
                case TaskTriggerType.Daily:
                    strmsg = string.Format("<BR>{0} {1}", cResourceManager.LoadString("52019"), oTrigger.StartBoundary.ToShortTimeString());
                    break;
                case TaskTriggerType.Time:
                    strmsg = string.Format("<BR>{0} {1}", cResourceManager.LoadString("52018"), oTrigger.StartBoundary.ToString("t"));
                    break;
                case TaskTriggerType.Weekly:
                    string strDay = string.Empty;
                    strDay = ((WeeklyTrigger)oTask.Triggers[0]).DaysOfWeek.ToString();
                    strmsg = string.Format("<BR>{0} {1} {2}", cResourceManager.LoadString("52018"), oTrigger.StartBoundary.ToShortTimeString(), strDay);
                    break;
                default:
                    break;
            }
            return strmsg;
        }
        private bool IsSchedTimeFuture(DateTime oTime)
        {
            bool isSchedTimeFuture = true;
            // The date and time the schedule will use, against now.
            DateTime dtCurrTime = DateTime.Now;
            // True only when oTime is strictly later than the current local time; an equal time
            // counts as past.
            isSchedTimeFuture = (DateTime.Compare(oTime, dtCurrTime) > 0);
            // Only the monthly mode uses a real date, so every other mode is treated as future.
            // For example, a daily schedule set one minute ago returns true, while the same time
            // under monthly returns false.
            if (false == rbMonthly.Checked)
            {
                isSchedTimeFuture = true;
            }
            return isSchedTimeFuture;
        }
        private void CheckSchedule()
        {
            string sErrorMsg = string.Empty; ;
            // Log files are set up first so that a failure inside SetIPMSchedular can be written
            // by m_oUtils.
            cGlobal.SetLogFiles();
            TaskService ts = new TaskService();

            try
            {
                SetIPMSchedular();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
                m_oUtils.WriteToFile(string.Format("Schedule task creation failed ={0}; Message={1}", this, ex.Message));
            }
            finally
            {
                ts.Dispose();
                ts = null;
            }
        }

        private void rbEveryday_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when the button is checked and when it is unchecked, so
            // only the checked case reconfigures the pickers, while SetFileSelectorBtnState runs
            // in both cases.
            if (true == rbEveryday.Checked)
            {
                uCUserFileSelector.Enabled = false;
                dtpScheduleTime.Enabled = true;
                dtpScheduleDate.Enabled = false;
                // Changing the schedule mode clears every after-scan action checkbox, so no
                // earlier shutdown or logoff choice carries over.
                chkLogoffUser.Checked = chkStandby.Checked = chkReboot.Checked = chkHibernate.Checked = chkPowerOff.Checked = chkLogOff.Checked = chkExit.Checked = false;
                // This overrides the Enabled = false set above, so the file selector and the
                // scan-completed group end up enabled unless the disable-schedule option is
                // checked.
                uCUserFileSelector.Enabled = gbScanCompleted.Enabled = (false == rbDisableSchedule.Checked);
            }
            SetFileSelectorBtnState(sender, e);
        }

        private void rbMonthly_CheckedChanged(object sender, EventArgs e)
        {
            if (true == rbMonthly.Checked)
            {
                uCUserFileSelector.Enabled = false;
                // Monthly is the only mode that enables the date picker, which matches
                // IsSchedTimeFuture checking the full date only in this mode.
                dtpScheduleTime.Enabled = dtpScheduleDate.Enabled = true;
                chkLogoffUser.Checked = chkStandby.Checked = chkReboot.Checked = chkHibernate.Checked = chkPowerOff.Checked = chkLogOff.Checked = chkExit.Checked = false;
                uCUserFileSelector.Enabled = gbScanCompleted.Enabled = (false == rbDisableSchedule.Checked);
            }
            SetFileSelectorBtnState(sender, e);
        }

        private void rbEvery7Days_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEvery7Days.Checked)
            {
                uCUserFileSelector.Enabled = true;
                dtpScheduleTime.Enabled = true;
                dtpScheduleDate.Enabled = false;
                // Every-7-days mode resets the time picker to the current time each time it is
                // selected.
                dtpScheduleTime.Value = System.DateTime.Now;
                chkLogoffUser.Checked = chkStandby.Checked = chkReboot.Checked = chkHibernate.Checked = chkPowerOff.Checked = chkLogOff.Checked = chkExit.Checked = false;
                uCUserFileSelector.Enabled = gbScanCompleted.Enabled = (false == rbDisableSchedule.Checked);
            }
            SetFileSelectorBtnState(sender, e);
        }

        private void rbDisableSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (true == rbDisableSchedule.Checked)
            {
                // With scheduling disabled, both pickers and the file selector are switched off;
                // the assignment below then evaluates to false as well, so the scan-completed
                // group is disabled too.
                uCUserFileSelector.Enabled = dtpScheduleTime.Enabled = dtpScheduleDate.Enabled = false;
                chkLogoffUser.Checked = chkStandby.Checked = chkReboot.Checked = chkHibernate.Checked = chkPowerOff.Checked = chkLogOff.Checked = chkExit.Checked = false;
                uCUserFileSelector.Enabled = gbScanCompleted.Enabled = (false == rbDisableSchedule.Checked);
            }
            SetFileSelectorBtnState(sender, e);
        }
        public void LoadGeneralSettings()
        {
            try
            {
                // Startup Settings
                cmbSkin.Items.Clear();
                // The {code} placeholder in both skin strings is replaced by the product name. The
                // chosen index is later turned into the ExitOnClose flag by
                // cBtnApplyInterface_Click.
                cmbSkin.Items.Add(cResourceManager.LoadString("51055").Replace("{code}", cGlobal.GetProductNameFromDesc()));
                cmbSkin.Items.Add(cResourceManager.LoadString("51056").Replace("{code}", cGlobal.GetProductNameFromDesc()));
                // Index 1 is always preselected, so the combo does not reflect a stored
                // ExitOnClose value when the settings load.
                cmbSkin.SelectedIndex = 1;

                // Languages setting
                if (cmbLanguage.DataSource == null)
                {
                    cmbLanguage.DataSource = cGlobal.oScanSettings.LanguageDetails;
                    cmbLanguage.DisplayMember = "NameLangNtv";
                    cmbLanguage.ValueMember = "LangIdentifier";
                }


                cmbLanguage.SelectedItem = cGlobal.oScanSettings.CurrentLangSettings;
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this.Name, ex.Message));
            }
        }

        private void cBtnApplyInterface_Click(object sender, EventArgs e)
        {
            try
            {


                // One checkbox value sets the AutoUpdate setting and also the enabled state of the
                // main form's auto-update checkbox.
                oMainForm.chkbxAutoUpdate.Enabled = cGlobal.oScanSettings.AutoUpdate = chkCheckUpdatesOnStart.Checked;
                // Convert.ToBoolean on an int is true for any nonzero value, so skin index 0 gives
                // false and index 1 gives true.
                cGlobal.ExitOnClose = cGlobal.oScanSettings.ExitOnClose = Convert.ToBoolean(cmbSkin.SelectedIndex);

                cGlobal.oScanSettings.ScanCompressedFile = chkHighDpi.Checked;

                // A language change takes the restart path; otherwise the settings are saved in
                // place.
                if (Convert.ToInt32(cmbLanguage.SelectedValue) != (int)cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier)
                {
                    cGlobal.oScanSettings.LanguagePref = Convert.ToInt32(cmbLanguage.SelectedValue);
                    // First() throws when no language has the selected identifier, and the
                    // exception ends in the catch below and is logged.
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(lang => (int)lang.LangIdentifier == Convert.ToInt32(cmbLanguage.SelectedValue)).First();

                    cGlobal.oScanSettings.LanguageCode = cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToLower();

                    // The new language values are already stored in memory before this prompt, but
                    // they are saved to disk and the registry only when the user answers Yes.
                    if (MessageBoxEx.Show(this, cResourceManager.LoadString("51057"), cGlobal.GetProductNameFromDesc(),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        cGlobal.CloudScanEnabled = chkRightClickMenu.Checked;
                        oMainForm.SetFileTypehelperSettings();
                        cGlobal.oScanSettings.SaveGeneralSettings();
                        cGlobal.oScanSettings.SetLanguageInRegistry();

                        cGlobal.ExitOnClose = true;
                        cGlobal.close = false;
                        cGlobal.lstEventCall.Clear();
                        // UnregisterEvents is written as DWORD 1 and the event list is cleared
                        // before the restart, so the new process sees that events are to be
                        // unregistered.
                        cGlobal.SetRegValue("UnregisterEvents", 1, RegistryValueKind.DWord);
                        Application.Restart();
                        // Exiting right after Application.Restart ends this instance with exit
                        // code 1 once the new one has been launched.
                        Environment.Exit(1);
                    }
                }
                else
                {
                    cGlobal.CloudScanEnabled = chkRightClickMenu.Checked;
                    oMainForm.SetFileTypehelperSettings();

                    // The confirmation message is shown only when SaveGeneralSettings reports
                    // success; a failed save shows nothing.
                    if (cGlobal.oScanSettings.SaveGeneralSettings())
                        MessageBoxEx.Show(this, cResourceManager.LoadString("51043"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }

        public void cBtnDownloadUpdateNow_Click(Object sender, EventArgs e)
        {
            try
            {
                // Reset on every call, so only the three sender cases below count as a manual
                // update check.
                m_chkForAppUpdate = false;
                // A button click, an empty signature database (version 0) or a help-menu enum
                // value all mark the run as a manual check and disable the main form's controls
                // with mode 5 until the update finishes.
                if (sender is cMultiResButton || cGlobal.DATABASE_VERSION == 0 || sender is cEnums.eOpenHelpMenuItem)
                {
                    cGlobal.INetworkAvailable = true;
                    m_chkForAppUpdate = true;
                    oMainForm.DiableEnableControls(true, 5);
                }
                if (sender is cMultiResButton)
                {
                    (sender as cMultiResButton).Enabled = StartScanAfterUpdate = false;
                }
                // The sender goes on as the worker argument, and UpdateSignatures checks it for an
                // ePBProducts value. RunWorkerAsync throws if the worker is still busy, and that
                // error is only logged.
                bgwUpdate.RunWorkerAsync(sender);

            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }
        /// <summary>
        /// Runs on the background thread, so all UI work in UpdateSignatures goes through UIThread.
        /// Exceptions are caught here, so RunWorkerCompleted never sees an error result.
        /// </summary>
        private void bgwUpdate_DoWork(Object sender, DoWorkEventArgs e)
        {
            try
            {
                cGlobal.INetworkAvailable = true;
                UpdateSignatures(e);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }

        private void bgwUpdate_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The settings screen comes back for automatic checks, an empty database or a
                // tray-minimized window, but only while the app-update link is still enabled.
                if (false == m_chkForAppUpdate || cGlobal.DATABASE_VERSION == 0 || oMainForm.minimizedToTray)
                {
                    if (lnkLblAppUpdate.Enabled == true)
                    {
                        oMainForm.webMainWindow.UIThread(new Action(delegate ()
                        {
                            oMainForm.ShowScreen(cEnums.eScreenType.Settings, cEnums.eSettingsScreenType.Settings);
                        }));
                        // Without any signature database and with close requested, the process
                        // ends here, and the RPC state below is never sent.
                        if (cGlobal.DATABASE_VERSION == 0 && cGlobal.close)
                        {
                            Application.Exit();
                            System.Environment.Exit(1);
                            return;
                        }
                    }
                }
                lnkLblAppUpdate.UIThread(new Action(delegate()
                                                            {
                                                                lnkLblAppUpdate.Text = string.Empty;
                                                                lnkLblAppUpdate.Visible = false;
                                                                lnkLblAppUpdate.Enabled = false;
                                                            }));

                oMainForm.webMainWindow.UIThread(new Action(delegate()
                                                                {
                                                                    oMainForm.DiableEnableControls(false, 5);
                                                                }));
                // A follow-up scan starts only if it was requested and a database exists; every
                // other outcome tells HomeClient to refresh its strings instead.
                if (StartScanAfterUpdate && cGlobal.DATABASE_VERSION > 0)
                {
                    HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_ENABLE_STOP_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                    oMainForm.ShowScanner(false);
                }
                else
                {
                    HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_UPDATE_STRINGS, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }

        }
        private void oUpdator_OnNewUpdateAvailable(cProgressArgs args, bool flag)
        {
            // Resets the status text and progress bar for a new download and shows string 51099,
            // formatted with the update description in args.CustomMessage.
            lblStatus.UIThread(new Action(delegate ()
            {
                lblStatus.Text = cResourceManager.LoadString("51113");
                pbarTotal.Value = 0;
            }));

            lnkLblUpdateStatus.UIThread(new Action(delegate ()
            {
                lnkLblUpdateStatus.Text = string.Format(cResourceManager.LoadString("51099"), args.CustomMessage);
                lnkLblUpdateStatus.Visible = true;
                lnkLblUpdateStatus.Enabled = true;
            }));

            // DoEvents lets pending UI messages run unless the application is closing.
            if (!cGlobal.close)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Same status reset as for a new update, but the link shows string 51142 without any
        /// details from args.
        /// </summary>
        private void oUpdator_OnAppUpdateAvailableOpenBrowser(cProgressArgs args)
        {

            lblStatus.UIThread(new Action(delegate ()
            {
                lblStatus.Text = cResourceManager.LoadString("51113");
                pbarTotal.Value = 0;
            }));
            lnkLblUpdateStatus.UIThread(new Action(delegate ()
            {
                lnkLblUpdateStatus.Text = cResourceManager.LoadString("51142");
                lnkLblUpdateStatus.Visible = true;
                lnkLblUpdateStatus.Enabled = true;
            }));

            if (!cGlobal.close)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }
        private void oUpdator_OnDownloadProgress(cProgressArgs args)
        {
            try
            {
                lblProgressValue.UIThread(new Action(delegate ()
                {
                    lblProgressValue.Text = args.CustomMessage;
                }));
                lblStatus.UIThread(new Action(delegate ()
                {
                    // Updating signatures: <DB version>
                    lnkLblUpdateStatus.Text = string.Format("{0} {1}", lblStatus.Text, cDatabaseVersion);
                }));
                pbarTotal.UIThread(new Action(delegate ()
                {
                    pbarTotal.Value = args.ProgressPercentage;
                }));
                // When no version is known yet, string 51144 takes its place, so the RPC progress
                // call always gets a non-empty title.
                if (string.IsNullOrEmpty(cDatabaseVersion))
                    cDatabaseVersion = cResourceManager.LoadString("51144");
                // The RPC message joins the link text with the download detail from
                // args.CustomMessage.
                string msg = string.Format("{0} {1}", lnkLblUpdateStatus.Text, args.CustomMessage);
                // Stop-scanning is disabled on every progress tick, so the client cannot cancel
                // while signatures download.
                HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_DISABLE_STOP_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                HomeClient.RpcSetProgress_(0, 22, cDatabaseVersion, msg, string.Empty, 0, 0, 0);
                if (!cGlobal.close)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }

        private void oUpdator_OnInstallProgress(string message, bool flag)
        {
            try
            {
                lblTotalProgress.UIThread(new Action(delegate ()
                {
                    // The version is appended to the current label text, so the label holds the
                    // previous text followed by the version.
                    lblTotalProgress.Text = string.Format("{0} {1}", lblTotalProgress.Text, cDatabaseVersion);
                }));
                // Moves the wizard to the install step and fills the progress bar to 100 while the
                // install runs.
                SetWizardState(eWizardState.InstallUpdates);
                pbarTotal.UIThread(new Action(delegate ()
                {
                    pbarTotal.Value = 100;
                }));
                lblProgressValue.UIThread(new Action(delegate ()
                {
                    lblProgressValue.Text = message;
                }));
                lblStatus.UIThread(new Action(delegate ()
                {
                    // The install status string is shown only once a database version is known.
                    if (cDatabaseVersion != string.Empty)
                        lblStatus.Text = ScanEngine.Core.cResourceManager.LoadString("51106");
                }));
                lnkLblUpdateStatus.UIThread(new Action(delegate ()
                {
                    lnkLblUpdateStatus.Text = ScanEngine.Core.cResourceManager.LoadString("51112");
                    lnkLblUpdateStatus.Visible = true;
                    lnkLblUpdateStatus.Enabled = true;
                }));

                if (!cGlobal.close)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_DISABLE_STOP_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                // HomeClient gets string 4076 as the title and the installer message as the
                // detail, using the same progress code 22 as the download handler.
                HomeClient.RpcSetProgress_(0, 22, ScanEngine.Core.cResourceManager.LoadString("4076"), message, string.Empty, 0, 0, 0);

            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }

        private void oUpdator_OnUpdateProgress(string message, bool flag)
        {
            try
            {
                // The total-progress label is shown only while the updater is neither paused nor
                // stopped.
                if (oUpdator.Pause == false && oUpdator.Stop == false)
                {
                    lblTotalProgress.UIThread(new Action(delegate ()
                    {

                        lblTotalProgress.Text = cResourceManager.LoadString("51107");
                        lblTotalProgress.Visible = true;
                        lblTotalProgress.Enabled = true;
                    }));
                }

                pbarTotal.UIThread(new Action(delegate ()
                {
                    pbarTotal.Value = 0;
                }));

                lblStatus.UIThread(new Action(delegate ()
                {
                    lblStatus.Text = ScanEngine.Core.cResourceManager.LoadString("51112");
                    lblStatus.Visible = true;
                    lblStatus.Enabled = true;
                }));

                // The version is cleared and then replaced with the incoming message inside a UI
                // delegate, so the link text below uses this message as the version.
                cDatabaseVersion = string.Empty;
                lblProgressValue.UIThread(new Action(delegate ()
                {
                    cDatabaseVersion = message;
                }));

                lnkLblUpdateStatus.UIThread(new Action(delegate ()
                {
                    // Updating signatures: <DB version>
                    lnkLblUpdateStatus.Text = string.Format("{0} {1}", lblStatus.Text, cDatabaseVersion);
                }));


                cGlobal.INetworkAvailable = true;
                if (!cGlobal.close)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                // The client is told that a scan started and that stop is disabled, in that order;
                // Thread.Sleep(0) yields the thread between the RPC calls.
                HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_SCAN_STARTED, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                Thread.Sleep(0);
                HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_DISABLE_STOP_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                Thread.Sleep(0);
                HomeClient.RpcSetProgress_(0, 22, ScanEngine.Core.cResourceManager.LoadString("51112"), message, string.Empty, 0, 0, 0);


            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }

        }

        private void oUpdator_OnCompleteCallBack(string completeMsg, bool status, bool cancelScanner)
        {
            try
            {
                // Blocks the calling thread, polling every 200 ms, until the updater is no longer
                // paused, so completion is never reported mid-pause.
                while (oUpdator.Pause)
                {
                    System.Threading.Thread.Sleep(200);
                }

                cGlobal.INetworkAvailable = false;

                oMainForm.StopTrayAnimation();

                cTabUpdateSettings.UIThread(new Action(delegate ()
                {
                    cTabUpdateSettings.Visible = false;
                }));

                // Drops the updater's progress-class reference when the update finishes.
                oUpdator.oUpdateProgressClass = null;
                // A cancelled run or a tray-minimized window skips the completion message and the
                // RPC calls; only control re-enabling and the flag below still happen.
                if (!cancelScanner && !oMainForm.minimizedToTray)
                {

                    if (cGlobal.close == false)
                    {
                        // The completion text replaces the status label only when no follow-up
                        // scan will take over the screen and the user did not stop the update.
                        if (StartScanAfterUpdate == false || cGlobal.DATABASE_VERSION == 0)
                        {
                            if (oUpdator.Stop == false)
                            {
                                this.UIThread(new Action(delegate()
                                                                {
                                                                    lblStatus.Text = string.Empty;
                                                                    lnkLblUpdateStatus.Visible = true;
                                                                    lnkLblUpdateStatus.Text = completeMsg;
                                                                    lnkLblUpdateStatus.Enabled = true;
                                                                    lblStatus.Visible = false;
                                                                    cTabUpdateSettings.Visible = true;
                                                                }));
                            }
                        }
                    }

                    // HomeClient first gets the completion message, then after a one-second pause
                    // the RPC_STATE_DB_UPDATE_FAILED state.
                    HomeClient.RpcSetProgress_(0, 22, completeMsg, string.Empty, string.Empty, 0, 0, 0);
                    System.Threading.Thread.Sleep(1000);
                    HomeClient.RpcSetStateInfo_(0, HomeClient.RPC_STATES.RPC_STATE_DB_UPDATE_FAILED, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
                // Controls disabled for the update, either by the main form or by a manual check,
                // are enabled again here.
                if (oMainForm.DiableControlsForUpdate || m_chkForAppUpdate)
                    oMainForm.DiableEnableControls(false, 5);

                ShowUpateMSG = true;
            }

            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Runs on the bgwUpdate worker thread; sender is its DoWork arguments. Returns true
        /// whenever no exception occurs, whether or not an update was found, and bgwUpdate_DoWork
        /// ignores the result.
        /// </summary>
        public bool UpdateSignatures(DoWorkEventArgs sender)
        {
            bool status = false;
            try
            {
                SetWizardState(eWizardState.CheckUpdates);

                // Clears any earlier stop request before a new check.
                oUpdator.Stop = false;
                cTabUpdateSettings.UIThread(new Action(delegate ()
                {
                }));

                cTabMainSettings.UIThread(new Action(delegate ()
                {
                    cTabMainSettings.Visible = true;
                    cTabMainSettings.TabVisible = true;
                }));

                // Update section
                cEnums.eUpdateStatus update = cEnums.eUpdateStatus.None;

                if (sender.Argument != null)
                {
                    // A product enum argument selects the product-specific check; the value
                    // round-trips through ToString and Enum.Parse unchanged. Any other or null
                    // argument uses the general check.
                    if (sender.Argument is cEnums.ePBProducts)
                    {
                        cEnums.ePBProducts ProdType = (cEnums.ePBProducts)Enum.Parse(typeof(cEnums.ePBProducts), sender.Argument.ToString());
                        update = oUpdator.CheckForUpdateForPB(true, ProdType);
                    }
                    else
                    {
                        update = oUpdator.CheckForUpdate();
                    }
                }
                else
                {
                    update = oUpdator.CheckForUpdate();
                }

                // Both browser-type results need confirmation; silent mode counts as Yes without
                // showing a dialog.
                if (update == cEnums.eUpdateStatus.NewAppUpDateOpenBrowser || update == cEnums.eUpdateStatus.NewAppUpDateOpenBrowserMandatory)
                {
                    DialogResult eUserMsgSel = DialogResult.No;

                    if (!cGlobal.bSilentMode)
                    {
                        oMainForm.ShowWindow();
                        this.UIThread(new Action(delegate ()
                        {
                            // The dialog runs on the UI thread, and its answer is written back to
                            // eUserMsgSel from inside the delegate.
                            eUserMsgSel = MessageBox.Show(this.ParentWebInterfaceToForm(), cResourceManager.LoadString("51143"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo);
                        }));
                    }
                    else
                    {
                        eUserMsgSel = DialogResult.Yes;
                    }
                   
                    if (eUserMsgSel == DialogResult.Yes)
                    {
                        oMainForm.StartTrayAnimation();
                        SetWizardState(eWizardState.DownloadUpdates);
                        oUpdator.StartDownloadUpdates();
                    }
                    else
                    {
                        // Declining sends the completion handler with cancelScanner true, so it
                        // re-enables controls without showing a completion message or sending RPC
                        // state.
                        oUpdator_OnCompleteCallBack(string.Empty, true, true);
                    }
                }
                else if (update == cEnums.eUpdateStatus.NewUpdateAvailable || update == cEnums.eUpdateStatus.NewAppUpdateAvailable || update == cEnums.eUpdateStatus.NewAppUpdateAvailableMandatory)
                {
                    // Signature and app updates download without asking, and the tray animation
                    // runs until oUpdator_OnCompleteCallBack stops it.
                    oMainForm.StartTrayAnimation();
                    SetWizardState(eWizardState.DownloadUpdates);
                    oUpdator.StartDownloadUpdates();
                }
                else if (update == cEnums.eUpdateStatus.UptoDate && m_chkForAppUpdate)
                {
                    this.UIThread(new Action(delegate ()
                                                    {
                                                        MessageBox.Show(this, cResourceManager.LoadString("51248"), cGlobal.GetProductNameFromDesc(),
                                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }));
                }
                status = true;
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Exception ={0}; Message={1}", this, ex.Message));
                status = false;
            }
            return status;
        }
    }
}
