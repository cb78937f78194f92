using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.UserControls
{
    /// <summary>
    /// Finish screen after a clean that left nothing behind (frmMain.ShowFinshCleanedScreen): the
    /// cleaned state and the counts of the last scan, read again whenever the screen becomes
    /// visible, with buttons to scan again or go home. The parent must be frmMain.
    /// </summary>
    public class ucFinishClean : ucFinishBase
    {
        private Label lblTitle;
        private Label lblMessage;
        private Label lblDetails;
        private Button btnScanAgain;
        private Button btnHome;

        public ucFinishClean()
        {
            InitializeComponent();
        }

        protected override void SetTexts()
        {
            lblTitle.Text = cResourceManager.LoadString("IDS_FINISH_TITLE");
            lblMessage.Text = cResourceManager.LoadString("IDS_STATUS_CLEANED");
            btnScanAgain.Text = cResourceManager.LoadString("Home_Btn_LaunchSpywareScanner");
            btnHome.Text = "Home";
        }

        protected override void ShowDetails(cLastScanLogDetails oLastScan)
        {
            lblDetails.Text = string.Format("Items found: {0}    Items fixed: {1}    Objects scanned: {2}", oLastScan.FoundItem, oLastScan.TotalFixedCount, oLastScan.ObjectScanned);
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
