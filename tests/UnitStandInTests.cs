using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    /// <summary>
    /// Starts the unit's stand-in (stubs/unit/start.sh: socat pair, unit.py, registry entries)
    /// with a blank EEPROM image of its own, and stops it again (stop.sh). The registry entries
    /// are also set and removed in this process, through UnitRegistry.exe, so the registry that
    /// mono keeps in memory here sees them come and go. The test project gives the test host
    /// LD_PRELOAD=stubs/unit/run/ptyioctl.so, without which SerialPort cannot open the
    /// pseudo-terminal, and a MONO_REGISTRY_PATH of its own.
    /// </summary>
    public class UnitStandIn : IDisposable
    {
        public static readonly string Dir = Path.GetFullPath(Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "unit"));
        readonly string eeprom = Path.Combine(Path.GetTempPath(), "unit-standin-test-eeprom-" + Process.GetCurrentProcess().Id + ".bin");

        public UnitStandIn()
        {
            if (!File.ReadAllText("/proc/self/maps").Contains("ptyioctl.so"))
                throw new InvalidOperationException("The test host needs LD_PRELOAD=" + Path.Combine(Dir, "run", "ptyioctl.so"));
            File.Delete(eeprom);
            Run("start.sh");
            Registry("set", Path.Combine(Dir, "run", "host"));
        }

        public void Dispose()
        {
            try
            {
                Registry("remove");
            }
            finally
            {
                Run("stop.sh");
                File.Delete(eeprom);
            }
        }

        void Run(string script)
        {
            var psi = new ProcessStartInfo("sh", Path.Combine(Dir, script)) { UseShellExecute = false };
            psi.EnvironmentVariables["UNIT_EEPROM"] = eeprom;
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        static void Registry(params string[] args)
        {
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Dir, "run", "UnitRegistry.exe"), args);
        }
    }

    public class UnitStandInTests : IClassFixture<UnitStandIn>
    {
        static void WaitFor(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        static double Mean(double[] volts)
        {
            double sum = 0;
            for (int i = 0; i < 1000; i++)
                sum += volts[i];
            return sum / 1000;
        }

        static KnobControl.KnobControl Knob(frmDSO form, string name)
        {
            return (KnobControl.KnobControl)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void StartFindsTheUnitAndGoCapturesItsSignalRepeatedly()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Assert.Equal(form.HW.vars.HARDWARE_FOUND, unit.HardwareStatus);

                // 500 ns a sample: one record per sample, no repetitive sampling.
                Knob(form, "knobRate").Value = 12;
                Assert.Equal(1, form.HW.vars.RisFactor);

                form.GoCap.PerformClick();
                WaitFor(() => unit.TriggerCnt >= 3);
                // The stand-in's sine: +/- 200 counts; its logic lines count up every 8 samples.
                int min = 1023, max = 0;
                for (int i = 0; i < 1000; i++)
                {
                    min = Math.Min(min, unit.AnalogData[0][i]);
                    max = Math.Max(max, unit.AnalogData[0][i]);
                }
                Assert.InRange(max - min, 396, 402);
                Assert.Equal((byte)(unit.LogicData[100] + 1), unit.LogicData[108]);

                // A new offset goes to the unit's offset DAC, and the next captures move by it.
                double before = Mean(unit.AnalogVoltageData[0]), offset = unit.OffsetDbl[0];
                Knob(form, "knobOffset").Value += 3;
                int count = unit.TriggerCnt;
                WaitFor(() => unit.TriggerCnt >= count + 3);
                form.GoCap.PerformClick();
                Assert.InRange(Mean(unit.AnalogVoltageData[0]) - before, unit.OffsetDbl[0] - offset - 10, unit.OffsetDbl[0] - offset + 10);
                form.Close();
            }
        }

        [Fact]
        public void CalibrationWrittenToTheEepromIsReadBackAtTheNextStart()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                unit.SerialNumber = 4242;
                unit.vbit[0] = 0.5;
                unit.OffsetCenterVal[0] = 2000;
                unit.vbitDiv10[0] = 4.9;
                // As bWriteEEP_Click writes it.
                form.HW.EraseEprom(form.HW.vars.serialPort1[0], frmDSO.timer1, 0);
                form.HW.WriteEprom(form.HW.vars.serialPort1[0], frmDSO.timer1, 0);
                form.Close();
            }
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                Assert.Equal("4242", form.ebSerialNum.Text);
                Assert.Equal(4.9, unit.vbitDiv10[0], 4);
                // As bReadEprom_Click reads page 1.
                form.HW.ReadEpromPage(form.HW.vars.serialPort1[0], frmDSO.timer1, 0, 1);
                Assert.Equal(0.5, unit.vbit[0], 4);
                Assert.Equal(2000, unit.OffsetCenterVal[0]);
                form.Close();
            }
        }
    }
}
