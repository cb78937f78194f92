using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ASP
{
    /// <summary>
    /// Panel filled with a gradient from BackColor to BackColor2 in GradientMode (BackColor alone
    /// when BackColor2 is not set), with corners rounded by Curvature pixels and a border of
    /// BorderWidth in BorderColor when BorderColor is set. A BackgroundImage replaces the gradient.
    /// </summary>
    public class CustomPanel : Panel
    {
        public CustomPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BorderWidth = 1;
            GradientMode = LinearGradientMode.Vertical;
        }

        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public int Curvature { get; set; }
        public LinearGradientMode GradientMode { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetPath(new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1)))
            {
                if (BackgroundImage == null)
                {
                    // The rounded-off corners take the colour of the control behind.
                    if (Curvature > 0 && Parent != null && Parent.BackColor.A == 255)
                    {
                        using (SolidBrush brush = new SolidBrush(Parent.BackColor))
                        {
                            e.Graphics.FillRectangle(brush, ClientRectangle);
                        }
                    }
                    if (BackColor.A > 0)
                    {
                        using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BackColor, BackColor2.IsEmpty ? BackColor : BackColor2, GradientMode))
                        {
                            e.Graphics.FillPath(brush, path);
                        }
                    }
                }
                if (BorderWidth > 0 && !BorderColor.IsEmpty)
                {
                    using (Pen pen = new Pen(BorderColor, BorderWidth))
                    {
                        e.Graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        private GraphicsPath GetPath(Rectangle rc)
        {
            GraphicsPath path = new GraphicsPath();
            int nDiameter = System.Math.Min(Curvature * 2, System.Math.Min(rc.Width, rc.Height));
            if (nDiameter <= 0)
            {
                path.AddRectangle(rc);
                return path;
            }
            path.AddArc(rc.X, rc.Y, nDiameter, nDiameter, 180, 90);
            path.AddArc(rc.Right - nDiameter, rc.Y, nDiameter, nDiameter, 270, 90);
            path.AddArc(rc.Right - nDiameter, rc.Bottom - nDiameter, nDiameter, nDiameter, 0, 90);
            path.AddArc(rc.X, rc.Bottom - nDiameter, nDiameter, nDiameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
