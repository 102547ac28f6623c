/*
 * Exercises the measurement functions of frmMeasureSetup on a sine from the window's simulator and
 * on hand-built records fed to one shared instance, M. The pulse tests use a middle level of 200
 * and low and high levels of 80 and 320 (20 and 80 % of the 0 to 400 span), at an interval of 10 a
 * sample, so results can be worked by hand. Each Get takes a record, a start index, an end index
 * and an offset; the period function also returns first and last indexes and formatted text by
 * ref.
 */
using System;
using Xunit;

namespace MSO1800.Tests
{
    // The measurement rows: frmDSO.MeasureSetup's Get functions, called the way DisplayDSOGrid
    // calls them (min and max first, then levels at 20, 50 and 80 % of the span).
    public class MeasureTests
    {
        [Fact]
        public void ADemoSineCaptureReadsItsAmplitudeFrequencyAndPeriod()
        {
            using (var f = Program.NewMainWindow())
            {
                f.Show();
                var v = f.HW.vars;
                var d = v.DSOD[0];
                // The demo sine at 10 us a sample: 10 samples a period.
                v.sampleInterval = 10000;
                // A factor of 1 leaves the interval passed below as sampleInterval unchanged.
                v.RisFactor = 1;
                string status = "";
                Assert.True(f.HW.SimulateData(frmDSO.timer1, ref status, 0));

                // The sine's expected amplitude is 125 counts times the per-count scale.
                double amp = 125 * f.HW.GetVbit(frmDSO.timer1, 0, 0);
                double min = f.MeasureSetup.GetMin(d.AnalogVoltageData[0], 0, 1000, d.OffsetDbl[0]);
                double max = f.MeasureSetup.GetMax(d.AnalogVoltageData[0], 0, 1000, d.OffsetDbl[0]);
                // Ten samples a period: the samples nearest the peaks lie within cos(pi/10) of them,
                // less a count.
                Assert.InRange(-min, 0.9 * amp, amp);
                Assert.InRange(max, 0.9 * amp, amp);

                // low = min + 0.2·span, high = min + 0.8·span, mid = min + 0.5·span, as
                // DisplayDSOGrid passes them.
                double low = (min - max) * 0.8 + max, high = (min - max) * 0.2 + max, mid = (min - max) * 0.5 + max;
                int first = 0, last = 0;
                // The seeded text must be replaced by the formatted frequency.
                string text = "999.999";
                f.MeasureSetup.GetPeriodOrCycles(d.AnalogVoltageData[0], 0, 1000, mid, low, high, 'F',
                    v.sampleInterval / (double)v.RisFactor, 1000, ref first, ref last, ref text, d.OffsetDbl[0]);
                Assert.Equal("10.000KHz", text);
                double period = f.MeasureSetup.GetPeriodOrCycles(d.AnalogVoltageData[0], 0, 1000, mid, low, high, 'P',
                    v.sampleInterval / (double)v.RisFactor, 1000, ref first, ref last, ref text, d.OffsetDbl[0]);
                Assert.Equal(10, (int)period);
                f.Close();
            }
        }

        // Trapezoid pulses of 0 and 400 mV, period 100 samples: up from 0 to 10, high to 50,
        // down to 60, low to 100.
        static double[] Pulses()
        {
            var r = new double[1024];
            for (int i = 0; i < r.Length; i++)
            {
                int p = i % 100;
                // Within each 100-sample period, p 0–9 rises by 40 a sample, 10–49 holds 400,
                // 50–59 falls by 40, and 60–99 holds 0.
                r[i] = p < 10 ? 40 * p : p < 50 ? 400 : p < 60 ? 400 - 40 * (p - 50) : 0;
            }
            return r;
        }

        static readonly frmMeasureSetup M = new frmMeasureSetup();

        static double Period(double[] r, int Start, int End, char Style, ref string Text)
        {
            int a = 0, b = 0;
            // The levels are fixed at mid 200, low 80 and high 320, with an interval of 10. The
            // first and last indexes are dropped.
            return M.GetPeriodOrCycles(r, Start, End, 200, 80, 320, Style, 10, 1000, ref a, ref b, ref Text, 0);
        }

        [Fact]
        public void EdgesAndPulsesAreTimedAtTheirLevels()
        {
            double[] r = Pulses();
            string text = "";
            // The rise crosses 80 at p = 2 and 320 at p = 8, which is 6 samples. The widths run
            // from the 200 crossings at p = 5 to p = 55 and then to 105, 50 samples each. 50 × 10
            // gives "500nS".
            Assert.Equal(6, M.GetRiseT(r, 0, 1000, 80, 320, 0), 6);
            Assert.Equal(6, M.GetFallT(r, 0, 1000, 80, 320, 0), 6);
            Assert.Equal(50, M.GetPosWidthT(r, 0, 1000, 200, 10, ref text), 6);
            Assert.Equal(50, M.GetNegWidthT(r, 0, 1000, 200, 10, ref text), 6);
            Assert.Equal("500nS", text);
            Assert.Equal(200, M.GetMeanV(r, 0, 1000, 0), 6);
            // An offset of 100 is subtracted from the minimum of 0, giving -100.
            Assert.Equal(-100, M.GetMin(r, 0, 1000, 100), 6);
        }

        // The whole record holds starts at 5, 105 ... 905; cursors at 150 and 460 hold three.
        [Theory]
        [InlineData(0, 1000, 9)]
        [InlineData(150, 460, 2)]
        public void CyclesAndPeriodFollowTheRange(int Start, int End, int Cycles)
        {
            double[] r = Pulses();
            string text = "";
            // The rising middle crossings at 5 … 905 give 10 edges and 9 cycles. Between 150 and
            // 460, the crossings at 205, 305 and 405 give 2.
            Assert.Equal(Cycles, Period(r, Start, End, 'C', ref text));
            Assert.Equal(100, Period(r, Start, End, 'P', ref text), 6);
            // A period of 100 samples at 10 ns a sample is 1 µs, which is 1e6 Hz.
            Assert.Equal(1e6, Period(r, Start, End, 'F', ref text), 3);
            Assert.Equal("1.000MHz", text);
        }

        [Fact]
        public void ARippleAcrossTheMiddleLevelIsNoCycle()
        {
            double[] r = Pulses();
            // Samples 20 and 21 of each high stretch drop to 150, below the middle level but not
            // down to the low level of 80, so no extra cycle may be counted.
            for (int i = 20; i < 1000; i += 100)
                r[i] = r[i + 1] = 150;
            string text = "";
            Assert.Equal(9, Period(r, 0, 1000, 'C', ref text));
        }

        // 0 to 30 holds one rising edge and no whole cycle; 20 to 45 holds no edge.
        [Fact]
        public void WithoutAWholeEdgeOrCycleTheRowsSayNaN()
        {
            double[] r = Pulses();
            string text = "";
            // The range 0–30 holds only the crossing at 5, so cycles and period are 0 and the
            // frequency is NaN.
            Assert.Equal(0, Period(r, 0, 30, 'C', ref text));
            Assert.Equal(0, Period(r, 0, 30, 'P', ref text));
            Assert.True(double.IsNaN(Period(r, 0, 30, 'F', ref text)));
            Assert.Equal("NaNHz", text);
            // Samples 20 to 45 all sit at 400, so there is no edge to time.
            Assert.True(double.IsNaN(M.GetRiseT(r, 20, 45, 80, 320, 0)));
            Assert.True(double.IsNaN(M.GetFallT(r, 20, 45, 80, 320, 0)));
            Assert.True(double.IsNaN(M.GetPosWidthT(r, 20, 45, 200, 10, ref text)));
            Assert.Equal("NaNnS", text);
        }

        [Fact]
        public void ACRMSOfASinePartCycleCountsWholeCyclesOnly()
        {
            var r = new double[1024];
            // The sine has a 400-sample period, a mean of 50 and an amplitude of 100, so 0–1000
            // holds 2.5 periods. The RMS matches 100/√2 only if the half period is left out. -50
            // and 150 are the sine's minimum and maximum.
            for (int i = 0; i < r.Length; i++)
                r[i] = 50 + 100 * Math.Sin(2 * Math.PI * i / 400.0);
            Assert.Equal(100 / Math.Sqrt(2), M.GetACRMS(r, 0, 1000, 0, -50, 150), 1);
        }
    }
}
