namespace MSO1800
{
    public class FFTCalc
    {
        public void FFTR2Dif(ushort[] AnalogData, double[] FFTDataRe, double[] FFTDataIm, double[] FFTAvgRe, double[] FFTMemRe,
            bool DCSuppression, double OffsetRaw, int Window, int Samples, double VBit, double VDiv, ref double DCComp,
            byte FFTMode, double SampleInterval, int AvgCount, bool AvgStat)
        {
        }
    }
}
