using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ASP;
using ASP.UserControls;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The skinned controls clicked as a user does: a left button press and release reach the
    /// control as window messages (WM_LBUTTONDOWN, WM_LBUTTONUP) through its WndProc.
    /// </summary>
    [Collection("engine")]
    public class ControlsTests
    {
        private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        public ControlsTests()
        {
            TestConfig.Use();
        }

        /// <summary>
        /// Sends a left button message at the middle of the control.
        /// </summary>
        internal static void Mouse(Control control, bool down)
        {
            object[] args = { Message.Create(control.Handle, down ? 0x201 : 0x202, (IntPtr)(down ? 1 : 0), (IntPtr)((control.Height / 2 << 16) | control.Width / 2)) };
            WndProc.Invoke(control, args);
        }

        internal static void Click(Control control)
        {
            Mouse(control, true);
            Mouse(control, false);
        }

        private static int State(cMultiResButton button) => (int)typeof(cMultiResButton).GetProperty("State", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);

        [Fact]
        public void SettingsTabButtonsSwitchTheirPages()
        {
            using (var main = new frmMain())
            {
                ucSettings settings = main.oSettingsUI;
                var tabs = new[] { settings.cTabCustomScan, settings.cTabIgnorelist, settings.cTabSchedule, settings.cTabGenSettings, settings.cTabUpdateSettings };
                var pages = new[] { "tpMainSettings", "tpIgnoreList", "tpSchedule", "tpInterface", "tpUpdates" }
                    .Select(p => (TabPage)typeof(ucSettings).GetField(p, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings)).ToArray();
                foreach (int i in new[] { 1, 2, 3, 4, 0 })
                {
                    Click(tabs[i]);
                    Assert.Same(pages[i], settings.cTabMainSettings.SelectedTab);
                    Assert.NotEmpty(pages[i].Controls);
                    // The clicked tab button alone stays down.
                    Assert.Equal(tabs.Select((t, n) => n == i), tabs.Select(t => t.Checked));
                }
            }
        }

        [Fact]
        public void ButtonAndCheckBoxChangeStateOnAClick()
        {
            using (var form = new Form())
            {
                var button = new cMultiResButton { Size = new Size(80, 28), DialogResult = DialogResult.Yes };
                var check = new cCheckBox { Location = new Point(0, 40), Size = new Size(100, 24) };
                form.Controls.Add(button);
                form.Controls.Add(check);
                form.Show();
                int clicks = 0;
                button.Click += delegate { clicks++; };

                // Normal, down while pressed, normal again; the click gives the form its result.
                Assert.Equal(0, State(button));
                Mouse(button, true);
                Assert.Equal(2, State(button));
                Mouse(button, false);
                Assert.Equal(new object[] { 0, 1, DialogResult.Yes }, new object[] { State(button), clicks, form.DialogResult });

                Click(check);
                Assert.True(check.Checked);
                Click(check);
                Assert.False(check.Checked);
            }
        }
    }
}
