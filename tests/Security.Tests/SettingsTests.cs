using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using Xunit;

namespace Security.Tests
{
    [Collection("engine")]
    public class SettingsTests
    {
        private static cScanSettings Settings => cGlobal.oScanSettings;

        private static string LanguageKey => cGlobal.GetRegistryBasePath() + cGlobal.LanguageRegistrySubKey;

        private static cScanParams Scan(cEnums.eScanType type, params string[] folders)
        {
            var options = new cScanParams { ScanType = type, ScanRegistry = false, ScanMemory = false };
            options.CustomScanItems.AddRange(folders.Select((f, i) => new KeyValuePair<string, int>(f, i + 1)));
            return options;
        }

        private static string NewLog()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "log");
            return file;
        }

        [Fact]
        public void CustomScanAreasAndFoldersAreReadBack()
        {
            cGlobal.oCustomScanOptions = Scan(cEnums.eScanType.CustomScan, "/home/o'brien/docs", "/tmp");
            Assert.True(Settings.SaveCustomScanSettings());

            cGlobal.oCustomScanOptions = new cScanParams();
            Settings.GetCustomScanSettings();
            cScanParams read = cGlobal.oCustomScanOptions;
            Assert.Equal(cEnums.eScanType.CustomScan, read.ScanType);
            Assert.Equal(new[] { true, false, true, false, true }, new[] { read.ScanFileSystem, read.ScanRegistry, read.ScanCookies, read.ScanMemory, read.ScanWindowsSettings });
            Assert.Equal(new[] { "/home/o'brien/docs:1", "/tmp:2" }, read.CustomScanItems.Select(x => x.Key + ":" + x.Value));
        }

        [Fact]
        public void CustomAndDeepScanFoldersStayApartAndAreRewritten()
        {
            cGlobal.oCustomScanOptions = Scan(cEnums.eScanType.CustomScan, "/a", "/b");
            Settings.SaveCustomScanSettings();
            cGlobal.oCustomScanOptions = Scan(cEnums.eScanType.CustomScan, "/c");
            Settings.SaveCustomScanSettings();
            cGlobal.oCustomScanOptions = Scan(cEnums.eScanType.DeepScan, "/deep");
            Settings.SaveCustomScanSettings();

            // The stored options are the last ones saved, with their own folders.
            Settings.GetCustomScanSettings();
            Assert.Equal(cEnums.eScanType.DeepScan, cGlobal.oCustomScanOptions.ScanType);
            Assert.Equal(new[] { "/deep" }, cGlobal.oCustomScanOptions.CustomScanItems.Select(x => x.Key));
            // The custom folders are the last custom list, untouched by the deep scan save.
            Settings.GetScanPathList(cEnums.eScanType.CustomScan);
            Assert.Equal(new[] { "/c" }, cGlobal.oCustomScanOptions.CustomScanItems.Select(x => x.Key));
        }

        [Fact]
        public void GeneralSettingsAndLanguageRoundTrip()
        {
            // The first save adds the row, the second changes it.
            Assert.True(Settings.SaveGeneralSettings(true, true, false, false, false, 1, true));
            Settings.LanguageCode = "DE";
            Settings.LanguageID = 0x0407;
            Assert.True(Settings.SaveGeneralSettings(false, false, true, true, false, 7, false));

            Settings.AutoUpdate = true;
            Settings.LanguagePref = 0;
            Settings.LanguageCode = null;
            Settings.ShowGeneralSettings();
            Settings.GetLanguageFromRegistry();
            Assert.False(Settings.AutoUpdate);
            Assert.True(Settings.ScanCompressedFile);
            Assert.Equal(7, Settings.LanguagePref);
            Assert.Equal("DE", Settings.LanguageCode);
            Assert.Equal(0x0407, Settings.LanguageID);
        }

        [Fact]
        public void LanguageHandOffIsTakenOnceAndKept()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LanguageKey))
            {
                key.SetValue(cGlobal.LaunchLanguagePathValueName, "FR");
                key.SetValue(cGlobal.LaunchLanguageIdValueName, 0x040C, RegistryValueKind.DWord);
            }
            Settings.GetLanguageFromRegistry();
            Assert.Equal("FR", Settings.LanguageCode);

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LanguageKey))
                Assert.Null(key.GetValue(cGlobal.LaunchLanguagePathValueName));
            Settings.LanguageCode = null;
            Settings.GetLanguageFromRegistry();
            Assert.Equal("FR", Settings.LanguageCode);
            Assert.Equal(0x040C, Settings.LanguageID);
        }

        [Fact]
        public void LogListIsTrimmedToTwentyKeepingTheNewest()
        {
            var logs = Enumerable.Range(0, 23).Select(i => NewLog()).ToList();
            for (int i = 0; i < logs.Count; i++)
                Settings.SaveLastScanLogDetails(logs[i], i, 0, true, 1, 100 + i, "00:01");

            var kept = Settings.ShowAllLogDetails().Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r[cGlobal.LogPathColumn].ToString()).ToList();
            Assert.Equal(20, kept.Count);
            Assert.Equal(logs.Skip(3), kept.AsEnumerable().Reverse());
            Assert.All(logs.Take(3), f => Assert.False(File.Exists(f)));
            Assert.All(logs.Skip(3), f => Assert.True(File.Exists(f)));

            cLastScanLogDetails last = Settings.ShowLastScanLogDetails();
            Assert.Equal(logs[22], last.LogPath);
            Assert.Equal(22, last.FoundItem);
            Assert.Equal(122, last.ObjectScanned);
            Assert.Equal(1, last.LastScanState);
        }

        [Fact]
        public void SavedAgainLogIsUpdatedAndKeepsItsFixedCountUnlessReset()
        {
            string log = NewLog();
            Settings.SaveLastScanLogDetails(log, 5, 0, true, 2, 10, "00:01");
            Settings.SaveLastScanLogDetails(log, 5, 3, true, 2, 10, "00:01");
            Settings.SaveLastScanLogDetails(log, 0, 9, false, 2, 10, "00:02");

            Assert.Single(Settings.ShowAllLogDetails().Tables[0].Select(cGlobal.LogPathColumn + " = '" + log + "'"));
            cLastScanLogDetails read = Settings.ShowScanLogDetails(log);
            Assert.Equal(3, read.CurrentFixedCount);
            Assert.Equal(0, read.FoundItem);
            Assert.Equal(2, read.LastScanState);
            Assert.Equal("00:02", read.TimeElapsed);
        }

        [Fact]
        public void RegistrySettingsAreSavedAndReadBack()
        {
            var registry = new cRegistrySettings();
            registry.FirstInstallDate = "2024-01-31";
            registry.YARAVersion = 12;
            Assert.Equal("2024-01-31", new cRegistrySettings().FirstInstallDate);
            Assert.Equal(12, new cRegistrySettings().YARAVersion);
            registry.YARAVersion = 300;
            Assert.Equal(300, new cRegistrySettings().YARAVersion);

            // SaveSettings writes the licence state and the last scan's summary.
            cGlobal.cRegDetails.Key = "ABC-123";
            Settings.SaveLastScanLogDetails(NewLog(), 4, 1, true, 1, 10, "00:01");
            uint version = cGlobal.DATABASE_VERSION;
            cGlobal.DATABASE_VERSION = 7;
            try { registry.SaveSettings(); }
            finally { cGlobal.DATABASE_VERSION = version; }
            Assert.Equal("ABC-123", cGlobal.GetUserAppdataRegistryValue("Key", null));
            Assert.Equal(0, cGlobal.GetUserAppdataRegistryValue("REGVER", null));
            Assert.Equal("4", cGlobal.GetUserAppdataRegistryValue("StrLastScanResults", null));
            byte[] time = (byte[])cGlobal.GetUserAppdataRegistryValue("CurrentScanTime", null);
            Assert.Equal(DateTime.Now.Year, BitConverter.ToUInt16(time, 0));

            // A deleted value reads as empty, a deleted version as 0.
            registry.DeleteUserAppdataRegistryValue("FirstInstallDate");
            registry.DeleteUserAppdataRegistryValue("YrVer");
            Assert.Equal("", registry.FirstInstallDate);
            Assert.Equal(0, registry.YARAVersion);
        }

        [Fact]
        public void LoadStringGivesTheCurrentLanguageText()
        {
            // The test writes its own language file, the shipped English one plus its keys, in
            // the folder the code reads (the test host's), and restores that folder afterwards.
            string shipped = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(cGlobal).Assembly.Location), "lang_en.xml"));
            var language = new cLanguageSettings("Test", "EN", "1014", "lang_t2test.xml", "guideeasy.asp", 12, cEnums.LanguageIdentifier.Lang_English, null, "com");
            string file = Path.Combine(Application.StartupPath, language.IniName);
            cLanguageSettings current = Settings.CurrentLangSettings;
            try
            {
                Settings.CurrentLangSettings = language;
                // Loaded again, as after a change of language, the file's new text replaces the old.
                foreach (string bye in new[] { "See you", "Bye" })
                {
                    File.WriteAllText(file, shipped + "wc_t2_hello = Hello from <PRODUCT>\n[Other]\nWC_T2_BYE=" + bye + "\n");
                    Assert.True(new cResourceManager(language).LoadStringsFromIni());
                }
            }
            finally
            {
                File.Delete(file);
                Settings.CurrentLangSettings = current;
            }
            Assert.Equal("Hello from " + cGlobal.GetProductNameFromDesc(), cResourceManager.LoadString("Wc_T2_Hello"));
            Assert.Equal("Bye", cResourceManager.LoadString("WC_T2_BYE"));
            Assert.Equal("WC_MISC_STRING_NOT_FOUND", cResourceManager.LoadString("WC_T2_NO_SUCH_KEY"));
        }
    }
}
