/*
 * Lists the programs set to start with the system in a grid, lets the user enable, disable, remove
 * or add them, shows a scan status for each, and writes them to an XML log. A refresh runs on the
 * BackgroundWorker: DoWork clears the grid and calls AssignNotApplicable to fetch, sort and scan
 * the entries, and RunWorkerCompleted fills one row per entry on the UI thread. Click handlers
 * rebuild a STARTUP_PROGRAM from a row's hidden columns, call cStartupManager, then refresh again.
 * InitControl must run before the first refresh, because rows are filled by column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.IO;
using ScanEngine;
using ScanEngine.Utils;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Linq;

namespace ASP.UserControls
{
    /// <summary>
    /// Keeps the last fetched entries in m_lstStartupItems, which the worker writes and the
    /// UI-thread handlers read. cbRemove_Click deletes a grid row without touching the list, and
    /// GenerateStartupManagerLogXML sets the list to null while the rows stay, so rows and list
    /// match only right after a refresh.
    /// </summary>
    public class ucStartupManager : UserControl
    {
        /// <summary>
        /// Values serve as grid column names through ToString and as column positions through
        /// Convert.ToInt32. The numbers follow the order in which CreateDataGridColumns adds
        /// columns: Status, value 7, sits where the column named Button is added, so Infected is 6
        /// and Info is 1. These match the hard-coded Columns[1], Columns[6] and Columns[7] there.
        /// Adding or reordering a column means updating this enum as well.
        /// </summary>
        public enum eStartupListCol 
        {
            ItemName = 0,
            Info,
            Publisher,
            StartupImpact,
            Plateform,
            Command,
            /// <summary>
            /// Names the visible status column, which holds the Clean, Infected or Not scanned text
            /// and keeps the status icon in its Tag.
            /// </summary>
            Infected,
            /// <summary>
            /// No column carries this name; its value 7 keeps the later values aligned with column
            /// positions.
            /// </summary>
            Status,
            SchedulePath,
            Location,
            Wow6432Node,
            RestoredPath,
            RegistryHive,
            InvalidPath
        }
        /// <summary>
        /// Logging helper; each catch block in this control writes its message through it.
        /// </summary>
        private ScanEngine.Utils.CUtils m_oUtils = null; 
        /// <summary>
        /// Entries from the last fetch. AssignNotApplicable fills it on the worker thread, and
        /// RunWorkerCompleted and CellContentClick read it on the UI thread.
        /// GenerateStartupManagerLogXML refetches it when it is null or empty and sets it to null
        /// when it returns.
        /// </summary>
        private List<ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM> m_lstStartupItems;
        /// <summary>
        /// Name of the entry last enabled, disabled or added. RunWorkerCompleted selects the row
        /// whose name matches it case-insensitively and falls back to row 0, so a refresh keeps the
        /// changed entry selected.
        /// </summary>
        private string m_sAddedItemName;
        /// <summary>
        /// Longest of six resource strings, picked in the Load handler by GetWhatsNewVersion and
        /// handed to each frmStartupViewDetails.
        /// </summary>
        private string m_sWhatsNewVersion;
        /// <summary>
        /// Count shown in m_lblStartupImpact; it is set from the list size on each refresh and
        /// lowered by one for each successful removal.
        /// </summary>
        private int m_iTotalStartupItems;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the designer controls only; the columns and the add dialog wait for InitControl,
        /// and the grid stays empty until DisplayStatupInfo runs.
        /// </summary>
        public ucStartupManager()
        {
            InitializeComponent();
            m_oUtils = new ScanEngine.Utils.CUtils();
            m_sAddedItemName = string.Empty;
            m_sWhatsNewVersion = string.Empty;
        }
        /// <summary>
        /// Single add dialog, created by InitControl and reused for every press of the add button.
        /// cbNewProgram_Click reads its AddedItemName after it is shown, so whatever that property
        /// holds at that point decides whether a refresh follows.
        /// </summary>
        frmAddStartupProgram m_frmAddProgram;
        #region Init functions
        /// <summary>
        /// Sets up the captions, the refresh link position, the grid columns and the add dialog, in
        /// that order. LoadStrings and CreateDataGridColumns catch their own exceptions. Only a
        /// failure in positioning the link or in setting up the dialog reaches the catch here, and
        /// it skips the steps after it.
        /// </summary>
        public void InitControl()
        {
            try
            {
                LoadStrings();
                //Hyperlink at fixed positon
                int iNewLocation = (Convert.ToInt32(this.m_pnlHyperlnks.Width) - (Convert.ToInt32(lnkRefresh.Width) + 5));
                lnkRefresh.Location = new Point(iNewLocation, lnkRefresh.Location.Y);

                CreateDataGridColumns();
                // Created once here so that repeated adds reuse one dialog; InitControl is called
                // on it before it is first shown.
                m_frmAddProgram = new frmAddStartupProgram();
                m_frmAddProgram.InitControl();
            }
            catch (Exception ex)            
            {
                m_oUtils.WriteToFile("ucStartupManager::InitControl() - " + ex.Message);                
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder captions with resource strings. If a call throws,
        /// the captions after it keep their designer text and the error is logged.
        /// </summary>
        private void LoadStrings()
        {
            try
            {
                frmMain.ResetFontSizeForTabControl(ref this.m_lblProgramManager);

                lblEnableStartupTips.Text = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_SM_ENABLE_STARTUP_TIPS");
                m_lblProgramManager.Text = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_PROGRAM_MANAGER");
                m_cmdAddStartupApp.Text = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_ADD_STARTUP_APP");
                m_cmdRemoveProgram.Text = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_REMOVEPROGRAM");
                lnkRefresh.Text = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_REFRESH");
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::LoadStrings() - " + ex.Message);
            }
        }

        /// <summary>
        /// Builds fourteen columns in a fixed order. First come the item name, the info icon and
        /// the publisher, then hidden impact, platform and command columns. The status column and
        /// the action button follow, then six hidden columns holding the data the click handlers
        /// need to rebuild an entry. The positional Columns[1], [6] and [7] settings and the
        /// eStartupListCol values both depend on this order.
        /// </summary>
        private void CreateDataGridColumns()
        {
            try
            {
                // Clearing first lets the method run again without doubling the columns.
                dataGSortPrograms.Columns.Clear();
                // 28 pixel rows leave room for the icons that CellPainting centres vertically.
                dataGSortPrograms.RowTemplate.Height = 28;
                dataGSortPrograms.ColumnHeadersDefaultCellStyle.Font = new Font(dataGSortPrograms.ColumnHeadersDefaultCellStyle.Font.Name, 11, FontStyle.Bold, GraphicsUnit.Pixel);
                dataGSortPrograms.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);
                dataGSortPrograms.MultiSelect = false;

                DataGridViewTextBoxColumn objItemCol = new DataGridViewTextBoxColumn();
                objItemCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_ITEM");
                // Name and DataPropertyName both take the enum name, which is how the other
                // methods find a cell; for example, Cells[eStartupListCol.ItemName.ToString()] is
                // Cells["ItemName"].
                objItemCol.Name = objItemCol.DataPropertyName = eStartupListCol.ItemName.ToString();
                objItemCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGSortPrograms.Columns.Add(objItemCol);
                objItemCol = null;

                DataGridViewImageColumn ImgInfoCol = new DataGridViewImageColumn();
                ImgInfoCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_INFO");
                ImgInfoCol.Name = ImgInfoCol.DataPropertyName = eStartupListCol.Info.ToString();
                ImgInfoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                ImgInfoCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ImgInfoCol.Image = ASP.Properties.Resources.info;
                dataGSortPrograms.Columns.Add(ImgInfoCol);
                // The info column is sized to its header text: the header is measured in the 11
                // pixel bold header font and 10 pixels are added. For a header measuring 27.6
                // pixels, Convert.ToInt32 rounds to 28 and the column becomes 38 wide; it is then
                // locked against resizing and auto-sizing.
                SizeF fStrSize = CreateGraphics().MeasureString(ScanEngine.Core.cResourceManager.LoadString("ID_MSG_INFO"), dataGSortPrograms.ColumnHeadersDefaultCellStyle.Font);
                dataGSortPrograms.Columns[1].Width = Convert.ToInt32(fStrSize.Width) + 10;
                dataGSortPrograms.Columns[1].Resizable = DataGridViewTriState.False;
                dataGSortPrograms.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                ImgInfoCol = null;

                DataGridViewTextBoxColumn objPublisherCol = new DataGridViewTextBoxColumn();
                objPublisherCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_PUBLISHEREVDATA");
                objPublisherCol.Name = objPublisherCol.DataPropertyName = eStartupListCol.Publisher.ToString();
                objPublisherCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGSortPrograms.Columns.Add(objPublisherCol);
                objPublisherCol = null;

                DataGridViewTextBoxColumn objStartupImpactCol = new DataGridViewTextBoxColumn();
                objStartupImpactCol.HeaderText = "Startup Impact";
                objStartupImpactCol.Name = objStartupImpactCol.DataPropertyName = eStartupListCol.StartupImpact.ToString();
                // Hidden columns are still filled for each row; they hold values for later reads,
                // not for display.
                objStartupImpactCol.Visible = false;
                dataGSortPrograms.Columns.Add(objStartupImpactCol);
                objStartupImpactCol = null;

                DataGridViewTextBoxColumn objPlatformCol = new DataGridViewTextBoxColumn();
                objPlatformCol.HeaderText = "Platform";
                objPlatformCol.Name = objPlatformCol.DataPropertyName = eStartupListCol.Plateform.ToString();
                objPlatformCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                objPlatformCol.Visible = false;
                dataGSortPrograms.Columns.Add(objPlatformCol);
                objPlatformCol = null;

                DataGridViewTextBoxColumn objCommandCol = new DataGridViewTextBoxColumn();
                objCommandCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_COMMAND");
                objCommandCol.Name = objCommandCol.DataPropertyName = eStartupListCol.Command.ToString();
                objCommandCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                objCommandCol.Visible = false;
                dataGSortPrograms.Columns.Add(objCommandCol);
                objCommandCol = null;

                DataGridViewTextBoxColumn objStatusCol = new DataGridViewTextBoxColumn();
                objStatusCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STATUS");
                // The status column is named after Infected, not Status, so CellPainting and
                // RunWorkerCompleted both reach it as eStartupListCol.Infected.
                objStatusCol.Name = objStatusCol.DataPropertyName = eStartupListCol.Infected.ToString();
                objStatusCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGSortPrograms.Columns.Add(objStatusCol);
                // Index 6 is this column because exactly six columns were added before it.
                dataGSortPrograms.Columns[6].Resizable = DataGridViewTriState.False;
                dataGSortPrograms.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGSortPrograms.Columns[6].Width = 125;
                dataGSortPrograms.Columns[6].SortMode = DataGridViewColumnSortMode.Automatic;
                objStatusCol = null;

                // The action button column. Each cell's Enabled flag records whether the entry is
                // currently enabled, and the name Button is the key the handlers use to reach
                // those cells.
                DataGridViewStartupButtonColumn objButtonCol = new DataGridViewStartupButtonColumn();
                objButtonCol.HeaderText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_ACTION");
                objButtonCol.Name = "Button";
                objButtonCol.CellTemplate.Style.Font = new Font("quartz", 11, FontStyle.Regular, GraphicsUnit.Pixel);
                objButtonCol.CellTemplate.Style.ForeColor = Color.FromArgb(0, 0, 0);
                objButtonCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGSortPrograms.Columns.Add(objButtonCol);
                // Index 7 follows from the seven columns added before this one.
                dataGSortPrograms.Columns[7].Resizable = DataGridViewTriState.False;
                dataGSortPrograms.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGSortPrograms.Columns[7].Width = 125;
                dataGSortPrograms.Columns[7].SortMode = DataGridViewColumnSortMode.Automatic;
                objButtonCol = null;

                DataGridViewTextBoxColumn objSchedulePathCol = new DataGridViewTextBoxColumn();
                objSchedulePathCol.HeaderText = "Schedule path";
                objSchedulePathCol.Name = objSchedulePathCol.DataPropertyName = eStartupListCol.SchedulePath.ToString();
                objSchedulePathCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                objSchedulePathCol.Visible = false;
                dataGSortPrograms.Columns.Add(objSchedulePathCol);
                objSchedulePathCol = null;

                DataGridViewTextBoxColumn objLocationCol = new DataGridViewTextBoxColumn();
                objLocationCol.HeaderText = "Location";
                objLocationCol.Name = objLocationCol.DataPropertyName = eStartupListCol.Location.ToString();
                objLocationCol.Visible = false;
                dataGSortPrograms.Columns.Add(objLocationCol);
                objLocationCol = null;

                // Holds the entry's Wow6432Node flag as the text True or False, which the click
                // handlers turn back into a bool with Convert.ToBoolean.
                DataGridViewTextBoxColumn objWow643PropCol = new DataGridViewTextBoxColumn();
                objWow643PropCol.HeaderText = "wow6432";
                objWow643PropCol.Name = objWow643PropCol.DataPropertyName = eStartupListCol.Wow6432Node.ToString();
                objWow643PropCol.Visible = false;
                dataGSortPrograms.Columns.Add(objWow643PropCol);
                objWow643PropCol = null;

                DataGridViewTextBoxColumn objRestoredPathCol = new DataGridViewTextBoxColumn();
                objRestoredPathCol.HeaderText = "Restoredpath";
                objRestoredPathCol.Name = objRestoredPathCol.DataPropertyName = eStartupListCol.RestoredPath.ToString();
                objRestoredPathCol.Visible = false;
                dataGSortPrograms.Columns.Add(objRestoredPathCol);
                objRestoredPathCol = null;

                DataGridViewTextBoxColumn objReghiveCol = new DataGridViewTextBoxColumn();
                objReghiveCol.HeaderText = "Reghive";
                objReghiveCol.Name = objReghiveCol.DataPropertyName = eStartupListCol.RegistryHive.ToString();
                objReghiveCol.Visible = false;
                dataGSortPrograms.Columns.Add(objReghiveCol);
                objReghiveCol = null;

                // Holds InvalidPath as text. Entries flagged this way are skipped by the scan and
                // are offered for removal instead of being disabled.
                DataGridViewTextBoxColumn objInvalidPathCol = new DataGridViewTextBoxColumn();
                objInvalidPathCol.HeaderText = "IsInvalidENV";
                objInvalidPathCol.Name = objInvalidPathCol.DataPropertyName = eStartupListCol.InvalidPath.ToString();
                objInvalidPathCol.Visible = false;
                dataGSortPrograms.Columns.Add(objInvalidPathCol);
                objInvalidPathCol = null;

                // Drops any rows left from an earlier layout so they don't stay behind under the
                // new columns.
                dataGSortPrograms.Rows.Clear();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::CreateDataGridColumns() - " + ex.Message);
            }
        }

        /// <summary>
        /// The longest of these strings becomes m_sWhatsNewVersion, which each detail window
        /// receives; the strings are reloaded on every Load event.
        /// </summary>
        private void ucStartupManager_Load(object sender, EventArgs e)
        {
            try
            {
                m_sWhatsNewVersion = GetWhatsNewVersion(new List<string>() { ScanEngine.Core.cResourceManager.LoadString("ID_INFO_DISABLE_RTP"), ScanEngine.Core.cResourceManager.LoadString("ID_INFO_DISABLE_RTP_ADDITIONAL"), ScanEngine.Core.cResourceManager.LoadString("ID_INFO_ENABLE_RTP"), ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_MANAGER"), ScanEngine.Core.cResourceManager.LoadString("ID_MSG_FILTER_ACTION"), ScanEngine.Core.cResourceManager.LoadString("ID_MSG_ENCRYPT_AND_COMPRESS") });
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::ucStartupManager_Load() - " + ex.Message);
            }
        }
        #endregion

        #region Refreshing
        /// <summary>
        /// Starts a refresh only when the worker is idle. A request made while a refresh runs is
        /// dropped rather than queued, so the grid shows whatever state the refresh already in
        /// progress reads.
        /// </summary>
        public void DisplayStatupInfo()
        {
            if (!this.backgroundWrkr.IsBusy)
            {
                this.backgroundWrkr.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Sets IsInfected and InfectionName on the given entries in place by scanning their files
        /// with a new scan engine. Nothing happens when DATABASE_VERSION is 0 or less, and entries
        /// whose InvalidPath is true are not scanned, so both keep the status they already had. The
        /// ref parameter is not reassigned; the changes reach the caller because each entry is an
        /// object reached through the list.
        /// </summary>
        public void ScanStartUpItems(ref List<ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM> oStartUpItems,bool bShowProgressBarUI)
        {           
            frmMain frmMainUI = null;
            try
            {
                if (ScanEngine.cGlobal.DATABASE_VERSION > 0)
                {
                    if (bShowProgressBarUI)
                    {
                        // The fourth parent up is expected to be frmMain. If it is not, the cast
                        // throws, the scan is skipped and the error is logged. frmMainUI is set
                        // only after a successful cast, and the finally block checks it before
                        // closing the progress display.
                        frmMainUI = (frmMain)this.Parent.Parent.Parent.Parent;
                        frmMainUI.Progress_Show(ScanEngine.Core.cResourceManager.LoadString("ID_MSG_INTELLIGENT_SCAN"));
                    }

                    // Each call builds and prepares a new engine; LoadPrerequisites,
                    // InitializeSpywareDetails and InitializeFileSystemDB all run before any file
                    // is scanned.
                    ScanEngine.Core.cScanEngine oScanEngine = new ScanEngine.Core.cScanEngine();                
                    oScanEngine.LoadPrerequisites();
                    oScanEngine.InitializeSpywareDetails();
                    oScanEngine.InitializeFileSystemDB();

                    for (int index = 0; index < oStartUpItems.Count; index++)
                    {
                        if (oStartUpItems[index].InvalidPath==false)
                        {
                            // Each scanned entry is marked Clean first, and only the matching loop
                            // below raises it to Infected, so an entry ends up Clean unless its
                            // path appears in the results.
                            oStartUpItems[index].IsInfected = ScanEngine.StartupManager.cSMGlobal.eScanStatus.Clean;
                            oScanEngine.ScanFile(new FileInfo(oStartUpItems[index].FilePath), string.Empty, false);
                        }
                    }                    
                    // The results are read from DFinalResultList only after LoadResults has run.
                    oScanEngine.LoadResults();

                    // DFinalResultList maps a key to its found items; each item's Value_1 is
                    // compared with an entry's FilePath, ignoring case.
                    foreach (KeyValuePair<string, List<ScanEngine.Core.cFoundItems>> result in oScanEngine.DFinalResultList)
                    {
                        foreach (ScanEngine.Core.cFoundItems item in result.Value)
                        {
                            // ToList takes a snapshot of the matching entries before the inner
                            // loop writes to them. For each match, FindIndex looks up the first
                            // entry with the same path, schedule location and schedule path. Two
                            // entries for one file under different schedule paths are therefore
                            // both marked, while exact duplicates mark only the first.
                            foreach (ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM startupitem in oStartUpItems.Where(x => x.FilePath.ToLower() == item.Value_1.ToLower()).ToList())
                            {
                                int iIndex = oStartUpItems.FindIndex(x => x.FilePath.ToLower() == startupitem.FilePath.ToLower() && x.ScheduleLocation == startupitem.ScheduleLocation && x.SchedulePath == startupitem.SchedulePath);
                                if (iIndex > -1)
                                {
                                    oStartUpItems[iIndex].IsInfected = ScanEngine.StartupManager.cSMGlobal.eScanStatus.Infected;
                                    // The result key is stored as InfectionName, which the XML log
                                    // writes out.
                                    oStartUpItems[iIndex].InfectionName = result.Key;
                                }
                            }
                        }
                    }
                    // DisposeFileArrays is called once the results have been copied onto the
                    // entries, which no longer need the engine.
                    oScanEngine.DisposeFileArrays();
                    oScanEngine = null;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::ScanStartUpItems() - " + ex.Message);
            }
            finally
            {
                // Runs on success, on failure and when the scan is skipped, so a progress display
                // opened above is always closed.
                if (frmMainUI != null)
                {
                    frmMainUI.Progress_Close();
                }
            }
        }      
        #endregion

        #region Removing Item
        /// <summary>
        /// Removes the selected entry after the user confirms. The entry is rebuilt from the row's
        /// cells, and its Status comes from the button cell's Enabled flag, so cStartupManager gets
        /// the state shown in the grid. With no selection, SelectedCells[0] throws and the
        /// exception is only logged. On success only the row and the counter change;
        /// m_lstStartupItems keeps the removed entry until the next refresh.
        /// </summary>
        private void cbRemove_Click(object sender, EventArgs e)
        {
            ScanEngine.StartupManager.cStartupManager objSM = new ScanEngine.StartupManager.cStartupManager();
            ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM objProgram = new ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM();
            try
            {
                int iSelectedRowIndex = dataGSortPrograms.SelectedCells[0].RowIndex;
                objProgram.Item = Convert.ToString(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.ItemName.ToString()].Value);
                objProgram.Publisher = Convert.ToString(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.Publisher.ToString()].Value);
                objProgram.Command = Convert.ToString(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.Command.ToString()].Value);
                // The Location cell holds the eScheduleLocation value itself, so Convert.ToInt32
                // turns the enum into its number before the cast back.
                objProgram.ScheduleLocation = (ScanEngine.StartupManager.cSMGlobal.eScheduleLocation)Convert.ToInt32(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.Location.ToString()].Value);
                objProgram.SchedulePath = Convert.ToString(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.SchedulePath.ToString()].Value);
                // The Wow6432Node, RegistryHive and InvalidPath cells hold text written by
                // RunWorkerCompleted, for example True or 2, which Convert parses back.
                objProgram.Wow6432Node = Convert.ToBoolean(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.Wow6432Node.ToString()].Value);
                objProgram.RestoredPath = Convert.ToString(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.RestoredPath.ToString()].Value);
                objProgram.RegistryHive = Convert.ToInt32(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.RegistryHive.ToString()].Value);
                objProgram.InvalidPath = Convert.ToBoolean(dataGSortPrograms.Rows[iSelectedRowIndex].Cells[eStartupListCol.InvalidPath.ToString()].Value);

                if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBoxEx.Show(this.Parent.Parent.Parent.Parent,ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_REMOVE_QUESTION"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // An enabled button cell means the entry is currently enabled, as set in
                    // RunWorkerCompleted.
                    if (((DataGridViewStartupButtonCell)(dataGSortPrograms.Rows[iSelectedRowIndex].Cells["Button"])).Enabled==true)
                    {
                        objProgram.Status = ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Enabled;
                    }
                    else
                    {
                        objProgram.Status = ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Disabled;
                    }
                    if (objSM.RemoveItem(objProgram))
                    {
                        dataGSortPrograms.Rows.Remove(dataGSortPrograms.Rows[iSelectedRowIndex]);
                        // The counter is lowered before formatting, so a list of 12 entries gives
                        // a label showing 11.
                        m_lblStartupImpact.Text = string.Format(ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ITEM_FOUND"), (--m_iTotalStartupItems).ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::cbRemove_Click() - " + ex.Message);
            }
            objProgram = null;
            objSM = null;
        }
        #endregion

        #region DataGridview

        /// <summary>
        /// Draws the item name and status cells itself. It paints the cell's background, border and
        /// selection, then an icon 5 pixels from the left edge and centred vertically. The text
        /// follows 10 pixels after the icon, on one line and trimmed by character. Other columns
        /// and the header row keep the default painting.
        /// </summary>
        private void dataGSortPrograms_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            int iIconWidth = 16;
            int iIconHeight = 16;
            // ContentForeground is left out so the grid does not draw its own text under the
            // custom text.
            DataGridViewPaintParts ePaintParts = DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground;
            try
            {
                if (e.RowIndex != -1)
                {
                    bool bIsItemColumn = e.ColumnIndex == Convert.ToInt32(eStartupListCol.ItemName);
                    bool bIsInfectedColumn = e.ColumnIndex == Convert.ToInt32(eStartupListCol.Infected);
                    if (bIsItemColumn || bIsInfectedColumn)
                    {
                        e.Paint(e.CellBounds, ePaintParts);

                        Icon objIcon = null;
                        if (bIsItemColumn)
                        {
                            object oItemTag = dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.ItemName.ToString()].Tag;
                            // An ItemName cell without a Tag falls back to the default resource
                            // icon; a Tag icon is copied at its own size.
                            objIcon = (oItemTag != null) ? new Icon((Icon)oItemTag, ((Icon)oItemTag).Size) : ASP.Properties.Resources._default;
                        }
                        else
                        {
                            object oInfectedTag = dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.Infected.ToString()].Tag;
                            if (oInfectedTag != null)
                            {
                                // The status icon is copied at 16 by 16; without a Tag no icon is
                                // drawn, but the text still starts after the 16 pixel slot.
                                objIcon = new Icon((Icon)oInfectedTag, iIconWidth, iIconHeight);
                            }
                        }

                        if (objIcon != null)
                        {
                            iIconWidth = objIcon.Width;
                            iIconHeight = objIcon.Height;
                            // Vertical centring: with the 28 pixel row height and a 16 pixel icon,
                            // the top is Y + 14 - 8 = Y + 6.
                            Rectangle rcIcon = new Rectangle(e.CellBounds.X + 5, e.CellBounds.Y + e.CellBounds.Height / 2 - iIconHeight / 2, iIconWidth, iIconHeight);
                            e.Graphics.DrawIconUnstretched(objIcon, rcIcon);
                            // Disposes the drawn icon, which is either a copy of the row's Tag
                            // icon or the default icon, or the 16x16 copy.
                            objIcon.Dispose();
                            objIcon = null;
                        }

                        StringFormat objTextFormat = new StringFormat();
                        objTextFormat.Alignment = StringAlignment.Near;
                        objTextFormat.FormatFlags = StringFormatFlags.NoWrap;
                        objTextFormat.LineAlignment = StringAlignment.Center;
                        objTextFormat.Trimming = StringTrimming.Character;

                        Color textColor = dataGSortPrograms.Rows[e.RowIndex].Selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
                        // The text starts the icon width plus 10 pixels into the cell. With no
                        // icon the width stays 16, so the text begins 26 pixels in and lines up
                        // with rows that have 16 pixel icons.
                        RectangleF rcText = new RectangleF(e.CellBounds.X + iIconWidth + 10, e.CellBounds.Y, e.CellBounds.Width - iIconWidth - 10, e.CellBounds.Height);
                        using (SolidBrush objTextBrush = new SolidBrush(textColor))
                        {
                            e.Graphics.DrawString(Convert.ToString(e.Value), e.CellStyle.Font, objTextBrush, rcText, objTextFormat);
                        }
                        // Handled stops the grid from painting the cell again over the custom
                        // drawing.
                        e.Handled = true;
                        objTextFormat = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::dataGSortPrograms_CellPainting() - " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps this product's auto-launch setting in step with its startup entry. CellMouseClick
        /// calls it with true after enabling, and false after disabling, an entry named like this
        /// product or its tray. AutoLaunch is set between ShowGeneralSettings and
        /// SaveGeneralSettings.
        /// </summary>
        public void SetSelfStartup(bool enabled)
        {
            try
            {
                ScanEngine.cGlobal.oScanSettings.ShowGeneralSettings();
                ScanEngine.cGlobal.oScanSettings.AutoLaunch = enabled;
                ScanEngine.cGlobal.oScanSettings.SaveGeneralSettings();
            }
            catch (Exception ex)
            {
                this.m_oUtils.WriteToFile("ucStartupManager::SetSelfStartup() - " + ex.Message);
            }
        }

        #region Disable Event
        /// <summary>
        /// Handler for cStartupManager's ItemRunning event, attached in CellMouseClick before
        /// DisableItem. It asks whether to close the named process and sets bIsClosed to true only
        /// on Yes; otherwise the ref value stays as the caller passed it.
        /// </summary>
        private void oStartUpManager_ItemRunning(object sender, string sProcessName,ref bool bIsClosed)
        {
            try
            {                
                // The prompt is the process name followed on a new line by the close-item
                // question.
                sProcessName = sProcessName + Environment.NewLine + ScanEngine.Core.cResourceManager.LoadString("ID_MSG_CLOSEITEM");
                if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBoxEx.Show(this.Parent.Parent.Parent.Parent, sProcessName, ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    bIsClosed = true;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::oStartUpManager_ItemRunning() - " + ex.Message);
            }
        }
        #endregion

        #region Button column
        /// <summary>
        /// Enables or disables the clicked entry after a confirmation, then refreshes. A disabled
        /// button cell means the entry is disabled, so the click enables it, and the reverse. Only
        /// left clicks that land inside the button's drawn rectangle in the button column act;
        /// clicks elsewhere in the cell do nothing. m_sAddedItemName is reset first, so the refresh
        /// selects row 0 unless the action succeeds.
        /// </summary>
        private void dataGSortPrograms_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewStartupButtonCell objButtonCell = null;
            ScanEngine.StartupManager.cStartupManager objSM = null;
            m_sAddedItemName = string.Empty;
            bool bItemChanged = false;
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && (e.RowIndex > -1 && e.ColumnIndex > -1) && (dataGSortPrograms.Columns[e.ColumnIndex].GetType().Equals(typeof(DataGridViewStartupButtonColumn))))
                {
                    objButtonCell = (DataGridViewStartupButtonCell)dataGSortPrograms.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    // e.Location is relative to the cell, and XPos, YPos, Width and Height give
                    // the button's rectangle inside it; points on the edges count as inside.
                    if ((e.Location.X < objButtonCell.XPos || e.Location.X > objButtonCell.XPos + objButtonCell.Width)
                    || (e.Location.Y < objButtonCell.YPos || e.Location.Y > objButtonCell.YPos + objButtonCell.Height))
                    {
                        return;
                    }

                    objSM = new ScanEngine.StartupManager.cStartupManager();
                    ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM objProgram = new ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM();
                    objProgram.Item = Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.ItemName.ToString()].Value);
                    objProgram.Publisher = Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.Publisher.ToString()].Value);
                    objProgram.Command = Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.Command.ToString()].Value);
                    objProgram.ScheduleLocation = (ScanEngine.StartupManager.cSMGlobal.eScheduleLocation)Convert.ToInt32(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.Location.ToString()].Value);
                    objProgram.SchedulePath = Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.SchedulePath.ToString()].Value);
                    objProgram.Wow6432Node = Convert.ToBoolean(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.Wow6432Node.ToString()].Value);
                    objProgram.RestoredPath = Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.RestoredPath.ToString()].Value);
                    objProgram.RegistryHive = Convert.ToInt32(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.RegistryHive.ToString()].Value);
                    objProgram.InvalidPath = Convert.ToBoolean(dataGSortPrograms.Rows[e.RowIndex].Cells[eStartupListCol.InvalidPath.ToString()].Value);

                    if (!objButtonCell.Enabled)
                    {
                        if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBoxEx.Show(this.Parent.Parent.Parent.Parent, ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_QUESTION_ENABLE"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            // Status is set to the entry's current state, Disabled, before
                            // EnableItem is asked to change it.
                            objProgram.Status = ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Disabled;
                            ScanEngine.StartupManager.cSMGlobal.eResult eFlag = objSM.EnableItem(objProgram);
                            if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.FAIL)
                            {
                                MessageBoxEx.Show(this.Parent.Parent.Parent.Parent,ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ADD_FAILED"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                            }
                            else if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.ITEMEXISTS)
                            {
                                MessageBoxEx.Show(this.Parent.Parent.Parent.Parent,ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ITEM_EXIST"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.SUCCESS)
                            {
                                m_sAddedItemName = objProgram.Item;
                                // Names are compared in lowercase; an entry matching this
                                // product's own or tray name also turns its auto-launch setting
                                // on.
                                if (objProgram.Item.ToLower() == ScanEngine.cGlobal.m_sSelfName.ToLower() || objProgram.Item.ToLower() == ScanEngine.cGlobal.m_sTrayName.ToLower())
                                {
                                    SetSelfStartup(true);
                                }
                            }
                            // Set for every outcome after Yes, so the grid is refreshed even after
                            // a failure or an item-exists message.
                            bItemChanged = true;
                        }
                    }
                    else
                    {
                        string strLoadingText = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_QUESTION_DISABLE");
                        // With the Japanese language setting and one specific item name, a prompt
                        // that includes the item name replaces the generic question.
                        if (ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == "jp" && objProgram != null && !string.IsNullOrEmpty(objProgram.Item) && objProgram.Item.ToLower() == "igfxtray")
                        {
                            strLoadingText = string.Format(ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_QUESTION_DISABLE_ITEM"), objProgram.Item);
                        }

                        if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBoxEx.Show(this.Parent.Parent.Parent.Parent, strLoadingText, ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            objProgram.Status = ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Enabled;
                            // Entries with an invalid path are not disabled. The user is offered
                            // removal instead, and the grid is refreshed only if that removal
                            // succeeds. The method then returns before the refresh at the end.
                            if (objProgram.InvalidPath==true)
                            {
                                if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBoxEx.Show(this.Parent.Parent.Parent.Parent, "Item :" + objProgram.Item.ToString() + Environment.NewLine + ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_INVALIDPATH_REMOVE"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                {
                                    if (objSM.RemoveItem(objProgram))
                                    {
                                        DisplayStatupInfo();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                // The ItemRunning handler is attached only on this path; objSM is
                                // created anew for each click, so each instance gets one handler.
                                objSM.ItemRunning += new ScanEngine.StartupManager.cStartupManager.delItemRunning(oStartUpManager_ItemRunning);
                            }
                            ScanEngine.StartupManager.cSMGlobal.eResult eFlag = objSM.DisableItem(objProgram);
                            if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.FAIL)
                            {
                                MessageBoxEx.Show(this.Parent.Parent.Parent.Parent,ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_REMOVE_FAILED"),ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.ITEMEXISTS || eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.ITEMNOTEXISTS)
                            {
                                MessageBoxEx.Show(this.Parent.Parent.Parent.Parent,ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ITEM_NOT"), ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (eFlag == ScanEngine.StartupManager.cSMGlobal.eResult.SUCCESS)
                            {
                                m_sAddedItemName = objProgram.Item;
                                if (objProgram.Item.ToLower() == ScanEngine.cGlobal.m_sSelfName.ToLower() || objProgram.Item.ToLower() == ScanEngine.cGlobal.m_sTrayName.ToLower())
                                {
                                    SetSelfStartup(false);
                                }
                            }
                            bItemChanged = true;
                        }
                    }
                    objButtonCell = null;
                    objSM = null;
                    // The refresh runs after all dialogs have closed; if a refresh is already
                    // running, DisplayStatupInfo skips this one.
                    if (bItemChanged)
                    {
                        DisplayStatupInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::cbRemove_Click() - " + ex.Message);
            }
        }       

        /// <summary>
        /// Shows the button as pressed when the left button goes down inside its rectangle;
        /// CellMouseLeave sets it back to Normal.
        /// </summary>
        private void dataGSortPrograms_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewStartupButtonCell objButtonCell = null;
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && (e.RowIndex > -1 && e.ColumnIndex > -1) && (dataGSortPrograms.Columns[e.ColumnIndex].GetType().Equals(typeof(DataGridViewStartupButtonColumn))))
                {
                    objButtonCell = (DataGridViewStartupButtonCell)dataGSortPrograms.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    if ((e.Location.X < objButtonCell.XPos || e.Location.X > objButtonCell.XPos + objButtonCell.Width)
                    || (e.Location.Y < objButtonCell.YPos || e.Location.Y > objButtonCell.YPos + objButtonCell.Height))
                    {
                        return;
                    }
                    objButtonCell.ButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::dataGSortPrograms_CellMouseDown() - " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the button to Normal when the pointer leaves the cell. This clears both the hot
        /// look from CellMouseMove and a pressed look left by CellMouseDown.
        /// </summary>
        private void dataGSortPrograms_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if ((e.RowIndex > -1 && e.ColumnIndex > -1) && dataGSortPrograms.Columns[e.ColumnIndex].GetType().Equals(typeof(DataGridViewStartupButtonColumn)))
                {
                    DataGridViewStartupButtonCell objButtonCell = (DataGridViewStartupButtonCell)dataGSortPrograms.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    objButtonCell.ButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;                  
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::dataGSortPrograms_CellMouseLeave() - " + ex.Message);
            }
        } 
        #endregion                                             
            
        private void dataGSortPrograms_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Shows the shared add dialog through frmMain.Progress_Show with true and then reads
        /// AddedItemName. A non-empty name starts a refresh, which also selects the new row by that
        /// name.
        /// </summary>
        private void cbNewProgram_Click(object sender, EventArgs e)
        {
            try
            {
                m_sAddedItemName = string.Empty;
                ((frmMain)this.Parent.Parent.Parent.Parent).Progress_Show(m_frmAddProgram, true);
                m_sAddedItemName = m_frmAddProgram.AddedItemName;
                if (!string.IsNullOrEmpty(m_sAddedItemName))
                {
                    DisplayStatupInfo();
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::cbNewProgram_Click() - " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the longest string in the list. The comparison is strict, so on a tie the first
        /// one wins: lengths 10, 25 and 25 give the second string. An empty list returns an empty
        /// string. A null element throws, the exception is logged, and the longest string found
        /// before it is returned.
        /// </summary>
        private string GetWhatsNewVersion(List<string> lstMsgIDs)
        {
            string sMaxMsg = string.Empty; int iMaxMsg = 0;
            try
            {
                lstMsgIDs.ForEach(x =>
                {
                    if (iMaxMsg < x.Length)
                    {
                        iMaxMsg = x.Length;
                        sMaxMsg = x;
                    }
                });
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::GetWhatsNewVersion() - " + ex.Message);
            }
            return sMaxMsg;
        }

        /// <summary>
        /// A click on the info column, index 1, opens the details window for that row's entry. The
        /// entry is found by item name, so with duplicate names the first entry in the list is
        /// shown. Once GenerateStartupManagerLogXML has set the list to null, the click does
        /// nothing until the next refresh.
        /// </summary>
        private void dataGSortPrograms_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 1 && e.RowIndex >= 0 && m_lstStartupItems!=null)
                {
                    // If the name is not in the list, objProgram is null and is passed on as such.
                    var objProgram = m_lstStartupItems.FirstOrDefault(x => x.Item == Convert.ToString(dataGSortPrograms.Rows[e.RowIndex].Cells["ItemName"].Value));
                    frmMain frmMainUI = (frmMain)this.Parent.Parent.Parent.Parent;
                    frmStartupViewDetails objViewDetails = new frmStartupViewDetails(objProgram, m_sWhatsNewVersion);
                    // The details window is shown through frmMain with true, then closed through
                    // Progress_Close with the same instance once that call returns.
                    frmMainUI.Progress_Show(objViewDetails, true);
                    frmMainUI.Progress_Close(objViewDetails);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::dataGSortPrograms_CellContentClick() - " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the startup entries, sorts them by item name, scans them and drops this
        /// product's entry, leaving the result in m_lstStartupItems. Only the first entry whose
        /// name matches the self or tray name is removed: if both exist, the one that sorts first
        /// goes and the other stays.
        /// </summary>
        private void AssignNotApplicable(bool bShowProgressBarUI)
        {
            ScanEngine.StartupManager.cStartupManager objSM = new ScanEngine.StartupManager.cStartupManager();
            // The fetched entries are copied into a new list, so sorting and removal act on that
            // list rather than on the collection GetStatupInfo returned.
            m_lstStartupItems = new List<ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM>(objSM.GetStatupInfo());
            m_lstStartupItems.Sort(x => x.Item);
            // Scanning happens before objSM is disposed. bShowProgressBarUI is true for a grid
            // refresh and false for log generation.
            ScanStartUpItems(ref m_lstStartupItems, bShowProgressBarUI);

            objSM.Dispose();
            objSM = null;
            int iIndex = -1;
            for (int index = 0; index < m_lstStartupItems.Count; index++)
            {
                ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM row = m_lstStartupItems[index];
                if (row.Item.ToLower() == ScanEngine.cGlobal.m_sSelfName.ToLower() || row.Item.ToLower()== ScanEngine.cGlobal.m_sTrayName.ToLower())
                {
                    iIndex = index; break;
                }
            }
            if (iIndex > -1)
            {
                m_lstStartupItems.RemoveAt(iIndex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Clearing the rows is handed to the grid's thread through
        /// UIThread, while the fetch and scan run here. Exceptions are caught and logged, so
        /// RunWorkerCompleted runs without an error and fills the grid from whatever
        /// m_lstStartupItems holds.
        /// </summary>
        private void backgroundWrkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.dataGSortPrograms.UIThread(delegate()
                {
                    this.dataGSortPrograms.Rows.Clear();
                });
                AssignNotApplicable(true);                
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::backgroundWrkr_DoWork() - " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork and sizes the grid to the list with RowCount. For
        /// each row it fills the visible and hidden cells and sets the action button's text and
        /// enabled flag from the entry's status. It also sets the status text, icon and colour from
        /// the scan result. Finally it selects the row named by m_sAddedItemName.
        /// </summary>
        private void backgroundWrkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {               
                int iIndex = 0;
                DataGridViewStartupButtonCell objButtonCell = null;
                m_iTotalStartupItems = m_lstStartupItems.Count;
                this.m_lblStartupImpact.Text = string.Format(ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ITEM_FOUND"), (m_lstStartupItems.Count).ToString());
                // DoWork cleared the rows, so RowCount creates one row per entry in list order,
                // and currentIndex walks both together.
                this.dataGSortPrograms.RowCount = m_lstStartupItems.Count;
                int currentIndex = 0;
                foreach (ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM row in m_lstStartupItems)
                {
                    objButtonCell = (DataGridViewStartupButtonCell)this.dataGSortPrograms.Rows[currentIndex].Cells["Button"];
                    // A Disabled entry gets the enable caption and Enabled false; an Enabled one
                    // gets the disable caption and Enabled true. Other statuses leave the button
                    // cell as created.
                    if (row.Status == ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Disabled)
                    {
                        dataGSortPrograms.Rows[currentIndex].Cells["Button"].Value = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_ENABLE");
                        objButtonCell.ButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                        objButtonCell.Enabled=false;
                    }
                    else if (row.Status == ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Enabled)
                    {
                        dataGSortPrograms.Rows[currentIndex].Cells["Button"].Value = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_DISABLE");
                        objButtonCell.ButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                        objButtonCell.Enabled=true;
                    }

                    // Names are compared in lowercase, and if several rows match, the last one is
                    // selected. With an empty m_sAddedItemName, no row matches unless an item name
                    // is empty, so row 0 is selected.
                    if (row.Item.ToLower() == m_sAddedItemName.ToLower())
                    {
                        iIndex = currentIndex;
                    }

                    // Mono's cells made by RowCount share their column template's style object, so
                    // each status cell gets its own before its colours are set.
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style = new DataGridViewCellStyle(this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style);
                    // Each scan status gets its own caption, an icon in the Tag for CellPainting,
                    // and a text colour that stays the same whether or not the row is selected.
                    if (row.IsInfected == ScanEngine.StartupManager.cSMGlobal.eScanStatus.Clean)
                    {
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Value = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_CLEAN");
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Tag = ASP.Properties.Resources.notInfected;
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.SelectionForeColor = Color.FromArgb(0, 120, 20);
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.ForeColor = Color.FromArgb(0, 120, 20);
                        
                    }
                    else if (row.IsInfected == ScanEngine.StartupManager.cSMGlobal.eScanStatus.Infected)
                    {
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Value = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_INFECTED");
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Tag = ASP.Properties.Resources.infacted;
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.SelectionForeColor = Color.FromArgb(131, 7, 7);
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.ForeColor = Color.FromArgb(131, 7, 7);
                    }
                    else if (row.IsInfected == ScanEngine.StartupManager.cSMGlobal.eScanStatus.NotScanned)
                    {
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Value = ScanEngine.Core.cResourceManager.LoadString("ID_MSG_NOT_SCAN");
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Tag = ASP.Properties.Resources.notscanned;
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.SelectionForeColor = Color.FromArgb(221, 104, 0);
                        this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Infected.ToString()].Style.ForeColor = Color.FromArgb(221, 104, 0);
                    }

                    // The ItemName Tag holds the entry's icon, which CellPainting copies. The
                    // hidden cells store the values that cbRemove_Click and CellMouseClick convert
                    // back: the bools and the hive as text, and the location as the enum itself.
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.ItemName.ToString()].Value = row.Item;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.ItemName.ToString()].Tag = row.Icon;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Publisher.ToString()].Value = row.Publisher;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Plateform.ToString()].Value = ScanEngine.StartupManager.cSMGlobal.GetEnumDescription(row.FilePlateformTarget);
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Command.ToString()].Value = row.Command;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Location.ToString()].Value = row.ScheduleLocation;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.SchedulePath.ToString()].Value = row.SchedulePath;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.Wow6432Node.ToString()].Value = row.Wow6432Node.ToString();
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.RestoredPath.ToString()].Value = row.RestoredPath;
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.RegistryHive.ToString()].Value = row.RegistryHive.ToString();
                    this.dataGSortPrograms.Rows[currentIndex].Cells[eStartupListCol.InvalidPath.ToString()].Value = row.InvalidPath.ToString();
                    currentIndex++;
                }

                // Row 0 is deselected before the target row is selected and made current, which
                // scrolls it into view. With no entries, Rows[0] throws and the exception is
                // logged after the label has been updated.
                dataGSortPrograms.Rows[0].Selected = false;
                dataGSortPrograms.Rows[iIndex].Selected = true;
                dataGSortPrograms.CurrentCell = dataGSortPrograms.Rows[iIndex].Cells[0];
                objButtonCell = null;

                System.GC.Collect();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::backgroundWrkr_RunWorkerCompleted() - " + ex.Message);
            }

            // Placed outside the try so the refresh link comes back even when filling the grid
            // failed.
            lnkRefresh.Enabled = true;
        }        

        /// <summary>
        /// Shows a hand cursor over the info column and a hot button while the pointer is inside
        /// the button's rectangle. Leaving the rectangle within the same cell keeps the hot look
        /// until CellMouseLeave.
        /// </summary>
        private void dataGSortPrograms_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewStartupButtonCell objButtonCell = null;
            try
            {
                if (e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    if (e.ColumnIndex == Convert.ToInt32(eStartupListCol.Info))
                    {
                        this.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }

                    if (dataGSortPrograms.Columns[e.ColumnIndex].GetType().Equals(typeof(DataGridViewStartupButtonColumn)))
                    {
                        objButtonCell = (DataGridViewStartupButtonCell)dataGSortPrograms.Rows[e.RowIndex].Cells[e.ColumnIndex];

                        if ((e.Location.X < objButtonCell.XPos || e.Location.X > objButtonCell.XPos + objButtonCell.Width)
                        || (e.Location.Y < objButtonCell.YPos || e.Location.Y > objButtonCell.YPos + objButtonCell.Height))
                        {
                            return;
                        }
                        objButtonCell.ButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
                    }
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::dataGSortPrograms_CellMouseMove() - " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// The link stays disabled until RunWorkerCompleted re-enables it. If a refresh is already
        /// running, the call does nothing, and that refresh's completion re-enables the link.
        /// </summary>
        private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lnkRefresh.Enabled = false;
            DisplayStatupInfo();
        }

        #region Generate Log XML

        /// <summary>
        /// Writes the current entries to the XML log and returns text for what was written. If the
        /// log file exists, RemoveMalValues drops entries already in it, the rest are appended as
        /// Node elements and the file is saved. The returned text is then those new nodes between
        /// the literal strings added before and after the loop. Without a file, a new LogEntry
        /// document holding every entry is written and returned. The list is set to null at the
        /// end, whatever the outcome.
        /// </summary>
        public string GenerateStartupManagerLogXML()
        {
            ScanEngine.Utils.cFileCacheManager objFileCache = new ScanEngine.Utils.cFileCacheManager();
            string sData = string.Empty;
            try
            {
                // Outside a refresh, the entries are fetched and scanned here without a progress
                // display.
                if (m_lstStartupItems == null || m_lstStartupItems.Count < 1)
                {
                    AssignNotApplicable(false);
                }
                string sXmlFilePath = Path.Combine(m_oUtils.getUserAppDataLogPath(), ScanEngine.StartupManager.cSMGlobal.XMLLogFileName);                
                if (File.Exists(sXmlFilePath))
                {
                    XmlDocument objXmlDoc = new XmlDocument();
                    // A null XmlResolver stops Load from resolving external resources the file
                    // refers to.
                    objXmlDoc.XmlResolver = null;
                    objXmlDoc.Load(sXmlFilePath);
                    RemoveMalValues(objXmlDoc);
                    // When every entry was already logged, nothing is appended, the file is not
                    // saved and the method returns an empty string.
                    if (m_lstStartupItems.Count > 0)
                    {
                        sData += "</Nodes>";
                        foreach (ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM objProgram in m_lstStartupItems)
                        {
                            XmlNode xNode = objXmlDoc.CreateNode(XmlNodeType.Element, "Node", null);

                            XmlNode xAttributeName = objXmlDoc.CreateElement("ItemName");
                            xAttributeName.InnerText = objProgram.Item;
                            xNode.AppendChild(xAttributeName);

                            XmlNode xAttributeEnabled = objXmlDoc.CreateElement("Status");
                            xAttributeEnabled.InnerText = Convert.ToString((int)objProgram.Status);
                            xNode.AppendChild(xAttributeEnabled);

                            XmlNode xAttributePublisher = objXmlDoc.CreateElement("Publisher");
                            xAttributePublisher.InnerText = objProgram.Publisher;
                            xNode.AppendChild(xAttributePublisher);

                            XmlNode xAttributeCommand = objXmlDoc.CreateElement("Command");
                            // Command is written from the file path through CheckForEnvVars, and
                            // RemoveMalValues later compares this element with FilePath.
                            xAttributeCommand.InnerText = objFileCache.CheckForEnvVars(objProgram.FilePath); ;
                            xNode.AppendChild(xAttributeCommand);


                            XmlNode xAttributeLocation = objXmlDoc.CreateElement("Location");
                            xAttributeLocation.InnerText = Convert.ToString((int)objProgram.ScheduleLocation);
                            xNode.AppendChild(xAttributeLocation);

                            XmlNode xAttributeSchedulePath = objXmlDoc.CreateElement("SchedulePath");
                            XmlNode xAttributeRestoredPath = objXmlDoc.CreateElement("RestoredPath");
                            // Task scheduler entries are logged with empty SchedulePath and
                            // RestoredPath.
                            if (objProgram.ScheduleLocation == ScanEngine.StartupManager.cSMGlobal.eScheduleLocation.TaskScheduler)
                            {
                                xAttributeSchedulePath.InnerText = string.Empty;
                                xAttributeRestoredPath.InnerText = string.Empty;
                            }
                            else
                            {
                                xAttributeSchedulePath.InnerText = objProgram.SchedulePath;
                                xAttributeRestoredPath.InnerText = objProgram.RestoredPath;
                            }
                            xNode.AppendChild(xAttributeSchedulePath);
                            xNode.AppendChild(xAttributeRestoredPath);


                            XmlNode xAttributewow6432 = objXmlDoc.CreateElement("wow6432");
                            if (objProgram.ScheduleLocation == ScanEngine.StartupManager.cSMGlobal.eScheduleLocation.Registry)
                            {
                                // Only registry entries get a wow6432 value: Convert.ToUInt32
                                // turns true into 1 and false into 0, so the text is "1" or "0".
                                xAttributewow6432.InnerText = Convert.ToString(Convert.ToUInt32(objProgram.Wow6432Node));
                            }
                            else
                            {
                                xAttributewow6432.InnerText = string.Empty;
                            }
                            xNode.AppendChild(xAttributewow6432);


                            XmlNode xIsInvalid = objXmlDoc.CreateElement("IsInvalid");
                            xIsInvalid.InnerText = Convert.ToString(Convert.ToUInt32(objProgram.InvalidPath));
                            xNode.AppendChild(xIsInvalid);
                           


                            XmlNode xAttIsInfected = objXmlDoc.CreateElement("IsInfected");
                            xAttIsInfected.InnerText = Convert.ToString((int)objProgram.IsInfected);
                            xNode.AppendChild(xAttIsInfected);

                            XmlNode xAttInfetionName = objXmlDoc.CreateElement("InfectionName");
                            xAttInfetionName.InnerText = objProgram.InfectionName;
                            xNode.AppendChild(xAttInfetionName);

                            string sMD5 = string.Empty;
                            // The MD5 is computed only when the path is valid; otherwise the
                            // element is written empty.
                            if (objProgram.InvalidPath == false)
                            {
                                sMD5 = m_oUtils.getMD5(objProgram.FilePath);
                            }

                            XmlNode xNodeMD5 = objXmlDoc.CreateElement("MD5");
                            xNodeMD5.InnerText = sMD5;
                            xNode.AppendChild(xNodeMD5);

                            objXmlDoc.DocumentElement.AppendChild(xNode);
                            sData += xNode.OuterXml;
                        }
                        sData += "</LogEntry>";
                        // Saving rewrites the whole file, without the nodes RemoveMalValues may
                        // have taken out.
                        objXmlDoc.Save(sXmlFilePath);
                    }
                }                
                else if (m_lstStartupItems.Count > 0)
                {
                    MemoryStream oMemStream = new MemoryStream();

                    XmlWriterSettings oXmlSetting = new XmlWriterSettings();
                    oXmlSetting.Encoding = System.Text.Encoding.UTF8;
                    oXmlSetting.Indent = true;
                    oXmlSetting.OmitXmlDeclaration = true;

                    // Without a file, the same fields are written in the same order into memory.
                    // The output uses UTF-8 and indentation, has no XML declaration and sits under
                    // a single LogEntry root.
                    XmlWriter oXmlWriter = XmlWriter.Create(oMemStream, oXmlSetting);
                    oXmlWriter.WriteStartDocument(true);
                    oXmlWriter.WriteStartElement("LogEntry");                    
                    foreach (ScanEngine.StartupManager.cSMGlobal.STARTUP_PROGRAM objProgram in m_lstStartupItems)
                    {
                        oXmlWriter.WriteStartElement("Node");

                        oXmlWriter.WriteElementString("ItemName", objProgram.Item);
                        oXmlWriter.WriteElementString("Status", Convert.ToString((int)objProgram.Status));
                        oXmlWriter.WriteElementString("Publisher", objProgram.Publisher);
                        oXmlWriter.WriteElementString("Command", objFileCache.CheckForEnvVars(objProgram.FilePath));
                        oXmlWriter.WriteElementString("Location", Convert.ToString((int)objProgram.ScheduleLocation));
                        if (objProgram.ScheduleLocation == ScanEngine.StartupManager.cSMGlobal.eScheduleLocation.TaskScheduler)
                        {
                            oXmlWriter.WriteElementString("SchedulePath", string.Empty);
                            oXmlWriter.WriteElementString("RestoredPath", string.Empty);
                        }
                        else
                        {
                            oXmlWriter.WriteElementString("SchedulePath", objProgram.SchedulePath);
                            oXmlWriter.WriteElementString("RestoredPath", objProgram.RestoredPath);
                        }

                        if (objProgram.ScheduleLocation == ScanEngine.StartupManager.cSMGlobal.eScheduleLocation.Registry)
                        {
                            oXmlWriter.WriteElementString("wow6432", Convert.ToString(Convert.ToUInt32(objProgram.Wow6432Node)));
                        }
                        else
                        {
                            oXmlWriter.WriteElementString("wow6432", string.Empty);
                        }

                        oXmlWriter.WriteElementString("IsInvalid", Convert.ToString(Convert.ToUInt32(objProgram.InvalidPath)));
                        oXmlWriter.WriteElementString("IsInfected", Convert.ToString((int)objProgram.IsInfected));
                        oXmlWriter.WriteElementString("InfectionName", objProgram.InfectionName);

                        string sMD5 = string.Empty;
                        if (objProgram.InvalidPath == false)
                        {
                            sMD5 = m_oUtils.getMD5(objProgram.FilePath);
                        }
                        oXmlWriter.WriteElementString("MD5", sMD5);

                        oXmlWriter.WriteEndElement();                     
                    }
                    oXmlWriter.WriteEndElement();
                    oXmlWriter.Flush();
                    oMemStream.Flush();
                    oMemStream.Seek(0, SeekOrigin.Begin);
                    // The bytes are decoded back to text, which is both the return value and what
                    // WriteToFile receives along with the log path.
                    sData = System.Text.Encoding.UTF8.GetString(oMemStream.ToArray());
                    oXmlWriter.Close();
                    oXmlWriter = null;
                    oMemStream.Close();
                    oMemStream = null;
                    oXmlSetting = null;
                    m_oUtils.WriteToFile(sData, sXmlFilePath);                    
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::GenerateStartupManagerLogXML() - " + ex.Message);
            }
            // Cleared after every call, so the next log call fetches afresh and detail clicks do
            // nothing until the grid is refreshed.
            m_lstStartupItems = null;
            return sData;
        }

        /// <summary>
        /// Prepares the appended part of an existing log. For each Node in the file, it takes out
        /// of m_lstStartupItems the first entry with the same item name and file path plus the same
        /// schedule path or restored path, all compared in lowercase. Only entries not yet logged
        /// remain to be appended. A Node missing one of those elements throws, and the exception is
        /// logged, ending the filtering.
        /// </summary>
        private void RemoveMalValues(XmlDocument objXmlDoc)
        {
            int iIndex = -1;
            try
            {
                XmlNodeList oXmlNodeList = objXmlDoc.SelectNodes("//Node");
                foreach (XmlNode xNode in oXmlNodeList)
                {
                    if (xNode["Status"].InnerText == ScanEngine.StartupManager.cSMGlobal.eCurrentStatus.Enabled.ToString())
                    {
                        iIndex = m_lstStartupItems.FindIndex(x => x.Item.ToLower() == xNode["ItemName"].InnerText.ToLower() && x.FilePath.ToLower() == xNode["Command"].InnerText.ToLower() && (x.SchedulePath.ToLower() == xNode["SchedulePath"].InnerText.ToLower() || x.RestoredPath.ToLower() == xNode["RestoredPath"].InnerText.ToLower()));
                    }
                    else
                    {
                        iIndex = m_lstStartupItems.FindIndex(x => x.Item.ToLower() == xNode["ItemName"].InnerText.ToLower() && x.FilePath.ToLower() == xNode["Command"].InnerText.ToLower() && (x.SchedulePath.ToLower() == xNode["SchedulePath"].InnerText.ToLower() || x.RestoredPath.ToLower() == xNode["RestoredPath"].InnerText.ToLower()));
                    }
                    if (iIndex > -1)
                    {
                        m_lstStartupItems.RemoveAt(iIndex);
                    }
                }

                // Once the log holds 100 or more nodes, as many nodes as there are entries left to
                // append are removed from the front, so older nodes make room. For example, 120
                // nodes and 5 new entries leave 115 before the append and 120 after it.
                if (oXmlNodeList.Count > 99)
                {
                    for (int index = 0; index < m_lstStartupItems.Count; index++)
                    {
                        oXmlNodeList[index].ParentNode.RemoveChild(oXmlNodeList[index]);
                    }
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("ucStartupManager::RemoveMalValues() - " + ex.Message);
            }
        }
        #endregion                

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do no modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dataGSortPrograms = new System.Windows.Forms.DataGridView();
            this.backgroundWrkr = new System.ComponentModel.BackgroundWorker();
            this.m_lblProgramManager = new System.Windows.Forms.cLabel();
            this.m_pnlHyperlnks = new CustomPanel();
            this.lnkRefresh = new System.Windows.Forms.LinkLabel();
            this.lblEnableStartupTips = new System.Windows.Forms.cLabel();
            this.m_pnlHeadm = new CustomPanel();
            this.m_lblStartupImpact = new System.Windows.Forms.Label();
            this.m_cmdAddStartupApp = new System.Windows.Forms.cMultiResButton();
            this.m_cmdRemoveProgram = new System.Windows.Forms.cMultiResButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGSortPrograms)).BeginInit();
            this.m_pnlHyperlnks.SuspendLayout();
            this.m_pnlHeadm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmdAddStartupApp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmdRemoveProgram)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGSortPrograms
            // 
            this.dataGSortPrograms.AllowUserToAddRows = false;
            this.dataGSortPrograms.AllowUserToDeleteRows = false;
            this.dataGSortPrograms.AllowUserToResizeRows = false;
            this.dataGSortPrograms.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGSortPrograms.BackgroundColor = System.Drawing.Color.White;
            this.dataGSortPrograms.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGSortPrograms.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGSortPrograms.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGSortPrograms.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGSortPrograms.ColumnHeadersHeight = 30;
            this.dataGSortPrograms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGSortPrograms.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGSortPrograms.EnableHeadersVisualStyles = false;
            this.dataGSortPrograms.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.dataGSortPrograms.Location = new System.Drawing.Point(18, 88);
            this.dataGSortPrograms.Name = "dataGSortPrograms";
            this.dataGSortPrograms.RowHeadersVisible = false;
            this.dataGSortPrograms.RowHeadersWidth = 5;
            this.dataGSortPrograms.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("quartz", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dataGSortPrograms.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGSortPrograms.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGSortPrograms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGSortPrograms.Size = new System.Drawing.Size(722, 224);
            this.dataGSortPrograms.TabIndex = 112;
            this.dataGSortPrograms.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGSortPrograms_CellMouseClick);
            this.dataGSortPrograms.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGSortPrograms_CellMouseLeave);
            this.dataGSortPrograms.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGSortPrograms_CellMouseDown);
            this.dataGSortPrograms.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGSortPrograms_CellMouseMove);
            this.dataGSortPrograms.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGSortPrograms_CellMouseEnter);
            this.dataGSortPrograms.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGSortPrograms_CellPainting);
            this.dataGSortPrograms.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGSortPrograms_CellContentClick);
            // 
            // backgroundWrkr
            // 
            this.backgroundWrkr.WorkerReportsProgress = true;
            this.backgroundWrkr.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWrkr_DoWork);
            this.backgroundWrkr.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWrkr_RunWorkerCompleted);
            // 
            // m_lblProgramManager
            // 
            this.m_lblProgramManager.AlternateFont = null;
            this.m_lblProgramManager.AutoSize = true;
            this.m_lblProgramManager.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.m_lblProgramManager.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_lblProgramManager.Location = new System.Drawing.Point(22, 62);
            this.m_lblProgramManager.MainFont = null;
            this.m_lblProgramManager.Name = "m_lblProgramManager";
            this.m_lblProgramManager.Size = new System.Drawing.Size(198, 18);
            this.m_lblProgramManager.TabIndex = 110;
            this.m_lblProgramManager.Text = "Program Manager";
            this.m_lblProgramManager.UseCompatibleTextRendering = true;
            // 
            // m_pnlHyperlnks
            // 
            this.m_pnlHyperlnks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.m_pnlHyperlnks.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.m_pnlHyperlnks.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.m_pnlHyperlnks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pnlHyperlnks.Controls.Add(this.lnkRefresh);
            this.m_pnlHyperlnks.Controls.Add(this.lblEnableStartupTips);
            this.m_pnlHyperlnks.Curvature = 1;
            this.m_pnlHyperlnks.Location = new System.Drawing.Point(18, 20);
            this.m_pnlHyperlnks.Name = "m_pnlHyperlnks";
            this.m_pnlHyperlnks.Size = new System.Drawing.Size(722, 25);
            this.m_pnlHyperlnks.TabIndex = 109;
            // 
            // lnkRefresh
            // 
            this.lnkRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkRefresh.AutoSize = true;
            this.lnkRefresh.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkRefresh.Location = new System.Drawing.Point(666, 5);
            this.lnkRefresh.Name = "lnkRefresh";
            this.lnkRefresh.Size = new System.Drawing.Size(51, 15);
            this.lnkRefresh.TabIndex = 77;
            this.lnkRefresh.TabStop = true;
            this.lnkRefresh.Text = "Refresh";
            this.lnkRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRefresh_LinkClicked);
            // 
            // lblEnableStartupTips
            // 
            this.lblEnableStartupTips.AlternateFont = null;
            this.lblEnableStartupTips.AutoSize = true;
            this.lblEnableStartupTips.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblEnableStartupTips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEnableStartupTips.Location = new System.Drawing.Point(9, 5);
            this.lblEnableStartupTips.MainFont = null;
            this.lblEnableStartupTips.Name = "lblEnableStartupTips";
            this.lblEnableStartupTips.Size = new System.Drawing.Size(364, 18);
            this.lblEnableStartupTips.TabIndex = 76;
            this.lblEnableStartupTips.Text = "Enable Startup tips to make better selection on Sequence and Required";
            this.lblEnableStartupTips.UseCompatibleTextRendering = true;
            // 
            // m_pnlHeadm
            // 
            this.m_pnlHeadm.BackColor = System.Drawing.Color.Transparent;
            this.m_pnlHeadm.BackColor2 = System.Drawing.Color.Transparent;
            this.m_pnlHeadm.BackgroundImage = global::ASP.Properties.Resources.btn_bg;
            this.m_pnlHeadm.Controls.Add(this.m_lblStartupImpact);
            this.m_pnlHeadm.Controls.Add(this.m_cmdAddStartupApp);
            this.m_pnlHeadm.Controls.Add(this.m_cmdRemoveProgram);
            this.m_pnlHeadm.GradientMode = LinearGradientMode.Vertical;
            this.m_pnlHeadm.Location = new System.Drawing.Point(-12, 332);
            this.m_pnlHeadm.Name = "m_pnlHeadm";
            this.m_pnlHeadm.Size = new System.Drawing.Size(773, 56);
            this.m_pnlHeadm.TabIndex = 111;
            // 
            // m_lblStartupImpact
            // 
            this.m_lblStartupImpact.AutoSize = true;
            this.m_lblStartupImpact.Location = new System.Drawing.Point(30, 20);
            this.m_lblStartupImpact.Name = "m_lblStartupImpact";
            this.m_lblStartupImpact.Size = new System.Drawing.Size(0, 15);
            this.m_lblStartupImpact.TabIndex = 23;
            // 
            // m_cmdAddStartupApp
            // 
            this.m_cmdAddStartupApp.DecreaseFontSizeAccordingToContent = true;
            this.m_cmdAddStartupApp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_cmdAddStartupApp.DisabledFont = null;
            this.m_cmdAddStartupApp.DisabledForeColor = System.Drawing.Color.Gray;
            this.m_cmdAddStartupApp.DisabledIcon = null;
            this.m_cmdAddStartupApp.DownFont = null;
            this.m_cmdAddStartupApp.DownForeColor = System.Drawing.Color.Black;
            this.m_cmdAddStartupApp.DownIcon = null;
            this.m_cmdAddStartupApp.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.m_cmdAddStartupApp.ForeColor = System.Drawing.Color.Black;
            this.m_cmdAddStartupApp.HoverFont = null;
            this.m_cmdAddStartupApp.HoverForeColor = System.Drawing.Color.Black;
            this.m_cmdAddStartupApp.HoverIcon = null;
            this.m_cmdAddStartupApp.IconLeft = 0F;
            this.m_cmdAddStartupApp.IconTop = 0F;
            this.m_cmdAddStartupApp.ImageContainsDisableImage = true;
            this.m_cmdAddStartupApp.LeftImage = global::ASP.Properties.Resources.graybtn_left;
            this.m_cmdAddStartupApp.Location = new System.Drawing.Point(530, 14);
            this.m_cmdAddStartupApp.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
            this.m_cmdAddStartupApp.MinimumFontSize = 7F;
            this.m_cmdAddStartupApp.Name = "m_cmdAddStartupApp";
            this.m_cmdAddStartupApp.NormalFont = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.m_cmdAddStartupApp.NormalForeColor = System.Drawing.Color.Black;
            this.m_cmdAddStartupApp.NormalIcon = null;
            this.m_cmdAddStartupApp.RightImage = global::ASP.Properties.Resources.graybtn_right;
            this.m_cmdAddStartupApp.Size = new System.Drawing.Size(100, 28);
            this.m_cmdAddStartupApp.TabIndex = 22;
            this.m_cmdAddStartupApp.TabStop = false;
            this.m_cmdAddStartupApp.Text = "Add New";
            this.m_cmdAddStartupApp.TextLeft = 0F;
            this.m_cmdAddStartupApp.TextTop = 0F;
            this.m_cmdAddStartupApp.ThreePartImage = true;
            this.m_cmdAddStartupApp.UseIconLeft = false;
            this.m_cmdAddStartupApp.UseIconTop = false;
            this.m_cmdAddStartupApp.UseTextLeft = false;
            this.m_cmdAddStartupApp.UseTextTop = false;
            this.m_cmdAddStartupApp.Click += new System.EventHandler(this.cbNewProgram_Click);
            // 
            // m_cmdRemoveProgram
            // 
            this.m_cmdRemoveProgram.DecreaseFontSizeAccordingToContent = true;
            this.m_cmdRemoveProgram.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_cmdRemoveProgram.DisabledFont = null;
            this.m_cmdRemoveProgram.DisabledForeColor = System.Drawing.Color.Gray;
            this.m_cmdRemoveProgram.DisabledIcon = null;
            this.m_cmdRemoveProgram.DownFont = null;
            this.m_cmdRemoveProgram.DownForeColor = System.Drawing.Color.Black;
            this.m_cmdRemoveProgram.DownIcon = null;
            this.m_cmdRemoveProgram.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.m_cmdRemoveProgram.ForeColor = System.Drawing.Color.Black;
            this.m_cmdRemoveProgram.HoverFont = null;
            this.m_cmdRemoveProgram.HoverForeColor = System.Drawing.Color.Black;
            this.m_cmdRemoveProgram.HoverIcon = null;
            this.m_cmdRemoveProgram.IconLeft = 0F;
            this.m_cmdRemoveProgram.IconTop = 0F;
            this.m_cmdRemoveProgram.ImageContainsDisableImage = true;
            this.m_cmdRemoveProgram.LeftImage = global::ASP.Properties.Resources.graybtn_left;
            this.m_cmdRemoveProgram.Location = new System.Drawing.Point(652, 14);
            this.m_cmdRemoveProgram.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
            this.m_cmdRemoveProgram.MinimumFontSize = 7F;
            this.m_cmdRemoveProgram.Name = "m_cmdRemoveProgram";
            this.m_cmdRemoveProgram.NormalFont = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.m_cmdRemoveProgram.NormalForeColor = System.Drawing.Color.Black;
            this.m_cmdRemoveProgram.NormalIcon = null;
            this.m_cmdRemoveProgram.RightImage = global::ASP.Properties.Resources.graybtn_right;
            this.m_cmdRemoveProgram.Size = new System.Drawing.Size(100, 28);
            this.m_cmdRemoveProgram.TabIndex = 21;
            this.m_cmdRemoveProgram.TabStop = false;
            this.m_cmdRemoveProgram.Text = "Remove";
            this.m_cmdRemoveProgram.TextLeft = 0F;
            this.m_cmdRemoveProgram.TextTop = 0F;
            this.m_cmdRemoveProgram.ThreePartImage = true;
            this.m_cmdRemoveProgram.UseIconLeft = false;
            this.m_cmdRemoveProgram.UseIconTop = false;
            this.m_cmdRemoveProgram.UseTextLeft = false;
            this.m_cmdRemoveProgram.UseTextTop = false;
            this.m_cmdRemoveProgram.Click += new System.EventHandler(this.cbRemove_Click);
            // 
            // ucStartupManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_lblProgramManager);
            this.Controls.Add(this.dataGSortPrograms);
            this.Controls.Add(this.m_pnlHyperlnks);
            this.Controls.Add(this.m_pnlHeadm);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("quartz", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "ucStartupManager";
            this.Size = new System.Drawing.Size(758, 388);
            this.Load += new System.EventHandler(this.ucStartupManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGSortPrograms)).EndInit();
            this.m_pnlHyperlnks.ResumeLayout(false);
            this.m_pnlHyperlnks.PerformLayout();
            this.m_pnlHeadm.ResumeLayout(false);
            this.m_pnlHeadm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmdAddStartupApp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmdRemoveProgram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region UI controls
        private System.Windows.Forms.DataGridView dataGSortPrograms;
        private System.Windows.Forms.cMultiResButton m_cmdRemoveProgram;
        private CustomPanel m_pnlHyperlnks;
        private CustomPanel m_pnlHeadm;
        private System.Windows.Forms.cMultiResButton m_cmdAddStartupApp;
        /// <summary>
        /// Runs DoWork and RunWorkerCompleted for each refresh; DisplayStatupInfo starts it only
        /// while it is idle.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWrkr;
        /// <summary>
        /// Disabled by its own click and re-enabled when a refresh completes.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkRefresh;
        /// <summary>
        /// Shows the entry count; RunWorkerCompleted and cbRemove_Click update it.
        /// </summary>
        private System.Windows.Forms.Label m_lblStartupImpact;
        #endregion

        private System.Windows.Forms.cLabel lblEnableStartupTips;
        private System.Windows.Forms.cLabel m_lblProgramManager;
    }
}
