using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Menu entry of the help menu: a background picture per state (NormalImage, HoverImage,
    /// DownImage, SelectedImage, DisabledImage; a missing one falls back to NormalImage), an icon at
    /// IconLeft/IconTop when UseIcon is set (IconSelectedImage while selected, IconNormalImage
    /// otherwise, IconImage when those are not set) and the caption at CaptionLeft when
    /// UseCaptionLeft is set, else centred. A click selects the entry, and selecting one deselects
    /// the other entries of the same parent with the same GroupName.
    /// </summary>
    public class cNavigateButton : cStateButton
    {
        #region private members

        private bool m_bSelected = false;

        #endregion

        #region properties

        public string GroupName { get; set; }

        public bool Selected
        {
            get { return m_bSelected; }
            set
            {
                m_bSelected = value;
                if (value && Parent != null)
                {
                    foreach (Control oControl in Parent.Controls)
                    {
                        cNavigateButton oButton = oControl as cNavigateButton;
                        if (oButton != null && oButton != this && oButton.GroupName == GroupName)
                        {
                            oButton.Selected = false;
                        }
                    }
                }
                Invalidate();
            }
        }

        public Image NormalImage { get; set; }
        public Image HoverImage { get; set; }
        public Image DownImage { get; set; }
        public Image SelectedImage { get; set; }
        public Image DisabledImage { get; set; }

        public bool UseIcon { get; set; }
        public Image IconImage { get; set; }
        public Image IconNormalImage { get; set; }
        public Image IconSelectedImage { get; set; }
        public int IconLeft { get; set; }
        public int IconTop { get; set; }

        public bool UseCaptionLeft { get; set; }
        public int CaptionLeft { get; set; }

        public Font NormalFont { get; set; }
        public Font SelectedFont { get; set; }

        public Color NormalForeColor { get; set; }
        public Color HoverForeColor { get; set; }
        public Color DownForeColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Color DisabledForeColor { get; set; }

        #endregion

        #region drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image imgBack;
            Color color;
            if (!Enabled)
            {
                imgBack = DisabledImage;
                color = DisabledForeColor.IsEmpty ? SystemColors.GrayText : DisabledForeColor;
            }
            else if (m_bDown)
            {
                imgBack = DownImage;
                color = DownForeColor;
            }
            else if (m_bSelected)
            {
                imgBack = SelectedImage;
                color = SelectedForeColor;
            }
            else if (m_bHover)
            {
                imgBack = HoverImage;
                color = HoverForeColor;
            }
            else
            {
                imgBack = NormalImage;
                color = NormalForeColor;
            }
            imgBack = imgBack ?? NormalImage;
            if (color.IsEmpty)
            {
                color = NormalForeColor.IsEmpty ? ForeColor : NormalForeColor;
            }
            if (imgBack != null)
            {
                e.Graphics.DrawImage(imgBack, ClientRectangle);
            }

            Image icon = (m_bSelected ? IconSelectedImage : IconNormalImage) ?? IconImage;
            if (UseIcon && icon != null)
            {
                e.Graphics.DrawImage(icon, IconLeft, IconTop, icon.Width, icon.Height);
            }

            Font font = (m_bSelected ? SelectedFont : NormalFont) ?? NormalFont ?? Font;
            if (!string.IsNullOrEmpty(Text))
            {
                SizeF size = e.Graphics.MeasureString(Text, font);
                float x = UseCaptionLeft ? CaptionLeft : (ClientSize.Width - size.Width) / 2F;
                using (SolidBrush brush = new SolidBrush(color))
                {
                    e.Graphics.DrawString(Text, font, brush, x, (ClientSize.Height - size.Height) / 2F);
                }
            }
        }

        #endregion

        protected override void OnClick(EventArgs e)
        {
            Selected = true;
            base.OnClick(e);
        }
    }
}
