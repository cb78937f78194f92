using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ASP;
using ASP.Nags;
using Microsoft.Win32;
using BrowserCleaner;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using Xunit;
using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace Security.Tests
{
    /// <summary>
    /// The browser cleaner (BrowserCleaner.frmAddonsNewUI) shown and driven through its own
    /// handlers, with a Chrome and a Firefox profile planted under the test HOME (Mono's
    /// LocalApplicationData is $HOME/.local/share, its ApplicationData $HOME/.config).
    /// </summary>
    [Collection("engine")]
    public class BrowserCleanerTests : IDisposable
    {
        private static readonly string TestOutput = Path.GetDirectoryName(typeof(BrowserCleanerTests).Assembly.Location);
        private static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        private static readonly string ChromeData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Chrome", "User Data");
        private static readonly string ChromeProfile = Path.Combine(ChromeData, "Default");
        private static readonly string FirefoxData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox");
        private static readonly string FirefoxProfile = Path.Combine(FirefoxData, "Profiles", "test.default");
        private static readonly string CleanXpi = Path.Combine(FirefoxProfile, "extensions", "clean@test.xpi");
        // The engine lower-cases a path before it reads the file (Windows paths ignore case), so on
        // this file system only a file in an all-lower-case folder is read: the threat add-on's
        // file lies outside the profile, where extensions.json may name it.
        private static readonly string ThreatXpi = Path.Combine(Home, "addons", "threat@test.xpi");

        private readonly uint databaseVersion = cGlobal.DATABASE_VERSION;
        private readonly bool registered = cGlobal.cRegDetails.IsRegistered;
        private readonly List<string> answered = new List<string>();
        private int nagInfections = -1;
        private frmAddonsNewUI form;

        public BrowserCleanerTests()
        {
            TestConfig.Use();
            Directory.CreateDirectory(Path.Combine(ChromeProfile, "Extensions", "notesid", "1.0"));
            File.WriteAllText(Path.Combine(ChromeProfile, "Extensions", "notesid", "1.0", "manifest.json"), "{\"name\":\"Chrome Notes\",\"version\":\"1.0\",\"author\":\"Notes Inc\"}");
            Directory.CreateDirectory(Path.Combine(ChromeProfile, "Extensions", "couponsid", "2.1"));
            File.WriteAllText(Path.Combine(ChromeProfile, "Extensions", "couponsid", "2.1", "manifest.json"), "{\"name\":\"Chrome Coupons\",\"version\":\"2.1\"}");
            // Chrome Coupons is switched off in Chrome itself.
            File.WriteAllText(Path.Combine(ChromeProfile, "Preferences"), "{\"homepage\":\"http://chrome.example/\",\"extensions\":{\"settings\":{\"notesid\":{\"state\":1},\"couponsid\":{\"state\":0}}}}");

            Directory.CreateDirectory(Path.GetDirectoryName(CleanXpi));
            Directory.CreateDirectory(Path.GetDirectoryName(ThreatXpi));
            File.WriteAllText(Path.Combine(FirefoxData, "profiles.ini"), "[Profile0]\nName=default\nIsRelative=1\nPath=Profiles/test.default\n");
            File.WriteAllText(CleanXpi, "a clean add-on");
            File.Copy(Path.Combine(TestOutput, "definitions", "securitytest-md5.bin"), ThreatXpi);
            File.WriteAllText(Path.Combine(FirefoxProfile, "extensions.json"), "{\"addons\":[" + FirefoxAddon("clean@test", "Firefox Clean", CleanXpi) + "," + FirefoxAddon("threat@test", "Firefox Threat", ThreatXpi) + "]}");
            File.WriteAllText(Path.Combine(FirefoxProfile, "prefs.js"), "user_pref(\"browser.startup.homepage\", \"http://firefox.example/\");\n");

            // The shipped (empty) record of switched-off add-ons, where the program puts it, and the
            // definitions with the MD5 test threat, as EngineTests installs them.
            File.Copy(Path.Combine(TestOutput, "BC.s3d"), Path.Combine(cBrowserCleanerGlobal.sDatabasePath, cBrowserCleanerGlobal.sDatabaseName), true);
            File.Copy(Path.Combine(TestOutput, "definitions", "TS.archive"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TS.archive"), true);
            Assert.True(new cScanEngine().ExtractDatabase());
            cGlobal.DATABASE_VERSION = 1;
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
                form.Close();
            foreach (string dir in new[] { ChromeData, FirefoxData, Path.GetDirectoryName(ThreatXpi) })
                Directory.Delete(dir, true);
            cGlobal.DATABASE_VERSION = databaseVersion;
            cGlobal.cRegDetails.IsRegistered = registered;
        }

        private static string FirefoxAddon(string id, string name, string path) =>
            "{\"id\":\"" + id + "\",\"type\":\"extension\",\"location\":\"app-profile\",\"active\":true,\"userDisabled\":false,\"defaultLocale\":{\"name\":\"" + name + "\"},\"path\":\"" + path + "\"}";

        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private TreeView Tree => Get<TreeView>(form, "GB7P9YpiT2");

        private BackgroundWorker Worker => Get<BackgroundWorker>(form, "backgroundWorker1");

        /// <summary>
        /// Shows the form; its Shown handler lists and scans the add-ons on the worker, whose
        /// completion fills the tree.
        /// </summary>
        private void Open()
        {
            form = new frmAddonsNewUI();
            form.Show();
            Pump(() => Tree.Nodes.Count > 0 && !Worker.IsBusy);
        }

        /// <summary>
        /// Runs a handler of the form as its control raises it, answering OK to each message box
        /// (MessageBoxEx) and the register button of the trial nag it shows, then waits for the
        /// list it reloads.
        /// </summary>
        private void Raise(string control, string onEvent, EventArgs args)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == typeof(Form) && f.Modal).ToList())
                {
                    answered.Add(box.Text);
                    box.DialogResult = DialogResult.OK;
                }
                foreach (frmTrailNag nag in Application.OpenForms.OfType<frmTrailNag>().ToList())
                {
                    nagInfections = Get<int>(nag, "infectionCount");
                    nag.ShowRegistration();
                }
            };
            timer.Start();
            try
            {
                object sender = Get<object>(form, control);
                Type type = sender.GetType();
                while (type.GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null) == null)
                    type = type.BaseType;
                type.GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(sender, new object[] { args });
            }
            finally
            {
                timer.Dispose();
            }
            if (!form.IsDisposed)
                Pump(() => !Worker.IsBusy);
        }

        private void Click(string button) => Raise(button, "OnClick", EventArgs.Empty);

        private TreeNode Browser(enumBrowser browser) => Tree.Nodes[((int)browser).ToString()];

        private static string[] Names(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(n => n.Name + (n.Checked ? "" : " (off)")).ToArray();

        private static Hashtable ChromeSetting(string key) =>
            (Hashtable)((Hashtable)((Hashtable)((Hashtable)JSON.JsonDecode(File.ReadAllText(Path.Combine(ChromeProfile, "Preferences"))))["extensions"])["settings"])[key];

        private static Hashtable FirefoxEntry(string id) =>
            ((ArrayList)((Hashtable)JSON.JsonDecode(File.ReadAllText(Path.Combine(FirefoxProfile, "extensions.json"))))["addons"]).Cast<Hashtable>().SingleOrDefault(a => (string)a["id"] == id);

        /// <summary>
        /// As FormsTests does before a send: cServiceManager's HtmlEncode would put System.Web's
        /// configuration system in place, which reads the test host's own file; it is put in place
        /// first and replaced by a client system that reads the file TestConfig named.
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

        [Fact]
        public void LogSenderSendsTheAddonXmlWithTheScanLog()
        {
            // The browser cleaner switched on (its registry value, as the installer sets it), a
            // scan that found an item, and auto-send on: frmMain's log sender (bgwLogSender_DoWork)
            // makes the form on its worker, takes the add-on XML from ScanAddons and sends it with
            // the log, as FormsTests.LogSenderSendsTheNewFindingsOfTheScanLog drives it.
            using (var server = new AspManagerServer())
            {
                KeepAppConfigPastSystemWeb();
                var main = new frmMain(new string[0], false);
                SplashScreen.CloseSplashScreen();
                bool autoSend = cGlobal.oScanSettings.AutoSendLogs;
                try
                {
                    cGlobal.SetRegValue(cRegistrySettings.REGSTR_BROWSER_CLEANER_ENABLED, 1, RegistryValueKind.DWord);
                    cGlobal.oScanSettings.AutoSendLogs = true;
                    var item = new cFoundItems { FoundArea = cEnums.eScanArea.FileSystem, Value_1 = ThreatXpi, SpywareName = "Test.BrowserCleaner", SpywareId = 8 };
                    main.oScannerUI.oScanEngine.DFinalResultList = new Dictionary<string, List<cFoundItems>> { { item.SpywareName, new List<cFoundItems> { item } } };
                    Call(main, "UpdateReport", string.Empty);
                    var sender = Get<BackgroundWorker>(main, "jXgXcqwD8g");
                    sender.RunWorkerAsync();
                    Pump(() => !sender.IsBusy && server.Calls("GetLogXmlIP_SL").Length > 0);
                }
                finally
                {
                    cGlobal.oScanSettings.AutoSendLogs = autoSend;
                    cGlobal.SetRegValue(cRegistrySettings.REGSTR_BROWSER_CLEANER_ENABLED, 0, RegistryValueKind.DWord);
                    main.Dispose();
                }
                string log = WebUtility.HtmlDecode(File.ReadAllText(Path.Combine(Assert.Single(server.Calls("GetLogXmlIP_SL")), "bLogXml.xml")));
                Assert.Contains("Test.BrowserCleaner", log);
                string addons = log.Substring(log.IndexOf("<Addons>"), log.IndexOf("</Addons>") + "</Addons>".Length - log.IndexOf("<Addons>"));
                Assert.Equal(new[]
                {
                    "Firefox|AddonTypeExtension|Firefox Clean||" + CleanXpi + "|1|NotScanned",
                    "Firefox|AddonTypeExtension|Firefox Threat||" + ThreatXpi + "|1|NotScanned",
                    "Google Chrome|AddonTypeExtension|Chrome Coupons||" + Path.Combine(ChromeProfile, "Extensions", "couponsid") + "|0|NotScanned",
                    "Google Chrome|AddonTypeExtension|Chrome Notes|Notes Inc|" + Path.Combine(ChromeProfile, "Extensions", "notesid") + "|1|NotScanned",
                }, XElement.Parse(addons).Elements("Addon").Select(a => string.Join("|", a.Elements().Select(e => e.Value))).OrderBy(r => r));
            }
        }

        [Fact]
        public void ShownFormListsEachAddonUnderItsBrowserAndFlagsTheThreat()
        {
            Open();

            Assert.Equal(new[] { "2", "3" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
            string extensions = ((int)enumAddonType.AddonTypeExtension).ToString();
            Assert.Equal(new[] { extensions }, Names(Browser(enumBrowser.Firefox)));
            Assert.Equal(new[] { "Firefox Clean", "Firefox Threat" }, Names(Browser(enumBrowser.Firefox).Nodes[extensions]));
            Assert.Equal(new[] { "Chrome Coupons (off)", "Chrome Notes" }, Names(Browser(enumBrowser.GoogleChrome).Nodes[extensions]).OrderBy(n => n));

            // The scan marks the add-on whose file is the threat, under the threat's name, and
            // counts it for the clean button and the nag.
            var firefox = Get<cBrowsers>(form, "ODsPOIcUAj").FFAddonList;
            Assert.Equal(eScanStatus.Infected, firefox["Firefox Threat|3"][0].Infected);
            Assert.Equal(new CUtils().EncryptString("Test.SecurityTest.Md5File"), firefox["Firefox Threat|3"][0].MalwareName);
            Assert.Equal(eScanStatus.NotScanned, firefox["Firefox Clean|3"][0].Infected);
            Assert.Equal(1, Get<int>(form, "IIVPGqXpGN"));
        }

        [Fact]
        public void SafeListedAddonIsShownCleanAndNotCounted()
        {
            // The form's constructor loads the safe lists (addon_whitelist.s3d, shipped empty and
            // filled by updates); an add-on on them is shown clean even when its file is flagged.
            string list = Path.Combine(cBrowserCleanerGlobal.m_AddonWhitelistPath, cBrowserCleanerGlobal.m_AddonWhitelistFileName);
            File.Copy(Path.Combine(TestOutput, "addon_whitelist.s3d"), list, true);
            using (var data = new cData { DatabaseName = cBrowserCleanerGlobal.m_AddonWhitelistFileName, DatabasePath = cBrowserCleanerGlobal.m_AddonWhitelistPath })
            {
                Assert.True(data.OpenDatabase());
                data.oSQLitecommand.CommandText = "INSERT INTO addon_safelist (browser, type, browser_addon) VALUES (@browser, @type, @name)";
                data.oSQLitecommand.Parameters.AddWithValue("@browser", (int)enumBrowser.Firefox);
                data.oSQLitecommand.Parameters.AddWithValue("@type", (int)enumAddonType.AddonTypeExtension);
                data.oSQLitecommand.Parameters.AddWithValue("@name", "Firefox Threat");
                data.oSQLitecommand.ExecuteNonQuery();
                data.CloseDatabase();
            }
            try
            {
                Open();
            }
            finally
            {
                File.Copy(Path.Combine(TestOutput, "addon_whitelist.s3d"), list, true);
            }

            Assert.Equal(eScanStatus.Clean, Get<cBrowsers>(form, "ODsPOIcUAj").FFAddonList["Firefox Threat|3"][0].Infected);
            Assert.Equal(0, Get<int>(form, "IIVPGqXpGN"));
        }

        [Fact]
        public void ApplySwitchesAddonsOffWithABackupAndOn()
        {
            Open();
            string extensions = ((int)enumAddonType.AddonTypeExtension).ToString();
            Browser(enumBrowser.GoogleChrome).Nodes[extensions].Nodes["Chrome Notes"].Checked = false;
            Browser(enumBrowser.GoogleChrome).Nodes[extensions].Nodes["Chrome Coupons"].Checked = true;
            Browser(enumBrowser.Firefox).Nodes[extensions].Nodes["Firefox Clean"].Checked = false;

            Click("btnApply");

            Assert.Single(answered);
            Assert.Equal(new object[] { 0L, 1L }, new[] { ChromeSetting("notesid")["state"], ChromeSetting("notesid")["disable_reasons"] });
            Assert.Equal(new object[] { 1L, 0L }, new[] { ChromeSetting("couponsid")["state"], ChromeSetting("couponsid")["disable_reasons"] });
            Assert.Equal(new object[] { true, false }, new[] { FirefoxEntry("clean@test")["userDisabled"], FirefoxEntry("clean@test")["active"] });
            Assert.Equal(false, FirefoxEntry("threat@test")["userDisabled"]);

            // Each add-on switched off is recorded with its place and a backup: the zip and the
            // details the restore reads back (key or id, path, settings entry).
            DataRow[] rows = ((DataTable)Call(form, "GetDisableItemsList")).Rows.Cast<DataRow>().OrderBy(r => r["addon_name"]).ToArray();
            Assert.Equal(new[] { "Chrome Notes|3|3", "Firefox Clean|3|2" }, rows.Select(r => r["addon_name"] + "|" + r["type"] + "|" + r["browser"]));
            string notes = Path.Combine(ChromeProfile, "Extensions", "notesid");
            Assert.Equal(new object[] { Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, "Extension_notesid.zip"), notes },
                new[] { rows[0]["backup_filename"], rows[0]["addon_path"] });
            Assert.Equal(new object[] { Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, "Extension_clean@test.zip"), CleanXpi },
                new[] { rows[1]["backup_filename"], rows[1]["addon_path"] });
            Assert.All(rows, r => Assert.True(File.Exists((string)r["backup_filename"])));
            var chrome = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject((byte[])rows[0]["zipped_code"]);
            Assert.Equal(new object[] { "notesid", notes }, chrome.GetRange(0, 2).ToArray());
            var firefox = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject((byte[])rows[1]["zipped_code"]);
            Assert.Equal(new object[] { "clean@test", CleanXpi }, firefox.GetRange(0, 2).ToArray());
            Assert.Equal("Firefox Clean", ((Hashtable)((Hashtable)JSON.JsonDecode((string)firefox[2]))["defaultLocale"])["name"]);
        }

        [Fact]
        public void HomePageIsSetAndPutBackForBothBrowsers()
        {
            Open();
            Get<CheckBox>(form, "chkSetHomePage").Checked = true;
            Get<TextBox>(form, "txtHomePage").Text = "www.example.org";

            Click("btnApply");

            var chrome = (Hashtable)JSON.JsonDecode(File.ReadAllText(Path.Combine(ChromeProfile, "Preferences")));
            Assert.Equal(new object[] { "http://www.example.org", false }, new[] { chrome["homepage"], chrome["homepage_is_newtabpage"] });
            Assert.Equal(new[] { "user_pref(\"browser.startup.homepage\", \"http://www.example.org\");" }, File.ReadAllLines(Path.Combine(FirefoxProfile, "prefs.js")));

            // The "use default" link puts back each browser's own home page.
            var link = Get<LinkLabel>(form, "lblUseDefault");
            Raise("lblUseDefault", "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));

            chrome = (Hashtable)JSON.JsonDecode(File.ReadAllText(Path.Combine(ChromeProfile, "Preferences")));
            Assert.Equal(new object[] { false, true }, new[] { chrome.ContainsKey("homepage"), chrome["homepage_is_newtabpage"] });
            Assert.Empty(File.ReadAllLines(Path.Combine(FirefoxProfile, "prefs.js")));
            Assert.Equal(string.Empty, Get<TextBox>(form, "txtHomePage").Text);
            Assert.Equal(2, answered.Count);
        }

        [Fact]
        public void TrialCopyAskedToCleanGetsTheNag()
        {
            cGlobal.cRegDetails.IsRegistered = false;
            Open();

            Click("btnCleanInfections");

            Assert.Equal(1, nagInfections);
            // The register choice closes the cleaner, which tells its opener to show registration.
            Assert.True(form.ShowRegistrationNag);
            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(ThreatXpi));
            Assert.NotNull(FirefoxEntry("threat@test"));
        }
    }
}
