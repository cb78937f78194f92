using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.Nags
{
    /// <summary>
    /// Threat reminder toaster at the lower right of the screen (frmMain.ShowThreatReminderNormal):
    /// the threats the last scan found. Show results sets ShowResults. Its Name is the one frmMain
    /// looks for among the open forms.
    /// </summary>
    public class frmResultToasterNormal : Form
    {
        private bool m_ShowResults;
        private Label lblMessage;
        private Button btnShowResults;
        private Button btnClose;

        public bool ShowResults
        {
            get { return this.m_ShowResults; }
        }

        public frmResultToasterNormal()
        {
            InitializeComponent();
            cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
            this.Text = cGlobal.GetProductNameFromDesc();
            lblMessage.Text = cResourceManager.LoadString("Top_Last_Scan_Found_Msg").Replace("#ITEM#", oLastScan.FoundItem.ToString());
            Rectangle rcArea = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(rcArea.Right - this.Width - 10, rcArea.Bottom - this.Height - 10);
        }

        private void btnShowResults_Click(object sender, EventArgs e)
        {
            m_ShowResults = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnShowResults = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(15, 15);
            this.lblMessage.Size = new Size(320, 80);
            this.btnShowResults.Text = "Show results";
            this.btnShowResults.Location = new Point(95, 115);
            this.btnShowResults.Size = new Size(115, 30);
            this.btnShowResults.Click += new EventHandler(this.btnShowResults_Click);
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(220, 115);
            this.btnClose.Size = new Size(115, 30);
            this.CancelButton = this.btnClose;
            this.BackColor = Color.White;
            this.ClientSize = new Size(350, 160);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnShowResults);
            this.Controls.Add(this.btnClose);
            this.Name = "frmThreatToasterNormal";
            this.ResumeLayout(false);
        }
    }
}
