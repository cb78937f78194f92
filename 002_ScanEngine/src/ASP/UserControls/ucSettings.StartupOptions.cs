/*
 * Keeps the start-up options page of a settings control in step with scheduled tasks and the
 * start-up entry. UpdateUI checks whether the product-message task and the auto-launch entry exist
 * and ticks two boxes to match. ScheduleOption_CheckedChanged marks the page as changed.
 * TakeAction writes the boxes into cGlobal.oScanSettings, creates or removes the matching
 * schedules, and saves, with IsWinVistaOrHigher choosing between task-scheduler and XP-style
 * start-up handling.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.ServiceProcess;
using System.IO;
using ScanEngine;
using ScanEngine.Utils;
using ScanEngine.Core;

namespace ASP.UserControls
{
    public partial class ucSettings : UserControl
    {


        #region PRIVATE METHODS

        /// <summary>
        /// Passing DisplayMessage as false applies the settings silently and leaves the save
        /// button's state unchanged.
        /// </summary>
        private void TakeAction(bool DisplayMessage = true)
        {

            try {

                var _TaskScheduler = new cTaskScheduler();


                //==============================================================
                // Portal Notification / Product Messages
                
                if(chkLockComputer.Checked) {

                    // chkLockComputer drives product messages: ticked creates the IPM schedule,
                    // while unticked deletes it and then sends Exit, in that order.
                    cGlobal.oScanSettings.ProductMessages = true;
                    CreateOrUpdateIPMSchedular(eIPMScheduleStatus.Create);
                }
                else {
                    cGlobal.oScanSettings.ProductMessages = false;
                    CreateOrUpdateIPMSchedular(eIPMScheduleStatus.Delete);
                    CreateOrUpdateIPMSchedular(eIPMScheduleStatus.Exit); // close instance of IPMAlertScheduler
                }

                //==============================================================
                // Auto Launch - on system startup

                if(chkDisableOnBattery.Checked) {

                    // chkDisableOnBattery drives auto launch. Adding always goes through
                    // AddInStartupList, while removal deletes the scheduler task on version 6 and
                    // up or the XP start-up entry below it.
                    cGlobal.oScanSettings.AutoLaunch = true;
                    cGlobal.oScanSettings.AddInStartupList();
                }
                else {

                    cGlobal.oScanSettings.AutoLaunch = false;

                    if(IsWinVistaOrHigher()) {
                        _TaskScheduler.DeleteSchedule(cGlobal.StartupTaskName);

                    }
                    else {
                        cGlobal.oScanSettings.RemoveFromStartup_XP();
                    }
                }

                // Runs once after both flags are set, so a single save records both. An exception
                // earlier skips the save and the message, and the catch only logs it.
                cGlobal.oScanSettings.SaveGeneralSettings();


                _TaskScheduler = null;

                if (DisplayMessage) {

                    MessageBoxEx.Show(this, cResourceManager.LoadString("UCS_SAVE_CHANGES_MESSAGE"), cGlobal.GetProductNameFromDesc(),
                                         MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // Disabled only after the message is shown, so silent calls leave the button
                    // as it was.
                    cBtnSaveSchedule.Enabled = false;
                }

            }
            catch(Exception _Exc) {
                m_oUtils.WriteToFile(String.Format("Exception (TakeAction) in {0} :{1}", this, _Exc.Message));
            }
        }


        private void ScheduleOption_CheckedChanged(object sender, EventArgs e)
        {
            // Any change to a schedule option enables saving and sets bUpdateStartupSchedule.
            cBtnSaveSchedule.Enabled            = true;
            bUpdateStartupSchedule = true;
        }

        public bool IsWinVistaOrHigher()
        {
            // Starts as true, so if reading the version throws, the method reports Vista or higher
            // and callers take the task-scheduler path.
            bool bResult = true;
            try
            {
                OperatingSystem OS = Environment.OSVersion;
                // For example, 6.1 gives true and 5.1 gives false. The same test as cScanSettings'
                // start-up code (Major > 5), so the screen reads and deletes the entry it writes.
                bResult = OS.Version.Major >= 6;

            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cGlobalMethods::IsWinVistaOrHigher() - " + ex.Message);
            }

            return bResult;
        }

        private void UpdateUI()
        {            
            try
            {                
                //-------------------------------------------------------------
                // IP Management Notifications / New Features Alert 
                //-------------------------------------------------------------
                if (m_oUtils.IsTaskExists(cGlobal.SR_IPM_SCHEDULE_NAME_NEW))               
                    chkLockComputer.Checked = true;
                else
                    chkLockComputer.Checked = false;

                // Uses the same version test as TakeAction, so the box reflects the same store
                // that saving later writes to or deletes from.
                if (IsWinVistaOrHigher())
                {
                    if (m_oUtils.IsTaskExists(cGlobal.StartupTaskName))
                        chkDisableOnBattery.Checked = true;
                    else
                        chkDisableOnBattery.Checked = false;
                }
                else
                {
                    if (cGlobal.oScanSettings.CheckIfStartupExists_XP())
                        chkDisableOnBattery.Checked = true;
                    else
                        chkDisableOnBattery.Checked = false;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(String.Format("Exception - {0} UpdateUI - {1}", this, ex.Message));
            }
            finally
            {
                // Runs even after a failure, and runs last. Ticking the boxes above can raise
                // CheckedChanged, but loading still leaves nothing pending to save.
                cBtnSaveSchedule.Enabled = false;
            }
        }

        #endregion


        /// <summary>
        /// Releases the component container only on an explicit Dispose, not from a finalizer,
        /// before the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
