/*
 * Sets up the main instrument form and the static display state that other classes read through
 * frmDSO. The constructor first creates the mso19multi hardware object and gives it a
 * back-reference to the form. It then creates a shared 25 ms timer and attaches one error handler
 * to each of eight serial ports. Next it fills the static Disp record with defaults and builds the
 * controls with InitializeComponent. Finally it creates the setup, FFT, measurement and
 * calibration dialogs and sizes the drawing area. The order matters: Disp fields and the rate
 * tables are filled before any control or dialog exists, and the dialogs are created only after
 * the controls.
 */
using System;
using System.IO.Ports;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Net.Sockets;
using System.DirectoryServices;

namespace MSO1800
{
    /// <summary>
    /// Summary description for DSO.
    /// </summary>
    public partial class frmDSO : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so every class and every frmDSO instance shares one selected-unit index; the
        /// constructor resets it to 0.
        /// </summary>
        public static int ActiveMSO;
        public static String VersionNum;
        public static String ModelStg;
        public static int FileVersion;
        private System.Windows.Forms.Label Status;
        public System.Windows.Forms.Button GoCap;
        public static FFTCalc FFTDlg;
        private Statelist StatelistDlg;
        public static I2C I2CDlg;
        public static SPI SPIDlg;
        /// <summary>
        /// Static flags shared with other classes; the constructor clears both before any control
        /// or dialog is created.
        /// </summary>
        public static bool tmpReadStat;
        public static bool tmpTimerStat;
        private System.Windows.Forms.Label tbTriggerStatus;
        private System.Windows.Forms.GroupBox gbTrigChan;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbHorizontal;
        private System.Windows.Forms.TextBox tbTrigWord;
        private String FilePath;
        private KnobControl.KnobControl knobOffset;
        private KnobControl.KnobControl knobTriggerLevel;
        private KnobControl.KnobControl knobRate;
        private KnobControl.KnobControl knobVDiv;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Button btnAuto;
        private System.Windows.Forms.Button btnNormal;
        private System.Windows.Forms.Button btnSingle;
        /// <summary>
        /// Backing store for the public Value property; nothing else in this constructor sets it,
        /// so it starts at 0.0.
        /// </summary>
        protected double m_value;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSerialWd1;
        private System.Windows.Forms.TextBox tbSerialWd2;
        private System.Windows.Forms.TextBox tbSerialWd3;
        private System.Windows.Forms.TextBox tbSerialWd4;
        public System.Windows.Forms.ComboBox cbSPIMode;
        private System.Windows.Forms.ComboBox cbPulseWidth;
        private System.Windows.Forms.Label txtPulseWidthTitle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbTrigDelay;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem asdfaasdfToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripDropDownButton TrigSource;
        public System.Windows.Forms.ToolStripMenuItem TrigSourceDSO;
        private System.Windows.Forms.ToolStripMenuItem TrigSourceLA;
        private System.Windows.Forms.ToolStripMenuItem TrigSourceSPI;
        private System.Windows.Forms.ToolStripMenuItem TrigSourceI2C;
        private System.Windows.Forms.ToolStripMenuItem TrigSourceOR;
        private System.Windows.Forms.ToolStripDropDownButton TrigEdgeList;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeRising;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeFalling;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeRisingWGE;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeRisingWLT;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeFallingWGE;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeFallingWLT;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeFT;
        private System.Windows.Forms.ToolStripMenuItem TrigEdgeTF;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripDropDownButton ZoomControl;
        private System.Windows.Forms.ToolStripMenuItem ZoomFit;
        private System.Windows.Forms.ToolStripMenuItem Zoom1to1;
        private System.Windows.Forms.ToolStripMenuItem Zoom1to2;
        public System.Windows.Forms.ToolStrip toolStripFFTSetup;
        private System.Windows.Forms.ToolStripDropDownButton toolStripFFT;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.Button btnCalibrate;
        private System.Windows.Forms.Button btnCalibrateStop;
        public System.Windows.Forms.TextBox tbCalData;
        private System.Windows.Forms.Button btnCalVbit;
        private System.Windows.Forms.Label labelSerialWord2;
        private System.Windows.Forms.Label labelSerialWord1;
        private System.Windows.Forms.Label labelSerialWord4;
        private System.Windows.Forms.Label labelSerialWord3;
        /// <summary>
        /// Static display state created once when the class is first used; each constructor call
        /// overwrites its fields with defaults, so a second form resets settings for every reader
        /// of frmDSO.Disp.
        /// </summary>
        public static frmDSO.DISPLAY_TYPE Disp = new DISPLAY_TYPE();
        /// <summary>
        /// Static working-settings record; the constructor sets only InitDone and a 1024-byte
        /// PGData buffer here, and leaves its other fields at their defaults.
        /// </summary>
        public static frmDSO.MSO_1800_TMP_SETTINGS tmpDSODSettings;
        /// <summary>
        /// Starts as an empty string in the constructor.
        /// </summary>
        private String SimulateDataStg;
        private System.Windows.Forms.ToolStripComboBox toolStripFFTWindow;
        private System.Windows.Forms.ToolStripComboBox toolStripFFTType;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem FFToolStripAvgOn;
        private System.Windows.Forms.ToolStripMenuItem FFTToolStripAVGreset;
        private System.Windows.Forms.ToolStripMenuItem resetAfterNCapturesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem FFTReset10;
        private System.Windows.Forms.ToolStripMenuItem FFTReset20;
        private System.Windows.Forms.ToolStripMenuItem FFTReset50;
        private System.Windows.Forms.ToolStripMenuItem FFTReset100;
        private System.Windows.Forms.ToolStripMenuItem FFTResetOff;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem storeFFTToMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem storeAverageToMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox cbFFTVertscale;
        private System.Windows.Forms.ToolStripMenuItem FFTDispAvg;
        private System.Windows.Forms.ToolStripMenuItem FFTDispMemory;
        private System.Windows.Forms.ToolStripMenuItem FFTDispFFT;
        public frmSetup Setup;
        public mso19multi HW;
        public frmCalibrate Calibrate;
        public frmMeasureSetup MeasureSetup;
        /// <summary>
        /// Fixed-size point buffers allocated once per form, so no new arrays are created per use;
        /// pointsA holds 1000 points and each of the eight pointsLog arrays holds 2000.
        /// </summary>
        private System.Drawing.Point[] pointsA = new System.Drawing.Point[1000];
        private System.Drawing.Point[] pointsLog0 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog1 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog2 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog3 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog4 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog5 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog6 = new System.Drawing.Point[2000];
        private System.Drawing.Point[] pointsLog7 = new System.Drawing.Point[2000];

        /// <summary>
        /// Small fixed buffers of two or four points each, allocated once with the form.
        /// </summary>
        private System.Drawing.Point[] pointsTrigVolts = new System.Drawing.Point[2];
        private System.Drawing.Point[] pointsOff = new System.Drawing.Point[4];
        private System.Drawing.Point[] pointsCurTTime = new System.Drawing.Point[2];
        private System.Drawing.Point[] pointsCurATime = new System.Drawing.Point[2];
        private System.Drawing.Point[] pointsCurBTime = new System.Drawing.Point[2];
        private System.Drawing.Point[] pointsCurAVolts = new System.Drawing.Point[2];
        private System.Drawing.Point[] pointsCurBVolts = new System.Drawing.Point[2];
        /// <summary>
        /// Larger fixed buffers of 410 and 36 points, also allocated once with the form.
        /// </summary>
        private System.Drawing.Point[] pointsGridH = new System.Drawing.Point[410];
        private System.Drawing.Point[] pointsGridV = new System.Drawing.Point[36];

        private System.Windows.Forms.ToolStripButton btnSaveFile;
        private System.Windows.Forms.ToolStripButton menuDropDownSetup;
        public System.Windows.Forms.ToolStripButton toolStripEditPG;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton btnTimingMSO;
        private System.Windows.Forms.ToolStripButton btnTimingDSO;
        private System.Windows.Forms.ToolStripButton btnTimingLA;
        private System.Windows.Forms.ToolStripButton btnFFT;
        private System.Windows.Forms.ToolStripButton btnTDR;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStripButton btnStatelist;
        public System.Windows.Forms.ToolStripButton btnSPI;
        public System.Windows.Forms.ToolStripButton btnI2C;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnAutoSetup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnScreenCapture;
        private System.Windows.Forms.ToolStripLabel btnCalibrateProbe;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownMemoryBtn;
        private System.Windows.Forms.ToolStripMenuItem copyDSODataToMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayDSOMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem copyLADataToMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayLAMemoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem differenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FFTDispAVGminusMEM;
        private System.Windows.Forms.ToolStripMenuItem FFTDispMEMminusAVG;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.VScrollBar sbVoltCurB;
        private System.Windows.Forms.HScrollBar sbTimeCurB;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.VScrollBar sbVoltCurA;
        public System.Windows.Forms.HScrollBar sbTimeCurA;

        /// <summary>
        /// Static, so frmDSO.timer1 refers to the timer made by the most recently constructed form;
        /// its Tick goes to that form's timer1_Tick.
        /// </summary>
        public static System.Windows.Forms.Timer timer1;

        /// <summary>
        /// These constants carry the Win32 WM_DEVICECHANGE message number and its DBT_ event and
        /// device-type codes, so they must keep these exact values to match what Windows sends.
        /// </summary>
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DBT_DEVTYP_HANDLE = 6;
        /// <summary>
        /// Win32 value a window returns to refuse a device query-remove broadcast; it is an int
        /// constant like the other message codes here.
        /// </summary>
        private const int BROADCAST_QUERY_DENY = 0x424D5144;
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 2;

        private Boolean AutoSetupMode;
        /// <summary>
        /// Fixed en-US culture, so numbers formatted or parsed with it use '.' as the decimal
        /// separator whatever the user's system locale is.
        /// </summary>
        private System.Globalization.CultureInfo cultureUSFmt = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Mask8bit keeps the low eight bits of a ushort (0x1234 &amp; 0xFF = 0x34), and
        /// MaskValid8Bit tests bit 8 alone (0x134 &amp; 0x100 = 0x100, and 0x034 &amp; 0x100 = 0).
        /// </summary>
        private ushort Mask8bit = 0xFF;
        private ushort MaskValid8Bit = 0x100;
        private int DefaultRate = 12;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.CheckBox checkboxScrollmode;
        private System.Windows.Forms.Label lLSB;
        private System.Windows.Forms.ToolStripButton btnDataLogMinus;
        private System.Windows.Forms.ToolStripButton btnDataLogPlus;
        private System.Windows.Forms.Label lbSampleRate;
        public System.Windows.Forms.Button btnCalVbit200;
        public System.Windows.Forms.Button btnCalibrate200;
        public System.Windows.Forms.Button CalOffsetBoth;
        public System.Windows.Forms.TextBox tbCalData200;
        public System.Windows.Forms.RadioButton rdMSO0;
        public System.Windows.Forms.RadioButton rdMSO1;
        public System.Windows.Forms.RadioButton rdMSO2;
        public System.Windows.Forms.RadioButton rdMSO3;
        public System.Windows.Forms.RadioButton rdMSO4;
        public System.Windows.Forms.RadioButton rdMSO5;
        public System.Windows.Forms.RadioButton rdMSO6;
        public System.Windows.Forms.RadioButton rdMSO7;
        public System.Windows.Forms.VScrollBar vScrollBarLA;
        private System.Windows.Forms.ToolStripMenuItem CurAPosStart;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCurATime;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem endToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripsbTimeCurB;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripsbVoltCurA;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripsbVoltCurB;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripProbe;
        private System.Windows.Forms.ToolStripMenuItem toolStripProb1x;
        private System.Windows.Forms.ToolStripMenuItem toolStripProb10x;
        private System.Windows.Forms.ToolStripDropDownButton toolStripCouple;
        private System.Windows.Forms.ToolStripMenuItem toolStripCoupleAC;
        private System.Windows.Forms.ToolStripMenuItem toolStripCoupleDC;
        public System.Windows.Forms.ToolStripMenuItem TrigSourceDSO2;
        public System.Windows.Forms.ToolStripLabel toolStripFFT1Label;
        public System.Windows.Forms.ToolStrip toolStripFFTSetup2;
        public System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem FFTDispFFT2;
        private System.Windows.Forms.ToolStripMenuItem FFTDispMemory2;
        private System.Windows.Forms.ToolStripMenuItem FFTDispAvg2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem FFTDispAVGminusMEM2;
        private System.Windows.Forms.ToolStripMenuItem FFTDispMEMminusAVG2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripMenuItem storeFFTToMemoryToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem storeAverageToMemoryToolStripMenuItem2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton5;
        private System.Windows.Forms.ToolStripMenuItem FFToolStripAvgOn2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem FFTToolStripAVGreset2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem FFTResetOff2;
        private System.Windows.Forms.ToolStripMenuItem FFTReset10_2;
        private System.Windows.Forms.ToolStripMenuItem FFTReset20_2;
        private System.Windows.Forms.ToolStripMenuItem FFTReset50_2;
        private System.Windows.Forms.ToolStripMenuItem FFTReset100_2;
        private System.Windows.Forms.Button bReadEprom;
        private System.Windows.Forms.Button bWriteEEP;
        private System.Windows.Forms.ToolStripMenuItem Zoom1to10;
        private System.Windows.Forms.ToolStripMenuItem Zoom1to5;
        private System.Windows.Forms.Button btnPG_GO_STOP;
        private System.Windows.Forms.TabControl tabVertical;
        private System.Windows.Forms.TabPage CH1;
        private System.Windows.Forms.TabPage CH2;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripProbe2;
        private System.Windows.Forms.ToolStripMenuItem toolStripProb1x2;
        private System.Windows.Forms.ToolStripMenuItem toolStripProb10x2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripCouple2;
        private System.Windows.Forms.ToolStripMenuItem toolStripCoupleAC2;
        private System.Windows.Forms.ToolStripMenuItem toolStripCoupleDC2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private KnobControl.KnobControl knobOffset2;
        private KnobControl.KnobControl knobVDiv2;
        private System.Windows.Forms.Button btnCH1;
        private System.Windows.Forms.Button btnCH2;
        private System.Windows.Forms.ToolStripButton btnFileOpen;
        private System.Windows.Forms.Button btnCalVbit10;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStrip toolStripTDR;
        private System.Windows.Forms.ToolStripButton TDRstep;
        private System.Windows.Forms.ToolStripButton TDRpulse;
        private System.Windows.Forms.ToolStripLabel VOP;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxVOP;
        private System.Windows.Forms.Button btnCalVbit10_CH2;
        private System.Windows.Forms.Label labelCalCH1;
        private System.Windows.Forms.Label labelCalCH2;
        private System.Windows.Forms.Button btnCalVbit_CH2;
        private System.Windows.Forms.Button btnCalibrate_CH2;
        public System.Windows.Forms.TextBox tbCalVbit10_CH1;
        public System.Windows.Forms.TextBox tbCalVbit10_CH2;
        public System.Windows.Forms.TextBox tbCalVbit_CH1;
        public System.Windows.Forms.TextBox tbCalVbit_CH2;
        public System.Windows.Forms.TextBox tbCalOffset10_CH1;
        public System.Windows.Forms.TextBox tbCalOffset10_CH2;
        public System.Windows.Forms.TextBox tbCalVbit200msa_CH1;
        public System.Windows.Forms.TextBox tbCalOffset_CH1;
        public System.Windows.Forms.TextBox tbCalOffset_CH2;
        private System.Windows.Forms.Button bEraseEPP;
        public System.Windows.Forms.TextBox ebSerialNum;
        private System.Windows.Forms.Label labelCALSN;
        private System.Windows.Forms.Button bClearStatBoxes;
        private System.Windows.Forms.Label label_offset10_CH1;
        private System.Windows.Forms.Label label_offset10_CH2;
        private System.Windows.Forms.ToolStripDropDownButton CH1Display;
        private System.Windows.Forms.ToolStripMenuItem CH1DispOn;
        private System.Windows.Forms.ToolStripMenuItem CH1DispOff;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton6;
        private System.Windows.Forms.ToolStripMenuItem CH2DispOn;
        private System.Windows.Forms.ToolStripMenuItem CH2DispOff;
        private System.Windows.Forms.ToolStripButton btnXY;
        private System.Windows.Forms.Button bWriteEEPUser;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbUserCal;
        private System.Windows.Forms.Button bUpUser;
        private System.Windows.Forms.Button bDownUser;
        private System.Windows.Forms.Label lUser1;
        private System.Windows.Forms.Label lUser2;

        /// <summary>
        /// Plain wrapper over m_value with no range check or change notification; any double,
        /// including NaN, is stored as given.
        /// </summary>
        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Initializes the window and all of the constituent controls.
        /// </summary>
        public frmDSO()
        {
            // The hardware object is created first, and frm1 is set at once, so that it already
            // has a link back to the form when any later setup step runs.
            HW = new mso19multi();
            HW.frm1 = this;

            ActiveMSO = 0;

            // The timer is only created and configured here, not started; Interval is in
            // milliseconds, so Tick can fire at most about 40 times a second once it is enabled.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 25;
            timer1.Tick += new System.EventHandler(this.timer1_Tick);

            // Attaches the same error handler to serial ports 0 through 7, so HW.vars.serialPort1
            // must hold at least eight ports or this loop throws IndexOutOfRangeException; errors
            // from any unit reach one handler.
            for (ushort k = 0; k < 8; k++)
                HW.vars.serialPort1[k].ErrorReceived += new SerialErrorReceivedEventHandler(this.serialPort1_ErrorReceived);


            HW.vars.ShowDebugMessages = false;     // can be toggled later in app with control-D
            HW.vars.ShowDetectionMessages = false;  // can be toggled later in app with control-E

            SimulateDataStg = "";
            // Chained assignment: tmpReadStat is set false, and that result is then assigned to
            // tmpTimerStat.
            tmpTimerStat = tmpReadStat = false;
            // The three 24-entry tables are allocated before SetupRateList runs, so they exist
            // when that call starts.
            Disp.RateList = new int[24];
            Disp.TimeDivList = new int[24];
            Disp.TrigDelayMemory = new int[24];

            // Rate setup runs before InitializeComponent, so the tables are populated before any
            // control exists.
            SetupRateList();

            Disp.ScreenDisplay = true;
            Disp.PrintColorScheme = 0;
            Disp.PrintRange = 3;

            AutoSetupMode = false;
            // Both strings are static, so other classes can read the version and model without
            // holding a form reference.
            VersionNum = "V1.03 08/06/2021";   // should match rc file
            ModelStg = "MSO-19.3";   // should match rc file

            // Static integer that other classes can read through frmDSO.FileVersion; it is set to
            // 5 here.
            FileVersion = 5;     // for versioning of log files

            ActiveMSO = 0;

            Disp.EnableAdvancedMenus = false; // can be selected in setup dialogbox
            Disp.EnableCalMode = false;
            Disp.EnableSnMode = false;
            Disp.EnableUserCalMode = false;
            Disp.CalFirstTimeCal = false;

            Disp.AnalogDataFilter = true;
            Disp.NoLogWarn = false;
            Disp.StartInGoMode = false;
            Disp.DisableUSBErrorDLG = false;
            Disp.ExitAfterCapture = false;

            Disp.SaveFileBeforeExit = false;
            Disp.LoadFileAtStart = false;

            Disp.KnobControlStyle = 'K';
            Disp.TimeOrSamples = 'T';

            Disp.DisplaySampleRate = true;

            Disp.FFTCustomVertScale = false;
            Disp.FFTCustomVertScaleTxt = "1.0";
            Disp.FFTCustomVertScaleNum = 1.0;
            Disp.FFTCustomVertUnits = "mV";

            // Pattern-generator defaults: the selection runs from address 0x0000 to 0x0400 (1024)
            // over channels 0 to 7, which is eight channels and matches the 1024-byte PGData
            // buffer allocated further down.
            Disp.PGScrollPos = 0x0000;
            Disp.PGSelectionStartAddr = 0x0000;
            Disp.PGSelectionEndAddr = 0x0400;
            Disp.PGSelectionFirstCh = 0;
            Disp.PGSelectionLastCh = 7;
            Disp.AbsoluteTime = false;

            Disp.AdcBypassMode = false;

            // Marks the temporary settings as not yet initialised, so InitDone is false while the
            // form is still being built.
            tmpDSODSettings.InitDone = false;

            // The loop bound is 23, so entries 0 through 22 are set to -1 while entry 23 keeps the
            // zero it received when the array was allocated.
            for (ushort k = 0; k < 23; k++)
                Disp.TrigDelayMemory[k] = -1;

            // The vertical grid is set to 8 divisions and the horizontal count to 200.
            Disp.NumDivisionsTall = 8;
            Disp.NumDivisionsWide = 200;
            Disp.HorzZoomStyle = 0;
            //Disp.HorzZoomStyle == 0 Style-Zoom-Off, zoom in sample rates, remember each individually
            //Disp.HorzZoomStyle == 1 Style-Zoom-In, each zoom setting is multiplied by 2
            Disp.HorzZoomStylePG = 1; // Normal(0), 2x(1), 5x(2), 10x(3)
            Disp.ScreenShotFileType = 1; // SUW (1), SWV (0)

            Disp.DisplayMode = 1;
            Disp.vertLAZoomFactor = 10;
            Disp.vertLATraceHeight = 15;
            Disp.NumLAScreenCh = 8;
            Disp.ScrollPos = 0;
            Disp.StatelistScrollPos = 0;
            Disp.SPIScrollPos = 0;
            Disp.I2CScrollPos = 0;
            Disp.I2CAddressDecodeBits = 8;

            // Only the Y coordinate of the data area is set here; the rest of its size is worked
            // out by CalcDataAreaSize at the end of the constructor.
            Disp.DataArea.Y = 5;
            Disp.HorzZoomFactor = 1.0;


            // Cursor A starts at 100 and cursor B at 200, so A begins to the left of B.
            Disp.CurAPos = 100;
            Disp.CurBPos = 200;

            // The fonts use vertLAZoomFactor, which was set to 10 just above, so all three are
            // 10-point monospace; moving these lines above that assignment would give a zero size,
            // and the Font constructor rejects zero.
            Disp.FontLAChanName = new System.Drawing.Font(FontFamily.GenericMonospace, Disp.vertLAZoomFactor);
            Disp.FontLA = new System.Drawing.Font(FontFamily.GenericMonospace, Disp.vertLAZoomFactor);
            Disp.FontText = new System.Drawing.Font(FontFamily.GenericMonospace, Disp.vertLAZoomFactor);

            // Twenty measurement flags; the loop below clears every entry first, so only indices
            // 0, 1 and 2 end up true.
            Disp.Measurements = new Boolean[20];

            Disp.DispLAPulseWidth = 0;

            // PGData must exist before InitializeComponent and the dialogs are created, and its
            // 1024 bytes span the default 0x0000 to 0x0400 selection.
            tmpDSODSettings.PGData = new Byte[1024];
            // Builds every control declared above; before this call those control fields are null,
            // so any code that touches a control must come after it.
            InitializeComponent();
            // The Resize handler is attached only after the controls exist, so a resize during
            // InitializeComponent does not reach frmDSO_Resize.
            this.Resize += new System.EventHandler(this.frmDSO_Resize);

            // Turns on double buffering for painting the form itself, which reduces flicker when
            // traces are redrawn often.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The setup dialog is given its back-reference before SetDefaults and SetupPens are
            // called on it.
            Setup = new frmSetup();
            Setup.frm1 = this;

            // FFTDlg is static, so this replaces any FFT calculator created by an earlier form;
            // the measurement and calibration dialogs are per-form fields.
            FFTDlg = new FFTCalc();
            MeasureSetup = new frmMeasureSetup();
            Calibrate = new frmCalibrate();

            // Runs after InitializeComponent and after Setup is linked, so the control fields and
            // Setup.frm1 are both set when it starts.
            Setup.SetDefaults();         // basic setup but keep sample rate

            Disp.MeasurementDispRange = 0;
            // Measurement flags are reset after SetDefaults, so whatever that call set for them is
            // overwritten with Min, Max and Avg enabled.
            for (ushort i = 0; i < 20; i++) Disp.Measurements[i] = false; ;
            Disp.Measurements[0] = true; // Min
            Disp.Measurements[1] = true; // Max
            Disp.Measurements[2] = true; // Avg
            Disp.Measurements[13] = false;

            // Pens are set up after SetDefaults, so this call runs with the settings that
            // SetDefaults applied.
            Setup.SetupPens();

            // Sizes the data area from the form's current Width and Height, which
            // InitializeComponent has set; it runs last, and later size changes go through the
            // Resize handler attached above.
            CalcDataAreaSize(this.Width, this.Height);
        }
    }
}
