using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.Nags
{
    /// <summary>
    /// Nag shown once the trial's one-time 24-hour free clean period is over (scan, results and
    /// clean are refused then). It offers the purchase. StartFreeClean carries the same flag as in
    /// Free24HoursCleanNag; no free clean can be started from here, so it keeps the value set.
    /// </summary>
    public class AfterFree24HoursCleanNag : Form
    {
        private bool m_StartFreeClean;
        private Label lblMessage;
        private Button btnBuyNow;
        private Button btnClose;

        public bool StartFreeClean
        {
            get { return this.m_StartFreeClean; }
            set { this.m_StartFreeClean = value; }
        }

        public AfterFree24HoursCleanNag()
        {
            InitializeComponent();
            this.Text = cGlobal.GetProductNameFromDesc();
            lblMessage.Text = "The free 24-hour clean period of the trial version is over. Buy the full version to scan and clean your computer.";
            btnBuyNow.Text = cResourceManager.LoadString("Home_Btn_BuyNow");
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            cGlobal.BuyNow();
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnBuyNow = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(20, 20);
            this.lblMessage.Size = new Size(440, 80);
            this.btnBuyNow.Location = new Point(190, 120);
            this.btnBuyNow.Size = new Size(130, 30);
            this.btnBuyNow.Click += new EventHandler(this.btnBuyNow_Click);
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(330, 120);
            this.btnClose.Size = new Size(130, 30);
            this.CancelButton = this.btnClose;
            this.BackColor = Color.White;
            this.ClientSize = new Size(480, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.btnClose);
            this.Name = "AfterFree24HoursCleanNag";
            this.ResumeLayout(false);
        }
    }
}
