namespace MSO1800
{
    public class frmMeasureSetup : System.Windows.Forms.Form
    {
        public double GetMin(double[] Data, int Start, int End, double Offset) { return 0; }
        public double GetMax(double[] Data, int Start, int End, double Offset) { return 0; }
        public double GetMeanV(double[] Data, int Start, int End, double Offset) { return 0; }
        public double GetACRMS(double[] Data, int Start, int End, double Offset, double Min, double Max) { return 0; }
        public double GetRiseT(double[] Data, int Start, int End, double Low, double High, double Offset) { return 0; }
        public double GetFallT(double[] Data, int Start, int End, double Low, double High, double Offset) { return 0; }
        public double GetPosWidthT(double[] Data, int Start, int End, double Mid, double Interval, ref string Stg) { return 0; }
        public double GetNegWidthT(double[] Data, int Start, int End, double Mid, double Interval, ref string Stg) { return 0; }
        public double GetPeriodOrCycles(double[] Data, int Start, int End, double Mid, double Low, double High, char Style,
            double Interval, int Scale, ref int Num, ref int Count, ref string Stg, double Offset) { return 0; }
    }
}
