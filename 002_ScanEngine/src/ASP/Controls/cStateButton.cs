using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// What cMultiResButton and cNavigateButton share: the hover and pressed state that the mouse
    /// sets, and a DialogResult that a click sets on the form holding the button.
    /// </summary>
    public abstract class cStateButton : Control, ISupportInitialize
    {
        protected bool m_bHover = false;
        protected bool m_bDown = false;

        protected cStateButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// When not None, a click sets this result on the form holding the button.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        #region mouse

        protected override void OnMouseEnter(EventArgs e)
        {
            m_bHover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_bHover = m_bDown = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_bDown = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_bDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (DialogResult != DialogResult.None)
            {
                Form form = FindForm();
                if (form != null)
                {
                    form.DialogResult = DialogResult;
                }
            }
            base.OnClick(e);
        }

        #endregion

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
