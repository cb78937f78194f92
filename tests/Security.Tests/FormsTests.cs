using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ASP;
using ASP.Forms;
using ASP.Nags;
using ASP.UserControls;
using ScanEngine;
using ScanEngine.Core;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The stand-in scan web service (stubs/aspmanager-server/server.py) on 127.0.0.1:8731, the
    /// address App.config's AspManager_Url names; it keeps each call it receives as a folder.
    /// </summary>
    public sealed class AspManagerServer : IDisposable
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AspManagerServer).Assembly.Location), "../../../../.."));
        public readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "aspmanager-server");
        private readonly Process server;

        public AspManagerServer()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Assert.False(Listening(), "port 8731 is taken: another stand-in scan web service is running");
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs/aspmanager-server/server.py") + "\" --dir " + Folder) { UseShellExecute = false });
            for (int i = 0; i < 100 && !Listening(); i++)
                Thread.Sleep(100);
            Assert.True(Listening(), "the stand-in scan web service did not start");
        }

        /// <summary>The folders of the calls received so far with the given name, oldest first.</summary>
        public string[] Calls(string name) => !Directory.Exists(Folder) ? new string[0] : Directory.GetDirectories(Folder, "*-" + name).OrderBy(d => d).ToArray();

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
        }

        private static bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", 8731)) return true; }
            catch (SocketException) { return false; }
        }
    }

    /// <summary>
    /// Answers the modal dialogs the code opens on the test thread, from a WinForms timer there
    /// (it ticks inside their modal loops). Each dialog is recorded by its type name, a message
    /// box as "message: " and its text; act may handle a dialog (return true), otherwise it is
    /// closed, and a message box is answered with its first button.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Dictionary<Form, DateTime> handled = new Dictionary<Form, DateTime>();
        private readonly Func<Form, bool> act;
        public readonly List<string> Seen = new List<string>();

        public Dialogs(Func<Form, bool> act = null)
        {
            this.act = act;
            timer.Tick += delegate
            {
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !f.InvokeRequired).ToList();
                // A dialog that act left open does not block the test for good.
                open.Where(f => handled.ContainsKey(f) && DateTime.Now - handled[f] > TimeSpan.FromSeconds(10)).ToList().ForEach(f => f.Close());
                foreach (Form form in open.Where(f => !handled.ContainsKey(f)))
                {
                    handled[form] = DateTime.Now;
                    if (form.GetType() == typeof(Form))
                    {
                        Seen.Add("message: " + string.Join(" ", Descendants(form).OfType<Label>().Where(l => l.Text != form.Text).Select(l => l.Text)));
                        form.DialogResult = Descendants(form).OfType<cMultiResButton>().First().DialogResult;
                        continue;
                    }
                    Seen.Add(form.GetType().Name);
                    if (act == null || !act(form))
                        form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }

    /// <summary>
    /// J12, J16-J19: the help menu, registration, feedback, live support, tray and trial nags,
    /// driven through each form's own handlers and the frmMain methods the page calls.
    /// </summary>
    [Collection("engine")]
    public class FormsTests : IClassFixture<AspManagerServer>, IDisposable
    {
        private readonly AspManagerServer server;
        private readonly frmMain main;
        private readonly List<string> files = new List<string>();

        public FormsTests(AspManagerServer server)
        {
            this.server = server;
            TestConfig.Use();
            KeepAppConfigPastSystemWeb();
            main = new frmMain(new string[0], false);
            // An unregistered copy, as the licence stand-in leaves every copy.
            cGlobal.cRegDetails.IsRegistered = cGlobal.cRegDetails.IsExpired = false;
            // The page's load closes the splash screen and enables the tray menu
            // (OnBrowserDocumentCompleted); under Mono it never loads.
            SplashScreen.CloseSplashScreen();
            main.NotifyIconContextMenu.Enabled = true;
        }

        public void Dispose()
        {
            main.Dispose();
            files.ForEach(File.Delete);
        }

        /// <summary>
        /// cServiceManager's HtmlEncode makes System.Web put its own configuration system in place
        /// (once). That one reads the entry assembly's file: in the program its App.config, in the
        /// test host the host's own, so AspManager_Url would be lost. It is put in place here first
        /// and then replaced by a client system that reads the file TestConfig named.
        /// </summary>
        private static void KeepAppConfigPastSystemWeb()
        {
            Type.GetType("System.Web.HttpUtility, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a").GetMethod("HtmlEncode", new[] { typeof(string) }).Invoke(null, new object[] { string.Empty });
            FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            Type client = typeof(System.Configuration.ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            if (system.GetValue(null).GetType() != client)
                system.SetValue(null, Activator.CreateInstance(client, true));
            Assert.NotNull(System.Configuration.ConfigurationManager.AppSettings["AspManager_Url"]);
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>A click on a control that is no Button: the Click event, as the control raises it.</summary>
        private static void Click(Control control) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        private static void PumpUntil(Func<bool> done, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static bool Do(Action action)
        {
            action();
            return true;
        }

        private string NewFile(int size)
        {
            string file = Path.Combine(Path.GetTempPath(), "security-sample-" + Guid.NewGuid().ToString("N") + ".bin");
            var bytes = new byte[size];
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            files.Add(file);
            return file;
        }

        [Fact]
        public void HelpMenuItemsOpenTheFormsTheyName()
        {
            int checks = 0;
            main.oSettingsUI.oUpdator.oShowUpdateInitializedEvent += (message, newLine) => checks++;
            int wait = cGlobal.RetryWaitMilliseconds;
            cGlobal.RetryWaitMilliseconds = 0;
            // The About dialog's Register button asks frmMain for the registration dialog.
            using (var dialogs = new Dialogs(f => f is frmAboutUs && Do(() => Field<Button>(f, "btnRegister").PerformClick())))
            {
                try
                {
                    foreach (string item in new[] { "btnRegister", "btnAbout", "btnReportBug", "btnUpdate" })
                    {
                        main.FrmShowHelp();
                        Click(Field<Control>(Field<frmHelp>(main, "ofrmHelp"), item));
                    }
                    // Update runs the settings screen's update check (no server: it fails) on
                    // frmMain's update worker.
                    PumpUntil(() => !Field<BackgroundWorker>(main, "bgwrkCheckForUpdates").IsBusy);
                }
                finally { cGlobal.RetryWaitMilliseconds = wait; }
                Assert.Equal(new[] { "frmRegisterNag", "frmAboutUs", "frmRegisterNag", "frmSubmitFeedback" }, dialogs.Seen);
                Assert.Equal(1, checks);
            }
        }

        [Fact]
        public void RegisterDialogSendsTheKeyToTheLicenceServiceAndShowsItsRefusal()
        {
            Form owner = main;
            var nag = new frmRegisterNag(ref owner);
            var worker = Field<BackgroundWorker>(nag, "registerWorker");
            using (var dialogs = new Dialogs())
            {
                nag.Show();
                // RegisterNow reads the key from the page (no Document under Mono) and hands it
                // to the worker as its argument, { amount, key }.
                worker.RunWorkerAsync(new[] { string.Empty, new string('A', 25) });
                PumpUntil(() => !worker.IsBusy);
                Assert.Equal(new[] { "message: " + APIControllerNew.GetActivationMessage(LICENSE_STATUS.TRIAL) }, dialogs.Seen);
            }
            Assert.False(nag.RestartApplication);
            Assert.False(APIControllerNew.nRegistered);
            nag.Dispose();
        }

        [Fact]
        public void SubmittedSampleArrivesWholeAtTheService()
        {
            string sample = NewFile(300000);
            var form = new frmSubmitFeedback(null, cEnums.eFeedbackType.SubmitSample);
            using (var dialogs = new Dialogs())
            {
                form.Show();
                Field<TextBox>(form, "txtSample").Text = sample;
                Field<TextBox>(form, "txtSubject").Text = "user@example.com";
                Field<Button>(form, "btnSubmit").PerformClick();
                PumpUntil(() => form.IsDisposed);
                Assert.Single(dialogs.Seen);
            }
            string call = Assert.Single(server.Calls("SubmitSamples"));
            Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(Path.Combine(call, Path.GetFileName(sample))));
            Assert.Contains("user%40example.com", File.ReadAllText(Path.Combine(call, "bXml.xml")));
        }

        [Fact]
        public void SampleOverFiveMegabytesIsRefusedBeforeSending()
        {
            int before = server.Calls("SubmitSamples").Length;
            var form = new frmSubmitFeedback(null, cEnums.eFeedbackType.SubmitSample);
            using (var dialogs = new Dialogs())
            {
                form.Show();
                Field<TextBox>(form, "txtSample").Text = NewFile(5 * 1024 * 1024 + 1);
                Field<Button>(form, "btnSubmit").PerformClick();
                PumpUntil(() => dialogs.Seen.Count > 0);
                Assert.Equal(new[] { "message: " + string.Format(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(109831030 ^ 111045684)), 5) }, dialogs.Seen);
            }
            Assert.True(Field<Button>(form, "btnSubmit").Enabled);
            Assert.False(Field<BackgroundWorker>(form, "bwSubmitSamples").IsBusy);
            Assert.Equal(before, server.Calls("SubmitSamples").Length);
            form.Dispose();
        }

        [Fact]
        public void TrialNagsBeforeACleanLeadToTheRegistrationDialog()
        {
            main.oScannerUI.TotalItemCount = 3;
            int trial = cGlobal.cRegDetails.TrialCleanItemCount;
            var cleanWorker = Field<BackgroundWorker>(main, "h8KXvFSaG8");
            try
            {
                using (var dialogs = new Dialogs(f => (f is frmBeforeCleanNag && Do(() => Field<Button>(f, "btnRegister").PerformClick()))
                                                   || (f is Free24HoursCleanNag free && Do(free.ShowRegistration))))
                {
                    // Under the trial's clean limit: the before-clean nag.
                    cGlobal.cRegDetails.TrialCleanItemCount = cGlobal.oScanSettings.ShowLastScanLogDetails().TotalFixedCount + 1;
                    main.CleanSpywares();
                    // The trial's cleans used up: the free 24-hour clean nag (its page calls ShowRegistration).
                    cGlobal.cRegDetails.TrialCleanItemCount = 0;
                    main.CleanSpywares();
                    Assert.Equal(new[] { "frmBeforeCleanNag", "frmRegisterNag", "Free24HoursCleanNag", "frmRegisterNag" }, dialogs.Seen);
                }
                Assert.False(cleanWorker.IsBusy);
            }
            finally { cGlobal.cRegDetails.TrialCleanItemCount = trial; }
        }

        [Fact]
        public void FalsePositiveReportOfAFoundItemReachesTheService()
        {
            var item = new cFoundItems { FoundArea = cEnums.eScanArea.FileSystem, Value_1 = "/opt/tool/clean.bin", SpywareName = "Test.FalsePositive" };
            var form = new frmSubmitFeedback(item, cEnums.eFeedbackType.ReportFalsePositive);
            using (var dialogs = new Dialogs())
            {
                form.Show();
                // The sample box names the found item, and no other file can be chosen.
                Assert.Equal(item.Value_1, Field<TextBox>(form, "txtSample").Text);
                Assert.False(Field<Button>(form, "btnBrowse").Enabled);
                Field<RichTextBox>(form, "txtDesc").Text = "not a threat";
                Field<Button>(form, "btnSubmit").PerformClick();
                PumpUntil(() => form.IsDisposed);
                Assert.Single(dialogs.Seen);
            }
            string report = File.ReadAllText(Path.Combine(Assert.Single(server.Calls("ReportFalsePostive")), "bXml.xml"));
            Assert.Contains("Test.FalsePositive", report);
            Assert.Contains("not+a+threat", report);
        }

        [Fact]
        public void LogSenderSendsTheNewFindingsOfTheScanLog()
        {
            // A scan found an item, the next one more; UpdateReport saves each log as after every scan.
            var item = new cFoundItems { FoundArea = cEnums.eScanArea.FileSystem, Value_1 = "/tmp/security-log-sender/found.bin", SpywareName = "Test.LogSender", SpywareId = 7 };
            var added = new cFoundItems { FoundArea = cEnums.eScanArea.FileSystem, Value_1 = "/tmp/security-log-sender/added.bin", SpywareName = "Test.LogSender", SpywareId = 7 };
            bool autoSend = cGlobal.oScanSettings.AutoSendLogs;
            cGlobal.oScanSettings.AutoSendLogs = true;
            try
            {
                for (int scan = 1; scan <= 2; scan++)
                {
                    Thread.Sleep(1000); // a log's name is its second
                    main.oScannerUI.oScanEngine.DFinalResultList = new Dictionary<string, List<cFoundItems>> { { item.SpywareName, new[] { item, added }.Take(scan).ToList() } };
                    typeof(frmMain).GetMethod("UpdateReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { string.Empty });
                    // After an automatic scan (/AUTO, which the test host's command line can't hold)
                    // UpdateReport starts the log sender.
                    var sender = Field<BackgroundWorker>(main, "jXgXcqwD8g");
                    sender.RunWorkerAsync();
                    PumpUntil(() => !sender.IsBusy && server.Calls("GetLogXmlIP_SL").Length == scan);
                }
            }
            finally { cGlobal.oScanSettings.AutoSendLogs = autoSend; }
            // The first upload sends the item, the second only the new one; the scan logs stay.
            string[] uploads = server.Calls("GetLogXmlIP_SL").Select(c => File.ReadAllText(Path.Combine(c, "bLogXml.xml"))).ToArray();
            Assert.Equal(new[] { true, false, true }, new[] { uploads[0].Contains("found.bin"), uploads[1].Contains("found.bin"), uploads[1].Contains("added.bin") });
            Assert.True(File.Exists(cGlobal.oScanSettings.ShowLastScanLogDetails().LogPath));
        }

        [Fact]
        public void LastScanResultsAreShownAgainFromTheirLogWithTheirCounts()
        {
            // A scan found a file and a process; UpdateReport saves its log, and the results are
            // loaded again from that log, as the finish screen's view button does.
            var item = new cFoundItems { FoundArea = cEnums.eScanArea.FileSystem, Value_1 = "/tmp/security-last-scan/found.bin", SpywareName = "Test.LastScan", SpywareId = 7, ThreatLevel = 3 };
            var process = new cFoundItems { FoundArea = cEnums.eScanArea.Memory, Value_1 = "/tmp/security-last-scan/found.exe", SpywareName = "Test.LastScanProcess", SpywareId = 8, ThreatLevel = 2 };
            Thread.Sleep(1000); // a log's name is its second
            main.oScannerUI.oScanEngine.DFinalResultList = new Dictionary<string, List<cFoundItems>> { { item.SpywareName, new List<cFoundItems> { item } }, { process.SpywareName, new List<cFoundItems> { process } } };
            typeof(frmMain).GetMethod("UpdateReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { string.Empty });
            main.oScannerUI.oScanEngine.DFinalResultList = new Dictionary<string, List<cFoundItems>>();
            main.oScannerUI.FileThreatLevel = main.oScannerUI.MemoryThreatLevel = main.oScannerUI.CookieThreatLevel = 0;
            main.LoadLastScanResults(true);
            Assert.Equal(new[] { item.SpywareName, process.SpywareName }, main.oScannerUI.oScanEngine.DFinalResultList.Keys.OrderBy(k => k.Length));
            Assert.Equal(new[] { 2, 1, 0, 1, 0, 3, 2, 0 }, new[] { main.oScannerUI.TotalItemCount, main.oScannerUI.TotalFilesFound, main.oScannerUI.TotalRegistryFound, main.oScannerUI.TotalMemoryFound, main.oScannerUI.TotalCookiesFound, main.oScannerUI.FileThreatLevel, main.oScannerUI.MemoryThreatLevel, main.oScannerUI.CookieThreatLevel });
        }

        [Fact]
        public void ScanAnimationStartsInTheTrayWithALongStartText()
        {
            // A language whose scan-started text has 64 characters, one more than a tray tip takes.
            string shipped = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(cGlobal).Assembly.Location), "lang_en.xml"));
            var language = new cLanguageSettings("Test", "EN", "1014", "lang_t5test.xml", "guideeasy.asp", 12, cEnums.LanguageIdentifier.Lang_English, null, "com");
            string file = Path.Combine(Application.StartupPath, language.IniName);
            cLanguageSettings current = cGlobal.oScanSettings.CurrentLangSettings;
            bool hidden = cGlobal.StartHidden;
            try
            {
                cGlobal.oScanSettings.CurrentLangSettings = language;
                File.WriteAllText(file, shipped + "IDS_UI_NOTIFYICON_OUTPUT_0x1022_IDS_NOTIFICATION_SCANNER_STARTED=" + new string('s', 64) + "\n");
                Assert.True(new cResourceManager(language).LoadStringsFromIni());
                cGlobal.StartHidden = false;
                main.StartTrayAnimation();
                Assert.True(Field<System.Timers.Timer>(main, "tmrTrayAnimation").Enabled);
                Assert.Equal(new string('s', 60) + "...", Field<NotifyIcon>(main, "ri6X8GoR5i").Text);
                main.StopTrayAnimation();
            }
            finally
            {
                File.Delete(file);
                cGlobal.oScanSettings.CurrentLangSettings = current;
                cGlobal.StartHidden = hidden;
            }
        }

        [Fact]
        public void LiveSupportPanelsButtonClosesItAndAllowsTheNextOne()
        {
            // As frmMain.ShowLiveSupportNag opens it, with the number read from the registry.
            var panel = new frmLiveSupport(main, 0.04f, "+1 555 0100") { phoneNumber = "+1 555 0100" };
            frmLiveSupport.IsOpen = true;
            panel.Show();
            Click(Field<Control>(panel, "cMultiResButton1"));
            PumpUntil(() => panel.IsDisposed);
            Assert.False(frmLiveSupport.IsOpen);
        }

        /// <summary>
        /// With exit on close off, tray Exit sets the flag that lets the close through; with it on,
        /// the flag is set already and the close button ends the program.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TrayExitOrExitOnCloseEndsTheProgram(bool exitOnClose)
        {
            bool saved = cGlobal.oScanSettings.ExitOnClose;
            cGlobal.oScanSettings.ExitOnClose = exitOnClose;
            try
            {
                using (new Dialogs())
                {
                    if (exitOnClose)
                        main.CloseMain();
                    else
                        Field<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick();
                    PumpUntil(() => main.IsDisposed);
                }
            }
            finally
            {
                cGlobal.Kdi8yZ0TvP = false;
                cGlobal.oScanSettings.ExitOnClose = saved;
            }
        }
    }
}
