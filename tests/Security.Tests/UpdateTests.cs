using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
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
    /// The definitions update as ucSettings' download-now button runs it (cBtnDownloadUpdateNow_Click
    /// → UpdateSignatures: CheckForUpdate, then StartDownloadUpdates, which downloads and installs),
    /// with the cUpdator events ucSettings subscribes to, and its stop button (Stop).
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

        /// <summary>A cUpdator with ucSettings' handlers, each recording its event.</summary>
        private cUpdator NewUpdator()
        {
            var updator = new cUpdator();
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

        [Fact]
        public void DownloadNowInstallsNewerDefinitionsThatTheNextScanUses()
        {
            Assert.DoesNotContain(NewThreat, ScanNewThreatFolder(true).Select(f => f.Value_1));
            server.Start();
            cUpdator updator = NewUpdator();
            Assert.Equal(1u, cGlobal.DATABASE_VERSION);

            updator.Stop = false;
            Assert.Equal(cEnums.eUpdateStatus.NewUpdateAvailable, updator.CheckForUpdate());
            Assert.True(updator.StartDownloadUpdates());

            Assert.Equal(2u, cGlobal.DATABASE_VERSION);
            Assert.Equal("initialized", events.First());
            Assert.Contains("progress 100", events);
            Assert.Contains("total progress", events);
            Assert.Contains("install", events);
            Assert.Equal("finished True " + cResourceManager.LoadString("strFileUpdate_DownloadSuccessMsg"), events.Last());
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
            cUpdator updator = NewUpdator();
            // The stop button, answered yes (ucSettings.cBtnUpdateStop_Click), while the download runs.
            updator.oShowUpdateTotalProgress += progress => { updator.Pause = true; updator.Stop = true; updator.Pause = false; };
            updator.Stop = false;
            Assert.Equal(cEnums.eUpdateStatus.NewUpdateAvailable, updator.CheckForUpdate());
            Assert.False(updator.StartDownloadUpdates());

            Assert.Equal("finished False " + cResourceManager.LoadString("strFileUpdate_DownloadAbortedMsg"), events.Last());
            Assert.DoesNotContain("install", events);
            Assert.Equal(1u, new cUpdator().CurrentUpdateVersion);
        }
    }
}
