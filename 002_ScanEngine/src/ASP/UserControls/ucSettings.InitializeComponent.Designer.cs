using ASP.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ASP.UserControls
{   
	public partial class ucSettings : UserControl
	{
		
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSettings));
            this.pbHeaderLine = new System.Windows.Forms.PictureBox();
            this.bgwUpdate = new System.ComponentModel.BackgroundWorker();
            this.lblBalanced = new System.Windows.Forms.Label();
            this.tlpPerformance = new System.Windows.Forms.TableLayoutPanel();
            this.rbExcellent = new System.Windows.Forms.RadioButton();
            this.rbMedium = new System.Windows.Forms.RadioButton();
            this.rbEconomy = new System.Windows.Forms.RadioButton();
            this.tlpReportMode = new System.Windows.Forms.TableLayoutPanel();
            this.optThreatsOnly = new System.Windows.Forms.cOptionButton();
            this.tlpName = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.cLabel();
            this.txtName = new System.Windows.Forms.TextBox();
            this.tlpPortable = new System.Windows.Forms.TableLayoutPanel();
            this.optPortable = new System.Windows.Forms.cOptionButton();
            this.tlpPriority = new System.Windows.Forms.TableLayoutPanel();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbPriorityMedium = new System.Windows.Forms.RadioButton();
            this.cTabUpdateSettings = new System.Windows.Forms.cMultiResTabButton();
            this.cTabGenSettings = new System.Windows.Forms.cMultiResTabButton();
            this.cTabSchedule = new System.Windows.Forms.cMultiResTabButton();
            this.cTabIgnorelist = new System.Windows.Forms.cMultiResTabButton();
            this.cTabCustomScan = new System.Windows.Forms.cMultiResTabButton();
            this.cTabMainSettings = new System.Windows.Forms.cTab();
            this.tpMainSettings = new System.Windows.Forms.TabPage();
            this.pnlFileList = new CustomPanel();
            this.cBtnGetInfo = new System.Windows.Forms.cMultiResButton();
            this.clbMainList = new System.Windows.Forms.CheckedListBox();
            this.cBtnSaveMain = new System.Windows.Forms.cMultiResButton();
            this.cBtnDefaults = new System.Windows.Forms.cMultiResButton();
            this.pnlDownloadSettingsHeader = new CustomPanel();
            this.lblDownloadSettings = new System.Windows.Forms.cLabel();
            this.pnlMainButtons = new CustomPanel();
            this.cBtnApplyMain = new System.Windows.Forms.cMultiResButton();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.tlpGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.chkRunInBackground = new System.Windows.Forms.CheckBox();
            this.chkStartup = new System.Windows.Forms.CheckBox();
            this.chkSystem = new System.Windows.Forms.CheckBox();
            this.chkDesktop = new System.Windows.Forms.CheckBox();
            this.chkStartMenu = new System.Windows.Forms.CheckBox();
            this.gbScanLevels = new System.Windows.Forms.GroupBox();
            this.tlpScanLevels = new System.Windows.Forms.TableLayoutPanel();
            this.rbCustomScan = new System.Windows.Forms.RadioButton();
            this.rbDeepScan = new System.Windows.Forms.RadioButton();
            this.rbQuickScan = new System.Windows.Forms.RadioButton();
            this.tpIgnoreList = new System.Windows.Forms.TabPage();
            this.clbExclusions = new System.Windows.Forms.CheckedListBox();
            this.pnlExclusionsHeader = new CustomPanel();
            this.lblExclusions = new System.Windows.Forms.cLabel();
            this.pnlExclusionButtons = new CustomPanel();
            this.cBtnExcRemove = new System.Windows.Forms.cMultiResButton();
            this.cBtnExcAddFile = new System.Windows.Forms.cMultiResButton();
            this.cBtnExcDelete = new System.Windows.Forms.cMultiResButton();
            this.tpSchedule = new System.Windows.Forms.TabPage();
            this.gbShutdown = new System.Windows.Forms.GroupBox();
            this.chkShutdownAfterScan = new System.Windows.Forms.cCheckBox();
            this.chkShutdownAfterDelay = new System.Windows.Forms.cCheckBox();
            this.pnlScheduleButtons = new CustomPanel();
            this.cBtnSaveSchedule = new System.Windows.Forms.cMultiResButton();
            this.chkLockComputer = new System.Windows.Forms.cCheckBox();
            this.pnlScheduleHeader = new CustomPanel();
            this.lblScheduleHeader = new System.Windows.Forms.cLabel();
            this.chkDisableOnBattery = new System.Windows.Forms.cCheckBox();
            this.gbStartWindows = new System.Windows.Forms.GroupBox();
            this.tlpScheduleFrequency = new System.Windows.Forms.TableLayoutPanel();
            this.rbEvery7Days = new System.Windows.Forms.RadioButton();
            this.rbDisableSchedule = new System.Windows.Forms.RadioButton();
            this.rbEveryday = new System.Windows.Forms.RadioButton();
            this.rbMonthly = new System.Windows.Forms.RadioButton();
            this.tlpSpecify = new System.Windows.Forms.TableLayoutPanel();
            this.lblSpecifyTime = new System.Windows.Forms.cLabel();
            this.lblSpecifyDate = new System.Windows.Forms.cLabel();
            this.pnlScheduleTime = new CustomPanel();
            this.tlpStartupOptions = new System.Windows.Forms.TableLayoutPanel();
            this.optConvenient = new System.Windows.Forms.cOptionButton();
            this.optAtGivenTime = new System.Windows.Forms.cOptionButton();
            this.lblStartupOptions = new System.Windows.Forms.Label();
            this.dtpScheduleDate = new System.Windows.Forms.DateTimePicker();
            this.dtpScheduleTime = new System.Windows.Forms.DateTimePicker();
            this.gbScanCompleted = new System.Windows.Forms.GroupBox();
            this.chkStandby = new System.Windows.Forms.CheckBox();
            this.chkReboot = new System.Windows.Forms.CheckBox();
            this.chkHibernate = new System.Windows.Forms.CheckBox();
            this.chkPowerOff = new System.Windows.Forms.CheckBox();
            this.chkLogOff = new System.Windows.Forms.CheckBox();
            this.chkExit = new System.Windows.Forms.CheckBox();
            this.chkLogoffUser = new System.Windows.Forms.CheckBox();
            this.tpInterface = new System.Windows.Forms.TabPage();
            this.chkRightClickMenu = new System.Windows.Forms.cCheckBox();
            this.lblSystem = new System.Windows.Forms.cLabel();
            this.lblDisplay = new System.Windows.Forms.cLabel();
            this.chkHighDpi = new System.Windows.Forms.cCheckBox();
            this.pbAutoScanIcon = new System.Windows.Forms.PictureBox();
            this.pbNavigationIcon = new System.Windows.Forms.PictureBox();
            this.pbLanguageIcon = new System.Windows.Forms.PictureBox();
            this.cmbSkin = new System.Windows.Forms.ComboBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.pnlMiscHeader = new CustomPanel();
            this.lblMisc = new System.Windows.Forms.cLabel();
            this.pnlSkinHeader = new CustomPanel();
            this.lblSkin = new System.Windows.Forms.cLabel();
            this.pnlLanguageHeader = new CustomPanel();
            this.lblLanguage = new System.Windows.Forms.cLabel();
            this.pnlInterfaceButtons = new CustomPanel();
            this.cBtnApplyInterface = new System.Windows.Forms.cMultiResButton();
            this.tpUpdates = new System.Windows.Forms.TabPage();
            this.gbUpdateMode = new System.Windows.Forms.GroupBox();
            this.pnlProxy = new CustomPanel();
            this.txtProxyServer = new System.Windows.Forms.TextBox();
            this.lblProxyServer = new System.Windows.Forms.cLabel();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.lblProxyPort = new System.Windows.Forms.cLabel();
            this.chkAuthenticate = new System.Windows.Forms.cCheckBox();
            this.lblPassword = new System.Windows.Forms.cLabel();
            this.lblUsername = new System.Windows.Forms.cLabel();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.rbDownloadInstall = new System.Windows.Forms.RadioButton();
            this.rbNotifyOnly = new System.Windows.Forms.RadioButton();
            this.pnlUpdateButtons = new CustomPanel();
            this.cBtnApplyUpdates = new System.Windows.Forms.cMultiResButton();
            this.gbUpdateGeneral = new System.Windows.Forms.GroupBox();
            this.cBtnDownloadUpdateNow = new System.Windows.Forms.cMultiResButton();
            this.chkCheckUpdatesOnStart = new System.Windows.Forms.cCheckBox();
            this.pnlUpdateHeader = new CustomPanel();
            this.lblUpdateHeader = new System.Windows.Forms.cLabel();
            this.tpUpdateProgress = new System.Windows.Forms.TabPage();
            this.pnlUpdateProgressHeader = new CustomPanel();
            this.lblUpdateProgressHeader = new System.Windows.Forms.cLabel();
            this.pnlUpdateProgressButtons = new CustomPanel();
            this.cBtnUpdateStop = new System.Windows.Forms.cMultiResButton();
            this.pnlUpdateProgress = new CustomPanel();
            this.tlpUpdateSteps = new System.Windows.Forms.TableLayoutPanel();
            this.pbStep3 = new System.Windows.Forms.PictureBox();
            this.lblPleaseWait = new System.Windows.Forms.cLabel();
            this.lblFoundNewVersion = new System.Windows.Forms.cLabel();
            this.pbStep2 = new System.Windows.Forms.PictureBox();
            this.pbStep1 = new System.Windows.Forms.PictureBox();
            this.lblDownloading = new System.Windows.Forms.cLabel();
            this.pbarTotal = new System.Windows.Forms.ProgressBar();
            this.lblTotalProgress = new System.Windows.Forms.cLabel();
            this.lblProgressValue = new System.Windows.Forms.cLabel();
            this.pbarCurrent = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.cLabel();
            this.optReportThreatsOnly = new System.Windows.Forms.cOptionButton();
            this.optPortableAlt = new System.Windows.Forms.cOptionButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeaderLine)).BeginInit();
            this.tlpReportMode.SuspendLayout();
            this.tlpName.SuspendLayout();
            this.tlpPortable.SuspendLayout();
            this.tlpPriority.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTabUpdateSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabGenSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabIgnorelist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabCustomScan)).BeginInit();
            this.cTabMainSettings.SuspendLayout();
            this.tpMainSettings.SuspendLayout();
            this.pnlFileList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnGetInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnSaveMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnDefaults)).BeginInit();
            this.pnlDownloadSettingsHeader.SuspendLayout();
            this.pnlMainButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyMain)).BeginInit();
            this.gbGeneral.SuspendLayout();
            this.tlpGeneral.SuspendLayout();
            this.gbScanLevels.SuspendLayout();
            this.tlpScanLevels.SuspendLayout();
            this.tpIgnoreList.SuspendLayout();
            this.pnlExclusionsHeader.SuspendLayout();
            this.pnlExclusionButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcAddFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcDelete)).BeginInit();
            this.tpSchedule.SuspendLayout();
            this.gbShutdown.SuspendLayout();
            this.pnlScheduleButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnSaveSchedule)).BeginInit();
            this.pnlScheduleHeader.SuspendLayout();
            this.gbStartWindows.SuspendLayout();
            this.tlpScheduleFrequency.SuspendLayout();
            this.tlpSpecify.SuspendLayout();
            this.pnlScheduleTime.SuspendLayout();
            this.tlpStartupOptions.SuspendLayout();
            this.gbScanCompleted.SuspendLayout();
            this.tpInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAutoScanIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNavigationIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLanguageIcon)).BeginInit();
            this.pnlMiscHeader.SuspendLayout();
            this.pnlSkinHeader.SuspendLayout();
            this.pnlLanguageHeader.SuspendLayout();
            this.pnlInterfaceButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyInterface)).BeginInit();
            this.tpUpdates.SuspendLayout();
            this.gbUpdateMode.SuspendLayout();
            this.pnlProxy.SuspendLayout();
            this.pnlUpdateButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyUpdates)).BeginInit();
            this.gbUpdateGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnDownloadUpdateNow)).BeginInit();
            this.pnlUpdateHeader.SuspendLayout();
            this.tpUpdateProgress.SuspendLayout();
            this.pnlUpdateProgressHeader.SuspendLayout();
            this.pnlUpdateProgressButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnUpdateStop)).BeginInit();
            this.pnlUpdateProgress.SuspendLayout();
            this.tlpUpdateSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep1)).BeginInit();
            this.SuspendLayout();
            // 
            // pbHeaderLine
            // 
            this.pbHeaderLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(183)))), ((int)(((byte)(216)))));
            this.pbHeaderLine.Location = new System.Drawing.Point(18, 46);
            this.pbHeaderLine.Name = "pbHeaderLine";
            this.pbHeaderLine.Size = new System.Drawing.Size(722, 1);
            this.pbHeaderLine.TabIndex = 108;
            this.pbHeaderLine.TabStop = false;
            // 
            // bgwUpdate
            // 
            this.bgwUpdate.WorkerReportsProgress = true;
            this.bgwUpdate.WorkerSupportsCancellation = true;
            this.bgwUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdate_DoWork);
            this.bgwUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUpdate_RunWorkerCompleted);
            // 
            // lblBalanced
            // 
            this.lblBalanced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(187)))));
            this.lblBalanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBalanced.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBalanced.Location = new System.Drawing.Point(136, 0);
            this.lblBalanced.Margin = new System.Windows.Forms.Padding(0);
            this.lblBalanced.Name = "lblBalanced";
            this.lblBalanced.Size = new System.Drawing.Size(122, 23);
            this.lblBalanced.TabIndex = 123;
            this.lblBalanced.Text = "Balanced";
            this.lblBalanced.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tlpPerformance
            // 
            this.tlpPerformance.ColumnCount = 6;
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.76249F));
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.75902F));
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.4785F));
            this.tlpPerformance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpPerformance.Location = new System.Drawing.Point(0, 0);
            this.tlpPerformance.Name = "tlpPerformance";
            this.tlpPerformance.RowCount = 1;
            this.tlpPerformance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPerformance.Size = new System.Drawing.Size(200, 100);
            this.tlpPerformance.TabIndex = 0;
            // 
            // rbExcellent
            // 
            this.rbExcellent.AutoSize = true;
            this.rbExcellent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbExcellent.Location = new System.Drawing.Point(303, 3);
            this.rbExcellent.Name = "rbExcellent";
            this.rbExcellent.Size = new System.Drawing.Size(90, 18);
            this.rbExcellent.TabIndex = 27;
            this.rbExcellent.Text = "Excellent";
            this.rbExcellent.UseCompatibleTextRendering = true;
            this.rbExcellent.UseVisualStyleBackColor = true;
            // 
            // rbMedium
            // 
            this.rbMedium.AutoSize = true;
            this.rbMedium.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbMedium.Location = new System.Drawing.Point(153, 3);
            this.rbMedium.Name = "rbMedium";
            this.rbMedium.Size = new System.Drawing.Size(75, 18);
            this.rbMedium.TabIndex = 30;
            this.rbMedium.Text = "Medium";
            this.rbMedium.UseCompatibleTextRendering = true;
            this.rbMedium.UseVisualStyleBackColor = true;
            // 
            // rbEconomy
            // 
            this.rbEconomy.AutoSize = true;
            this.rbEconomy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbEconomy.Location = new System.Drawing.Point(3, 3);
            this.rbEconomy.Name = "rbEconomy";
            this.rbEconomy.Size = new System.Drawing.Size(80, 18);
            this.rbEconomy.TabIndex = 31;
            this.rbEconomy.Text = "Economy";
            this.rbEconomy.UseCompatibleTextRendering = true;
            this.rbEconomy.UseVisualStyleBackColor = true;
            // 
            // tlpReportMode
            // 
            this.tlpReportMode.AutoSize = true;
            this.tlpReportMode.ColumnCount = 2;
            this.tlpReportMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpReportMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpReportMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpReportMode.Controls.Add(this.optThreatsOnly, 0, 0);
            this.tlpReportMode.Location = new System.Drawing.Point(0, 0);
            this.tlpReportMode.Name = "tlpReportMode";
            this.tlpReportMode.RowCount = 1;
            this.tlpReportMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpReportMode.Size = new System.Drawing.Size(200, 100);
            this.tlpReportMode.TabIndex = 0;
            // 
            // optThreatsOnly
            // 
            this.optThreatsOnly.AutoSize = true;
            this.optThreatsOnly.Checked = true;
            this.optThreatsOnly.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optThreatsOnly.ForeColor = System.Drawing.Color.Black;
            this.optThreatsOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optThreatsOnly.Location = new System.Drawing.Point(3, 3);
            this.optThreatsOnly.Name = "optThreatsOnly";
            this.optThreatsOnly.Size = new System.Drawing.Size(91, 20);
            this.optThreatsOnly.TabIndex = 104;
            this.optThreatsOnly.TabStop = true;
            this.optThreatsOnly.Text = "Threats Only";
            this.optThreatsOnly.UseCompatibleTextRendering = true;
            this.optThreatsOnly.UseVisualStyleBackColor = true;
            // 
            // tlpName
            // 
            this.tlpName.AutoSize = true;
            this.tlpName.ColumnCount = 4;
            this.tlpName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpName.Controls.Add(this.lblName, 0, 0);
            this.tlpName.Location = new System.Drawing.Point(0, 0);
            this.tlpName.Name = "tlpName";
            this.tlpName.RowCount = 1;
            this.tlpName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpName.Size = new System.Drawing.Size(200, 100);
            this.tlpName.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AlternateFont = null;
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblName.Location = new System.Drawing.Point(7, 3);
            this.lblName.MainFont = null;
            this.lblName.Margin = new System.Windows.Forms.Padding(3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(30, 60);
            this.lblName.TabIndex = 123;
            this.lblName.Text = "Name:";
            this.lblName.UseCompatibleTextRendering = true;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(125, 3);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(137, 20);
            this.txtName.TabIndex = 119;
            // 
            // tlpPortable
            // 
            this.tlpPortable.AutoSize = true;
            this.tlpPortable.ColumnCount = 2;
            this.tlpPortable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPortable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPortable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPortable.Controls.Add(this.optPortable, 0, 0);
            this.tlpPortable.Location = new System.Drawing.Point(0, 0);
            this.tlpPortable.Name = "tlpPortable";
            this.tlpPortable.RowCount = 1;
            this.tlpPortable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPortable.Size = new System.Drawing.Size(200, 100);
            this.tlpPortable.TabIndex = 0;
            // 
            // optPortable
            // 
            this.optPortable.AutoSize = true;
            this.optPortable.Checked = true;
            this.optPortable.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optPortable.ForeColor = System.Drawing.Color.Black;
            this.optPortable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optPortable.Location = new System.Drawing.Point(3, 3);
            this.optPortable.Name = "optPortable";
            this.optPortable.Size = new System.Drawing.Size(91, 20);
            this.optPortable.TabIndex = 104;
            this.optPortable.TabStop = true;
            this.optPortable.Text = "Portable";
            this.optPortable.UseCompatibleTextRendering = true;
            this.optPortable.UseVisualStyleBackColor = true;
            // 
            // tlpPriority
            // 
            this.tlpPriority.AutoSize = true;
            this.tlpPriority.ColumnCount = 3;
            this.tlpPriority.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpPriority.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpPriority.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpPriority.Controls.Add(this.rbNone, 2, 0);
            this.tlpPriority.Location = new System.Drawing.Point(0, 0);
            this.tlpPriority.Name = "tlpPriority";
            this.tlpPriority.RowCount = 1;
            this.tlpPriority.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPriority.Size = new System.Drawing.Size(200, 100);
            this.tlpPriority.TabIndex = 0;
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbNone.Location = new System.Drawing.Point(135, 3);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(61, 18);
            this.rbNone.TabIndex = 27;
            this.rbNone.Text = "None";
            this.rbNone.UseCompatibleTextRendering = true;
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // rbPriorityMedium
            // 
            this.rbPriorityMedium.AutoSize = true;
            this.rbPriorityMedium.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbPriorityMedium.Location = new System.Drawing.Point(106, 3);
            this.rbPriorityMedium.Name = "rbPriorityMedium";
            this.rbPriorityMedium.Size = new System.Drawing.Size(80, 8);
            this.rbPriorityMedium.TabIndex = 30;
            this.rbPriorityMedium.Text = "Medium";
            this.rbPriorityMedium.UseCompatibleTextRendering = true;
            this.rbPriorityMedium.UseVisualStyleBackColor = true;
            // 
            // cTabUpdateSettings
            // 
            this.cTabUpdateSettings.BorderColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.BorderWidth = 0;
            this.cTabUpdateSettings.Checked = false;
            this.cTabUpdateSettings.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cTabUpdateSettings.DisabledFont = null;
            this.cTabUpdateSettings.DisabledForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.DisabledIcon = null;
            this.cTabUpdateSettings.DisabledImage = null;
            this.cTabUpdateSettings.DownFont = null;
            this.cTabUpdateSettings.DownForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.DownHeight = 50;
            this.cTabUpdateSettings.DownIcon = null;
            this.cTabUpdateSettings.DownImage = null;
            this.cTabUpdateSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabUpdateSettings.GroupName = "";
            this.cTabUpdateSettings.HoverFont = null;
            this.cTabUpdateSettings.HoverForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.HoverIcon = null;
            this.cTabUpdateSettings.HoverImage = null;
            this.cTabUpdateSettings.IconLeft = 0F;
            this.cTabUpdateSettings.IconTop = 0F;
            this.cTabUpdateSettings.ImageContainsDisableImage = true;
            this.cTabUpdateSettings.IncreaseBottom = 0;
            this.cTabUpdateSettings.IncreaseTop = 0;
            this.cTabUpdateSettings.LeftImage = global::ASP.Properties.Resources.setting_tab_left;
            this.cTabUpdateSettings.Location = new System.Drawing.Point(583, 19);
            this.cTabUpdateSettings.MiddleImage = global::ASP.Properties.Resources.setting_tab_middleH;
            this.cTabUpdateSettings.Name = "cTabUpdateSettings";
            this.cTabUpdateSettings.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabUpdateSettings.NormalForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.NormalHeight = 28;
            this.cTabUpdateSettings.NormalIcon = null;
            this.cTabUpdateSettings.NormalImage = null;
            this.cTabUpdateSettings.RightImage = global::ASP.Properties.Resources.setting_tab_right;
            this.cTabUpdateSettings.Size = new System.Drawing.Size(150, 28);
            this.cTabUpdateSettings.SubHeading = "";
            this.cTabUpdateSettings.SubHeadingDisabledFont = null;
            this.cTabUpdateSettings.SubHeadingDisabledForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.SubHeadingDisplay = false;
            this.cTabUpdateSettings.SubHeadingDownFont = null;
            this.cTabUpdateSettings.SubHeadingDownForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.SubHeadingHoverFont = null;
            this.cTabUpdateSettings.SubHeadingHoverForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.SubHeadingNormalFont = null;
            this.cTabUpdateSettings.SubHeadingNormalForeColor = System.Drawing.Color.Empty;
            this.cTabUpdateSettings.SubHeadingTextLeft = 0F;
            this.cTabUpdateSettings.SubHeadingTextTop = 0F;
            this.cTabUpdateSettings.SubHeadingUseTextLeft = false;
            this.cTabUpdateSettings.SubHeadingUseTextTop = false;
            this.cTabUpdateSettings.TabIndex = 114;
            this.cTabUpdateSettings.TabStop = false;
            this.cTabUpdateSettings.Text = "Updates";
            this.cTabUpdateSettings.TextLeft = 0F;
            this.cTabUpdateSettings.TextTop = 0F;
            this.cTabUpdateSettings.ThreePartImage = true;
            this.cTabUpdateSettings.UseIconLeft = false;
            this.cTabUpdateSettings.UseIconTop = false;
            this.cTabUpdateSettings.UseTextLeft = false;
            this.cTabUpdateSettings.UseTextTop = false;
            this.cTabUpdateSettings.Click += new System.EventHandler(this.cTabUpdateSettings_Click);
            // 
            // cTabGenSettings
            // 
            this.cTabGenSettings.BorderColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.BorderWidth = 0;
            this.cTabGenSettings.Checked = false;
            this.cTabGenSettings.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cTabGenSettings.DisabledFont = null;
            this.cTabGenSettings.DisabledForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.DisabledIcon = null;
            this.cTabGenSettings.DisabledImage = null;
            this.cTabGenSettings.DownFont = null;
            this.cTabGenSettings.DownForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.DownHeight = 50;
            this.cTabGenSettings.DownIcon = null;
            this.cTabGenSettings.DownImage = null;
            this.cTabGenSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabGenSettings.GroupName = "";
            this.cTabGenSettings.HoverFont = null;
            this.cTabGenSettings.HoverForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.HoverIcon = null;
            this.cTabGenSettings.HoverImage = null;
            this.cTabGenSettings.IconLeft = 0F;
            this.cTabGenSettings.IconTop = 0F;
            this.cTabGenSettings.ImageContainsDisableImage = true;
            this.cTabGenSettings.IncreaseBottom = 0;
            this.cTabGenSettings.IncreaseTop = 0;
            this.cTabGenSettings.LeftImage = global::ASP.Properties.Resources.setting_tab_left;
            this.cTabGenSettings.Location = new System.Drawing.Point(458, 19);
            this.cTabGenSettings.MiddleImage = global::ASP.Properties.Resources.setting_tab_middleH;
            this.cTabGenSettings.Name = "cTabGenSettings";
            this.cTabGenSettings.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabGenSettings.NormalForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.NormalHeight = 28;
            this.cTabGenSettings.NormalIcon = null;
            this.cTabGenSettings.NormalImage = null;
            this.cTabGenSettings.RightImage = global::ASP.Properties.Resources.setting_tab_right;
            this.cTabGenSettings.Size = new System.Drawing.Size(125, 28);
            this.cTabGenSettings.SubHeading = "";
            this.cTabGenSettings.SubHeadingDisabledFont = null;
            this.cTabGenSettings.SubHeadingDisabledForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.SubHeadingDisplay = false;
            this.cTabGenSettings.SubHeadingDownFont = null;
            this.cTabGenSettings.SubHeadingDownForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.SubHeadingHoverFont = null;
            this.cTabGenSettings.SubHeadingHoverForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.SubHeadingNormalFont = null;
            this.cTabGenSettings.SubHeadingNormalForeColor = System.Drawing.Color.Empty;
            this.cTabGenSettings.SubHeadingTextLeft = 0F;
            this.cTabGenSettings.SubHeadingTextTop = 0F;
            this.cTabGenSettings.SubHeadingUseTextLeft = false;
            this.cTabGenSettings.SubHeadingUseTextTop = false;
            this.cTabGenSettings.TabIndex = 112;
            this.cTabGenSettings.TabStop = false;
            this.cTabGenSettings.Text = "General";
            this.cTabGenSettings.TextLeft = 0F;
            this.cTabGenSettings.TextTop = 0F;
            this.cTabGenSettings.ThreePartImage = true;
            this.cTabGenSettings.UseIconLeft = false;
            this.cTabGenSettings.UseIconTop = false;
            this.cTabGenSettings.UseTextLeft = false;
            this.cTabGenSettings.UseTextTop = false;
            this.cTabGenSettings.Click += new System.EventHandler(this.cTabGenSettings_Click);
            // 
            // cTabSchedule
            // 
            this.cTabSchedule.BorderColor = System.Drawing.Color.Empty;
            this.cTabSchedule.BorderWidth = 0;
            this.cTabSchedule.Checked = false;
            this.cTabSchedule.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cTabSchedule.DisabledFont = null;
            this.cTabSchedule.DisabledForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.DisabledIcon = null;
            this.cTabSchedule.DisabledImage = null;
            this.cTabSchedule.DownFont = null;
            this.cTabSchedule.DownForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.DownHeight = 50;
            this.cTabSchedule.DownIcon = null;
            this.cTabSchedule.DownImage = null;
            this.cTabSchedule.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabSchedule.GroupName = "";
            this.cTabSchedule.HoverFont = null;
            this.cTabSchedule.HoverForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.HoverIcon = null;
            this.cTabSchedule.HoverImage = null;
            this.cTabSchedule.IconLeft = 0F;
            this.cTabSchedule.IconTop = 0F;
            this.cTabSchedule.ImageContainsDisableImage = true;
            this.cTabSchedule.IncreaseBottom = 0;
            this.cTabSchedule.IncreaseTop = 0;
            this.cTabSchedule.LeftImage = global::ASP.Properties.Resources.setting_tab_left;
            this.cTabSchedule.Location = new System.Drawing.Point(323, 19);
            this.cTabSchedule.MiddleImage = global::ASP.Properties.Resources.setting_tab_middleH;
            this.cTabSchedule.Name = "cTabSchedule";
            this.cTabSchedule.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabSchedule.NormalForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.NormalHeight = 28;
            this.cTabSchedule.NormalIcon = null;
            this.cTabSchedule.NormalImage = null;
            this.cTabSchedule.RightImage = global::ASP.Properties.Resources.setting_tab_right;
            this.cTabSchedule.Size = new System.Drawing.Size(135, 28);
            this.cTabSchedule.SubHeading = "";
            this.cTabSchedule.SubHeadingDisabledFont = null;
            this.cTabSchedule.SubHeadingDisabledForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.SubHeadingDisplay = false;
            this.cTabSchedule.SubHeadingDownFont = null;
            this.cTabSchedule.SubHeadingDownForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.SubHeadingHoverFont = null;
            this.cTabSchedule.SubHeadingHoverForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.SubHeadingNormalFont = null;
            this.cTabSchedule.SubHeadingNormalForeColor = System.Drawing.Color.Empty;
            this.cTabSchedule.SubHeadingTextLeft = 0F;
            this.cTabSchedule.SubHeadingTextTop = 0F;
            this.cTabSchedule.SubHeadingUseTextLeft = false;
            this.cTabSchedule.SubHeadingUseTextTop = false;
            this.cTabSchedule.TabIndex = 111;
            this.cTabSchedule.TabStop = false;
            this.cTabSchedule.Text = "Schedule";
            this.cTabSchedule.TextLeft = 0F;
            this.cTabSchedule.TextTop = 0F;
            this.cTabSchedule.ThreePartImage = true;
            this.cTabSchedule.UseIconLeft = false;
            this.cTabSchedule.UseIconTop = false;
            this.cTabSchedule.UseTextLeft = false;
            this.cTabSchedule.UseTextTop = false;
            this.cTabSchedule.Click += new System.EventHandler(this.cTabSchedule_Click);
            // 
            // cTabIgnorelist
            // 
            this.cTabIgnorelist.BorderColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.BorderWidth = 0;
            this.cTabIgnorelist.Checked = false;
            this.cTabIgnorelist.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cTabIgnorelist.DisabledFont = null;
            this.cTabIgnorelist.DisabledForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.DisabledIcon = null;
            this.cTabIgnorelist.DisabledImage = null;
            this.cTabIgnorelist.DownFont = null;
            this.cTabIgnorelist.DownForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.DownHeight = 50;
            this.cTabIgnorelist.DownIcon = null;
            this.cTabIgnorelist.DownImage = null;
            this.cTabIgnorelist.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabIgnorelist.GroupName = "";
            this.cTabIgnorelist.HoverFont = null;
            this.cTabIgnorelist.HoverForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.HoverIcon = null;
            this.cTabIgnorelist.HoverImage = null;
            this.cTabIgnorelist.IconLeft = 0F;
            this.cTabIgnorelist.IconTop = 0F;
            this.cTabIgnorelist.ImageContainsDisableImage = true;
            this.cTabIgnorelist.IncreaseBottom = 0;
            this.cTabIgnorelist.IncreaseTop = 0;
            this.cTabIgnorelist.LeftImage = global::ASP.Properties.Resources.setting_tab_left;
            this.cTabIgnorelist.Location = new System.Drawing.Point(188, 19);
            this.cTabIgnorelist.MiddleImage = global::ASP.Properties.Resources.setting_tab_middleH;
            this.cTabIgnorelist.Name = "cTabIgnorelist";
            this.cTabIgnorelist.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabIgnorelist.NormalForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.NormalHeight = 28;
            this.cTabIgnorelist.NormalIcon = null;
            this.cTabIgnorelist.NormalImage = null;
            this.cTabIgnorelist.RightImage = global::ASP.Properties.Resources.setting_tab_right;
            this.cTabIgnorelist.Size = new System.Drawing.Size(135, 28);
            this.cTabIgnorelist.SubHeading = "";
            this.cTabIgnorelist.SubHeadingDisabledFont = null;
            this.cTabIgnorelist.SubHeadingDisabledForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.SubHeadingDisplay = false;
            this.cTabIgnorelist.SubHeadingDownFont = null;
            this.cTabIgnorelist.SubHeadingDownForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.SubHeadingHoverFont = null;
            this.cTabIgnorelist.SubHeadingHoverForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.SubHeadingNormalFont = null;
            this.cTabIgnorelist.SubHeadingNormalForeColor = System.Drawing.Color.Empty;
            this.cTabIgnorelist.SubHeadingTextLeft = 0F;
            this.cTabIgnorelist.SubHeadingTextTop = 0F;
            this.cTabIgnorelist.SubHeadingUseTextLeft = false;
            this.cTabIgnorelist.SubHeadingUseTextTop = false;
            this.cTabIgnorelist.TabIndex = 110;
            this.cTabIgnorelist.TabStop = false;
            this.cTabIgnorelist.Text = "Exclusions";
            this.cTabIgnorelist.TextLeft = 0F;
            this.cTabIgnorelist.TextTop = 0F;
            this.cTabIgnorelist.ThreePartImage = true;
            this.cTabIgnorelist.UseIconLeft = false;
            this.cTabIgnorelist.UseIconTop = false;
            this.cTabIgnorelist.UseTextLeft = false;
            this.cTabIgnorelist.UseTextTop = false;
            this.cTabIgnorelist.Click += new System.EventHandler(this.cTabIgnorelist_Click);
            // 
            // cTabCustomScan
            // 
            this.cTabCustomScan.BorderColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.BorderWidth = 0;
            this.cTabCustomScan.Checked = true;
            this.cTabCustomScan.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cTabCustomScan.DisabledFont = null;
            this.cTabCustomScan.DisabledForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.DisabledIcon = null;
            this.cTabCustomScan.DisabledImage = null;
            this.cTabCustomScan.DownFont = null;
            this.cTabCustomScan.DownForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.DownHeight = 50;
            this.cTabCustomScan.DownIcon = null;
            this.cTabCustomScan.DownImage = null;
            this.cTabCustomScan.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabCustomScan.GroupName = "";
            this.cTabCustomScan.HoverFont = null;
            this.cTabCustomScan.HoverForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.HoverIcon = null;
            this.cTabCustomScan.HoverImage = null;
            this.cTabCustomScan.IconLeft = 0F;
            this.cTabCustomScan.IconTop = 0F;
            this.cTabCustomScan.ImageContainsDisableImage = true;
            this.cTabCustomScan.IncreaseBottom = 0;
            this.cTabCustomScan.IncreaseTop = 0;
            this.cTabCustomScan.LeftImage = global::ASP.Properties.Resources.setting_tab_left;
            this.cTabCustomScan.Location = new System.Drawing.Point(33, 19);
            this.cTabCustomScan.MiddleImage = global::ASP.Properties.Resources.setting_tab_middleH;
            this.cTabCustomScan.Name = "cTabCustomScan";
            this.cTabCustomScan.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cTabCustomScan.NormalForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.NormalHeight = 28;
            this.cTabCustomScan.NormalIcon = null;
            this.cTabCustomScan.NormalImage = null;
            this.cTabCustomScan.RightImage = global::ASP.Properties.Resources.setting_tab_right;
            this.cTabCustomScan.Size = new System.Drawing.Size(155, 28);
            this.cTabCustomScan.SubHeading = "";
            this.cTabCustomScan.SubHeadingDisabledFont = null;
            this.cTabCustomScan.SubHeadingDisabledForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.SubHeadingDisplay = false;
            this.cTabCustomScan.SubHeadingDownFont = null;
            this.cTabCustomScan.SubHeadingDownForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.SubHeadingHoverFont = null;
            this.cTabCustomScan.SubHeadingHoverForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.SubHeadingNormalFont = null;
            this.cTabCustomScan.SubHeadingNormalForeColor = System.Drawing.Color.Empty;
            this.cTabCustomScan.SubHeadingTextLeft = 0F;
            this.cTabCustomScan.SubHeadingTextTop = 0F;
            this.cTabCustomScan.SubHeadingUseTextLeft = false;
            this.cTabCustomScan.SubHeadingUseTextTop = false;
            this.cTabCustomScan.TabIndex = 109;
            this.cTabCustomScan.TabStop = false;
            this.cTabCustomScan.Text = "Real Time";
            this.cTabCustomScan.TextLeft = 0F;
            this.cTabCustomScan.TextTop = 0F;
            this.cTabCustomScan.ThreePartImage = true;
            this.cTabCustomScan.UseIconLeft = false;
            this.cTabCustomScan.UseIconTop = false;
            this.cTabCustomScan.UseTextLeft = false;
            this.cTabCustomScan.UseTextTop = false;
            this.cTabCustomScan.Click += new System.EventHandler(this.cTabCustomScan_Click);
            // 
            // cTabMainSettings
            // 
            this.cTabMainSettings.Controls.Add(this.tpMainSettings);
            this.cTabMainSettings.Controls.Add(this.tpIgnoreList);
            this.cTabMainSettings.Controls.Add(this.tpSchedule);
            this.cTabMainSettings.Controls.Add(this.tpInterface);
            this.cTabMainSettings.Controls.Add(this.tpUpdates);
            this.cTabMainSettings.Controls.Add(this.tpUpdateProgress);
            this.cTabMainSettings.Location = new System.Drawing.Point(0, 48);
            this.cTabMainSettings.Name = "cTabMainSettings";
            this.cTabMainSettings.SelectedIndex = 0;
            this.cTabMainSettings.Size = new System.Drawing.Size(760, 397);
            this.cTabMainSettings.TabIndex = 65;
            this.cTabMainSettings.TabStop = false;
            // 
            // tpMainSettings
            // 
            this.tpMainSettings.BackColor = System.Drawing.Color.White;
            this.tpMainSettings.Controls.Add(this.pnlFileList);
            this.tpMainSettings.Controls.Add(this.pnlDownloadSettingsHeader);
            this.tpMainSettings.Controls.Add(this.pnlMainButtons);
            this.tpMainSettings.Controls.Add(this.gbGeneral);
            this.tpMainSettings.Controls.Add(this.gbScanLevels);
            this.tpMainSettings.Location = new System.Drawing.Point(4, 22);
            this.tpMainSettings.Name = "tpMainSettings";
            this.tpMainSettings.Size = new System.Drawing.Size(752, 371);
            this.tpMainSettings.TabIndex = 7;
            this.tpMainSettings.Text = "Main Settings";
            // 
            // pnlFileList
            // 
            this.pnlFileList.Controls.Add(this.cBtnGetInfo);
            this.pnlFileList.Controls.Add(this.clbMainList);
            this.pnlFileList.Controls.Add(this.cBtnSaveMain);
            this.pnlFileList.Controls.Add(this.cBtnDefaults);
            this.pnlFileList.Location = new System.Drawing.Point(14, 182);
            this.pnlFileList.Name = "pnlFileList";
            this.pnlFileList.Size = new System.Drawing.Size(737, 143);
            this.pnlFileList.TabIndex = 110;
            // 
            // cBtnGetInfo
            // 
            this.cBtnGetInfo.DecreaseFontSizeAccordingToContent = true;
            this.cBtnGetInfo.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnGetInfo.DisabledFont = null;
            this.cBtnGetInfo.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnGetInfo.DisabledIcon = null;
            this.cBtnGetInfo.DownFont = null;
            this.cBtnGetInfo.DownForeColor = System.Drawing.Color.Black;
            this.cBtnGetInfo.DownIcon = null;
            this.cBtnGetInfo.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnGetInfo.ForeColor = System.Drawing.Color.Black;
            this.cBtnGetInfo.HoverFont = null;
            this.cBtnGetInfo.HoverForeColor = System.Drawing.Color.Black;
            this.cBtnGetInfo.HoverIcon = null;
            this.cBtnGetInfo.IconLeft = 0F;
            this.cBtnGetInfo.IconTop = 0F;
            this.cBtnGetInfo.ImageContainsDisableImage = true;
            this.cBtnGetInfo.LeftImage = global::ASP.Properties.Resources.graybtn_left;
            this.cBtnGetInfo.Location = new System.Drawing.Point(401, 11);
            this.cBtnGetInfo.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
            this.cBtnGetInfo.MinimumFontSize = 7F;
            this.cBtnGetInfo.Name = "cBtnGetInfo";
            this.cBtnGetInfo.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnGetInfo.NormalForeColor = System.Drawing.Color.Black;
            this.cBtnGetInfo.NormalIcon = null;
            this.cBtnGetInfo.RightImage = global::ASP.Properties.Resources.graybtn_right;
            this.cBtnGetInfo.Size = new System.Drawing.Size(100, 28);
            this.cBtnGetInfo.TabIndex = 110;
            this.cBtnGetInfo.TabStop = false;
            this.cBtnGetInfo.Text = "Get Info...";
            this.cBtnGetInfo.TextLeft = 0F;
            this.cBtnGetInfo.TextTop = 0F;
            this.cBtnGetInfo.ThreePartImage = true;
            this.cBtnGetInfo.UseIconLeft = false;
            this.cBtnGetInfo.UseIconTop = false;
            this.cBtnGetInfo.UseTextLeft = false;
            this.cBtnGetInfo.UseTextTop = false;
            this.cBtnGetInfo.Visible = false;
            this.cBtnGetInfo.Click += new System.EventHandler(this.cBtnGetInfo_Click);
            // 
            // clbMainList
            // 
            this.clbMainList.CheckOnClick = true;
            this.clbMainList.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.clbMainList.FormattingEnabled = true;
            this.clbMainList.Location = new System.Drawing.Point(8, 49);
            this.clbMainList.Name = "clbMainList";
            this.clbMainList.Size = new System.Drawing.Size(721, 84);
            this.clbMainList.TabIndex = 108;
            this.clbMainList.UseCompatibleTextRendering = true;
            this.clbMainList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbMainList_ItemCheck);
            this.clbMainList.Click += new System.EventHandler(this.clbMainList_Click);
            // 
            // cBtnSaveMain
            // 
            this.cBtnSaveMain.DecreaseFontSizeAccordingToContent = true;
            this.cBtnSaveMain.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnSaveMain.DisabledFont = null;
            this.cBtnSaveMain.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnSaveMain.DisabledIcon = null;
            this.cBtnSaveMain.DownFont = null;
            this.cBtnSaveMain.DownForeColor = System.Drawing.Color.Black;
            this.cBtnSaveMain.DownIcon = null;
            this.cBtnSaveMain.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnSaveMain.ForeColor = System.Drawing.Color.Black;
            this.cBtnSaveMain.HoverFont = null;
            this.cBtnSaveMain.HoverForeColor = System.Drawing.Color.Black;
            this.cBtnSaveMain.HoverIcon = null;
            this.cBtnSaveMain.IconLeft = 0F;
            this.cBtnSaveMain.IconTop = 0F;
            this.cBtnSaveMain.ImageContainsDisableImage = true;
            this.cBtnSaveMain.LeftImage = global::ASP.Properties.Resources.graybtn_left;
            this.cBtnSaveMain.Location = new System.Drawing.Point(627, 11);
            this.cBtnSaveMain.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
            this.cBtnSaveMain.MinimumFontSize = 7F;
            this.cBtnSaveMain.Name = "cBtnSaveMain";
            this.cBtnSaveMain.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnSaveMain.NormalForeColor = System.Drawing.Color.Black;
            this.cBtnSaveMain.NormalIcon = null;
            this.cBtnSaveMain.RightImage = global::ASP.Properties.Resources.graybtn_right;
            this.cBtnSaveMain.Size = new System.Drawing.Size(100, 28);
            this.cBtnSaveMain.TabIndex = 109;
            this.cBtnSaveMain.TabStop = false;
            this.cBtnSaveMain.Text = "Save";
            this.cBtnSaveMain.TextLeft = 0F;
            this.cBtnSaveMain.TextTop = 0F;
            this.cBtnSaveMain.ThreePartImage = true;
            this.cBtnSaveMain.UseIconLeft = false;
            this.cBtnSaveMain.UseIconTop = false;
            this.cBtnSaveMain.UseTextLeft = false;
            this.cBtnSaveMain.UseTextTop = false;
            this.cBtnSaveMain.Click += new System.EventHandler(this.cBtnSaveMain_Click);
            // 
            // cBtnDefaults
            // 
            this.cBtnDefaults.DecreaseFontSizeAccordingToContent = true;
            this.cBtnDefaults.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnDefaults.DisabledFont = null;
            this.cBtnDefaults.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnDefaults.DisabledIcon = null;
            this.cBtnDefaults.DownFont = null;
            this.cBtnDefaults.DownForeColor = System.Drawing.Color.Black;
            this.cBtnDefaults.DownIcon = null;
            this.cBtnDefaults.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnDefaults.ForeColor = System.Drawing.Color.Black;
            this.cBtnDefaults.HoverFont = null;
            this.cBtnDefaults.HoverForeColor = System.Drawing.Color.Black;
            this.cBtnDefaults.HoverIcon = null;
            this.cBtnDefaults.IconLeft = 0F;
            this.cBtnDefaults.IconTop = 0F;
            this.cBtnDefaults.ImageContainsDisableImage = true;
            this.cBtnDefaults.LeftImage = global::ASP.Properties.Resources.graybtn_left;
            this.cBtnDefaults.Location = new System.Drawing.Point(516, 11);
            this.cBtnDefaults.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
            this.cBtnDefaults.MinimumFontSize = 7F;
            this.cBtnDefaults.Name = "cBtnDefaults";
            this.cBtnDefaults.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnDefaults.NormalForeColor = System.Drawing.Color.Black;
            this.cBtnDefaults.NormalIcon = null;
            this.cBtnDefaults.RightImage = global::ASP.Properties.Resources.graybtn_right;
            this.cBtnDefaults.Size = new System.Drawing.Size(100, 28);
            this.cBtnDefaults.TabIndex = 22;
            this.cBtnDefaults.TabStop = false;
            this.cBtnDefaults.Text = "Defaults";
            this.cBtnDefaults.TextLeft = 0F;
            this.cBtnDefaults.TextTop = 0F;
            this.cBtnDefaults.ThreePartImage = true;
            this.cBtnDefaults.UseIconLeft = false;
            this.cBtnDefaults.UseIconTop = false;
            this.cBtnDefaults.UseTextLeft = false;
            this.cBtnDefaults.UseTextTop = false;
            this.cBtnDefaults.Click += new System.EventHandler(this.cBtnDefaults_Click);
            // 
            // pnlDownloadSettingsHeader
            // 
            this.pnlDownloadSettingsHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlDownloadSettingsHeader.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlDownloadSettingsHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlDownloadSettingsHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDownloadSettingsHeader.Controls.Add(this.lblDownloadSettings);
            this.pnlDownloadSettingsHeader.Curvature = 1;
            this.pnlDownloadSettingsHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlDownloadSettingsHeader.Name = "pnlDownloadSettingsHeader";
            this.pnlDownloadSettingsHeader.Size = new System.Drawing.Size(725, 25);
            this.pnlDownloadSettingsHeader.TabIndex = 64;
            // 
            // lblDownloadSettings
            // 
            this.lblDownloadSettings.AlternateFont = null;
            this.lblDownloadSettings.AutoSize = true;
            this.lblDownloadSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDownloadSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDownloadSettings.Location = new System.Drawing.Point(4, 5);
            this.lblDownloadSettings.MainFont = null;
            this.lblDownloadSettings.Name = "lblDownloadSettings";
            this.lblDownloadSettings.Size = new System.Drawing.Size(172, 18);
            this.lblDownloadSettings.TabIndex = 76;
            this.lblDownloadSettings.Text = "Download Settings";
            this.lblDownloadSettings.UseCompatibleTextRendering = true;
            // 
            // pnlMainButtons
            // 
            this.pnlMainButtons.BackColor = System.Drawing.Color.White;
            this.pnlMainButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlMainButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlMainButtons.Controls.Add(this.cBtnApplyMain);
            this.pnlMainButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlMainButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlMainButtons.Name = "pnlMainButtons";
            this.pnlMainButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlMainButtons.TabIndex = 107;
            // 
            // cBtnApplyMain
            // 
            this.cBtnApplyMain.DecreaseFontSizeAccordingToContent = true;
            this.cBtnApplyMain.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnApplyMain.DisabledFont = null;
            this.cBtnApplyMain.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnApplyMain.DisabledIcon = null;
            this.cBtnApplyMain.DownFont = null;
            this.cBtnApplyMain.DownForeColor = System.Drawing.Color.White;
            this.cBtnApplyMain.DownIcon = null;
            this.cBtnApplyMain.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnApplyMain.ForeColor = System.Drawing.Color.White;
            this.cBtnApplyMain.HoverFont = null;
            this.cBtnApplyMain.HoverForeColor = System.Drawing.Color.White;
            this.cBtnApplyMain.HoverIcon = null;
            this.cBtnApplyMain.IconLeft = 0F;
            this.cBtnApplyMain.IconTop = 0F;
            this.cBtnApplyMain.ImageContainsDisableImage = true;
            this.cBtnApplyMain.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnApplyMain.Location = new System.Drawing.Point(652, 14);
            this.cBtnApplyMain.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnApplyMain.MinimumFontSize = 7F;
            this.cBtnApplyMain.Name = "cBtnApplyMain";
            this.cBtnApplyMain.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnApplyMain.NormalForeColor = System.Drawing.Color.White;
            this.cBtnApplyMain.NormalIcon = null;
            this.cBtnApplyMain.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnApplyMain.Size = new System.Drawing.Size(100, 28);
            this.cBtnApplyMain.TabIndex = 21;
            this.cBtnApplyMain.TabStop = false;
            this.cBtnApplyMain.Text = "Apply";
            this.cBtnApplyMain.TextLeft = 0F;
            this.cBtnApplyMain.TextTop = 0F;
            this.cBtnApplyMain.ThreePartImage = true;
            this.cBtnApplyMain.UseIconLeft = false;
            this.cBtnApplyMain.UseIconTop = false;
            this.cBtnApplyMain.UseTextLeft = false;
            this.cBtnApplyMain.UseTextTop = false;
            this.cBtnApplyMain.Click += new System.EventHandler(this.cBtnApplyMain_Click);
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.tlpGeneral);
            this.gbGeneral.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbGeneral.Location = new System.Drawing.Point(18, 53);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Size = new System.Drawing.Size(725, 67);
            this.gbGeneral.TabIndex = 33;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "General";
            this.gbGeneral.UseCompatibleTextRendering = true;
            // 
            // tlpGeneral
            // 
            this.tlpGeneral.ColumnCount = 3;
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGeneral.Controls.Add(this.chkRunInBackground, 0, 1);
            this.tlpGeneral.Controls.Add(this.chkStartup, 0, 0);
            this.tlpGeneral.Controls.Add(this.chkSystem, 2, 0);
            this.tlpGeneral.Controls.Add(this.chkDesktop, 1, 0);
            this.tlpGeneral.Controls.Add(this.chkStartMenu, 0, 1);
            this.tlpGeneral.Location = new System.Drawing.Point(30, 14);
            this.tlpGeneral.Name = "tlpGeneral";
            this.tlpGeneral.RowCount = 2;
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 53.19149F));
            this.tlpGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46.80851F));
            this.tlpGeneral.Size = new System.Drawing.Size(681, 49);
            this.tlpGeneral.TabIndex = 112;
            // 
            // chkRunInBackground
            // 
            this.chkRunInBackground.AutoSize = true;
            this.chkRunInBackground.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkRunInBackground.Location = new System.Drawing.Point(230, 29);
            this.chkRunInBackground.Name = "chkRunInBackground";
            this.chkRunInBackground.Size = new System.Drawing.Size(122, 17);
            this.chkRunInBackground.TabIndex = 7;
            this.chkRunInBackground.Text = "Run in Background";
            this.chkRunInBackground.UseCompatibleTextRendering = true;
            this.chkRunInBackground.UseVisualStyleBackColor = true;
            this.chkRunInBackground.Click += new System.EventHandler(this.GeneralOption_Click);
            // 
            // chkStartup
            // 
            this.chkStartup.AutoSize = true;
            this.chkStartup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkStartup.Location = new System.Drawing.Point(3, 3);
            this.chkStartup.Name = "chkStartup";
            this.chkStartup.Size = new System.Drawing.Size(68, 19);
            this.chkStartup.TabIndex = 1;
            this.chkStartup.Text = "Startup";
            this.chkStartup.UseCompatibleTextRendering = true;
            this.chkStartup.UseVisualStyleBackColor = true;
            this.chkStartup.Click += new System.EventHandler(this.GeneralOption_Click);
            // 
            // chkSystem
            // 
            this.chkSystem.AutoSize = true;
            this.chkSystem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSystem.Location = new System.Drawing.Point(457, 3);
            this.chkSystem.Name = "chkSystem";
            this.chkSystem.Size = new System.Drawing.Size(69, 19);
            this.chkSystem.TabIndex = 5;
            this.chkSystem.Text = "System";
            this.chkSystem.UseCompatibleTextRendering = true;
            this.chkSystem.UseVisualStyleBackColor = true;
            this.chkSystem.Click += new System.EventHandler(this.GeneralOption_Click);
            // 
            // chkDesktop
            // 
            this.chkDesktop.AutoSize = true;
            this.chkDesktop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDesktop.Location = new System.Drawing.Point(230, 3);
            this.chkDesktop.Name = "chkDesktop";
            this.chkDesktop.Size = new System.Drawing.Size(68, 19);
            this.chkDesktop.TabIndex = 2;
            this.chkDesktop.Text = "Desktop";
            this.chkDesktop.UseCompatibleTextRendering = true;
            this.chkDesktop.UseVisualStyleBackColor = true;
            this.chkDesktop.Click += new System.EventHandler(this.GeneralOption_Click);
            // 
            // chkStartMenu
            // 
            this.chkStartMenu.AutoSize = true;
            this.chkStartMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkStartMenu.Location = new System.Drawing.Point(3, 29);
            this.chkStartMenu.Name = "chkStartMenu";
            this.chkStartMenu.Size = new System.Drawing.Size(85, 17);
            this.chkStartMenu.TabIndex = 6;
            this.chkStartMenu.Text = "Start Menu";
            this.chkStartMenu.UseCompatibleTextRendering = true;
            this.chkStartMenu.UseVisualStyleBackColor = true;
            this.chkStartMenu.Click += new System.EventHandler(this.GeneralOption_Click);
            // 
            // gbScanLevels
            // 
            this.gbScanLevels.Controls.Add(this.tlpScanLevels);
            this.gbScanLevels.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbScanLevels.Location = new System.Drawing.Point(18, 131);
            this.gbScanLevels.Name = "gbScanLevels";
            this.gbScanLevels.Size = new System.Drawing.Size(725, 45);
            this.gbScanLevels.TabIndex = 32;
            this.gbScanLevels.TabStop = false;
            this.gbScanLevels.Text = "Scan Levels";
            this.gbScanLevels.UseCompatibleTextRendering = true;
            // 
            // tlpScanLevels
            // 
            this.tlpScanLevels.AutoSize = true;
            this.tlpScanLevels.ColumnCount = 3;
            this.tlpScanLevels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpScanLevels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpScanLevels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpScanLevels.Controls.Add(this.rbCustomScan, 2, 0);
            this.tlpScanLevels.Controls.Add(this.rbDeepScan, 1, 0);
            this.tlpScanLevels.Controls.Add(this.rbQuickScan, 0, 0);
            this.tlpScanLevels.Location = new System.Drawing.Point(30, 15);
            this.tlpScanLevels.Name = "tlpScanLevels";
            this.tlpScanLevels.RowCount = 1;
            this.tlpScanLevels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScanLevels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpScanLevels.Size = new System.Drawing.Size(451, 26);
            this.tlpScanLevels.TabIndex = 111;
            // 
            // rbCustomScan
            // 
            this.rbCustomScan.AutoSize = true;
            this.rbCustomScan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCustomScan.Location = new System.Drawing.Point(303, 3);
            this.rbCustomScan.Name = "rbCustomScan";
            this.rbCustomScan.Size = new System.Drawing.Size(97, 19);
            this.rbCustomScan.TabIndex = 27;
            this.rbCustomScan.Text = "Custom Scan";
            this.rbCustomScan.UseCompatibleTextRendering = true;
            this.rbCustomScan.UseVisualStyleBackColor = true;
            this.rbCustomScan.Click += new System.EventHandler(this.rbCustomScan_Click);
            // 
            // rbDeepScan
            // 
            this.rbDeepScan.AutoSize = true;
            this.rbDeepScan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDeepScan.Location = new System.Drawing.Point(153, 3);
            this.rbDeepScan.Name = "rbDeepScan";
            this.rbDeepScan.Size = new System.Drawing.Size(80, 19);
            this.rbDeepScan.TabIndex = 30;
            this.rbDeepScan.Text = "Deep Scan";
            this.rbDeepScan.UseCompatibleTextRendering = true;
            this.rbDeepScan.UseVisualStyleBackColor = true;
            this.rbDeepScan.Click += new System.EventHandler(this.rbDeepScan_Click);
            // 
            // rbQuickScan
            // 
            this.rbQuickScan.AutoSize = true;
            this.rbQuickScan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbQuickScan.Location = new System.Drawing.Point(3, 3);
            this.rbQuickScan.Name = "rbQuickScan";
            this.rbQuickScan.Size = new System.Drawing.Size(86, 19);
            this.rbQuickScan.TabIndex = 31;
            this.rbQuickScan.Text = "Quick Scan";
            this.rbQuickScan.UseCompatibleTextRendering = true;
            this.rbQuickScan.UseVisualStyleBackColor = true;
            this.rbQuickScan.Click += new System.EventHandler(this.rbQuickScan_Click);
            // 
            // tpIgnoreList
            // 
            this.tpIgnoreList.BackColor = System.Drawing.Color.White;
            this.tpIgnoreList.Controls.Add(this.clbExclusions);
            this.tpIgnoreList.Controls.Add(this.pnlExclusionsHeader);
            this.tpIgnoreList.Controls.Add(this.pnlExclusionButtons);
            this.tpIgnoreList.Location = new System.Drawing.Point(4, 22);
            this.tpIgnoreList.Name = "tpIgnoreList";
            this.tpIgnoreList.Size = new System.Drawing.Size(752, 371);
            this.tpIgnoreList.TabIndex = 5;
            this.tpIgnoreList.Text = "Ignore List";
            // 
            // clbExclusions
            // 
            this.clbExclusions.CheckOnClick = true;
            this.clbExclusions.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.clbExclusions.FormattingEnabled = true;
            this.clbExclusions.Location = new System.Drawing.Point(18, 76);
            this.clbExclusions.Name = "clbExclusions";
            this.clbExclusions.Size = new System.Drawing.Size(721, 228);
            this.clbExclusions.TabIndex = 109;
            this.clbExclusions.UseCompatibleTextRendering = true;
            this.clbExclusions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbExclusions_ItemCheck);
            // 
            // pnlExclusionsHeader
            // 
            this.pnlExclusionsHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlExclusionsHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlExclusionsHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlExclusionsHeader.Controls.Add(this.lblExclusions);
            this.pnlExclusionsHeader.Curvature = 1;
            this.pnlExclusionsHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlExclusionsHeader.Name = "pnlExclusionsHeader";
            this.pnlExclusionsHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlExclusionsHeader.TabIndex = 71;
            // 
            // lblExclusions
            // 
            this.lblExclusions.AlternateFont = null;
            this.lblExclusions.AutoSize = true;
            this.lblExclusions.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblExclusions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExclusions.Location = new System.Drawing.Point(9, 5);
            this.lblExclusions.MainFont = null;
            this.lblExclusions.Name = "lblExclusions";
            this.lblExclusions.Size = new System.Drawing.Size(259, 18);
            this.lblExclusions.TabIndex = 76;
            this.lblExclusions.Text = "Files and Folders Excluded from Scan";
            this.lblExclusions.UseCompatibleTextRendering = true;
            // 
            // pnlExclusionButtons
            // 
            this.pnlExclusionButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlExclusionButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlExclusionButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlExclusionButtons.BorderColor = System.Drawing.Color.DarkGray;
            this.pnlExclusionButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlExclusionButtons.Controls.Add(this.cBtnExcRemove);
            this.pnlExclusionButtons.Controls.Add(this.cBtnExcAddFile);
            this.pnlExclusionButtons.Controls.Add(this.cBtnExcDelete);
            this.pnlExclusionButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlExclusionButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlExclusionButtons.Name = "pnlExclusionButtons";
            this.pnlExclusionButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlExclusionButtons.TabIndex = 70;
            // 
            // cBtnExcRemove
            // 
            this.cBtnExcRemove.DecreaseFontSizeAccordingToContent = true;
            this.cBtnExcRemove.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnExcRemove.DisabledFont = null;
            this.cBtnExcRemove.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnExcRemove.DisabledIcon = null;
            this.cBtnExcRemove.DownFont = null;
            this.cBtnExcRemove.DownForeColor = System.Drawing.Color.White;
            this.cBtnExcRemove.DownIcon = null;
            this.cBtnExcRemove.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcRemove.ForeColor = System.Drawing.Color.White;
            this.cBtnExcRemove.HoverFont = null;
            this.cBtnExcRemove.HoverForeColor = System.Drawing.Color.White;
            this.cBtnExcRemove.HoverIcon = null;
            this.cBtnExcRemove.IconLeft = 0F;
            this.cBtnExcRemove.IconTop = 0F;
            this.cBtnExcRemove.ImageContainsDisableImage = true;
            this.cBtnExcRemove.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnExcRemove.Location = new System.Drawing.Point(652, 14);
            this.cBtnExcRemove.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnExcRemove.MinimumFontSize = 7F;
            this.cBtnExcRemove.Name = "cBtnExcRemove";
            this.cBtnExcRemove.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcRemove.NormalForeColor = System.Drawing.Color.White;
            this.cBtnExcRemove.NormalIcon = null;
            this.cBtnExcRemove.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnExcRemove.Size = new System.Drawing.Size(100, 28);
            this.cBtnExcRemove.TabIndex = 22;
            this.cBtnExcRemove.TabStop = false;
            this.cBtnExcRemove.Text = "Delete";
            this.cBtnExcRemove.TextLeft = 0F;
            this.cBtnExcRemove.TextTop = 0F;
            this.cBtnExcRemove.ThreePartImage = true;
            this.cBtnExcRemove.UseIconLeft = false;
            this.cBtnExcRemove.UseIconTop = false;
            this.cBtnExcRemove.UseTextLeft = false;
            this.cBtnExcRemove.UseTextTop = false;
            this.cBtnExcRemove.Click += new System.EventHandler(this.cBtnExcRemove_Click);
            // 
            // cBtnExcAddFile
            // 
            this.cBtnExcAddFile.DecreaseFontSizeAccordingToContent = true;
            this.cBtnExcAddFile.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnExcAddFile.DisabledFont = null;
            this.cBtnExcAddFile.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnExcAddFile.DisabledIcon = null;
            this.cBtnExcAddFile.DownFont = null;
            this.cBtnExcAddFile.DownForeColor = System.Drawing.Color.White;
            this.cBtnExcAddFile.DownIcon = null;
            this.cBtnExcAddFile.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcAddFile.ForeColor = System.Drawing.Color.White;
            this.cBtnExcAddFile.HoverFont = null;
            this.cBtnExcAddFile.HoverForeColor = System.Drawing.Color.White;
            this.cBtnExcAddFile.HoverIcon = null;
            this.cBtnExcAddFile.IconLeft = 0F;
            this.cBtnExcAddFile.IconTop = 0F;
            this.cBtnExcAddFile.ImageContainsDisableImage = true;
            this.cBtnExcAddFile.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnExcAddFile.Location = new System.Drawing.Point(532, 14);
            this.cBtnExcAddFile.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnExcAddFile.MinimumFontSize = 7F;
            this.cBtnExcAddFile.Name = "cBtnExcAddFile";
            this.cBtnExcAddFile.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcAddFile.NormalForeColor = System.Drawing.Color.White;
            this.cBtnExcAddFile.NormalIcon = null;
            this.cBtnExcAddFile.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnExcAddFile.Size = new System.Drawing.Size(100, 28);
            this.cBtnExcAddFile.TabIndex = 21;
            this.cBtnExcAddFile.TabStop = false;
            this.cBtnExcAddFile.Text = "Add File";
            this.cBtnExcAddFile.TextLeft = 0F;
            this.cBtnExcAddFile.TextTop = 0F;
            this.cBtnExcAddFile.ThreePartImage = true;
            this.cBtnExcAddFile.UseIconLeft = false;
            this.cBtnExcAddFile.UseIconTop = false;
            this.cBtnExcAddFile.UseTextLeft = false;
            this.cBtnExcAddFile.UseTextTop = false;
            this.cBtnExcAddFile.Click += new System.EventHandler(this.cBtnExcAddFile_Click);
            // 
            // cBtnExcDelete
            // 
            this.cBtnExcDelete.DecreaseFontSizeAccordingToContent = true;
            this.cBtnExcDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnExcDelete.DisabledFont = null;
            this.cBtnExcDelete.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnExcDelete.DisabledIcon = null;
            this.cBtnExcDelete.DownFont = null;
            this.cBtnExcDelete.DownForeColor = System.Drawing.Color.White;
            this.cBtnExcDelete.DownIcon = null;
            this.cBtnExcDelete.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcDelete.ForeColor = System.Drawing.Color.White;
            this.cBtnExcDelete.HoverFont = null;
            this.cBtnExcDelete.HoverForeColor = System.Drawing.Color.White;
            this.cBtnExcDelete.HoverIcon = null;
            this.cBtnExcDelete.IconLeft = 0F;
            this.cBtnExcDelete.IconTop = 0F;
            this.cBtnExcDelete.ImageContainsDisableImage = true;
            this.cBtnExcDelete.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnExcDelete.Location = new System.Drawing.Point(412, 14);
            this.cBtnExcDelete.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnExcDelete.MinimumFontSize = 7F;
            this.cBtnExcDelete.Name = "cBtnExcDelete";
            this.cBtnExcDelete.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cBtnExcDelete.NormalForeColor = System.Drawing.Color.White;
            this.cBtnExcDelete.NormalIcon = null;
            this.cBtnExcDelete.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnExcDelete.Size = new System.Drawing.Size(100, 28);
            this.cBtnExcDelete.TabIndex = 20;
            this.cBtnExcDelete.TabStop = false;
            this.cBtnExcDelete.Text = "Add Folder";
            this.cBtnExcDelete.TextLeft = 0F;
            this.cBtnExcDelete.TextTop = 0F;
            this.cBtnExcDelete.ThreePartImage = true;
            this.cBtnExcDelete.UseIconLeft = false;
            this.cBtnExcDelete.UseIconTop = false;
            this.cBtnExcDelete.UseTextLeft = false;
            this.cBtnExcDelete.UseTextTop = false;
            this.cBtnExcDelete.Click += new System.EventHandler(this.cBtnExcDelete_Click);
            // 
            // tpSchedule
            // 
            this.tpSchedule.BackColor = System.Drawing.Color.White;
            this.tpSchedule.Controls.Add(this.gbShutdown);
            this.tpSchedule.Controls.Add(this.pnlScheduleButtons);
            this.tpSchedule.Controls.Add(this.chkLockComputer);
            this.tpSchedule.Controls.Add(this.pnlScheduleHeader);
            this.tpSchedule.Controls.Add(this.chkDisableOnBattery);
            this.tpSchedule.Controls.Add(this.gbStartWindows);
            this.tpSchedule.Controls.Add(this.tlpSpecify);
            this.tpSchedule.Controls.Add(this.pnlScheduleTime);
            this.tpSchedule.Controls.Add(this.gbScanCompleted);
            this.tpSchedule.Location = new System.Drawing.Point(4, 22);
            this.tpSchedule.Name = "tpSchedule";
            this.tpSchedule.Size = new System.Drawing.Size(752, 371);
            this.tpSchedule.TabIndex = 4;
            this.tpSchedule.Text = "Schedule";
            // 
            // gbShutdown
            // 
            this.gbShutdown.Controls.Add(this.chkShutdownAfterScan);
            this.gbShutdown.Controls.Add(this.chkShutdownAfterDelay);
            this.gbShutdown.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbShutdown.Location = new System.Drawing.Point(14, 280);
            this.gbShutdown.Name = "gbShutdown";
            this.gbShutdown.Size = new System.Drawing.Size(721, 47);
            this.gbShutdown.TabIndex = 125;
            this.gbShutdown.TabStop = false;
            this.gbShutdown.Text = "Shutdown";
            this.gbShutdown.UseCompatibleTextRendering = true;
            // 
            // chkShutdownAfterScan
            // 
            this.chkShutdownAfterScan.AutoSize = true;
            this.chkShutdownAfterScan.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkShutdownAfterScan.ForeColor = System.Drawing.Color.Black;
            this.chkShutdownAfterScan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShutdownAfterScan.Location = new System.Drawing.Point(339, 20);
            this.chkShutdownAfterScan.Name = "chkShutdownAfterScan";
            this.chkShutdownAfterScan.Size = new System.Drawing.Size(86, 19);
            this.chkShutdownAfterScan.TabIndex = 114;
            this.chkShutdownAfterScan.Text = "After Scan";
            this.chkShutdownAfterScan.UseCompatibleTextRendering = true;
            this.chkShutdownAfterScan.UseVisualStyleBackColor = true;
            this.chkShutdownAfterScan.CheckedChanged += new System.EventHandler(this.chkShutdownAfterScan_CheckedChanged);
            // 
            // chkShutdownAfterDelay
            // 
            this.chkShutdownAfterDelay.AutoSize = true;
            this.chkShutdownAfterDelay.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkShutdownAfterDelay.ForeColor = System.Drawing.Color.Black;
            this.chkShutdownAfterDelay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShutdownAfterDelay.Location = new System.Drawing.Point(15, 20);
            this.chkShutdownAfterDelay.Name = "chkShutdownAfterDelay";
            this.chkShutdownAfterDelay.Size = new System.Drawing.Size(94, 19);
            this.chkShutdownAfterDelay.TabIndex = 115;
            this.chkShutdownAfterDelay.Text = "After Delay";
            this.chkShutdownAfterDelay.UseCompatibleTextRendering = true;
            this.chkShutdownAfterDelay.UseVisualStyleBackColor = true;
            this.chkShutdownAfterDelay.CheckedChanged += new System.EventHandler(this.chkShutdownAfterDelay_CheckedChanged);
            // 
            // pnlScheduleButtons
            // 
            this.pnlScheduleButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlScheduleButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlScheduleButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlScheduleButtons.Controls.Add(this.cBtnSaveSchedule);
            this.pnlScheduleButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlScheduleButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlScheduleButtons.Name = "pnlScheduleButtons";
            this.pnlScheduleButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlScheduleButtons.TabIndex = 106;
            // 
            // cBtnSaveSchedule
            // 
            this.cBtnSaveSchedule.DecreaseFontSizeAccordingToContent = true;
            this.cBtnSaveSchedule.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnSaveSchedule.DisabledFont = null;
            this.cBtnSaveSchedule.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnSaveSchedule.DisabledIcon = null;
            this.cBtnSaveSchedule.DownFont = null;
            this.cBtnSaveSchedule.DownForeColor = System.Drawing.Color.White;
            this.cBtnSaveSchedule.DownIcon = null;
            this.cBtnSaveSchedule.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnSaveSchedule.ForeColor = System.Drawing.Color.White;
            this.cBtnSaveSchedule.HoverFont = null;
            this.cBtnSaveSchedule.HoverForeColor = System.Drawing.Color.White;
            this.cBtnSaveSchedule.HoverIcon = null;
            this.cBtnSaveSchedule.IconLeft = 0F;
            this.cBtnSaveSchedule.IconTop = 0F;
            this.cBtnSaveSchedule.ImageContainsDisableImage = true;
            this.cBtnSaveSchedule.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnSaveSchedule.Location = new System.Drawing.Point(652, 14);
            this.cBtnSaveSchedule.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnSaveSchedule.MinimumFontSize = 7F;
            this.cBtnSaveSchedule.Name = "cBtnSaveSchedule";
            this.cBtnSaveSchedule.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnSaveSchedule.NormalForeColor = System.Drawing.Color.White;
            this.cBtnSaveSchedule.NormalIcon = null;
            this.cBtnSaveSchedule.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnSaveSchedule.Size = new System.Drawing.Size(100, 28);
            this.cBtnSaveSchedule.TabIndex = 1;
            this.cBtnSaveSchedule.TabStop = false;
            this.cBtnSaveSchedule.Text = "Save";
            this.cBtnSaveSchedule.TextLeft = 0F;
            this.cBtnSaveSchedule.TextTop = 0F;
            this.cBtnSaveSchedule.ThreePartImage = true;
            this.cBtnSaveSchedule.UseIconLeft = false;
            this.cBtnSaveSchedule.UseIconTop = false;
            this.cBtnSaveSchedule.UseTextLeft = false;
            this.cBtnSaveSchedule.UseTextTop = false;
            this.cBtnSaveSchedule.Click += new System.EventHandler(this.cBtnSaveSchedule_Click);
            // 
            // chkLockComputer
            // 
            this.chkLockComputer.AutoSize = true;
            this.chkLockComputer.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkLockComputer.ForeColor = System.Drawing.Color.Black;
            this.chkLockComputer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLockComputer.Location = new System.Drawing.Point(567, 254);
            this.chkLockComputer.Name = "chkLockComputer";
            this.chkLockComputer.Size = new System.Drawing.Size(162, 19);
            this.chkLockComputer.TabIndex = 122;
            this.chkLockComputer.Text = "Lock the Computer";
            this.chkLockComputer.UseCompatibleTextRendering = true;
            this.chkLockComputer.UseVisualStyleBackColor = true;
            this.chkLockComputer.Visible = false;
            this.chkLockComputer.CheckedChanged += new System.EventHandler(this.ScheduleOption_CheckedChanged);
            // 
            // pnlScheduleHeader
            // 
            this.pnlScheduleHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlScheduleHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlScheduleHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlScheduleHeader.Controls.Add(this.lblScheduleHeader);
            this.pnlScheduleHeader.Curvature = 1;
            this.pnlScheduleHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlScheduleHeader.Name = "pnlScheduleHeader";
            this.pnlScheduleHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlScheduleHeader.TabIndex = 120;
            // 
            // lblScheduleHeader
            // 
            this.lblScheduleHeader.AlternateFont = null;
            this.lblScheduleHeader.AutoSize = true;
            this.lblScheduleHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblScheduleHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblScheduleHeader.Location = new System.Drawing.Point(4, 6);
            this.lblScheduleHeader.MainFont = null;
            this.lblScheduleHeader.Name = "lblScheduleHeader";
            this.lblScheduleHeader.Size = new System.Drawing.Size(231, 18);
            this.lblScheduleHeader.TabIndex = 76;
            this.lblScheduleHeader.Text = "Automatically Scan at Given Time";
            this.lblScheduleHeader.UseCompatibleTextRendering = true;
            // 
            // chkDisableOnBattery
            // 
            this.chkDisableOnBattery.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkDisableOnBattery.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkDisableOnBattery.ForeColor = System.Drawing.Color.Black;
            this.chkDisableOnBattery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDisableOnBattery.Location = new System.Drawing.Point(354, 217);
            this.chkDisableOnBattery.Name = "chkDisableOnBattery";
            this.chkDisableOnBattery.Size = new System.Drawing.Size(384, 34);
            this.chkDisableOnBattery.TabIndex = 123;
            this.chkDisableOnBattery.Text = "Disable Scheduled Scan Reminders When on Battery Power.";
            this.chkDisableOnBattery.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkDisableOnBattery.UseCompatibleTextRendering = true;
            this.chkDisableOnBattery.UseVisualStyleBackColor = true;
            this.chkDisableOnBattery.CheckedChanged += new System.EventHandler(this.ScheduleOption_CheckedChanged);
            // 
            // gbStartWindows
            // 
            this.gbStartWindows.Controls.Add(this.tlpScheduleFrequency);
            this.gbStartWindows.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbStartWindows.Location = new System.Drawing.Point(11, 51);
            this.gbStartWindows.Name = "gbStartWindows";
            this.gbStartWindows.Size = new System.Drawing.Size(721, 43);
            this.gbStartWindows.TabIndex = 118;
            this.gbStartWindows.TabStop = false;
            this.gbStartWindows.Text = "When starting windows";
            this.gbStartWindows.UseCompatibleTextRendering = true;
            // 
            // tlpScheduleFrequency
            // 
            this.tlpScheduleFrequency.AutoSize = true;
            this.tlpScheduleFrequency.ColumnCount = 4;
            this.tlpScheduleFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScheduleFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScheduleFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScheduleFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScheduleFrequency.Controls.Add(this.rbEvery7Days, 3, 0);
            this.tlpScheduleFrequency.Controls.Add(this.rbDisableSchedule, 0, 0);
            this.tlpScheduleFrequency.Controls.Add(this.rbEveryday, 2, 0);
            this.tlpScheduleFrequency.Controls.Add(this.rbMonthly, 1, 0);
            this.tlpScheduleFrequency.Location = new System.Drawing.Point(58, 15);
            this.tlpScheduleFrequency.Name = "tlpScheduleFrequency";
            this.tlpScheduleFrequency.RowCount = 1;
            this.tlpScheduleFrequency.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScheduleFrequency.Size = new System.Drawing.Size(472, 26);
            this.tlpScheduleFrequency.TabIndex = 113;
            // 
            // rbEvery7Days
            // 
            this.rbEvery7Days.AutoSize = true;
            this.rbEvery7Days.Checked = true;
            this.rbEvery7Days.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbEvery7Days.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbEvery7Days.Location = new System.Drawing.Point(357, 3);
            this.rbEvery7Days.Name = "rbEvery7Days";
            this.rbEvery7Days.Size = new System.Drawing.Size(112, 19);
            this.rbEvery7Days.TabIndex = 31;
            this.rbEvery7Days.TabStop = true;
            this.rbEvery7Days.Text = "Every 7 days";
            this.rbEvery7Days.UseCompatibleTextRendering = true;
            this.rbEvery7Days.UseVisualStyleBackColor = true;
            this.rbEvery7Days.CheckedChanged += new System.EventHandler(this.rbEvery7Days_CheckedChanged);
            // 
            // rbDisableSchedule
            // 
            this.rbDisableSchedule.AutoSize = true;
            this.rbDisableSchedule.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbDisableSchedule.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDisableSchedule.Location = new System.Drawing.Point(3, 3);
            this.rbDisableSchedule.Name = "rbDisableSchedule";
            this.rbDisableSchedule.Size = new System.Drawing.Size(75, 19);
            this.rbDisableSchedule.TabIndex = 30;
            this.rbDisableSchedule.Text = "Disable";
            this.rbDisableSchedule.UseCompatibleTextRendering = true;
            this.rbDisableSchedule.UseVisualStyleBackColor = true;
            this.rbDisableSchedule.CheckedChanged += new System.EventHandler(this.rbDisableSchedule_CheckedChanged);
            // 
            // rbEveryday
            // 
            this.rbEveryday.AutoSize = true;
            this.rbEveryday.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbEveryday.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbEveryday.Location = new System.Drawing.Point(239, 3);
            this.rbEveryday.Name = "rbEveryday";
            this.rbEveryday.Size = new System.Drawing.Size(86, 19);
            this.rbEveryday.TabIndex = 29;
            this.rbEveryday.Text = "Everyday";
            this.rbEveryday.UseCompatibleTextRendering = true;
            this.rbEveryday.UseVisualStyleBackColor = true;
            this.rbEveryday.CheckedChanged += new System.EventHandler(this.rbEveryday_CheckedChanged);
            // 
            // rbMonthly
            // 
            this.rbMonthly.AutoSize = true;
            this.rbMonthly.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbMonthly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbMonthly.Location = new System.Drawing.Point(121, 3);
            this.rbMonthly.Name = "rbMonthly";
            this.rbMonthly.Size = new System.Drawing.Size(77, 19);
            this.rbMonthly.TabIndex = 27;
            this.rbMonthly.Text = "Monthly";
            this.rbMonthly.UseCompatibleTextRendering = true;
            this.rbMonthly.UseVisualStyleBackColor = true;
            this.rbMonthly.CheckedChanged += new System.EventHandler(this.rbMonthly_CheckedChanged);
            // 
            // tlpSpecify
            // 
            this.tlpSpecify.AutoSize = true;
            this.tlpSpecify.ColumnCount = 2;
            this.tlpSpecify.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSpecify.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSpecify.Controls.Add(this.lblSpecifyTime, 0, 0);
            this.tlpSpecify.Controls.Add(this.lblSpecifyDate, 1, 0);
            this.tlpSpecify.Location = new System.Drawing.Point(15, 251);
            this.tlpSpecify.Name = "tlpSpecify";
            this.tlpSpecify.RowCount = 1;
            this.tlpSpecify.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSpecify.Size = new System.Drawing.Size(226, 26);
            this.tlpSpecify.TabIndex = 124;
            // 
            // lblSpecifyTime
            // 
            this.lblSpecifyTime.AlternateFont = null;
            this.lblSpecifyTime.AutoSize = true;
            this.lblSpecifyTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSpecifyTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSpecifyTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpecifyTime.Location = new System.Drawing.Point(3, 3);
            this.lblSpecifyTime.MainFont = null;
            this.lblSpecifyTime.Margin = new System.Windows.Forms.Padding(3);
            this.lblSpecifyTime.Name = "lblSpecifyTime";
            this.lblSpecifyTime.Size = new System.Drawing.Size(88, 20);
            this.lblSpecifyTime.TabIndex = 32;
            this.lblSpecifyTime.Text = "Specify Time:";
            this.lblSpecifyTime.UseCompatibleTextRendering = true;
            // 
            // lblSpecifyDate
            // 
            this.lblSpecifyDate.AlternateFont = null;
            this.lblSpecifyDate.AutoSize = true;
            this.lblSpecifyDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSpecifyDate.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSpecifyDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpecifyDate.Location = new System.Drawing.Point(97, 3);
            this.lblSpecifyDate.MainFont = null;
            this.lblSpecifyDate.Margin = new System.Windows.Forms.Padding(3);
            this.lblSpecifyDate.Name = "lblSpecifyDate";
            this.lblSpecifyDate.Size = new System.Drawing.Size(126, 20);
            this.lblSpecifyDate.TabIndex = 33;
            this.lblSpecifyDate.Text = "Specify Date:";
            this.lblSpecifyDate.UseCompatibleTextRendering = true;
            // 
            // pnlScheduleTime
            // 
            this.pnlScheduleTime.Controls.Add(this.tlpStartupOptions);
            this.pnlScheduleTime.Controls.Add(this.lblStartupOptions);
            this.pnlScheduleTime.Controls.Add(this.dtpScheduleDate);
            this.pnlScheduleTime.Controls.Add(this.dtpScheduleTime);
            this.pnlScheduleTime.Location = new System.Drawing.Point(15, 102);
            this.pnlScheduleTime.Name = "pnlScheduleTime";
            this.pnlScheduleTime.Size = new System.Drawing.Size(327, 148);
            this.pnlScheduleTime.TabIndex = 121;
            // 
            // tlpStartupOptions
            // 
            this.tlpStartupOptions.AutoSize = true;
            this.tlpStartupOptions.ColumnCount = 1;
            this.tlpStartupOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStartupOptions.Controls.Add(this.optConvenient, 0, 0);
            this.tlpStartupOptions.Controls.Add(this.optAtGivenTime, 0, 1);
            this.tlpStartupOptions.Location = new System.Drawing.Point(11, 89);
            this.tlpStartupOptions.Name = "tlpStartupOptions";
            this.tlpStartupOptions.RowCount = 2;
            this.tlpStartupOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStartupOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStartupOptions.Size = new System.Drawing.Size(222, 51);
            this.tlpStartupOptions.TabIndex = 112;
            // 
            // optConvenient
            // 
            this.optConvenient.AutoSize = true;
            this.optConvenient.Checked = true;
            this.optConvenient.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optConvenient.ForeColor = System.Drawing.Color.Black;
            this.optConvenient.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optConvenient.Location = new System.Drawing.Point(3, 3);
            this.optConvenient.Name = "optConvenient";
            this.optConvenient.Size = new System.Drawing.Size(105, 19);
            this.optConvenient.TabIndex = 104;
            this.optConvenient.TabStop = true;
            this.optConvenient.Text = "Convenient";
            this.optConvenient.UseCompatibleTextRendering = true;
            this.optConvenient.UseVisualStyleBackColor = true;
            this.optConvenient.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // optAtGivenTime
            // 
            this.optAtGivenTime.AutoSize = true;
            this.optAtGivenTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optAtGivenTime.ForeColor = System.Drawing.Color.Black;
            this.optAtGivenTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optAtGivenTime.Location = new System.Drawing.Point(3, 28);
            this.optAtGivenTime.Name = "optAtGivenTime";
            this.optAtGivenTime.Size = new System.Drawing.Size(95, 19);
            this.optAtGivenTime.TabIndex = 105;
            this.optAtGivenTime.Text = "At Given Time";
            this.optAtGivenTime.UseCompatibleTextRendering = true;
            this.optAtGivenTime.UseVisualStyleBackColor = true;
            this.optAtGivenTime.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // lblStartupOptions
            // 
            this.lblStartupOptions.AutoSize = true;
            this.lblStartupOptions.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStartupOptions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStartupOptions.Location = new System.Drawing.Point(12, 8);
            this.lblStartupOptions.Name = "lblStartupOptions";
            this.lblStartupOptions.Size = new System.Drawing.Size(173, 18);
            this.lblStartupOptions.TabIndex = 28;
            this.lblStartupOptions.Text = "Computer Startup Options";
            this.lblStartupOptions.UseCompatibleTextRendering = true;
            // 
            // dtpScheduleDate
            // 
            this.dtpScheduleDate.CustomFormat = "dddd, MMMM d, yyyy";
            this.dtpScheduleDate.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtpScheduleDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpScheduleDate.Location = new System.Drawing.Point(12, 29);
            this.dtpScheduleDate.Name = "dtpScheduleDate";
            this.dtpScheduleDate.Size = new System.Drawing.Size(222, 21);
            this.dtpScheduleDate.TabIndex = 29;
            this.dtpScheduleDate.ValueChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // dtpScheduleTime
            // 
            this.dtpScheduleTime.CustomFormat = "hh:mmtt";
            this.dtpScheduleTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtpScheduleTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpScheduleTime.Location = new System.Drawing.Point(12, 59);
            this.dtpScheduleTime.Name = "dtpScheduleTime";
            this.dtpScheduleTime.ShowUpDown = true;
            this.dtpScheduleTime.Size = new System.Drawing.Size(222, 21);
            this.dtpScheduleTime.TabIndex = 30;
            this.dtpScheduleTime.Value = new System.DateTime(2010, 4, 12, 19, 20, 0, 0);
            this.dtpScheduleTime.ValueChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // gbScanCompleted
            // 
            this.gbScanCompleted.Controls.Add(this.chkStandby);
            this.gbScanCompleted.Controls.Add(this.chkReboot);
            this.gbScanCompleted.Controls.Add(this.chkHibernate);
            this.gbScanCompleted.Controls.Add(this.chkPowerOff);
            this.gbScanCompleted.Controls.Add(this.chkLogOff);
            this.gbScanCompleted.Controls.Add(this.chkExit);
            this.gbScanCompleted.Controls.Add(this.chkLogoffUser);
            this.gbScanCompleted.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbScanCompleted.Location = new System.Drawing.Point(348, 101);
            this.gbScanCompleted.Name = "gbScanCompleted";
            this.gbScanCompleted.Size = new System.Drawing.Size(384, 107);
            this.gbScanCompleted.TabIndex = 119;
            this.gbScanCompleted.TabStop = false;
            this.gbScanCompleted.Text = "When scan is completed";
            this.gbScanCompleted.UseCompatibleTextRendering = true;
            // 
            // chkStandby
            // 
            this.chkStandby.AutoSize = true;
            this.chkStandby.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkStandby.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkStandby.Location = new System.Drawing.Point(234, 42);
            this.chkStandby.Name = "chkStandby";
            this.chkStandby.Size = new System.Drawing.Size(73, 19);
            this.chkStandby.TabIndex = 6;
            this.chkStandby.Text = "Standby";
            this.chkStandby.UseCompatibleTextRendering = true;
            this.chkStandby.UseVisualStyleBackColor = true;
            this.chkStandby.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkReboot
            // 
            this.chkReboot.AutoSize = true;
            this.chkReboot.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkReboot.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkReboot.Location = new System.Drawing.Point(234, 20);
            this.chkReboot.Name = "chkReboot";
            this.chkReboot.Size = new System.Drawing.Size(58, 19);
            this.chkReboot.TabIndex = 5;
            this.chkReboot.Text = "Reboot";
            this.chkReboot.UseCompatibleTextRendering = true;
            this.chkReboot.UseVisualStyleBackColor = true;
            this.chkReboot.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkHibernate
            // 
            this.chkHibernate.AutoSize = true;
            this.chkHibernate.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkHibernate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkHibernate.Location = new System.Drawing.Point(27, 84);
            this.chkHibernate.Name = "chkHibernate";
            this.chkHibernate.Size = new System.Drawing.Size(75, 19);
            this.chkHibernate.TabIndex = 4;
            this.chkHibernate.Text = "Hibernate";
            this.chkHibernate.UseCompatibleTextRendering = true;
            this.chkHibernate.UseVisualStyleBackColor = true;
            this.chkHibernate.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkPowerOff
            // 
            this.chkPowerOff.AutoSize = true;
            this.chkPowerOff.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkPowerOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPowerOff.Location = new System.Drawing.Point(27, 63);
            this.chkPowerOff.Name = "chkPowerOff";
            this.chkPowerOff.Size = new System.Drawing.Size(89, 19);
            this.chkPowerOff.TabIndex = 3;
            this.chkPowerOff.Text = "Power Off";
            this.chkPowerOff.UseCompatibleTextRendering = true;
            this.chkPowerOff.UseVisualStyleBackColor = true;
            this.chkPowerOff.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkLogOff
            // 
            this.chkLogOff.AutoSize = true;
            this.chkLogOff.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkLogOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogOff.Location = new System.Drawing.Point(27, 42);
            this.chkLogOff.Name = "chkLogOff";
            this.chkLogOff.Size = new System.Drawing.Size(71, 19);
            this.chkLogOff.TabIndex = 2;
            this.chkLogOff.Text = "Log Off";
            this.chkLogOff.UseCompatibleTextRendering = true;
            this.chkLogOff.UseVisualStyleBackColor = true;
            this.chkLogOff.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkExit
            // 
            this.chkExit.AutoSize = true;
            this.chkExit.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkExit.Location = new System.Drawing.Point(27, 20);
            this.chkExit.Name = "chkExit";
            this.chkExit.Size = new System.Drawing.Size(67, 19);
            this.chkExit.TabIndex = 1;
            this.chkExit.Text = "Exit Set";
            this.chkExit.UseCompatibleTextRendering = true;
            this.chkExit.UseVisualStyleBackColor = true;
            this.chkExit.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // chkLogoffUser
            // 
            this.chkLogoffUser.AutoSize = true;
            this.chkLogoffUser.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkLogoffUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLogoffUser.Location = new System.Drawing.Point(234, 63);
            this.chkLogoffUser.Name = "chkLogoffUser";
            this.chkLogoffUser.Size = new System.Drawing.Size(65, 19);
            this.chkLogoffUser.TabIndex = 0;
            this.chkLogoffUser.Text = "Logoff";
            this.chkLogoffUser.UseCompatibleTextRendering = true;
            this.chkLogoffUser.UseVisualStyleBackColor = true;
            this.chkLogoffUser.CheckedChanged += new System.EventHandler(this.ScheduleSetting_Changed);
            // 
            // tpInterface
            // 
            this.tpInterface.BackColor = System.Drawing.Color.White;
            this.tpInterface.Controls.Add(this.chkRightClickMenu);
            this.tpInterface.Controls.Add(this.lblSystem);
            this.tpInterface.Controls.Add(this.lblDisplay);
            this.tpInterface.Controls.Add(this.chkHighDpi);
            this.tpInterface.Controls.Add(this.pbAutoScanIcon);
            this.tpInterface.Controls.Add(this.pbNavigationIcon);
            this.tpInterface.Controls.Add(this.pbLanguageIcon);
            this.tpInterface.Controls.Add(this.cmbSkin);
            this.tpInterface.Controls.Add(this.cmbLanguage);
            this.tpInterface.Controls.Add(this.pnlMiscHeader);
            this.tpInterface.Controls.Add(this.pnlSkinHeader);
            this.tpInterface.Controls.Add(this.pnlLanguageHeader);
            this.tpInterface.Controls.Add(this.pnlInterfaceButtons);
            this.tpInterface.Location = new System.Drawing.Point(4, 22);
            this.tpInterface.Name = "tpInterface";
            this.tpInterface.Padding = new System.Windows.Forms.Padding(3);
            this.tpInterface.Size = new System.Drawing.Size(752, 371);
            this.tpInterface.TabIndex = 6;
            this.tpInterface.Text = "Interface";
            // 
            // chkRightClickMenu
            // 
            this.chkRightClickMenu.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkRightClickMenu.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkRightClickMenu.ForeColor = System.Drawing.Color.Black;
            this.chkRightClickMenu.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkRightClickMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkRightClickMenu.Location = new System.Drawing.Point(134, 303);
            this.chkRightClickMenu.Name = "chkRightClickMenu";
            this.chkRightClickMenu.Size = new System.Drawing.Size(550, 19);
            this.chkRightClickMenu.TabIndex = 127;
            this.chkRightClickMenu.Text = "Right Click Menu";
            this.chkRightClickMenu.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkRightClickMenu.UseCompatibleTextRendering = true;
            this.chkRightClickMenu.UseVisualStyleBackColor = true;
            this.chkRightClickMenu.CheckedChanged += new System.EventHandler(this.InterfaceSetting_Changed);
            // 
            // lblSystem
            // 
            this.lblSystem.AlternateFont = null;
            this.lblSystem.AutoSize = true;
            this.lblSystem.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSystem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSystem.Location = new System.Drawing.Point(134, 171);
            this.lblSystem.MainFont = null;
            this.lblSystem.Name = "lblSystem";
            this.lblSystem.Size = new System.Drawing.Size(59, 18);
            this.lblSystem.TabIndex = 126;
            this.lblSystem.Text = "System";
            this.lblSystem.UseCompatibleTextRendering = true;
            // 
            // lblDisplay
            // 
            this.lblDisplay.AlternateFont = null;
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDisplay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDisplay.Location = new System.Drawing.Point(134, 56);
            this.lblDisplay.MainFont = null;
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(59, 18);
            this.lblDisplay.TabIndex = 77;
            this.lblDisplay.Text = "Display";
            this.lblDisplay.UseCompatibleTextRendering = true;
            // 
            // chkHighDpi
            // 
            this.chkHighDpi.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHighDpi.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkHighDpi.ForeColor = System.Drawing.Color.Black;
            this.chkHighDpi.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHighDpi.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkHighDpi.Location = new System.Drawing.Point(134, 278);
            this.chkHighDpi.Name = "chkHighDpi";
            this.chkHighDpi.Size = new System.Drawing.Size(550, 19);
            this.chkHighDpi.TabIndex = 125;
            this.chkHighDpi.Text = "Enable High DPI Support";
            this.chkHighDpi.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHighDpi.UseCompatibleTextRendering = true;
            this.chkHighDpi.UseVisualStyleBackColor = true;
            this.chkHighDpi.CheckedChanged += new System.EventHandler(this.InterfaceSetting_Changed);
            // 
            // pbAutoScanIcon
            // 
            this.pbAutoScanIcon.Image = global::ASP.Properties.Resources.AutoScan_icon;
            this.pbAutoScanIcon.Location = new System.Drawing.Point(53, 274);
            this.pbAutoScanIcon.Name = "pbAutoScanIcon";
            this.pbAutoScanIcon.Size = new System.Drawing.Size(54, 54);
            this.pbAutoScanIcon.TabIndex = 124;
            this.pbAutoScanIcon.TabStop = false;
            // 
            // pbNavigationIcon
            // 
            this.pbNavigationIcon.Image = global::ASP.Properties.Resources.navigation_icon;
            this.pbNavigationIcon.Location = new System.Drawing.Point(53, 174);
            this.pbNavigationIcon.Name = "pbNavigationIcon";
            this.pbNavigationIcon.Size = new System.Drawing.Size(54, 54);
            this.pbNavigationIcon.TabIndex = 123;
            this.pbNavigationIcon.TabStop = false;
            // 
            // pbLanguageIcon
            // 
            this.pbLanguageIcon.Image = global::ASP.Properties.Resources.lang_icon;
            this.pbLanguageIcon.Location = new System.Drawing.Point(53, 60);
            this.pbLanguageIcon.Name = "pbLanguageIcon";
            this.pbLanguageIcon.Size = new System.Drawing.Size(54, 54);
            this.pbLanguageIcon.TabIndex = 122;
            this.pbLanguageIcon.TabStop = false;
            // 
            // cmbSkin
            // 
            this.cmbSkin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkin.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbSkin.FormattingEnabled = true;
            this.cmbSkin.Location = new System.Drawing.Point(133, 192);
            this.cmbSkin.Name = "cmbSkin";
            this.cmbSkin.Size = new System.Drawing.Size(551, 23);
            this.cmbSkin.TabIndex = 121;
            this.cmbSkin.SelectedIndexChanged += new System.EventHandler(this.InterfaceSetting_Changed);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(133, 77);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(551, 23);
            this.cmbLanguage.TabIndex = 120;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.InterfaceSetting_Changed);
            // 
            // pnlMiscHeader
            // 
            this.pnlMiscHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlMiscHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlMiscHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMiscHeader.Controls.Add(this.lblMisc);
            this.pnlMiscHeader.Curvature = 1;
            this.pnlMiscHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlMiscHeader.Location = new System.Drawing.Point(17, 244);
            this.pnlMiscHeader.Name = "pnlMiscHeader";
            this.pnlMiscHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlMiscHeader.TabIndex = 119;
            // 
            // lblMisc
            // 
            this.lblMisc.AlternateFont = null;
            this.lblMisc.AutoSize = true;
            this.lblMisc.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMisc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMisc.Location = new System.Drawing.Point(4, 6);
            this.lblMisc.MainFont = null;
            this.lblMisc.Name = "lblMisc";
            this.lblMisc.Size = new System.Drawing.Size(172, 18);
            this.lblMisc.TabIndex = 76;
            this.lblMisc.Text = "Miscellaneous Options";
            this.lblMisc.UseCompatibleTextRendering = true;
            // 
            // pnlSkinHeader
            // 
            this.pnlSkinHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlSkinHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlSkinHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSkinHeader.Controls.Add(this.lblSkin);
            this.pnlSkinHeader.Curvature = 1;
            this.pnlSkinHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlSkinHeader.Location = new System.Drawing.Point(17, 132);
            this.pnlSkinHeader.Name = "pnlSkinHeader";
            this.pnlSkinHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlSkinHeader.TabIndex = 118;
            // 
            // lblSkin
            // 
            this.lblSkin.AlternateFont = null;
            this.lblSkin.AutoSize = true;
            this.lblSkin.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSkin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSkin.Location = new System.Drawing.Point(4, 4);
            this.lblSkin.MainFont = null;
            this.lblSkin.Name = "lblSkin";
            this.lblSkin.Size = new System.Drawing.Size(92, 18);
            this.lblSkin.TabIndex = 76;
            this.lblSkin.Text = "ASProtect Skin";
            this.lblSkin.UseCompatibleTextRendering = true;
            // 
            // pnlLanguageHeader
            // 
            this.pnlLanguageHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlLanguageHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlLanguageHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLanguageHeader.Controls.Add(this.lblLanguage);
            this.pnlLanguageHeader.Curvature = 1;
            this.pnlLanguageHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlLanguageHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlLanguageHeader.Name = "pnlLanguageHeader";
            this.pnlLanguageHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlLanguageHeader.TabIndex = 117;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AlternateFont = null;
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLanguage.Location = new System.Drawing.Point(4, 6);
            this.lblLanguage.MainFont = null;
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(59, 18);
            this.lblLanguage.TabIndex = 76;
            this.lblLanguage.Text = "Language";
            this.lblLanguage.UseCompatibleTextRendering = true;
            // 
            // pnlInterfaceButtons
            // 
            this.pnlInterfaceButtons.BackColor = System.Drawing.Color.White;
            this.pnlInterfaceButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlInterfaceButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlInterfaceButtons.Controls.Add(this.cBtnApplyInterface);
            this.pnlInterfaceButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlInterfaceButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlInterfaceButtons.Name = "pnlInterfaceButtons";
            this.pnlInterfaceButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlInterfaceButtons.TabIndex = 107;
            // 
            // cBtnApplyInterface
            // 
            this.cBtnApplyInterface.DecreaseFontSizeAccordingToContent = true;
            this.cBtnApplyInterface.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnApplyInterface.DisabledFont = null;
            this.cBtnApplyInterface.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnApplyInterface.DisabledIcon = null;
            this.cBtnApplyInterface.DownFont = null;
            this.cBtnApplyInterface.DownForeColor = System.Drawing.Color.White;
            this.cBtnApplyInterface.DownIcon = null;
            this.cBtnApplyInterface.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnApplyInterface.ForeColor = System.Drawing.Color.White;
            this.cBtnApplyInterface.HoverFont = null;
            this.cBtnApplyInterface.HoverForeColor = System.Drawing.Color.White;
            this.cBtnApplyInterface.HoverIcon = null;
            this.cBtnApplyInterface.IconLeft = 0F;
            this.cBtnApplyInterface.IconTop = 0F;
            this.cBtnApplyInterface.ImageContainsDisableImage = true;
            this.cBtnApplyInterface.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnApplyInterface.Location = new System.Drawing.Point(652, 14);
            this.cBtnApplyInterface.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnApplyInterface.MinimumFontSize = 7F;
            this.cBtnApplyInterface.Name = "cBtnApplyInterface";
            this.cBtnApplyInterface.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnApplyInterface.NormalForeColor = System.Drawing.Color.White;
            this.cBtnApplyInterface.NormalIcon = null;
            this.cBtnApplyInterface.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnApplyInterface.Size = new System.Drawing.Size(100, 28);
            this.cBtnApplyInterface.TabIndex = 2;
            this.cBtnApplyInterface.TabStop = false;
            this.cBtnApplyInterface.Text = "Apply";
            this.cBtnApplyInterface.TextLeft = 0F;
            this.cBtnApplyInterface.TextTop = 0F;
            this.cBtnApplyInterface.ThreePartImage = true;
            this.cBtnApplyInterface.UseIconLeft = false;
            this.cBtnApplyInterface.UseIconTop = false;
            this.cBtnApplyInterface.UseTextLeft = false;
            this.cBtnApplyInterface.UseTextTop = false;
            this.cBtnApplyInterface.Click += new System.EventHandler(this.cBtnApplyInterface_Click);
            // 
            // tpUpdates
            // 
            this.tpUpdates.BackColor = System.Drawing.Color.White;
            this.tpUpdates.Controls.Add(this.gbUpdateMode);
            this.tpUpdates.Controls.Add(this.pnlUpdateButtons);
            this.tpUpdates.Controls.Add(this.gbUpdateGeneral);
            this.tpUpdates.Controls.Add(this.pnlUpdateHeader);
            this.tpUpdates.Location = new System.Drawing.Point(4, 22);
            this.tpUpdates.Name = "tpUpdates";
            this.tpUpdates.Size = new System.Drawing.Size(752, 371);
            this.tpUpdates.TabIndex = 2;
            this.tpUpdates.Text = "Updates";
            // 
            // gbUpdateMode
            // 
            this.gbUpdateMode.Controls.Add(this.pnlProxy);
            this.gbUpdateMode.Controls.Add(this.rbDownloadInstall);
            this.gbUpdateMode.Controls.Add(this.rbNotifyOnly);
            this.gbUpdateMode.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbUpdateMode.Location = new System.Drawing.Point(19, 108);
            this.gbUpdateMode.Name = "gbUpdateMode";
            this.gbUpdateMode.Size = new System.Drawing.Size(721, 214);
            this.gbUpdateMode.TabIndex = 118;
            this.gbUpdateMode.TabStop = false;
            this.gbUpdateMode.Text = "I want to";
            this.gbUpdateMode.UseCompatibleTextRendering = true;
            // 
            // pnlProxy
            // 
            this.pnlProxy.Controls.Add(this.txtProxyServer);
            this.pnlProxy.Controls.Add(this.lblProxyServer);
            this.pnlProxy.Controls.Add(this.txtProxyPort);
            this.pnlProxy.Controls.Add(this.lblProxyPort);
            this.pnlProxy.Controls.Add(this.chkAuthenticate);
            this.pnlProxy.Controls.Add(this.lblPassword);
            this.pnlProxy.Controls.Add(this.lblUsername);
            this.pnlProxy.Controls.Add(this.txtUsername);
            this.pnlProxy.Controls.Add(this.txtPassword);
            this.pnlProxy.Location = new System.Drawing.Point(4, 76);
            this.pnlProxy.Name = "pnlProxy";
            this.pnlProxy.Size = new System.Drawing.Size(708, 120);
            this.pnlProxy.TabIndex = 3;
            // 
            // txtProxyServer
            // 
            this.txtProxyServer.Location = new System.Drawing.Point(460, 14);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.Size = new System.Drawing.Size(152, 21);
            this.txtProxyServer.TabIndex = 120;
            // 
            // lblProxyServer
            // 
            this.lblProxyServer.AlternateFont = null;
            this.lblProxyServer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblProxyServer.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProxyServer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProxyServer.Location = new System.Drawing.Point(308, 19);
            this.lblProxyServer.MainFont = null;
            this.lblProxyServer.Margin = new System.Windows.Forms.Padding(3);
            this.lblProxyServer.Name = "lblProxyServer";
            this.lblProxyServer.Size = new System.Drawing.Size(133, 18);
            this.lblProxyServer.TabIndex = 124;
            this.lblProxyServer.Text = "Proxy Server Name:";
            this.lblProxyServer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblProxyServer.UseCompatibleTextRendering = true;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Location = new System.Drawing.Point(164, 17);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(137, 21);
            this.txtProxyPort.TabIndex = 119;
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AlternateFont = null;
            this.lblProxyPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblProxyPort.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProxyPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProxyPort.Location = new System.Drawing.Point(22, 17);
            this.lblProxyPort.MainFont = null;
            this.lblProxyPort.Margin = new System.Windows.Forms.Padding(3);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(126, 18);
            this.lblProxyPort.TabIndex = 123;
            this.lblProxyPort.Text = "Proxy Server Port:";
            this.lblProxyPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblProxyPort.UseCompatibleTextRendering = true;
            // 
            // chkAuthenticate
            // 
            this.chkAuthenticate.AutoSize = true;
            this.chkAuthenticate.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkAuthenticate.ForeColor = System.Drawing.Color.Black;
            this.chkAuthenticate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAuthenticate.Location = new System.Drawing.Point(80, 53);
            this.chkAuthenticate.Name = "chkAuthenticate";
            this.chkAuthenticate.Size = new System.Drawing.Size(127, 19);
            this.chkAuthenticate.TabIndex = 127;
            this.chkAuthenticate.Text = "Authenticate User";
            this.chkAuthenticate.UseCompatibleTextRendering = true;
            this.chkAuthenticate.UseVisualStyleBackColor = true;
            this.chkAuthenticate.Click += new System.EventHandler(this.chkAuthenticate_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AlternateFont = null;
            this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblPassword.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPassword.Location = new System.Drawing.Point(308, 86);
            this.lblPassword.MainFont = null;
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(133, 18);
            this.lblPassword.TabIndex = 126;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPassword.UseCompatibleTextRendering = true;
            // 
            // lblUsername
            // 
            this.lblUsername.AlternateFont = null;
            this.lblUsername.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblUsername.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUsername.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUsername.Location = new System.Drawing.Point(23, 86);
            this.lblUsername.MainFont = null;
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(125, 18);
            this.lblUsername.TabIndex = 125;
            this.lblUsername.Text = "Username:";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblUsername.UseCompatibleTextRendering = true;
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(165, 83);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(137, 21);
            this.txtUsername.TabIndex = 121;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(460, 83);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(152, 21);
            this.txtPassword.TabIndex = 122;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // rbDownloadInstall
            // 
            this.rbDownloadInstall.AutoSize = true;
            this.rbDownloadInstall.Checked = true;
            this.rbDownloadInstall.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbDownloadInstall.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDownloadInstall.Location = new System.Drawing.Point(20, 21);
            this.rbDownloadInstall.Name = "rbDownloadInstall";
            this.rbDownloadInstall.Size = new System.Drawing.Size(213, 19);
            this.rbDownloadInstall.TabIndex = 112;
            this.rbDownloadInstall.TabStop = true;
            this.rbDownloadInstall.Text = "Download and Install Updates";
            this.rbDownloadInstall.UseCompatibleTextRendering = true;
            this.rbDownloadInstall.UseVisualStyleBackColor = true;
            this.rbDownloadInstall.Click += new System.EventHandler(this.rbDownloadInstall_Click);
            // 
            // rbNotifyOnly
            // 
            this.rbNotifyOnly.AutoSize = true;
            this.rbNotifyOnly.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbNotifyOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbNotifyOnly.Location = new System.Drawing.Point(21, 46);
            this.rbNotifyOnly.Name = "rbNotifyOnly";
            this.rbNotifyOnly.Size = new System.Drawing.Size(176, 19);
            this.rbNotifyOnly.TabIndex = 113;
            this.rbNotifyOnly.Text = "Only Notify When Updates";
            this.rbNotifyOnly.UseCompatibleTextRendering = true;
            this.rbNotifyOnly.UseVisualStyleBackColor = true;
            this.rbNotifyOnly.Click += new System.EventHandler(this.rbNotifyOnly_Click);
            // 
            // pnlUpdateButtons
            // 
            this.pnlUpdateButtons.BackColor = System.Drawing.Color.White;
            this.pnlUpdateButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlUpdateButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlUpdateButtons.Controls.Add(this.cBtnApplyUpdates);
            this.pnlUpdateButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlUpdateButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlUpdateButtons.Name = "pnlUpdateButtons";
            this.pnlUpdateButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlUpdateButtons.TabIndex = 118;
            // 
            // cBtnApplyUpdates
            // 
            this.cBtnApplyUpdates.DecreaseFontSizeAccordingToContent = true;
            this.cBtnApplyUpdates.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnApplyUpdates.DisabledFont = null;
            this.cBtnApplyUpdates.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnApplyUpdates.DisabledIcon = null;
            this.cBtnApplyUpdates.DownFont = null;
            this.cBtnApplyUpdates.DownForeColor = System.Drawing.Color.White;
            this.cBtnApplyUpdates.DownIcon = null;
            this.cBtnApplyUpdates.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnApplyUpdates.ForeColor = System.Drawing.Color.White;
            this.cBtnApplyUpdates.HoverFont = null;
            this.cBtnApplyUpdates.HoverForeColor = System.Drawing.Color.White;
            this.cBtnApplyUpdates.HoverIcon = null;
            this.cBtnApplyUpdates.IconLeft = 0F;
            this.cBtnApplyUpdates.IconTop = 0F;
            this.cBtnApplyUpdates.ImageContainsDisableImage = true;
            this.cBtnApplyUpdates.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnApplyUpdates.Location = new System.Drawing.Point(652, 14);
            this.cBtnApplyUpdates.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnApplyUpdates.MinimumFontSize = 7F;
            this.cBtnApplyUpdates.Name = "cBtnApplyUpdates";
            this.cBtnApplyUpdates.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnApplyUpdates.NormalForeColor = System.Drawing.Color.White;
            this.cBtnApplyUpdates.NormalIcon = null;
            this.cBtnApplyUpdates.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnApplyUpdates.Size = new System.Drawing.Size(100, 28);
            this.cBtnApplyUpdates.TabIndex = 2;
            this.cBtnApplyUpdates.TabStop = false;
            this.cBtnApplyUpdates.Text = "Apply";
            this.cBtnApplyUpdates.TextLeft = 0F;
            this.cBtnApplyUpdates.TextTop = 0F;
            this.cBtnApplyUpdates.ThreePartImage = true;
            this.cBtnApplyUpdates.UseIconLeft = false;
            this.cBtnApplyUpdates.UseIconTop = false;
            this.cBtnApplyUpdates.UseTextLeft = false;
            this.cBtnApplyUpdates.UseTextTop = false;
            this.cBtnApplyUpdates.Click += new System.EventHandler(this.cBtnApplyUpdates_Click);
            // 
            // gbUpdateGeneral
            // 
            this.gbUpdateGeneral.Controls.Add(this.cBtnDownloadUpdateNow);
            this.gbUpdateGeneral.Controls.Add(this.chkCheckUpdatesOnStart);
            this.gbUpdateGeneral.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbUpdateGeneral.Location = new System.Drawing.Point(18, 55);
            this.gbUpdateGeneral.Name = "gbUpdateGeneral";
            this.gbUpdateGeneral.Size = new System.Drawing.Size(721, 48);
            this.gbUpdateGeneral.TabIndex = 117;
            this.gbUpdateGeneral.TabStop = false;
            // 
            // cBtnDownloadUpdateNow
            // 
            this.cBtnDownloadUpdateNow.DecreaseFontSizeAccordingToContent = true;
            this.cBtnDownloadUpdateNow.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnDownloadUpdateNow.DisabledFont = null;
            this.cBtnDownloadUpdateNow.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnDownloadUpdateNow.DisabledIcon = null;
            this.cBtnDownloadUpdateNow.DownFont = null;
            this.cBtnDownloadUpdateNow.DownForeColor = System.Drawing.Color.White;
            this.cBtnDownloadUpdateNow.DownIcon = null;
            this.cBtnDownloadUpdateNow.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnDownloadUpdateNow.ForeColor = System.Drawing.Color.White;
            this.cBtnDownloadUpdateNow.HoverFont = null;
            this.cBtnDownloadUpdateNow.HoverForeColor = System.Drawing.Color.White;
            this.cBtnDownloadUpdateNow.HoverIcon = null;
            this.cBtnDownloadUpdateNow.IconLeft = 0F;
            this.cBtnDownloadUpdateNow.IconTop = 0F;
            this.cBtnDownloadUpdateNow.ImageContainsDisableImage = true;
            this.cBtnDownloadUpdateNow.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnDownloadUpdateNow.Location = new System.Drawing.Point(597, 14);
            this.cBtnDownloadUpdateNow.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnDownloadUpdateNow.MinimumFontSize = 7F;
            this.cBtnDownloadUpdateNow.Name = "cBtnDownloadUpdateNow";
            this.cBtnDownloadUpdateNow.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnDownloadUpdateNow.NormalForeColor = System.Drawing.Color.White;
            this.cBtnDownloadUpdateNow.NormalIcon = null;
            this.cBtnDownloadUpdateNow.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnDownloadUpdateNow.Size = new System.Drawing.Size(100, 28);
            this.cBtnDownloadUpdateNow.TabIndex = 4;
            this.cBtnDownloadUpdateNow.TabStop = false;
            this.cBtnDownloadUpdateNow.Text = "Download";
            this.cBtnDownloadUpdateNow.TextLeft = 0F;
            this.cBtnDownloadUpdateNow.TextTop = 0F;
            this.cBtnDownloadUpdateNow.ThreePartImage = true;
            this.cBtnDownloadUpdateNow.UseIconLeft = false;
            this.cBtnDownloadUpdateNow.UseIconTop = false;
            this.cBtnDownloadUpdateNow.UseTextLeft = false;
            this.cBtnDownloadUpdateNow.UseTextTop = false;
            this.cBtnDownloadUpdateNow.Click += new System.EventHandler(this.cBtnDownloadUpdateNow_Click);
            // 
            // chkCheckUpdatesOnStart
            // 
            this.chkCheckUpdatesOnStart.AutoSize = true;
            this.chkCheckUpdatesOnStart.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkCheckUpdatesOnStart.ForeColor = System.Drawing.Color.Black;
            this.chkCheckUpdatesOnStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkCheckUpdatesOnStart.Location = new System.Drawing.Point(21, 20);
            this.chkCheckUpdatesOnStart.Name = "chkCheckUpdatesOnStart";
            this.chkCheckUpdatesOnStart.Size = new System.Drawing.Size(201, 19);
            this.chkCheckUpdatesOnStart.TabIndex = 110;
            this.chkCheckUpdatesOnStart.Text = "Check For Updates on Start";
            this.chkCheckUpdatesOnStart.UseCompatibleTextRendering = true;
            this.chkCheckUpdatesOnStart.UseVisualStyleBackColor = true;
            // 
            // pnlUpdateHeader
            // 
            this.pnlUpdateHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlUpdateHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlUpdateHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUpdateHeader.Controls.Add(this.lblUpdateHeader);
            this.pnlUpdateHeader.Curvature = 1;
            this.pnlUpdateHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlUpdateHeader.Name = "pnlUpdateHeader";
            this.pnlUpdateHeader.Size = new System.Drawing.Size(722, 25);
            this.pnlUpdateHeader.TabIndex = 108;
            // 
            // lblUpdateHeader
            // 
            this.lblUpdateHeader.AlternateFont = null;
            this.lblUpdateHeader.AutoSize = true;
            this.lblUpdateHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUpdateHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUpdateHeader.Location = new System.Drawing.Point(4, 6);
            this.lblUpdateHeader.MainFont = null;
            this.lblUpdateHeader.Name = "lblUpdateHeader";
            this.lblUpdateHeader.Size = new System.Drawing.Size(212, 15);
            this.lblUpdateHeader.TabIndex = 76;
            this.lblUpdateHeader.Text = "Wise Care 365 Update Service";
            // 
            // tpUpdateProgress
            // 
            this.tpUpdateProgress.BackColor = System.Drawing.Color.White;
            this.tpUpdateProgress.Controls.Add(this.pnlUpdateProgressHeader);
            this.tpUpdateProgress.Controls.Add(this.pnlUpdateProgressButtons);
            this.tpUpdateProgress.Controls.Add(this.pnlUpdateProgress);
            this.tpUpdateProgress.Location = new System.Drawing.Point(4, 22);
            this.tpUpdateProgress.Name = "tpUpdateProgress";
            this.tpUpdateProgress.Size = new System.Drawing.Size(752, 371);
            this.tpUpdateProgress.TabIndex = 8;
            this.tpUpdateProgress.Text = "Update Wise Care 365";
            // 
            // pnlUpdateProgressHeader
            // 
            this.pnlUpdateProgressHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.pnlUpdateProgressHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.pnlUpdateProgressHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUpdateProgressHeader.Controls.Add(this.lblUpdateProgressHeader);
            this.pnlUpdateProgressHeader.Curvature = 1;
            this.pnlUpdateProgressHeader.Location = new System.Drawing.Point(18, 20);
            this.pnlUpdateProgressHeader.Name = "pnlUpdateProgressHeader";
            this.pnlUpdateProgressHeader.Size = new System.Drawing.Size(725, 25);
            this.pnlUpdateProgressHeader.TabIndex = 121;
            // 
            // lblUpdateProgressHeader
            // 
            this.lblUpdateProgressHeader.AlternateFont = null;
            this.lblUpdateProgressHeader.AutoSize = true;
            this.lblUpdateProgressHeader.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUpdateProgressHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUpdateProgressHeader.Location = new System.Drawing.Point(4, 6);
            this.lblUpdateProgressHeader.MainFont = null;
            this.lblUpdateProgressHeader.Name = "lblUpdateProgressHeader";
            this.lblUpdateProgressHeader.Size = new System.Drawing.Size(166, 18);
            this.lblUpdateProgressHeader.TabIndex = 76;
            this.lblUpdateProgressHeader.Text = "Update Wise Care 365";
            this.lblUpdateProgressHeader.UseCompatibleTextRendering = true;
            // 
            // pnlUpdateProgressButtons
            // 
            this.pnlUpdateProgressButtons.BackColor = System.Drawing.Color.White;
            this.pnlUpdateProgressButtons.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlUpdateProgressButtons.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.pnlUpdateProgressButtons.Controls.Add(this.cBtnUpdateStop);
            this.pnlUpdateProgressButtons.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlUpdateProgressButtons.Location = new System.Drawing.Point(-12, 332);
            this.pnlUpdateProgressButtons.Name = "pnlUpdateProgressButtons";
            this.pnlUpdateProgressButtons.Size = new System.Drawing.Size(773, 56);
            this.pnlUpdateProgressButtons.TabIndex = 120;
            // 
            // cBtnUpdateStop
            // 
            this.cBtnUpdateStop.DecreaseFontSizeAccordingToContent = true;
            this.cBtnUpdateStop.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cBtnUpdateStop.DisabledFont = null;
            this.cBtnUpdateStop.DisabledForeColor = System.Drawing.Color.Black;
            this.cBtnUpdateStop.DisabledIcon = null;
            this.cBtnUpdateStop.DownFont = null;
            this.cBtnUpdateStop.DownForeColor = System.Drawing.Color.White;
            this.cBtnUpdateStop.DownIcon = null;
            this.cBtnUpdateStop.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnUpdateStop.ForeColor = System.Drawing.Color.White;
            this.cBtnUpdateStop.HoverFont = null;
            this.cBtnUpdateStop.HoverForeColor = System.Drawing.Color.White;
            this.cBtnUpdateStop.HoverIcon = null;
            this.cBtnUpdateStop.IconLeft = 0F;
            this.cBtnUpdateStop.IconTop = 0F;
            this.cBtnUpdateStop.ImageContainsDisableImage = true;
            this.cBtnUpdateStop.LeftImage = global::ASP.Properties.Resources.greenbtn_left;
            this.cBtnUpdateStop.Location = new System.Drawing.Point(652, 14);
            this.cBtnUpdateStop.MiddleImage = global::ASP.Properties.Resources.greenbtn_middle;
            this.cBtnUpdateStop.MinimumFontSize = 7F;
            this.cBtnUpdateStop.Name = "cBtnUpdateStop";
            this.cBtnUpdateStop.NormalFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cBtnUpdateStop.NormalForeColor = System.Drawing.Color.White;
            this.cBtnUpdateStop.NormalIcon = null;
            this.cBtnUpdateStop.RightImage = global::ASP.Properties.Resources.greenbtn_right;
            this.cBtnUpdateStop.Size = new System.Drawing.Size(100, 28);
            this.cBtnUpdateStop.TabIndex = 2;
            this.cBtnUpdateStop.TabStop = false;
            this.cBtnUpdateStop.Text = "Close";
            this.cBtnUpdateStop.TextLeft = 0F;
            this.cBtnUpdateStop.TextTop = 0F;
            this.cBtnUpdateStop.ThreePartImage = true;
            this.cBtnUpdateStop.UseIconLeft = false;
            this.cBtnUpdateStop.UseIconTop = false;
            this.cBtnUpdateStop.UseTextLeft = false;
            this.cBtnUpdateStop.UseTextTop = false;
            this.cBtnUpdateStop.Click += new System.EventHandler(this.cBtnUpdateStop_Click);
            // 
            // pnlUpdateProgress
            // 
            this.pnlUpdateProgress.Controls.Add(this.tlpUpdateSteps);
            this.pnlUpdateProgress.Controls.Add(this.pbarTotal);
            this.pnlUpdateProgress.Controls.Add(this.lblTotalProgress);
            this.pnlUpdateProgress.Controls.Add(this.lblProgressValue);
            this.pnlUpdateProgress.Controls.Add(this.pbarCurrent);
            this.pnlUpdateProgress.Controls.Add(this.lblStatus);
            this.pnlUpdateProgress.Location = new System.Drawing.Point(18, 62);
            this.pnlUpdateProgress.Name = "pnlUpdateProgress";
            this.pnlUpdateProgress.Size = new System.Drawing.Size(727, 247);
            this.pnlUpdateProgress.TabIndex = 119;
            // 
            // tlpUpdateSteps
            // 
            this.tlpUpdateSteps.AutoSize = true;
            this.tlpUpdateSteps.ColumnCount = 6;
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpUpdateSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpUpdateSteps.Controls.Add(this.pbStep3, 5, 0);
            this.tlpUpdateSteps.Controls.Add(this.lblPleaseWait, 4, 0);
            this.tlpUpdateSteps.Controls.Add(this.lblFoundNewVersion, 2, 0);
            this.tlpUpdateSteps.Controls.Add(this.pbStep2, 3, 0);
            this.tlpUpdateSteps.Controls.Add(this.pbStep1, 1, 0);
            this.tlpUpdateSteps.Controls.Add(this.lblDownloading, 0, 0);
            this.tlpUpdateSteps.Location = new System.Drawing.Point(23, 21);
            this.tlpUpdateSteps.Margin = new System.Windows.Forms.Padding(0);
            this.tlpUpdateSteps.MaximumSize = new System.Drawing.Size(700, 0);
            this.tlpUpdateSteps.Name = "tlpUpdateSteps";
            this.tlpUpdateSteps.RowCount = 1;
            this.tlpUpdateSteps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUpdateSteps.Size = new System.Drawing.Size(562, 23);
            this.tlpUpdateSteps.TabIndex = 120;
            // 
            // pbStep3
            // 
            this.pbStep3.Image = ((System.Drawing.Image)(resources.GetObject("pEJajWVl3e.Image")));
            this.pbStep3.Location = new System.Drawing.Point(448, 0);
            this.pbStep3.Margin = new System.Windows.Forms.Padding(0);
            this.pbStep3.Name = "pbStep3";
            this.pbStep3.Size = new System.Drawing.Size(24, 23);
            this.pbStep3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbStep3.TabIndex = 121;
            this.pbStep3.TabStop = false;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AlternateFont = null;
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(187)))));
            this.lblPleaseWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPleaseWait.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPleaseWait.Location = new System.Drawing.Point(332, 0);
            this.lblPleaseWait.MainFont = null;
            this.lblPleaseWait.Margin = new System.Windows.Forms.Padding(0);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(116, 23);
            this.lblPleaseWait.TabIndex = 123;
            this.lblPleaseWait.Text = "Please Wait";
            this.lblPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPleaseWait.UseCompatibleTextRendering = true;
            // 
            // lblFoundNewVersion
            // 
            this.lblFoundNewVersion.AlternateFont = null;
            this.lblFoundNewVersion.AutoSize = true;
            this.lblFoundNewVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(187)))));
            this.lblFoundNewVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFoundNewVersion.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFoundNewVersion.Location = new System.Drawing.Point(169, 0);
            this.lblFoundNewVersion.MainFont = null;
            this.lblFoundNewVersion.Margin = new System.Windows.Forms.Padding(0);
            this.lblFoundNewVersion.Name = "lblFoundNewVersion";
            this.lblFoundNewVersion.Size = new System.Drawing.Size(139, 23);
            this.lblFoundNewVersion.TabIndex = 122;
            this.lblFoundNewVersion.Text = "Found New Version";
            this.lblFoundNewVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFoundNewVersion.UseCompatibleTextRendering = true;
            // 
            // pbStep2
            // 
            this.pbStep2.Image = global::ASP.Properties.Resources.update_4;
            this.pbStep2.Location = new System.Drawing.Point(308, 0);
            this.pbStep2.Margin = new System.Windows.Forms.Padding(0);
            this.pbStep2.Name = "pbStep2";
            this.pbStep2.Size = new System.Drawing.Size(24, 23);
            this.pbStep2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbStep2.TabIndex = 120;
            this.pbStep2.TabStop = false;
            // 
            // pbStep1
            // 
            this.pbStep1.Image = ((System.Drawing.Image)(resources.GetObject("gigayteOt2.Image")));
            this.pbStep1.Location = new System.Drawing.Point(145, 0);
            this.pbStep1.Margin = new System.Windows.Forms.Padding(0);
            this.pbStep1.Name = "pbStep1";
            this.pbStep1.Size = new System.Drawing.Size(24, 23);
            this.pbStep1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbStep1.TabIndex = 0;
            this.pbStep1.TabStop = false;
            // 
            // lblDownloading
            // 
            this.lblDownloading.AlternateFont = null;
            this.lblDownloading.AutoSize = true;
            this.lblDownloading.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(204)))), ((int)(((byte)(38)))));
            this.lblDownloading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDownloading.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDownloading.Location = new System.Drawing.Point(0, 0);
            this.lblDownloading.MainFont = null;
            this.lblDownloading.Margin = new System.Windows.Forms.Padding(0);
            this.lblDownloading.Name = "lblDownloading";
            this.lblDownloading.Size = new System.Drawing.Size(145, 23);
            this.lblDownloading.TabIndex = 121;
            this.lblDownloading.Text = "Downloading...";
            this.lblDownloading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDownloading.UseCompatibleTextRendering = true;
            // 
            // pbarTotal
            // 
            this.pbarTotal.Location = new System.Drawing.Point(23, 198);
            this.pbarTotal.Name = "pbarTotal";
            this.pbarTotal.Size = new System.Drawing.Size(685, 20);
            this.pbarTotal.TabIndex = 4;
            // 
            // lblTotalProgress
            // 
            this.lblTotalProgress.AlternateFont = null;
            this.lblTotalProgress.AutoSize = true;
            this.lblTotalProgress.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTotalProgress.Location = new System.Drawing.Point(23, 177);
            this.lblTotalProgress.MainFont = null;
            this.lblTotalProgress.Name = "lblTotalProgress";
            this.lblTotalProgress.Size = new System.Drawing.Size(73, 18);
            this.lblTotalProgress.TabIndex = 3;
            this.lblTotalProgress.Text = "Progress:";
            this.lblTotalProgress.UseCompatibleTextRendering = true;
            // 
            // lblProgressValue
            // 
            this.lblProgressValue.AlternateFont = null;
            this.lblProgressValue.AutoSize = true;
            this.lblProgressValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressValue.Location = new System.Drawing.Point(77, 94);
            this.lblProgressValue.MainFont = null;
            this.lblProgressValue.Name = "lblProgressValue";
            this.lblProgressValue.Size = new System.Drawing.Size(67, 18);
            this.lblProgressValue.TabIndex = 2;
            this.lblProgressValue.Text = "Progress:";
            this.lblProgressValue.UseCompatibleTextRendering = true;
            // 
            // pbarCurrent
            // 
            this.pbarCurrent.Location = new System.Drawing.Point(23, 122);
            this.pbarCurrent.Name = "pbarCurrent";
            this.pbarCurrent.Size = new System.Drawing.Size(685, 20);
            this.pbarCurrent.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.AlternateFont = null;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatus.Location = new System.Drawing.Point(23, 94);
            this.lblStatus.MainFont = null;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(46, 18);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Status:";
            this.lblStatus.UseCompatibleTextRendering = true;
            // 
            // optReportThreatsOnly
            // 
            this.optReportThreatsOnly.AutoSize = true;
            this.optReportThreatsOnly.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optReportThreatsOnly.ForeColor = System.Drawing.Color.Black;
            this.optReportThreatsOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optReportThreatsOnly.Location = new System.Drawing.Point(114, 3);
            this.optReportThreatsOnly.Name = "optReportThreatsOnly";
            this.optReportThreatsOnly.Size = new System.Drawing.Size(95, 8);
            this.optReportThreatsOnly.TabIndex = 105;
            this.optReportThreatsOnly.Text = "Threats Only";
            this.optReportThreatsOnly.UseCompatibleTextRendering = true;
            this.optReportThreatsOnly.UseVisualStyleBackColor = true;
            // 
            // optPortableAlt
            // 
            this.optPortableAlt.AutoSize = true;
            this.optPortableAlt.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.optPortableAlt.ForeColor = System.Drawing.Color.Black;
            this.optPortableAlt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.optPortableAlt.Location = new System.Drawing.Point(114, 3);
            this.optPortableAlt.Name = "optPortableAlt";
            this.optPortableAlt.Size = new System.Drawing.Size(95, 8);
            this.optPortableAlt.TabIndex = 105;
            this.optPortableAlt.Text = "Portable";
            this.optPortableAlt.UseCompatibleTextRendering = true;
            this.optPortableAlt.UseVisualStyleBackColor = true;
            // 
            // ucSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cTabUpdateSettings);
            this.Controls.Add(this.cTabGenSettings);
            this.Controls.Add(this.cTabSchedule);
            this.Controls.Add(this.cTabIgnorelist);
            this.Controls.Add(this.cTabCustomScan);
            this.Controls.Add(this.cTabMainSettings);
            this.Controls.Add(this.pbHeaderLine);
            this.Name = "ucSettings";
            this.Size = new System.Drawing.Size(758, 434);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeaderLine)).EndInit();
            this.tlpReportMode.ResumeLayout(false);
            this.tlpReportMode.PerformLayout();
            this.tlpName.ResumeLayout(false);
            this.tlpName.PerformLayout();
            this.tlpPortable.ResumeLayout(false);
            this.tlpPortable.PerformLayout();
            this.tlpPriority.ResumeLayout(false);
            this.tlpPriority.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTabUpdateSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabGenSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabIgnorelist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabCustomScan)).EndInit();
            this.cTabMainSettings.ResumeLayout(false);
            this.tpMainSettings.ResumeLayout(false);
            this.pnlFileList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnGetInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnSaveMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnDefaults)).EndInit();
            this.pnlDownloadSettingsHeader.ResumeLayout(false);
            this.pnlDownloadSettingsHeader.PerformLayout();
            this.pnlMainButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyMain)).EndInit();
            this.gbGeneral.ResumeLayout(false);
            this.tlpGeneral.ResumeLayout(false);
            this.tlpGeneral.PerformLayout();
            this.gbScanLevels.ResumeLayout(false);
            this.gbScanLevels.PerformLayout();
            this.tlpScanLevels.ResumeLayout(false);
            this.tlpScanLevels.PerformLayout();
            this.tpIgnoreList.ResumeLayout(false);
            this.pnlExclusionsHeader.ResumeLayout(false);
            this.pnlExclusionsHeader.PerformLayout();
            this.pnlExclusionButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcAddFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnExcDelete)).EndInit();
            this.tpSchedule.ResumeLayout(false);
            this.tpSchedule.PerformLayout();
            this.gbShutdown.ResumeLayout(false);
            this.gbShutdown.PerformLayout();
            this.pnlScheduleButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnSaveSchedule)).EndInit();
            this.pnlScheduleHeader.ResumeLayout(false);
            this.pnlScheduleHeader.PerformLayout();
            this.gbStartWindows.ResumeLayout(false);
            this.gbStartWindows.PerformLayout();
            this.tlpScheduleFrequency.ResumeLayout(false);
            this.tlpScheduleFrequency.PerformLayout();
            this.tlpSpecify.ResumeLayout(false);
            this.tlpSpecify.PerformLayout();
            this.pnlScheduleTime.ResumeLayout(false);
            this.pnlScheduleTime.PerformLayout();
            this.tlpStartupOptions.ResumeLayout(false);
            this.tlpStartupOptions.PerformLayout();
            this.gbScanCompleted.ResumeLayout(false);
            this.gbScanCompleted.PerformLayout();
            this.tpInterface.ResumeLayout(false);
            this.tpInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAutoScanIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNavigationIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLanguageIcon)).EndInit();
            this.pnlMiscHeader.ResumeLayout(false);
            this.pnlMiscHeader.PerformLayout();
            this.pnlSkinHeader.ResumeLayout(false);
            this.pnlSkinHeader.PerformLayout();
            this.pnlLanguageHeader.ResumeLayout(false);
            this.pnlLanguageHeader.PerformLayout();
            this.pnlInterfaceButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyInterface)).EndInit();
            this.tpUpdates.ResumeLayout(false);
            this.gbUpdateMode.ResumeLayout(false);
            this.gbUpdateMode.PerformLayout();
            this.pnlProxy.ResumeLayout(false);
            this.pnlProxy.PerformLayout();
            this.pnlUpdateButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnApplyUpdates)).EndInit();
            this.gbUpdateGeneral.ResumeLayout(false);
            this.gbUpdateGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBtnDownloadUpdateNow)).EndInit();
            this.pnlUpdateHeader.ResumeLayout(false);
            this.pnlUpdateHeader.PerformLayout();
            this.tpUpdateProgress.ResumeLayout(false);
            this.pnlUpdateProgressHeader.ResumeLayout(false);
            this.pnlUpdateProgressHeader.PerformLayout();
            this.pnlUpdateProgressButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBtnUpdateStop)).EndInit();
            this.pnlUpdateProgress.ResumeLayout(false);
            this.pnlUpdateProgress.PerformLayout();
            this.tlpUpdateSteps.ResumeLayout(false);
            this.tlpUpdateSteps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep1)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
