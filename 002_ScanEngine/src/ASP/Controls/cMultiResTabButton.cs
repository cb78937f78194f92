using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Skinned tab button: a cMultiResButton that stays down while Checked. A click checks it, and
    /// checking one unchecks the other tab buttons of the same parent with the same GroupName. The
    /// images fill NormalHeight pixels (DownHeight while checked) at the bottom of the button, 0
    /// meaning the full height; a checked button grows by IncreaseTop and IncreaseBottom. With
    /// SubHeadingDisplay the text takes the upper half and SubHeading the lower half, each with its
    /// own state fonts and colours. A border of BorderWidth in BorderColor is drawn when both are set.
    /// </summary>
    public class cMultiResTabButton : cMultiResButton
    {
        #region private members

        private bool m_bChecked = false;
        private string m_sSubHeading = string.Empty;
        private bool m_bSubHeadingDisplay = false;

        #endregion

        #region properties

        public bool Checked
        {
            get { return m_bChecked; }
            set
            {
                m_bChecked = value;
                if (value && Parent != null)
                {
                    foreach (Control oControl in Parent.Controls)
                    {
                        cMultiResTabButton oTab = oControl as cMultiResTabButton;
                        if (oTab != null && oTab != this && oTab.GroupName == GroupName)
                        {
                            oTab.Checked = false;
                        }
                    }
                }
                Invalidate();
            }
        }

        public string GroupName { get; set; }

        public int NormalHeight { get; set; }
        public int DownHeight { get; set; }
        public int IncreaseTop { get; set; }
        public int IncreaseBottom { get; set; }

        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public string SubHeading { get { return m_sSubHeading; } set { m_sSubHeading = value; Invalidate(); } }
        public bool SubHeadingDisplay { get { return m_bSubHeadingDisplay; } set { m_bSubHeadingDisplay = value; Invalidate(); } }
        public Font SubHeadingNormalFont { get; set; }
        public Font SubHeadingHoverFont { get; set; }
        public Font SubHeadingDownFont { get; set; }
        public Font SubHeadingDisabledFont { get; set; }
        public Color SubHeadingNormalForeColor { get; set; }
        public Color SubHeadingHoverForeColor { get; set; }
        public Color SubHeadingDownForeColor { get; set; }
        public Color SubHeadingDisabledForeColor { get; set; }
        public bool SubHeadingUseTextLeft { get; set; }
        public bool SubHeadingUseTextTop { get; set; }
        public float SubHeadingTextLeft { get; set; }
        public float SubHeadingTextTop { get; set; }

        #endregion

        #region drawing

        protected override bool IsDown
        {
            get { return m_bChecked || base.IsDown; }
        }

        protected override Rectangle ImageBounds
        {
            get
            {
                int nHeight = IsDown ? DownHeight : NormalHeight;
                if (nHeight <= 0 || nHeight > ClientSize.Height)
                {
                    nHeight = ClientSize.Height;
                }
                Rectangle rc = new Rectangle(0, ClientSize.Height - nHeight, ClientSize.Width, nHeight);
                if (m_bChecked)
                {
                    rc = Rectangle.FromLTRB(rc.Left, rc.Top - IncreaseTop, rc.Right, rc.Bottom + IncreaseBottom);
                }
                return Rectangle.Intersect(rc, ClientRectangle);
            }
        }

        protected override Rectangle TextBounds
        {
            get
            {
                Rectangle rc = ImageBounds;
                return m_bSubHeadingDisplay ? new Rectangle(rc.X, rc.Y, rc.Width, rc.Height / 2) : rc;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rc = ImageBounds;
            if (m_bSubHeadingDisplay)
            {
                int nState = State;
                Font font = new Font[] { SubHeadingNormalFont, SubHeadingHoverFont, SubHeadingDownFont, SubHeadingDisabledFont }[nState] ?? SubHeadingNormalFont ?? Font;
                Color color = new Color[] { SubHeadingNormalForeColor, SubHeadingHoverForeColor, SubHeadingDownForeColor, SubHeadingDisabledForeColor }[nState];
                if (color.IsEmpty)
                {
                    color = !SubHeadingNormalForeColor.IsEmpty ? SubHeadingNormalForeColor : ForeColor;
                }
                Rectangle rcSub = new Rectangle(rc.X, rc.Y + rc.Height / 2, rc.Width, rc.Height - rc.Height / 2);
                DrawText(e.Graphics, m_sSubHeading, font, color, rcSub, SubHeadingUseTextLeft, SubHeadingTextLeft, SubHeadingUseTextTop, SubHeadingTextTop, 0, 0, false);
            }
            if (BorderWidth > 0 && !BorderColor.IsEmpty)
            {
                using (Pen pen = new Pen(BorderColor, BorderWidth))
                {
                    pen.Alignment = Drawing.Drawing2D.PenAlignment.Inset;
                    e.Graphics.DrawRectangle(pen, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                }
            }
        }

        #endregion

        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }
    }
}
