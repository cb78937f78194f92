using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ASP.UserControls;
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.RegistryUtils;
using ScanEngine.Utils;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The scan engine driven through its own calls, as ucScanner.StartScan and frmMain's clean
    /// and ucQuarantine do, against the test threats that build_ts_archive.py plants in the
    /// definitions (the test project builds them into definitions/ beside this assembly).
    /// </summary>
    [Collection("engine")]
    public class EngineTests : IDisposable
    {
        private static readonly string Definitions = Path.Combine(Path.GetDirectoryName(typeof(EngineTests).Assembly.Location), "definitions");
        private static readonly string FilePathThreat = Path.Combine(Path.GetTempPath(), "security-test-threats", "filepath-threat.txt");
        private const string RegistryThreat = "securitytestthreat";

        private static readonly CUtils Utils = new CUtils();
        private readonly List<string> folders = new List<string>();
        private readonly List<KeyValuePair<int, cFoundItems>> files = new List<KeyValuePair<int, cFoundItems>>();
        private readonly List<KeyValuePair<int, cFoundItems>> keys = new List<KeyValuePair<int, cFoundItems>>();

        public EngineTests()
        {
            TestConfig.Use();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryThreat, false);
            File.Delete(FilePathThreat);
            folders.ForEach(f => Directory.Delete(f, true));
        }

        private string NewFolder(string parent = null)
        {
            string folder = Path.Combine(parent ?? Path.GetTempPath(), "Security-Engine-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (parent == null)
                folders.Add(folder);
            return folder;
        }

        private static string PlantMd5Threat(string folder)
        {
            string file = Path.Combine(folder, "securitytest-md5.bin");
            File.Copy(Path.Combine(Definitions, "securitytest-md5.bin"), file);
            return file;
        }

        private static string Name(string spyware) => Utils.EncryptString(spyware);

        /// <summary>
        /// A custom scan of the folders (files and registry) as ucScanner.InitializeScanParams sets
        /// it up and StartScan runs it: the definitions archive is put where ExtractDatabase looks
        /// (the program folder, here the test host's), then ExtractDatabase, LoadPrerequisites,
        /// InitializeScan, and the results are loaded as frmMain's ScanResultsWorker does.
        /// beforeScan runs between LoadPrerequisites and InitializeScan.
        /// </summary>
        private cScanEngine Scan(string[] paths, Action<cScanEngine> beforeScan = null)
        {
            var engine = new cScanEngine
            {
                ScanType = cEnums.eScanType.CustomScan,
                AllowScanFileSystem = true,
                AllowScanRegistry = true,
                AllowScanMemory = false,
                AllowScanCookies = false,
                AllowScanWindowsSettings = false,
            };
            Assert.True(Utils.ValidatePath(ref paths));
            engine.CustomFilePathList = paths;
            engine.oFileFoundEventArgs += (int n, ref cFoundItems item, ulong key) => files.Add(new KeyValuePair<int, cFoundItems>(n, item));
            engine.oRegistryFoundEventArgs += (int n, ref cFoundItems item, string key) => keys.Add(new KeyValuePair<int, cFoundItems>(n, item));

            File.Copy(Path.Combine(Definitions, "TS.archive"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive"), true);
            Assert.True(engine.ExtractDatabase());
            Assert.True(engine.LoadPrerequisites());
            beforeScan?.Invoke(engine);
            Assert.True(engine.InitializeScan());
            engine.LoadResults();
            return engine;
        }

        private static DataRow[] QuarantineRows(cScanEngine engine, string restoreLocation)
        {
            return engine.GetGroupedQuarantineList().Tables[0].Rows.Cast<DataRow>()
                .Where(r => Utils.EncryptString(r["QItemRestoreLocation"].ToString()) == restoreLocation).ToArray();
        }

        [Fact]
        public void CustomScanReportsThePlantedThreatsButNotACleanFile()
        {
            string folder = NewFolder();
            string md5Threat = PlantMd5Threat(folder);
            File.WriteAllText(Path.Combine(folder, "clean.txt"), "nothing to see");
            Directory.CreateDirectory(Path.GetDirectoryName(FilePathThreat));
            File.WriteAllText(FilePathThreat, "a threat by its path");
            Registry.CurrentUser.CreateSubKey(RegistryThreat).Close();

            cScanEngine engine = Scan(new[] { folder, Path.GetDirectoryName(FilePathThreat) });

            Assert.Equal(new[] { 1, 2 }, files.Select(f => f.Key));
            cFoundItems byMd5 = files[0].Value, byPath = files[1].Value;
            Assert.Equal(new object[] { md5Threat, cEnums.eScanArea.FileSystem, cEnums.eDbType.Md5, 1, Name("Test.SecurityTest.Md5File"), 2 },
                new object[] { byMd5.Value_1, byMd5.FoundArea, byMd5.FoundType, byMd5.SpywareId, byMd5.SpywareName, byMd5.ThreatLevel });
            Assert.Equal(new object[] { FilePathThreat, cEnums.eScanArea.FileSystem, cEnums.eDbType.FilePaths, 2, Name("Test.SecurityTest.FilePath"), 2 },
                new object[] { byPath.Value_1, byPath.FoundArea, byPath.FoundType, byPath.SpywareId, byPath.SpywareName, byPath.ThreatLevel });

            cFoundItems key = Assert.Single(keys).Value;
            Assert.Equal(new object[] { "hkey_current_user", RegistryThreat, cEnums.eScanArea.Registry, 3, Name("Test.SecurityTest.RegistryKey") },
                new object[] { key.Value_1, key.Value_2, key.FoundArea, key.SpywareId, key.SpywareName });

            // The final list holds the three items under their spyware names, and nothing else.
            Assert.Equal(3, engine.TotalItemsFound);
            Assert.Equal(new[] { byMd5, byPath, key }.OrderBy(i => i.SpywareName), engine.DFinalResultList.OrderBy(e => e.Key).Select(e => Assert.Single(e.Value)));

            // The result screen names them in plain text (the Windows settings entry's name is
            // plain already) and a key by its hive and path.
            var screen = new ucResultScreen();
            screen.LoadResults(new List<cFoundItems> { key, new cFoundItems { FoundArea = cEnums.eScanArea.WindowsSettings, SpywareName = cRegistrySections.MalwareName_For_WindowsSettings } });
            ListViewItem[] rows = screen.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().ToArray();
            Assert.Equal(new[] { "Test.SecurityTest.RegistryKey", @"hkey_current_user\" + RegistryThreat, "Windows Settings" }, new[] { rows[0].Text, rows[0].SubItems[2].Text, rows[1].Text });
        }

        [Fact]
        public void CleaningQuarantinesTheFileAndDeletingFromQuarantineRemovesItForGood()
        {
            string md5Threat = PlantMd5Threat(NewFolder());
            cScanEngine engine = Scan(new[] { Path.GetDirectoryName(md5Threat) });
            cFoundItems item = Assert.Single(files).Value;

            // frmMain's clean: the shown result is quarantined by RemoveSpywares.
            cGlobal.dFinalResultList = engine.DFinalResultList;
            cGlobal.bQuarantine = true;
            engine.RemoveSpywares(false);

            Assert.False(File.Exists(md5Threat));
            Assert.Equal(cEnums.eActionType.Quarantine, item.ActionPerformed);
            // ucQuarantine lists it under the item's spyware name, and acts on that name.
            DataRow row = Assert.Single(QuarantineRows(engine, md5Threat));
            string name = row["SpywareName"].ToString();
            Assert.Equal(item.SpywareName, name);
            Assert.Equal("Md5", Utils.EncryptString(row["QItemDBType"].ToString()));

            // Deleted from the quarantine, it is no longer listed and a restore brings nothing back.
            engine.QuarantineDeleteSpyware(name);
            Assert.Empty(QuarantineRows(engine, md5Threat));
            engine.QuarantineRestoreSpyware(name);
            Assert.False(File.Exists(md5Threat));

            // A new scan of the folder, clean now, lists nothing.
            Assert.Empty(Scan(new[] { Path.GetDirectoryName(md5Threat) }).DFinalResultList);
        }

        [Fact]
        public void ThreatInAnIgnoredFolderIsNotReported()
        {
            string folder = NewFolder();
            string reported = PlantMd5Threat(NewFolder(folder));
            string ignored = NewFolder(folder);
            PlantMd5Threat(ignored);

            // The folder ignore list as LoadPrerequisites loads it from the ignore list database
            // (lower case, sorted); adding to that database rests on hidden SQL text.
            Scan(new[] { folder }, engine => engine.IgnoreDirectoryListfromDB = new List<string> { ignored.ToLower() });

            Assert.Equal(new[] { reported }, files.Select(f => f.Value.Value_1));
        }

        [Fact]
        public void QuarantineWritesRegistryValuesInRegFileSyntax()
        {
            var quarantine = new cQuarantineSpyware();

            Assert.Equal("\"v\"=hex:01,AB", quarantine.GetRegistryValueString("v", new byte[] { 0x01, 0xAB }, RegistryValueKind.Binary));
            Assert.Equal("\"v\"=hex(2):41,00,00,00", quarantine.GetRegistryValueString("v", "A", RegistryValueKind.ExpandString));
        }
    }
}
