using System;
using System.Windows.Forms;
using ScanEngine.Core;

namespace ASP
{
    static class Program
    {
        /// <summary>
        /// One instance: a second start passes its arguments to the running one and ends (they
        /// reach SingleInstance_OnMessageReceivedEvent). The main window is made with the
        /// arguments; it shows itself once frmMain_Shown has loaded its page, which runs as the
        /// first thing of the message loop.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            U6TWTosDmB1T0huS4Kyg.FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC();
            if (!WinSingleInstance.CreateInstance())
            {
                WinSingleInstance.SendToFirstInstance(args);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain oMainForm = new frmMain(args, args.Length > 0);
            WinSingleInstance.OnMessageReceivedEvent += oMainForm.SingleInstance_OnMessageReceivedEvent;
            oMainForm.BeginInvoke(new MethodInvoker(oMainForm.frmMain_Shown));
            Application.Run(oMainForm);
        }
    }
}
