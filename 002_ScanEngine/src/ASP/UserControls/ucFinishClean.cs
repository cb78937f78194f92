using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Finish screen after a clean that left nothing behind (frmMain.ShowFinshCleanedScreen): the
    /// cleaned state and the counts of the last scan, read again whenever the screen becomes
    /// visible, with buttons to scan again or go home. The parent must be frmMain.
    /// </summary>
    public class ucFinishClean : UserControl
    {
        private CUtils oUtils;
        private Label lblTitle;
        private Label lblMessage;
        private Label lblDetails;
        private Button btnScanAgain;
        private Button btnHome;

        public ucFinishClean()
        {
            oUtils = new CUtils();
            InitializeComponent();
        }

        public void InitControl()
        {
            try
            {
                lblTitle.Text = cResourceManager.LoadString("IDS_FINISH_TITLE");
                lblMessage.Text = cResourceManager.LoadString("IDS_STATUS_CLEANED");
                btnScanAgain.Text = cResourceManager.LoadString("Home_Btn_LaunchSpywareScanner");
                btnHome.Text = "Home";
                LoadDetails();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                LoadDetails();
            }
        }

        private void LoadDetails()
        {
            try
            {
                cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
                lblDetails.Text = string.Format("Items found: {0}    Items fixed: {1}    Objects scanned: {2}", oLastScan.FoundItem, oLastScan.TotalFixedCount, oLastScan.ObjectScanned);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::LoadDetails::{1}", this.Name, ex.Message));
            }
        }

        private void btnScanAgain_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).ShowScanner(false);
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).ShowScreen(1, 1);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.lblDetails = new Label();
            this.btnScanAgain = new Button();
            this.btnHome = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Size = new Size(700, 26);
            this.lblMessage.Location = new Point(20, 70);
            this.lblMessage.Size = new Size(700, 40);
            this.lblDetails.Location = new Point(20, 120);
            this.lblDetails.Size = new Size(700, 20);
            this.btnScanAgain.Location = new Point(20, 170);
            this.btnScanAgain.Size = new Size(180, 30);
            this.btnScanAgain.Click += new EventHandler(this.btnScanAgain_Click);
            this.btnHome.Location = new Point(220, 170);
            this.btnHome.Size = new Size(180, 30);
            this.btnHome.Click += new EventHandler(this.btnHome_Click);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.btnScanAgain);
            this.Controls.Add(this.btnHome);
            this.Name = "ucFinishClean";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
