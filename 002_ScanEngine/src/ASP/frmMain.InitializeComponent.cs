using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine;

namespace ASP
{
    public partial class frmMain : Form
    {
        private System.ComponentModel.BackgroundWorker TiYX0KGKFY;
        private System.ComponentModel.BackgroundWorker bgwPartialCleaner;
        private System.ComponentModel.BackgroundWorker bgwrkCheckForUpdates;
        private System.ComponentModel.BackgroundWorker jXgXcqwD8g;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCleanExp;
        private System.Timers.Timer MsyXaPTf96;
        internal System.Timers.Timer EABXbLVJZT;
        private System.Timers.Timer tmrCheckIfProcessIsRunning;
        private System.Timers.Timer tmrTrayAnimation;
        private System.Timers.Timer tmrLiveHelp;
        private System.Windows.Forms.ContextMenuStrip HwVX43tmtn;
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// The window is the page in webMainWindow; the screens are added by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.webMainWindow = new System.Windows.Forms.WebBrowser();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblTitle = new TransparentLabel();
            this.lblVersion = new TransparentLabel();
            this.NotifyIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.shownotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ri6X8GoR5i = new System.Windows.Forms.NotifyIcon(this.components);
            this.HwVX43tmtn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuScan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuResult = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.bgwInitialize = new System.ComponentModel.BackgroundWorker();
            this.bgwUpdate = new System.ComponentModel.BackgroundWorker();
            this.bgwLiveUpdate = new System.ComponentModel.BackgroundWorker();
            this.bgwrkCheckForUpdates = new System.ComponentModel.BackgroundWorker();
            this.oDSXMYZkok = new System.ComponentModel.BackgroundWorker();
            this.TiYX0KGKFY = new System.ComponentModel.BackgroundWorker();
            this.h8KXvFSaG8 = new System.ComponentModel.BackgroundWorker();
            this.bgwPartialCleaner = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCleanExp = new System.ComponentModel.BackgroundWorker();
            this.jXgXcqwD8g = new System.ComponentModel.BackgroundWorker();
            this.bgwQuarantine = new System.ComponentModel.BackgroundWorker();
            this.bgwRestore = new System.ComponentModel.BackgroundWorker();
            this.bgwScheduler = new System.ComponentModel.BackgroundWorker();
            this.bgwStartupItems = new System.ComponentModel.BackgroundWorker();
            this.MsyXaPTf96 = new System.Timers.Timer();
            this.EABXbLVJZT = new System.Timers.Timer();
            this.tmrCheckIfProcessIsRunning = new System.Timers.Timer();
            this.tmrTrayAnimation = new System.Timers.Timer();
            this.NotifyIconContextMenu.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MsyXaPTf96)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EABXbLVJZT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrCheckIfProcessIsRunning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrTrayAnimation)).BeginInit();
            this.SuspendLayout();
            //
            // webMainWindow
            //
            this.webMainWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webMainWindow.Location = new System.Drawing.Point(0, 0);
            this.webMainWindow.MinimumSize = new System.Drawing.Size(20, 20);
            this.webMainWindow.Name = "webMainWindow";
            this.webMainWindow.ScrollBarsEnabled = false;
            this.webMainWindow.Size = new System.Drawing.Size(770, 570);
            this.webMainWindow.TabIndex = 0;
            this.webMainWindow.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnBrowserDocumentCompleted);
            this.webMainWindow.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webMainWindow_PreviewKeyDown);
            //
            // panel3: the title strip of the page, by which the borderless window is dragged. The
            // page's own buttons lie right of it.
            //
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.lblTitle);
            this.panel3.Controls.Add(this.lblVersion);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(680, 30);
            this.panel3.TabIndex = 1;
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseDown);
            this.panel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseMove);
            //
            // lblTitle, lblVersion: the page shows the title and version, so these stay hidden.
            //
            this.lblTitle.Location = new System.Drawing.Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 15);
            this.lblTitle.Visible = false;
            this.lblVersion.Location = new System.Drawing.Point(320, 8);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(150, 15);
            this.lblVersion.Visible = false;
            //
            // NotifyIconContextMenu: Open, a separator and Exit. Items[2] (Exit) is disabled
            // while a dialog of the program is open.
            //
            this.NotifyIconContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shownotificationToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.NotifyIconContextMenu.Name = "NotifyIconContextMenu";
            this.shownotificationToolStripMenuItem.Name = "shownotificationToolStripMenuItem";
            this.shownotificationToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItemClick);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
            //
            // ri6X8GoR5i: the tray icon. A double click runs the start-up sequence again.
            //
            this.ri6X8GoR5i.ContextMenuStrip = this.NotifyIconContextMenu;
            this.ri6X8GoR5i.DoubleClick += new System.EventHandler(this.OpenMenuItem_Click);
            this.ri6X8GoR5i.BalloonTipClicked += new System.EventHandler(this.OpenToolStripMenuItemClick);
            //
            // HwVX43tmtn: the language list; UpdateLanguageResources adds one item a language.
            //
            this.HwVX43tmtn.Name = "HwVX43tmtn";
            this.contextMenuScan.Name = "contextMenuScan";
            this.contextMenuResult.Name = "contextMenuResult";
            //
            // Update workers: the argument is a bool or an object[] of two bools (BgWorker_DoWork).
            // bgwLiveUpdate is the silent automatic update.
            //
            this.bgwUpdate.WorkerSupportsCancellation = true;
            this.bgwUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorker_DoWork);
            this.bgwrkCheckForUpdates.WorkerSupportsCancellation = true;
            this.bgwrkCheckForUpdates.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorker_DoWork);
            this.bgwLiveUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LiveUpdateWorker_DoWork);
            //
            // The scan, then the results of it (TiYX0KGKFY).
            //
            this.oDSXMYZkok.WorkerSupportsCancellation = true;
            this.oDSXMYZkok.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ScanWorker_DoWork);
            this.oDSXMYZkok.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.UpdateWorker_RunWorkerCompleted);
            this.TiYX0KGKFY.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ScanResultsWorker_DoWork);
            //
            // Cleaning: all items, the items a trial may clean, the optional items.
            //
            this.h8KXvFSaG8.DoWork += new System.ComponentModel.DoWorkEventHandler(this.CleanWorker_DoWork);
            this.h8KXvFSaG8.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.CleanWorker_RunWorkerCompleted);
            this.bgwPartialCleaner.DoWork += new System.ComponentModel.DoWorkEventHandler(this.PartialCleanWorker_DoWork);
            this.bgwPartialCleaner.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.PartialCleanWorker_RunWorkerCompleted);
            this.backgroundWorkerCleanExp.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCleanExp_DoWork);
            //
            // jXgXcqwD8g: sends the log of an automatic scan.
            //
            this.jXgXcqwD8g.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLogSender_DoWork);
            this.jXgXcqwD8g.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLogSender_RunWorkerCompleted);
            this.bgwScheduler.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScheduler_DoWork);
            //
            // Timers run their handlers on the window's thread.
            // MsyXaPTf96: the scheduled-scan and threat reminder, once a minute.
            // EABXbLVJZT: the automatic update check, enabled with AutoUpdate.
            // tmrCheckIfProcessIsRunning: ends a hidden instance whose service has gone.
            // tmrTrayAnimation: the tray icon animation (InitializeTrayAnimation).
            //
            this.MsyXaPTf96.Interval = cGlobal.iMinuteIntervalMs;
            this.MsyXaPTf96.SynchronizingObject = this;
            this.MsyXaPTf96.Elapsed += new System.Timers.ElapsedEventHandler(this.frmMain_Timer);
            this.EABXbLVJZT.Interval = cGlobal.iUpdateCheckIntervalMs;
            this.EABXbLVJZT.SynchronizingObject = this;
            this.EABXbLVJZT.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrShowMinimizeBalloonTip_Elapsed);
            this.tmrCheckIfProcessIsRunning.Interval = cGlobal.iTenSecondIntervalMs;
            this.tmrCheckIfProcessIsRunning.SynchronizingObject = this;
            this.tmrCheckIfProcessIsRunning.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrCheckIfProcessIsRunning_Elapsed);
            this.tmrTrayAnimation.SynchronizingObject = this;
            this.MsyXaPTf96.Enabled = false;
            this.EABXbLVJZT.Enabled = false;
            this.tmrCheckIfProcessIsRunning.Enabled = false;
            this.tmrTrayAnimation.Enabled = false;
            //
            // frmMain: borderless, without maximize box (CreateParams).
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(770, 570);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.webMainWindow);
            this.Icon = ASP.Properties.Resources.ASP;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_FirstShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
            this.NotifyIconContextMenu.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MsyXaPTf96)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EABXbLVJZT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrCheckIfProcessIsRunning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrTrayAnimation)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The power event is static, so the window is taken off it here.
                Microsoft.Win32.SystemEvents.PowerModeChanged -= new Microsoft.Win32.PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            this.OnPowerModeChanged(e);
        }

        /// <summary>
        /// The window is on screen for the first time: from now on the live support prompt may
        /// open (ShowLiveSupportNag).
        /// </summary>
        private void frmMain_FirstShown(object sender, EventArgs e)
        {
            cGlobal.shown = true;
        }
    }
}
