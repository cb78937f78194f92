using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace ASP.Nags
{
    /// <summary>
    /// Scheduled-scan reminder toaster at the lower right of the screen (frmMain.CheckScheduledScanMode).
    /// View 1 reminds of the threats the last scan found; any other view says the scheduled scan's
    /// results are ready. Show results sets ShowResults; the check box sets NeverShowDialog. Its
    /// Name is the one frmMain looks for among the open forms.
    /// </summary>
    public class frmResultRoaster : Form
    {
        private bool m_ShowResults;
        protected Label lblMessage;
        protected CheckBox chkNeverShow;
        private Button btnShowResults;
        private Button btnClose;

        public bool ShowResults
        {
            get { return this.m_ShowResults; }
        }

        public bool NeverShowDialog
        {
            get { return chkNeverShow.Checked; }
        }

        public frmResultRoaster(int iScannerView)
        {
            InitializeComponent();
            cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
            this.Text = cGlobal.GetProductNameFromDesc();
            lblMessage.Text = iScannerView == 1
                ? cResourceManager.LoadString("Top_Last_Scan_Found_Msg").Replace("#ITEM#", oLastScan.FoundItem.ToString())
                : string.Format("The results of your scheduled scan are ready ({0}).", oLastScan.LastScanDate);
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
            this.chkNeverShow = new CheckBox();
            this.btnShowResults = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(15, 15);
            this.lblMessage.Size = new Size(320, 60);
            this.chkNeverShow.Text = "Do not show this again";
            this.chkNeverShow.Location = new Point(15, 80);
            this.chkNeverShow.Size = new Size(320, 24);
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
            this.Controls.Add(this.chkNeverShow);
            this.Controls.Add(this.btnShowResults);
            this.Controls.Add(this.btnClose);
            this.Name = "frmScheduledScan";
            this.ResumeLayout(false);
        }
    }
}
