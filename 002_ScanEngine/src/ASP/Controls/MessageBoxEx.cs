using System.Drawing;
using ASP;

namespace System.Windows.Forms
{
    /// <summary>
    /// Message box in the program's look: a borderless white window with a grey caption strip, the
    /// system icon for the MessageBoxIcon, the text, and grey skinned buttons for the
    /// MessageBoxButtons. It is shown modal over the owner, on the owner's thread, and returns the
    /// DialogResult of the button pressed. Enter presses the first button, Escape the last one.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Control oOwner = owner as Control;
            if (oOwner != null && oOwner.InvokeRequired)
            {
                return (DialogResult)oOwner.Invoke(new Func<DialogResult>(() => Show(owner, text, caption, buttons, icon)));
            }

            DialogResult[] results = GetResults(buttons);
            using (Form frm = new Form())
            using (Font fntText = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Pixel))
            using (Font fntBold = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                frm.FormBorderStyle = FormBorderStyle.None;
                frm.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                frm.ShowInTaskbar = owner == null;
                frm.Text = caption;
                frm.BackColor = Color.FromArgb(225, 225, 225);
                frm.Padding = new Padding(1);
                frm.Font = fntText;
                frm.KeyPreview = true;

                CustomPanel pnlBody = new CustomPanel();
                pnlBody.Dock = DockStyle.Fill;
                pnlBody.BackColor = Color.White;
                pnlBody.BorderWidth = 0;

                CustomPanel pnlCaption = new CustomPanel();
                pnlCaption.Dock = DockStyle.Top;
                pnlCaption.Height = 28;
                pnlCaption.BackColor = Color.FromArgb(241, 241, 241);
                pnlCaption.BackColor2 = Color.FromArgb(225, 225, 225);
                pnlCaption.BorderWidth = 0;
                Label lblCaption = new Label();
                lblCaption.Dock = DockStyle.Fill;
                lblCaption.Font = fntBold;
                lblCaption.BackColor = Color.Transparent;
                lblCaption.TextAlign = ContentAlignment.MiddleLeft;
                lblCaption.Padding = new Padding(8, 0, 0, 0);
                lblCaption.Text = caption;
                pnlCaption.Controls.Add(lblCaption);
                frm.Controls.Add(pnlBody);
                frm.Controls.Add(pnlCaption);

                int nLeft = 20;
                Icon sysIcon = GetIcon(icon);
                PictureBox picIcon = null;
                if (sysIcon != null)
                {
                    picIcon = new PictureBox();
                    picIcon.Image = sysIcon.ToBitmap();
                    picIcon.Size = picIcon.Image.Size;
                    picIcon.Location = new Point(20, 20);
                    pnlBody.Controls.Add(picIcon);
                    nLeft = picIcon.Right + 16;
                }

                Label lblText = new Label();
                lblText.AutoSize = true;
                lblText.MaximumSize = new Size(420, 0);
                lblText.Text = text;
                lblText.Location = new Point(nLeft, 20);
                pnlBody.Controls.Add(lblText);
                Size sizeText = lblText.GetPreferredSize(new Size(420, 0));

                int nButtonsWidth = results.Length * 90 - 10;
                int nContentBottom = Math.Max(lblText.Top + sizeText.Height, picIcon != null ? picIcon.Bottom : 0);
                int nWidth = Math.Max(Math.Max(nLeft + sizeText.Width + 20, nButtonsWidth + 40), 300);
                frm.ClientSize = new Size(nWidth + 2, pnlCaption.Height + nContentBottom + 64 + 2);

                for (int i = 0; i < results.Length; i++)
                {
                    cMultiResButton btn = new cMultiResButton();
                    btn.Size = new Size(80, 28);
                    btn.Location = new Point(nWidth - 20 - nButtonsWidth + i * 90, nContentBottom + 20);
                    btn.ThreePartImage = true;
                    btn.ImageContainsDisableImage = true;
                    btn.LeftImage = global::ASP.Properties.Resources.graybtn_left;
                    btn.MiddleImage = global::ASP.Properties.Resources.graybtn_middle;
                    btn.RightImage = global::ASP.Properties.Resources.graybtn_right;
                    btn.NormalFont = fntBold;
                    btn.NormalForeColor = Color.Black;
                    btn.DecreaseFontSizeAccordingToContent = true;
                    btn.Text = results[i].ToString();
                    btn.DialogResult = results[i];
                    pnlBody.Controls.Add(btn);
                }

                frm.KeyDown += delegate(object sender, KeyEventArgs e)
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        frm.DialogResult = results[0];
                    }
                    else if (e.KeyCode == Keys.Escape)
                    {
                        frm.DialogResult = results[results.Length - 1];
                    }
                };

                return frm.ShowDialog(owner);
            }
        }

        private static DialogResult[] GetResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new DialogResult[] { DialogResult.OK };
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
