/*
 * Drives the FFT view of the main window through its toolbar and menu controls and checks the
 * spectra it computes from a sine written into unit 0's analog record. Each test opens a window
 * with the FFT button already clicked. It writes one record and runs one FFT pass through Capture,
 * then reads FFTDataRe, FFTAvgRe, FFTMemRe or FFTDCComp of the same unit. Expected magnitudes are
 * turned from raw counts into volts with the window's own per-count scale, so the checks do not
 * depend on the volts per division the window opens with.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    // The FFT view: frmDSO.CalcFFT runs FFTCalc.FFTR2Dif on the captured record of unit 0.
    public class FFTTests
    {
        /// <summary>
        /// A sine of k whole periods in the 1024-sample record lands in bin k, so 64 periods put
        /// the peak at index 64, well inside the 1 to 511 range that Peak scans.
        /// </summary>
        const int Bin = 64;

        /// <summary>
        /// The FFT button is clicked after Show, so every test starts in the FFT display. The
        /// caller owns the returned window and disposes it.
        /// </summary>
        static frmDSO Open()
        {
            var f = Program.NewMainWindow();
            f.Show();
            Ctl<ToolStripButton>(f, "btnFFT").PerformClick();
            return f;
        }

        /// <summary>
        /// GetField returns null when no private instance field has this name, so a renamed control
        /// fails here with a NullReferenceException.
        /// </summary>
        static T Ctl<T>(frmDSO f, string name)
        {
            return (T)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        // A sine of Amp counts, Cycles periods in the 1024-sample record, about the raw centre
        // shifted by Dc counts, then one capture's worth of FFT as the capture code runs it.
        static void Capture(frmDSO f, double Amp, double Cycles = Bin, int Dc = 0)
        {
            var d = f.HW.vars.DSOD[0];
            for (int i = 0; i < 1024; i++)
                d.AnalogData[0][i] = (ushort)Math.Round(512 - Dc - Amp * Math.Sin(2 * Math.PI * Cycles * i / 1024));
            f.CalcFFT(0);
            // The count advances after each pass, as after a capture. The averaging test depends
            // on two passes giving the mean of 100 and 200.
            d.FFTAVGCaptureCount[0]++;
        }

        static double Volts(frmDSO f, double Counts)
        {
            // The result of GetVbit for unit 0, channel 0 is divided by 1000. If it returned 20,
            // then 100 counts would be 2.
            return Counts * f.HW.GetVbit(frmDSO.timer1, 0, 0) / 1000;
        }

        // Within 1 %: a record of whole counts reads a sine slightly below its amplitude.
        static void Near(double Expected, double Actual)
        {
            // The tolerance is 1 % of the expected value plus 0.001. An expected 2.0 allows
            // ±0.021, and an expected 0, such as a suppressed bin 0, still has 0.001.
            Assert.Equal(Expected, Actual, Math.Abs(Expected) * 0.01 + 0.001);
        }

        static int Peak(double[] s)
        {
            // The scan starts at bin 1 and stops below 512, so bin 0 (DC) and the mirrored upper
            // half of the 1024-point spectrum never count as the peak.
            int p = 1;
            for (int i = 1; i < 512; i++)
                if (s[i] > s[p]) p = i;
            return p;
        }

        [Fact]
        public void ASineShowsOnePeakAtItsFrequencyAndAmplitude()
        {
            using (var f = Open())
            {
                Capture(f, 100);
                double[] s = f.HW.vars.DSOD[0].FFTDataRe[0];
                Assert.Equal(Bin, Peak(s));
                Near(Volts(f, 100), s[Bin]);
                // A whole number of periods with the window the form opens with puts all the
                // energy in one bin, so both neighbours stay near zero.
                Assert.True(s[Bin - 1] < 0.001 && s[Bin + 1] < 0.001);
                f.Close();
            }
        }

        // Menu order: Dual Channel, Power dB, Linear RMS, dBV Peak, dBV RMS (FFTMode 4, 0, 1, 2, 3).
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void TheTypeMenuSetsTheUnitsTheScaleIsDrawnIn(int Item)
        {
            using (var f = Open())
            {
                Capture(f, 100);
                Ctl<ToolStripComboBox>(f, "toolStripFFTType").SelectedIndex = Item;
                double peak = Volts(f, 100), rms = peak / Math.Sqrt(2);
                // Expected values are indexed by menu item. Items 0 and 3 expect peak volts, 1 the
                // RMS power into 50 ohms in dB relative to 1 mW, 2 the RMS in dBV, and 4 RMS
                // volts. A 2 V peak gives RMS 1.414, 3.01 dBV and 10·log10(40) = 16.02 dB.
                double[] expected = { peak, 10 * Math.Log10(rms * rms / 50 / 0.001), 20 * Math.Log10(rms), peak, rms };
                Near(expected[Item], f.HW.vars.DSOD[0].FFTDataRe[0][Bin]);
                f.Close();
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void EveryWindowReadsASineOnABinAtItsAmplitude(int Window)
        {
            using (var f = Open())
            {
                Capture(f, 100);
                // The window is changed after the capture, so the check expects the selection
                // change to recompute the spectrum from the same record, with each window's gain
                // corrected back to the sine's amplitude.
                Ctl<ToolStripComboBox>(f, "toolStripFFTWindow").SelectedIndex = Window;
                Near(Volts(f, 100), f.HW.vars.DSOD[0].FFTDataRe[0][Bin]);
                f.Close();
            }
        }

        [Fact]
        public void HanningLeaksLessThanTheRectangleBetweenBins()
        {
            using (var f = Open())
            {
                var combo = Ctl<ToolStripComboBox>(f, "toolStripFFTWindow");
                // Bin + 0.5 puts the sine halfway between bins 64 and 65, which is the worst case
                // for leakage. Bin 84, twenty bins away, is where the rectangle's slowly falling
                // sidelobes and Hann's fast ones differ most.
                Capture(f, 100, Bin + 0.5);
                double rect = f.HW.vars.DSOD[0].FFTDataRe[0][Bin + 20];
                combo.SelectedIndex = 1;
                double hann = f.HW.vars.DSOD[0].FFTDataRe[0][Bin + 20];
                Assert.True(hann < rect / 10, hann + " vs " + rect);
                f.Close();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DCSuppressionEmptiesBinZeroAndKeepsTheDCComponent(bool Suppress)
        {
            using (var f = Open())
            {
                var d = f.HW.vars.DSOD[0];
                // The flag is set before Capture because the FFT pass reads it. Bin 64 must read
                // the same either way.
                d.FFTDCSuppression = Suppress;
                Capture(f, 100, Bin, 50);
                // The DC component, 50 counts, is recorded whether or not bin 0 is emptied.
                Near(Volts(f, 50), d.FFTDCComp[0]);
                Near(Suppress ? 0 : Volts(f, 50), d.FFTDataRe[0][0]);
                Near(Volts(f, 100), d.FFTDataRe[0][Bin]);
                f.Close();
            }
        }

        [Fact]
        public void AveragingRunsOverCapturesUntilReset()
        {
            using (var f = Open())
            {
                var d = f.HW.vars.DSOD[0];
                Ctl<ToolStripMenuItem>(f, "FFToolStripAvgOn").PerformClick();
                Assert.True(d.FFTAvgStat[0]);
                Capture(f, 100);
                Capture(f, 200);
                // Two passes of 100 and 200 counts with averaging on must average to 150 counts in
                // bin 64.
                Near(Volts(f, 150), d.FFTAvgRe[0][Bin]);

                Ctl<ToolStripMenuItem>(f, "FFTToolStripAVGreset").PerformClick();
                // After a reset the average is zero, and the next pass alone sets it to 200, so
                // earlier captures no longer count.
                Assert.Equal(0, d.FFTAvgRe[0][Bin]);
                Capture(f, 200);
                Near(Volts(f, 200), d.FFTAvgRe[0][Bin]);
                f.Close();
            }
        }

        [Fact]
        public void StoredSpectrumStaysWhileNewCapturesComeIn()
        {
            using (var f = Open())
            {
                var d = f.HW.vars.DSOD[0];
                Capture(f, 100);
                Ctl<ToolStripMenuItem>(f, "storeFFTToMemoryToolStripMenuItem").PerformClick();
                Capture(f, 200);
                // The stored copy keeps the first spectrum while FFTDataRe moves on to the second.
                Near(Volts(f, 100), d.FFTMemRe[0][Bin]);
                Near(Volts(f, 200), d.FFTDataRe[0][Bin]);
                f.Close();
            }
        }
    }
}
