using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP
{
    /// <summary>
    /// About dialog: product, version, definitions version, company and licence state. Register
    /// sets ShowRegistrationForm and closes, and frmMain then opens the registration dialog.
    /// </summary>
    public class frmAboutUs : Form
    {
        private bool m_ShowRegistrationForm;
        private Label lblProduct;
        private Label lblDetails;
        private Button btnRegister;
        private Button btnOK;

        public bool ShowRegistrationForm
        {
            get { return this.m_ShowRegistrationForm; }
            set { this.m_ShowRegistrationForm = value; }
        }

        public frmAboutUs()
        {
            InitializeComponent();
            bool bRegistered = cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired;
            this.Text = cResourceManager.LoadString("HELPMENU_LBL_ABOUT");
            lblProduct.Text = cGlobal.GetProductNameFromDesc();
            lblDetails.Text = string.Format("Version {0}{1}Definitions {2}{1}{3}{1}{4}", cGlobal.GetApplicationVersion(), Environment.NewLine, cGlobal.DATABASE_VERSION, cGlobal.GetCompanyName(),
                cResourceManager.LoadString(bRegistered ? "PMC_Registerd_Text" : (cGlobal.cRegDetails.IsExpired ? "PMC_Registration_Expired_Text" : "PMC_Trial_Version_Registration_Reminder_Msg")));
            btnRegister.Text = cResourceManager.LoadString("Home_Btn_RegisterNow");
            btnRegister.Visible = !bRegistered;
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            ShowRegistrationForm = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblDetails = new Label();
            this.btnRegister = new Button();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblProduct.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblProduct.Location = new Point(20, 20);
            this.lblProduct.Size = new Size(380, 26);
            this.lblDetails.Location = new Point(20, 60);
            this.lblDetails.Size = new Size(380, 100);
            this.btnRegister.Location = new Point(130, 175);
            this.btnRegister.Size = new Size(130, 30);
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(270, 175);
            this.btnOK.Size = new Size(130, 30);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.BackColor = Color.White;
            this.ClientSize = new Size(420, 220);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnOK);
            this.Name = "frmAboutUs";
            this.ResumeLayout(false);
        }
    }
}
