using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;

namespace ASP.UserControls
{
    /// <summary>
    /// The members of ucSettings that no other piece declares: the fields of the controls that
    /// InitializeComponent (ucSettings.InitializeComponent.Designer.cs) creates, the controls and state the other
    /// pieces use that this layout has no place for, and the handlers nothing else does the work of.
    /// </summary>
    public partial class ucSettings : UserControl
    {
        #region designer members

        private PictureBox pbHeaderLine;
        private BackgroundWorker bgwUpdate;
        private Label lblBalanced;
        private TableLayoutPanel tlpPerformance;
        private RadioButton rbExcellent;
        private RadioButton rbMedium;
        private RadioButton rbEconomy;
        private TableLayoutPanel tlpReportMode;
        private cOptionButton optThreatsOnly;
        private TableLayoutPanel tlpName;
        private cLabel lblName;
        private TextBox txtName;
        private TableLayoutPanel tlpPortable;
        private cOptionButton optPortable;
        private TableLayoutPanel tlpPriority;
        private RadioButton rbNone;
        private RadioButton rbPriorityMedium;
        private TabPage tpMainSettings;
        private CustomPanel pnlFileList;
        private cMultiResButton cBtnGetInfo;
        private CheckedListBox clbMainList;
        private cMultiResButton cBtnSaveMain;
        private cMultiResButton cBtnDefaults;
        private CustomPanel pnlDownloadSettingsHeader;
        private cLabel lblDownloadSettings;
        private CustomPanel pnlMainButtons;
        private cMultiResButton cBtnApplyMain;
        private GroupBox gbGeneral;
        private TableLayoutPanel tlpGeneral;
        private CheckBox chkRunInBackground;
        private CheckBox chkStartup;
        private CheckBox chkSystem;
        private CheckBox chkDesktop;
        private CheckBox chkStartMenu;
        private GroupBox gbScanLevels;
        private TableLayoutPanel tlpScanLevels;
        private RadioButton rbCustomScan;
        private RadioButton rbDeepScan;
        private RadioButton rbQuickScan;
        private TabPage tpIgnoreList;
        private CustomPanel pnlExclusionsHeader;
        private cLabel lblExclusions;
        private CustomPanel pnlExclusionButtons;
        private cMultiResButton cBtnExcRemove;
        private TabPage tpSchedule;
        private GroupBox gbShutdown;
        private cCheckBox chkShutdownAfterScan;
        private cCheckBox chkShutdownAfterDelay;
        private CustomPanel pnlScheduleButtons;
        private cMultiResButton cBtnSaveSchedule;
        private cCheckBox chkLockComputer;
        private cCheckBox chkDisableOnBattery;
        private GroupBox gbStartWindows;
        private TableLayoutPanel tlpScheduleFrequency;
        private RadioButton rbEvery7Days;
        private RadioButton rbDisableSchedule;
        private RadioButton rbEveryday;
        private RadioButton rbMonthly;
        private TableLayoutPanel tlpSpecify;
        private cLabel lblSpecifyTime;
        private cLabel lblSpecifyDate;
        private CustomPanel pnlScheduleTime;
        private TableLayoutPanel tlpStartupOptions;
        private cOptionButton optConvenient;
        private cOptionButton optAtGivenTime;
        private GroupBox gbScanCompleted;
        private TabPage tpInterface;
        private cCheckBox chkRightClickMenu;
        private cLabel lblSystem;
        private cLabel lblDisplay;
        private cCheckBox chkHighDpi;
        private PictureBox pbAutoScanIcon;
        private PictureBox pbNavigationIcon;
        private PictureBox pbLanguageIcon;
        private ComboBox cmbSkin;
        private ComboBox cmbLanguage;
        private CustomPanel pnlMiscHeader;
        private cLabel lblMisc;
        private CustomPanel pnlSkinHeader;
        private cLabel lblSkin;
        private CustomPanel pnlLanguageHeader;
        private cLabel lblLanguage;
        private CustomPanel pnlInterfaceButtons;
        private cMultiResButton cBtnApplyInterface;
        private TabPage tpUpdates;
        private GroupBox gbUpdateMode;
        private TextBox txtProxyServer;
        private cLabel lblProxyServer;
        private cCheckBox chkAuthenticate;
        private cLabel lblPassword;
        private cLabel lblUsername;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private RadioButton rbDownloadInstall;
        private RadioButton rbNotifyOnly;
        private CustomPanel pnlUpdateButtons;
        private cMultiResButton cBtnApplyUpdates;
        private GroupBox gbUpdateGeneral;
        private cMultiResButton cBtnDownloadUpdateNow;
        private TabPage tpUpdateProgress;
        private CustomPanel pnlUpdateProgressHeader;
        private cLabel lblUpdateProgressHeader;
        private CustomPanel pnlUpdateProgressButtons;
        private cMultiResButton cBtnUpdateStop;
        private TableLayoutPanel tlpUpdateSteps;
        private PictureBox pbStep3;
        private cLabel lblPleaseWait;
        private cLabel lblFoundNewVersion;
        private PictureBox pbStep2;
        private PictureBox pbStep1;
        private cLabel lblDownloading;
        private ProgressBar pbarTotal;
        private cLabel lblProgressValue;
        private ProgressBar pbarCurrent;
        private cOptionButton optReportThreatsOnly;
        private cOptionButton optPortableAlt;

        #endregion

        #region controls this layout does not show

        // LoadStrings, the scan type handlers and the update handlers set these; the layout of
        // InitializeComponent has no place for them, so they are made here and never shown.
        private CheckBox cbCPUSem = new CheckBox();
        private CheckBox cbLimitCPUUsage = new CheckBox();
        private CheckBox cbLaunchWithWindows = new CheckBox();
        private CheckBox cbRecScanStatistics = new CheckBox();
        private CheckBox cbUserIsAdmin = new CheckBox();
        private CheckBox cbPlanningScan = new CheckBox();
        private ComboBox cbPlanningType = new ComboBox();
        private PictureBox pbx_ScanType = new PictureBox();
        private CheckBox chkAutorun = new CheckBox();
        private CheckBox chkExcFiles = new CheckBox();
        private CheckBox chkExcFolder = new CheckBox();
        private CheckBox chkIncludeExtns = new CheckBox();
        private CheckBox chkSubFolder = new CheckBox();
        private CustomPanel pnlSpyware = new CustomPanel();
        private UserControl uCUserFileSelector = new UserControl();
        private cMultiResButton cMulRes3BtnAdvancedSettings = new cMultiResButton();
        private cMultiResButton cMultiResButton2 = new cMultiResButton();
        private cMultiResButton cMultiResButton3 = new cMultiResButton();
        private cMultiResButton cBtnUpdateStartSearch = new cMultiResButton();
        private LinkLabel lnkApplyScheduleSetting = new LinkLabel();
        private LinkLabel lnkCloseScheduleSetting = new LinkLabel();
        private LinkLabel lnkCurScannerLog = new LinkLabel();
        private LinkLabel lnkIgnorelistExport = new LinkLabel();
        private LinkLabel lnkLblAppUpdate = new LinkLabel();
        private LinkLabel lnkLblUpdateStatus = new LinkLabel();
        private cLabel lblScheduleStatus = new cLabel();
        private cLabel lblEditText = new cLabel();
        private cLabel lblGeneralSettingsTitle = new cLabel();
        private cLabel lblLocalAddText = new cLabel();
        private cLabel lblNetworkFile = new cLabel();
        private cLabel lblNetworkPassword = new cLabel();
        private cLabel lblNetworkTitle = new cLabel();
        private cLabel lblNetworkUsername = new cLabel();
        private cLabel lblPlanningDaily = new cLabel();
        private cLabel lblPlanningMonthly = new cLabel();
        private cLabel lblPlanningQuarterly = new cLabel();
        private cLabel lblPlanningWeekly = new cLabel();
        private cLabel lblPlanningYearly = new cLabel();
        private cLabel lblPointer = new cLabel();
        private cLabel lblRemoveUserPath = new cLabel();
        private cLabel lblScanPlaningStart = new cLabel();
        private cLabel lblScheduleDay = new cLabel();
        private cLabel lblScheduleLastRun = new cLabel();
        private cLabel lblScheduleMonth = new cLabel();
        private cLabel lblScheduleMonthDay = new cLabel();
        private cLabel lblScheduleNextRun = new cLabel();
        private cLabel lblScheduleRepeat = new cLabel();
        private cLabel lblScheduleWeekDay = new cLabel();
        private cLabel lblSelectFolder = new cLabel();
        private cLabel lblStartWithWindows = new cLabel();
        private cLabel lblUpdateLocation1 = new cLabel();
        private cLabel lblUpdateLocation2 = new cLabel();
        private cLabel lblUpdateLocation3 = new cLabel();
        private cLabel lblUpdateMessage = new cLabel();
        private cLabel lblUpdateServer = new cLabel();
        private cLabel lblUpdateSourceText = new cLabel();
        private cLabel lblUserSaltKeyNone = new cLabel();

        #endregion

        #region private members

        /// <summary>
        /// The locations of the deep scan, each with 1 when checked and 0 when not.
        /// </summary>
        private List<KeyValuePair<string, int>> lstScanPath = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// The version text of the definitions being downloaded, shown with the update status.
        /// </summary>
        private string cDatabaseVersion = string.Empty;

        /// <summary>
        /// The update check was asked for by the user (or runs without definitions), so an "up to
        /// date" answer is shown and the controls are enabled again afterwards.
        /// </summary>
        private bool m_chkForAppUpdate = false;

        /// <summary>
        /// The IPM scheduler task has been registered by SetIPMSchedular.
        /// </summary>
        private bool bSchedularTaskUpdated = false;

        #endregion

        #region handlers

        /// <summary>
        /// The update page's only cycle setting is automatic update: its box shows the setting.
        /// </summary>
        private void cbUpdateCycle_SelectedIndexChanged(object sender, EventArgs e)
        {
            chkCheckUpdatesOnStart.Checked = cGlobal.oScanSettings.AutoUpdate;
        }

        /// <summary>
        /// A click on the scan locations may have checked or unchecked one: the settings are saved,
        /// as a click on a scan area does.
        /// </summary>
        private void clbMainList_Click(object sender, EventArgs e)
        {
            this.SaveScanSettings();
        }

        /// <summary>
        /// A general setting changed: it is applied with the Apply button.
        /// </summary>
        private void InterfaceSetting_Changed(object sender, EventArgs e)
        {
            cBtnApplyInterface.Enabled = true;
        }

        /// <summary>
        /// The scan option of the schedule changed: the schedule has to be saved again.
        /// </summary>
        private void chkShutdownAfterScan_CheckedChanged(object sender, EventArgs e)
        {
            dtpMonthlyScanDate_ValueChanged(sender, e);
        }

        /// <summary>
        /// The scan argument of the schedule changed: the schedule has to be saved again.
        /// </summary>
        private void chkShutdownAfterDelay_CheckedChanged(object sender, EventArgs e)
        {
            dtpMonthlyScanDate_ValueChanged(sender, e);
        }

        /// <summary>
        /// After the frequency changed, the Save button is enabled and the schedule marked for
        /// saving.
        /// </summary>
        private void SetFileSelectorBtnState(object sender, EventArgs e)
        {
            dtpMonthlyScanDate_ValueChanged(sender, e);
        }

        /// <summary>
        /// The main window, owner of the messages shown while updating.
        /// </summary>
        private IWin32Window ParentWebInterfaceToForm()
        {
            return oMainForm;
        }

        #endregion

        #region update wizard steps

        // SetWizardState passes these to UIThread: the step in progress has the selected colour
        // and the bold font, the other steps the plain colour and the regular font.
        private static readonly Color clWizardStep = Color.FromArgb(255, 239, 187);
        private static readonly Color clWizardStepSelected = Color.FromArgb(254, 204, 38);

        private static Font WizardStepFont(Control oLabel, FontStyle eStyle)
        {
            return new Font(oLabel.Font.Name, (float)cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, eStyle, GraphicsUnit.Pixel);
        }

        private void ActionlblCheckUpdateStepBackson() { lblFoundNewVersion.BackColor = clWizardStepSelected; }
        private void ActionlblCheckUpdateStepBackyclick() { lblFoundNewVersion.BackColor = clWizardStep; }
        private void ActionlblCheckUpdateStepBacksettings() { lblFoundNewVersion.BackColor = clWizardStep; }
        private void ActionlblCheckUpdateStepForesettings() { lblFoundNewVersion.Font = WizardStepFont(lblFoundNewVersion, FontStyle.Regular); }
        private void ActionlblCheckUpdateStepFordowson() { lblFoundNewVersion.Font = WizardStepFont(lblFoundNewVersion, FontStyle.Regular); }
        private void ActionlblDownloadStepBackcolorettings() { lblDownloading.BackColor = clWizardStep; }
        private void ActionlblDownloadStepBackcolorettingsdone() { lblDownloading.BackColor = clWizardStepSelected; }
        private void ActionlblDownloadStepBacksettings() { lblDownloading.BackColor = clWizardStep; }
        private void ActionlblDownloadStepForeson() { lblDownloading.Font = WizardStepFont(lblDownloading, FontStyle.Regular); }
        private void ActionlblDownloadStepForedisethewizard() { lblDownloading.Font = WizardStepFont(lblDownloading, FontStyle.Bold); }
        private void ActionlblDownloadStepFordisethew() { lblDownloading.Font = WizardStepFont(lblDownloading, FontStyle.Regular); }
        private void ActionlblInstallStepBacksettings() { lblPleaseWait.BackColor = clWizardStep; }
        private void ActionlblInstallStepBackcolorettingsdone() { lblPleaseWait.BackColor = clWizardStepSelected; }
        private void ActionlblInstallStepForesettings() { lblPleaseWait.Font = WizardStepFont(lblPleaseWait, FontStyle.Regular); }
        private void ActionlblInstallStepFordisethew() { lblPleaseWait.Font = WizardStepFont(lblPleaseWait, FontStyle.Bold); }

        #endregion
    }
}
