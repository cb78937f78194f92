using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Shields screen (ShowScreen id 4) and the two real-time shields of cEnums.eShieldType:
    /// - HostFileMonitor watches the hosts file; an entry added to it is checked against the
    ///   remembered decisions (cScanSettings.ShieldEventList), else the user is asked, and a
    ///   refused entry is removed from the file again.
    /// - IEHomePageMonitor, the registry monitor, polls the Internet Explorer start page; a change
    ///   (a cRegMonArgs) is decided the same way, and a refused one is written back.
    /// Each decision is stored with cScanSettings.AddShieldEvent (Allowed 1 or 0, path = the entry
    /// or the new page). A change is only judged while its shield is enabled in the settings at
    /// that moment, so callers that switch a shield off in the settings are not asked about their
    /// own changes. The first tab page holds the shield switches and the remembered decisions; the
    /// second, named by the hidden key frmMain looks up, holds ucStartupManager.
    /// </summary>
    public class ucShields : UserControl
    {
        private const string IE_MAIN_KEY = @"Software\Microsoft\Internet Explorer\Main";
        private const string IE_START_PAGE = "Start Page";
        private const double IE_POLL_INTERVAL = 2000;

        private CUtils oUtils;
        private string m_sHostsFilePath;
        private FileSystemWatcher m_oFileWatcher;
        private List<string> m_lstHostEntries;
        private readonly object m_oFileLock = new object();
        private System.Timers.Timer m_oRegistryTimer;
        private string m_sHomePage;
        private readonly object m_oRegistryLock = new object();

        public TabControl cTabShields;
        private TabPage tabShields;
        private TabPage tabStartupManager;
        private CheckBox chkHostShield;
        private CheckBox chkIEHomeShield;
        private ListView lvShieldEvents;
        private Button btnRemoveEvent;

        public ucShields()
        {
            oUtils = new CUtils();
            m_sHostsFilePath = Path.Combine(Path.Combine(Path.Combine(Environment.SystemDirectory, "drivers"), "etc"), "hosts");
            m_lstHostEntries = new List<string>();
            InitializeComponent();
        }

        #region Screen

        /// <summary>
        /// Reloads the switches and decisions, and starts an enabled shield that is not running
        /// yet (the first call, at start-up, starts them). Only a registered, unexpired copy may
        /// switch the shields.
        /// </summary>
        public void InitControl()
        {
            try
            {
                cGlobal.oScanSettings.GetShieldSettings();
                chkHostShield.Checked = cGlobal.oScanSettings.HostShieldEnabled;
                chkIEHomeShield.Checked = cGlobal.oScanSettings.IEHomeScanEnabled;
                chkHostShield.Enabled = chkIEHomeShield.Enabled = cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired;
                if (cGlobal.oScanSettings.HostShieldEnabled && m_oFileWatcher == null)
                {
                    InitFileMon();
                }
                if (cGlobal.oScanSettings.IEHomeScanEnabled && m_oRegistryTimer == null)
                {
                    InitIEHomeMonitor();
                }
                LoadShieldEvents();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        private void LoadShieldEvents()
        {
            lvShieldEvents.Items.Clear();
            foreach (cShieldEventItem oEvent in cGlobal.oScanSettings.ShieldEventList.ToList())
            {
                ListViewItem oItem = new ListViewItem(oEvent.ShieldType.ToString());
                oItem.SubItems.Add(oEvent.Path);
                oItem.SubItems.Add(oEvent.Allowed == 1 ? "Allowed" : "Blocked");
                oItem.Tag = oEvent;
                lvShieldEvents.Items.Add(oItem);
            }
        }

        /// <summary>
        /// Saves the switch, then starts or stops that shield as the reloaded setting says.
        /// </summary>
        private void chkShield_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == chkHostShield)
                {
                    cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.HostFileMonitor, chkHostShield.Checked);
                    if (cGlobal.oScanSettings.HostShieldEnabled)
                        InitFileMon();
                    else
                        StopFileMon();
                    chkHostShield.Checked = cGlobal.oScanSettings.HostShieldEnabled;
                }
                else
                {
                    cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, chkIEHomeShield.Checked);
                    if (cGlobal.oScanSettings.IEHomeScanEnabled)
                        InitIEHomeMonitor();
                    else
                        StopRegistryMonitor(true);
                    chkIEHomeShield.Checked = cGlobal.oScanSettings.IEHomeScanEnabled;
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::chkShield_Click::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Forgets the selected decisions, so the next such change is asked about again.
        /// </summary>
        private void btnRemoveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem oItem in lvShieldEvents.SelectedItems)
                {
                    cShieldEventItem oEvent = (cShieldEventItem)oItem.Tag;
                    cGlobal.oScanSettings.DeleteShieldEvent(oEvent.ShieldType, oEvent.Path);
                }
                LoadShieldEvents();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::btnRemoveEvent_Click::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// A remembered decision answers at once; otherwise the user is asked and the answer is
        /// stored. Called from the monitors' threads; the question is shown on the UI thread.
        /// </summary>
        private bool IsChangeAllowed(cEnums.eShieldType oShieldType, string sPath, string sQuestion)
        {
            cShieldEventItem oEvent = cGlobal.oScanSettings.ShieldEventList.ToList().FirstOrDefault(x => x.ShieldType == oShieldType && x.Path == sPath.ToLower());
            if (oEvent != null)
            {
                return oEvent.Allowed == 1;
            }
            bool bAllowed = MessageBoxEx.Show(this, sQuestion + Environment.NewLine + sPath + Environment.NewLine + "Allow this change?", cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
            cGlobal.oScanSettings.AddShieldEvent(oShieldType, bAllowed ? 1 : 0, sPath);
            lvShieldEvents.UIThread(LoadShieldEvents);
            return bAllowed;
        }

        #endregion

        #region Hosts file shield

        /// <summary>
        /// (Re)starts the hosts file watch from the file's present entries.
        /// </summary>
        public void InitFileMon()
        {
            try
            {
                StopFileMon();
                string sFolder = Path.GetDirectoryName(m_sHostsFilePath);
                if (!Directory.Exists(sFolder))
                {
                    oUtils.WriteToFile(string.Format("{0}::InitFileMon::folder not found {1}", this.Name, sFolder));
                    return;
                }
                lock (m_oFileLock)
                {
                    m_lstHostEntries = ReadHostEntries();
                }
                m_oFileWatcher = new FileSystemWatcher(sFolder, Path.GetFileName(m_sHostsFilePath));
                m_oFileWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName;
                m_oFileWatcher.Changed += new FileSystemEventHandler(OnHostsFileChanged);
                m_oFileWatcher.Created += new FileSystemEventHandler(OnHostsFileChanged);
                m_oFileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitFileMon::{1}", this.Name, ex.Message));
            }
        }

        public void StopFileMon()
        {
            try
            {
                if (m_oFileWatcher != null)
                {
                    m_oFileWatcher.EnableRaisingEvents = false;
                    m_oFileWatcher.Dispose();
                    m_oFileWatcher = null;
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::StopFileMon::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Entries are the file's non-empty, non-comment lines with runs of blanks made one space.
        /// </summary>
        private static string NormalizeHostLine(string sLine)
        {
            return Regex.Replace(sLine.Trim(), @"\s+", " ");
        }

        private List<string> ReadHostEntries()
        {
            if (!File.Exists(m_sHostsFilePath))
            {
                return new List<string>();
            }
            return File.ReadAllLines(m_sHostsFilePath).Select(NormalizeHostLine).Where(x => x.Length > 0 && !x.StartsWith("#")).ToList();
        }

        /// <summary>
        /// Runs on the watcher's thread, once per change notice; a notice about entries already
        /// judged finds nothing new.
        /// </summary>
        private void OnHostsFileChanged(object sender, FileSystemEventArgs e)
        {
            lock (m_oFileLock)
            {
                try
                {
                    List<string> lstCurrent = ReadHostEntries();
                    if (cGlobal.oScanSettings.HostShieldEnabled)
                    {
                        List<string> lstBlocked = new List<string>();
                        foreach (string sEntry in lstCurrent.Except(m_lstHostEntries).ToList())
                        {
                            if (!IsChangeAllowed(cEnums.eShieldType.HostFileMonitor, sEntry, "An entry was added to the hosts file:"))
                            {
                                lstBlocked.Add(sEntry);
                            }
                        }
                        if (lstBlocked.Count > 0)
                        {
                            FileSystemWatcher oWatcher = (FileSystemWatcher)sender;
                            oWatcher.EnableRaisingEvents = false;
                            File.WriteAllLines(m_sHostsFilePath, File.ReadAllLines(m_sHostsFilePath).Where(x => !lstBlocked.Contains(NormalizeHostLine(x))).ToArray());
                            oWatcher.EnableRaisingEvents = true;
                            lstCurrent = lstCurrent.Except(lstBlocked).ToList();
                        }
                    }
                    m_lstHostEntries = lstCurrent;
                }
                catch (Exception ex)
                {
                    oUtils.WriteToFile(string.Format("{0}::OnHostsFileChanged::{1}", this.Name, ex.Message));
                }
            }
        }

        #endregion

        #region Home page shield (registry monitor)

        /// <summary>
        /// (Re)starts the registry monitor from the present start page.
        /// </summary>
        public void InitIEHomeMonitor()
        {
            try
            {
                StopRegistryMonitor(true);
                lock (m_oRegistryLock)
                {
                    m_sHomePage = ReadHomePage();
                }
                m_oRegistryTimer = new System.Timers.Timer(IE_POLL_INTERVAL);
                m_oRegistryTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnRegistryTimerElapsed);
                m_oRegistryTimer.Start();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitIEHomeMonitor::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Stops the registry monitor. With bStop false it is started again at once (the
        /// "start real time shield" request); a clean passes true and restarts it afterwards
        /// through InitIEHomeMonitor.
        /// </summary>
        public void StopRegistryMonitor(bool bStop)
        {
            try
            {
                if (m_oRegistryTimer != null)
                {
                    m_oRegistryTimer.Stop();
                    m_oRegistryTimer.Dispose();
                    m_oRegistryTimer = null;
                }
                if (!bStop)
                {
                    InitIEHomeMonitor();
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::StopRegistryMonitor::{1}", this.Name, ex.Message));
            }
        }

        private static string ReadHomePage()
        {
            return Convert.ToString(Registry.GetValue(Registry.CurrentUser.Name + "\\" + IE_MAIN_KEY, IE_START_PAGE, string.Empty));
        }

        /// <summary>
        /// A tick that finds the previous one still waiting for the user does nothing.
        /// </summary>
        private void OnRegistryTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!Monitor.TryEnter(m_oRegistryLock))
            {
                return;
            }
            try
            {
                string sCurrent = ReadHomePage();
                if (sCurrent != m_sHomePage)
                {
                    OnRegistryChanged(new cRegMonArgs() { RegistryKey = Registry.CurrentUser.Name + "\\" + IE_MAIN_KEY, OldRegValue = m_sHomePage, NewRegValue = sCurrent, Action = "Modified" });
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::OnRegistryTimerElapsed::{1}", this.Name, ex.Message));
            }
            finally
            {
                Monitor.Exit(m_oRegistryLock);
            }
        }

        /// <summary>
        /// A refused change gets the old value written back; otherwise the new value becomes the
        /// one watched.
        /// </summary>
        private void OnRegistryChanged(cRegMonArgs oArgs)
        {
            if (cGlobal.oScanSettings.IEHomeScanEnabled && !IsChangeAllowed(cEnums.eShieldType.IEHomePageMonitor, oArgs.NewRegValue, "The Internet Explorer start page was changed to:"))
            {
                Registry.SetValue(oArgs.RegistryKey, IE_START_PAGE, oArgs.OldRegValue);
                return;
            }
            m_sHomePage = oArgs.NewRegValue;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopFileMon();
                StopRegistryMonitor(true);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cTabShields = new TabControl();
            this.tabShields = new TabPage();
            this.tabStartupManager = new TabPage();
            this.chkHostShield = new CheckBox();
            this.chkIEHomeShield = new CheckBox();
            this.lvShieldEvents = new ListView();
            this.btnRemoveEvent = new Button();
            this.cTabShields.SuspendLayout();
            this.tabShields.SuspendLayout();
            this.SuspendLayout();
            this.chkHostShield.Text = "Hosts file shield";
            this.chkHostShield.Location = new Point(15, 15);
            this.chkHostShield.Size = new Size(350, 24);
            this.chkHostShield.Click += new EventHandler(this.chkShield_Click);
            this.chkIEHomeShield.Text = "Home page shield";
            this.chkIEHomeShield.Location = new Point(15, 45);
            this.chkIEHomeShield.Size = new Size(350, 24);
            this.chkIEHomeShield.Click += new EventHandler(this.chkShield_Click);
            this.lvShieldEvents.FullRowSelect = true;
            this.lvShieldEvents.View = View.Details;
            this.lvShieldEvents.Location = new Point(15, 80);
            this.lvShieldEvents.Size = new Size(715, 270);
            this.lvShieldEvents.Columns.Add(cResourceManager.LoadString("IDS_TYPE"), 150);
            this.lvShieldEvents.Columns.Add(cResourceManager.LoadString("LBL_GRD_LOCATION"), 450);
            this.lvShieldEvents.Columns.Add(cResourceManager.LoadString("IDS_ACTION"), 100);
            this.btnRemoveEvent.Text = "Remove";
            this.btnRemoveEvent.Location = new Point(580, 360);
            this.btnRemoveEvent.Size = new Size(150, 30);
            this.btnRemoveEvent.Click += new EventHandler(this.btnRemoveEvent_Click);
            this.tabShields.Name = "tabShields";
            this.tabShields.Text = "Shields";
            this.tabShields.BackColor = Color.White;
            this.tabShields.Controls.Add(this.chkHostShield);
            this.tabShields.Controls.Add(this.chkIEHomeShield);
            this.tabShields.Controls.Add(this.lvShieldEvents);
            this.tabShields.Controls.Add(this.btnRemoveEvent);
            this.tabStartupManager.Name = StringDecoder.Decode(-1575005975 ^ -1576281243);
            this.tabStartupManager.Text = cResourceManager.LoadString("ID_MSG_STARTUP_MANAGER");
            this.tabStartupManager.BackColor = Color.White;
            this.cTabShields.Dock = DockStyle.Fill;
            this.cTabShields.TabPages.Add(this.tabShields);
            this.cTabShields.TabPages.Add(this.tabStartupManager);
            this.BackColor = Color.White;
            this.Controls.Add(this.cTabShields);
            this.Name = "ucShields";
            this.Size = new Size(758, 436);
            this.tabShields.ResumeLayout(false);
            this.cTabShields.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
