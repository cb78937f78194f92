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
            DijandSW0L.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private bool AddAppItem(string name)
        {
            neJ2u6wuFq.Add(new KeyValuePair<string, int>(name, 1));
            return true;
        }

        private void AddCustomScanItem(KeyValuePair<string, int> item)
        {
            cGlobal.oEditScanSettings.CustomScanItems.Add(new KeyValuePair<string, int>(item.Key, item.Value));
            DijandSW0L.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private bool WriteLogLine(string line)
        {
            dj62LEkGdk.WriteToFile(line);
            return true;
        }

        private void ShowMainScreen()
        {
            hdb2AJmXjF.ShowScreen(1, 1);
        }

        private void EnableStopButton()
        {
            iws2WU9Xlj.Enabled = true;
        }

        private void InvokeWebScript()
        {
            hdb2AJmXjF.webMainWindow.Document.InvokeScript("<unreadable-1>", (object[])hdb2AJmXjF.GetScriptArguments());
        }

        private void ResetCustomBarMinimum()
        {
            gtPah9sNKQ.Minimum = 0;
        }

        private void DisableUpdateButton()
        {
            NBwaAr2Mq7.Enabled = false;
        }

        private void StartCustomBarMarquee()
        {
            gtPah9sNKQ.Style = ProgressBarStyle.Marquee;
            gtPah9sNKQ.Step = 10;
            gtPah9sNKQ.Maximum = 0;
            gtPah9sNKQ.Maximum = 100;
        }

        private void HideFileScanProgress()
        {
            urr2zuriIh.Visible = false;
        }

        private void ClearEngineUpdateStatus()
        {
            D0AawZYLmO.Text = string.Empty;
        }

        private void EnableUpdateButton()
        {
            NBwaAr2Mq7.Enabled = true;
        }

        private void ResetCustomBar()
        {
            gtPah9sNKQ.Maximum = 0;
            gtPah9sNKQ.Minimum = 0;
            gtPah9sNKQ.Style = ProgressBarStyle.Continuous;
        }

        private void ResetFileScanProgress()
        {
            urr2zuriIh.Maximum = 0;
            urr2zuriIh.Maximum = 0;
            urr2zuriIh.Style = ProgressBarStyle.Continuous;
        }

        private void ClearEngineUpdateStatusText()
        {
            D0AawZYLmO.Text = string.Empty;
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
            NBwaAr2Mq7.Enabled = false;
        }

        private void SetCheckStageStatusA()
        {
            gigayteOt2.Image = Resources.update_2;
        }

        private void SetCheckStageStatusB()
        {
            MW3aCju9uf.Image = Resources.update_4;
        }

        private void SetCheckStageStatusC()
        {
            pEJajWVl3e.Image = Resources.update_3;
        }

        private void SetDownloadStageStatusA()
        {
            gigayteOt2.Image = Resources.update_1;
        }

        private void SetDownloadStageStatusB()
        {
            MW3aCju9uf.Image = Resources.update_2;
        }

        private void SetDownloadStageStatusC()
        {
            pEJajWVl3e.Image = Resources.update_3;
        }

        private void SetInstallStageStatusA()
        {
            gigayteOt2.Image = Resources.update_4;
        }

        private void SetInstallStageStatusB()
        {
            MW3aCju9uf.Image = Resources.update_1;
        }

        private void SetInstallStageStatusC()
        {
            pEJajWVl3e.Image = Resources.update_5;
        }

        private void AddScanListEntry(KeyValuePair<string, int> item)
        {
            DijandSW0L.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private void AddAppItemPair(KeyValuePair<string, int> item)
        {
            neJ2u6wuFq.Add(new KeyValuePair<string, int>(item.Key, item.Value));
        }

        private bool AddAppItemByName(string name)
        {
            neJ2u6wuFq.Add(new KeyValuePair<string, int>(name, 1));
            return true;
        }

        private void AddCheckedListItem(KeyValuePair<string, int> item)
        {
            DijandSW0L.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }

        private void AddScanListItem(KeyValuePair<string, int> item)
        {
            DijandSW0L.Items.Add(item.Key, Convert.ToBoolean(item.Value));
        }
    }
}
