using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Label that shows its text in MainFont, or in AlternateFont when the text does not fit the
    /// width of a label that does not size itself. While MainFont is not set, Font is kept.
    /// </summary>
    public class cLabel : Label
    {
        private Font m_fntMain;
        private Font m_fntAlternate;

        public Font MainFont { get { return m_fntMain; } set { m_fntMain = value; ApplyFont(); } }
        public Font AlternateFont { get { return m_fntAlternate; } set { m_fntAlternate = value; ApplyFont(); } }

        private void ApplyFont()
        {
            if (m_fntMain == null)
            {
                return;
            }
            Font font = m_fntMain;
            if (m_fntAlternate != null && !AutoSize && TextRenderer.MeasureText(Text, m_fntMain).Width > ClientSize.Width)
            {
                font = m_fntAlternate;
            }
            if (Font != font)
            {
                Font = font;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            ApplyFont();
            base.OnTextChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            ApplyFont();
            base.OnSizeChanged(e);
        }
    }
}
