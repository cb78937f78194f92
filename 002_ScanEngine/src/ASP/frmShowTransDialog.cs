using System;
using System.Drawing;
using System.Windows.Forms;

namespace ASP
{
    /// <summary>
    /// Half-transparent dark layer laid over its owner window while a dialog or a wait message is
    /// shown, so the owner looks dimmed and takes no clicks. Show(owner, ref form, asDialog)
    /// covers the owner and shows the form above the layer, modal when asDialog (the call then
    /// returns once the form is closed, with its DialogResult and flags set). Show(owner, message)
    /// and ShowProgress show a wait message on the layer. CloseShowedForm and CloseAll close the
    /// shown form and hide the layer; callers hide it themselves after a modal form.
    /// </summary>
    public class frmShowTransDialog : Form
    {
        private Label lblMessage;
        private Form m_frmShowed;

        public frmShowTransDialog()
        {
            InitializeComponent();
        }

        private void CoverOwner(IWin32Window owner)
        {
            Control oOwner = owner as Control;
            if (oOwner != null)
            {
                this.Bounds = oOwner.Bounds;
            }
        }

        /// <summary>
        /// Shows the layer over the owner with a wait message.
        /// </summary>
        public void Show(IWin32Window owner, string sMessage)
        {
            CoverOwner(owner);
            lblMessage.Text = sMessage;
            lblMessage.Visible = true;
            if (!this.Visible)
            {
                base.Show(owner);
            }
        }

        /// <summary>
        /// Shows the layer with the given lines as wait message, over the owner when one is set.
        /// </summary>
        public void ShowProgress(string[] asMessages)
        {
            if (this.Owner != null)
            {
                CoverOwner(this.Owner);
            }
            lblMessage.Text = string.Join(Environment.NewLine, asMessages);
            lblMessage.Visible = true;
            if (!this.Visible)
            {
                base.Show();
            }
        }

        /// <summary>
        /// Shows frmToShow centred above the layer. A form shown without dialog hides the layer
        /// when it closes.
        /// </summary>
        public void Show(IWin32Window owner, ref Form frmToShow, bool bShowAsDialog)
        {
            CoverOwner(owner);
            lblMessage.Visible = false;
            if (!this.Visible)
            {
                base.Show(owner);
            }
            m_frmShowed = frmToShow;
            frmToShow.StartPosition = FormStartPosition.CenterParent;
            if (bShowAsDialog)
            {
                frmToShow.ShowDialog(this);
            }
            else
            {
                frmToShow.FormClosed += delegate { this.Hide(); };
                frmToShow.Show(this);
            }
        }

        public void CloseShowedForm(ref Form frmShowed)
        {
            if (frmShowed != null && !frmShowed.IsDisposed)
            {
                frmShowed.Close();
            }
            if (frmShowed == m_frmShowed)
            {
                m_frmShowed = null;
            }
            this.Hide();
        }

        public void CloseAll()
        {
            CloseShowedForm(ref m_frmShowed);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.ForeColor = Color.White;
            this.lblMessage.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Visible = false;
            this.BackColor = Color.Black;
            this.Opacity = 0.5;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Controls.Add(this.lblMessage);
            this.Name = "frmShowTransDialog";
            this.ResumeLayout(false);
        }
    }
}
