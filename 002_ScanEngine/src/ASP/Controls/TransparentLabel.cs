using System.Drawing;
using System.Windows.Forms;

namespace ASP
{
    /// <summary>
    /// Label without a background of its own, so the title bar picture behind it shows through.
    /// </summary>
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
