using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.Nags
{
    /// <summary>
    /// Trial nag shown before a clean: the number of found items and their highest threat level.
    /// Clean returns DialogResult.Yes (frmMain then starts the clean); Register and Buy now set
    /// ShowRegistrationForm (Buy now also opens the purchase, as Free24HoursCleanNag does);
    /// Cancel returns DialogResult.No.
    /// </summary>
    public class frmBeforeCleanNag : Form
    {
        private bool m_ShowRegistrationForm;
        private Label lblMessage;
        private Button btnClean;
        private Button btnRegister;
        private Button btnBuyNow;
        private Button btnCancel;

        public bool ShowRegistrationForm
        {
            get { return this.m_ShowRegistrationForm; }
            set { this.m_ShowRegistrationForm = value; }
        }

        public frmBeforeCleanNag(int nInfectionCount, int imageThreatLevelCount)
        {
            InitializeComponent();
            this.Text = cGlobal.GetProductNameFromDesc();
            lblMessage.Text = string.Format("{0}{1}Threat level: {2}{1}{1}The trial version cleans a limited number of items. Register the full version to clean all of them.",
                cResourceManager.LoadString("PMC_Spyware_Scan_Result_Found").Replace("{%MSG_2ARGS%}", nInfectionCount.ToString()), Environment.NewLine, (cEnums.eThreatLevel)imageThreatLevelCount);
            btnClean.Text = cResourceManager.LoadString("ID_MSG_CLEAN");
            btnRegister.Text = cResourceManager.LoadString("Home_Btn_RegisterNow");
            btnBuyNow.Text = cResourceManager.LoadString("Home_Btn_BuyNow");
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            ShowRegistrationForm = true;
            this.Close();
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            cGlobal.BuyNow();
            ShowRegistrationForm = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnClean = new Button();
            this.btnRegister = new Button();
            this.btnBuyNow = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(20, 20);
            this.lblMessage.Size = new Size(540, 120);
            this.btnClean.DialogResult = DialogResult.Yes;
            this.btnClean.Location = new Point(20, 160);
            this.btnClean.Size = new Size(125, 30);
            this.btnRegister.Location = new Point(155, 160);
            this.btnRegister.Size = new Size(125, 30);
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnBuyNow.Location = new Point(290, 160);
            this.btnBuyNow.Size = new Size(125, 30);
            this.btnBuyNow.Click += new EventHandler(this.btnBuyNow_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.No;
            this.btnCancel.Location = new Point(425, 160);
            this.btnCancel.Size = new Size(125, 30);
            this.CancelButton = this.btnCancel;
            this.BackColor = Color.White;
            this.ClientSize = new Size(580, 210);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClean);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.btnCancel);
            this.Name = "frmBeforeCleanNag";
            this.ResumeLayout(false);
        }
    }
}
