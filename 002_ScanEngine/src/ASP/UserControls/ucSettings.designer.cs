namespace ASP.UserControls
{
    using ASP;
    using ScanEngine;
    using ScanEngine.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.VisualStyles;
    using System.Xml.Serialization;

    public partial class ucSettings : UserControl
    {
        public void LoadStrings()
        {
            this.cTabCustomScan.Text = cResourceManager.LoadString("strSettingCustomScan");
            this.chkDesktop.Text = cResourceManager.LoadString("strSettingScanCookies");
            this.chkRunInBackground.Text = cResourceManager.LoadString("strSettingScanFileSystem");
            this.chkStartup.Text = cResourceManager.LoadString("strSettingScanMemory");
            this.chkSystem.Text = cResourceManager.LoadString("strSettingScanRegistry");
            this.rbQuickScan.Text = cResourceManager.LoadString("strSettingScanQuickScan");
            this.rbCustomScan.Text = cResourceManager.LoadString("strSettingScanCustomScan");
            this.rbDeepScan.Text = cResourceManager.LoadString("strSettingDeepScan");
            this.chkStartMenu.Text = cResourceManager.LoadString("strSettingScanWindowsSetting");
            this.cbCPUSem.Text = cResourceManager.LoadString("strSettingScanCPUSem");
            this.cbCPUSem.Location = this.cbLimitCPUUsage.Location;
            this.cbLimitCPUUsage.Text = cResourceManager.LoadString("strSettingScanLimitCPUUsage");
            this.cBtnGetInfo.Text = cResourceManager.LoadString("strSettingScanCustomScanSelect");
            this.cBtnDefaults.Text = cResourceManager.LoadString("strSettingScanCustomScanRemove");
            this.lblDownloadSettings.Text = cResourceManager.LoadString("strSettingScanCustomScanInfo");
            this.cBtnApplyMain.Text = cResourceManager.LoadString("strSettingScanCustomScanStart");
            this.cTabGenSettings.Text = cResourceManager.LoadString("strSettingGeneralSettings");
            this.lblGeneralSettingsTitle.Text = cResourceManager.LoadString("strSettingGenTitle");
            this.cbRecScanStatistics.Text = cResourceManager.LoadString("strSettingGenRecScanStatistics");
            this.lnkCurScannerLog.Text = cResourceManager.LoadString("strMyScannerLibUser");
            this.lblUserSaltKeyNone.Text = cResourceManager.LoadString("strMyScannerLibUserNotFound");
            this.lblSkin.Text = cResourceManager.LoadString("strSettingGenExitOnClose");
            this.cbLaunchWithWindows.Text = cResourceManager.LoadString("strSettingGenLaunchWithWindows");
            this.chkShutdownAfterScan.Text = cResourceManager.LoadString("strSettingGenPreScheduleScan");
            this.chkDisableOnBattery.Text = cResourceManager.LoadString("strSettingGenCloseScannerEnd");
            this.chkHighDpi.Text = cResourceManager.LoadString("strSettingGenScanCompressed");
            this.cbUserIsAdmin.Text = cResourceManager.LoadString("strMyScannerUserIsAdmin");
            this.cTabIgnorelist.Text = cResourceManager.LoadString("strSettingIgnorelist");
            this.cbLaunchWithWindows.Text = cResourceManager.LoadString("strSettingGenLaunchWithWindows");
            this.cBtnExcAddFile.Text = cResourceManager.LoadString("strSettingIgnoreAddFile");
            this.cBtnExcRemove.Text = cResourceManager.LoadString("strSettingIgnoreAddFolder");
            this.cBtnExcDelete.Text = cResourceManager.LoadString("strMyScannerRemoveExecItem");
            this.lnkIgnorelistExport.Text = cResourceManager.LoadString("strMyScannerLibExport");
            this.cTabSchedule.Text = cResourceManager.LoadString("strSettingPlanningScan");
            this.lblScheduleHeader.Text = cResourceManager.LoadString("strSettingScheduleTitle");
            this.lblStartupOptions.Text = cResourceManager.LoadString("strSettingScheduleInfo");
            this.lblScanPlaningStart.Text = cResourceManager.LoadString("strSettingPlanStartTime");
            this.cbPlanningScan.Text = cResourceManager.LoadString("strSettingPlanning");
            this.lblPlanningDaily.Text = cResourceManager.LoadString("strSettingPlanningDaily");
            this.lblPlanningWeekly.Text = cResourceManager.LoadString("strSettingPlanningWeekly");
            this.lblPlanningMonthly.Text = cResourceManager.LoadString("strSettingPlanningMonthly");
            this.lblPlanningQuarterly.Text = cResourceManager.LoadString("strSettingSchedulePlanningQuarterly");
            this.lblPlanningYearly.Text = cResourceManager.LoadString("strSettingPlanningYearly");
            this.pbx_ScanType.Text = cResourceManager.LoadString("strSettingScheduleScanType");
            this.lblScheduleDay.Text = cResourceManager.LoadString("strSettingScheduleDay");
            this.lblScheduleWeekDay.Text = cResourceManager.LoadString("strSettingScheduleWeekDay");
            this.lblScheduleMonthDay.Text = cResourceManager.LoadString("strSettingScheduleMonthDay");
            this.lblScheduleMonth.Text = cResourceManager.LoadString("strSettingScheduleMonth");
            this.lblScheduleRepeat.Text = cResourceManager.LoadString("strSettingScheduleRepeat");
            this.lblScheduleNextRun.Text = cResourceManager.LoadString("strSettingScheduleNextRun");
            this.lblScheduleLastRun.Text = cResourceManager.LoadString("strSettingScheduleLastRun");
            this.lnkApplyScheduleSetting.Text = cResourceManager.LoadString("strSettingSchedulePlanningApply");
            this.lnkCloseScheduleSetting.Text = cResourceManager.LoadString("strSettingSchedulePlanningCloseSetting");
            this.cbPlanningType.Text = cResourceManager.LoadString("strSettingPlanningScanDayPlanned");
            this.cTabUpdateSettings.Text = cResourceManager.LoadString("strSettingUpdate");
            this.lblUpdateHeader.Text = cResourceManager.LoadString("strSettingUpdateTitle");
            this.chkCheckUpdatesOnStart.Text = cResourceManager.LoadString("strSettingGenAutoUpdate");
            this.lblUpdateMessage.Text = cResourceManager.LoadString("strSettingUpdateMessage");
            this.lblNetworkPassword.Text = cResourceManager.LoadString("strSettingUpdateNetworkPassword");
            this.lblStartWithWindows.Text = cResourceManager.LoadString("strSettingsGenLaunchWithWindows");
            this.lblNetworkUsername.Text = cResourceManager.LoadString("strSettingUpdateNetworkUsername");
            this.lblNetworkFile.Text = cResourceManager.LoadString("strSettingUpdateLinkNetworkFile");
            this.lblNetworkTitle.Text = cResourceManager.LoadString("strSettingUpdateNetworkTitle");
            this.lblRemoveUserPath.Text = cResourceManager.LoadString("strXplPlus_InstUsrRemUserPath");
            this.lblLocalAddText.Text = cResourceManager.LoadString("strSettingUpdateLocalAddText");
            this.lblEditText.Text = cResourceManager.LoadString("strSettingUpdateEditText");
            this.lblSelectFolder.Text = cResourceManager.LoadString("strSettingUpdateSelectFolder");
            this.lblSpecifyTime.Text = cResourceManager.LoadString("strSettingPlanningStartTime");
            this.lblUpdateLocation1.Text = string.Format("{0}{1}", cResourceManager.LoadString("strSettingUpdateLocationUntitledFolder"), " 1");
            this.lblUpdateLocation2.Text = string.Format("{0}{1}", cResourceManager.LoadString("strSettingUpdateLocationUntitledFolder"), " 2");
            this.lblUpdateLocation3.Text = string.Format("{0}{1}", cResourceManager.LoadString("strSettingUpdateLocationUntitledFolder"), " 3");
            this.lblUpdateServer.Text = cResourceManager.LoadString("strSettingUpdateServer");
            this.lblUpdateSourceText.Text = cResourceManager.LoadString("strSettingsUpdateSourceText");
            this.cBtnUpdateStartSearch.Text = cResourceManager.LoadString("strSettingPlanningStartSearch");
            this.chkLockComputer.Text = "* ";
            this.lblPointer.Text = "-> ";
        }

        public void ShowSettingTab(int nTabId)
        {
            this.cTabMainSettings.SelectedIndex = nTabId;
            Application.DoEvents();
        }

        private void cTabCustomScan_Click(object d, EventArgs e)
        {
            if (this.oMainForm.CheckForUpdaterRunning())
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else
            {
                this.cTabMainSettings.SelectedIndex = 0;
            }
        }

        private void cTabIgnorelist_Click(object d, EventArgs e)
        {
            if (this.oMainForm.CheckForUpdaterRunning())
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else
            {
                this.cTabMainSettings.SelectedIndex = 1;
            }
        }

        public void cTabSchedule_Click(object sender, EventArgs e)
        {
            if (this.oMainForm.CheckForUpdaterRunning())
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else if (this.cTabMainSettings.SelectedIndex == 2)
            {
                this.cbPlanningType.Select();
            }
            else
            {
                try
                {
                    this.chkShutdownAfterScan.Checked = cGlobal.oScanSettings.AutoScan;
                    this.chkDisableOnBattery.Checked = cGlobal.oScanSettings.AutoLaunch;
                    this.chkLockComputer.Checked = cGlobal.oScanSettings.ProductMessages;
                    this.pbx_ScanType.Enabled = this.cbPlanningScan.Checked;
                    this.dtpScheduleDate.Value = DateTime.Now;
                    this.UpdateUI();
                    this.LoadScheduleData();
                    this.cTabSchedule.Checked = true;
                    this.cTabMainSettings.SelectedIndex = 2;
                }
                catch (Exception exception)
                {
                    this.m_oUtils.WriteToFile(string.Format("Error On m.cTabSchedule_Click {0}", exception.Message));
                }
            }
        }

        public void cTabGenSettings_Click(object sender, EventArgs e)
        {
            if (this.oMainForm.CheckForUpdaterRunning())
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else
            {
                cGlobal.oScanSettings.ShowGeneralSettings();
                this.chkCheckUpdatesOnStart.Checked = cGlobal.oScanSettings.AutoUpdate;
                this.chkHighDpi.Checked = cGlobal.oScanSettings.ScanCompressedFile;
                if (cGlobal.bIsAdminOptionEnabled)
                {
                    this.cbUserIsAdmin.Checked = cGlobal.IsUserAdmin();
                }
                else
                {
                    this.cbUserIsAdmin.Visible = cGlobal.bIsAdminOptionEnabled;
                }
                this.cmbSkin.SelectedIndex = Convert.ToInt32(cGlobal.oScanSettings.ExitOnClose);
                this.cbLaunchWithWindows.Enabled = false;
                this.cTabMainSettings.SelectedIndex = 3;
                this.cTabGenSettings.Checked = true;
            }
        }

        public void cTabUpdateSettings_Click(object sender, EventArgs e)
        {
            if ((this.cTabMainSettings.SelectedIndex == 4) || ((this.cTabMainSettings.SelectedIndex == 5) && cGlobal.bIsUpdateRunning))
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else
            {
                this.cTabUpdateSettings.Checked = true;
                this.cTabMainSettings.SelectedIndex = 4;
                this.chkCheckUpdatesOnStart.Checked = cGlobal.oScanSettings.AutoUpdate;
            }
        }

        public void cTabLangSettings_Click(object sender, EventArgs e)
        {
            if (this.oMainForm.CheckForUpdaterRunning())
            {
                this.cTabUpdateSettings.Checked = true;
            }
            else
            {
                this.cTabGenSettings.Checked = true;
                this.cTabMainSettings.SelectedIndex = 5;
            }
        }

        private void InitAccordion()
        {
            try
            {
                this.cTabCustomScan.Checked = true;
                this.cTabCustomScan.Invalidate();
                cGlobal.oScanSettings.GetCustomScanSettings();
                this.chkRunInBackground.Checked = cGlobal.oCustomScanOptions.ScanFileSystem;
                this.chkStartup.Checked = cGlobal.oCustomScanOptions.ScanMemory;
                this.chkSystem.Checked = cGlobal.oCustomScanOptions.ScanRegistry;
                this.chkDesktop.Checked = cGlobal.oCustomScanOptions.ScanCookies;
                this.chkStartMenu.Checked = cGlobal.oCustomScanOptions.ScanWindowsSettings;
                this.clbMainList.Items.Clear();
                switch (cGlobal.oCustomScanOptions.ScanType)
                {
                    case cEnums.eScanType.CustomScan:
                        this.rbCustomScan.Checked = true;
                        if (cGlobal.oCustomScanOptions.CustomScanItems.Count > 0)
                        {
                            cGlobal.oCustomScanOptions.CustomScanItems.ForEach(delegate (KeyValuePair<string, int> oItem)
                            {
                                this.clbMainList.Items.Add(oItem.Key, oItem.Value == 1);
                            });
                        }
                        else
                        {
                            this.clbMainList.Items.Add(Environment.GetEnvironmentVariable("ProgramFiles") + @"\ASP\System Mechanic", true);
                        }
                        this.rbCustomScan_Click(this, null);
                        break;

                    case cEnums.eScanType.QuickScan:
                        this.rbQuickScan.Checked = true;
                        this.rbQuickScan_Click(this, null);
                        break;

                    case cEnums.eScanType.DeepScan:
                        this.rbDeepScan.Checked = true;
                        if (this.lstScanPath.Count == 0)
                        {
                            this.m_oUtils.GetSystemDrives().All(delegate (string oAll)
                            {
                                this.lstScanPath.Add(new KeyValuePair<string, int>(oAll, 1));
                                return true;
                            });
                        }
                        this.lstScanPath.ForEach(delegate (KeyValuePair<string, int> oItem)
                        {
                            this.clbMainList.Items.Add(oItem.Key, oItem.Value == 1);
                        });
                        this.rbDeepScan_Click(this, null);
                        break;
                }
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.m_oUtils.WriteToFile(string.Format("Error on {0}.LoadSettings - {1}", this, exception.Message));
            }
        }

        private void cBtnGetInfo_Click(object d, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog
                {
                    RootFolder = Environment.SpecialFolder.Desktop
                };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string str = dialog.SelectedPath.ToLower();
                    if (!((frmMain)this.Parent).CheckForExistingParentPath(str, this.clbMainList.Items.Cast<string>().ToList<string>(), false) && !((frmMain)this.Parent).CheckForExistingParentPath(str, ((frmMain)this.Parent).oScannerUI.oScanEngine.GetFromIgnoreList(cEnums.eIgnoreListType.Folder), true))
                    {
                        this.clbMainList.Items.Add(str, true);
                        this.SaveScanSettings();
                    }
                }
            }
            catch (Exception exception)
            {
                this.m_oUtils.WriteToFile(string.Format("Error on {0}.cBtnScannerFileOrFolderSelect_Click - {1}", this, exception.Message));
            }
        }

        private void cBtnDefaults_Click(object d, EventArgs e)
        {
            try
            {
                if (this.clbMainList.CheckedItems.Count > 0)
                {
                    while (this.clbMainList.CheckedItems.Count > 0)
                    {
                        this.clbMainList.Items.Remove(this.clbMainList.CheckedItems[0]);
                    }
                    this.SaveScanSettings();
                }
                else
                {
                    MessageBoxEx.Show(this, cResourceManager.LoadString("strMyScannerRemoveExecGuid"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                this.m_oUtils.WriteToFile(string.Format("Error on {0}.cBtnScannerFolderRemove_Click - {1}", this, exception.Message));
            }
        }

        public void StartCustomScan()
        {
            this.cBtnApplyMain_Click(this, null);
        }
    }
}
