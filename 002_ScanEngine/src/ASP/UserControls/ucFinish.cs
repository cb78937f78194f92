using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.UserControls
{
    /// <summary>
    /// Finish screen after a trial clean (frmMain.ShowFinshScreen): how many of the found items
    /// were cleaned, with buttons to register, buy, or open the remaining results. The details are
    /// read again from the last scan log whenever the screen becomes visible. The parent must be
    /// frmMain.
    /// </summary>
    public class ucFinish : ucFinishBase
    {
        private Label lblTitle;
        private Label lblMessage;
        private Button btnRegister;
        private Button btnBuyNow;
        private Button btnShowResults;

        public ucFinish()
        {
            InitializeComponent();
        }

        protected override void SetTexts()
        {
            lblTitle.Text = cResourceManager.LoadString("IDS_FINISH_TITLE");
            btnRegister.Text = cResourceManager.LoadString("Home_Btn_RegisterNow");
            btnBuyNow.Text = cResourceManager.LoadString("Home_Btn_BuyNow");
            btnShowResults.Text = "Show results";
        }

        protected override void ShowDetails(cLastScanLogDetails oLastScan)
        {
            lblMessage.Text = string.Format("{0} of {1} items were cleaned. Register the full version to clean the remaining items.", oLastScan.CurrentFixedCount, oLastScan.FoundItem);
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).ofrmHelp_oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.RegistrationDialog);
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            cGlobal.BuyNow();
        }

        private void btnShowResults_Click(object sender, EventArgs e)
        {
            ((frmMain)this.Parent).LoadLastScanResults();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.btnRegister = new Button();
            this.btnBuyNow = new Button();
            this.btnShowResults = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Size = new Size(700, 26);
            this.lblMessage.Location = new Point(20, 70);
            this.lblMessage.Size = new Size(700, 60);
            this.btnRegister.Location = new Point(20, 150);
            this.btnRegister.Size = new Size(180, 30);
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnBuyNow.Location = new Point(220, 150);
            this.btnBuyNow.Size = new Size(180, 30);
            this.btnBuyNow.Click += new EventHandler(this.btnBuyNow_Click);
            this.btnShowResults.Location = new Point(420, 150);
            this.btnShowResults.Size = new Size(180, 30);
            this.btnShowResults.Click += new EventHandler(this.btnShowResults_Click);
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.btnShowResults);
            this.Name = "ucFinish";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
