using System.Drawing;
using System.Windows.Forms;

namespace ScanEngine.Core
{
    /// <summary>
    /// The taskbar of the primary screen: the side it is docked to and its rectangle, worked out
    /// from the screen's bounds against its working area (the strip the working area leaves out).
    /// Unknown, with empty bounds, when the working area is the whole screen.
    /// </summary>
    public class cTaskbar
    {
        public enum TaskbarPosition
        {
            Unknown,
            Left,
            Top,
            Right,
            Bottom
        }

        public TaskbarPosition Position { get; private set; }

        public Rectangle Bounds { get; private set; }

        public cTaskbar()
        {
            Rectangle oScreen = Screen.PrimaryScreen.Bounds;
            Rectangle oWork = Screen.PrimaryScreen.WorkingArea;
            if (oWork.Bottom < oScreen.Bottom)
            {
                Position = TaskbarPosition.Bottom;
                Bounds = Rectangle.FromLTRB(oScreen.Left, oWork.Bottom, oScreen.Right, oScreen.Bottom);
            }
            else if (oWork.Top > oScreen.Top)
            {
                Position = TaskbarPosition.Top;
                Bounds = Rectangle.FromLTRB(oScreen.Left, oScreen.Top, oScreen.Right, oWork.Top);
            }
            else if (oWork.Left > oScreen.Left)
            {
                Position = TaskbarPosition.Left;
                Bounds = Rectangle.FromLTRB(oScreen.Left, oScreen.Top, oWork.Left, oScreen.Bottom);
            }
            else if (oWork.Right < oScreen.Right)
            {
                Position = TaskbarPosition.Right;
                Bounds = Rectangle.FromLTRB(oWork.Right, oScreen.Top, oScreen.Right, oScreen.Bottom);
            }
        }
    }
}
