using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// Cleaning progress screen (ShowScreen id 10). frmMain writes the clean progress into its
    /// public controls from the worker threads: prgBarClean takes the percentage (0-100),
    /// clblCleanTitle the current area and clblCleanItem the current item.
    /// </summary>
    public class ucCleaner : UserControl
    {
        private CUtils oUtils;
        public cLabel clblCleanTitle;
        public cLabel clblCleanItem;
        public ProgressBar prgBarClean;

        public ucCleaner()
        {
            oUtils = new CUtils();
            InitializeComponent();
        }

        /// <summary>
        /// Runs each time the screen is shown, before a clean starts: the bar and texts start over.
        /// </summary>
        public void InitControl()
        {
            try
            {
                prgBarClean.Value = 0;
                clblCleanTitle.Text = cResourceManager.LoadString("IDS_MAIN_PROGRESS");
                clblCleanItem.Text = cResourceManager.LoadString("cstrPleaseWait");
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        private void InitializeComponent()
        {
            this.clblCleanTitle = new cLabel();
            this.clblCleanItem = new cLabel();
            this.prgBarClean = new ProgressBar();
            this.SuspendLayout();
            this.clblCleanTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.clblCleanTitle.Location = new Point(20, 40);
            this.clblCleanTitle.Size = new Size(718, 26);
            this.prgBarClean.Location = new Point(20, 90);
            this.prgBarClean.Size = new Size(718, 24);
            this.prgBarClean.Minimum = 0;
            this.prgBarClean.Maximum = 100;
            this.clblCleanItem.AutoEllipsis = true;
            this.clblCleanItem.Location = new Point(20, 130);
            this.clblCleanItem.Size = new Size(718, 40);
            this.BackColor = Color.White;
            this.Controls.Add(this.clblCleanTitle);
            this.Controls.Add(this.prgBarClean);
            this.Controls.Add(this.clblCleanItem);
            this.Name = "ucCleaner";
            this.Size = new Size(758, 436);
            this.ResumeLayout(false);
        }
    }
}
