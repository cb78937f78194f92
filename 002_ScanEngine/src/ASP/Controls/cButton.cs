using System.Windows.Forms;

namespace ASP
{
    /// <summary>
    /// The skinned button under its ASP name: the same button as cMultiResButton, mostly used with
    /// one whole picture per state (NormalImage, HoverImage, DownImage, DisabledImage).
    /// </summary>
    public class cButton : cMultiResButton
    {
    }
}
