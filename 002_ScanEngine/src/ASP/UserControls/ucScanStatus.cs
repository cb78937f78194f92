using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Scan status screen (ShowScreen id 2): the details of the last scan as
    /// cScanSettings.ShowLastScanLogDetails returns them, with a button that starts a scan and one
    /// that opens the last results. The parent must be frmMain.
    /// </summary>
    public class ucScanStatus : UserControl
    {
        private CUtils oUtils;
        private Label lblTitle;
        private Label lblLastScanDate;
        private Label lblFoundItems;
        private Label lblFixedItems;
        private Label lblObjectsScanned;
        private Label lblTimeElapsed;
        private Button btnScanNow;
        private Button btnShowResults;

        public ucScanStatus()
        {
            oUtils = new CUtils();
            InitializeComponent();
        }

        public void InitControl()
        {
            try
            {
                lblTitle.Text = cResourceManager.LoadString("PMC_Spyware_Scan_Last_Result");
                btnScanNow.Text = cResourceManager.LoadString("Home_Btn_LaunchSpywareScanner");
                btnShowResults.Text = "Show results";
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Reads the last scan log entry again each time the screen is shown. The results button
        /// is enabled only when that scan found items and left a log to load.
        /// </summary>
        public void LoadAllDetails()
        {
            try
            {
                cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
                lblLastScanDate.Text = cResourceManager.LoadString("PMC_Last_Scanned_Text") + " " + oLastScan.LastScanDate;
                lblFoundItems.Text = cResourceManager.LoadString("Top_Last_Scan_Found_Msg").Replace("#ITEM#", oLastScan.FoundItem.ToString());
                lblFixedItems.Text = string.Format("Items fixed: {0}", oLastScan.TotalFixedCount);
                lblObjectsScanned.Text = string.Format("Objects scanned: {0}", oLastScan.ObjectScanned);
                lblTimeElapsed.Text = string.Format("Time elapsed: {0}", oLastScan.TimeElapsed);
                btnShowResults.Enabled = oLastScan.FoundItem > 0 && !string.IsNullOrEmpty(oLastScan.LogPath);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::LoadAllDetails::{1}", this.Name, ex.Message));
            }
        }

        private void btnScanNow_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).ShowScanner(false);
        }

        private void btnShowResults_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).LoadLastScanResults_24HourCHK();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblLastScanDate = new Label();
            this.lblFoundItems = new Label();
            this.lblFixedItems = new Label();
            this.lblObjectsScanned = new Label();
            this.lblTimeElapsed = new Label();
            this.btnScanNow = new Button();
            this.btnShowResults = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Size = new Size(700, 26);
            this.lblLastScanDate.Location = new Point(20, 70);
            this.lblLastScanDate.Size = new Size(700, 20);
            this.lblFoundItems.Location = new Point(20, 100);
            this.lblFoundItems.Size = new Size(700, 20);
            this.lblFixedItems.Location = new Point(20, 130);
            this.lblFixedItems.Size = new Size(700, 20);
            this.lblObjectsScanned.Location = new Point(20, 160);
            this.lblObjectsScanned.Size = new Size(700, 20);
            this.lblTimeElapsed.Location = new Point(20, 190);
            this.lblTimeElapsed.Size = new Size(700, 20);
            this.btnScanNow.Location = new Point(20, 240);
            this.btnScanNow.Size = new Size(180, 30);
            this.btnScanNow.Click += new EventHandler(this.btnScanNow_Click);
            this.btnShowResults.Location = new Point(220, 240);
            this.btnShowResults.Size = new Size(180, 30);
            this.btnShowResults.Click += new EventHandler(this.btnShowResults_Click);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLastScanDate);
            this.Controls.Add(this.lblFoundItems);
            this.Controls.Add(this.lblFixedItems);
            this.Controls.Add(this.lblObjectsScanned);
            this.Controls.Add(this.lblTimeElapsed);
            this.Controls.Add(this.btnScanNow);
            this.Controls.Add(this.btnShowResults);
            this.Name = "ucScanStatus";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
