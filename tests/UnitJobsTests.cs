using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    /// <summary>
    /// Jobs run against the unit's stand-in (stubs/unit): repetitive sampling, TDR, calibration
    /// mode, two units, and pulling a unit out while capturing.
    /// </summary>
    public class UnitJobsTests : IClassFixture<UnitStandIn>
    {
        // The EEPROM image the UnitStandIn fixture gives unit 0.
        static readonly string Eeprom0 = Path.Combine(Path.GetTempPath(), "unit-standin-test-eeprom.bin");

        static object Member(frmDSO form, string name)
        {
            return typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        static object Call(frmDSO form, string name, params object[] args)
        {
            return typeof(frmDSO).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(form, args);
        }

        /// <summary>
        /// Shows the main window in MSO mode with the Auto trigger, whatever an earlier run saved.
        /// </summary>
        static void Show(frmDSO form)
        {
            form.Show();
            ((ToolStripButton)Member(form, "btnTimingMSO")).PerformClick();
            ((Button)Member(form, "btnAuto")).PerformClick();
        }

        static void WaitFor(Func<bool> done, int ms = 20000)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Plugs unit n in (start.sh) or pulls it out (stop.sh), and gives this process's
        /// registry the same entries, as the fixture does for unit 0.
        /// </summary>
        static void Unit(string script, int n, string eeprom)
        {
            string exe = Path.Combine(UnitStandIn.Dir, "run", "UnitRegistry.exe");
            if (script == "stop.sh")
                AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { "remove", n.ToString() });
            var psi = new ProcessStartInfo("sh", Path.Combine(UnitStandIn.Dir, script)) { UseShellExecute = false };
            psi.EnvironmentVariables["UNIT"] = n.ToString();
            psi.EnvironmentVariables["UNIT_EEPROM"] = eeprom;
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            if (script == "start.sh")
                AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { "set", Path.Combine(UnitStandIn.Dir, n == 0 ? "run" : "run" + n, "host"), n.ToString() });
        }

        /// <summary>
        /// Draws the window as its Paint handler does and counts the pixels of unit 0's channel 1
        /// trace colour inside the scope grid.
        /// </summary>
        static int TracePixels(frmDSO form)
        {
            Rectangle area = frmDSO.Disp.DataDSOArea;
            Color trace = form.Setup.GetPen(0, 0, 9).Color;
            int count = 0;
            using (var bmp = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    Call(form, "DisplayBody", g, (byte)2);
                }
                for (int x = area.Left + 1; x < area.Right - 1; x++)
                    for (int y = area.Top + 1; y < area.Bottom - 1; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == trace.ToArgb())
                            count++;
            }
            return count;
        }

        /// <summary>
        /// Runs Act, closing every message box it opens; returns how many there were.
        /// </summary>
        static int ClosingMessageBoxes(Action Act)
        {
            int shown = 0;
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    shown++;
                    f.Close();
                }
            };
            t.Start();
            Act();
            t.Stop();
            return shown;
        }

        [Fact]
        public void GoAtARepetitiveSamplingRateCapturesAndDrawsChannel1()
        {
            using (var form = Program.NewMainWindow())
            {
                Show(form);
                var unit = form.HW.vars.DSOD[0];
                var knobRate = (KnobControl.KnobControl)Member(form, "knobRate");
                knobRate.Value = knobRate.Maximum;
                Assert.Equal(10, form.HW.vars.RisFactor);

                form.GoCap.PerformClick();
                // One repetitive-sampling record takes RisFactor * 8 + 20 captures.
                WaitFor(() => unit.TriggerCnt >= 110);
                Assert.True(unit.TriggerCnt >= 110);
                Assert.True(TracePixels(form) > 500);
                form.GoCap.PerformClick();
                // The title and a saved file give the time of the last capture.
                Assert.NotEqual("", unit.CaptureTime);
                Assert.EndsWith("Data captured at: " + unit.CaptureTime, form.Text);
                string file = FileTests.NewFile("unit-capture.msd");
                Call(form, "FileSaveBody", file, ".msd", false);
                Assert.Contains("CaptureTime=" + unit.CaptureTime, File.ReadAllLines(file));
                form.Close();
            }
        }

        [Fact]
        public void TdrCapturesFromTheUnitAndTheVelocityScalesTheDistance()
        {
            using (var form = Program.NewMainWindow())
            {
                Show(form);
                var unit = form.HW.vars.DSOD[0];
                // The settings from before TDR: a pulse-width trigger (the mode buttons then leave
                // the level knob alone), offset and level off their TDR values, AC coupling.
                var knobRate = (KnobControl.KnobControl)Member(form, "knobRate");
                var knobOffset = (KnobControl.KnobControl)Member(form, "knobOffset");
                var knobTriggerLevel = (KnobControl.KnobControl)Member(form, "knobTriggerLevel");
                var couple = (ToolStripDropDownItem)Member(form, "toolStripCouple");
                ((ToolStripMenuItem)Member(form, "TrigEdgeRisingWGE")).PerformClick();
                knobOffset.Value += 2;
                knobTriggerLevel.Value += 3;
                int rate = knobRate.Value;
                string rateLabel = knobRate.ItemStgList[rate], sampleRate = (string)Call(form, "GetSampleRate");
                string offsetLabel = knobOffset.ItemStgList[knobOffset.Value], levelLabel = knobTriggerLevel.ItemStgList[knobTriggerLevel.Value], coupling = couple.Text;
                double offset = unit.OffsetDbl[0], level = unit.TrigLevel[0];
                ((ToolStripButton)Member(form, "btnTDR")).PerformClick();
                ((ToolStripButton)Member(form, "TDRpulse")).PerformClick();
                form.GoCap.PerformClick();
                WaitFor(() => unit.TriggerCnt >= 3);
                Assert.Equal(4, frmDSO.Disp.DisplayMode);
                Assert.True(unit.TriggerCnt >= 3);
                Assert.True(TracePixels(form) > 200);

                // A cursor reads as the distance to a reflection: at a velocity of 0.99 it is half
                // as far again as at 0.66.
                var vop = (ToolStripComboBox)Member(form, "toolStripComboBoxVOP");
                vop.SelectedIndex = 33;
                string at66 = (string)Call(form, "CalcTimeFromPosition", 400, 'T', true);
                vop.SelectedIndex = 0;
                Assert.Equal(0.99, unit.TDRVelocityFactor);
                string at99 = (string)Call(form, "CalcTimeFromPosition", 400, 'T', true);
                Assert.Equal("m", at66.Substring(at66.Length - 1));
                Assert.Equal("m", at99.Substring(at99.Length - 1));
                Assert.Equal(1.5 * double.Parse(at66.TrimEnd('c', 'k', 'm')), double.Parse(at99.TrimEnd('c', 'k', 'm')), 2);
                vop.SelectedIndex = 99 - 57;
                form.GoCap.PerformClick();

                // Leaving TDR puts the rate knob back where it was; entering again sets TDR's own
                // rate, the velocity chosen and the velocity list 99 .. 1 once.
                for (int again = 0; again < 2; again++)
                {
                    ((ToolStripButton)Member(form, "btnTimingDSO")).PerformClick();
                    Assert.Equal(rate, knobRate.Value);
                    Assert.Equal(rateLabel, knobRate.ItemStgList[knobRate.Value]);
                    Assert.Equal(sampleRate, (string)Call(form, "GetSampleRate"));
                    Assert.Equal(offsetLabel, knobOffset.ItemStgList[knobOffset.Value]);
                    Assert.Equal(offset, unit.OffsetDbl[0]);
                    Assert.Equal(levelLabel, knobTriggerLevel.ItemStgList[knobTriggerLevel.Value]);
                    Assert.Equal(level, unit.TrigLevel[0]);
                    Assert.Equal(coupling, couple.Text);
                    ((ToolStripButton)Member(form, "btnTDR")).PerformClick();
                    Assert.Equal(99, vop.Items.Count);
                    Assert.Equal("57", vop.SelectedItem);
                    vop.SelectedIndex = vop.Items.Count - 66;
                    Assert.Equal("66", vop.SelectedItem);
                    Assert.Equal(at66, (string)Call(form, "CalcTimeFromPosition", 400, 'T', true));
                    vop.SelectedIndex = 99 - 57;
                }
                form.Close();
            }
        }

        [Fact]
        public void OffsetCalibrationIsWrittenToTheEepromAndReadBack()
        {
            using (var form = Program.NewMainWindow())
            {
                Show(form);
                var unit = form.HW.vars.DSOD[0];
                // The CAL argument shows the calibration buttons.
                Button Offset = (Button)Member(form, "btnCalibrate"), Stop = (Button)Member(form, "btnCalibrateStop"),
                    Write = (Button)Member(form, "bWriteEEP"), Read = (Button)Member(form, "bReadEprom");
                Offset.Visible = Stop.Visible = Write.Visible = Read.Visible = true;

                // Centre, bottom and top searches of the offset DAC, then the volts per DAC step.
                // The stand-in moves the samples 0.3 counts per DAC step; at 0.482 mV a count the
                // +/-150 mV targets lie 2075 steps apart: 300 / 2075 = 0.1446.
                Offset.PerformClick();
                WaitFor(() => unit.CalStage >= 4, 120000);
                Stop.PerformClick();
                Assert.InRange(unit.OffsetVBit[0], 0.144, 0.146);
                Assert.InRange(unit.OffsetCenterVal[0], 2075, 2079);
                double vbit = unit.OffsetVBit[0];
                int centre = unit.OffsetCenterVal[0];

                // Writing ends with a message that it is done.
                Assert.True(ClosingMessageBoxes(() => Write.PerformClick()) >= 1);
                unit.OffsetVBit[0] = 0;
                unit.OffsetCenterVal[0] = 0;
                Read.PerformClick();
                Assert.Equal(vbit, unit.OffsetVBit[0]);
                Assert.Equal(centre, unit.OffsetCenterVal[0]);
                Assert.Equal("OVB=" + vbit + " OC=" + centre, form.tbCalOffset_CH1.Text);

                form.HW.EraseEprom(form.HW.vars.serialPort1[0], frmDSO.timer1, 0);
                form.Close();
            }
        }

        [Fact]
        public void TwoUnitsAreFoundAndTheChosenOneTakesTheKnobs()
        {
            string eeprom1 = Path.Combine(Path.GetTempPath(), "unit-jobs-test-eeprom1.bin");
            File.Delete(eeprom1);
            // A program run with unit 0 alone, before unit 1 is plugged in.
            using (var form = Program.NewMainWindow())
            {
                Show(form);
                Assert.Equal(1, form.HW.vars.TotalMSO);
                form.Close();
            }
            Unit("start.sh", 1, eeprom1);
            try
            {
                // The unit key's values, where a new program process reads them, name both ports.
                string values = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"),
                    "LocalMachine", "system", "currentcontrolset", "enum", "usb", "vid_3195&pid_f190", "00005a5a", "values.xml"));
                Assert.Contains(Path.Combine(UnitStandIn.Dir, "run", "host"), values);
                Assert.Contains(Path.Combine(UnitStandIn.Dir, "run1", "host"), values);
                using (var form = Program.NewMainWindow())
                {
                    Show(form);
                    var units = form.HW.vars.DSOD;
                    Assert.Equal(2, form.HW.vars.TotalMSO);
                    Assert.Equal(form.HW.vars.HARDWARE_FOUND, units[1].HardwareStatus);
                    var rdMSO1 = (RadioButton)Member(form, "rdMSO1");
                    Assert.True(rdMSO1.Visible);
                    // Unit 1 is drawn before it has ever been chosen.
                    TracePixels(form);

                    form.GoCap.PerformClick();
                    WaitFor(() => units[0].TriggerCnt >= 3 && units[1].TriggerCnt >= 3);
                    Assert.True(units[1].TriggerCnt >= 3);

                    rdMSO1.PerformClick();
                    Assert.Equal(1, frmDSO.ActiveMSO);
                    double vDiv0 = units[0].vDiv[0], vDiv1 = units[1].vDiv[0];
                    var knobVDiv = (KnobControl.KnobControl)Member(form, "knobVDiv");
                    knobVDiv.Value = knobVDiv.Value > 0 ? knobVDiv.Value - 1 : 1;
                    Assert.NotEqual(vDiv1, units[1].vDiv[0]);
                    Assert.Equal(vDiv0, units[0].vDiv[0]);
                    form.GoCap.PerformClick();
                    form.Close();
                }
            }
            finally
            {
                Unit("stop.sh", 1, eeprom1);
                File.Delete(eeprom1);
            }
        }

        [Fact]
        public void PullingTheUnitOutWhileCapturingLeavesTheCaptureLoopRunning()
        {
            using (var form = Program.NewMainWindow())
            {
                Show(form);
                var unit = form.HW.vars.DSOD[0];
                form.GoCap.PerformClick();
                WaitFor(() => unit.TriggerCnt >= 3);
                try
                {
                    Unit("stop.sh", 0, Eeprom0);
                    // The capture timer polls the lost port on; nothing escapes its ticks.
                    WaitFor(() => false, 1000);
                    Assert.True(frmDSO.timer1.Enabled);
                }
                finally
                {
                    Unit("start.sh", 0, Eeprom0);
                }
                // As the lost-connection warning leaves it: closing then sends nothing to the unit.
                unit.HardwareStatus = form.HW.vars.HARDWARE_DEMO_MODE;
                form.Close();
            }
        }
    }
}
