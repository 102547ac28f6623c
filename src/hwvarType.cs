using System;
using System.IO.Ports;

namespace MSO1800
{
    /// <summary>
    /// The state of every unit: the values shared by all units and one MSO_1800_TYPE record per
    /// unit 0..7 in DSOD. mso19multi creates one and frmDSO reaches it through HW.vars.
    /// </summary>
    public class hwvarType
    {
        /// <summary>
        /// Display-mode numbers that frmDSO_Form.cs reads unqualified, joined to frmDSO.DispModes.
        /// DISP_DSO_LAS is the overlay of scope and logic traces; DISP_CAL is the calibration view.
        /// </summary>
        public const byte DISP_FFT = (byte)frmDSO.DispModes.DISP_FFT;
        public const byte DISP_TDR = (byte)frmDSO.DispModes.DISP_TDR;
        public const byte DISP_DSO_LAS = (byte)frmDSO.DispModes.DISP_MSO_TIMING;
        public const byte DISP_CAL = 7;

        public const int MaxMSO = 8;
        public const int BufLen = 1024;

        public readonly int HARDWARE_NOT_FOUND = 0;
        public readonly int HARDWARE_FOUND = 1;
        public readonly int HARDWARE_DEMO_MODE = 2;

        public int TotalMSO;
        public byte GoStat;
        public byte GoStatPG;
        public int TrigPosition;
        public int sampleInterval;
        public int sampleIntervalMem;
        public int RisFactor = 1;
        public int RisFactorMem = 1;
        public RIS_TYPE RIS = new RIS_TYPE();
        public int NumDataPointsPerDivision = 100;
        public int NumSampleRates;
        public byte CaptureMode;
        public byte[] CaptureDone = new byte[MaxMSO];
        public byte ForceCaptureCalled;
        public int NotTriggeredCnt;
        public byte TriggerStatVal;
        public bool OutputPGDataNow;
        public int FixedSerialNumber;
        public string FileSettingsLoad;
        public double[] TempVoltageData = new double[BufLen];
        public bool ShowDebugMessages;
        public bool ShowDetectionMessages;
        public SerialPort[] serialPort1 = new SerialPort[MaxMSO];
        public MSO_1800_TYPE[] DSOD = new MSO_1800_TYPE[MaxMSO];

        public hwvarType()
        {
            for (int i = 0; i < MaxMSO; i++)
            {
                serialPort1[i] = new SerialPort();
                DSOD[i] = new MSO_1800_TYPE();
            }
        }

        /// <summary>
        /// Clears an FFT average so the next captures start a new one.
        /// </summary>
        public void FFTResetBuffer(double[] Buffer)
        {
            Array.Clear(Buffer, 0, Buffer.Length);
        }

        /// <summary>
        /// Progress of a repetitive-sampling (RIS) run.
        /// </summary>
        public class RIS_TYPE
        {
            public int Reppos;
            public int trigtimes;
            public int noise;
            public int[] mk00 = new int[BufLen];
        }

        /// <summary>
        /// One unit's settings, calibration and captured data. Per-channel arrays hold the two
        /// scope channels; sample arrays hold one record of BufLen samples.
        /// </summary>
        public class MSO_1800_TYPE
        {
            public int HardwareStatus;
            public string HWDetectStatus = "";
            public string CommPortStg = "";
            public int SerialNumber;
            public int SerialNumberArg;
            public string SerialNumberStg = "";
            public string FullSerialNumberString = "";
            public byte Model;
            public byte HWRevision;
            public int FpgaVer;
            public int USBPID;
            public byte DSOCtlBase;
            public byte NumDSOCh = 1;
            public byte NumLACh;
            public byte NumPGCh;
            public byte ActiveCh;
            public bool DataValid;
            // The unit has one scope channel: it is shown from the start, the second is not.
            public bool[] Display = { true, false };
            public bool AdcBypass;
            public int ReadRawWait;
            public bool ReadSerialTrigStatBusy;
            public bool ReadSerialBufferBusy;
            public bool HardwareNeedsConfiguringMSO;
            public bool HardwareNeedsConfiguringPG;
            public bool HardwareNeedsConfiguringDAC;
            public byte SlowMode;
            public byte MeasureOnly;
            public bool Scrollmode;
            public int ScrollmodeLen;
            public string CaptureTime = "";
            public DateTime CaptureTimeDT;
            public ushort TriggerCnt;

            // A unit other than the active one is drawn before it is ever selected: it starts at
            // 500 mV/div, where the load puts the knob.
            public double[] vDiv = { 500, 500 };
            public double[][] VDivList = { new double[9], new double[9] };
            public double[] OffsetDbl = new double[2];
            public double[][] OffsetList = { new double[33], new double[33] };
            public int[] ProbeAttn = { 1, 1 };
            public byte[] ACDCMode = new byte[2];
            public ushort LAThreshold;
            public bool[] Average = new bool[2];
            public int[] AverageResetAfterNum = new int[2];

            public int TrigChan;
            public byte TrigModeDSO;
            public byte[] TrigSlope = new byte[8];
            public double[] TrigLevel = new double[8];
            public double[] TrigLevelList = new double[33];
            public int TrigWidth;
            public byte TrigOutSrc;
            public byte TrigSPIMode;
            // Eight characters, as ValidateTrigWord leaves a loaded word; frmSetup.InvertLAData indexes it by channel.
            public string TrigLAWord = "XXXXXXXX";
            public string[] TrigI2CTrigWords = { "", "", "", "" };
            public string[] TrigSpiTrigWords = { "", "", "", "" };

            // Repeat (repetitive sampling) places samples up to a few RisFactor steps past the
            // record, so the raw record has room beyond BufLen.
            public ushort[][] AnalogData = { new ushort[BufLen + 64], new ushort[BufLen + 64] };
            public double[][] AnalogVoltageData = { new double[BufLen], new double[BufLen] };
            public double[][] AnalogVoltageDataMem = { new double[BufLen], new double[BufLen] };
            public byte[] LogicData = new byte[BufLen];
            public byte[] LogicDataMem = new byte[BufLen];
            public ushort[] RisCalData = new ushort[BufLen];
            public ushort[] RisData2 = new ushort[BufLen];
            public ushort[] SPIDecodedSIData = new ushort[BufLen];
            public ushort[] SPIDecodedSOData = new ushort[BufLen];
            public byte[] I2CDecodedData = new byte[BufLen];

            public int FFTSamples = BufLen;
            public byte FFTMode;
            public int FFTwindow;
            public bool FFTDCSuppression;
            public double[] FFTDCComp = new double[2];
            public double[][] FFTDataRe = { new double[BufLen], new double[BufLen] };
            public double[][] FFTDataIm = { new double[BufLen], new double[BufLen] };
            public double[][] FFTAvgRe = { new double[BufLen], new double[BufLen] };
            public double[][] FFTMemRe = { new double[BufLen], new double[BufLen] };
            public double[][] FFTMathBuf = { new double[BufLen], new double[BufLen] };
            public byte[] FFTMath = new byte[2];
            public bool[] FFTAvgStat = new bool[2];
            public int[] FFTAvgResetCount = new int[2];
            public int[] FFTAVGCaptureCount = new int[2];
            public bool[] FFTDispFFTBuf = { true, true };
            public bool[] FFTDispAvg = new bool[2];
            public bool[] FFTDispMem = new bool[2];

            public byte TDRMode;
            public int TDRSpeed;
            public int TDRUnit;
            public double TDRVelocityFactor = 0.66;

            public byte[] PGData = new byte[BufLen];
            public byte[] PGDataCalBuffer = new byte[BufLen];
            public byte[] PGIOMode = new byte[BufLen];
            public byte[] PGDataCalIOMode = new byte[BufLen];
            public int PGStart;
            public int PGEnd;
            public byte PGLoopMode;
            public byte PGLoopCnt;
            public byte PGStartMode;
            public byte PGOutputEnable;
            public int PGsampleInterval;
            public byte PGSpiMode;
            public bool PGSPiCsActiveLow;
            public bool PGSPiCsSetInactiveSamples;
            public ushort pgSPISamplesPerClock;

            public char CalType;
            public int CalStage;
            public int[] CalStatus = new int[2];
            public bool ProbeCalibrate;
            public bool CalibrateDSOOffset;
            public bool CalibrateDSOOffsetDiv10;
            public bool CalibrateDSOOffsetBothStage1;
            public bool CalibrateDSOVBit;
            public bool CalibrateDSOVBitDiv10;
            public bool CalibrateDSOVBit200;
            public double[] vbit = new double[2];
            public double[] vbitDiv10 = new double[2];
            public double[] vbit200 = new double[2];
            public double[] vbit200Div10 = new double[2];
            public double[] OffsetVBit = new double[2];
            public double[] OffsetVBitDiv10 = new double[2];
            public double[] OffsetVBit200 = new double[2];
            public double[] OffsetVBit200Div10 = new double[2];
            public int[] OffsetCenterVal = new int[2];
            public int[] OffsetCenterValDiv10 = new int[2];
            public int[] OffsetCenterVal200 = new int[2];
            public int[] OffsetCenterVal200Div10 = new int[2];
            public ushort[] OffsetDacVal = new ushort[2];
            // The offset calibration's searches start from the middle of the DAC's 0..4095: each
            // stage's first step judges a capture taken at the previous stage's DAC value, and a
            // search starting at 0 that must go down would end there at once.
            public ushort[] CalOffsetDacTop = { 2048, 2048 };
            public ushort[] CalOffsetDacBottom = { 2048, 2048 };
            public ushort[] CalOffsetDacCenter = { 2048, 2048 };
            public int[] CalOffsetDacTop200 = new int[2];
            public int[] CalOffsetDacBottom200 = new int[2];
            public int[] CalOffsetDacCenter200 = new int[2];
        }
    }
}
