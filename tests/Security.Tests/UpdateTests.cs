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
using ASP.UserControls;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Updator;
using ScanEngine.Utils;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The stand-in update server (stubs/update-server/start.sh) on 127.0.0.1:8765, the address the
    /// program's App.config names; started by the tests that need it and stopped after the class.
    /// </summary>
    public sealed class UpdateServer : IDisposable
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UpdateServer).Assembly.Location), "../../../../.."));
        private Process server;

        public void Start()
        {
            if (server != null)
                return;
            server = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "stubs/update-server/start.sh") + "\" /tmp/security-tests/update-server") { UseShellExecute = false });
            for (int i = 0; i < 100 && !Listening(); i++)
                Thread.Sleep(100);
            Assert.True(Listening(), "the stand-in update server did not start");
        }

        public void Stop()
        {
            if (server == null)
                return;
            server.Kill();
            server.WaitForExit();
            server = null;
        }

        public void Dispose() => Stop();

        private static bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", 8765)) return true; }
            catch (SocketException) { return false; }
        }
    }

    /// <summary>
    /// The definitions update run by the settings screen of a frmMain: its download-now button
    /// (cBtnDownloadUpdateNow_Click → bgwUpdate → UpdateSignatures: CheckForUpdate, then
    /// StartDownloadUpdates, which downloads and installs, ending in ucSettings'
    /// oUpdator_OnCompleteCallBack) and its stop button (cBtnUpdateStop_Click, answered Yes).
    /// </summary>
    [Collection("engine")]
    public class UpdateTests : IClassFixture<UpdateServer>, IDisposable
    {
        private static readonly string TestOutput = Path.GetDirectoryName(typeof(UpdateTests).Assembly.Location);
        private const string NewThreat = "/tmp/security-test-threats/filepath-threat-2.txt";
        private readonly UpdateServer server;
        private readonly List<string> events = new List<string>();

        public UpdateTests(UpdateServer server)
        {
            this.server = server;
            TestConfig.Use();
            // The old definitions (version 1) installed, as at the program's first start.
            PutDefinitionsArchive();
            Assert.True(new cScanEngine().ExtractDatabase());
            // No update downloaded yet: a download found whole is not fetched again.
            foreach (string file in Directory.GetFiles(new CUtils().GetUpdatePath()))
                File.Delete(file);
            Directory.CreateDirectory(Path.GetDirectoryName(NewThreat));
            File.WriteAllText(NewThreat, "threat known to the definitions of version 2 only");
        }

        /// <summary>The old definitions back, for the tests after these.</summary>
        public void Dispose()
        {
            File.Delete(NewThreat);
            PutDefinitionsArchive();
            new cScanEngine().ExtractDatabase();
        }

        /// <summary>The definitions archive of version 1 where ExtractDatabase unpacks it from.</summary>
        private static void PutDefinitionsArchive()
        {
            File.Copy(Path.Combine(TestOutput, "definitions", "TS.archive"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive"), true);
        }

        /// <summary>The cUpdator (a new one by default) with a handler recording each event.</summary>
        private cUpdator NewUpdator(cUpdator updator = null)
        {
            updator = updator ?? new cUpdator();
            updator.oShowUpdateFinishedEvent += (message, newLine, success) => events.Add("finished " + success + " " + message);
            updator.oShowUpdateInitializedEvent += (message, newLine) => events.Add("initialized");
            updator.oShowUpdateProgress += progress => events.Add("progress " + progress.ProgressPercentage);
            updator.oShowUpdateTotalInitializedEvent += (progress, newLine) => events.Add("total initialized");
            updator.oShowUpdateTotalProgress += progress => events.Add("total progress");
            updator.oShowUpdateInstallEvent += (message, newLine) => events.Add("install");
            return updator;
        }

        /// <summary>
        /// A custom scan of the new threat's folder, as ucScanner.StartScan runs it: with the
        /// definitions archive put in place first, or with the definitions installed.
        /// </summary>
        private static List<cFoundItems> ScanNewThreatFolder(bool fromArchive)
        {
            if (fromArchive)
                PutDefinitionsArchive();
            var found = new List<cFoundItems>();
            string[] folders = { Path.GetDirectoryName(NewThreat) };
            Assert.True(new CUtils().ValidatePath(ref folders));
            var engine = new cScanEngine { ScanType = cEnums.eScanType.CustomScan, AllowScanFileSystem = true, AllowScanRegistry = false, AllowScanMemory = false, AllowScanCookies = false, AllowScanWindowsSettings = false, CustomFilePathList = folders };
            engine.oFileFoundEventArgs += (int n, ref cFoundItems item, ulong key) => found.Add(item);
            Assert.True(engine.ExtractDatabase());
            Assert.True(engine.LoadPrerequisites());
            Assert.True(engine.InitializeScan());
            engine.LoadResults();
            return found;
        }

        private static T Get<T>(ucSettings screen, string name) =>
            (T)typeof(ucSettings).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);

        /// <summary>
        /// A click on the screen's button (its OnClick, as SettingsScreenTests does), then the
        /// window's messages pumped until the update worker has ended, modal questions answered Yes.
        /// </summary>
        private static void ClickAndWait(ucSettings screen, string button, Func<bool> busy)
        {
            using (var answer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
                answer.Start();
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(screen, button), new object[] { EventArgs.Empty });
                var clock = Stopwatch.StartNew();
                while (busy() && clock.ElapsedMilliseconds < 20000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>The main window, its automatic update timer off.</summary>
        private static frmMain NewMain()
        {
            var main = new frmMain();
            main.EABXbLVJZT.Enabled = false;
            return main;
        }

        [Fact]
        public void DownloadNowInstallsNewerDefinitionsThatTheNextScanUses()
        {
            Assert.DoesNotContain(NewThreat, ScanNewThreatFolder(true).Select(f => f.Value_1));
            server.Start();
            Assert.Equal(1u, cGlobal.DATABASE_VERSION);
            using (frmMain main = NewMain())
            {
                ucSettings screen = main.oSettingsUI;
                NewUpdator(screen.oUpdator);
                BackgroundWorker worker = Get<BackgroundWorker>(screen, "bgwUpdate");
                ClickAndWait(screen, "cBtnDownloadUpdateNow", () => worker.IsBusy);

                Assert.Equal(2u, cGlobal.DATABASE_VERSION);
                Assert.Equal("initialized", events.First());
                Assert.Contains("progress 100", events);
                Assert.Contains("install", events);
                Assert.Equal("finished True " + cResourceManager.LoadString("strFileUpdate_DownloadSuccessMsg"), events.Last());
                // Set last by ucSettings' completion handler (oUpdator_OnCompleteCallBack).
                Assert.True(screen.ShowUpateMSG);
                Assert.Null(screen.oUpdator.oUpdateProgressClass);
            }
            Assert.Contains(NewThreat, ScanNewThreatFolder(false).Select(f => f.Value_1));
        }

        [Fact]
        public void WithNoServerTheCheckFailsAndTheOldDefinitionsStay()
        {
            server.Stop();
            int wait = cGlobal.RetryWaitMilliseconds;
            cGlobal.RetryWaitMilliseconds = 0;
            try
            {
                cUpdator updator = NewUpdator();
                Assert.Equal(cEnums.eUpdateStatus.ConnectionError, updator.CheckForUpdate());
            }
            finally { cGlobal.RetryWaitMilliseconds = wait; }

            Assert.Equal(new[] { "initialized", "finished False " + cResourceManager.LoadString("strFileUpdate_CheckingForUpdateError") }, events);
            Assert.Equal(1u, new cUpdator().CurrentUpdateVersion);
        }

        [Fact]
        public void StopEndsARunningDownload()
        {
            server.Start();
            using (frmMain main = NewMain())
            {
                ucSettings screen = main.oSettingsUI;
                NewUpdator(screen.oUpdator);
                BackgroundWorker worker = Get<BackgroundWorker>(screen, "bgwUpdate");
                // The download holds at its first total progress until the stop button has been
                // clicked (on this thread, as the user would) and its question answered Yes.
                var running = new ManualResetEventSlim();
                var stopped = new ManualResetEventSlim();
                screen.oUpdator.oShowUpdateTotalProgress += progress => { if (!stopped.IsSet) { running.Set(); stopped.Wait(20000); } };
                ClickAndWait(screen, "cBtnDownloadUpdateNow", () =>
                {
                    if (running.IsSet && !stopped.IsSet)
                    {
                        ClickAndWait(screen, "cBtnUpdateStop", () => false);
                        stopped.Set();
                    }
                    return worker.IsBusy;
                });

                Assert.True(screen.oUpdator.Stop);
                Assert.Equal("finished False " + cResourceManager.LoadString("strFileUpdate_DownloadAbortedMsg"), events.Last());
                Assert.DoesNotContain("install", events);
                Assert.True(screen.ShowUpateMSG);
            }
            Assert.Equal(1u, new cUpdator().CurrentUpdateVersion);
        }
    }
}
