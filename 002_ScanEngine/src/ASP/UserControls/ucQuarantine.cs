using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Quarantine screen (ShowScreen id 3). The upper list holds one checkable row per quarantined
    /// spyware (cScanEngine.GetGroupedQuarantineList, one row per backed-up item, grouped here by
    /// SpywareName); the lower list shows every backed-up item as the engine's quarantine list
    /// event reports it. Restore and Delete pass the checked names, joined by ';', to
    /// QuarantineRestoreSpyware / QuarantineDeleteSpyware of the scanner's engine.
    /// </summary>
    public class ucQuarantine : UserControl
    {
        private CUtils oUtils;
        private cScanEngine oScanEngine;
        private Label lblTitle;
        private ListView lvQuarantine;
        private ListView lvItems;
        private Button btnRestore;
        private Button btnDelete;

        public ucQuarantine()
        {
            oUtils = new CUtils();
            InitializeComponent();
        }

        /// <summary>
        /// The first call takes the engine of frmMain's scanner and attaches the list event; each
        /// call reloads both lists.
        /// </summary>
        public void InitControl()
        {
            try
            {
                if (oScanEngine == null)
                {
                    oScanEngine = ((frmMain)this.Parent).oScannerUI.oScanEngine;
                    oScanEngine.oShowQuarantineListEvent += new cScanEngine.delShowQuarantineList(oScanEngine_oShowQuarantineListEvent);
                }
                LoadQuarantineList();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        private void LoadQuarantineList()
        {
            lvQuarantine.Items.Clear();
            DataSet oQData = oScanEngine.GetGroupedQuarantineList();
            if (oQData.Tables.Count > 0)
            {
                foreach (DataRow oRow in oQData.Tables[0].Rows)
                {
                    string sName = Convert.ToString(oRow["SpywareName"]);
                    ListViewItem oItem = lvQuarantine.Items[sName];
                    if (oItem == null)
                    {
                        // Shown in plain text; the encoded name (Name) is what Restore and Delete pass.
                        oItem = new ListViewItem(oUtils.EncryptString(sName));
                        oItem.Name = sName;
                        oItem.SubItems.Add(Convert.ToString(oRow["TimeQuarantined"]));
                        oItem.SubItems.Add("0");
                        lvQuarantine.Items.Add(oItem);
                    }
                    oItem.SubItems[2].Text = (Convert.ToInt32(oItem.SubItems[2].Text) + 1).ToString();
                }
            }
            btnRestore.Enabled = btnDelete.Enabled = lvQuarantine.Items.Count > 0;
            oScanEngine.RaiseQuarantineListEvent();
        }

        /// <summary>
        /// The engine clears the list right after raising the event, so the rows are copied here
        /// before it returns.
        /// </summary>
        private void oScanEngine_oShowQuarantineListEvent(List<cFoundItems> oLsQItems)
        {
            lvItems.UIThread(delegate
            {
                lvItems.Items.Clear();
                foreach (cFoundItems oFoundItem in oLsQItems)
                {
                    ListViewItem oItem = new ListViewItem(oFoundItem.FoundType.ToString());
                    oItem.SubItems.Add(oFoundItem.DisplayValue);
                    lvItems.Items.Add(oItem);
                }
            });
        }

        private string GetCheckedNames()
        {
            return string.Join(";", lvQuarantine.CheckedItems.Cast<ListViewItem>().Select(x => x.Name));
        }

        /// <summary>
        /// Nothing happens while no row is checked: an empty name would make the engine repeat its
        /// last target or act on the whole quarantine.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                string sNames = GetCheckedNames();
                if (string.IsNullOrEmpty(sNames))
                {
                    return;
                }
                Cursor = Cursors.WaitCursor;
                oScanEngine.QuarantineRestoreSpyware(sNames);
                LoadQuarantineList();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::btnRestore_Click::{1}", this.Name, ex.Message));
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string sNames = GetCheckedNames();
                if (string.IsNullOrEmpty(sNames))
                {
                    return;
                }
                if (MessageBoxEx.Show(this, "Delete the checked items from the quarantine permanently?", cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                Cursor = Cursors.WaitCursor;
                oScanEngine.QuarantineDeleteSpyware(sNames);
                LoadQuarantineList();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::btnDelete_Click::{1}", this.Name, ex.Message));
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lvQuarantine = new ListView();
            this.lvItems = new ListView();
            this.btnRestore = new Button();
            this.btnDelete = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(10, 10);
            this.lblTitle.Size = new Size(738, 26);
            this.lblTitle.Text = "Quarantine";
            this.lvQuarantine.CheckBoxes = true;
            this.lvQuarantine.FullRowSelect = true;
            this.lvQuarantine.View = View.Details;
            this.lvQuarantine.Location = new Point(10, 45);
            this.lvQuarantine.Size = new Size(738, 190);
            this.lvQuarantine.Columns.Add(cResourceManager.LoadString("IDS_NAME"), 400);
            this.lvQuarantine.Columns.Add("Date", 200);
            this.lvQuarantine.Columns.Add("Items", 100);
            this.lvItems.FullRowSelect = true;
            this.lvItems.View = View.Details;
            this.lvItems.Location = new Point(10, 245);
            this.lvItems.Size = new Size(738, 135);
            this.lvItems.Columns.Add(cResourceManager.LoadString("IDS_TYPE"), 120);
            this.lvItems.Columns.Add(cResourceManager.LoadString("LBL_GRD_LOCATION"), 600);
            this.btnRestore.Text = "Restore";
            this.btnRestore.Location = new Point(438, 392);
            this.btnRestore.Size = new Size(150, 30);
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Location = new Point(598, 392);
            this.btnDelete.Size = new Size(150, 30);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvQuarantine);
            this.Controls.Add(this.lvItems);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnDelete);
            this.Name = "ucQuarantine";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
