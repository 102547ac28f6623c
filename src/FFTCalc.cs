using System;

namespace MSO1800
{
    /// <summary>
    /// The spectrum of one analog channel, worked out by frmDSO.CalcFFT after each capture and
    /// whenever the FFT window or type changes.
    /// </summary>
    public class FFTCalc
    {
        /// <summary>
        /// Turns FFTSamples raw counts into volts ((512 - raw) x vbit, in mV, / 1000), removes
        /// the mean when DCSuppression is set (the mean goes to DCComp either way), applies the
        /// window, runs a radix-2 decimation-in-frequency FFT and leaves in DataRe, for every
        /// bin, the level the drawing code plots for FFTMode: 0 dBm into 50 ohm, 1 dBV (RMS),
        /// 2 and 4 volts peak, 3 volts RMS. Bins above FFTSamples / 2 mirror the lower half.
        /// The levels are corrected for the window's gain, so a sine on a bin reads its own
        /// amplitude whatever the window. DataIm is the transform's work buffer. With AvgStat
        /// set, AvgRe becomes the running mean of the last AvgCount + 1 spectra (AvgCount 0,
        /// after a reset, starts it from this one). MemRe is only written by the store menus.
        /// Windows, in the window menu's order: 0 rectangle, 1 Hanning, 2 Hamming, 3 Blackman.
        /// </summary>
        public void FFTR2Dif(UInt16[] Data, double[] DataRe, double[] DataIm, double[] AvgRe, double[] MemRe,
            bool DCSuppression, double OffsetRaw, int Window, int FFTSamples, double vbit, double vDiv,
            ref double DCComp, byte FFTMode, double SampleInterval, int AvgCount, bool AvgStat)
        {
            int n = FFTSamples;
            int i;
            double sum = 0;

            for (i = 0; i < n; i++)
            {
                DataRe[i] = (512 - (double)Data[i]) * vbit / 1000.0;
                DataIm[i] = 0;
                sum += DataRe[i];
            }
            DCComp = sum / n;

            double wsum = 0;
            for (i = 0; i < n; i++)
            {
                double w = WindowValue(Window, i, n);
                wsum += w;
                if (DCSuppression)
                    DataRe[i] -= DCComp;
                DataRe[i] *= w;
            }

            R2Dif(DataRe, DataIm, n);

            for (i = 0; i < n; i++)
            {
                // Single-sided peak amplitude: DC and the Nyquist bin are not doubled.
                int k = (i <= n / 2) ? i : n - i;
                double peak = Math.Sqrt(DataRe[i] * DataRe[i] + DataIm[i] * DataIm[i]) / wsum;
                if (k != 0 && k != n / 2)
                    peak *= 2;
                double rms = (k == 0) ? peak : peak / Math.Sqrt(2);
                if (rms < 1e-9)
                    rms = 1e-9;
                switch (FFTMode)
                {
                    case 0: DataRe[i] = 10 * Math.Log10(rms * rms / 50 / 0.001); break;
                    case 1: DataRe[i] = 20 * Math.Log10(rms); break;
                    case 3: DataRe[i] = rms; break;
                    default: DataRe[i] = peak; break;
                }
            }

            if (AvgStat)
            {
                for (i = 0; i < n; i++)
                    AvgRe[i] = (AvgRe[i] * AvgCount + DataRe[i]) / (AvgCount + 1);
            }
        }

        private double WindowValue(int Window, int i, int n)
        {
            double x = 2 * Math.PI * i / (n - 1);
            switch (Window)
            {
                case 1: return 0.5 - 0.5 * Math.Cos(x);
                case 2: return 0.54 - 0.46 * Math.Cos(x);
                case 3: return 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
                default: return 1;
            }
        }

        /// <summary>
        /// In-place radix-2 decimation in frequency: butterflies from the full length down to
        /// pairs, then the bit-reversed result is put back in natural order. n is a power of 2.
        /// </summary>
        private void R2Dif(double[] re, double[] im, int n)
        {
            for (int size = n; size >= 2; size >>= 1)
            {
                int half = size / 2;
                for (int k = 0; k < half; k++)
                {
                    double wr = Math.Cos(-2 * Math.PI * k / size);
                    double wi = Math.Sin(-2 * Math.PI * k / size);
                    for (int a = k; a < n; a += size)
                    {
                        int b = a + half;
                        double tr = re[a] - re[b];
                        double ti = im[a] - im[b];
                        re[a] += re[b];
                        im[a] += im[b];
                        re[b] = tr * wr - ti * wi;
                        im[b] = tr * wi + ti * wr;
                    }
                }
            }
            for (int i = 0, j = 0; i < n; i++)
            {
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                    t = im[i]; im[i] = im[j]; im[j] = t;
                }
                int m = n >> 1;
                while (m >= 1 && j >= m)
                {
                    j -= m;
                    m >>= 1;
                }
                j += m;
            }
        }
    }
}
