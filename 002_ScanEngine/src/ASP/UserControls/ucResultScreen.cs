using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Result screen: the found items of the last scan, one row with a check box each. The check
    /// box writes the item's ActionPerformed at once (checked NoActionTaken, unchecked Skipped, as
    /// frmWindowsSettings.CloseMain does), so the clean that follows skips unchecked items. Clean
    /// calls frmMain.CleanSpywares, which cleans the engine's result list these items belong to.
    /// </summary>
    public class ucResultScreen : UserControl
    {
        private CUtils oUtils;
        private Label lblTitle;
        private ListView lvResults;
        private Button btnClean;

        public ucResultScreen()
        {
            oUtils = new CUtils();
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the rows with the given items, e.g. the values of the engine's DFinalResultList.
        /// </summary>
        public void LoadResults(List<cFoundItems> lstFoundItems)
        {
            lvResults.UIThread(delegate
            {
                lvResults.Items.Clear();
                foreach (cFoundItems oFoundItem in lstFoundItems)
                {
                    AddFoundItem(oFoundItem);
                }
            });
        }

        /// <summary>
        /// Adds one row; callable from the engine's thread (delScanResultProgress hands one item).
        /// Items already ignored, skipped or cleaned are shown unchecked.
        /// </summary>
        public void AddFoundItem(cFoundItems oFoundItem)
        {
            try
            {
                lvResults.UIThread(delegate
                {
                    // The engine keeps names encoded (not the Windows settings entry's fixed name);
                    // EncryptString gives them back in plain text.
                    ListViewItem oItem = new ListViewItem(oFoundItem.FoundArea == cEnums.eScanArea.WindowsSettings ? oFoundItem.SpywareName : oUtils.EncryptString(oFoundItem.SpywareName));
                    oItem.SubItems.Add(oFoundItem.FoundArea.ToString());
                    oItem.SubItems.Add(string.IsNullOrEmpty(oFoundItem.DisplayValue) ? (oFoundItem.Type == enuObjectType.Registry ? string.Format(@"{0}\{1}", oFoundItem.Value_1, oFoundItem.Value_2) : oFoundItem.Value_1) : oFoundItem.DisplayValue);
                    oItem.SubItems.Add(((cEnums.eThreatLevel)oFoundItem.ThreatLevel).ToString());
                    oItem.Checked = oFoundItem.ActionPerformed == cEnums.eActionType.NoActionTaken;
                    oItem.Tag = oFoundItem;
                    lvResults.Items.Add(oItem);
                    lblTitle.Text = cResourceManager.LoadString("PMC_Spyware_Scan_Result_Found").Replace("{%MSG_2ARGS%}", lvResults.Items.Count.ToString());
                });
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::AddFoundItem::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Only items still waiting for an action (NoActionTaken or Skipped) change, so adding rows
        /// and items already cleaned or ignored keep their action.
        /// </summary>
        private void lvResults_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            cFoundItems oFoundItem = e.Item.Tag as cFoundItems;
            if (oFoundItem != null && (oFoundItem.ActionPerformed == cEnums.eActionType.NoActionTaken || oFoundItem.ActionPerformed == cEnums.eActionType.Skipped))
            {
                oFoundItem.ActionPerformed = e.Item.Checked ? cEnums.eActionType.NoActionTaken : cEnums.eActionType.Skipped;
            }
        }

        private void btnClean_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).CleanSpywares();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lvResults = new ListView();
            this.btnClean = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(10, 10);
            this.lblTitle.Size = new Size(738, 26);
            this.lvResults.CheckBoxes = true;
            this.lvResults.FullRowSelect = true;
            this.lvResults.View = View.Details;
            this.lvResults.Location = new Point(10, 45);
            this.lvResults.Size = new Size(738, 335);
            this.lvResults.Columns.Add(cResourceManager.LoadString("IDS_NAME"), 200);
            this.lvResults.Columns.Add(cResourceManager.LoadString("IDS_TYPE"), 100);
            this.lvResults.Columns.Add(cResourceManager.LoadString("LBL_GRD_LOCATION"), 330);
            this.lvResults.Columns.Add(cResourceManager.LoadString("PMC_Threat_Level"), 90);
            this.lvResults.ItemChecked += new ItemCheckedEventHandler(this.lvResults_ItemChecked);
            this.btnClean.Text = cResourceManager.LoadString("ID_MSG_CLEAN");
            this.btnClean.Location = new Point(598, 392);
            this.btnClean.Size = new Size(150, 30);
            this.btnClean.Click += new EventHandler(this.btnClean_Click);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvResults);
            this.Controls.Add(this.btnClean);
            this.Name = "ucResultScreen";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
