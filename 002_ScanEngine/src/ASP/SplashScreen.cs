using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine;

namespace ASP
{
    /// <summary>
    /// Start-up splash: frmMain runs ShowSplashScreen on a background thread, which shows the
    /// splash there with its own message loop; CloseSplashScreen, from any thread, closes it. A
    /// close asked for before the splash window exists closes it as soon as it loads.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen m_frmSplash;
        private static volatile bool m_bCloseRequested;
        private Label lblProduct;
        private Label lblMessage;

        public SplashScreen()
        {
            InitializeComponent();
            lblProduct.Text = cGlobal.GetProductNameFromDesc();
            lblMessage.Text = ScanEngine.Core.cResourceManager.LoadString("cstrPleaseWait");
        }

        public static void ShowSplashScreen()
        {
            if (m_frmSplash != null)
            {
                return;
            }
            m_frmSplash = new SplashScreen();
            Application.Run(m_frmSplash);
            m_frmSplash = null;
        }

        public static void CloseSplashScreen()
        {
            m_bCloseRequested = true;
            SplashScreen frmSplash = m_frmSplash;
            if (frmSplash != null && frmSplash.IsHandleCreated && !frmSplash.IsDisposed)
            {
                frmSplash.BeginInvoke(new MethodInvoker(frmSplash.Close));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_bCloseRequested)
            {
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.lblProduct.Font = new Font("Verdana", 16F, FontStyle.Bold);
            this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
            this.lblProduct.Location = new Point(10, 60);
            this.lblProduct.Size = new Size(380, 40);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Location = new Point(10, 130);
            this.lblMessage.Size = new Size(380, 24);
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 220);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblMessage);
            this.Name = "SplashScreen";
            this.ResumeLayout(false);
        }
    }
}
