/*
 * Checks capturing by working the main window through its own buttons and, where nothing public
 * exists, through reflection. Ui holds the shared helpers: it reads fields by name, clicks items,
 * calls the capture timer's Tick handler directly so a test chooses exactly when a capture step
 * happens, paints the window into a bitmap and finds which rows of the scope area carry a colour.
 * ScopeEdgeTrigger sets every test to the same known settings first, because a window starts with
 * whatever the last one saved. The classes without a fixture run with no unit found (demo mode),
 * while AutoSetupTests uses the UnitStandIn fixture and expects HARDWARE_FOUND.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    /// <summary>
    /// The main window's controls and handlers as its layout wires them.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// If no field has that name, GetField returns null and GetValue throws
        /// NullReferenceException; a wrong T throws InvalidCastException.
        /// </summary>
        public static T Get<T>(frmDSO form, string name)
        {
            return (T)typeof(frmDSO).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Menu and tool-strip items share ToolStripItem's PerformClick; any other control is cast
        /// to Button, so a different control type throws InvalidCastException.
        /// </summary>
        public static void Click(frmDSO form, string name)
        {
            object control = Get<object>(form, name);
            if (control is ToolStripItem)
                ((ToolStripItem)control).PerformClick();
            else
                ((Button)control).PerformClick();
        }

        /// <summary>
        /// One tick of the capture timer: the handler timer1.Tick calls.
        /// </summary>
        public static void Tick(frmDSO form)
        {
            try
            {
                // timer1 is static, so it is passed as the sender the timer itself would give.
                typeof(frmDSO).GetMethod("timer1_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { frmDSO.timer1, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                // Reflection wraps the handler's exception in TargetInvocationException;
                // rethrowing the inner one reports the handler's own error type and message,
                // though its stack trace then starts here.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The window as its Paint handler draws it.
        /// </summary>
        public static Bitmap Paint(frmDSO form)
        {
            // The bitmap has the client area's size, so the handler's coordinates, DataDSOArea
            // included, map one to one onto its pixels.
            var bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                typeof(frmDSO).GetMethod("frmDSO_Paint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form, new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)) });
            // The caller owns the returned bitmap.
            return bitmap;
        }

        /// <summary>
        /// Top and bottom rows of the scope area holding pixels of the given colour (-1 when none).
        /// </summary>
        public static int[] Rows(Bitmap bitmap, Color colour)
        {
            // Only the scope area is scanned, so the same colour in readouts or elsewhere cannot
            // count.
            Rectangle area = frmDSO.Disp.DataDSOArea;
            int top = -1, bottom = -1;
            // Rows run downward, so the first match fixes top and every later one moves bottom;
            // e.g. matches on rows 40, 41 and 90 give {40, 90}. ToArgb includes alpha, so only
            // exact pixels match and blended edge pixels are ignored.
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb())
                    {
                        if (top < 0) top = y;
                        bottom = y;
                    }
            return new[] { top, bottom };
        }

        /// <summary>
        /// 500 ns a sample, offset 0, an edge trigger on the scope input at level 0 and no trigger
        /// delay, set as a user sets them: a window starts with the settings the last one saved.
        /// </summary>
        public static void ScopeEdgeTrigger(frmDSO form, string edge)
        {
            // The scope input is made the trigger source before the edge button is clicked.
            form.TrigSourceDSO.PerformClick();
            Click(form, edge);
            foreach (var knob in new[] { Tuple.Create("knobRate", 12), Tuple.Create("knobOffset", 16), Tuple.Create("knobTriggerLevel", 16) })
            {
                Get<KnobControl.KnobControl>(form, knob.Item1).Value = knob.Item2 - 1;
                Get<KnobControl.KnobControl>(form, knob.Item1).Value = knob.Item2;
            }
            // From a delay back to Off puts the trigger at sample 500.
            Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 1;
            // Index 1 first makes index 0 a real change, since a ComboBox raises
            // SelectedIndexChanged only when the index differs.
            Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 0;
        }
    }

    public class CaptureTests
    {
        [Fact]
        public void GoCapturesTheDemoSignalIntoUnitZeroAndDrawsIt()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                // No fixture here, so unit 0 is in demo mode and the capture comes from the demo
                // signal.
                Assert.Equal(form.HW.vars.HARDWARE_DEMO_MODE, unit.HardwareStatus);
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");
                Ui.Click(form, "btnTimingMSO");
                Ui.Click(form, "btnAuto");

                // This first GO click only starts timer1, as TriggerCnt 1 after a single Tick
                // shows; the second click stops the run and sets the text back to GO.
                form.GoCap.PerformClick();
                Assert.True(frmDSO.timer1.Enabled);
                Ui.Tick(form);
                form.GoCap.PerformClick();
                Assert.Equal("GO", form.GoCap.Text);

                Assert.True(unit.DataValid);
                Assert.Equal(1, unit.TriggerCnt);
                double[] volts = unit.AnalogVoltageData[0].Take(1000).ToArray();
                // Two divisions in volts is 2 * vDiv[0]; e.g. at 0.5 V a division, the first 1000
                // samples must span more than 1 V.
                Assert.True(volts.Max() - volts.Min() > 2 * unit.vDiv[0], "the analog trace spans over two divisions");
                // 256 distinct bytes means every value from 0 to 255 appears, so all eight logic
                // lines change in the record.
                Assert.Equal(256, unit.LogicData.Distinct().Count());

                // The channel is drawn, not left flat: its trace climbs and falls over the grid.
                int[] rows = Ui.Rows(Ui.Paint(form), form.Setup.GetPen(0, 0, 9).Color);
                // A flat trace would give top equal to bottom; the trace must span more than one
                // division's height in the colour GetPen(0, 0, 9) returns.
                Assert.True(rows[1] - rows[0] > frmDSO.Disp.DivHeight, "trace rows " + rows[0] + ".." + rows[1]);
                form.Close();
            }
        }

        [Fact]
        public void SingleTakesOneCaptureAndStopsWhileNormalKeepsCapturing()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");

                // Single mode ends the run itself after one Tick: GoStat back to 0, timer stopped
                // and GO shown, with no second click.
                Ui.Click(form, "btnSingle");
                form.GoCap.PerformClick();
                Ui.Tick(form);
                Assert.Equal(0, form.HW.vars.GoStat);
                Assert.Equal("GO", form.GoCap.Text);
                Assert.False(frmDSO.timer1.Enabled);
                Assert.Equal(1, unit.TriggerCnt);

                // Normal mode keeps GoStat 1 and the timer running; TriggerCnt ends at 3, not 4,
                // so the count from the single capture does not carry into this run.
                Ui.Click(form, "btnNormal");
                form.GoCap.PerformClick();
                for (int i = 0; i < 3; i++)
                    Ui.Tick(form);
                Assert.Equal(1, form.HW.vars.GoStat);
                Assert.True(frmDSO.timer1.Enabled);
                Assert.Equal(3, unit.TriggerCnt);
                // GO stops timer1 before the window closes, since the timer is static and outlives
                // the window.
                form.GoCap.PerformClick();
                form.Close();
            }
        }

        /// <summary>
        /// direction is +1 for a rising edge and -1 for a falling one, so one inequality checks
        /// both.
        /// </summary>
        [Theory]
        [InlineData("TrigEdgeRising", 1)]
        [InlineData("TrigEdgeFalling", -1)]
        public void NormalCaptureCrossesTheLevelAtTheTriggerPositionOnTheChosenEdge(string edge, int direction)
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Ui.ScopeEdgeTrigger(form, edge);
                Ui.Click(form, "btnSingle");
                Ui.Click(form, "btnNormal");
                form.GoCap.PerformClick();
                Ui.Tick(form);
                // Normal mode keeps the run going, so this second GO click stops it after the one
                // capture.
                form.GoCap.PerformClick();

                int at = form.HW.vars.TrigPosition;
                double level = unit.TrigLevel[0];
                double[] volts = unit.AnalogVoltageData[0];
                Assert.True(unit.DataValid);
                // The trigger sits at sample 500 because ScopeEdgeTrigger left the delay Off.
                Assert.Equal(500, at);
                // Rising: the sample before the trigger is below the level, the one at it at or
                // above; e.g. level 0, volts[499] = -0.1, volts[500] = 0.2 give -0.1 < 0 and 0.2
                // >= 0. Multiplying by -1 reverses both for falling.
                Assert.True(direction * (volts[at - 1] - level) < 0 && direction * (volts[at] - level) >= 0,
                    "the level is crossed at the trigger: " + volts[at - 1] + ", " + volts[at] + " against " + level);
                form.Close();
            }
        }

        /// <summary>
        /// The pulse-width demo shifted its pulses before the record start (wide pulses, or any
        /// trigger delay), and the logic demo wrote its pattern from the trigger position: both
        /// indexed the record below 0 and stopped the program. The width-less-than modes got the
        /// sine demo instead of pulses.
        /// </summary>
        [Theory]
        [InlineData("TrigEdgeRisingWGE")]
        [InlineData("TrigEdgeFallingWLT")]
        [InlineData("TrigSourceLA")]
        public void DemoCaptureFillsTheRecordWhenTheTriggerLiesBeforeIt(string trigger)
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");
                Ui.Click(form, trigger);
                // The logic source takes a trigger word; the width triggers take width index 40.
                if (trigger == "TrigSourceLA")
                    Ui.Get<TextBox>(form, "tbTrigWord").Text = "10000000";
                else
                    Ui.Get<ComboBox>(form, "cbPulseWidth").SelectedIndex = 40;
                // Index 1 is a delay other than Off, which ScopeEdgeTrigger reaches at index 0.
                Ui.Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 1;
                Ui.Click(form, "btnSingle");
                form.GoCap.PerformClick();
                Ui.Tick(form);

                Assert.True(unit.DataValid);
                Assert.Equal(0, form.HW.vars.GoStat);
                // The width triggers must give exactly two voltages, a baseline and a pulse level;
                // the logic case must contain every byte value.
                if (trigger == "TrigSourceLA")
                    Assert.Equal(256, unit.LogicData.Distinct().Count());
                else
                    Assert.True(unit.AnalogVoltageData[0].Take(1000).Distinct().Count() == 2, "baseline and pulses");
                // Edge trigger and delay Off are put back, since the next window starts with these
                // saved settings.
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");
                form.Close();
            }
        }

        [Fact]
        public void MemoryKeepsTheCopiedCaptureAndShowsIt()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");
                Ui.Click(form, "btnTimingMSO");
                Ui.Click(form, "btnSingle");
                Ui.Click(form, "btnNormal");
                form.GoCap.PerformClick();
                Ui.Tick(form);
                // Both copies are taken from the first capture, and clones of it are kept to
                // compare with the memory afterwards.
                Ui.Click(form, "copyDSODataToMemoryToolStripMenuItem");
                Ui.Click(form, "copyLADataToMemoryToolStripMenuItem");
                double[] volts = (double[])unit.AnalogVoltageData[0].Clone();
                byte[] logic = (byte[])unit.LogicData.Clone();

                // The next capture, on the other edge, leaves the memory as it was.
                Ui.Click(form, "TrigEdgeFalling");
                // GO is still running, so this Tick captures again on the falling edge; the live
                // data must change while both memory copies stay equal.
                Ui.Tick(form);
                form.GoCap.PerformClick();
                Assert.NotEqual(volts, unit.AnalogVoltageData[0]);
                Assert.Equal(volts, unit.AnalogVoltageDataMem[0]);
                Assert.Equal(logic, unit.LogicDataMem);

                // The static flags are cleared first, so each menu click below is known to switch
                // its flag on, and the next two clicks switch both off again.
                frmDSO.Disp.DispDSOMem = frmDSO.Disp.LADispTimingMem = false;
                Ui.Click(form, "displayDSOMemoryToolStripMenuItem");
                Ui.Click(form, "displayLAMemoryToolStripMenuItem");
                Assert.True(frmDSO.Disp.DispDSOMem && frmDSO.Disp.LADispTimingMem);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "displayDSOMemoryToolStripMenuItem").Checked);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "displayLAMemoryToolStripMenuItem").Checked);
                // The memory trace is looked for in the colour GetPen(0, 0, 10) returns.
                int[] rows = Ui.Rows(Ui.Paint(form), form.Setup.GetPen(0, 0, 10).Color);
                Assert.True(rows[1] - rows[0] > frmDSO.Disp.DivHeight, "memory trace rows " + rows[0] + ".." + rows[1]);

                Ui.Click(form, "displayDSOMemoryToolStripMenuItem");
                Ui.Click(form, "displayLAMemoryToolStripMenuItem");
                Assert.False(frmDSO.Disp.DispDSOMem || frmDSO.Disp.LADispTimingMem);
                // Rising is restored for the next window's saved settings.
                Ui.Click(form, "TrigEdgeRising");
                form.Close();
            }
        }
    }

    /// <summary>
    /// Auto setup measures captured records, which come from the unit (its stand-in here).
    /// </summary>
    public class AutoSetupTests : IClassFixture<UnitStandIn>
    {
        [Fact]
        public void AutoSetupCapturesUntilTheSignalFitsTheScreen()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Assert.Equal(form.HW.vars.HARDWARE_FOUND, unit.HardwareStatus);
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");

                Ui.Click(form, "btnAutoSetup");
                // Auto setup starts a run by itself, with GoStat 1, CaptureMode 1 and the MSO
                // timing display already set before any timer tick.
                Assert.Equal(1, form.HW.vars.GoStat);
                Assert.Equal(1, form.HW.vars.CaptureMode);
                Assert.Equal((byte)frmDSO.DispModes.DISP_MSO_TIMING, frmDSO.Disp.DisplayMode);

                // It stops the capture itself once the trace is set.
                var watch = Stopwatch.StartNew();
                // Pumping messages lets the real timer tick; after 20 s the loop gives up and the
                // GoStat assertion fails.
                while (form.HW.vars.GoStat == 1 && watch.ElapsedMilliseconds < 20000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Equal(0, form.HW.vars.GoStat);
                Assert.Equal(0, unit.OffsetDbl[0]);
                double[] volts = unit.AnalogVoltageData[0].Take(1000).ToArray();
                // The result is offset 0 and a trace 3 to 7 divisions tall; e.g. 2 V peak to peak
                // at 0.5 V a division is 4.
                Assert.InRange((volts.Max() - volts.Min()) / unit.vDiv[0], 3, 7);
                form.Close();
            }
        }
    }
}
