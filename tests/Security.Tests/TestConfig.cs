using System;
using System.Configuration;
using System.Reflection;

namespace Security.Tests
{
    /// <summary>
    /// Under `dotnet test` the program's code runs in the test host's domain, whose configuration
    /// file is the SDK's testhost.net48.exe.config, so ConfigurationManager.AppSettings lacks the
    /// program's App.config keys (the update addresses cUpdator's constructor formats, ...). The
    /// test project builds App.config into Security.Tests.dll.config; Use points the domain at it
    /// and drops Mono's cached configuration, so the next read takes the program's keys.
    /// </summary>
    internal static class TestConfig
    {
        private static bool done;

        public static void Use()
        {
            // The page's load closes the splash (frmMain.OnBrowserDocumentCompleted), which never
            // comes under Mono: asked for once, each splash that a test's frmMain starts closes as
            // it loads, and no second UI thread runs beside the tests' own.
            ASP.SplashScreen.CloseSplashScreen();
            if (done)
                return;
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            setup.ConfigurationFile = typeof(TestConfig).Assembly.Location + ".config";
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
            done = ConfigurationManager.AppSettings["update_params"] != null;
        }
    }
}
