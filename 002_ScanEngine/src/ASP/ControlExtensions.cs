using System;
using System.Windows.Forms;

namespace ASP
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the thread that owns the control: through Invoke (waiting for it)
        /// when called from another thread, else directly.
        /// </summary>
        public static void UIThread(this Control oControl, Action oCode)
        {
            if (oControl.InvokeRequired)
                oControl.Invoke(oCode);
            else
                oCode();
        }
    }
}
