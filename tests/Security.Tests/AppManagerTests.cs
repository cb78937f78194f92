using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppManager;
using Microsoft.Win32.TaskScheduler;
using ScanEngine;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// AppManager's popup as its Main makes it, on the test thread without a message loop: the
    /// Application.Exit that ends SetSchedule has no loop to end here.
    /// </summary>
    [Collection("engine")]
    public class AppManagerTests
    {
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        private static Task ScheduledScan()
        {
            using (var service = new TaskService())
                return service.GetTask(cGlobal.GetScheduledScanTaskName());
        }

        /// <summary>Picks the frequency with that key in the popup's list and presses its button.</summary>
        private static void Choose(string key)
        {
            var nag = new frmScheduleNag(new[] { "-scan", "quick" });
            ComboBox list = Field<ComboBox>(nag, "cmbFrequency");
            list.SelectedItem = list.Items.Cast<frmScheduleNag.cKeyValuePair>().Single(i => (string)i.Key == key);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Control>(nag, "btnRemindMeLater"), new object[] { EventArgs.Empty });
            // The process would end here; its one-minute close timer must not fire in the test host.
            Field<System.Timers.Timer>(nag, "oAutoClose").Stop();
            Assert.True(nag.IsDisposed);
        }

        [Fact]
        public void PopupSchedulesTheProgramEveryDayOrNotAtAll()
        {
            // The language that the program's first start stores, which the popup reads.
            cGlobal.oScanSettings.LanguageCode = "en";
            cGlobal.oScanSettings.SetLanguageInRegistry();
            using (var service = new TaskService())
                service.RootFolder.DeleteTask(cGlobal.GetScheduledScanTaskName());
            try
            {
                Choose("262144");
                Assert.Null(ScheduledScan());

                Choose("65536");
                Task task = ScheduledScan();
                Assert.Equal(DateTime.Today, Assert.IsType<DailyTrigger>(Assert.Single(task.Definition.Triggers)).StartBoundary);
                ExecAction action = Assert.IsType<ExecAction>(Assert.Single(task.Definition.Actions));
                Assert.Equal(new[] { typeof(cGlobal).Assembly.Location, "-scan quick" }, new[] { action.Path, action.Arguments });
            }
            finally
            {
                using (var service = new TaskService())
                    service.RootFolder.DeleteTask(cGlobal.GetScheduledScanTaskName());
            }
        }
    }
}
