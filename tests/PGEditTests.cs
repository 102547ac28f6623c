/*
 * Drives the pattern editor from the main window's toolbar and through the setup dialog, and
 * checks which edits are kept. Modal dialogs block the call that opens them, so each test queues
 * its dialog actions with Dialogs.WhenOpen before that call. Dialogs polls with a WinForms timer
 * every 50 ms, and the timer ticks inside the dialog's own message loop. Those actions run in the
 * order they are queued: set the selection, open the editor, act on its controls, then close it
 * with Accept or Cancel. The accept test then saves a settings file and reads the edited byte and
 * positions back from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    // Drives modal dialogs from a timer: the dialog's own message loop runs the ticks.
    internal static class Dialogs
    {
        /// <summary>
        /// Every timer that has not yet run its Act stays here until it fires or StopAll disposes
        /// it.
        /// </summary>
        static readonly List<Timer> Pending = new List<Timer>();

        // Runs Act once Cond holds, or after 5 s, so a dialog that never opens cannot hang a test.
        public static void When(Func<bool> Cond, Action Act)
        {
            DateTime Until = DateTime.Now.AddSeconds(5);
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += (s, e) =>
            {
                // Act still runs when the 5 s deadline passes with Cond false; WhenOpen's First
                // then finds no form and throws inside the tick.
                if (!Cond() && (DateTime.Now < Until)) return;
                // The timer is stopped before Act because Act may click a button that opens
                // another modal dialog, and the ticks would keep running in that dialog's loop and
                // repeat Act.
                t.Stop();
                Pending.Remove(t);
                Act();
            };
            Pending.Add(t);
            t.Start();
        }

        // Stops the timers whose test has ended, so none runs its Act inside a later test.
        public static void StopAll()
        {
            foreach (Timer t in Pending) t.Dispose();
            Pending.Clear();
        }

        public static void WhenOpen<T>(Action<T> Act) where T : Form
        {
            // Only a visible form of type T counts, and Act is given the first one found.
            When(() => Application.OpenForms.OfType<T>().Any(f => f.Visible),
                () => Act(Application.OpenForms.OfType<T>().First(f => f.Visible)));
        }

        public static T Find<T>(Form f, string Name) where T : Control
        {
            // The search includes nested controls; if no control has the name, the [0] index
            // throws.
            return (T)f.Controls.Find(Name, true)[0];
        }

        public static void Click(Form f, string Name)
        {
            Find<Button>(f, Name).PerformClick();
        }
    }

    public class PGEditTests
    {
        /// <summary>
        /// The selection end is one past the start, and channels 0 to 7 cover all eight bits of the
        /// byte; SelectByte(3) selects addresses 3 to 4.
        /// </summary>
        private static void SelectByte(int Addr)
        {
            frmDSO.Disp.PGSelectionStartAddr = Addr;
            frmDSO.Disp.PGSelectionEndAddr = Addr + 1;
            frmDSO.Disp.PGSelectionFirstCh = 0;
            frmDSO.Disp.PGSelectionLastCh = 7;
        }

        [Fact]
        public void EditedPatternIsKeptAndSaved()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                // 0x0F inverted is 0xF0, which is 240 in decimal; the later asserts and the saved
                // row both check this value.
                u.PGData[3] = 0x0F;
                u.PGStartMode = 0;
                SelectByte(3);
                Dialogs.WhenOpen<PGEdit>(f =>
                {
                    Dialogs.Click(f, "btnInvert");
                    Dialogs.Find<ComboBox>(f, "cbStartMode").SelectedIndex = 3;
                    // Typed, not set with the arrows: the boxes held 0 and 1023 before.
                    Dialogs.Find<NumericUpDown>(f, "nudStart").Text = "2";
                    Dialogs.Find<NumericUpDown>(f, "nudEnd").Text = "7";
                    Dialogs.Click(f, "btnAccept");
                });
                // These values are set after the actions are queued but before the editor opens,
                // so the typed 2 and 7 must replace 0 and 1023.
                u.PGStart = 0;
                u.PGEnd = 1023;
                form.toolStripEditPG.PerformClick();

                Assert.Equal(0xF0, u.PGData[3]);
                Assert.Equal(3, u.PGStartMode);
                Assert.Equal(2, u.PGStart);
                Assert.Equal(7, u.PGEnd);
                // The process id in the name keeps parallel runs on one machine from sharing the
                // file.
                string file = Path.Combine(Path.GetTempPath(), "pgedit-test-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".msd");
                typeof(frmDSO).GetMethod("FileSaveBody", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { file, ".msd", false });
                string[] lines = File.ReadAllLines(file);
                // The search for the row starting "3," begins at the [DataPG section, so a row
                // from an earlier section with the same start is not matched.
                string row = lines.SkipWhile(l => !l.StartsWith("[DataPG")).First(l => l.StartsWith("3,"));
                // The file is deleted before the asserts so a failing assert does not leave it
                // behind.
                File.Delete(file);
                Assert.Equal("240", row.Split(',')[2]);
                Assert.Contains("PGStartPosition=2", lines);
                Assert.Contains("PGEndPosition=7", lines);
                form.Close();
            }
        }

        [Fact]
        public void CancelFromSetupChangesNothing()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                u.PGData[3] = 0x0F;
                u.PGStartMode = 0;
                SelectByte(3);
                // The editor's actions are queued inside the setup dialog's action because btnEdit
                // opens it modally from there; s.Close runs only after Cancel has ended the
                // editor.
                Dialogs.WhenOpen<frmSetup>(s =>
                {
                    TabPage misc = Dialogs.Find<TabPage>(s, "tabMisc");
                    ((TabControl)misc.Parent).SelectedTab = misc;
                    Dialogs.WhenOpen<PGEdit>(f =>
                    {
                        Dialogs.Click(f, "btnInvert");
                        Dialogs.Find<ComboBox>(f, "cbStartMode").SelectedIndex = 3;
                        Dialogs.Click(f, "btnCancel");
                    });
                    Dialogs.Click(s, "btnEdit");
                    s.Close();
                });
                form.Setup.ShowDialog();

                Assert.Equal(0x0F, u.PGData[3]);
                Assert.Equal(0, u.PGStartMode);
                // The selection made by SelectByte(3) still ends at 4 after Cancel.
                Assert.Equal(4, frmDSO.Disp.PGSelectionEndAddr);
                form.Close();
            }
        }
    }
}
