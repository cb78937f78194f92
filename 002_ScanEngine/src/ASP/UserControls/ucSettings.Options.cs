/*
 * Runs the update, proxy, scan-path and scheduling options of a WinForms settings control. The
 * stop handler and SetWizardState coordinate with the shared updater (oUpdator) and the cGlobal
 * flags and product lists. The deep, custom and quick scan handlers rebuild clbMainList from
 * cGlobal scan options or from lstScanPath, and then save the scan settings. clbMainList_ItemCheck
 * writes check changes back to those lists by index, so the lists must stay in the same order as
 * the visible items. Scheduling either registers a daily Task Scheduler task through TaskService
 * or runs an external scheduler executable with arguments built for each status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using System.Diagnostics;

using Microsoft.Win32.TaskScheduler;
using IWshRuntimeLibrary;

using cGlobal = ScanEngine.cGlobal;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Updator;
using ScanEngine.Utils;
using Action = System.Action;

namespace ASP.UserControls
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public partial class ucSettings : UserControl
    {        
        /// <summary>
        /// Stop the product updates.
        /// </summary>
        public void cBtnUpdateStop_Click(object sender, EventArgs e)
        {
            // Any exception in the stop sequence is only written to the log file, so the user sees
            // no error dialog.
            try
            {
                // The download-now button is disabled before any branch runs, and only the "No"
                // answer below enables it again.
                this.cBtnDownloadUpdateNow.UIThread(new Action(DisableUpdateButton));            

                // When no manual stop is flagged, the choice depends on overlap: queued {A,B} with
                // selected {B} gives a count of 1 and stops at once, while queued {A} with
                // selected {C} gives 0 and asks the user first.
                if (!cGlobal.boolIsManualUpdateStop)
                {
                    //--Code modified to check any selected value in other editions--
                    if (cGlobal.lstProductsForUpdate.Intersect(cGlobal.GetProductsSelectedToUpdate()).ToList().Count > 0)
                    {
                        // The queue is emptied before Stop is set, so the next intersection check
                        // finds nothing queued.
                        cGlobal.lstProductsForUpdate.Clear();
                        this.oUpdator.Stop = true;
                        
                        // The home client is told the state is scanned with exit code OK, with
                        // zeros in the other two arguments.
                        HomeClientExports.HomeClient.RpcSetStateInfo_(0u, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SCANNED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                    }
                    else
                    {
                        //Show Confirmation message while manual update is continueing
                        this.oUpdator.Pause = true;
                        
                        // The updater stays paused while this Yes/No dialog is open, and the pause
                        // is lifted after either answer.
                        if (DialogResult.Yes == MessageBoxEx.Show(this, cResourceManager.LoadString("SR_Product_Installed_Update_Stop_Inprogress"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {                            
                            // On Yes, the home client gets the same scanned/OK state report as the
                            // direct stop branch, and then the updater is told to stop.
                            HomeClientExports.HomeClient.RpcSetStateInfo_(0u, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SCANNED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                            this.oUpdator.Stop = true;
                            // Processes pending window messages before the handler returns.
                            Application.DoEvents();
                        }
                        else
                        {
                            //Enable the update button as all Manual update is completed and later product update connection stopped by user
                            cBtnDownloadUpdateNow.Enabled = true;
                            // On No, the button is enabled again and pending messages are
                            // processed, so the change shows at once.
                            Application.DoEvents();
                        }

                        // Pause is cleared after either answer. On Yes the updater is released
                        // with Stop already set.
                        this.oUpdator.Pause = false;
                    }
                }
                else
                {
                    // With a manual stop flagged, the updater is stopped without a confirmation
                    // dialog and without a state report to the home client.
                    this.oUpdator.Stop = true;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : cBtnUpdateStop_Click, Exception : {1}", this, ex.Message));
            }
        }       

        /// <summary>
        /// Set the wizard state like download, install & update
        /// </summary>
        public void SetWizardState(eWizardState oWizardState)
        {
            // Exceptions from font creation or from the UI actions are logged and not rethrown.
            try
            {
                Color clColor, SelColor;
                Font fLabelFont, fSelFont;

                clColor = Color.FromArgb(255, 239, 187);
                SelColor = Color.FromArgb(254, 204, 38);
                fLabelFont = new Font(lblFoundNewVersion.Font.Name, (float)cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
                fSelFont = new Font(lblFoundNewVersion.Font.Name, (float)cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, FontStyle.Bold, GraphicsUnit.Pixel);

                // Each known state makes nine UIThread calls: a background action and a foreground
                // action for each of the three step labels, plus one status setter for each of the
                // three step picture boxes. A value outside these three cases changes nothing on
                // screen.
                switch (oWizardState)
                {
                    // The first step is shown as current, and the download and install steps are
                    // set to their pending look.
                    case eWizardState.CheckUpdates:
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepBackson));
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepForesettings));
                        this.pbStep1.UIThread(new Action(SetCheckStageStatusA));                        
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepBackcolorettings));
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepForeson));                        
                        this.pbStep2.UIThread(new Action(SetCheckStageStatusB));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepForesettings));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepBacksettings));                        
                        this.pbStep3.UIThread(new Action(SetCheckStageStatusC));
                        break;

                    // The install label gets the same two actions as in CheckUpdates. Only the
                    // first two steps and the picture boxes differ.
                    case eWizardState.DownloadUpdates:
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepBackyclick));
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepFordowson));                        
                        this.pbStep1.UIThread(new Action(SetDownloadStageStatusA));
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepBackcolorettingsdone));
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepForedisethewizard));                        
                        this.pbStep2.UIThread(new Action(SetDownloadStageStatusB));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepForesettings));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepBacksettings));                        
                        this.pbStep3.UIThread(new Action(SetDownloadStageStatusC));
                        break;

                    // All three labels and all three picture boxes get actions specific to the
                    // install stage.
                    case eWizardState.InstallUpdates:
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepBacksettings));
                        this.lblFoundNewVersion.UIThread(new Action(ActionlblCheckUpdateStepForesettings));                        
                        this.pbStep1.UIThread(new Action(SetInstallStageStatusA));
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepBacksettings));
                        this.lblDownloading.UIThread(new Action(ActionlblDownloadStepFordisethew));                        
                        this.pbStep2.UIThread(new Action(SetInstallStageStatusB));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepFordisethew));
                        this.lblPleaseWait.UIThread(new Action(ActionlblInstallStepBackcolorettingsdone));                        
                        this.pbStep3.UIThread(new Action(SetInstallStageStatusC));
                        break;
                }

                // Pending messages are processed only when no manual stop is flagged.
                if (!cGlobal.boolIsManualUpdateStop)
                {
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : SetWizardState, Exception : {1}", this, ex.Message));
            }
        }
        
        /// <summary>
        /// Saves the auto-update checkbox, then applies the proxy settings, which may show their
        /// own validation or result dialogs.
        /// </summary>
        private void cBtnApplyUpdates_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox value is copied to the settings object before saving, because the
                // save reads AutoUpdate back.
                cGlobal.oScanSettings.AutoUpdate = chkCheckUpdatesOnStart.Checked;

                // Convert.ToInt32 on a bool gives 1 for true and 0 for false. That number is what
                // SaveUpdateSettings receives.
                cGlobal.oScanSettings.SaveUpdateSettings(Convert.ToInt32(cGlobal.oScanSettings.AutoUpdate));
                                
                // The main form control is enabled only when auto-update is on. Turning it off
                // does not disable that control here.
                if (cGlobal.oScanSettings.AutoUpdate)
                {
                    this.oMainForm.EABXbLVJZT.Enabled = true;
                }

                // Internet settings are applied even when auto-update is off, so proxy validation
                // can still block with a dialog after the update flag has been saved.
                ApplyInternetSettings();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : chkAutoUpdate_CheckedChanged, Exception : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Apply the internet settings based on the selection
        /// </summary>
        public void ApplyInternetSettings()
        {
            try
            {
                // rbNotifyOnly supplies the proxy flag and rbDownloadInstall supplies the
                // direct-connection flag. Both flags are passed to SetInternetSettings.
                bool UseProxy               = rbNotifyOnly.Checked;
                bool UseDirectInternet      = rbDownloadInstall.Checked;
                string IPAddress            = Convert.ToString(txtProxyServer.Text.Trim());
                int PortNumber              = 0;                
                // TryParse leaves PortNumber at 0 for empty or non-numeric text, such as "abc".
                // The port check below then rejects it.
                Int32.TryParse(txtProxyPort.Text.Trim(), out PortNumber);
                bool bAuthenticate          = chkAuthenticate.Checked;
                string Username             = txtUsername.Text.Trim();
                string Password             = txtPassword.Text.Trim();

                #region Valid User Input Check
                // Proxy fields are checked only when the direct-connection option is not selected.
                // With direct connection, the typed values are passed on unchecked.
                if (!UseDirectInternet)
                {
                    //Check IP address
                    string[] strIPTokens = IPAddress.Split('.');
                    
                    if(strIPTokens.Length != 4)
                    {
                        MessageBoxEx.Show(this, cResourceManager.LoadString("SR_18127"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    
                    foreach (string strIP in strIPTokens)
                    {
                        // Each part only has to parse as a number through isNumeric, so a part
                        // such as "300" is accepted.
                        if (!isNumeric(strIP))
                        {
                            MessageBoxEx.Show(this, cResourceManager.LoadString("SR_18127"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    //Check portnumber
                    if (PortNumber == 0)
                    {
                        // Only a port of exactly 0 is rejected here, which covers both a typed
                        // zero and text that failed to parse.
                        MessageBoxEx.Show(this, cResourceManager.LoadString("SR_Provide_Valid_Port_Num"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //Check Authenication
                    if (bAuthenticate)
                    {
                        // Both values were trimmed above, so a username or password made only of
                        // spaces counts as empty and is rejected.
                        if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
                        {
                            MessageBoxEx.Show(cResourceManager.LoadString("SR_18128"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                }
            }

                #endregion

                // Each failed check returns before this call, so invalid input is never saved.
                // SetInternetSettings' boolean result chooses between the success and failure
                // messages.
                if (cGlobal.oScanSettings.SetInternetSettings(UseProxy, UseDirectInternet, IPAddress, PortNumber, bAuthenticate, Username, Password))
                {
                    MessageBoxEx.Show(this, cResourceManager.LoadString("SR_18129"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBoxEx.Show(cResourceManager.LoadString("SR_18130"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The log entry uses the control's Name property instead of its ToString form.
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : ApplyInternetSettings, Exception : {1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// To Check variable is numeric or not
        /// </summary>
        public bool isNumeric(string val)
        {
            // The result variable is only needed as TryParse's out target. Just the success flag
            // is returned.
            double Result;
            // Parsing uses the current culture. "12" gives true, while "" and "abc" give false.
            return double.TryParse(val, out Result);
        }

        /// <summary>
        /// Set the Saved internet Settings Tab
        /// </summary>
        public void SetInternetSettingsTab()
        {
            try
            {
                // Loads the saved values into oScanSettings first, because every property read
                // below depends on it.
                cGlobal.oScanSettings.GetInternetSettings();

                if (cGlobal.oScanSettings.UseProxy)
                {
                    // Inside this branch UseProxy is true, so the chained assignment checks the
                    // proxy option and enables the proxy panel.
                    rbNotifyOnly.Checked = pnlProxy.Enabled = cGlobal.oScanSettings.UseProxy;

                    // The server, port and credential boxes are filled only when IE auto-detection
                    // is off. Otherwise they keep whatever text they already hold.
                    if (!cGlobal.oScanSettings.AutoDetectIESettings)
                    {
                        txtProxyServer.Enabled = txtProxyPort.Enabled = true;
                        txtProxyServer.Text = cGlobal.oScanSettings.IPAddress;
                        txtProxyPort.Text = cGlobal.oScanSettings.Port.ToString();

                        if (cGlobal.oScanSettings.UseAuthenication)
                        {
                            txtUsername.Enabled = txtPassword.Enabled = true;
                            chkAuthenticate.Checked = cGlobal.oScanSettings.UseAuthenication;
                            txtUsername.Text = cGlobal.oScanSettings.UserName;
                            txtPassword.Text = cGlobal.oScanSettings.Passoword;
                        }
                        else
                        {
                            // The chained assignment sets all three to false: the checkbox is
                            // unchecked and both credential boxes are disabled.
                            chkAuthenticate.Checked = txtUsername.Enabled = txtPassword.Enabled = false;
                        }
                    }
                }
                else
                {                    
                    // Without a proxy, the panel is disabled and the direct-connection option is
                    // checked.
                    pnlProxy.Enabled = false;
                    rbDownloadInstall.Checked = true;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : SetInternetSettingsTab, Exception : {1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Enable the proxy settings
        /// </summary>
        private void rbNotifyOnly_Click(object sender, EventArgs e)
        {
            // The panel is enabled first. The authentication handler is then reused, so the
            // credential boxes follow the checkbox's current state.
            pnlProxy.Enabled = true;
            chkAuthenticate_Click(sender, e);
        }

        /// <summary>
        /// Enable the proxy authentication settings
        /// </summary>
        private void chkAuthenticate_Click(object sender, EventArgs e)
        {
            // Username and password are editable exactly while authentication is checked.
            txtUsername.Enabled = txtPassword.Enabled = chkAuthenticate.Checked;
        }

        /// <summary>
        /// Enable/disable the proxy settings
        /// </summary>
        private void rbDownloadInstall_Click(object sender, EventArgs e)
        {
            // The proxy panel is enabled only while the direct-connection option is not checked.
            pnlProxy.Enabled = !rbDownloadInstall.Checked;
        }

        /// <summary>
        /// To select deep scan scan types
        /// </summary>
        public void rbDeepScan_Click(object sender, EventArgs e)
        {
            try
            {                
                // Deep scan shows the advanced-settings button and hides the other two buttons.
                // Custom scan does the reverse.
                cMulRes3BtnAdvancedSettings.Visible = true;
                cMultiResButton3.Visible = cMultiResButton2.Visible = false;
                pnlSpyware.Visible = true;

                //Enable the extensions based on the selection
                chkAutorun.Checked =  chkExcFiles.Checked = chkExcFolder.Checked = chkIncludeExtns.Checked = chkSubFolder.Checked = true;

                //Enable the scan path
                clbMainList.Items.Clear();
                
                //Read cpath config to load the drivers
                cGlobal.oScanSettings.GetScanPathList(cEnums.eScanType.DeepScan);
                
                //User Scan path will be there
                if (cGlobal.oCustomScanOptions.CustomScanItems.Count > 0)
                {
                    // Custom items become list entries, checked when their value is above 0.
                    // lstScanPath is rebuilt from the same items as 1/0 in the same order, so the
                    // index used by clbMainList_ItemCheck matches.
                    cGlobal.oCustomScanOptions.CustomScanItems.ForEach(kvp => clbMainList.Items.Add(kvp.Key, kvp.Value > 0 ? true : false));
                    lstScanPath.Clear();
                    cGlobal.oCustomScanOptions.CustomScanItems.ForEach(kvp => lstScanPath.Add(new KeyValuePair<string, int>(kvp.Key, kvp.Value > 0 ? 1 : 0)));
                }
                else    //Default configured scan path will be added
                {
                    // Drives are added only when lstScanPath is empty, so a list kept from an
                    // earlier call keeps the user's check states.
                    if (lstScanPath.Count == 0)
                    {
                        //System Drives available in the system
                        m_oUtils.GetSystemDrives().All(strLocalDrive =>
                        {
                            // Each drive letter from GetSystemDrives becomes a root path such as
                            // "C:\" with value 1, so it is checked. The lambda always returns
                            // true, so All visits every drive.
                            lstScanPath.Add(new KeyValuePair<string, int>(strLocalDrive + @":\", 1));
                            return true;
                        });
                    }

                    // The visible list is filled from lstScanPath in order, with entries of value
                    // 1 checked.
                    lstScanPath.ForEach(kvp => clbMainList.Items.Add(kvp.Key, kvp.Value > 0 ?true:false));
                }

                //save the settings
                SaveScanSettings();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : rbDeepScan_Click, Exception : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// To select custom scan scan types
        /// </summary>
        public void rbCustomScan_Click(object sender, EventArgs e)
        {
            try
            {
                // The radio is checked here, so calling this method directly also leaves the
                // custom option selected.
                rbCustomScan.Checked = true;
                cMulRes3BtnAdvancedSettings.Visible = false;
                cMultiResButton3.Visible = true;
                cMultiResButton2.Visible = true;
                pnlSpyware.Visible = true;

                clbMainList.Items.Clear();

                //Read cpath config to load the drivers
                cGlobal.oScanSettings.GetScanPathList(cEnums.eScanType.CustomScan);

                // Saved custom items are shown with their check states. Unlike deep scan,
                // lstScanPath is not touched here.
                if (cGlobal.oCustomScanOptions.CustomScanItems.Count > 0)
                {
                    cGlobal.oCustomScanOptions.CustomScanItems.ForEach(kvp => clbMainList.Items.Add(kvp.Key, kvp.Value > 0 ? true : false));
                }
                else
                {
                    // SystemDrive is normally like "C:", so adding a backslash gives the checked
                    // entry "C:\".
                    clbMainList.Items.Add(Environment.GetEnvironmentVariable("SystemDrive") + @"\", true);
                }

                //save the settings
                SaveScanSettings();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : rbCustomScan_Click, Exception : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// To select quick scan scan types
        /// </summary>
        public void rbQuickScan_Click(object sender, EventArgs e)
        {
            try
            {
                //Enable the extensions based on the selection
                chkAutorun.Checked = chkExcFiles.Checked = chkExcFolder.Checked = chkIncludeExtns.Checked = chkSubFolder.Checked = true;
                
                // Quick scan hides the spyware panel and always lists only the system drive root,
                // checked.
                pnlSpyware.Visible = false;

                clbMainList.Items.Clear();

                // Neither the custom items nor lstScanPath change here, so clbMainList_ItemCheck
                // updates neither list while this type is selected.
                clbMainList.Items.Add(Environment.GetEnvironmentVariable("SystemDrive") + @"\", true);
                
                //save the settings
                SaveScanSettings();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : rbQuickScan_Click, Exception : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// To Enable the excluded folder add button
        /// </summary>
        private void lvwExcFolders_ItemSelectionChanged(object sender, EventArgs e)
        {
            // Any selection change enables the add-folder button, and nothing here disables it
            // again.
            btnExcAddFolder.Enabled = true;
        }

        /// <summary>
        /// To open help window
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selection changed
        /// </summary>
        private void ScheduleSetting_Changed(object sender, EventArgs e)
        {
            // Schedule edits share the date handler, so all of them mark the schedule as changed
            // in the same way.
            dtpMonthlyScanDate_ValueChanged(sender, e);
        }

        /// <summary>
        /// Selection changed
        /// </summary>
        private void dtpMonthlyScanDate_ValueChanged(object sender, EventArgs e)
        {
            // Enables saving and sets bUpdateSchedule, so the schedule is known to need rewriting.
            cBtnSaveSchedule.Enabled = true;
            bUpdateSchedule = true;
        }

        /// <summary>
        /// To Enable the excluded items add & delete buttons
        /// </summary>
        private void clbExclusions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Any check change enables the add, remove and delete buttons at once.
            cBtnExcAddFile.Enabled = cBtnExcRemove.Enabled = cBtnExcDelete.Enabled = true;
        }

        /// <summary>
        /// To update the checked state of the selected scan path
        /// </summary>
        private void clbMainList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // An index outside the list bounds throws, and the exception is only logged.
            try
            {
                // Nothing is recorded unless an item is selected. The stored key is the selected
                // item's text in lower case.
                if (clbMainList.SelectedItem != null)
                {
                    // ItemCheck fires before the check state changes, so e.NewValue is used.
                    // Convert.ToInt32 gives Unchecked 0, Checked 1 and Indeterminate 2.
                    if(rbCustomScan.Checked)
                    cGlobal.oCustomScanOptions.CustomScanItems[e.Index] = new KeyValuePair<string, int>(clbMainList.SelectedItem.ToString().ToLower(), Convert.ToInt32(e.NewValue));
                    // Deep scan writes into lstScanPath at the same index, which relies on the
                    // order set up in rbDeepScan_Click.
                    if(rbDeepScan.Checked)
                    lstScanPath[e.Index] = new KeyValuePair<string, int>(clbMainList.SelectedItem.ToString().ToLower(), Convert.ToInt32(e.NewValue));
                }
            }
            catch (Exception ex)
            {
                // The log entry uses a different method name from this handler.
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : clbScanDrives_ItemCheck, Exception : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Set and create/updae the periodic scan schedular
        /// </summary>
        public void SetIPMSchedular()
        {
            ////To check scheduler service running
            if (cTaskScheduler.GetSchedulerServiceStatus() != System.ServiceProcess.ServiceControllerStatus.Running)
            {
                //To start the scheduler service
                if (!StartService(cGlobal.SR_TASKSCHEDULER, 500))
                {
                    // If the Task Scheduler service is not running and cannot be started, the
                    // method returns with no task registered and no message shown.
                    return;
                }
            }

            #region Intiailalize Task Schedular

            // The service object is created outside the try block, so the finally block below can
            // dispose it on every path through the try.
            TaskService ts = new TaskService();
            string strScheduleName = string.Empty;

            #endregion

            #region Create/Update Scheduler

            try
            {
                strScheduleName = cGlobal.SR_IPM_SCHEDULE_NAME;
                
                // The date part comes from dtpScheduleDate, and the hour, minute and second come
                // from dtpScheduleTime.
                DateTime myDate = new DateTime(dtpScheduleDate.Value.Year, dtpScheduleDate.Value.Month, dtpScheduleDate.Value.Day, dtpScheduleTime.Value.Hour, dtpScheduleTime.Value.Minute, dtpScheduleTime.Value.Second);
                               
                #region "New Task"

                // Create a new task definition and assign properties
                TaskDefinition td = ts.NewTask();

                ////Name of the current logged in user
                td.RegistrationInfo.Author = System.Environment.UserName;

                ////Schedule Description
                td.RegistrationInfo.Description = strScheduleName;

                ////set the logged user to interactive mode for the execution
                td.Principal.LogonType = TaskLogonType.InteractiveToken;

                #region Set Triggers
                // The static timePicker is set to twelve hours from now, and the trigger asks for
                // a daily schedule only. Both are read through the cTaskScheduler type.
                cTaskScheduler taskObj = new cTaskScheduler();                
                cTaskScheduler.timePicker = DateTime.Now.AddHours(12);
                cTaskScheduler.TriggerSettings trigger = new cTaskScheduler.TriggerSettings();
                trigger.b_Daily = true;
                trigger.b_Weekly = false;
                trigger.b_Once = false;
                trigger.b_NoTask = false;
                
                //Check duplicate for schedule
                if (IsSchedTimeFuture(myDate))
                {
                    // A task is built only when IsSchedTimeFuture accepts the combined date.
                    // Otherwise the method returns with nothing registered.
                    td.Principal.LogonType = TaskLogonType.InteractiveToken;
                    
                    //Create schedule.
                    if (Environment.OSVersion.Version.Major > 5)
                    {
                        // OS major versions above 5 are Windows Vista and later. Only there is the
                        // task asked to run with highest privileges.
                        td.Principal.RunLevel = TaskRunLevel.Highest;
                    }
                    // CreateSchedule receives the trigger and task definition by reference. The
                    // action is added and the task registered only when it returns true.
                    if (taskObj.CreateSchedule(ref trigger, ref td, true))
                    {
                        // Create an action that will launch our process whenever the trigger fires
                        //Get the exe that need to launch as sub process
                        string strExePath = cGlobal.GetAsulaunchExecutableFilePath();

                        //Get the command line arguments to launch the exe
                        string strCmdLineArgs = "-i";

                        ////Create the Schedule action
                        td.Actions.Add(new ExecAction(strExePath, strCmdLineArgs, null));
                        
                        //// Register the task in the root directory
                        string sName = strScheduleName;
                        // Encoding to UTF-16 bytes and decoding them back gives the same text as
                        // sName, so the task is registered under the schedule name.
                        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(sName.ToCharArray());
                        string strBase64Name = System.Text.Encoding.Unicode.GetString(bytes);

                        // Registers the task in the scheduler's root folder under that name.
                        ts.RootFolder.RegisterTaskDefinition(strBase64Name, td);
                        // bSchedularTaskUpdated is set only after registration succeeds.
                        bSchedularTaskUpdated = true;
                        Microsoft.Win32.TaskScheduler.Task task = ts.RootFolder.Tasks[strScheduleName];
                        
                    }
                }
                #endregion

                #endregion

                // The finally block still disposes the task service after this return.
                return;
            }
            catch (Exception ex)
            {
                // Failures are logged and end the method quietly, and the finally block still
                // disposes the task service.
                m_oUtils.WriteToFile(string.Format("Class : {0}, Method : SetIPMSchedular, Exception : {1}", this, ex.Message));
                return;
            }
            finally
            {
                //Dispose the instance of taskservice
                ts.Dispose();
                // ts is set to null after disposal.
                ts = null;
            }
            #endregion            
        }

        /// <summary>
        /// To Create/Update/Delete IPM Schedular Task.
        /// </summary>
        public void CreateOrUpdateIPMSchedular(eIPMScheduleStatus eUpdateSchedule)
        {
            try
            {
                // Create is skipped when product messages are turned off. Every other status runs
                // regardless of that setting.
                if(eUpdateSchedule == eIPMScheduleStatus.Create && cGlobal.oScanSettings.ProductMessages == false)
                {
                    return;
                }

                // Stays empty if the status matches no case, and the executable is then started
                // with no arguments.
                string strArguments = string.Empty;

                //Process to execute the schedule program.
                Process p = new Process();
                ProcessStartInfo start = new ProcessStartInfo();
                

                switch (eUpdateSchedule)
                {
                    case eIPMScheduleStatus.Create:
                        // The registration key is appended only for a registered, unexpired copy,
                        // and it passes through EscapeArgument. Otherwise the same arguments are
                        // sent without -key.
                        if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                        {
                            //Frame arguments for session info
                            strArguments = string.Format("-i on -s {0} -c {1} -n \"{2}\" -v \"{3}\" -lc \"{4}\" -ui \"{5}\" -isky -key \"{6}\"",
                                cGlobal.GetInstallationType(), 21600, cGlobal.SR_IPM_SCHEDULE_NAME_NEW, cGlobal.GetApplicationVersion(), cGlobal.oScanSettings.LanguageCode, cGlobal.m_UserID, EscapeArgument(cGlobal.cRegDetails.Key));
                        }
                        else
                        {
                            //Frame arguments for session info
                            strArguments = string.Format("-i on -s {0} -c {1} -n \"{2}\" -v \"{3}\" -lc \"{4}\" -ui \"{5}\" -isky",
                                cGlobal.GetInstallationType(), 21600, cGlobal.SR_IPM_SCHEDULE_NAME_NEW, cGlobal.GetApplicationVersion(), cGlobal.oScanSettings.LanguageCode, cGlobal.m_UserID);
                        }
                        // Create also passes -c with 21600 and -n with the new schedule name.
                        break;

                    // Show uses the same session arguments as Create, but without -c and -n.
                    case eIPMScheduleStatus.Show:
                        if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                        {
                            //Frame arguments for session info
                            strArguments = string.Format("-i on -s {0} -v \"{1}\" -lc \"{2}\" -ui \"{3}\" -isky -key \"{4}\"",
                                cGlobal.GetInstallationType(), cGlobal.GetApplicationVersion(), cGlobal.oScanSettings.LanguageCode, cGlobal.m_UserID, EscapeArgument(cGlobal.cRegDetails.Key));
                        }
                        else
                        {
                            //Frame arguments for session info
                            strArguments = string.Format("-i on -s {0} -v \"{1}\" -lc \"{2}\" -ui \"{3}\" -isky",
                                cGlobal.GetInstallationType(), cGlobal.GetApplicationVersion(), cGlobal.oScanSettings.LanguageCode, cGlobal.m_UserID);
                        }
                        break;

                    // Delete, Enable, Disable and Exit each pass a fixed argument string.
                    case eIPMScheduleStatus.Delete:
                        //frame arguments for delete
                        strArguments = "-d off";
                        break;

                    case eIPMScheduleStatus.Enable:
                        //frame arguments for enable
                        strArguments = "-i on";
                        break;

                    case eIPMScheduleStatus.Disable:
                        //frame arguments for disable
                        strArguments = "-i off";
                        break;

                    case eIPMScheduleStatus.Exit:
                        //Framse arguments for exit
                        strArguments = "-g";
                        break;

                    // The UID request names ipm.ini in the application data path, quoted so that
                    // spaces in the path survive.
                    case eIPMScheduleStatus.Generate_UID:
                        //File name for ipm.ini
                        string filename = System.IO.Path.Combine(m_oUtils.getAppDataApplicationPath(), "ipm.ini");
                        //Frame arguments for uid generation
                        strArguments = string.Format("-c uid -f \"{0}\"", filename);
                        break;
                }

                
                //Start process.
                start.FileName = cGlobal.GetSchedulerExecutableFilePath();
                // The arguments chosen above are passed, and the window is hidden.
                start.Arguments = strArguments;
                start.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo = start;

                p.Start();
                // Blocks the calling thread until the scheduler executable exits.
                p.WaitForExit();
                                
                strArguments = null;
                
                //Dispose the instance of process
                p = null;
                start = null;
            }
            catch (Exception ex)
            {
                // The log entry includes the requested status, so failures can be traced to a
                // specific operation.
                m_oUtils.WriteToFile(string.Format("Method : CreateOrUpdateIPMSchedular, Schedule Status : {0}, Exception : {1}", eUpdateSchedule.ToString(), ex.Message));
            }
        }

        /// <summary>
        /// Escape the quotes of a value placed inside a quoted command line argument
        /// </summary>
        private static string EscapeArgument(string value)
        {
            // Null becomes an empty string, and each double quote is prefixed with a backslash.
            // For example, ab"c becomes ab\"c, so the value can sit inside the quoted -key
            // argument.
            return (value ?? string.Empty).Replace("\"", "\\\"");
        }
    }
}
