using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class KeyboardTests
    {
        static T Field<T>(frmDSO form, string name)
        {
            return (T)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the window's messages for a while, so input from the display reaches it.</summary>
        static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Types on the test's display, as a user does. The display has no window manager, so the
        /// keys go to the window under the pointer, which is put on the drawing area first.
        /// </summary>
        static void Press(frmDSO form, string args)
        {
            Point p = form.PointToScreen(new Point(frmDSO.Disp.DataDSOArea.Right - 20, frmDSO.Disp.DataDSOArea.Top + 20));
            Process.Start(new ProcessStartInfo("xdotool", "mousemove " + p.X + " " + p.Y + " " + args) { UseShellExecute = false }).WaitForExit();
            Pump(400);
        }

        [Fact]
        public void GoAndKnobKeysWorkWhileAControlHasTheFocus()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                Pump(300);

                // The GO button has the focus when the window opens.
                Press(form, "key g");
                Assert.Equal(1, form.HW.vars.GoStat);
                Press(form, "key F5");
                Assert.Equal(0, form.HW.vars.GoStat);

                var level = Field<KnobControl.KnobControl>(form, "knobTriggerLevel");
                var rate = Field<KnobControl.KnobControl>(form, "knobRate");
                level.Focus();
                int levelBefore = level.Value, rateBefore = rate.Value;
                Press(form, "key L key minus");
                Assert.Equal(levelBefore + 1, level.Value);
                Assert.Equal(rateBefore - 1, rate.Value);
                Press(form, "key l key plus");
                Assert.Equal(levelBefore, level.Value);
                Assert.Equal(rateBefore, rate.Value);
                form.Close();
            }
        }

        [Fact]
        public void KeysTypedIntoTheTriggerWordStayWithTheBox()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                Field<ToolStripMenuItem>(form, "TrigSourceLA").PerformClick();
                var word = Field<TextBox>(form, "tbTrigWord");
                var level = Field<KnobControl.KnobControl>(form, "knobTriggerLevel");
                int levelBefore = level.Value;
                word.Focus();
                word.SelectAll();
                Pump(300);

                // '0' is also the GO key and '8' the trigger level key; 'g' and '8' are refused by the box.
                Press(form, "type 10x0g8");
                Assert.Equal("10x0", word.Text);
                Assert.Equal(0, form.HW.vars.GoStat);
                Assert.Equal(levelBefore, level.Value);
                form.Close();
            }
        }
    }
}
