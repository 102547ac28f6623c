using System;

namespace MSO1800
{
    /// <summary>
    /// The measurement readouts: each Get function scans one voltage record (mV) from Start up
    /// to, but not including, End. Levels passed in are relative to the channel offset, except
    /// for the pulse widths, whose level already has the offset added. Times come back as
    /// (fractional) sample positions for frmDSO.CalcTimeFromPosition. Where the range holds no
    /// full edge, pulse or cycle, the value is NaN, shown like the phase row's "NaN".
    /// </summary>
    public class frmMeasureSetup
    {
        public double GetMin(double[] Data, int Start, int End, double Offset)
        {
            ClampRange(Data, ref Start, ref End);
            double min = Data[Start];
            for (int i = Start; i < End; i++)
                if (Data[i] < min) min = Data[i];
            return min - Offset;
        }

        public double GetMax(double[] Data, int Start, int End, double Offset)
        {
            ClampRange(Data, ref Start, ref End);
            double max = Data[Start];
            for (int i = Start; i < End; i++)
                if (Data[i] > max) max = Data[i];
            return max - Offset;
        }

        public double GetMeanV(double[] Data, int Start, int End, double Offset)
        {
            ClampRange(Data, ref Start, ref End);
            double sum = 0;
            for (int i = Start; i < End; i++)
                sum += Data[i];
            return sum / (End - Start) - Offset;
        }

        /// <summary>
        /// RMS about the mean. When the range holds at least one full cycle at the level midway
        /// between Min and Max, only whole cycles are used, so a part cycle does not bias it.
        /// </summary>
        public double GetACRMS(double[] Data, int Start, int End, double Offset, double Min, double Max)
        {
            ClampRange(Data, ref Start, ref End);
            double mid = (Min + Max) / 2 + Offset;
            int first = -1, last = -1;
            for (int i = Start + 1; i < End; i++)
            {
                if (Data[i - 1] < mid && Data[i] >= mid)
                {
                    if (first < 0) first = i;
                    last = i;
                }
            }
            if (first >= 0 && last > first)
            {
                Start = first;
                End = last;
            }
            double mean = GetMeanV(Data, Start, End, 0);
            double sum = 0;
            for (int i = Start; i < End; i++)
                sum += (Data[i] - mean) * (Data[i] - mean);
            return Math.Sqrt(sum / (End - Start));
        }

        /// <summary>
        /// Time of the first full rising edge: from its crossing of the Low (20 %) level to its
        /// crossing of the High (80 %) level.
        /// </summary>
        public double GetRiseT(double[] Data, int Start, int End, double Low, double High, double Offset)
        {
            ClampRange(Data, ref Start, ref End);
            double tLow = double.NaN;
            for (int i = Start + 1; i < End; i++)
            {
                double a = Data[i - 1] - Offset, b = Data[i] - Offset;
                if (a < Low && b >= Low)
                    tLow = Cross(i, a, b, Low);
                if (!double.IsNaN(tLow) && a < High && b >= High)
                    return Cross(i, a, b, High) - tLow;
            }
            return double.NaN;
        }

        /// <summary>
        /// Time of the first full falling edge: from the High (80 %) level down to the Low
        /// (20 %) level.
        /// </summary>
        public double GetFallT(double[] Data, int Start, int End, double Low, double High, double Offset)
        {
            ClampRange(Data, ref Start, ref End);
            double tHigh = double.NaN;
            for (int i = Start + 1; i < End; i++)
            {
                double a = Data[i - 1] - Offset, b = Data[i] - Offset;
                if (a > High && b <= High)
                    tHigh = Cross(i, a, b, High);
                if (!double.IsNaN(tHigh) && a > Low && b <= Low)
                    return Cross(i, a, b, Low) - tHigh;
            }
            return double.NaN;
        }

        /// <summary>
        /// Width of the first whole pulse above Level; ReadVStg gets it as a time.
        /// </summary>
        public double GetPosWidthT(double[] Data, int Start, int End, double Level, double SampleInterval, ref string ReadVStg)
        {
            return PulseWidth(Data, Start, End, Level, 1, SampleInterval, ref ReadVStg);
        }

        /// <summary>
        /// Width of the first whole pulse below Level; ReadVStg gets it as a time.
        /// </summary>
        public double GetNegWidthT(double[] Data, int Start, int End, double Level, double SampleInterval, ref string ReadVStg)
        {
            return PulseWidth(Data, Start, End, Level, -1, SampleInterval, ref ReadVStg);
        }

        /// <summary>
        /// A cycle starts where the signal, having been at or below Low (20 %), rises through
        /// Mid (50 %) and goes on to High (80 %); the two levels keep noise about Mid from
        /// counting. Style 'C' returns the number of whole cycles between the first and last
        /// such start, 'P' the mean period in whole sample positions (0 without a whole cycle), and
        /// 'F' the frequency in Hz from SampleInterval (ns per position), also written to
        /// ReadVStg as text. FirstPos and LastPos get the first and last start (-1 if none).
        /// NumPoints caps the positions scanned.
        /// </summary>
        public double GetPeriodOrCycles(double[] Data, int Start, int End, double Mid, double Low, double High, char Style,
            double SampleInterval, int NumPoints, ref int FirstPos, ref int LastPos, ref string ReadVStg, double Offset)
        {
            if (End > NumPoints) End = NumPoints;
            ClampRange(Data, ref Start, ref End);
            bool armed = false;
            double tMid = double.NaN, tFirst = double.NaN, tLast = double.NaN;
            int starts = 0;
            for (int i = Start; i < End; i++)
            {
                double b = Data[i] - Offset;
                if (b <= Low)
                    armed = true;
                if (i > Start)
                {
                    double a = Data[i - 1] - Offset;
                    if (a < Mid && b >= Mid)
                        tMid = Cross(i, a, b, Mid);
                }
                if (armed && b >= High && !double.IsNaN(tMid))
                {
                    armed = false;
                    if (starts == 0) tFirst = tMid;
                    tLast = tMid;
                    starts++;
                }
            }
            FirstPos = double.IsNaN(tFirst) ? -1 : (int)tFirst;
            LastPos = double.IsNaN(tLast) ? -1 : (int)tLast;

            int cycles = (starts > 1) ? starts - 1 : 0;
            double period = (cycles > 0) ? (tLast - tFirst) / cycles : double.NaN;
            double freq = 1e9 / (period * SampleInterval);
            switch (Style)
            {
                case 'C':
                    return cycles;
                case 'P':
                    // The caller casts to int: rounded, 9.9998 reads 10 rather than 9.
                    return (cycles > 0) ? Math.Round(period) : 0;
                default:
                    ReadVStg = FreqString(freq);
                    return freq;
            }
        }

        private double PulseWidth(double[] Data, int Start, int End, double Level, int Sign, double SampleInterval, ref string ReadVStg)
        {
            ClampRange(Data, ref Start, ref End);
            double tStart = double.NaN;
            double width = double.NaN;
            for (int i = Start + 1; i < End && double.IsNaN(width); i++)
            {
                double a = Sign * (Data[i - 1] - Level), b = Sign * (Data[i] - Level);
                if (a < 0 && b >= 0)
                    tStart = Cross(i, a, b, 0);
                else if (!double.IsNaN(tStart) && a >= 0 && b < 0)
                    width = Cross(i, a, b, 0) - tStart;
            }
            ReadVStg = TimeString(width * SampleInterval);
            return width;
        }

        // Fractional position where the segment from sample i - 1 (value a) to sample i (value b)
        // meets Level.
        private double Cross(int i, double a, double b, double Level)
        {
            if (a == b) return i;
            return i - 1 + (Level - a) / (b - a);
        }

        // Keeps the range inside the record and at least one sample long.
        private void ClampRange(double[] Data, ref int Start, ref int End)
        {
            if (Start < 0) Start = 0;
            if (End > Data.Length) End = Data.Length;
            if (Start > Data.Length - 1) Start = Data.Length - 1;
            if (End <= Start) End = Start + 1;
        }

        // Same ladder as frmDSO.CalcFreqString.
        private string FreqString(double Freq)
        {
            if (Freq >= 1000000) return string.Format("{0:F3}", Freq / 1000000) + "MHz";
            if (Freq >= 1000) return string.Format("{0:F3}", Freq / 1000) + "KHz";
            return string.Format("{0:F3}", Freq) + "Hz";
        }

        // Same ladder as frmDSO.CalcTimeFromPosition; Time in ns.
        private string TimeString(double Time)
        {
            if (Math.Abs(Time) >= 1000000000) return string.Format("{0:F3}", Time / 1000000000) + "S";
            if (Math.Abs(Time) >= 1000000) return string.Format("{0:F3}", Time / 1000000) + "mS";
            if (Math.Abs(Time) >= 1000) return string.Format("{0:F3}", Time / 1000) + "uS";
            return string.Format("{0:F0}", Time) + "nS";
        }
    }
}
