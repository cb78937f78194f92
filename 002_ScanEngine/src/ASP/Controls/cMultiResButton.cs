using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Skinned push button. The background is MiddleImage stretched over the button, or LeftImage,
    /// MiddleImage stretched and RightImage side by side when ThreePartImage is set. Each of these
    /// images holds the state pictures stacked from top to bottom: normal, hover, down and, when
    /// ImageContainsDisableImage is set, disabled. NormalImage, HoverImage, DownImage and
    /// DisabledImage, when set, are whole pictures per state and are drawn instead. Text and icon
    /// are centred unless UseTextLeft/UseTextTop and UseIconLeft/UseIconTop place them. State fonts,
    /// colours and icons fall back to the normal ones, then to Font and ForeColor.
    /// </summary>
    public class cMultiResButton : cStateButton
    {
        #region private members

        private const int STATE_NORMAL = 0;
        private const int STATE_HOVER = 1;
        private const int STATE_DOWN = 2;
        private const int STATE_DISABLED = 3;

        private bool m_bThreePart = false;
        private bool m_bContainsDisable = false;

        private Image m_imgLeft;
        private Image m_imgMiddle;
        private Image m_imgRight;
        private Image m_imgNormal;
        private Image m_imgHover;
        private Image m_imgDown;
        private Image m_imgDisabled;
        private Image m_icoNormal;
        private Image m_icoHover;
        private Image m_icoDown;
        private Image m_icoDisabled;
        private Font m_fntNormal;
        private Font m_fntHover;
        private Font m_fntDown;
        private Font m_fntDisabled;
        private Color m_clrNormal = Color.Empty;
        private Color m_clrHover = Color.Empty;
        private Color m_clrDown = Color.Empty;
        private Color m_clrDisabled = Color.Empty;

        #endregion

        public cMultiResButton()
        {
            BackColor = Color.Transparent;
            MinimumFontSize = 7F;
        }

        #region properties

        public bool ThreePartImage { get { return m_bThreePart; } set { m_bThreePart = value; Invalidate(); } }
        public bool ImageContainsDisableImage { get { return m_bContainsDisable; } set { m_bContainsDisable = value; Invalidate(); } }

        public Image LeftImage { get { return m_imgLeft; } set { m_imgLeft = value; Invalidate(); } }
        public Image MiddleImage { get { return m_imgMiddle; } set { m_imgMiddle = value; Invalidate(); } }
        public Image RightImage { get { return m_imgRight; } set { m_imgRight = value; Invalidate(); } }

        public Image NormalImage { get { return m_imgNormal; } set { m_imgNormal = value; Invalidate(); } }
        public Image HoverImage { get { return m_imgHover; } set { m_imgHover = value; Invalidate(); } }
        public Image DownImage { get { return m_imgDown; } set { m_imgDown = value; Invalidate(); } }
        public Image DisabledImage { get { return m_imgDisabled; } set { m_imgDisabled = value; Invalidate(); } }

        public Image NormalIcon { get { return m_icoNormal; } set { m_icoNormal = value; Invalidate(); } }
        public Image HoverIcon { get { return m_icoHover; } set { m_icoHover = value; Invalidate(); } }
        public Image DownIcon { get { return m_icoDown; } set { m_icoDown = value; Invalidate(); } }
        public Image DisabledIcon { get { return m_icoDisabled; } set { m_icoDisabled = value; Invalidate(); } }

        public Font NormalFont { get { return m_fntNormal; } set { m_fntNormal = value; Invalidate(); } }
        public Font HoverFont { get { return m_fntHover; } set { m_fntHover = value; Invalidate(); } }
        public Font DownFont { get { return m_fntDown; } set { m_fntDown = value; Invalidate(); } }
        public Font DisabledFont { get { return m_fntDisabled; } set { m_fntDisabled = value; Invalidate(); } }

        public Color NormalForeColor { get { return m_clrNormal; } set { m_clrNormal = value; Invalidate(); } }
        public Color HoverForeColor { get { return m_clrHover; } set { m_clrHover = value; Invalidate(); } }
        public Color DownForeColor { get { return m_clrDown; } set { m_clrDown = value; Invalidate(); } }
        public Color DisabledForeColor { get { return m_clrDisabled; } set { m_clrDisabled = value; Invalidate(); } }

        public bool UseTextLeft { get; set; }
        public bool UseTextTop { get; set; }
        public float TextLeft { get; set; }
        public float TextTop { get; set; }
        public bool UseIconLeft { get; set; }
        public bool UseIconTop { get; set; }
        public float IconLeft { get; set; }
        public float IconTop { get; set; }

        /// <summary>
        /// Pixels the text and icon move right and down while the button is pressed.
        /// </summary>
        public int DownShiftToRight { get; set; }
        public int DownShiftToBottom { get; set; }

        /// <summary>
        /// When set, the font shrinks in steps of half a unit, down to MinimumFontSize, until the
        /// text fits the width of the button.
        /// </summary>
        public bool DecreaseFontSizeAccordingToContent { get; set; }
        public float MinimumFontSize { get; set; }

        #endregion

        #region drawing

        /// <summary>
        /// A tab button stays down while it is checked.
        /// </summary>
        protected virtual bool IsDown
        {
            get { return m_bDown; }
        }

        /// <summary>
        /// The area the background images are drawn into; text and icon are centred in it.
        /// </summary>
        protected virtual Rectangle ImageBounds
        {
            get { return ClientRectangle; }
        }

        /// <summary>
        /// The area the text is centred in.
        /// </summary>
        protected virtual Rectangle TextBounds
        {
            get { return ImageBounds; }
        }

        protected int State
        {
            get { return !Enabled ? STATE_DISABLED : IsDown ? STATE_DOWN : m_bHover ? STATE_HOVER : STATE_NORMAL; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int nState = State;
            Rectangle rc = ImageBounds;
            Image imgWhole = new Image[] { m_imgNormal, m_imgHover, m_imgDown, m_imgDisabled }[nState] ?? m_imgNormal;
            if (imgWhole != null)
            {
                e.Graphics.DrawImage(imgWhole, rc);
            }
            else if (m_bThreePart)
            {
                int nLeft = m_imgLeft != null ? Math.Min(m_imgLeft.Width, rc.Width / 2) : 0;
                int nRight = m_imgRight != null ? Math.Min(m_imgRight.Width, rc.Width - nLeft) : 0;
                DrawStatePart(e.Graphics, m_imgLeft, new Rectangle(rc.X, rc.Y, nLeft, rc.Height), nState);
                DrawStatePart(e.Graphics, m_imgMiddle, new Rectangle(rc.X + nLeft, rc.Y, rc.Width - nLeft - nRight, rc.Height), nState);
                DrawStatePart(e.Graphics, m_imgRight, new Rectangle(rc.Right - nRight, rc.Y, nRight, rc.Height), nState);
            }
            else
            {
                DrawStatePart(e.Graphics, m_imgMiddle, rc, nState);
            }

            int nShiftX = nState == STATE_DOWN ? DownShiftToRight : 0;
            int nShiftY = nState == STATE_DOWN ? DownShiftToBottom : 0;

            Image icon = new Image[] { m_icoNormal, m_icoHover, m_icoDown, m_icoDisabled }[nState] ?? m_icoNormal;
            if (icon != null)
            {
                float x = UseIconLeft ? IconLeft : rc.X + (rc.Width - icon.Width) / 2f;
                float y = UseIconTop ? IconTop : rc.Y + (rc.Height - icon.Height) / 2f;
                e.Graphics.DrawImage(icon, x + nShiftX, y + nShiftY, icon.Width, icon.Height);
            }

            Font font = new Font[] { m_fntNormal, m_fntHover, m_fntDown, m_fntDisabled }[nState] ?? m_fntNormal ?? Font;
            Color color = new Color[] { m_clrNormal, m_clrHover, m_clrDown, m_clrDisabled }[nState];
            if (color.IsEmpty)
            {
                color = nState == STATE_DISABLED ? SystemColors.GrayText : !m_clrNormal.IsEmpty ? m_clrNormal : ForeColor;
            }
            DrawText(e.Graphics, Text, font, color, TextBounds, UseTextLeft, TextLeft, UseTextTop, TextTop, nShiftX, nShiftY, DecreaseFontSizeAccordingToContent);
        }

        /// <summary>
        /// Draws the slice of a state strip that belongs to the given state; a strip without a
        /// disabled picture shows the normal one while disabled.
        /// </summary>
        private void DrawStatePart(Graphics g, Image img, Rectangle rcDest, int nState)
        {
            if (img == null || rcDest.Width <= 0 || rcDest.Height <= 0)
            {
                return;
            }
            int nParts = m_bContainsDisable ? 4 : 3;
            if (nState >= nParts)
            {
                nState = STATE_NORMAL;
            }
            int nPartHeight = img.Height / nParts;
            Rectangle rcSource = nPartHeight > 0 ? new Rectangle(0, nState * nPartHeight, img.Width, nPartHeight) : new Rectangle(0, 0, img.Width, img.Height);
            // A stretched texture keeps the slice's own colours at the edges, where stretching the
            // slice with DrawImage blends in what lies beyond it.
            using (TextureBrush brush = new TextureBrush(img, rcSource))
            {
                brush.TranslateTransform(rcDest.X, rcDest.Y);
                brush.ScaleTransform((float)rcDest.Width / rcSource.Width, (float)rcDest.Height / rcSource.Height);
                g.FillRectangle(brush, rcDest);
            }
        }

        protected void DrawText(Graphics g, string sText, Font font, Color color, Rectangle rc, bool bUseLeft, float fLeft, bool bUseTop, float fTop, int nShiftX, int nShiftY, bool bFitWidth)
        {
            if (string.IsNullOrEmpty(sText) || font == null)
            {
                return;
            }
            Font fntDraw = font;
            SizeF size = g.MeasureString(sText, fntDraw);
            float fWidth = bUseLeft ? rc.Right - fLeft : rc.Width;
            while (bFitWidth && size.Width > fWidth && fntDraw.Size - 0.5F >= MinimumFontSize)
            {
                Font fntSmaller = new Font(fntDraw.FontFamily, fntDraw.Size - 0.5F, fntDraw.Style, fntDraw.Unit);
                if (fntDraw != font)
                {
                    fntDraw.Dispose();
                }
                fntDraw = fntSmaller;
                size = g.MeasureString(sText, fntDraw);
            }
            float x = bUseLeft ? fLeft : rc.X + (rc.Width - size.Width) / 2F;
            float y = bUseTop ? fTop : rc.Y + (rc.Height - size.Height) / 2F;
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.DrawString(sText, fntDraw, brush, x + nShiftX, y + nShiftY);
            }
            if (fntDraw != font)
            {
                fntDraw.Dispose();
            }
        }

        #endregion
    }
}
