using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talrofen.Bvets.SanYingControllerInterface.Tests
{
    /// <summary>
    /// The settings dialog, opened as the assembly run on its own and through Configure. Runs
    /// under Xvfb.
    /// </summary>
    public class ConfigFormTests
    {
        /// <summary>
        /// Run an action on the dialog once it is open, while the caller shows it.
        /// </summary>
        private static void OnDialog(Action<ConfigForm> action)
        {
            // A Windows Forms timer ticks on the message loop, which keeps running while the
            // caller's modal dialog is open. The action is queued here because the call that shows
            // the dialog blocks until it closes.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                ConfigForm form = Application.OpenForms.OfType<ConfigForm>().FirstOrDefault();
                if (form != null && form.Visible)
                {
                    // The timer is disposed before the action runs, so a later tick cannot run the
                    // action a second time while the dialog is closing.
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws when no control or more than one control has this name, so a renamed
            // control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ProgramMainOpensTheDialogWithTheDefaults()
        {
            // Cleared so that no earlier test's settings reach the dialog. The asserts below
            // expect the defaults.
            SanYingControllerInterface.Setting = null;
            string rule = null;
            decimal[] pairs = null;
            OnDialog(form =>
            {
                rule = Find<ComboBox>(form, "preferenceOptionComboBox").Text;
                // Read as axis and key pairs for buttons 1 to 6. The defaults are axis -2 with
                // keys 0 to 5.
                pairs = Enumerable.Range(1, 6).SelectMany(i => new[] { Find<NumericUpDown>(form, "axisUpDown" + i).Value, Find<NumericUpDown>(form, "keyUpDown" + i).Value }).ToArray();
                form.Close();
            });
            typeof(ConfigForm).Assembly.EntryPoint.Invoke(null, null);

            Assert.Equal("Fixed Maximum and Minimum Notches, Allocation of Notches with Number over 8", rule);
            Assert.Equal(new decimal[] { -2, 0, -2, 1, -2, 2, -2, 3, -2, 4, -2, 5 }, pairs);
        }

        [Fact]
        public void ConfigureWritesTheChoiceOnOkOnly()
        {
            string folder = Host.NewFolder();
            using (var host = new Host(folder: folder))
            {
                Action<ConfigForm> change = form =>
                {
                    // Index 3 is FixedMaxNotchesAlloc, as the asserts after OK show.
                    Find<ComboBox>(form, "preferenceOptionComboBox").SelectedIndex = 3;
                    Find<NumericUpDown>(form, "axisUpDown2").Value = -1;
                    Find<NumericUpDown>(form, "keyUpDown2").Value = 12;
                };
                // Cancel must leave the rule and Button2 at their defaults.
                OnDialog(form => { change(form); ((Button)form.CancelButton).PerformClick(); });
                host.Device.Configure(null);
                Assert.Equal(PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed, SanYingControllerInterface.Setting.PreferenceOption);
                Assert.Equal(new[] { -2, 1 }, SanYingControllerInterface.Setting.Button2);

                OnDialog(form => { change(form); ((Button)form.AcceptButton).PerformClick(); });
                host.Device.Configure(null);
                Assert.Equal(PreferenceOptionEnum.FixedMaxNotchesAlloc, SanYingControllerInterface.Setting.PreferenceOption);
                Assert.Equal(new[] { -1, 12 }, SanYingControllerInterface.Setting.Button2);
                // Button3 was not touched in the dialog and keeps its default of -2, 2.
                Assert.Equal(new[] { -2, 2 }, SanYingControllerInterface.Setting.Button3);
            }
            string xml = File.ReadAllText(Path.Combine(folder, "Talrofen.SanYingControllerInterface.xml"));
            Assert.Contains("<PreferenceOption>FixedMaxNotchesAlloc</PreferenceOption>", xml);
            // Line breaks are normalised so the check holds for either line ending.
            Assert.Contains("<Button2>\n    <int>-1</int>\n    <int>12</int>", xml.Replace("\r", ""));
        }
    }
}
