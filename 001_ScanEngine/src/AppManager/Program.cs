using System;
using System.Windows.Forms;

namespace AppManager
{
    /// <summary>
    /// AppManager's start: the schedule popup, with the arguments it passes on to the program.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new frmScheduleNag(args));
        }
    }
}
