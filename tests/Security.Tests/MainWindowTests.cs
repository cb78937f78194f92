using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ASP;
using ASP.Nags;
using ScanEngine;
using ScanEngine.Core;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The main window made as Program.Main makes it, driven through the frmMain methods its page
    /// calls. Under Mono the page has no Document, so ShowScreen and ucScanner.StartScan stop at
    /// their first call into a page (frmMain.Navigation.cs:144, ucScanner.cs:366); what
    /// follows them is what is tested here.
    /// </summary>
    [Collection("engine")]
    public class MainWindowTests
    {
        private static readonly string Definitions = Path.Combine(Path.GetDirectoryName(typeof(MainWindowTests).Assembly.Location), "definitions");

        public MainWindowTests()
        {
            TestConfig.Use();
        }

        private static void Pump(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A custom scan of a folder with the MD5 test threat, its results, the clean of an
        /// unregistered copy and a restore from the quarantine screen.
        /// </summary>
        [Fact]
        public void ScanResultsCleanOfAnUnregisteredCopyAndRestore()
        {
            string folder = Path.Combine(Path.GetTempPath(), "security-main-" + Guid.NewGuid().ToString("N"));
            string threat = Path.Combine(folder, "securitytest-md5.bin");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Definitions, "securitytest-md5.bin"), threat);
            File.Copy(Path.Combine(Definitions, "TS.archive"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive"), true);
            var dialogs = new List<string>();
            var closer = new Timer { Interval = 100 };
            // The nag's page would call Start24FreeClean when the user takes the free clean.
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    dialogs.Add(form.GetType().Name);
                    if (form is Free24HoursCleanNag nag)
                        nag.Start24FreeClean();
                    else
                        form.Close();
                }
            };
            bool registered = cGlobal.cRegDetails.IsRegistered, expired = cGlobal.cRegDetails.IsExpired;
            int trial = cGlobal.cRegDetails.TrialCleanItemCount;
            using (var main = new frmMain(new string[0], false))
            {
                closer.Start();
                try
                {
                    // ShowScanner's scan worker runs ucScanner.StartScan, which stops here at the
                    // scanner page; its engine steps run as StartScan runs them for a custom scan,
                    // then the results worker's LoadResults.
                    cScanEngine engine = main.oScannerUI.oScanEngine;
                    engine.ScanType = cEnums.eScanType.CustomScan;
                    engine.AllowScanFileSystem = true;
                    engine.AllowScanRegistry = engine.AllowScanMemory = engine.AllowScanCookies = engine.AllowScanWindowsSettings = false;
                    engine.CustomFilePathList = new[] { folder };
                    // Scanned twice: the second scan lists the threat once again.
                    for (int scan = 0; scan < 2; scan++)
                    {
                        Assert.True(engine.ExtractDatabase() && engine.LoadPrerequisites() && engine.InitializeScan());
                        engine.LoadResults();
                    }

                    // The report follows the load: the result screen comes to front with the threat.
                    Assert.Same(main.oResultScreenUI, main.Controls[0]);
                    ListViewItem row = Assert.Single(main.oResultScreenUI.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>());
                    Assert.Equal(new[] { "Test.SecurityTest.Md5File", threat }, new[] { row.Text, row.SubItems[2].Text });
                    Assert.True(row.Checked);
                    Assert.Equal(1, main.oScannerUI.TotalItemCount);

                    // Unregistered as the licence stand-in leaves it, with no trial count: the free
                    // clean nag, then the clean.
                    cGlobal.cRegDetails.IsRegistered = cGlobal.cRegDetails.IsExpired = false;
                    cGlobal.cRegDetails.TrialCleanItemCount = 0;
                    main.CleanSpywares();
                    Pump(() => main.Controls[0] == main.oFinishUI);
                    Assert.Equal(new[] { nameof(Free24HoursCleanNag) }, dialogs.Distinct());
                    Assert.Same(main.oFinishUI, main.Controls[0]);
                    Assert.False(File.Exists(threat));

                    // The quarantine screen lists it by its name; Restore leaves it there, since
                    // the backup archive holds nothing here (cXceedZip's file mask is a hidden string).
                    main.oQuarantineUI.InitControl();
                    ListView quarantine = main.oQuarantineUI.Controls.OfType<ListView>().First();
                    string name = ((cFoundItems)row.Tag).SpywareName;
                    ListViewItem item = quarantine.Items[name];
                    Assert.Equal(row.Text, item.Text);
                    item.Checked = true;
                    main.oQuarantineUI.Controls.OfType<Button>().Single(b => b.Text == "Restore").PerformClick();
                    Assert.NotNull(quarantine.Items[name]);
                    Assert.False(File.Exists(threat));
                }
                finally
                {
                    closer.Stop();
                    cGlobal.cRegDetails.IsRegistered = registered;
                    cGlobal.cRegDetails.IsExpired = expired;
                    cGlobal.cRegDetails.TrialCleanItemCount = trial;
                    cGlobal.oRegistrySettings.OneTimeCleanDateTime = "";
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// This test host is the first instance; a second start of the program with an argument
        /// hands it over and ends.
        /// </summary>
        [Fact]
        public void SecondStartWithAnArgumentReachesTheFirstInstance()
        {
            using (var main = new frmMain(new string[0], false))
            {
                Assert.True(WinSingleInstance.CreateInstance());
                WinSingleInstance.OnMessageReceivedEvent += main.SingleInstance_OnMessageReceivedEvent;
                try
                {
                    var second = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(frmMain).Assembly.Location + "\" ShowMe") { UseShellExecute = false });
                    Assert.True(second.WaitForExit(60000));
                    Assert.Equal(0, second.ExitCode);
                    Pump(() => main.COMMAND_LINE_PARAM.Count > 0);
                    Assert.Equal(new[] { "showme" }, main.COMMAND_LINE_PARAM);

                    // A start while this instance ends (as Application.Restart starts one): it
                    // takes the lock let go two seconds later and runs.
                    var restarted = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(frmMain).Assembly.Location + "\"") { UseShellExecute = false });
                    System.Threading.Thread.Sleep(2000);
                    ((IDisposable)typeof(WinSingleInstance).GetField("m_oInstanceLock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Dispose();
                    Pump(() => restarted.HasExited || WinSingleInstance.isApplicationRunning());
                    Assert.False(restarted.HasExited);
                    restarted.Kill();
                }
                finally
                {
                    WinSingleInstance.OnMessageReceivedEvent -= main.SingleInstance_OnMessageReceivedEvent;
                }
            }
        }
    }
}
