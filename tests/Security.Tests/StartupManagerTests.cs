using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ASP;
using ASP.UserControls;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.StartupManager;
using Xunit;
using Action = System.Action;
using Timer = System.Windows.Forms.Timer;

namespace Security.Tests
{
    /// <summary>
    /// The startup manager as the main window holds it (frmMain > ucShields > tab page), driven
    /// through its own handlers: the Refresh link, the grid's button and info cells, Remove and
    /// Add New. The entries are the test's own, in the test host's Mono registry, a startup folder
    /// that User Shell Folders names (Mono has no shell folder for it) and the task stand-in.
    /// </summary>
    [Collection("engine")]
    public class StartupManagerTests : IDisposable
    {
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        private const string RunOnceKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
        private const string ShellFoldersKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
        private static readonly string BackupKey = cSMGlobal.sRegistryPath.Replace('/', '\\');
        private static readonly string BackupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cSMGlobal.sBackupsStartupFilesPath);
        private static readonly string Definitions = Path.Combine(Path.GetDirectoryName(typeof(StartupManagerTests).Assembly.Location), "definitions");

        private readonly frmMain main;
        private readonly ucStartupManager ui;
        private readonly DataGridView grid;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "security-startup-" + Guid.NewGuid().ToString("N"));
        private readonly string startup;
        private bool refreshed;

        public StartupManagerTests()
        {
            TestConfig.Use();
            startup = Directory.CreateDirectory(Path.Combine(folder, "Startup")).FullName;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ShellFoldersKey))
                key.SetValue("Startup", startup);
            main = new frmMain();
            ui = main.oStartupManagerUI;
            grid = Field<DataGridView>(ui, "dataGSortPrograms");
            Field<BackgroundWorker>(ui, "backgroundWrkr").RunWorkerCompleted += delegate { refreshed = true; };
        }

        public void Dispose()
        {
            main.Dispose();
            foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                hive.DeleteSubKeyTree(BackupKey, false);
                foreach (string path in new[] { RunKey, RunOnceKey })
                    using (RegistryKey key = hive.OpenSubKey(path, true))
                        foreach (string name in key?.GetValueNames().Where(n => n.StartsWith("SmTest")) ?? new string[0])
                            key.DeleteValue(name);
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ShellFoldersKey, true))
                key.DeleteValue("Startup");
            using (var service = new TaskService())
                service.RootFolder.DeleteTask("SmTestTask");
            Directory.Delete(folder, true);
            if (Directory.Exists(BackupFolder))
                Directory.Delete(BackupFolder, true);
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private void Handler(string name, params object[] args) => typeof(ucStartupManager).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, args);

        private string NewFile(string name, string text = "a program")
        {
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        private static void SetValue(RegistryKey hive, string path, string name, string command)
        {
            using (RegistryKey key = hive.CreateSubKey(path))
                key.SetValue(name, command);
        }

        private static object GetValue(RegistryKey hive, string path, string name)
        {
            using (RegistryKey key = hive.OpenSubKey(path))
                return key?.GetValue(name);
        }

        /// <summary>
        /// Waits, pumping the window messages, until the refresh that is running has filled the grid.
        /// </summary>
        private void WaitForRefresh()
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!refreshed && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(refreshed, "the list was not refreshed");
            refreshed = false;
        }

        private void Refresh()
        {
            Handler("lnkRefresh_LinkClicked", Field<LinkLabel>(ui, "lnkRefresh"), null);
            WaitForRefresh();
        }

        private DataGridViewRow Row(string item) => grid.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => (string)r.Cells["ItemName"].Value == item);

        /// <summary>
        /// The entry's state as its row shows it: the button cell is enabled for an entry in effect.
        /// </summary>
        private bool? Enabled(string item) => Row(item) == null ? (bool?)null : ((DataGridViewStartupButtonCell)Row(item).Cells["Button"]).Enabled;

        /// <summary>
        /// Runs act while a timer deals with the modal windows it opens: each tick the innermost
        /// unanswered one goes to the next step, which returns true when it has taken it.
        /// </summary>
        private static void WithDialogs(Action act, params Func<Form, bool>[] steps)
        {
            var queue = new Queue<Func<Form, bool>>(steps);
            DateTime end = DateTime.Now.AddSeconds(30);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && f.DialogResult == DialogResult.None);
                    if (top != null && queue.Count > 0 && queue.Peek()(top))
                        queue.Dequeue();
                    else if (top != null && (queue.Count == 0 || DateTime.Now > end))
                        top.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                act();
            }
            Assert.Empty(queue);
        }

        private static IEnumerable<string> Labels(Control control) => control.Controls.Cast<Control>().SelectMany(c => (c is Label ? new[] { c.Text } : new string[0]).Concat(Labels(c)));

        /// <summary>
        /// A step that answers a message box (MessageBoxEx's plain Form), keeping its texts.
        /// </summary>
        private static Func<Form, bool> Answer(DialogResult result, List<string> texts = null) => f =>
        {
            if (f.GetType() != typeof(Form))
                return false;
            texts?.AddRange(Labels(f));
            f.DialogResult = result;
            return true;
        };

        private static Func<Form, bool> On<T>(Action<T> act) where T : Form => f =>
        {
            if (!(f is T))
                return false;
            act((T)f);
            return true;
        };

        /// <summary>
        /// Clicks the middle of the row's Enable/Disable button, answers Yes and waits for the refresh.
        /// </summary>
        private void ClickButton(string item)
        {
            DataGridViewRow row = Row(item);
            var cell = (DataGridViewStartupButtonCell)row.Cells["Button"];
            var args = new DataGridViewCellMouseEventArgs(cell.ColumnIndex, row.Index, cell.XPos + cell.Width / 2, cell.YPos + cell.Height / 2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            WithDialogs(() => Handler("dataGSortPrograms_CellMouseClick", grid, args), Answer(DialogResult.Yes));
            WaitForRefresh();
        }

        [Fact]
        public void RefreshListsTheRunEntriesStartupFilesAndLogonTasksWithTheirState()
        {
            string program = NewFile("program.exe");
            SetValue(Registry.CurrentUser, RunKey, "SmTestUser", "\"" + program + "\" /min");
            SetValue(Registry.LocalMachine, RunKey, "SmTestMachine", Path.Combine(folder, "missing.exe"));
            SetValue(Registry.CurrentUser, BackupKey + @"\" + RunKey, "SmTestOff", program);
            File.WriteAllText(Path.Combine(startup, "SmTestFolder.sh"), "#!/bin/sh");
            using (var service = new TaskService())
            {
                TaskDefinition task = service.NewTask();
                task.Triggers.Add(new LogonTrigger());
                task.Actions.Add(new ExecAction(program, "-t", null));
                service.RootFolder.RegisterTaskDefinition("SmTestTask", task);
            }

            Refresh();

            Assert.Equal(new bool?[] { true, true, false, true, true }, new[] { "SmTestUser", "SmTestMachine", "SmTestOff", "SmTestFolder", "SmTestTask" }.Select(Enabled));
            Assert.Equal(new object[] { "\"" + program + "\" /min", cSMGlobal.eScheduleLocation.Registry, "2", "False" },
                new[] { "Command", "Location", "RegistryHive", "InvalidPath" }.Select(c => Row("SmTestUser").Cells[c].Value));
            Assert.Equal(new object[] { "1", "True" }, new[] { "RegistryHive", "InvalidPath" }.Select(c => Row("SmTestMachine").Cells[c].Value));
            Assert.Equal(new object[] { Path.Combine(startup, "SmTestFolder.sh"), cSMGlobal.eScheduleLocation.Path }, new[] { "Command", "Location" }.Select(c => Row("SmTestFolder").Cells[c].Value));
            Assert.Equal(cSMGlobal.eScheduleLocation.TaskScheduler, Row("SmTestTask").Cells["Location"].Value);
        }

        [Fact]
        public void DisableMovesRunValuesAndStartupFilesToTheirBackupAndEnableBringsThemBack()
        {
            string command = "\"" + NewFile("program.exe") + "\" /min";
            SetValue(Registry.CurrentUser, RunKey, "SmTestUser", command);
            string file = Path.Combine(startup, "SmTestFolder.sh");
            string backup = Path.Combine(BackupFolder, "CurrentUser", "SmTestFolder.sh");
            File.WriteAllText(file, "#!/bin/sh");
            Refresh();

            ClickButton("SmTestUser");
            ClickButton("SmTestFolder");
            Assert.Null(GetValue(Registry.CurrentUser, RunKey, "SmTestUser"));
            Assert.Equal(command, GetValue(Registry.CurrentUser, BackupKey + @"\" + RunKey, "SmTestUser"));
            Assert.Equal(new[] { false, true }, new[] { file, backup }.Select(File.Exists));
            Assert.Equal(new bool?[] { false, false }, new[] { Enabled("SmTestUser"), Enabled("SmTestFolder") });

            ClickButton("SmTestUser");
            ClickButton("SmTestFolder");
            Assert.Equal(command, GetValue(Registry.CurrentUser, RunKey, "SmTestUser"));
            Assert.Null(GetValue(Registry.CurrentUser, BackupKey + @"\" + RunKey, "SmTestUser"));
            Assert.Equal(new[] { true, false }, new[] { file, backup }.Select(File.Exists));
            Assert.Equal(new bool?[] { true, true }, new[] { Enabled("SmTestUser"), Enabled("SmTestFolder") });
        }

        [Fact]
        public void RemoveDeletesTheSelectedEntry()
        {
            SetValue(Registry.CurrentUser, RunKey, "SmTestGone", NewFile("gone.exe"));
            SetValue(Registry.CurrentUser, RunKey, "SmTestKept", NewFile("kept.exe"));
            Refresh();
            grid.CurrentCell = Row("SmTestGone").Cells[0];

            WithDialogs(() => Handler("cbRemove_Click", null, EventArgs.Empty), Answer(DialogResult.Yes));

            Assert.Null(GetValue(Registry.CurrentUser, RunKey, "SmTestGone"));
            Assert.Null(Row("SmTestGone"));
            Assert.NotNull(GetValue(Registry.CurrentUser, RunKey, "SmTestKept"));
            Assert.NotNull(Row("SmTestKept"));
        }

        [Fact]
        public void AddPutsTheProgramWhereTheDialogSaysAndAsksForAMissingName()
        {
            string program = NewFile("added.exe");
            var message = new List<string>();
            Action<frmAddStartupProgram> add = f => f.BeginInvoke(new Action(Field<Button>(f, "btnAdd").PerformClick));

            // Add with empty fields gets the message and the dialog stays; then all users, next
            // startup only.
            WithDialogs(() => Handler("cbNewProgram_Click", null, EventArgs.Empty),
                On(add),
                Answer(DialogResult.OK, message),
                On<frmAddStartupProgram>(f =>
                {
                    Field<TextBox>(f, "txtName").Text = "SmTestAdded";
                    Field<TextBox>(f, "txtPath").Text = program;
                    Field<TextBox>(f, "txtArguments").Text = "-x";
                    Field<ComboBox>(f, "cmbUser").SelectedIndex = (int)cSMGlobal.eUserType.AllUsers;
                    Field<ComboBox>(f, "cmbStartType").SelectedIndex = (int)cSMGlobal.eStartType.RunOnce;
                    add(f);
                }));
            WaitForRefresh();

            Assert.Contains("Please enter the name and the program to start.", message);
            Assert.Equal("\"" + program + "\" -x", GetValue(Registry.LocalMachine, RunOnceKey, "SmTestAdded"));
            Assert.Null(GetValue(Registry.CurrentUser, RunKey, "SmTestAdded"));
            Assert.True(Enabled("SmTestAdded"));
        }

        [Fact]
        public void InfoShowsTheEntrysFileDetails()
        {
            string program = NewFile("details.exe", new string('x', 1234));
            SetValue(Registry.CurrentUser, RunKey, "SmTestDetails", "\"" + program + "\"");
            Refresh();
            List<string> shown = null;

            WithDialogs(() => Handler("dataGSortPrograms_CellContentClick", grid, new DataGridViewCellEventArgs(1, Row("SmTestDetails").Index)),
                On<frmStartupViewDetails>(f =>
                {
                    shown = Labels(f).ToList();
                    f.DialogResult = DialogResult.OK;
                }));

            // Caption and value pairs, in order.
            var details = Enumerable.Range(0, shown.Count / 2).ToDictionary(i => shown[2 * i], i => shown[2 * i + 1]);
            Assert.Equal("SmTestDetails", details["Name"]);
            Assert.Equal(program, details["File path"]);
            Assert.Equal(string.Format("{0:N0} bytes", 1234), details["Size"]);
            Assert.Equal(File.GetLastWriteTime(program).ToString(), details["Modified"]);
        }

        [Fact]
        public void ScanFlagsTheEntryWhoseFileIsThePlantedThreat()
        {
            File.Copy(Path.Combine(Definitions, "TS.archive"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive"), true);
            Assert.True(new cScanEngine().ExtractDatabase());
            string threat = Path.Combine(folder, "threat.exe");
            File.Copy(Path.Combine(Definitions, "securitytest-md5.bin"), threat);
            SetValue(Registry.CurrentUser, RunKey, "SmTestThreat", "\"" + threat + "\" /q");
            SetValue(Registry.CurrentUser, RunKey, "SmTestClean", NewFile("clean.exe"));

            Refresh();

            // Infected shows in dark red, clean in green.
            Assert.Equal(Color.FromArgb(131, 7, 7), Row("SmTestThreat").Cells["Infected"].Style.ForeColor);
            Assert.Equal(Color.FromArgb(0, 120, 20), Row("SmTestClean").Cells["Infected"].Style.ForeColor);
            var listed = Field<List<cSMGlobal.STARTUP_PROGRAM>>(ui, "m_lstStartupItems").Single(p => p.Item == "SmTestThreat");
            Assert.Equal(new object[] { cSMGlobal.eScanStatus.Infected, new ScanEngine.Utils.CUtils().EncryptString("Test.SecurityTest.Md5File") }, new object[] { listed.IsInfected, listed.InfectionName });
            // Its details name the threat in plain text.
            Assert.Contains(Labels(new frmStartupViewDetails(listed, null)), l => l.EndsWith("(Test.SecurityTest.Md5File)"));
        }
    }
}
