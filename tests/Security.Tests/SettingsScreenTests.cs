using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using ASP;
using ASP.UserControls;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Updator;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The settings screen (ucSettings) as frmMain builds it, driven through its controls: a click
    /// is the control's OnClick (which raises the Click event its designer wires), so it reaches
    /// the handler even on a tab page that is not shown. The dialogs the handlers open are answered
    /// by Dialogs, as the user would.
    /// </summary>
    [Collection("engine")]
    public class SettingsScreenTests : IDisposable
    {
        private readonly frmMain main;
        private readonly ucSettings screen;
        private readonly List<string> folders = new List<string>();

        public SettingsScreenTests()
        {
            TestConfig.Use();
            main = new frmMain();
            screen = main.oSettingsUI;
        }

        public void Dispose()
        {
            main.EABXbLVJZT.Enabled = false;
            main.Dispose();
            folders.ForEach(f => Directory.Delete(f, true));
        }

        private T Get<T>(string name, object owner = null)
        {
            owner = owner ?? screen;
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>A click on the control: its OnClick, which raises the Click event.</summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private void Click(string control) => Click(Get<Control>(control));

        /// <summary>Custom scan, with the locations earlier tests left checked and removed.</summary>
        private CheckedListBox CustomScanWithoutLocations()
        {
            Click("rbCustomScan");
            CheckedListBox list = Get<CheckedListBox>("clbMainList");
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, true);
            Click("cBtnDefaults");
            return list;
        }

        private string NewFolder(string parent = null)
        {
            // Lower case: the screen stores the folders it is given lowered.
            string folder = Path.Combine(parent ?? Path.GetTempPath(), "security-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (parent == null)
                folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Answers the modal dialogs opened while it lives, as the user would: a folder dialog with
        /// Folder (Cancel when null), a message box with its first button (OK or Yes), keeping the
        /// message's text in Messages.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            public readonly List<string> Messages = new List<string>();
            public string Folder;
            private readonly Timer timer = new Timer { Interval = 20 };
            private readonly HashSet<Form> handled = new HashSet<Form>();

            public Dialogs()
            {
                // The texts of the messages the tests look for, under their own keys.
                foreach (string key in Keys)
                    cGlobal.dicResColl[key.ToUpper()] = key;
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && handled.Add(f)).ToList().ForEach(Handle);
                timer.Start();
            }

            private void Handle(Form form)
            {
                object dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                if (dialog is FolderBrowserDialog)
                {
                    typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, Folder);
                    form.DialogResult = Folder == null ? DialogResult.Cancel : DialogResult.OK;
                }
                else
                {
                    Messages.Add(string.Join(" ", Texts(form).Where(t => t != form.Text)));
                    bool yesNo = Buttons(form).Any(b => b.Text == DialogResult.Yes.ToString());
                    form.DialogResult = yesNo ? DialogResult.Yes : DialogResult.OK;
                }
            }

            private static IEnumerable<string> Texts(Control control) =>
                control.Controls.Cast<Control>().SelectMany(c => (c is Label ? new[] { c.Text } : new string[0]).Concat(Texts(c)));

            private static IEnumerable<Control> Buttons(Control control) =>
                control.Controls.Cast<Control>().SelectMany(c => (c is cMultiResButton ? new[] { c } : new Control[0]).Concat(Buttons(c)));

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        private static readonly string[] Keys =
        {
            "uaDeRmSdB5Cc", "GMLdp2ZJMW", "isdDPQfmIf", "strMyScannerRemoveExecGuid", "MASTER_SECT_26_Unable",
            "MASTER_SECT_27_Scheduler", "MASTER_SECT_28_Schedule", "MASTER_SECT_29_Scheduling", "MASTER_SECT_30_Scheduler",
            "UCS_SAVE_CHANGES_MESSAGE", "51043", "SR_18127", "SR_18129", "SR_Provide_Valid_Port_Num",
        };

        [Fact]
        public void ScanSettingsAreSavedReadBackAndUsedByTheStartButton()
        {
            string kept = NewFolder(), removed = NewFolder();
            using (var dialogs = new Dialogs())
            {
                // Deep scan, then custom scan with two folders added, one removed (the remove
                // button takes the checked ones), only the file system scanned; then saved.
                Click("rbDeepScan");
                Settings().GetCustomScanSettings();
                Assert.Equal(cEnums.eScanType.DeepScan, cGlobal.oCustomScanOptions.ScanType);
                CheckedListBox list = CustomScanWithoutLocations();
                dialogs.Folder = kept;
                Click("cBtnGetInfo");
                dialogs.Folder = removed;
                Click("cBtnGetInfo");
                list.SetItemChecked(list.Items.IndexOf(kept), false);
                Click("cBtnDefaults");
                list.SetItemChecked(list.Items.IndexOf(kept), true);
                foreach (string area in new[] { "chkRunInBackground", "chkStartup", "chkSystem", "chkDesktop", "chkStartMenu" })
                    if (Get<CheckBox>(area).Checked != (area == "chkRunInBackground"))
                        Click(area);
                Click("cBtnSaveMain");
                Assert.Empty(dialogs.Messages);
            }

            cGlobal.oCustomScanOptions = new cScanParams();
            Settings().GetCustomScanSettings();
            cScanParams read = cGlobal.oCustomScanOptions;
            Assert.Equal(cEnums.eScanType.CustomScan, read.ScanType);
            Assert.Equal(new[] { true, false, false, false, false }, new[] { read.ScanFileSystem, read.ScanMemory, read.ScanRegistry, read.ScanCookies, read.ScanWindowsSettings });
            Assert.Equal(new[] { kept + ":1" }, read.CustomScanItems.Select(x => x.Key + ":" + x.Value));

            // The screen opened again shows them.
            using (var again = new frmMain())
            {
                Assert.True(Get<RadioButton>("rbCustomScan", again.oSettingsUI).Checked);
                Assert.False(Get<CheckBox>("chkStartup", again.oSettingsUI).Checked);
                CheckedListBox shown = Get<CheckedListBox>("clbMainList", again.oSettingsUI);
                Assert.Equal(new[] { kept }, shown.CheckedItems.Cast<string>());
            }

            // The start button's scan takes them (then its page, a WebBrowser whose Document stays
            // null here, stops it with the scanner's load error, which Dialogs closes).
            uint version = cGlobal.DATABASE_VERSION;
            cGlobal.DATABASE_VERSION = 1;
            try
            {
                using (var dialogs = new Dialogs())
                {
                    Click("cBtnApplyMain");
                    BackgroundWorker worker = Get<BackgroundWorker>("oDSXMYZkok", main);
                    for (int i = 0; i < 500 && worker.IsBusy; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
            finally
            {
                cGlobal.DATABASE_VERSION = version;
                cGlobal.IsScanRunning = false;
            }
            cScanEngine engine = main.oScannerUI.oScanEngine;
            Assert.True(main.oScannerUI.UseCustomScanSettings);
            Assert.Equal(cEnums.eScanType.CustomScan, engine.ScanType);
            Assert.Equal(new[] { true, false, false, false, false }, new[] { engine.AllowScanFileSystem, engine.AllowScanMemory, engine.AllowScanRegistry, engine.AllowScanCookies, engine.AllowScanWindowsSettings });
            Assert.Equal(new[] { kept }, engine.CustomFilePathList);
        }

        [Fact]
        public void EmptyChoicesTakeTheirMessagePaths()
        {
            string[] saved = { NewFolder() };
            using (var dialogs = new Dialogs())
            {
                CheckedListBox list = CustomScanWithoutLocations();
                dialogs.Folder = saved[0];
                Click("cBtnGetInfo");

                // No folder chosen: nothing added, nothing said.
                dialogs.Folder = null;
                Click("cBtnGetInfo");
                Assert.Equal(saved, list.Items.Cast<string>());
                Assert.Empty(dialogs.Messages);

                // No location checked: neither removed nor saved.
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, false);
                Click("cBtnDefaults");
                Click("cBtnSaveMain");
                Assert.Equal(new[] { "strMyScannerRemoveExecGuid", "uaDeRmSdB5Cc" }, dialogs.Messages);
                Settings().GetCustomScanSettings();
                Assert.Equal(saved, cGlobal.oCustomScanOptions.CustomScanItems.Select(x => x.Key));

                // A custom scan of no area is not started.
                dialogs.Messages.Clear();
                foreach (string area in new[] { "chkRunInBackground", "chkStartup", "chkSystem", "chkDesktop", "chkStartMenu" })
                    if (Get<CheckBox>(area).Checked)
                        Click(area);
                Click("cBtnApplyMain");
                Assert.Equal(new[] { "GMLdp2ZJMW" }, dialogs.Messages);
                Assert.False(main.oScannerUI.UseCustomScanSettings);
            }
        }

        [Fact]
        public void AFolderInsideAScanLocationIsRefusedAsLocationAndAsExclusion()
        {
            string location = NewFolder(), inside = NewFolder(location);
            using (var dialogs = new Dialogs())
            {
                CheckedListBox list = CustomScanWithoutLocations();
                dialogs.Folder = location;
                Click("cBtnGetInfo");
                dialogs.Folder = inside;
                Click("cBtnGetInfo");
                Assert.Equal(new[] { location }, list.Items.Cast<string>());

                Click("cBtnExcRemove");
                Assert.Equal(new[] { "isdDPQfmIf" }, dialogs.Messages);
            }
        }

        /// <summary>The stand-in Task Scheduler's task of that name; null when there is none.</summary>
        private static Task StoredTask(string name)
        {
            using (var service = new TaskService())
                return service.GetTask(name);
        }

        private Trigger ListedSchedule()
        {
            cEnums.eScanType type = cEnums.eScanType.None;
            return screen.DisplayPresentSchedules(ref type);
        }

        [Fact]
        public void ScheduledScanIsSavedListedChangedAndRemoved()
        {
            DateTime time = DateTime.Today.AddHours(21).AddMinutes(30);
            using (var dialogs = new Dialogs())
            {
                Click("cTabSchedule");
                Click("rbEveryday");
                Click("cBtnSaveSchedule");
                Assert.IsType<DailyTrigger>(ListedSchedule());

                // A task whose action names the deep scan is listed as one.
                Task daily = StoredTask(cGlobal.GetScheduledScanTaskName());
                ((ExecAction)daily.Definition.Actions[0]).Arguments = "isolationscanui";
                using (var service = new TaskService())
                    service.RootFolder.RegisterTaskDefinition(daily.Name, daily.Definition);
                cEnums.eScanType type = cEnums.eScanType.None;
                screen.DisplayPresentSchedules(ref type);
                Assert.Equal(cEnums.eScanType.DeepScan, type);

                Click("rbEvery7Days");
                Click("chkStandby");
                Click("chkLogOff");
                Get<DateTimePicker>("dtpScheduleTime").Value = time;
                Click("cBtnSaveSchedule");

                Task task = StoredTask(cGlobal.GetScheduledScanTaskName());
                Assert.NotNull(task);
                ExecAction action = Assert.IsType<ExecAction>(Assert.Single(task.Definition.Actions));
                Assert.Equal(new[] { Application.ExecutablePath, "ESM" }, new[] { action.Path, action.Arguments });
                WeeklyTrigger weekly = Assert.IsType<WeeklyTrigger>(ListedSchedule());
                Assert.Equal(DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, weekly.DaysOfWeek);
                Assert.Equal(time.TimeOfDay, weekly.StartBoundary.TimeOfDay);
                Assert.Equal(task.NextRunTime, cGlobal.oRegistrySettings.PbScheduleTime);

                // The program started again shows the saved schedule, and its Disable removes it.
                using (var again = new frmMain())
                {
                    ucSettings shown = again.oSettingsUI;
                    Click(Get<Control>("cTabSchedule", shown));
                    Assert.True(Get<RadioButton>("rbEvery7Days", shown).Checked);
                    Assert.Equal(new[] { "chkStandby", "chkLogOff" }, new[] { "chkStandby", "chkReboot", "chkHibernate", "chkPowerOff", "chkLogOff", "chkExit", "chkLogoffUser" }.Where(day => Get<CheckBox>(day, shown).Checked));
                    Assert.Equal(time, Get<DateTimePicker>("dtpScheduleTime", shown).Value);
                    Click(Get<Control>("rbDisableSchedule", shown));
                    Click(Get<Control>("cBtnSaveSchedule", shown));
                }
                Assert.Null(StoredTask(cGlobal.GetScheduledScanTaskName()));
                Assert.Null(ListedSchedule());
                Assert.Equal(new[] { "MASTER_SECT_26_Unable", "MASTER_SECT_26_Unable", "MASTER_SECT_27_Scheduler", "MASTER_SECT_30_Scheduler" }, dialogs.Messages);
            }
        }

        [Fact]
        public void ScheduleInThePastOrWithoutDaysIsRefused()
        {
            using (var dialogs = new Dialogs())
            {
                Click("cTabSchedule");
                Click("rbMonthly");
                Get<DateTimePicker>("dtpScheduleTime").Value = DateTime.Today;
                Click("cBtnSaveSchedule");
                Click("rbEvery7Days");
                Click("cBtnSaveSchedule");
                Assert.Null(StoredTask(cGlobal.GetScheduledScanTaskName()));

                // Tomorrow at that earlier hour is taken.
                Click("rbMonthly");
                Get<DateTimePicker>("dtpScheduleTime").Value = Get<DateTimePicker>("dtpScheduleDate").Value = DateTime.Today.AddDays(1);
                Click("cBtnSaveSchedule");
                Assert.IsType<TimeTrigger>(ListedSchedule());
                Click("rbDisableSchedule");
                Click("cBtnSaveSchedule");
                Assert.Equal(new[] { "MASTER_SECT_29_Scheduling", "MASTER_SECT_28_Schedule", "MASTER_SECT_26_Unable", "MASTER_SECT_27_Scheduler", "MASTER_SECT_30_Scheduler" }, dialogs.Messages);
            }
        }

        [Fact]
        public void StartWithWindowsIsSavedAndReadBack()
        {
            using (var dialogs = new Dialogs())
            {
                // A daily scan is scheduled first: the start-up entry is another task.
                Click("cTabSchedule");
                Click("rbEveryday");
                Click("cBtnSaveSchedule");
                CheckBox box = Get<CheckBox>("chkDisableOnBattery");
                if (box.Checked)
                    Click(box);
                Click(box);
                Click("cBtnSaveSchedule");
                Assert.Equal(new[] { "MASTER_SECT_26_Unable", "UCS_SAVE_CHANGES_MESSAGE" }, dialogs.Messages);

                Settings().AutoLaunch = false;
                Settings().ShowGeneralSettings();
                Assert.True(Settings().AutoLaunch);
                Task task = StoredTask(cGlobal.StartupTaskName);
                Assert.IsType<LogonTrigger>(Assert.Single(task.Definition.Triggers));
                Assert.Equal(Application.ExecutablePath + " " + cGlobal.StartupScanArguments, Assert.Single(task.Definition.Actions).ToString());
                using (var again = new frmMain())
                {
                    Click(Get<Control>("cTabSchedule", again.oSettingsUI));
                    Assert.True(Get<CheckBox>("chkDisableOnBattery", again.oSettingsUI).Checked);
                }

                Click(box);
                Click("cBtnSaveSchedule");
                Settings().ShowGeneralSettings();
                Assert.False(Settings().AutoLaunch);
                Assert.Null(StoredTask(cGlobal.StartupTaskName));
                Assert.IsType<DailyTrigger>(ListedSchedule());
                Click("rbDisableSchedule");
                Click("cBtnSaveSchedule");
            }
        }

        [Fact]
        public void GeneralSettingsAreSavedWithTheLanguage()
        {
            bool update = Settings().AutoUpdate, compressed = Settings().ScanCompressedFile, exit = Settings().ExitOnClose;
            string languageKey = cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey;
            Registry.CurrentUser.DeleteSubKeyTree(languageKey, false);
            try
            {
                using (var dialogs = new Dialogs())
                {
                    Click("cTabGenSettings");
                    Click("chkCheckUpdatesOnStart");
                    Click("chkHighDpi");
                    Get<ComboBox>("cmbSkin").SelectedIndex = exit ? 0 : 1;
                    Click("cBtnApplyInterface");
                    Assert.Equal(new[] { "51043" }, dialogs.Messages);
                    Assert.Equal(!exit, cGlobal.Kdi8yZ0TvP);
                }
                Settings().ShowGeneralSettings();
                Assert.Equal(new[] { !update, !compressed, !exit }, new[] { Settings().AutoUpdate, Settings().ScanCompressedFile, Settings().ExitOnClose });
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(languageKey))
                    Assert.Equal(Settings().LanguageCode, key.GetValue(cGlobal.LanguageCodeValueName));
            }
            finally
            {
                Settings().SaveGeneralSettings(Settings().AutoScan, update, Settings().AutoLaunch, compressed, exit, Settings().LanguagePref, Settings().ProductMessages);
                Settings().ShowGeneralSettings();
            }
        }

        /// <summary>
        /// A proxy on a free local port that answers every request with "ok" and keeps the request
        /// line it was sent.
        /// </summary>
        private sealed class Proxy : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public string RequestLine;

            public Proxy()
            {
                listener.Start();
                listener.BeginAcceptTcpClient(result =>
                {
                    using (TcpClient client = listener.EndAcceptTcpClient(result))
                    using (var reader = new StreamReader(client.GetStream()))
                    {
                        RequestLine = reader.ReadLine();
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        client.GetStream().Write(answer, 0, answer.Length);
                    }
                }, null);
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            public void Dispose() => listener.Stop();
        }

        [Fact]
        public void ProxyIsSavedAndUsedByTheUpdater()
        {
            try
            {
                using (var proxy = new Proxy())
                using (var dialogs = new Dialogs())
                {
                    Click("cTabUpdateSettings");
                    Click("rbNotifyOnly");
                    Get<TextBox>("txtProxyServer").Text = "127.0.0.1";
                    Get<TextBox>("txtProxyPort").Text = proxy.Port.ToString();
                    Click("cBtnApplyUpdates");
                    Assert.Equal(new[] { "SR_18129" }, dialogs.Messages);

                    Settings().GetInternetSettings();
                    Assert.Equal(new object[] { true, "127.0.0.1", proxy.Port }, new object[] { Settings().UseProxy, Settings().IPAddress, Settings().Port });
                    using (var response = new cUpdator().GetResponseNoCache(new Uri("http://updates.invalid/check"), 5000))
                    using (var reader = new StreamReader(response.GetResponseStream()))
                        Assert.Equal("ok", reader.ReadToEnd());
                    Assert.Equal("GET http://updates.invalid/check HTTP/1.1", proxy.RequestLine);
                }
                // The update's download goes through the proxy too.
                using (var proxy = new Proxy())
                {
                    Settings().SetInternetSettings(true, false, "127.0.0.1", proxy.Port, false, string.Empty, string.Empty);
                    string file = Path.Combine(Path.GetTempPath(), "security-proxy-download");
                    File.Delete(file);
                    var download = typeof(cUpdator).GetMethod("DownloadFileE_1", BindingFlags.Instance | BindingFlags.NonPublic);
                    Assert.Equal(cEnums.eDownloadStatus.DownloadSucessFull, download.Invoke(new cUpdator(), new object[] { "http://updates.invalid/file", file, 0, "file", new cUpdateDetails() }));
                    Assert.Equal("ok", File.ReadAllText(file));
                }
            }
            finally
            {
                Settings().SetInternetSettings(false, true, string.Empty, 0, false, string.Empty, string.Empty);
            }
        }

        [Fact]
        public void InvalidProxyEntriesAreRefused()
        {
            using (var dialogs = new Dialogs())
            {
                Click("rbNotifyOnly");
                Get<TextBox>("txtProxyServer").Text = "10..0.1";
                Click("cBtnApplyUpdates");
                Get<TextBox>("txtProxyServer").Text = "10.0.0.1";
                Get<TextBox>("txtProxyPort").Text = "port";
                Click("cBtnApplyUpdates");
                Assert.Equal(new[] { "SR_18127", "SR_Provide_Valid_Port_Num" }, dialogs.Messages);
            }
            Settings().GetInternetSettings();
            Assert.False(Settings().UseProxy);
        }

        private static cScanSettings Settings() => cGlobal.oScanSettings;
    }
}
