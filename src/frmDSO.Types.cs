/*
 * Holds the nested types that the form's display, trigger, measurement, printing and zoom code
 * share: one large mutable struct of display and session state, a struct of working device
 * settings, a delegate type, and several byte or int enums of modes and limits. The display struct
 * exposes most values as public fields, but routes cursor positions and the knob style through
 * properties that clamp or normalize any value assigned to them. Both structs are value types, so
 * assigning one to another variable copies the value fields, while array, string and Font members
 * still point to the same objects.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MSO1800
{
    /// <summary>
    /// Oscilloscope Software
    /// </summary>
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Mutable state for drawing, cursors, printing, data logging, scrolling and decoding. As a
        /// struct, a copy taken from a field or a property is a separate value, so changes must be
        /// made on the stored instance to take effect.
        /// </summary>
        public struct DISPLAY_TYPE
        {
            /// <summary>
            /// Backing fields behind the clamping properties below; only the properties keep them
            /// inside their ranges.
            /// </summary>
            private int mCurAPos;
            private int mCurBPos;
            private double mCurAVoltsPosDbl;
            private double mCurBVoltsPosDbl;
            public bool ScreenDisplay;
            public byte PrintColorScheme;
            public byte PrintRange;
            public int PrintPointsPerPage;
            public int PrintNumPages;
            public int PrintPageCount;
            public int PrintStartAddr;
            public int PrintEndAddr;
            public int LineThickness;
            public int CurADegree;
            public bool DispCurAVolt;
            public bool DispCurBVolt;
            public bool DispCurATime;
            public bool DispCurBTime;
            public char TimeOrSamples;
            public bool FFTCustomVertScale;
            public string FFTCustomVertScaleTxt;
            public double FFTCustomVertScaleNum;
            public string FFTCustomVertUnits;
            /// <summary>
            /// Backing field for KnobControlStyle; it holds the default char until the property is
            /// first assigned, after which it is only ever 'S' or 'K'.
            /// </summary>
            private char mKnobControlStyle;
            public bool DisplaySampleRate;
            public bool AbsoluteTime;
            public bool AutoSaveSettingsData;
            public bool DataLog;
            public int DataLogCounter;
            public string DataLogFileName;
            public string DataLogFolderName;
            public bool DataLogFileOpen;
            public string DataLogFileLastOpened;
            public bool LoadMemoryFromDatalogFiles;
            public int vertLAZoomFactor;
            public int vertLATraceHeight;
            public int NumLAScreenCh;
            public int NumDivisionsTall;
            public int NumDivisionsWide;
            /// <summary>
            /// Rectangle is a value type, so these areas are copied along with the struct, unlike
            /// the Font fields that follow.
            /// </summary>
            public Rectangle DataArea;
            public Rectangle MultiMSODispArea;
            public Rectangle DataDSOArea;
            public Rectangle DataLAArea;
            public Rectangle DataLAMemArea;
            public double DivWidth;
            public double DivHeight;
            public double HorzZoomFactor;
            public int MarginLeft;
            public int MarginRight;
            public int MarginTop;
            public int MarginBottom;
            public int MarginLeftFFT;
            public Font FontLA;
            public Font FontText;
            public Font FontLAChanName;
            public bool EnableSnMode;
            public bool EnableCalMode;
            public bool EnableUserCalMode;
            public bool EnableAdvancedMenus;
            public bool StartInGoMode;
            public bool DisableUSBErrorDLG;
            public bool AnalogDataFilter;
            public bool NoLogWarn;
            public bool ExitAfterCapture;
            public bool SaveFileBeforeExit;
            public string SaveFileUser;
            public bool LoadFileAtStart;
            public string LoadFileUser;
            public string LoadSnUser;
            public bool CalFirstTimeCal;
            public bool AdcBypassMode;
            public int ScreenShotFileType;
            public byte SelectedItem;
            public Point SelectedItemPostion;
            public byte DisplayMode;
            public int ScrollPos;
            public int PGScrollPos;
            public int PGSelectionStartAddr;
            public int PGSelectionEndAddr;
            public int PGSelectionFirstCh;
            public int PGSelectionLastCh;
            public int StatelistScrollPos;
            public int SPIScrollPos;
            public int I2CScrollPos;
            public int I2CAddressDecodeBits;
            public int VertScrollPos;
            public int VertScrollPosLA;
            public int FFTVertZoomDex;
            public byte HorzZoomStyle;
            public byte HorzZoomStylePG;
            public bool DispDSOMem;
            public bool LADispTimingMem;
            public int SPIFirstCommand;
            public int SPILastCommand;
            public bool SPIStoreBits;
            public int SPICommandListCount;
            public bool SPIBitOrderLSBMSB;
            public int I2CFirstCommand;
            public int I2CLastCommand;
            public int I2CCommandListCount;
            /// <summary>
            /// These arrays are null in a default instance and must be created before they are
            /// indexed; a copy of the struct shares the same array objects.
            /// </summary>
            public bool[] Measurements;
            public short DispLAPulseWidth;
            public byte MeasurementDispRange;
            public int[] TimeDivList;
            public int[] RateList;
            public int[] TrigDelayMemory;

            /// <summary>
            /// Clamps to the range 0 to 1000 rather than rejecting the value: assigning 1200 stores
            /// 1000 and assigning -5 stores 0.
            /// </summary>
            public int CurAPos
            {
                get { return mCurAPos; }
                set
                {
                    if (value > 1000)
                    {
                        mCurAPos = 1000;
                        return;
                    }

                    if (value < 0)
                    {
                        mCurAPos = 0;
                        return;
                    }

                    mCurAPos = value;
                }
            }

            /// <summary>
            /// Same clamping as CurAPos, kept separate so the two cursors move independently.
            /// </summary>
            public int CurBPos
            {
                get { return mCurBPos; }
                set
                {
                    if (value > 1000)
                    {
                        mCurBPos = 1000;
                        return;
                    }

                    if (value < 0)
                    {
                        mCurBPos = 0;
                        return;
                    }

                    mCurBPos = value;
                }
            }

            /// <summary>
            /// The value is truncated to int only for the range test, and the untruncated double is
            /// what gets stored. Assigning 1023.7 leaves it at 1023.7 because (int)1023.7 is 1023,
            /// which is not above 1023. Assigning -0.5 stores -0.5 because it truncates to 0.
            /// Assigning 1024.2 stores 1023.
            /// </summary>
            public double CurAVoltsPosDbl
            {
                get { return mCurAVoltsPosDbl; }
                set
                {
                    if ((int)value > 1023d)
                    {
                        mCurAVoltsPosDbl = 1023d;
                        return;
                    }

                    if ((int)value < 0)
                    {
                        mCurAVoltsPosDbl = 0d;
                        return;
                    }

                    mCurAVoltsPosDbl = value;
                }
            }

            /// <summary>
            /// Same truncate-then-compare clamping as CurAVoltsPosDbl, applied to the B cursor.
            /// </summary>
            public double CurBVoltsPosDbl
            {
                get { return mCurBVoltsPosDbl; }
                set
                {
                    if ((int)value > 1023d)
                    {
                        mCurBVoltsPosDbl = 1023d;
                        return;
                    }

                    if ((int)value < 0)
                    {
                        mCurBVoltsPosDbl = 0d;
                        return;
                    }

                    mCurBVoltsPosDbl = value;
                }
            }

            /// <summary>
            /// Any character other than 'S' is normalized to 'K', so reading the property after any
            /// assignment returns one of just those two values.
            /// </summary>
            public char KnobControlStyle
            {
                get { return mKnobControlStyle; }
                set
                {
                    if (value == 'S')
                    {
                        mKnobControlStyle = value;
                        return;
                    }

                    mKnobControlStyle = 'K';
                }
            }
        }

        /// <summary>
        /// Integer limits and defaults grouped as an enum, so they need a cast to int where used in
        /// arithmetic.
        /// </summary>
        public enum Defines
        {
            MaxHorzDivisions = 200,
            MaxVertDivisions = 8,
            LALineHeightDefault = 20,
            MaxDelayDivisions = 100,
            FastestsampleInterval = 5,
            MaxBufLenDisp = 1000
        }

        /// <summary>
        /// Byte-backed so its values line up with the byte DisplayMode field.
        /// </summary>
        public enum DispModes : byte
        {
            DISP_LA_TIMING = 0,
            DISP_DSO_TIMING = 1,
            DISP_FFT = 2,
            DISP_MSO_TIMING = 3,
            DISP_TDR = 4,
            DISP_NETWORK_ANALYSIS = 5,
            DISP_XY = 6
        }

        /// <summary>
        /// Values of TrigChan for the serial trigger sources, as the trigger source items set them.
        /// </summary>
        public enum TriggerConditions : byte
        {
            SERIAL_I2C = 3,
            SERIAL_SPI = 4
        }

        /// <summary>
        /// Values of TrigModeDSO: 0 edge, 1 pulse width greater or equal, 2 pulse width less than.
        /// </summary>
        public enum DSOTriggerModes : byte
        {
            DSOEDGE = 0
        }

        /// <summary>
        /// nNum equals the number of members before it, so it can bound a loop that steps through
        /// the pulse-width display options.
        /// </summary>
        public enum LAPulseWidthDefines : byte
        {
            Off = 0,
            DispPulseWidth = 1,
            DispFreqHL = 2,
            DispFreqLH = 3,
            nNum = 4
        }

        /// <summary>
        /// Working copy of device settings. InitDone starts false in a default instance, which lets
        /// code tell an unfilled set of settings from a loaded one.
        /// </summary>
        public struct MSO_1800_TMP_SETTINGS
        {
            public bool InitDone;
            public int TrigPosition;
            public ushort LAThreshold;
            public byte PGOutputEnable;
            public int PGStart;
            public int PGEnd;
            public byte PGLoopCnt;
            public byte PGStartMode;
            public byte PGLoopMode;
            public byte ACDCMode;
            public double OffsetDbl;
            public double OffsetDbl2;
            public byte ActiveCh;
            public double TrigLevel;
            public byte TrigOutSrc;
            public int sampleInterval;
            public int PGsampleInterval;
            public int NumDataPointsPerDivision;
            public int RisFactor;
            /// <summary>
            /// Reference field: copying the struct copies the reference, so both copies share one
            /// pattern buffer.
            /// </summary>
            public byte[] PGData;
        }

        public enum MeasureModes : byte
        {
            RangeFull = 0,
            RangeAB = 1,
            RangeAT = 2,
            RangeBT = 3
        }

        /// <summary>
        /// The members run from 0 to 19 without gaps, so each one can serve directly as an index
        /// into an array of measurement flags.
        /// </summary>
        public enum MeasurementDefines : byte
        {
            DispCurA = 0,
            DispCurB = 1,
            DispCurAB = 2,
            DispFreq = 3,
            DispCycles = 4,
            DispPeriod = 5,
            DispMin = 6,
            DispMax = 7,
            DispPeak = 8,
            DispMean = 9,
            DispMedian = 10,
            DispFalltime = 11,
            DispRisetime = 12,
            DispTimeDiv = 13,
            DispACRMS = 14,
            DispVoltageAtCurAt = 15,
            DispVoltageAtCurBt = 16,
            DispPulseWidthFalling = 17,
            DispPulseWidthRising = 18,
            DispCurABPhase = 19,
            /// <summary>
            /// Equals the count of the measurements before it (20), which makes it usable as an
            /// array length or loop bound.
            /// </summary>
            nNumMeasurements = 20
        }

        /// <summary>
        /// A single numbering covers both the color-scheme choices and the print-range choices, so
        /// the values stay unique across the two groups.
        /// </summary>
        public enum PrnDefs : byte
        {
            PrintColorScheme = 0,
            BW = 1,
            UserDef = 2,
            RangeEntireBuffer = 3,
            RangeAB = 4
        }

        /// <summary>
        /// Byte-backed to match the byte SelectedItem field; Nothing is 0, which is also what a
        /// default struct holds.
        /// </summary>
        public enum SelectedItemTypes : byte
        {
            Nothing = 0,
            CurATime = 1,
            CurBTime = 2,
            CurTTime = 3,
            CurAVolts = 4,
            CurBVolts = 5,
            CurTVolts = 6
        }

        /// <summary>
        /// Delegate type with one string parameter and no return value, matching the signature used
        /// for cross-thread invocation of text updates.
        /// </summary>
        private delegate void SetToddCallback(string text);

        /// <summary>
        /// Byte-backed to match the HorzZoomStyle and HorzZoomStylePG fields; FitToWin is 0, the
        /// value those fields hold by default.
        /// </summary>
        public enum ZoomStyleTypes : byte
        {
            FitToWin = 0,
            Zoom1to1 = 1,
            Zoom1to2Expand = 2,
            Zoom1to5Expand = 3,
            Zoom1to10Expand = 4
        }
    }
}
