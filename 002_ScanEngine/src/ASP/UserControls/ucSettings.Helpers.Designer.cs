using System;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System.Collections.Generic;
using ASP.Properties;
using System.Drawing;
using System.Security.AccessControl;

namespace ASP.UserControls
{
    public partial class ucSettings : UserControl
    {
        public enum TASK_TRIGGER_TYPE
        {
            TASK_TIME_TRIGGER_ONCE,
            TASK_TIME_TRIGGER_DAILY,
            TASK_TIME_TRIGGER_WEEKLY,
            TASK_TIME_TRIGGER_MONTHLYDATE,
            TASK_TIME_TRIGGER_MONTHLYDOW,
            TASK_EVENT_TRIGGER_ON_IDLE,
            TASK_EVENT_TRIGGER_AT_SYSTEMSTART,
            TASK_EVENT_TRIGGER_AT_LOGON,
            TASK_EVENT_TRIGGER_AT_NEVER
        }

        public enum eIPMScheduleStatus
        {
            Create,
            Delete,
            Enable,
            Disable,
            Exit,
            Show,
            Generate_UID
        }

        public enum eWizardState
        {
            CheckUpdates,
            DownloadUpdates,
            InstallUpdates
        }

        private void AddCustomScanListItem(KeyValuePair<string, int> item)
        {
            clbMainList.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private bool AddAppItem(string name)
        {
            lstScanPath.Add(new KeyValuePair<string, int>(name, 1));
            return true;
        }

        private void AddCustomScanItem(KeyValuePair<string, int> item)
        {
            cGlobal.oCustomScanOptions.CustomScanItems.Add(new KeyValuePair<string, int>(item.Key, item.Value));
            clbMainList.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private bool WriteLogLine(string line)
        {
            m_oUtils.WriteToFile(line);
            return true;
        }

        private void ShowMainScreen()
        {
            oMainForm.ShowScreen(1, 1);
        }

        private void EnableStopButton()
        {
            cBtnUpdateStop.Enabled = true;
        }

        private void InvokeWebScript()
        {
            oMainForm.webMainWindow.Document.InvokeScript("<unreadable-1>", (object[])oMainForm.ReturnTemplateTexts());
        }

        private void ResetCustomBarMinimum()
        {
            pbarTotal.Minimum = 0;
        }

        private void DisableUpdateButton()
        {
            cBtnDownloadUpdateNow.Enabled = false;
        }

        private void StartCustomBarMarquee()
        {
            pbarTotal.Style = ProgressBarStyle.Marquee;
            pbarTotal.Step = 10;
            pbarTotal.Maximum = 0;
            pbarTotal.Maximum = 100;
        }

        private void HideFileScanProgress()
        {
            pbarCurrent.Visible = false;
        }

        private void ClearEngineUpdateStatus()
        {
            lblProgressValue.Text = string.Empty;
        }

        private void EnableUpdateButton()
        {
            cBtnDownloadUpdateNow.Enabled = true;
        }

        private void ResetCustomBar()
        {
            pbarTotal.Maximum = 0;
            pbarTotal.Minimum = 0;
            pbarTotal.Style = ProgressBarStyle.Continuous;
        }

        private void ResetFileScanProgress()
        {
            pbarCurrent.Maximum = 0;
            pbarCurrent.Maximum = 0;
            pbarCurrent.Style = ProgressBarStyle.Continuous;
        }

        private void ClearEngineUpdateStatusText()
        {
            lblProgressValue.Text = string.Empty;
        }

        private void ClickUpdateSettingsTab()
        {
            cTabUpdateSettings_Click(this, null);
        }

        private void CheckUpdateSettingsTab()
        {
            cTabUpdateSettings.Checked = true;
        }

        private void SelectUpdateSettingsPage()
        {
            cTabMainSettings.SelectedIndex = 5;
        }

        private void ShowInfoMessage()
        {
            MessageBoxEx.Show(this, cResourceManager.LoadString("<unreadable-2>"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void DisableUpdateAppButton()
        {
            cBtnDownloadUpdateNow.Enabled = false;
        }

        private void SetCheckStageStatusA()
        {
            pbStep1.Image = Resources.update_2;
        }

        private void SetCheckStageStatusB()
        {
            pbStep2.Image = Resources.update_4;
        }

        private void SetCheckStageStatusC()
        {
            pbStep3.Image = Resources.update_3;
        }

        private void SetDownloadStageStatusA()
        {
            pbStep1.Image = Resources.update_1;
        }

        private void SetDownloadStageStatusB()
        {
            pbStep2.Image = Resources.update_2;
        }

        private void SetDownloadStageStatusC()
        {
            pbStep3.Image = Resources.update_3;
        }

        private void SetInstallStageStatusA()
        {
            pbStep1.Image = Resources.update_4;
        }

        private void SetInstallStageStatusB()
        {
            pbStep2.Image = Resources.update_1;
        }

        private void SetInstallStageStatusC()
        {
            pbStep3.Image = Resources.update_5;
        }

        private void AddScanListEntry(KeyValuePair<string, int> item)
        {
            clbMainList.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private void AddAppItemPair(KeyValuePair<string, int> item)
        {
            lstScanPath.Add(new KeyValuePair<string, int>(item.Key, item.Value));
        }

        private bool AddAppItemByName(string name)
        {
            lstScanPath.Add(new KeyValuePair<string, int>(name, 1));
            return true;
        }

        private void AddCheckedListItem(KeyValuePair<string, int> item)
        {
            clbMainList.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private void AddScanListItem(KeyValuePair<string, int> item)
        {
            clbMainList.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }
    }
}
