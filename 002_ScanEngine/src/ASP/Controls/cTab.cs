using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Tab control whose tab strip is hidden unless TabVisible is set; while hidden, the pages fill
    /// the whole control and are switched through SelectedIndex by the settings page's own tab
    /// buttons.
    /// </summary>
    public class cTab : TabControl
    {
        private bool m_bTabVisible = false;

        public bool TabVisible
        {
            get { return m_bTabVisible; }
            set
            {
                m_bTabVisible = value;
                PerformLayout();
                Invalidate();
            }
        }

        public override Rectangle DisplayRectangle
        {
            get { return m_bTabVisible ? base.DisplayRectangle : ClientRectangle; }
        }
    }
}
