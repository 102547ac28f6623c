/*
 * Runs a tabbed settings dialog for a multi-unit scope and logic analyzer, and also owns the
 * color, pen and brush tables that the main form draws with. Colors live in per-unit rows of 86
 * slots indexed by ColorListDef: slots 0 to 42 are for screen drawing and slots 43 to 85 are for
 * color printing. The constructor fills a default table. SetDefaults or SetColor then fill the
 * live list, SetupPens turns it into pens and brushes, and GetPen, GetBrush and GetColor hand them
 * out. Dialog handlers write straight into shared state on the main form (frmDSO.Disp,
 * frm1.HW.vars, frmDSO.ActiveMSO) and usually ask it to repaint. Most color edits follow the order
 * DeletePens, SetupPens, RefreshScreen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Drawing.Imaging;

namespace MSO1800
{
    /// <summary>
    /// Settings form that is also the color store: drawing code asks this instance for pens,
    /// brushes and colors, while its tabs edit display, measurement, print, datalog, logic analyzer
    /// and output-connector settings kept on the main form.
    /// </summary>
    public class frmSetup : Form
    {
        /// <summary>
        /// Must be assigned before the form loads and before SetColor runs. SetColor, Load and
        /// nearly every handler read frm1.HW.vars, so a null here throws on first use.
        /// </summary>
        public frmDSO frm1;                         //Pointer to main form data

        /// <summary>
        /// Each value is an index into the 86-slot color, pen and brush rows. The same name plus 43
        /// addresses its print copy, so Text is slot 0 on screen and slot 43 in print.
        /// </summary>
        public enum ColorListDef : byte           //Identifiers for each color                                                 
        {
            Text, //0
            CurA, //1
            CurB, //2
            hGrid, //3
            vGrid, //4
            vGridLA, //5
            Background, //6
            BackgroundPGOut, //7
            Trig, //8

            /// <summary>
            /// Slots 9 to 13 hold first-channel trace colors. GetColor, GetPen and GetBrush swap
            /// each one for its twin in 14 to 18 when Chan is 1.
            /// </summary>
            DSO, //9
            DSOMem, //10
            DSOInvalid, //11
            DSOMemInvalid, //12
            Offset,     //13

            /// <summary>
            /// Second-channel twins of slots 9 to 13, in the same order. They are reached either by
            /// their own index or through a Chan 1 request for the first-channel item.
            /// </summary>
            DSO2 ,      //14
            DSOMem2 ,     //15
            DSOInvalid2 , //16
            DSOMemInvalid2 , //17
            Offset2 , //18
            /// <summary>
            /// FFT slots 19 to 22 pair with 23 to 26 in the same way, so a Chan 1 request for
            /// FFTAvg (20) returns slot 24.
            /// </summary>
            FFT, //19
            FFTAvg, //20
            FFTMem, //21
            FFTMath, //22

            FFT2, //23
            FFTAvg2, //24
            FFTMem2, //25
            FFTMath2, //26

            /// <summary>
            /// Logic channel colors, slots 27 to 34. Their defaults come from GetResistorColorCode
            /// with the channel number.
            /// </summary>
            LA0, //27
            LA1, //28
            LA2, //29
            LA3, //30
            LA4, //31
            LA5, //32
            LA6, //33
            LA7, //34

            /// <summary>
            /// Derived colors, slots 35 to 42. Each is the matching LA color at 60 percent alpha;
            /// the constructor defaults build them, and every SetupPens call builds them again from
            /// the current LA colors.
            /// </summary>
            LA0invalid, //35
            LA1invalid, //36
            LA2invalid, //37
            LA3invalid, //38
            LA4invalid, //39
            LA5invalid, //40
            LA6invalid, //41
            LA7invalid, //42

            /// <summary>
            /// Not a color. Its value 43 is both the number of screen slots and the offset from a
            /// screen slot to its print slot, and GetBrush uses it as that offset.
            /// </summary>
            numColors,
        };

        /// <summary>
        /// Indexed [unit][slot], 8 units by 86 slots. Entries stay null until SetupPens fills them,
        /// and DeletePens disposes only slots 0 to 42 of each unit.
        /// </summary>
        private Pen[][] myPenList;                       //Array of all screen pen objects. Used to draw signals and text
        /// <summary>
        /// Same shape and lifetime as myPenList; SetupPens creates one brush per slot next to each
        /// pen.
        /// </summary>
        private SolidBrush[][] myBrushList;              //Array of all screen brush objects. Used to draw signals and text
        /// <summary>
        /// Indexed [unit][slot]. A slot never written holds the default Color, whose alpha is 0,
        /// and AreColorsGood treats that as unset. Shared items (text, cursors, grids, backgrounds,
        /// trigger) are read from row 0 for every unit.
        /// </summary>
        private System.Drawing.Color[][] myColorList;    //Array of colors (items are from enum ColorListDef)
        /// <summary>
        /// Filled once by the constructor and only read after that, by SetDefaultColor, so a reset
        /// always returns these values.
        /// </summary>
        private System.Drawing.Color[][] DefaultColorList;    //Default Color list
        /// <summary>
        /// Indexed [unit][channel], 8 by 8. Entries are null until SetDefaultColors, the reset
        /// button or a name box writes a name.
        /// </summary>
        public string[][] NameLA;												//Names of Logic Analyzer channels
        /// <summary>
        /// Indexed [unit][channel]. Changing a flag through the Invert boxes also flips that bit in
        /// the unit's captured LogicData and trigger word.
        /// </summary>
        public bool[][] InvertLA;                                              //If True, invert (1->0 and 0->1) the selected LA channel
        
        private System.ComponentModel.IContainer components;
        private ColorDialog colorDlgDSO;
        private Button button1;
        private TabPage tabMisc;
        private Label label19;
        private ComboBox cgOutConnectorMode;
        private CheckBox cbTimeAsTime;
        private CheckBox cbCursorMeasurementsRelativeToTrig;
        private TabPage tabMeasurements;
        private GroupBox groupBox2;
        private CheckBox chkFalltime;
        private CheckBox chkRisetime;
        private CheckBox chkMedian;
        private CheckBox chkMean;
        private ComboBox cbRange;
        private Label label18;
        private CheckBox chkPeakPeak;
        private CheckBox chkFreq;
        private CheckBox chkMax;
        private CheckBox chkCycles;
        private CheckBox chkMin;
        private CheckBox chkPeriod;
        private CheckBox chkCurAB;
        private CheckBox chkCurB;
        private CheckBox chkCurA;
        private TabPage tabFile;
        private CheckBox cbAutoSave;
        private TabPage tabCursors;
        private CheckBox cbCurBVolt;
        private CheckBox cbCurAVolt;
        private CheckBox cbCurBTime;
        private CheckBox cbCurATime;
        private TabPage tabPrint;
        private GroupBox groupBox9;
        private CheckBox cbPrintCursorAB;
        private CheckBox cbPrintEntireBuffer;
        private GroupBox groupBox8;
        private CheckBox cbPrnColor;
        private CheckBox cbPrnBW;
        private CheckBox cbPrnUserDef;
        private TabPage tabLA;
        private Label label17;
        private ComboBox cbLAThreshold;
        private TabPage tabColors;
        private GroupBox groupBox3;
        private Button btnColorCur1;
        private Button btnFFTMath;
        private Button btnColorText;
        private Button btnFFTMem;
        private Button btnColorTrig;
        private Button btnFFTAvg;
        private Button btnColorCur2;
        private Button btnFFT;
        private Button btnGrid;
        private ComboBox cbLineThickness;
        private Label label8;
        private Label labelLA7;
        private Label labelLA4;
        private Label label7;
        private Label labelLA6;
        private Label labelFFT4;
        private Label labelLA1;
        private Label labelFFT3;
        private Label labelLA5;
        private Label LabelFFT2;
        private Label labelLA2;
        private Label LabelFFT1;
        private Label labelBackground;
        private Label label6;
        private Label labelLA3;
        private Label label1;
        private Label label4;
        private Label labelDSO;
        private GroupBox gbColors;
        private Button btnColorDSOmem;
        private Button btnColorBackPGOut;
        private Label label5;
        private Button btnColorLA5;
        private Button btnColorLA6;
        private Button btnColorLA8;
        private Button btnColorLA7;
        private Button btnColorBack;
        private Button btnColorLA2;
        private Button btnColorLA3;
        private Button btnColorLA4;
        private Button btnColorLA1;
        private Button btnColorDSO;
        private Label label2;
        private Label label3;
        private Label labelLA8;
        private TabControl tabSetup;
        private Button btnFuncSine;
        private Button btnFuncSaw;
        private Button btnFuncTriangle;
        private Button btnEdit;
        private TabPage tabPage1;
        private Label label20;
        private Label lbSerialStg;
        private Label label23;
        private Label label22;
        private Label lbPortStg;
        private Label lbStatus;
        private Label label24;
        private Label lbSoftwareVersion;
        private Label label21;
        private Label label30;
        private Label label29;
        private Label label28;
        private Label label27;
        private Label label26;
        private Label label25;
        private Label label31;
        private CheckBox chkTimeDiv;
        private Label label_HWDetectStat;
        private GroupBox groupBox4;
        private Label lDataLogFileNameLabel;
        private TextBox tbDataLogFileName;
        private CheckBox cbDataLog;
        private Button bDatalogCounterReset;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.DirectoryServices.DirectoryEntry directoryEntry2;
        private Button bBrowse;
        private TextBox tbDataLogFolderName;
        private Label label32;
        private CheckBox cbLoadMemoryFromDatalogFiles;
        private CheckBox cbDisplaySampleRate;
        private CheckBox cbKnobControl;
        private Label lbMSO;
        private ComboBox cbMSOSelect;
        private Button ResetColors;
        private Button btnColorDSOmem2;
        private Button btnColorDSO2;
        private Button btnFFTMath2;
        private Button btnFFTMem2;
        private Button btnFFTAvg2;
        private Button btnFFT2;
        private GroupBox groupBox5;
        private CheckBox Invert8;
        private CheckBox Invert7;
        private CheckBox Invert6;
        private CheckBox Invert5;
        private CheckBox Invert4;
        private CheckBox Invert3;
        private CheckBox Invert2;
        private CheckBox Invert1;
        private GroupBox groupBox1;
        private Button btnResetLANames;
        private TextBox tbLAName1;
        private Label label9;
        private TextBox tbLAName2;
        private Label label10;
        private TextBox tbLAName3;
        private Label label11;
        private TextBox tbLAName4;
        private Label label12;
        private TextBox tbLAName5;
        private Label label13;
        private TextBox tbLAName6;
        private Label label14;
        private TextBox tbLAName7;
        private Label label15;
        private TextBox tbLAName8;
        private Label label16;
        private Label lbMSOLATab;
        private ComboBox cbMSOSelectLATab;
        private CheckBox chkACRMS;
        private GroupBox groupFFTSettings;
        private TextBox FFTVertUnits;
        private TextBox FFTVertScale;
        private Label FFTVertUnitsTxt;
        private Label FFTVertScaleTxt;
        private CheckBox cbFFTEnableCustomUnits;
        private CheckBox cbVoltCurBt;
        private CheckBox cbVoltCurAt;

        

        private CheckBox chkPulseWidthFall;
        private CheckBox chkPulseWidthRise;
        private Label label33;
        private ComboBox cbPulseWidthDisplay;
        private CheckBox cbPhaseTBTA;
        private Label label34;
        private ComboBox cbCurADeg;

        
        




        /// <summary>
        /// Allocates every table for 8 units and fills DefaultColorList. It leaves myColorList at
        /// default values and creates no pens, so SetDefaults (or SetColor per slot) and then
        /// SetupPens must run before anything draws. InitializeComponent runs first so the controls
        /// exist when the rest of the code uses them.
        /// </summary>
        public frmSetup()
        {
            this.InitializeComponent();

            //Setup Logic Analzyer channel Name and Invert arrays
            this.NameLA = new string[8][];
            for (int j = 0; j < NameLA.Length; j++)
                this.NameLA[j] = new string[8];
            this.InvertLA = new bool[8][];
            for (int j = 0; j < InvertLA.Length; j++)
                this.InvertLA[j] = new bool[8];

            //Initialize pen list
            this.myPenList = new Pen[8][];
            // Every pen, brush and color row has 86 slots: screen items at 0 to 42 and their print
            // copies at 43 to 85.
            for (int j = 0; j < myPenList.Length; j++)
                this.myPenList[j] = new Pen[86];
            this.myBrushList = new SolidBrush[8][];
            for (int j = 0; j < myPenList.Length; j++)
                this.myBrushList[j] = new SolidBrush[86];
            this.myColorList = new System.Drawing.Color[8][];
            for (int j = 0; j < myColorList.Length; j++)
                this.myColorList[j] = new System.Drawing.Color[86];

            this.DefaultColorList = new System.Drawing.Color[8][];
            for (int j = 0; j < myColorList.Length; j++)
                this.DefaultColorList[j] = new System.Drawing.Color[86];

            // Every unit receives an identical default table.
            for (int i = 0; i < 8; i++)                                       //Setup default color list for all MSO units
            {
                // Black is the base for all 43 screen slots. The lines below overwrite each named
                // item, and the loop after the LA colors fills slots 35 to 42.
                for (int x = 0; x < 43; x++)
                    this.DefaultColorList[i][x] = System.Drawing.Color.Black;
                
                this.DefaultColorList[i][(int)ColorListDef.FFT] = System.Drawing.Color.Orange;
                this.DefaultColorList[i][(int)ColorListDef.FFTAvg] = System.Drawing.Color.Red;
                this.DefaultColorList[i][(int)ColorListDef.FFTMath] = System.Drawing.Color.Green;
                this.DefaultColorList[i][(int)ColorListDef.FFTMem] = System.Drawing.Color.White;
                this.DefaultColorList[i][(int)ColorListDef.FFT2] = System.Drawing.Color.LightGoldenrodYellow;
                this.DefaultColorList[i][(int)ColorListDef.FFTAvg2] = System.Drawing.Color.DarkRed;
                this.DefaultColorList[i][(int)ColorListDef.FFTMath2] = System.Drawing.Color.DarkSeaGreen;
                this.DefaultColorList[i][(int)ColorListDef.FFTMem2] = System.Drawing.Color.Gray;
                this.DefaultColorList[i][(int)ColorListDef.DSO] = System.Drawing.Color.Yellow;
                this.DefaultColorList[i][(int)ColorListDef.DSOInvalid] = System.Drawing.Color.LightGoldenrodYellow;
                this.DefaultColorList[i][(int)ColorListDef.DSOMem] = System.Drawing.Color.Orange;
                this.DefaultColorList[i][(int)ColorListDef.DSOMemInvalid] = System.Drawing.Color.Orange;
                this.DefaultColorList[i][(int)ColorListDef.DSO2] = Color.FromArgb(255, 0, 128, 255);
                this.DefaultColorList[i][(int)ColorListDef.DSOInvalid2] = System.Drawing.Color.LightBlue;
                this.DefaultColorList[i][(int)ColorListDef.DSOMem2] = System.Drawing.Color.DarkBlue;
                this.DefaultColorList[i][(int)ColorListDef.DSOMemInvalid2] = System.Drawing.Color.DarkBlue;
                this.DefaultColorList[i][(int)ColorListDef.Background] = System.Drawing.Color.Black;
                this.DefaultColorList[i][(int)ColorListDef.BackgroundPGOut] = Color.FromArgb(255, 255, 255, 255);
                this.DefaultColorList[i][(int)ColorListDef.Text] = System.Drawing.Color.White;
                this.DefaultColorList[i][(int)ColorListDef.CurA] = System.Drawing.Color.LightBlue;
                this.DefaultColorList[i][(int)ColorListDef.CurB] = System.Drawing.Color.Green;
                this.DefaultColorList[i][(int)ColorListDef.Trig] = System.Drawing.Color.Red;
                this.DefaultColorList[i][(int)ColorListDef.hGrid] = System.Drawing.Color.DimGray;
                this.DefaultColorList[i][(int)ColorListDef.vGrid] = System.Drawing.Color.DimGray;
                this.DefaultColorList[i][(int)ColorListDef.vGridLA] = System.Drawing.Color.DimGray;
                this.DefaultColorList[i][(int)ColorListDef.Offset] = System.Drawing.Color.LightGray;
                this.DefaultColorList[i][(int)ColorListDef.Offset2] = System.Drawing.Color.DarkGray;

                // Channel n defaults to GetResistorColorCode(n), so channel 7 and any number
                // outside 0 to 6 would get Gray.
                this.DefaultColorList[i][(int)ColorListDef.LA0] = this.GetResistorColorCode(0);
                this.DefaultColorList[i][(int)ColorListDef.LA1] = this.GetResistorColorCode(1);
                this.DefaultColorList[i][(int)ColorListDef.LA2] = this.GetResistorColorCode(2);
                this.DefaultColorList[i][(int)ColorListDef.LA3] = this.GetResistorColorCode(3);
                this.DefaultColorList[i][(int)ColorListDef.LA4] = this.GetResistorColorCode(4);
                this.DefaultColorList[i][(int)ColorListDef.LA5] = this.GetResistorColorCode(5);
                this.DefaultColorList[i][(int)ColorListDef.LA6] = this.GetResistorColorCode(6);
                this.DefaultColorList[i][(int)ColorListDef.LA7] = this.GetResistorColorCode(7);
                // j walks slots 35 to 42 in step with k over LA0 to LA7 (27 to 34). For example,
                // LA1 is Red with alpha 255, so LA1invalid becomes alpha 153 (255 times 0.6,
                // truncated by the byte cast) with R 255, G 0, B 0.
                byte j = (byte)ColorListDef.LA0invalid;
                for (int k = 27; k <= 34; k++)
                {
                    byte r = (byte)this.DefaultColorList[i][k].R;
                    byte g = (byte)this.DefaultColorList[i][k].G;
                    byte b = (byte)this.DefaultColorList[i][k].B;
                    byte alpha = (byte)this.DefaultColorList[i][k].A;
                    this.DefaultColorList[i][j] = Color.FromArgb((byte)(alpha * 0.6), r, g, b);
                    j++;
                }
                // The print slots start as copies of the screen slots, so any item not overridden
                // below prints in its screen color.
                for (int x = 0; x < 43; x++)
                    this.DefaultColorList[i][x + 43] = this.DefaultColorList[i][x];         //copy screen colors to print colors

                //print colors
                this.DefaultColorList[i][(int)ColorListDef.Text + 43] = System.Drawing.Color.Black;
                // Print-only overrides: text, FFT memory, both grids, the LA grid and Offset
                // become black. The two invalid DSO colors become Orange and Yellow instead of
                // their screen shades.
                this.DefaultColorList[i][(int)ColorListDef.FFTMem + 43] = System.Drawing.Color.Black;
                this.DefaultColorList[i][(int)ColorListDef.DSOInvalid + 43] = System.Drawing.Color.Orange;
                this.DefaultColorList[i][(int)ColorListDef.DSOInvalid2 + 43] = System.Drawing.Color.Yellow;
                this.DefaultColorList[i][(int)ColorListDef.hGrid + 43] = System.Drawing.Color.Black;
                this.DefaultColorList[i][(int)ColorListDef.vGrid + 43] = System.Drawing.Color.Black;
                this.DefaultColorList[i][(int)ColorListDef.vGridLA + 43] = System.Drawing.Color.Black;
                this.DefaultColorList[i][(int)ColorListDef.Offset + 43] = System.Drawing.Color.Black;

                // The print LA colors repeat the resistor series, except channel 7, which prints
                // DarkGray where its screen default is Gray.
                this.DefaultColorList[i][(int)ColorListDef.LA0 + 43] = System.Drawing.Color.BurlyWood;
                this.DefaultColorList[i][(int)ColorListDef.LA1 + 43] = System.Drawing.Color.Red;
                this.DefaultColorList[i][(int)ColorListDef.LA2 + 43] = System.Drawing.Color.Orange;
                this.DefaultColorList[i][(int)ColorListDef.LA3 + 43] = System.Drawing.Color.Yellow;
                this.DefaultColorList[i][(int)ColorListDef.LA4 + 43] = System.Drawing.Color.Green;
                this.DefaultColorList[i][(int)ColorListDef.LA5 + 43] = System.Drawing.Color.Blue;
                this.DefaultColorList[i][(int)ColorListDef.LA6 + 43] = System.Drawing.Color.Purple;
                this.DefaultColorList[i][(int)ColorListDef.LA7 + 43] = System.Drawing.Color.DarkGray;
            }
        }


        

        /// <summary>
        /// Releases the designer components only. The pens and brushes in myPenList and myBrushList
        /// are released only through DeletePens.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetup));
            this.colorDlgDSO = new System.Windows.Forms.ColorDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.tabMisc = new System.Windows.Forms.TabPage();
            this.groupFFTSettings = new System.Windows.Forms.GroupBox();
            this.cbFFTEnableCustomUnits = new System.Windows.Forms.CheckBox();
            this.FFTVertUnits = new System.Windows.Forms.TextBox();
            this.FFTVertScale = new System.Windows.Forms.TextBox();
            this.FFTVertUnitsTxt = new System.Windows.Forms.Label();
            this.FFTVertScaleTxt = new System.Windows.Forms.Label();
            this.cbKnobControl = new System.Windows.Forms.CheckBox();
            this.cbDisplaySampleRate = new System.Windows.Forms.CheckBox();
            this.btnFuncSine = new System.Windows.Forms.Button();
            this.btnFuncSaw = new System.Windows.Forms.Button();
            this.btnFuncTriangle = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.cgOutConnectorMode = new System.Windows.Forms.ComboBox();
            this.cbTimeAsTime = new System.Windows.Forms.CheckBox();
            this.cbCursorMeasurementsRelativeToTrig = new System.Windows.Forms.CheckBox();
            this.tabMeasurements = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbPhaseTBTA = new System.Windows.Forms.CheckBox();
            this.chkPulseWidthFall = new System.Windows.Forms.CheckBox();
            this.chkPulseWidthRise = new System.Windows.Forms.CheckBox();
            this.cbVoltCurBt = new System.Windows.Forms.CheckBox();
            this.cbVoltCurAt = new System.Windows.Forms.CheckBox();
            this.chkACRMS = new System.Windows.Forms.CheckBox();
            this.chkFalltime = new System.Windows.Forms.CheckBox();
            this.chkRisetime = new System.Windows.Forms.CheckBox();
            this.chkMedian = new System.Windows.Forms.CheckBox();
            this.chkMean = new System.Windows.Forms.CheckBox();
            this.cbRange = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chkPeakPeak = new System.Windows.Forms.CheckBox();
            this.chkFreq = new System.Windows.Forms.CheckBox();
            this.chkMax = new System.Windows.Forms.CheckBox();
            this.chkCycles = new System.Windows.Forms.CheckBox();
            this.chkMin = new System.Windows.Forms.CheckBox();
            this.chkPeriod = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.chkTimeDiv = new System.Windows.Forms.CheckBox();
            this.chkCurAB = new System.Windows.Forms.CheckBox();
            this.chkCurB = new System.Windows.Forms.CheckBox();
            this.chkCurA = new System.Windows.Forms.CheckBox();
            this.tabFile = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbLoadMemoryFromDatalogFiles = new System.Windows.Forms.CheckBox();
            this.tbDataLogFolderName = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.bBrowse = new System.Windows.Forms.Button();
            this.bDatalogCounterReset = new System.Windows.Forms.Button();
            this.lDataLogFileNameLabel = new System.Windows.Forms.Label();
            this.tbDataLogFileName = new System.Windows.Forms.TextBox();
            this.cbDataLog = new System.Windows.Forms.CheckBox();
            this.cbAutoSave = new System.Windows.Forms.CheckBox();
            this.tabCursors = new System.Windows.Forms.TabPage();
            this.cbCurBVolt = new System.Windows.Forms.CheckBox();
            this.cbCurAVolt = new System.Windows.Forms.CheckBox();
            this.cbCurBTime = new System.Windows.Forms.CheckBox();
            this.cbCurATime = new System.Windows.Forms.CheckBox();
            this.tabPrint = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cbPrintCursorAB = new System.Windows.Forms.CheckBox();
            this.cbPrintEntireBuffer = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbPrnColor = new System.Windows.Forms.CheckBox();
            this.cbPrnBW = new System.Windows.Forms.CheckBox();
            this.cbPrnUserDef = new System.Windows.Forms.CheckBox();
            this.tabLA = new System.Windows.Forms.TabPage();
            this.label33 = new System.Windows.Forms.Label();
            this.cbPulseWidthDisplay = new System.Windows.Forms.ComboBox();
            this.lbMSOLATab = new System.Windows.Forms.Label();
            this.cbMSOSelectLATab = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.Invert8 = new System.Windows.Forms.CheckBox();
            this.Invert7 = new System.Windows.Forms.CheckBox();
            this.Invert6 = new System.Windows.Forms.CheckBox();
            this.Invert5 = new System.Windows.Forms.CheckBox();
            this.Invert4 = new System.Windows.Forms.CheckBox();
            this.Invert3 = new System.Windows.Forms.CheckBox();
            this.Invert2 = new System.Windows.Forms.CheckBox();
            this.Invert1 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnResetLANames = new System.Windows.Forms.Button();
            this.tbLAName1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbLAName2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbLAName3 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbLAName4 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbLAName5 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbLAName6 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbLAName7 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbLAName8 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cbLAThreshold = new System.Windows.Forms.ComboBox();
            this.tabColors = new System.Windows.Forms.TabPage();
            this.ResetColors = new System.Windows.Forms.Button();
            this.lbMSO = new System.Windows.Forms.Label();
            this.cbMSOSelect = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnColorCur1 = new System.Windows.Forms.Button();
            this.btnColorText = new System.Windows.Forms.Button();
            this.btnColorTrig = new System.Windows.Forms.Button();
            this.btnColorCur2 = new System.Windows.Forms.Button();
            this.btnGrid = new System.Windows.Forms.Button();
            this.cbLineThickness = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelLA7 = new System.Windows.Forms.Label();
            this.labelLA4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelLA6 = new System.Windows.Forms.Label();
            this.labelFFT4 = new System.Windows.Forms.Label();
            this.labelLA1 = new System.Windows.Forms.Label();
            this.labelFFT3 = new System.Windows.Forms.Label();
            this.labelLA5 = new System.Windows.Forms.Label();
            this.LabelFFT2 = new System.Windows.Forms.Label();
            this.labelLA2 = new System.Windows.Forms.Label();
            this.LabelFFT1 = new System.Windows.Forms.Label();
            this.labelBackground = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelLA3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelDSO = new System.Windows.Forms.Label();
            this.gbColors = new System.Windows.Forms.GroupBox();
            this.btnFFTMath2 = new System.Windows.Forms.Button();
            this.btnFFTMem2 = new System.Windows.Forms.Button();
            this.btnFFTAvg2 = new System.Windows.Forms.Button();
            this.btnFFT2 = new System.Windows.Forms.Button();
            this.btnColorDSOmem2 = new System.Windows.Forms.Button();
            this.btnColorDSO2 = new System.Windows.Forms.Button();
            this.btnColorDSOmem = new System.Windows.Forms.Button();
            this.btnColorDSO = new System.Windows.Forms.Button();
            this.btnFFTMath = new System.Windows.Forms.Button();
            this.btnColorBackPGOut = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnFFTMem = new System.Windows.Forms.Button();
            this.btnFFTAvg = new System.Windows.Forms.Button();
            this.btnColorLA8 = new System.Windows.Forms.Button();
            this.btnColorLA7 = new System.Windows.Forms.Button();
            this.btnColorLA6 = new System.Windows.Forms.Button();
            this.btnColorLA5 = new System.Windows.Forms.Button();
            this.btnColorLA4 = new System.Windows.Forms.Button();
            this.btnColorLA3 = new System.Windows.Forms.Button();
            this.btnColorLA2 = new System.Windows.Forms.Button();
            this.btnColorLA1 = new System.Windows.Forms.Button();
            this.btnFFT = new System.Windows.Forms.Button();
            this.btnColorBack = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLA8 = new System.Windows.Forms.Label();
            this.tabSetup = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label_HWDetectStat = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lbSoftwareVersion = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lbPortStg = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbSerialStg = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.directoryEntry2 = new System.DirectoryServices.DirectoryEntry();
            this.cbCurADeg = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.tabMisc.SuspendLayout();
            this.groupFFTSettings.SuspendLayout();
            this.tabMeasurements.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabFile.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabCursors.SuspendLayout();
            this.tabPrint.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabLA.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabColors.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbColors.SuspendLayout();
            this.tabSetup.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(554, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "Done";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // tabMisc
            // 
            this.tabMisc.Controls.Add(this.groupFFTSettings);
            this.tabMisc.Controls.Add(this.cbKnobControl);
            this.tabMisc.Controls.Add(this.cbDisplaySampleRate);
            this.tabMisc.Controls.Add(this.btnFuncSine);
            this.tabMisc.Controls.Add(this.btnFuncSaw);
            this.tabMisc.Controls.Add(this.btnFuncTriangle);
            this.tabMisc.Controls.Add(this.btnEdit);
            this.tabMisc.Controls.Add(this.label19);
            this.tabMisc.Controls.Add(this.cgOutConnectorMode);
            this.tabMisc.Controls.Add(this.cbTimeAsTime);
            this.tabMisc.Controls.Add(this.cbCursorMeasurementsRelativeToTrig);
            this.tabMisc.Location = new System.Drawing.Point(4, 22);
            this.tabMisc.Name = "tabMisc";
            this.tabMisc.Padding = new System.Windows.Forms.Padding(3);
            this.tabMisc.Size = new System.Drawing.Size(528, 323);
            this.tabMisc.TabIndex = 5;
            this.tabMisc.Text = "Misc.";
            this.tabMisc.UseVisualStyleBackColor = true;
            // 
            // groupFFTSettings
            // 
            this.groupFFTSettings.Controls.Add(this.cbFFTEnableCustomUnits);
            this.groupFFTSettings.Controls.Add(this.FFTVertUnits);
            this.groupFFTSettings.Controls.Add(this.FFTVertScale);
            this.groupFFTSettings.Controls.Add(this.FFTVertUnitsTxt);
            this.groupFFTSettings.Controls.Add(this.FFTVertScaleTxt);
            this.groupFFTSettings.Location = new System.Drawing.Point(301, 23);
            this.groupFFTSettings.Name = "groupFFTSettings";
            this.groupFFTSettings.Size = new System.Drawing.Size(221, 112);
            this.groupFFTSettings.TabIndex = 122;
            this.groupFFTSettings.TabStop = false;
            this.groupFFTSettings.Text = "FFT settings";
            // 
            // cbFFTEnableCustomUnits
            // 
            this.cbFFTEnableCustomUnits.AutoSize = true;
            this.cbFFTEnableCustomUnits.Location = new System.Drawing.Point(14, 19);
            this.cbFFTEnableCustomUnits.Name = "cbFFTEnableCustomUnits";
            this.cbFFTEnableCustomUnits.Size = new System.Drawing.Size(165, 17);
            this.cbFFTEnableCustomUnits.TabIndex = 4;
            this.cbFFTEnableCustomUnits.Text = "Enable Custom Vertical Scale";
            this.cbFFTEnableCustomUnits.UseVisualStyleBackColor = true;
            this.cbFFTEnableCustomUnits.CheckedChanged += new System.EventHandler(this.cbFFTEnableCustomUnits_CheckedChanged);
            // 
            // FFTVertUnits
            // 
            this.FFTVertUnits.Location = new System.Drawing.Point(123, 66);
            this.FFTVertUnits.Name = "FFTVertUnits";
            this.FFTVertUnits.Size = new System.Drawing.Size(90, 20);
            this.FFTVertUnits.TabIndex = 3;
            this.FFTVertUnits.TextChanged += new System.EventHandler(this.FFTVertUnits_TextChanged);
            // 
            // FFTVertScale
            // 
            this.FFTVertScale.Location = new System.Drawing.Point(123, 43);
            this.FFTVertScale.Name = "FFTVertScale";
            this.FFTVertScale.Size = new System.Drawing.Size(90, 20);
            this.FFTVertScale.TabIndex = 2;
            this.FFTVertScale.TextChanged += new System.EventHandler(this.FFTVertScale_TextChanged);
            // 
            // FFTVertUnitsTxt
            // 
            this.FFTVertUnitsTxt.AutoSize = true;
            this.FFTVertUnitsTxt.Location = new System.Drawing.Point(11, 66);
            this.FFTVertUnitsTxt.Name = "FFTVertUnitsTxt";
            this.FFTVertUnitsTxt.Size = new System.Drawing.Size(99, 13);
            this.FFTVertUnitsTxt.TabIndex = 1;
            this.FFTVertUnitsTxt.Text = "Vertical Scale Units";
            // 
            // FFTVertScaleTxt
            // 
            this.FFTVertScaleTxt.AutoSize = true;
            this.FFTVertScaleTxt.Location = new System.Drawing.Point(11, 43);
            this.FFTVertScaleTxt.Name = "FFTVertScaleTxt";
            this.FFTVertScaleTxt.Size = new System.Drawing.Size(105, 13);
            this.FFTVertScaleTxt.TabIndex = 0;
            this.FFTVertScaleTxt.Text = "Vertical Scale Factor";
            // 
            // cbKnobControl
            // 
            this.cbKnobControl.AutoSize = true;
            this.cbKnobControl.Location = new System.Drawing.Point(6, 80);
            this.cbKnobControl.Name = "cbKnobControl";
            this.cbKnobControl.Size = new System.Drawing.Size(112, 17);
            this.cbKnobControl.TabIndex = 121;
            this.cbKnobControl.Text = "Use knob controls";
            this.cbKnobControl.UseVisualStyleBackColor = true;
            this.cbKnobControl.CheckedChanged += new System.EventHandler(this.cbKnobControl_CheckedChanged);
            // 
            // cbDisplaySampleRate
            // 
            this.cbDisplaySampleRate.AutoSize = true;
            this.cbDisplaySampleRate.Location = new System.Drawing.Point(6, 57);
            this.cbDisplaySampleRate.Name = "cbDisplaySampleRate";
            this.cbDisplaySampleRate.Size = new System.Drawing.Size(117, 17);
            this.cbDisplaySampleRate.TabIndex = 120;
            this.cbDisplaySampleRate.Tag = "Display sample rate under rate knob.";
            this.cbDisplaySampleRate.Text = "Display sample rate";
            this.cbDisplaySampleRate.UseVisualStyleBackColor = true;
            this.cbDisplaySampleRate.CheckedChanged += new System.EventHandler(this.cbDisplaySampleRate_CheckedChanged);
            // 
            // btnFuncSine
            // 
            this.btnFuncSine.Location = new System.Drawing.Point(133, 182);
            this.btnFuncSine.Name = "btnFuncSine";
            this.btnFuncSine.Size = new System.Drawing.Size(65, 23);
            this.btnFuncSine.TabIndex = 117;
            this.btnFuncSine.Text = "Sine";
            this.btnFuncSine.UseVisualStyleBackColor = true;
            this.btnFuncSine.Click += new System.EventHandler(this.btnFuncSine_Click);
            // 
            // btnFuncSaw
            // 
            this.btnFuncSaw.Location = new System.Drawing.Point(133, 124);
            this.btnFuncSaw.Name = "btnFuncSaw";
            this.btnFuncSaw.Size = new System.Drawing.Size(65, 23);
            this.btnFuncSaw.TabIndex = 118;
            this.btnFuncSaw.Text = "Saw";
            this.btnFuncSaw.UseVisualStyleBackColor = true;
            this.btnFuncSaw.Click += new System.EventHandler(this.btnFuncSaw_Click);
            // 
            // btnFuncTriangle
            // 
            this.btnFuncTriangle.Location = new System.Drawing.Point(133, 153);
            this.btnFuncTriangle.Name = "btnFuncTriangle";
            this.btnFuncTriangle.Size = new System.Drawing.Size(65, 23);
            this.btnFuncTriangle.TabIndex = 119;
            this.btnFuncTriangle.Text = "Triangle";
            this.btnFuncTriangle.UseVisualStyleBackColor = true;
            this.btnFuncTriangle.Click += new System.EventHandler(this.btnFuncTriangle_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(6, 153);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(121, 23);
            this.btnEdit.TabIndex = 123;
            this.btnEdit.Text = "Edit pattern";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 105);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(104, 13);
            this.label19.TabIndex = 3;
            this.label19.Text = "Out connector mode";
            // 
            // cgOutConnectorMode
            // 
            this.cgOutConnectorMode.FormattingEnabled = true;
            this.cgOutConnectorMode.Items.AddRange(new object[] {
            "Off",
            "Trigger out",
            "Function generator",
            "White noise"});
            this.cgOutConnectorMode.Location = new System.Drawing.Point(6, 123);
            this.cgOutConnectorMode.Name = "cgOutConnectorMode";
            this.cgOutConnectorMode.Size = new System.Drawing.Size(121, 21);
            this.cgOutConnectorMode.TabIndex = 2;
            this.cgOutConnectorMode.SelectedIndexChanged += new System.EventHandler(this.cgOutConnectorMode_SelectedIndexChanged);
            // 
            // cbTimeAsTime
            // 
            this.cbTimeAsTime.AutoSize = true;
            this.cbTimeAsTime.Location = new System.Drawing.Point(6, 35);
            this.cbTimeAsTime.Name = "cbTimeAsTime";
            this.cbTimeAsTime.Size = new System.Drawing.Size(132, 17);
            this.cbTimeAsTime.TabIndex = 1;
            this.cbTimeAsTime.Text = "Time displayed as time";
            this.cbTimeAsTime.UseVisualStyleBackColor = true;
            this.cbTimeAsTime.CheckedChanged += new System.EventHandler(this.cbTimeAsTime_CheckedChanged);
            // 
            // cbCursorMeasurementsRelativeToTrig
            // 
            this.cbCursorMeasurementsRelativeToTrig.AutoSize = true;
            this.cbCursorMeasurementsRelativeToTrig.Location = new System.Drawing.Point(6, 13);
            this.cbCursorMeasurementsRelativeToTrig.Name = "cbCursorMeasurementsRelativeToTrig";
            this.cbCursorMeasurementsRelativeToTrig.Size = new System.Drawing.Size(247, 17);
            this.cbCursorMeasurementsRelativeToTrig.TabIndex = 0;
            this.cbCursorMeasurementsRelativeToTrig.Text = "Cursor measurements relative to trigger position";
            this.cbCursorMeasurementsRelativeToTrig.UseVisualStyleBackColor = true;
            this.cbCursorMeasurementsRelativeToTrig.CheckedChanged += new System.EventHandler(this.cbCursorMeasurementsRelativeToTrig_CheckedChanged);
            // 
            // tabMeasurements
            // 
            this.tabMeasurements.Controls.Add(this.groupBox2);
            this.tabMeasurements.Controls.Add(this.label31);
            this.tabMeasurements.Controls.Add(this.chkTimeDiv);
            this.tabMeasurements.Controls.Add(this.chkCurAB);
            this.tabMeasurements.Controls.Add(this.chkCurB);
            this.tabMeasurements.Controls.Add(this.chkCurA);
            this.tabMeasurements.Location = new System.Drawing.Point(4, 22);
            this.tabMeasurements.Name = "tabMeasurements";
            this.tabMeasurements.Padding = new System.Windows.Forms.Padding(3);
            this.tabMeasurements.Size = new System.Drawing.Size(528, 323);
            this.tabMeasurements.TabIndex = 6;
            this.tabMeasurements.Text = "Measurements";
            this.tabMeasurements.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.Controls.Add(this.cbCurADeg);
            this.groupBox2.Controls.Add(this.cbPhaseTBTA);
            this.groupBox2.Controls.Add(this.chkPulseWidthFall);
            this.groupBox2.Controls.Add(this.chkPulseWidthRise);
            this.groupBox2.Controls.Add(this.cbVoltCurBt);
            this.groupBox2.Controls.Add(this.cbVoltCurAt);
            this.groupBox2.Controls.Add(this.chkACRMS);
            this.groupBox2.Controls.Add(this.chkFalltime);
            this.groupBox2.Controls.Add(this.chkRisetime);
            this.groupBox2.Controls.Add(this.chkMedian);
            this.groupBox2.Controls.Add(this.chkMean);
            this.groupBox2.Controls.Add(this.cbRange);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.chkPeakPeak);
            this.groupBox2.Controls.Add(this.chkFreq);
            this.groupBox2.Controls.Add(this.chkMax);
            this.groupBox2.Controls.Add(this.chkCycles);
            this.groupBox2.Controls.Add(this.chkMin);
            this.groupBox2.Controls.Add(this.chkPeriod);
            this.groupBox2.Location = new System.Drawing.Point(140, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(272, 306);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            // 
            // cbPhaseTBTA
            // 
            this.cbPhaseTBTA.AutoSize = true;
            this.cbPhaseTBTA.Location = new System.Drawing.Point(127, 220);
            this.cbPhaseTBTA.Name = "cbPhaseTBTA";
            this.cbPhaseTBTA.Size = new System.Drawing.Size(98, 17);
            this.cbPhaseTBTA.TabIndex = 21;
            this.cbPhaseTBTA.Text = "Phase T-B/T-A";
            this.cbPhaseTBTA.UseVisualStyleBackColor = true;
            this.cbPhaseTBTA.CheckedChanged += new System.EventHandler(this.cbPhaseTBTA_CheckedChanged);
            // 
            // chkPulseWidthFall
            // 
            this.chkPulseWidthFall.AutoSize = true;
            this.chkPulseWidthFall.Location = new System.Drawing.Point(127, 75);
            this.chkPulseWidthFall.Name = "chkPulseWidthFall";
            this.chkPulseWidthFall.Size = new System.Drawing.Size(110, 17);
            this.chkPulseWidthFall.TabIndex = 20;
            this.chkPulseWidthFall.Text = "Pulse width falling";
            this.chkPulseWidthFall.UseVisualStyleBackColor = true;
            this.chkPulseWidthFall.CheckedChanged += new System.EventHandler(this.chkPulseWidthFall_CheckedChanged);
            // 
            // chkPulseWidthRise
            // 
            this.chkPulseWidthRise.AutoSize = true;
            this.chkPulseWidthRise.Location = new System.Drawing.Point(127, 54);
            this.chkPulseWidthRise.Name = "chkPulseWidthRise";
            this.chkPulseWidthRise.Size = new System.Drawing.Size(107, 17);
            this.chkPulseWidthRise.TabIndex = 19;
            this.chkPulseWidthRise.Text = "Pulse width rising";
            this.chkPulseWidthRise.UseVisualStyleBackColor = true;
            this.chkPulseWidthRise.CheckedChanged += new System.EventHandler(this.chkPulseWidthRise_CheckedChanged);
            // 
            // cbVoltCurBt
            // 
            this.cbVoltCurBt.AutoSize = true;
            this.cbVoltCurBt.Location = new System.Drawing.Point(127, 197);
            this.cbVoltCurBt.Name = "cbVoltCurBt";
            this.cbVoltCurBt.Size = new System.Drawing.Size(126, 17);
            this.cbVoltCurBt.TabIndex = 18;
            this.cbVoltCurBt.Text = "Voltage at Cursor B(t)";
            this.cbVoltCurBt.UseVisualStyleBackColor = true;
            this.cbVoltCurBt.CheckedChanged += new System.EventHandler(this.cbVoltCurBt_CheckedChanged);
            // 
            // cbVoltCurAt
            // 
            this.cbVoltCurAt.AutoSize = true;
            this.cbVoltCurAt.Location = new System.Drawing.Point(127, 176);
            this.cbVoltCurAt.Name = "cbVoltCurAt";
            this.cbVoltCurAt.Size = new System.Drawing.Size(126, 17);
            this.cbVoltCurAt.TabIndex = 17;
            this.cbVoltCurAt.Text = "Voltage at Cursor A(t)";
            this.cbVoltCurAt.UseVisualStyleBackColor = true;
            this.cbVoltCurAt.CheckedChanged += new System.EventHandler(this.cbVoltCurAt_CheckedChanged);
            // 
            // chkACRMS
            // 
            this.chkACRMS.AutoSize = true;
            this.chkACRMS.Location = new System.Drawing.Point(6, 280);
            this.chkACRMS.Name = "chkACRMS";
            this.chkACRMS.Size = new System.Drawing.Size(67, 17);
            this.chkACRMS.TabIndex = 16;
            this.chkACRMS.Text = "AC-RMS";
            this.chkACRMS.UseVisualStyleBackColor = true;
            this.chkACRMS.CheckedChanged += new System.EventHandler(this.chkACRMS_CheckedChanged);
            // 
            // chkFalltime
            // 
            this.chkFalltime.AutoSize = true;
            this.chkFalltime.Location = new System.Drawing.Point(6, 138);
            this.chkFalltime.Name = "chkFalltime";
            this.chkFalltime.Size = new System.Drawing.Size(61, 17);
            this.chkFalltime.TabIndex = 15;
            this.chkFalltime.Text = "Falltime";
            this.chkFalltime.UseVisualStyleBackColor = true;
            this.chkFalltime.CheckedChanged += new System.EventHandler(this.chkFalltime_CheckedChanged);
            // 
            // chkRisetime
            // 
            this.chkRisetime.AutoSize = true;
            this.chkRisetime.Location = new System.Drawing.Point(6, 117);
            this.chkRisetime.Name = "chkRisetime";
            this.chkRisetime.Size = new System.Drawing.Size(66, 17);
            this.chkRisetime.TabIndex = 14;
            this.chkRisetime.Text = "Risetime";
            this.chkRisetime.UseVisualStyleBackColor = true;
            this.chkRisetime.CheckedChanged += new System.EventHandler(this.chkRisetime_CheckedChanged);
            // 
            // chkMedian
            // 
            this.chkMedian.AutoSize = true;
            this.chkMedian.Location = new System.Drawing.Point(6, 260);
            this.chkMedian.Name = "chkMedian";
            this.chkMedian.Size = new System.Drawing.Size(61, 17);
            this.chkMedian.TabIndex = 13;
            this.chkMedian.Text = "Median";
            this.chkMedian.UseVisualStyleBackColor = true;
            this.chkMedian.CheckedChanged += new System.EventHandler(this.chkMedian_CheckedChanged);
            // 
            // chkMean
            // 
            this.chkMean.AutoSize = true;
            this.chkMean.Location = new System.Drawing.Point(6, 239);
            this.chkMean.Name = "chkMean";
            this.chkMean.Size = new System.Drawing.Size(53, 17);
            this.chkMean.TabIndex = 12;
            this.chkMean.Text = "Mean";
            this.chkMean.UseVisualStyleBackColor = true;
            this.chkMean.CheckedChanged += new System.EventHandler(this.chkMean_CheckedChanged);
            // 
            // cbRange
            // 
            this.cbRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRange.FormattingEnabled = true;
            this.cbRange.Location = new System.Drawing.Point(6, 29);
            this.cbRange.Name = "cbRange";
            this.cbRange.Size = new System.Drawing.Size(121, 21);
            this.cbRange.TabIndex = 9;
            this.cbRange.SelectedIndexChanged += new System.EventHandler(this.cbRange_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 12);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(101, 13);
            this.label18.TabIndex = 11;
            this.label18.Text = "Measurement range";
            // 
            // chkPeakPeak
            // 
            this.chkPeakPeak.AutoSize = true;
            this.chkPeakPeak.Location = new System.Drawing.Point(6, 218);
            this.chkPeakPeak.Name = "chkPeakPeak";
            this.chkPeakPeak.Size = new System.Drawing.Size(90, 17);
            this.chkPeakPeak.TabIndex = 8;
            this.chkPeakPeak.Text = "Peak to peak";
            this.chkPeakPeak.UseVisualStyleBackColor = true;
            this.chkPeakPeak.CheckedChanged += new System.EventHandler(this.chkPeakPeak_CheckedChanged);
            // 
            // chkFreq
            // 
            this.chkFreq.AutoSize = true;
            this.chkFreq.Location = new System.Drawing.Point(6, 54);
            this.chkFreq.Name = "chkFreq";
            this.chkFreq.Size = new System.Drawing.Size(76, 17);
            this.chkFreq.TabIndex = 3;
            this.chkFreq.Text = "Frequency";
            this.chkFreq.UseVisualStyleBackColor = true;
            this.chkFreq.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkMax
            // 
            this.chkMax.AutoSize = true;
            this.chkMax.Location = new System.Drawing.Point(6, 197);
            this.chkMax.Name = "chkMax";
            this.chkMax.Size = new System.Drawing.Size(70, 17);
            this.chkMax.TabIndex = 7;
            this.chkMax.Text = "Maximum";
            this.chkMax.UseVisualStyleBackColor = true;
            this.chkMax.CheckedChanged += new System.EventHandler(this.chkMax_CheckedChanged);
            // 
            // chkCycles
            // 
            this.chkCycles.AutoSize = true;
            this.chkCycles.Location = new System.Drawing.Point(6, 75);
            this.chkCycles.Name = "chkCycles";
            this.chkCycles.Size = new System.Drawing.Size(57, 17);
            this.chkCycles.TabIndex = 4;
            this.chkCycles.Text = "Cycles";
            this.chkCycles.UseVisualStyleBackColor = true;
            this.chkCycles.CheckedChanged += new System.EventHandler(this.chkCycles_CheckedChanged);
            // 
            // chkMin
            // 
            this.chkMin.AutoSize = true;
            this.chkMin.Location = new System.Drawing.Point(6, 176);
            this.chkMin.Name = "chkMin";
            this.chkMin.Size = new System.Drawing.Size(67, 17);
            this.chkMin.TabIndex = 6;
            this.chkMin.Text = "Minimum";
            this.chkMin.UseVisualStyleBackColor = true;
            this.chkMin.CheckedChanged += new System.EventHandler(this.chkMin_CheckedChanged);
            // 
            // chkPeriod
            // 
            this.chkPeriod.AutoSize = true;
            this.chkPeriod.Location = new System.Drawing.Point(6, 96);
            this.chkPeriod.Name = "chkPeriod";
            this.chkPeriod.Size = new System.Drawing.Size(56, 17);
            this.chkPeriod.TabIndex = 5;
            this.chkPeriod.Text = "Period";
            this.chkPeriod.UseVisualStyleBackColor = true;
            this.chkPeriod.CheckedChanged += new System.EventHandler(this.chkPeriod_CheckedChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 11);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(116, 13);
            this.label31.TabIndex = 18;
            this.label31.Text = "Display on main screen";
            // 
            // chkTimeDiv
            // 
            this.chkTimeDiv.AutoSize = true;
            this.chkTimeDiv.Location = new System.Drawing.Point(6, 43);
            this.chkTimeDiv.Name = "chkTimeDiv";
            this.chkTimeDiv.Size = new System.Drawing.Size(105, 17);
            this.chkTimeDiv.TabIndex = 17;
            this.chkTimeDiv.Text = "Time/div && v/div";
            this.chkTimeDiv.UseVisualStyleBackColor = true;
            this.chkTimeDiv.CheckedChanged += new System.EventHandler(this.chkTimeDiv_CheckedChanged);
            // 
            // chkCurAB
            // 
            this.chkCurAB.AutoSize = true;
            this.chkCurAB.Location = new System.Drawing.Point(6, 107);
            this.chkCurAB.Name = "chkCurAB";
            this.chkCurAB.Size = new System.Drawing.Size(76, 17);
            this.chkCurAB.TabIndex = 15;
            this.chkCurAB.Text = "Cursor A-B";
            this.chkCurAB.UseVisualStyleBackColor = true;
            this.chkCurAB.CheckedChanged += new System.EventHandler(this.chkCurAB_CheckedChanged);
            // 
            // chkCurB
            // 
            this.chkCurB.AutoSize = true;
            this.chkCurB.Location = new System.Drawing.Point(6, 86);
            this.chkCurB.Name = "chkCurB";
            this.chkCurB.Size = new System.Drawing.Size(66, 17);
            this.chkCurB.TabIndex = 14;
            this.chkCurB.Text = "Cursor B";
            this.chkCurB.UseVisualStyleBackColor = true;
            this.chkCurB.CheckedChanged += new System.EventHandler(this.chkCurB_CheckedChanged);
            // 
            // chkCurA
            // 
            this.chkCurA.AutoSize = true;
            this.chkCurA.Location = new System.Drawing.Point(6, 65);
            this.chkCurA.Name = "chkCurA";
            this.chkCurA.Size = new System.Drawing.Size(66, 17);
            this.chkCurA.TabIndex = 13;
            this.chkCurA.Text = "Cursor A";
            this.chkCurA.UseVisualStyleBackColor = true;
            this.chkCurA.CheckedChanged += new System.EventHandler(this.chkCurA_CheckedChanged);
            // 
            // tabFile
            // 
            this.tabFile.Controls.Add(this.groupBox4);
            this.tabFile.Controls.Add(this.cbAutoSave);
            this.tabFile.Location = new System.Drawing.Point(4, 22);
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabFile.Size = new System.Drawing.Size(528, 323);
            this.tabFile.TabIndex = 4;
            this.tabFile.Text = "File";
            this.tabFile.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbLoadMemoryFromDatalogFiles);
            this.groupBox4.Controls.Add(this.tbDataLogFolderName);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.bBrowse);
            this.groupBox4.Controls.Add(this.bDatalogCounterReset);
            this.groupBox4.Controls.Add(this.lDataLogFileNameLabel);
            this.groupBox4.Controls.Add(this.tbDataLogFileName);
            this.groupBox4.Controls.Add(this.cbDataLog);
            this.groupBox4.Location = new System.Drawing.Point(6, 96);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(516, 158);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Datalogging";
            // 
            // cbLoadMemoryFromDatalogFiles
            // 
            this.cbLoadMemoryFromDatalogFiles.AutoSize = true;
            this.cbLoadMemoryFromDatalogFiles.Location = new System.Drawing.Point(6, 135);
            this.cbLoadMemoryFromDatalogFiles.Name = "cbLoadMemoryFromDatalogFiles";
            this.cbLoadMemoryFromDatalogFiles.Size = new System.Drawing.Size(220, 17);
            this.cbLoadMemoryFromDatalogFiles.TabIndex = 8;
            this.cbLoadMemoryFromDatalogFiles.Text = "Load memory channels from datalog files.";
            this.cbLoadMemoryFromDatalogFiles.UseVisualStyleBackColor = true;
            this.cbLoadMemoryFromDatalogFiles.CheckStateChanged += new System.EventHandler(this.cbLoadMemoryFromDatalogFiles_CheckStateChanged);
            // 
            // tbDataLogFolderName
            // 
            this.tbDataLogFolderName.Location = new System.Drawing.Point(102, 39);
            this.tbDataLogFolderName.Name = "tbDataLogFolderName";
            this.tbDataLogFolderName.Size = new System.Drawing.Size(328, 20);
            this.tbDataLogFolderName.TabIndex = 7;
            this.tbDataLogFolderName.TextChanged += new System.EventHandler(this.tbDataLogFolderName_TextChanged);
            this.tbDataLogFolderName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDataLogFolderName_KeyPress);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 43);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(36, 13);
            this.label32.TabIndex = 6;
            this.label32.Text = "Folder";
            // 
            // bBrowse
            // 
            this.bBrowse.Location = new System.Drawing.Point(435, 38);
            this.bBrowse.Name = "bBrowse";
            this.bBrowse.Size = new System.Drawing.Size(75, 23);
            this.bBrowse.TabIndex = 5;
            this.bBrowse.Text = "Browse";
            this.bBrowse.UseVisualStyleBackColor = true;
            this.bBrowse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bBrowse_MouseClick);
            // 
            // bDatalogCounterReset
            // 
            this.bDatalogCounterReset.Location = new System.Drawing.Point(6, 89);
            this.bDatalogCounterReset.Name = "bDatalogCounterReset";
            this.bDatalogCounterReset.Size = new System.Drawing.Size(88, 23);
            this.bDatalogCounterReset.TabIndex = 3;
            this.bDatalogCounterReset.Text = "Counter Reset";
            this.bDatalogCounterReset.UseVisualStyleBackColor = true;
            this.bDatalogCounterReset.Click += new System.EventHandler(this.bDatalogCounterReset_Click);
            // 
            // lDataLogFileNameLabel
            // 
            this.lDataLogFileNameLabel.AutoSize = true;
            this.lDataLogFileNameLabel.Location = new System.Drawing.Point(6, 67);
            this.lDataLogFileNameLabel.Name = "lDataLogFileNameLabel";
            this.lDataLogFileNameLabel.Size = new System.Drawing.Size(77, 13);
            this.lDataLogFileNameLabel.TabIndex = 2;
            this.lDataLogFileNameLabel.Text = "Filename prefix";
            // 
            // tbDataLogFileName
            // 
            this.tbDataLogFileName.Location = new System.Drawing.Point(102, 63);
            this.tbDataLogFileName.Name = "tbDataLogFileName";
            this.tbDataLogFileName.Size = new System.Drawing.Size(185, 20);
            this.tbDataLogFileName.TabIndex = 1;
            this.tbDataLogFileName.TextChanged += new System.EventHandler(this.tbDataLogFileName_TextChanged);
            this.tbDataLogFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDataLogFileName_KeyPress);
            // 
            // cbDataLog
            // 
            this.cbDataLog.AutoSize = true;
            this.cbDataLog.Location = new System.Drawing.Point(6, 19);
            this.cbDataLog.Name = "cbDataLog";
            this.cbDataLog.Size = new System.Drawing.Size(172, 17);
            this.cbDataLog.TabIndex = 0;
            this.cbDataLog.Text = "Save data to disk after capture";
            this.cbDataLog.UseVisualStyleBackColor = true;
            this.cbDataLog.CheckStateChanged += new System.EventHandler(this.cbDataLog_CheckStateChanged);
            // 
            // cbAutoSave
            // 
            this.cbAutoSave.AutoSize = true;
            this.cbAutoSave.Location = new System.Drawing.Point(6, 21);
            this.cbAutoSave.Name = "cbAutoSave";
            this.cbAutoSave.Size = new System.Drawing.Size(155, 17);
            this.cbAutoSave.TabIndex = 0;
            this.cbAutoSave.Text = "Autosave settings and data";
            this.cbAutoSave.UseVisualStyleBackColor = true;
            this.cbAutoSave.CheckedChanged += new System.EventHandler(this.cbAutoSave_CheckedChanged);
            this.cbAutoSave.CheckStateChanged += new System.EventHandler(this.cbAutoSave_CheckStateChanged);
            // 
            // tabCursors
            // 
            this.tabCursors.Controls.Add(this.cbCurBVolt);
            this.tabCursors.Controls.Add(this.cbCurAVolt);
            this.tabCursors.Controls.Add(this.cbCurBTime);
            this.tabCursors.Controls.Add(this.cbCurATime);
            this.tabCursors.Location = new System.Drawing.Point(4, 22);
            this.tabCursors.Name = "tabCursors";
            this.tabCursors.Padding = new System.Windows.Forms.Padding(3);
            this.tabCursors.Size = new System.Drawing.Size(528, 323);
            this.tabCursors.TabIndex = 3;
            this.tabCursors.Text = "Cursors";
            this.tabCursors.UseVisualStyleBackColor = true;
            // 
            // cbCurBVolt
            // 
            this.cbCurBVolt.AutoSize = true;
            this.cbCurBVolt.Location = new System.Drawing.Point(6, 93);
            this.cbCurBVolt.Name = "cbCurBVolt";
            this.cbCurBVolt.Size = new System.Drawing.Size(146, 17);
            this.cbCurBVolt.TabIndex = 3;
            this.cbCurBVolt.Text = "Display cursor B (voltage)";
            this.cbCurBVolt.UseVisualStyleBackColor = true;
            this.cbCurBVolt.CheckedChanged += new System.EventHandler(this.cbCurBVolt_CheckedChanged);
            // 
            // cbCurAVolt
            // 
            this.cbCurAVolt.AutoSize = true;
            this.cbCurAVolt.Location = new System.Drawing.Point(6, 70);
            this.cbCurAVolt.Name = "cbCurAVolt";
            this.cbCurAVolt.Size = new System.Drawing.Size(146, 17);
            this.cbCurAVolt.TabIndex = 2;
            this.cbCurAVolt.Text = "Display cursor A (voltage)";
            this.cbCurAVolt.UseVisualStyleBackColor = true;
            this.cbCurAVolt.CheckedChanged += new System.EventHandler(this.cbCurAVolt_CheckedChanged);
            // 
            // cbCurBTime
            // 
            this.cbCurBTime.AutoSize = true;
            this.cbCurBTime.Location = new System.Drawing.Point(6, 38);
            this.cbCurBTime.Name = "cbCurBTime";
            this.cbCurBTime.Size = new System.Drawing.Size(130, 17);
            this.cbCurBTime.TabIndex = 1;
            this.cbCurBTime.Text = "Display cursor B (time)";
            this.cbCurBTime.UseVisualStyleBackColor = true;
            this.cbCurBTime.CheckedChanged += new System.EventHandler(this.cbCurBTime_CheckedChanged);
            // 
            // cbCurATime
            // 
            this.cbCurATime.AutoSize = true;
            this.cbCurATime.Location = new System.Drawing.Point(6, 15);
            this.cbCurATime.Name = "cbCurATime";
            this.cbCurATime.Size = new System.Drawing.Size(130, 17);
            this.cbCurATime.TabIndex = 0;
            this.cbCurATime.Text = "Display cursor A (time)";
            this.cbCurATime.UseVisualStyleBackColor = true;
            this.cbCurATime.CheckedChanged += new System.EventHandler(this.cbCurATime_CheckedChanged);
            // 
            // tabPrint
            // 
            this.tabPrint.Controls.Add(this.groupBox9);
            this.tabPrint.Controls.Add(this.groupBox8);
            this.tabPrint.Location = new System.Drawing.Point(4, 22);
            this.tabPrint.Name = "tabPrint";
            this.tabPrint.Padding = new System.Windows.Forms.Padding(3);
            this.tabPrint.Size = new System.Drawing.Size(528, 323);
            this.tabPrint.TabIndex = 2;
            this.tabPrint.Text = "Print";
            this.tabPrint.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cbPrintCursorAB);
            this.groupBox9.Controls.Add(this.cbPrintEntireBuffer);
            this.groupBox9.Location = new System.Drawing.Point(212, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(200, 100);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Data Range";
            // 
            // cbPrintCursorAB
            // 
            this.cbPrintCursorAB.AutoSize = true;
            this.cbPrintCursorAB.Location = new System.Drawing.Point(21, 42);
            this.cbPrintCursorAB.Name = "cbPrintCursorAB";
            this.cbPrintCursorAB.Size = new System.Drawing.Size(147, 17);
            this.cbPrintCursorAB.TabIndex = 1;
            this.cbPrintCursorAB.Text = "From Cursor A to Cursor B";
            this.cbPrintCursorAB.UseVisualStyleBackColor = true;
            this.cbPrintCursorAB.CheckedChanged += new System.EventHandler(this.cbPrintCursorAB_CheckedChanged);
            // 
            // cbPrintEntireBuffer
            // 
            this.cbPrintEntireBuffer.AutoSize = true;
            this.cbPrintEntireBuffer.Location = new System.Drawing.Point(21, 19);
            this.cbPrintEntireBuffer.Name = "cbPrintEntireBuffer";
            this.cbPrintEntireBuffer.Size = new System.Drawing.Size(107, 17);
            this.cbPrintEntireBuffer.TabIndex = 0;
            this.cbPrintEntireBuffer.Text = "Entire data buffer";
            this.cbPrintEntireBuffer.UseVisualStyleBackColor = true;
            this.cbPrintEntireBuffer.CheckedChanged += new System.EventHandler(this.cbPrintEntireBuffer_CheckedChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.cbPrnColor);
            this.groupBox8.Controls.Add(this.cbPrnBW);
            this.groupBox8.Controls.Add(this.cbPrnUserDef);
            this.groupBox8.Location = new System.Drawing.Point(6, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(200, 100);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Color scheme";
            // 
            // cbPrnColor
            // 
            this.cbPrnColor.AutoSize = true;
            this.cbPrnColor.Location = new System.Drawing.Point(21, 65);
            this.cbPrnColor.Name = "cbPrnColor";
            this.cbPrnColor.Size = new System.Drawing.Size(50, 17);
            this.cbPrnColor.TabIndex = 2;
            this.cbPrnColor.Text = "Color";
            this.cbPrnColor.UseVisualStyleBackColor = true;
            this.cbPrnColor.CheckedChanged += new System.EventHandler(this.cbPrnColor_CheckedChanged);
            // 
            // cbPrnBW
            // 
            this.cbPrnBW.AutoSize = true;
            this.cbPrnBW.Location = new System.Drawing.Point(21, 42);
            this.cbPrnBW.Name = "cbPrnBW";
            this.cbPrnBW.Size = new System.Drawing.Size(102, 17);
            this.cbPrnBW.TabIndex = 1;
            this.cbPrnBW.Text = "Black and white";
            this.cbPrnBW.UseVisualStyleBackColor = true;
            this.cbPrnBW.CheckedChanged += new System.EventHandler(this.cbPrnBW_CheckedChanged);
            // 
            // cbPrnUserDef
            // 
            this.cbPrnUserDef.AutoSize = true;
            this.cbPrnUserDef.Location = new System.Drawing.Point(21, 19);
            this.cbPrnUserDef.Name = "cbPrnUserDef";
            this.cbPrnUserDef.Size = new System.Drawing.Size(86, 17);
            this.cbPrnUserDef.TabIndex = 0;
            this.cbPrnUserDef.Text = "User defined";
            this.cbPrnUserDef.UseVisualStyleBackColor = true;
            this.cbPrnUserDef.CheckedChanged += new System.EventHandler(this.cbPrnUserDef_CheckedChanged);
            // 
            // tabLA
            // 
            this.tabLA.Controls.Add(this.label33);
            this.tabLA.Controls.Add(this.cbPulseWidthDisplay);
            this.tabLA.Controls.Add(this.lbMSOLATab);
            this.tabLA.Controls.Add(this.cbMSOSelectLATab);
            this.tabLA.Controls.Add(this.groupBox5);
            this.tabLA.Controls.Add(this.groupBox1);
            this.tabLA.Controls.Add(this.label17);
            this.tabLA.Controls.Add(this.cbLAThreshold);
            this.tabLA.Location = new System.Drawing.Point(4, 22);
            this.tabLA.Name = "tabLA";
            this.tabLA.Padding = new System.Windows.Forms.Padding(3);
            this.tabLA.Size = new System.Drawing.Size(528, 323);
            this.tabLA.TabIndex = 1;
            this.tabLA.Text = "Logic Analyzer";
            this.tabLA.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(297, 89);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(151, 13);
            this.label33.TabIndex = 139;
            this.label33.Text = "Pulse width/Frequency display";
            // 
            // cbPulseWidthDisplay
            // 
            this.cbPulseWidthDisplay.FormattingEnabled = true;
            this.cbPulseWidthDisplay.Items.AddRange(new object[] {
            "Normal display",
            "Pulse width ",
            "Frequency (high/low)",
            "Frequency (low/high)"});
            this.cbPulseWidthDisplay.Location = new System.Drawing.Point(300, 107);
            this.cbPulseWidthDisplay.Name = "cbPulseWidthDisplay";
            this.cbPulseWidthDisplay.Size = new System.Drawing.Size(136, 21);
            this.cbPulseWidthDisplay.TabIndex = 138;
            this.cbPulseWidthDisplay.SelectedIndexChanged += new System.EventHandler(this.cbPulseWidthDisplay_SelectedIndexChanged);
            // 
            // lbMSOLATab
            // 
            this.lbMSOLATab.AutoSize = true;
            this.lbMSOLATab.Location = new System.Drawing.Point(6, 11);
            this.lbMSOLATab.Name = "lbMSOLATab";
            this.lbMSOLATab.Size = new System.Drawing.Size(31, 13);
            this.lbMSOLATab.TabIndex = 136;
            this.lbMSOLATab.Text = "MSO";
            // 
            // cbMSOSelectLATab
            // 
            this.cbMSOSelectLATab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMSOSelectLATab.FormattingEnabled = true;
            this.cbMSOSelectLATab.Items.AddRange(new object[] {
            "Demo mode"});
            this.cbMSOSelectLATab.Location = new System.Drawing.Point(6, 29);
            this.cbMSOSelectLATab.Name = "cbMSOSelectLATab";
            this.cbMSOSelectLATab.Size = new System.Drawing.Size(91, 21);
            this.cbMSOSelectLATab.TabIndex = 137;
            this.cbMSOSelectLATab.SelectedIndexChanged += new System.EventHandler(this.cbMSOSelectLATab_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.Invert8);
            this.groupBox5.Controls.Add(this.Invert7);
            this.groupBox5.Controls.Add(this.Invert6);
            this.groupBox5.Controls.Add(this.Invert5);
            this.groupBox5.Controls.Add(this.Invert4);
            this.groupBox5.Controls.Add(this.Invert3);
            this.groupBox5.Controls.Add(this.Invert2);
            this.groupBox5.Controls.Add(this.Invert1);
            this.groupBox5.Location = new System.Drawing.Point(224, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(61, 257);
            this.groupBox5.TabIndex = 121;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Invert";
            // 
            // Invert8
            // 
            this.Invert8.AutoSize = true;
            this.Invert8.Location = new System.Drawing.Point(20, 206);
            this.Invert8.Name = "Invert8";
            this.Invert8.Size = new System.Drawing.Size(15, 14);
            this.Invert8.TabIndex = 7;
            this.Invert8.UseVisualStyleBackColor = true;
            this.Invert8.CheckedChanged += new System.EventHandler(this.Invert8_CheckedChanged);
            // 
            // Invert7
            // 
            this.Invert7.AutoSize = true;
            this.Invert7.Location = new System.Drawing.Point(20, 180);
            this.Invert7.Name = "Invert7";
            this.Invert7.Size = new System.Drawing.Size(15, 14);
            this.Invert7.TabIndex = 6;
            this.Invert7.UseVisualStyleBackColor = true;
            this.Invert7.CheckedChanged += new System.EventHandler(this.Invert7_CheckedChanged);
            // 
            // Invert6
            // 
            this.Invert6.AutoSize = true;
            this.Invert6.Location = new System.Drawing.Point(20, 154);
            this.Invert6.Name = "Invert6";
            this.Invert6.Size = new System.Drawing.Size(15, 14);
            this.Invert6.TabIndex = 5;
            this.Invert6.UseVisualStyleBackColor = true;
            this.Invert6.CheckedChanged += new System.EventHandler(this.Invert6_CheckedChanged);
            // 
            // Invert5
            // 
            this.Invert5.AutoSize = true;
            this.Invert5.Location = new System.Drawing.Point(20, 128);
            this.Invert5.Name = "Invert5";
            this.Invert5.Size = new System.Drawing.Size(15, 14);
            this.Invert5.TabIndex = 4;
            this.Invert5.UseVisualStyleBackColor = true;
            this.Invert5.CheckedChanged += new System.EventHandler(this.Invert5_CheckedChanged);
            // 
            // Invert4
            // 
            this.Invert4.AutoSize = true;
            this.Invert4.Location = new System.Drawing.Point(20, 102);
            this.Invert4.Name = "Invert4";
            this.Invert4.Size = new System.Drawing.Size(15, 14);
            this.Invert4.TabIndex = 3;
            this.Invert4.UseVisualStyleBackColor = true;
            this.Invert4.CheckedChanged += new System.EventHandler(this.Invert4_CheckedChanged);
            // 
            // Invert3
            // 
            this.Invert3.AutoSize = true;
            this.Invert3.Location = new System.Drawing.Point(20, 76);
            this.Invert3.Name = "Invert3";
            this.Invert3.Size = new System.Drawing.Size(15, 14);
            this.Invert3.TabIndex = 2;
            this.Invert3.UseVisualStyleBackColor = true;
            this.Invert3.CheckedChanged += new System.EventHandler(this.Invert3_CheckedChanged);
            // 
            // Invert2
            // 
            this.Invert2.AutoSize = true;
            this.Invert2.Location = new System.Drawing.Point(20, 50);
            this.Invert2.Name = "Invert2";
            this.Invert2.Size = new System.Drawing.Size(15, 14);
            this.Invert2.TabIndex = 1;
            this.Invert2.UseVisualStyleBackColor = true;
            this.Invert2.CheckedChanged += new System.EventHandler(this.Invert2_CheckedChanged);
            // 
            // Invert1
            // 
            this.Invert1.AutoSize = true;
            this.Invert1.Location = new System.Drawing.Point(20, 23);
            this.Invert1.Name = "Invert1";
            this.Invert1.Size = new System.Drawing.Size(15, 14);
            this.Invert1.TabIndex = 0;
            this.Invert1.UseVisualStyleBackColor = true;
            this.Invert1.CheckedChanged += new System.EventHandler(this.Invert1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnResetLANames);
            this.groupBox1.Controls.Add(this.tbLAName1);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tbLAName2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbLAName3);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbLAName4);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.tbLAName5);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.tbLAName6);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tbLAName7);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.tbLAName8);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Location = new System.Drawing.Point(103, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(115, 257);
            this.groupBox1.TabIndex = 120;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channel names";
            // 
            // btnResetLANames
            // 
            this.btnResetLANames.Location = new System.Drawing.Point(13, 227);
            this.btnResetLANames.Name = "btnResetLANames";
            this.btnResetLANames.Size = new System.Drawing.Size(88, 23);
            this.btnResetLANames.TabIndex = 117;
            this.btnResetLANames.Text = "Reset names";
            this.btnResetLANames.UseVisualStyleBackColor = true;
            this.btnResetLANames.Click += new System.EventHandler(this.btnResetLANames_Click);
            // 
            // tbLAName1
            // 
            this.tbLAName1.Location = new System.Drawing.Point(49, 19);
            this.tbLAName1.MaxLength = 8;
            this.tbLAName1.Name = "tbLAName1";
            this.tbLAName1.Size = new System.Drawing.Size(52, 20);
            this.tbLAName1.TabIndex = 99;
            this.tbLAName1.TextChanged += new System.EventHandler(this.tbLAName1_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 13);
            this.label9.TabIndex = 116;
            this.label9.Text = "Ch 1";
            // 
            // tbLAName2
            // 
            this.tbLAName2.Location = new System.Drawing.Point(49, 45);
            this.tbLAName2.MaxLength = 8;
            this.tbLAName2.Name = "tbLAName2";
            this.tbLAName2.Size = new System.Drawing.Size(52, 20);
            this.tbLAName2.TabIndex = 100;
            this.tbLAName2.TextChanged += new System.EventHandler(this.tbLAName2_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 205);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 13);
            this.label10.TabIndex = 115;
            this.label10.Text = "Ch 7";
            // 
            // tbLAName3
            // 
            this.tbLAName3.Location = new System.Drawing.Point(49, 71);
            this.tbLAName3.MaxLength = 8;
            this.tbLAName3.Name = "tbLAName3";
            this.tbLAName3.Size = new System.Drawing.Size(52, 20);
            this.tbLAName3.TabIndex = 101;
            this.tbLAName3.TextChanged += new System.EventHandler(this.tbLAName3_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 179);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 13);
            this.label11.TabIndex = 114;
            this.label11.Text = "Ch 6";
            // 
            // tbLAName4
            // 
            this.tbLAName4.Location = new System.Drawing.Point(49, 97);
            this.tbLAName4.MaxLength = 8;
            this.tbLAName4.Name = "tbLAName4";
            this.tbLAName4.Size = new System.Drawing.Size(52, 20);
            this.tbLAName4.TabIndex = 102;
            this.tbLAName4.TextChanged += new System.EventHandler(this.tbLAName4_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 153);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 13);
            this.label12.TabIndex = 113;
            this.label12.Text = "Ch 5";
            // 
            // tbLAName5
            // 
            this.tbLAName5.Location = new System.Drawing.Point(49, 123);
            this.tbLAName5.MaxLength = 8;
            this.tbLAName5.Name = "tbLAName5";
            this.tbLAName5.Size = new System.Drawing.Size(52, 20);
            this.tbLAName5.TabIndex = 103;
            this.tbLAName5.TextChanged += new System.EventHandler(this.tbLAName5_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 127);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 13);
            this.label13.TabIndex = 112;
            this.label13.Text = "Ch 4";
            // 
            // tbLAName6
            // 
            this.tbLAName6.Location = new System.Drawing.Point(49, 149);
            this.tbLAName6.MaxLength = 8;
            this.tbLAName6.Name = "tbLAName6";
            this.tbLAName6.Size = new System.Drawing.Size(52, 20);
            this.tbLAName6.TabIndex = 104;
            this.tbLAName6.TextChanged += new System.EventHandler(this.tbLAName6_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 101);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 13);
            this.label14.TabIndex = 111;
            this.label14.Text = "Ch 3";
            // 
            // tbLAName7
            // 
            this.tbLAName7.Location = new System.Drawing.Point(49, 175);
            this.tbLAName7.MaxLength = 8;
            this.tbLAName7.Name = "tbLAName7";
            this.tbLAName7.Size = new System.Drawing.Size(52, 20);
            this.tbLAName7.TabIndex = 105;
            this.tbLAName7.TextChanged += new System.EventHandler(this.tbLAName7_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 13);
            this.label15.TabIndex = 110;
            this.label15.Text = "Ch 2";
            // 
            // tbLAName8
            // 
            this.tbLAName8.Location = new System.Drawing.Point(49, 201);
            this.tbLAName8.MaxLength = 8;
            this.tbLAName8.Name = "tbLAName8";
            this.tbLAName8.Size = new System.Drawing.Size(52, 20);
            this.tbLAName8.TabIndex = 106;
            this.tbLAName8.TextChanged += new System.EventHandler(this.tbLAName8_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 23);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 13);
            this.label16.TabIndex = 109;
            this.label16.Text = "Ch 0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(297, 11);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 13);
            this.label17.TabIndex = 119;
            this.label17.Text = "Logic Family";
            this.label17.Click += new System.EventHandler(this.label17_Click);
            // 
            // cbLAThreshold
            // 
            this.cbLAThreshold.FormattingEnabled = true;
            this.cbLAThreshold.Items.AddRange(new object[] {
            "1.2V Logic",
            "1.5V Logic",
            "1.8V Logic",
            "2.5V Logic",
            "3.0V Logic",
            "3.3V/5.0V Logic"});
            this.cbLAThreshold.Location = new System.Drawing.Point(300, 29);
            this.cbLAThreshold.Name = "cbLAThreshold";
            this.cbLAThreshold.Size = new System.Drawing.Size(136, 21);
            this.cbLAThreshold.TabIndex = 118;
            this.cbLAThreshold.SelectedIndexChanged += new System.EventHandler(this.cbLAThreshold_SelectedIndexChanged);
            // 
            // tabColors
            // 
            this.tabColors.Controls.Add(this.ResetColors);
            this.tabColors.Controls.Add(this.lbMSO);
            this.tabColors.Controls.Add(this.cbMSOSelect);
            this.tabColors.Controls.Add(this.groupBox3);
            this.tabColors.Controls.Add(this.cbLineThickness);
            this.tabColors.Controls.Add(this.label8);
            this.tabColors.Controls.Add(this.labelLA7);
            this.tabColors.Controls.Add(this.labelLA4);
            this.tabColors.Controls.Add(this.label7);
            this.tabColors.Controls.Add(this.labelLA6);
            this.tabColors.Controls.Add(this.labelFFT4);
            this.tabColors.Controls.Add(this.labelLA1);
            this.tabColors.Controls.Add(this.labelFFT3);
            this.tabColors.Controls.Add(this.labelLA5);
            this.tabColors.Controls.Add(this.LabelFFT2);
            this.tabColors.Controls.Add(this.labelLA2);
            this.tabColors.Controls.Add(this.LabelFFT1);
            this.tabColors.Controls.Add(this.labelBackground);
            this.tabColors.Controls.Add(this.label6);
            this.tabColors.Controls.Add(this.labelLA3);
            this.tabColors.Controls.Add(this.label1);
            this.tabColors.Controls.Add(this.label4);
            this.tabColors.Controls.Add(this.labelDSO);
            this.tabColors.Controls.Add(this.gbColors);
            this.tabColors.Controls.Add(this.label2);
            this.tabColors.Controls.Add(this.label3);
            this.tabColors.Controls.Add(this.labelLA8);
            this.tabColors.Location = new System.Drawing.Point(4, 22);
            this.tabColors.Name = "tabColors";
            this.tabColors.Padding = new System.Windows.Forms.Padding(3);
            this.tabColors.Size = new System.Drawing.Size(528, 323);
            this.tabColors.TabIndex = 0;
            this.tabColors.Text = "Colors and lines";
            this.tabColors.UseVisualStyleBackColor = true;
            // 
            // ResetColors
            // 
            this.ResetColors.Location = new System.Drawing.Point(6, 284);
            this.ResetColors.Name = "ResetColors";
            this.ResetColors.Size = new System.Drawing.Size(88, 23);
            this.ResetColors.TabIndex = 136;
            this.ResetColors.Text = "Reset colors";
            this.ResetColors.UseVisualStyleBackColor = true;
            this.ResetColors.Click += new System.EventHandler(this.ResetColors_Click);
            // 
            // lbMSO
            // 
            this.lbMSO.AutoSize = true;
            this.lbMSO.Location = new System.Drawing.Point(6, 7);
            this.lbMSO.Name = "lbMSO";
            this.lbMSO.Size = new System.Drawing.Size(31, 13);
            this.lbMSO.TabIndex = 134;
            this.lbMSO.Text = "MSO";
            // 
            // cbMSOSelect
            // 
            this.cbMSOSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMSOSelect.FormattingEnabled = true;
            this.cbMSOSelect.Items.AddRange(new object[] {
            "Demo mode"});
            this.cbMSOSelect.Location = new System.Drawing.Point(6, 23);
            this.cbMSOSelect.Name = "cbMSOSelect";
            this.cbMSOSelect.Size = new System.Drawing.Size(91, 21);
            this.cbMSOSelect.TabIndex = 135;
            this.cbMSOSelect.SelectedIndexChanged += new System.EventHandler(this.cbMSOSelect_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnColorCur1);
            this.groupBox3.Controls.Add(this.btnColorText);
            this.groupBox3.Controls.Add(this.btnColorTrig);
            this.groupBox3.Controls.Add(this.btnColorCur2);
            this.groupBox3.Controls.Add(this.btnGrid);
            this.groupBox3.Location = new System.Drawing.Point(442, 7);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(75, 124);
            this.groupBox3.TabIndex = 35;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Colors";
            // 
            // btnColorCur1
            // 
            this.btnColorCur1.Location = new System.Drawing.Point(6, 58);
            this.btnColorCur1.Name = "btnColorCur1";
            this.btnColorCur1.Size = new System.Drawing.Size(23, 13);
            this.btnColorCur1.TabIndex = 26;
            this.btnColorCur1.UseVisualStyleBackColor = true;
            this.btnColorCur1.Click += new System.EventHandler(this.btnColorCur1_Click);
            // 
            // btnColorText
            // 
            this.btnColorText.Location = new System.Drawing.Point(6, 16);
            this.btnColorText.Name = "btnColorText";
            this.btnColorText.Size = new System.Drawing.Size(23, 13);
            this.btnColorText.TabIndex = 24;
            this.btnColorText.UseVisualStyleBackColor = true;
            this.btnColorText.Click += new System.EventHandler(this.btnColorText_Click);
            // 
            // btnColorTrig
            // 
            this.btnColorTrig.Location = new System.Drawing.Point(6, 37);
            this.btnColorTrig.Name = "btnColorTrig";
            this.btnColorTrig.Size = new System.Drawing.Size(23, 13);
            this.btnColorTrig.TabIndex = 25;
            this.btnColorTrig.UseVisualStyleBackColor = true;
            this.btnColorTrig.Click += new System.EventHandler(this.btnColorTrig_Click);
            // 
            // btnColorCur2
            // 
            this.btnColorCur2.Location = new System.Drawing.Point(6, 79);
            this.btnColorCur2.Name = "btnColorCur2";
            this.btnColorCur2.Size = new System.Drawing.Size(23, 13);
            this.btnColorCur2.TabIndex = 27;
            this.btnColorCur2.UseVisualStyleBackColor = true;
            this.btnColorCur2.Click += new System.EventHandler(this.btnColorCur2_Click);
            // 
            // btnGrid
            // 
            this.btnGrid.Location = new System.Drawing.Point(6, 101);
            this.btnGrid.Name = "btnGrid";
            this.btnGrid.Size = new System.Drawing.Size(23, 13);
            this.btnGrid.TabIndex = 29;
            this.btnGrid.UseVisualStyleBackColor = true;
            this.btnGrid.Click += new System.EventHandler(this.btnGrid_Click);
            // 
            // cbLineThickness
            // 
            this.cbLineThickness.FormattingEnabled = true;
            this.cbLineThickness.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cbLineThickness.Location = new System.Drawing.Point(432, 296);
            this.cbLineThickness.Name = "cbLineThickness";
            this.cbLineThickness.Size = new System.Drawing.Size(80, 21);
            this.cbLineThickness.TabIndex = 21;
            this.cbLineThickness.SelectedIndexChanged += new System.EventHandler(this.cbLineThickness_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(148, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "DSO(Memory)";
            // 
            // labelLA7
            // 
            this.labelLA7.AutoSize = true;
            this.labelLA7.Location = new System.Drawing.Point(148, 175);
            this.labelLA7.Name = "labelLA7";
            this.labelLA7.Size = new System.Drawing.Size(32, 13);
            this.labelLA7.TabIndex = 6;
            this.labelLA7.Text = "LA 7 ";
            // 
            // labelLA4
            // 
            this.labelLA4.AutoSize = true;
            this.labelLA4.Location = new System.Drawing.Point(148, 118);
            this.labelLA4.Name = "labelLA4";
            this.labelLA4.Size = new System.Drawing.Size(32, 13);
            this.labelLA4.TabIndex = 5;
            this.labelLA4.Text = "LA 4 ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(360, 299);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Line thickness";
            // 
            // labelLA6
            // 
            this.labelLA6.AutoSize = true;
            this.labelLA6.Location = new System.Drawing.Point(148, 156);
            this.labelLA6.Name = "labelLA6";
            this.labelLA6.Size = new System.Drawing.Size(29, 13);
            this.labelLA6.TabIndex = 7;
            this.labelLA6.Text = "LA 6";
            // 
            // labelFFT4
            // 
            this.labelFFT4.AutoSize = true;
            this.labelFFT4.Location = new System.Drawing.Point(148, 289);
            this.labelFFT4.Name = "labelFFT4";
            this.labelFFT4.Size = new System.Drawing.Size(53, 13);
            this.labelFFT4.TabIndex = 19;
            this.labelFFT4.Text = "FFT Math";
            // 
            // labelLA1
            // 
            this.labelLA1.AutoSize = true;
            this.labelLA1.Location = new System.Drawing.Point(148, 61);
            this.labelLA1.Name = "labelLA1";
            this.labelLA1.Size = new System.Drawing.Size(32, 13);
            this.labelLA1.TabIndex = 4;
            this.labelLA1.Text = "LA 1 ";
            // 
            // labelFFT3
            // 
            this.labelFFT3.AutoSize = true;
            this.labelFFT3.Location = new System.Drawing.Point(148, 270);
            this.labelFFT3.Name = "labelFFT3";
            this.labelFFT3.Size = new System.Drawing.Size(66, 13);
            this.labelFFT3.TabIndex = 18;
            this.labelFFT3.Text = "FFT Memory";
            // 
            // labelLA5
            // 
            this.labelLA5.AutoSize = true;
            this.labelLA5.Location = new System.Drawing.Point(148, 137);
            this.labelLA5.Name = "labelLA5";
            this.labelLA5.Size = new System.Drawing.Size(32, 13);
            this.labelLA5.TabIndex = 8;
            this.labelLA5.Text = "LA 5 ";
            // 
            // LabelFFT2
            // 
            this.LabelFFT2.AutoSize = true;
            this.LabelFFT2.Location = new System.Drawing.Point(148, 251);
            this.LabelFFT2.Name = "LabelFFT2";
            this.LabelFFT2.Size = new System.Drawing.Size(69, 13);
            this.LabelFFT2.TabIndex = 17;
            this.LabelFFT2.Text = "FFT Average";
            // 
            // labelLA2
            // 
            this.labelLA2.AutoSize = true;
            this.labelLA2.Location = new System.Drawing.Point(148, 80);
            this.labelLA2.Name = "labelLA2";
            this.labelLA2.Size = new System.Drawing.Size(32, 13);
            this.labelLA2.TabIndex = 3;
            this.labelLA2.Text = "LA 2 ";
            // 
            // LabelFFT1
            // 
            this.LabelFFT1.AutoSize = true;
            this.LabelFFT1.Location = new System.Drawing.Point(148, 233);
            this.LabelFFT1.Name = "LabelFFT1";
            this.LabelFFT1.Size = new System.Drawing.Size(26, 13);
            this.LabelFFT1.TabIndex = 16;
            this.LabelFFT1.Text = "FFT";
            // 
            // labelBackground
            // 
            this.labelBackground.AutoSize = true;
            this.labelBackground.Location = new System.Drawing.Point(148, 213);
            this.labelBackground.Name = "labelBackground";
            this.labelBackground.Size = new System.Drawing.Size(65, 13);
            this.labelBackground.TabIndex = 9;
            this.labelBackground.Text = "Background";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(364, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Grid";
            // 
            // labelLA3
            // 
            this.labelLA3.AutoSize = true;
            this.labelLA3.Location = new System.Drawing.Point(148, 99);
            this.labelLA3.Name = "labelLA3";
            this.labelLA3.Size = new System.Drawing.Size(32, 13);
            this.labelLA3.TabIndex = 2;
            this.labelLA3.Text = "LA 3 ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(364, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Text";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(364, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Cursor B";
            // 
            // labelDSO
            // 
            this.labelDSO.AutoSize = true;
            this.labelDSO.Location = new System.Drawing.Point(148, 23);
            this.labelDSO.Name = "labelDSO";
            this.labelDSO.Size = new System.Drawing.Size(30, 13);
            this.labelDSO.TabIndex = 0;
            this.labelDSO.Text = "DSO";
            // 
            // gbColors
            // 
            this.gbColors.Controls.Add(this.btnFFTMath2);
            this.gbColors.Controls.Add(this.btnFFTMem2);
            this.gbColors.Controls.Add(this.btnFFTAvg2);
            this.gbColors.Controls.Add(this.btnFFT2);
            this.gbColors.Controls.Add(this.btnColorDSOmem2);
            this.gbColors.Controls.Add(this.btnColorDSO2);
            this.gbColors.Controls.Add(this.btnColorDSOmem);
            this.gbColors.Controls.Add(this.btnColorDSO);
            this.gbColors.Controls.Add(this.btnFFTMath);
            this.gbColors.Controls.Add(this.btnColorBackPGOut);
            this.gbColors.Controls.Add(this.label5);
            this.gbColors.Controls.Add(this.btnFFTMem);
            this.gbColors.Controls.Add(this.btnFFTAvg);
            this.gbColors.Controls.Add(this.btnColorLA8);
            this.gbColors.Controls.Add(this.btnColorLA7);
            this.gbColors.Controls.Add(this.btnColorLA6);
            this.gbColors.Controls.Add(this.btnColorLA5);
            this.gbColors.Controls.Add(this.btnColorLA4);
            this.gbColors.Controls.Add(this.btnColorLA3);
            this.gbColors.Controls.Add(this.btnColorLA2);
            this.gbColors.Controls.Add(this.btnColorLA1);
            this.gbColors.Controls.Add(this.btnFFT);
            this.gbColors.Controls.Add(this.btnColorBack);
            this.gbColors.Location = new System.Drawing.Point(227, 4);
            this.gbColors.Name = "gbColors";
            this.gbColors.Size = new System.Drawing.Size(129, 316);
            this.gbColors.TabIndex = 2;
            this.gbColors.TabStop = false;
            this.gbColors.Text = "Colors";
            // 
            // btnFFTMath2
            // 
            this.btnFFTMath2.Location = new System.Drawing.Point(44, 285);
            this.btnFFTMath2.Name = "btnFFTMath2";
            this.btnFFTMath2.Size = new System.Drawing.Size(23, 13);
            this.btnFFTMath2.TabIndex = 40;
            this.btnFFTMath2.UseVisualStyleBackColor = true;
            this.btnFFTMath2.Click += new System.EventHandler(this.btnFFTMath2_Click);
            // 
            // btnFFTMem2
            // 
            this.btnFFTMem2.Location = new System.Drawing.Point(44, 266);
            this.btnFFTMem2.Name = "btnFFTMem2";
            this.btnFFTMem2.Size = new System.Drawing.Size(23, 13);
            this.btnFFTMem2.TabIndex = 39;
            this.btnFFTMem2.UseVisualStyleBackColor = true;
            this.btnFFTMem2.Click += new System.EventHandler(this.btnFFTMem2_Click);
            // 
            // btnFFTAvg2
            // 
            this.btnFFTAvg2.Location = new System.Drawing.Point(44, 247);
            this.btnFFTAvg2.Name = "btnFFTAvg2";
            this.btnFFTAvg2.Size = new System.Drawing.Size(23, 13);
            this.btnFFTAvg2.TabIndex = 38;
            this.btnFFTAvg2.UseVisualStyleBackColor = true;
            this.btnFFTAvg2.Click += new System.EventHandler(this.btnFFTAvg2_Click);
            // 
            // btnFFT2
            // 
            this.btnFFT2.Location = new System.Drawing.Point(44, 228);
            this.btnFFT2.Name = "btnFFT2";
            this.btnFFT2.Size = new System.Drawing.Size(23, 13);
            this.btnFFT2.TabIndex = 37;
            this.btnFFT2.UseVisualStyleBackColor = true;
            this.btnFFT2.Click += new System.EventHandler(this.btnFFT2_Click);
            // 
            // btnColorDSOmem2
            // 
            this.btnColorDSOmem2.Location = new System.Drawing.Point(44, 38);
            this.btnColorDSOmem2.Name = "btnColorDSOmem2";
            this.btnColorDSOmem2.Size = new System.Drawing.Size(23, 13);
            this.btnColorDSOmem2.TabIndex = 36;
            this.btnColorDSOmem2.UseVisualStyleBackColor = true;
            this.btnColorDSOmem2.Click += new System.EventHandler(this.btnColorDSOmem2_Click);
            // 
            // btnColorDSO2
            // 
            this.btnColorDSO2.Location = new System.Drawing.Point(44, 19);
            this.btnColorDSO2.Name = "btnColorDSO2";
            this.btnColorDSO2.Size = new System.Drawing.Size(23, 13);
            this.btnColorDSO2.TabIndex = 35;
            this.btnColorDSO2.UseVisualStyleBackColor = true;
            this.btnColorDSO2.Click += new System.EventHandler(this.btnColorDSO2_Click);
            // 
            // btnColorDSOmem
            // 
            this.btnColorDSOmem.Location = new System.Drawing.Point(12, 38);
            this.btnColorDSOmem.Name = "btnColorDSOmem";
            this.btnColorDSOmem.Size = new System.Drawing.Size(23, 13);
            this.btnColorDSOmem.TabIndex = 34;
            this.btnColorDSOmem.UseVisualStyleBackColor = true;
            this.btnColorDSOmem.Click += new System.EventHandler(this.btnColorDSOmem_Click);
            // 
            // btnColorDSO
            // 
            this.btnColorDSO.Location = new System.Drawing.Point(12, 19);
            this.btnColorDSO.Name = "btnColorDSO";
            this.btnColorDSO.Size = new System.Drawing.Size(23, 13);
            this.btnColorDSO.TabIndex = 14;
            this.btnColorDSO.UseVisualStyleBackColor = true;
            this.btnColorDSO.Click += new System.EventHandler(this.btnColorDSO_Click);
            // 
            // btnFFTMath
            // 
            this.btnFFTMath.Location = new System.Drawing.Point(12, 285);
            this.btnFFTMath.Name = "btnFFTMath";
            this.btnFFTMath.Size = new System.Drawing.Size(23, 13);
            this.btnFFTMath.TabIndex = 33;
            this.btnFFTMath.UseVisualStyleBackColor = true;
            this.btnFFTMath.Click += new System.EventHandler(this.btnFFTMath_Click);
            // 
            // btnColorBackPGOut
            // 
            this.btnColorBackPGOut.Location = new System.Drawing.Point(99, 209);
            this.btnColorBackPGOut.Name = "btnColorBackPGOut";
            this.btnColorBackPGOut.Size = new System.Drawing.Size(23, 13);
            this.btnColorBackPGOut.TabIndex = 28;
            this.btnColorBackPGOut.UseVisualStyleBackColor = true;
            this.btnColorBackPGOut.Click += new System.EventHandler(this.btnColorBackPGOut_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 209);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "PG output";
            // 
            // btnFFTMem
            // 
            this.btnFFTMem.Location = new System.Drawing.Point(12, 266);
            this.btnFFTMem.Name = "btnFFTMem";
            this.btnFFTMem.Size = new System.Drawing.Size(23, 13);
            this.btnFFTMem.TabIndex = 32;
            this.btnFFTMem.UseVisualStyleBackColor = true;
            this.btnFFTMem.Click += new System.EventHandler(this.btnFFTMem_Click);
            // 
            // btnFFTAvg
            // 
            this.btnFFTAvg.Location = new System.Drawing.Point(12, 247);
            this.btnFFTAvg.Name = "btnFFTAvg";
            this.btnFFTAvg.Size = new System.Drawing.Size(23, 13);
            this.btnFFTAvg.TabIndex = 31;
            this.btnFFTAvg.UseVisualStyleBackColor = true;
            this.btnFFTAvg.Click += new System.EventHandler(this.btnFFTAvg_Click);
            // 
            // btnColorLA8
            // 
            this.btnColorLA8.Location = new System.Drawing.Point(12, 190);
            this.btnColorLA8.Name = "btnColorLA8";
            this.btnColorLA8.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA8.TabIndex = 20;
            this.btnColorLA8.UseVisualStyleBackColor = true;
            this.btnColorLA8.Click += new System.EventHandler(this.btnColorLA8_Click);
            // 
            // btnColorLA7
            // 
            this.btnColorLA7.Location = new System.Drawing.Point(12, 171);
            this.btnColorLA7.Name = "btnColorLA7";
            this.btnColorLA7.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA7.TabIndex = 19;
            this.btnColorLA7.UseVisualStyleBackColor = true;
            this.btnColorLA7.Click += new System.EventHandler(this.btnColorLA7_Click);
            // 
            // btnColorLA6
            // 
            this.btnColorLA6.Location = new System.Drawing.Point(12, 152);
            this.btnColorLA6.Name = "btnColorLA6";
            this.btnColorLA6.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA6.TabIndex = 21;
            this.btnColorLA6.UseVisualStyleBackColor = true;
            this.btnColorLA6.Click += new System.EventHandler(this.btnColorLA6_Click);
            // 
            // btnColorLA5
            // 
            this.btnColorLA5.Location = new System.Drawing.Point(12, 133);
            this.btnColorLA5.Name = "btnColorLA5";
            this.btnColorLA5.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA5.TabIndex = 22;
            this.btnColorLA5.UseVisualStyleBackColor = true;
            this.btnColorLA5.Click += new System.EventHandler(this.btnColorLA5_Click);
            // 
            // btnColorLA4
            // 
            this.btnColorLA4.Location = new System.Drawing.Point(12, 114);
            this.btnColorLA4.Name = "btnColorLA4";
            this.btnColorLA4.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA4.TabIndex = 16;
            this.btnColorLA4.UseVisualStyleBackColor = true;
            this.btnColorLA4.Click += new System.EventHandler(this.btnColorLA4_Click);
            // 
            // btnColorLA3
            // 
            this.btnColorLA3.Location = new System.Drawing.Point(12, 95);
            this.btnColorLA3.Name = "btnColorLA3";
            this.btnColorLA3.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA3.TabIndex = 17;
            this.btnColorLA3.UseVisualStyleBackColor = true;
            this.btnColorLA3.Click += new System.EventHandler(this.btnColorLA3_Click);
            // 
            // btnColorLA2
            // 
            this.btnColorLA2.Location = new System.Drawing.Point(12, 76);
            this.btnColorLA2.Name = "btnColorLA2";
            this.btnColorLA2.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA2.TabIndex = 18;
            this.btnColorLA2.UseVisualStyleBackColor = true;
            this.btnColorLA2.Click += new System.EventHandler(this.btnColorLA2_Click);
            // 
            // btnColorLA1
            // 
            this.btnColorLA1.Location = new System.Drawing.Point(12, 57);
            this.btnColorLA1.Name = "btnColorLA1";
            this.btnColorLA1.Size = new System.Drawing.Size(23, 13);
            this.btnColorLA1.TabIndex = 15;
            this.btnColorLA1.UseVisualStyleBackColor = true;
            this.btnColorLA1.Click += new System.EventHandler(this.btnColorLA1_Click);
            // 
            // btnFFT
            // 
            this.btnFFT.Location = new System.Drawing.Point(12, 228);
            this.btnFFT.Name = "btnFFT";
            this.btnFFT.Size = new System.Drawing.Size(23, 13);
            this.btnFFT.TabIndex = 30;
            this.btnFFT.UseVisualStyleBackColor = true;
            this.btnFFT.Click += new System.EventHandler(this.btnFFT_Click);
            // 
            // btnColorBack
            // 
            this.btnColorBack.Location = new System.Drawing.Point(12, 209);
            this.btnColorBack.Name = "btnColorBack";
            this.btnColorBack.Size = new System.Drawing.Size(23, 13);
            this.btnColorBack.TabIndex = 23;
            this.btnColorBack.UseVisualStyleBackColor = true;
            this.btnColorBack.Click += new System.EventHandler(this.btnColorBack_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(364, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Trigger cursor";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(364, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Cursor A";
            // 
            // labelLA8
            // 
            this.labelLA8.AutoSize = true;
            this.labelLA8.Location = new System.Drawing.Point(148, 194);
            this.labelLA8.Name = "labelLA8";
            this.labelLA8.Size = new System.Drawing.Size(32, 13);
            this.labelLA8.TabIndex = 1;
            this.labelLA8.Text = "LA 8 ";
            // 
            // tabSetup
            // 
            this.tabSetup.Controls.Add(this.tabColors);
            this.tabSetup.Controls.Add(this.tabLA);
            this.tabSetup.Controls.Add(this.tabPrint);
            this.tabSetup.Controls.Add(this.tabCursors);
            this.tabSetup.Controls.Add(this.tabFile);
            this.tabSetup.Controls.Add(this.tabMeasurements);
            this.tabSetup.Controls.Add(this.tabMisc);
            this.tabSetup.Controls.Add(this.tabPage1);
            this.tabSetup.Location = new System.Drawing.Point(12, 3);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.SelectedIndex = 0;
            this.tabSetup.Size = new System.Drawing.Size(536, 349);
            this.tabSetup.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label_HWDetectStat);
            this.tabPage1.Controls.Add(this.label30);
            this.tabPage1.Controls.Add(this.label29);
            this.tabPage1.Controls.Add(this.label28);
            this.tabPage1.Controls.Add(this.label27);
            this.tabPage1.Controls.Add(this.label26);
            this.tabPage1.Controls.Add(this.label25);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.lbSoftwareVersion);
            this.tabPage1.Controls.Add(this.label24);
            this.tabPage1.Controls.Add(this.lbPortStg);
            this.tabPage1.Controls.Add(this.lbStatus);
            this.tabPage1.Controls.Add(this.lbSerialStg);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.label22);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(528, 323);
            this.tabPage1.TabIndex = 7;
            this.tabPage1.Text = "About";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // label_HWDetectStat
            // 
            this.label_HWDetectStat.AutoSize = true;
            this.label_HWDetectStat.Location = new System.Drawing.Point(256, 81);
            this.label_HWDetectStat.Name = "label_HWDetectStat";
            this.label_HWDetectStat.Size = new System.Drawing.Size(105, 13);
            this.label_HWDetectStat.TabIndex = 21;
            this.label_HWDetectStat.Text = "label_HWDetectStat";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(132, 39);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(157, 13);
            this.label30.TabIndex = 20;
            this.label30.Text = "(C) 2015..2021 Northwind Devices";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(18, 263);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(145, 13);
            this.label29.TabIndex = 19;
            this.label29.Text = "support@northwind-devices.example";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(18, 246);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(126, 13);
            this.label28.TabIndex = 18;
            this.label28.Text = "www.northwind-devices.example";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(18, 229);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(73, 13);
            this.label27.TabIndex = 17;
            this.label27.Text = "555-010-0100";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(18, 212);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(95, 13);
            this.label26.TabIndex = 16;
            this.label26.Text = "Springfield, ST 00000";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(18, 195);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(112, 13);
            this.label25.TabIndex = 15;
            this.label25.Text = "1 Sample Street";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 178);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(84, 13);
            this.label21.TabIndex = 14;
            this.label21.Text = "Northwind Devices";
            // 
            // lbSoftwareVersion
            // 
            this.lbSoftwareVersion.AutoSize = true;
            this.lbSoftwareVersion.Location = new System.Drawing.Point(132, 18);
            this.lbSoftwareVersion.Name = "lbSoftwareVersion";
            this.lbSoftwareVersion.Size = new System.Drawing.Size(27, 13);
            this.lbSoftwareVersion.TabIndex = 13;
            this.lbSoftwareVersion.Text = "N/A";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(14, 18);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(86, 13);
            this.label24.TabIndex = 12;
            this.label24.Text = "Software version";
            // 
            // lbPortStg
            // 
            this.lbPortStg.AutoSize = true;
            this.lbPortStg.Location = new System.Drawing.Point(132, 102);
            this.lbPortStg.Name = "lbPortStg";
            this.lbPortStg.Size = new System.Drawing.Size(25, 13);
            this.lbPortStg.TabIndex = 11;
            this.lbPortStg.Text = "port";
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(132, 81);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(24, 13);
            this.lbStatus.TabIndex = 10;
            this.lbStatus.Text = "stat";
            // 
            // lbSerialStg
            // 
            this.lbSerialStg.AutoSize = true;
            this.lbSerialStg.Location = new System.Drawing.Point(132, 60);
            this.lbSerialStg.Name = "lbSerialStg";
            this.lbSerialStg.Size = new System.Drawing.Size(71, 13);
            this.lbSerialStg.TabIndex = 8;
            this.lbSerialStg.Text = "Serial number";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(14, 102);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(99, 13);
            this.label23.TabIndex = 7;
            this.label23.Text = "Connection method";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 81);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(37, 13);
            this.label22.TabIndex = 6;
            this.label22.Text = "Status";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(14, 60);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(71, 13);
            this.label20.TabIndex = 4;
            this.label20.Text = "Serial number";
            // 
            // cbCurADeg
            // 
            this.cbCurADeg.FormattingEnabled = true;
            this.cbCurADeg.Items.AddRange(new object[] {
            "30",
            "45",
            "60",
            "90",
            "120",
            "135",
            "150",
            "180",
            "210",
            "225",
            "240",
            "270",
            "300",
            "315",
            "330",
            "360"});
            this.cbCurADeg.Location = new System.Drawing.Point(195, 237);
            this.cbCurADeg.Name = "cbCurADeg";
            this.cbCurADeg.Size = new System.Drawing.Size(58, 21);
            this.cbCurADeg.TabIndex = 22;
            this.cbCurADeg.SelectedIndexChanged += new System.EventHandler(this.cbCurADeg_SelectedIndexChanged);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(136, 243);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(53, 13);
            this.label34.TabIndex = 23;
            this.label34.Text = "CurA Deg";
            this.label34.Click += new System.EventHandler(this.label34_Click);
            // 
            // frmSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 360);
            this.Controls.Add(this.tabSetup);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSetup";
            this.ShowInTaskbar = false;
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.frmSetup_Load);
            this.tabMisc.ResumeLayout(false);
            this.tabMisc.PerformLayout();
            this.groupFFTSettings.ResumeLayout(false);
            this.groupFFTSettings.PerformLayout();
            this.tabMeasurements.ResumeLayout(false);
            this.tabMeasurements.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabFile.ResumeLayout(false);
            this.tabFile.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabCursors.ResumeLayout(false);
            this.tabCursors.PerformLayout();
            this.tabPrint.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabLA.ResumeLayout(false);
            this.tabLA.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabColors.ResumeLayout(false);
            this.tabColors.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.gbColors.ResumeLayout(false);
            this.gbColors.PerformLayout();
            this.tabSetup.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Copies the active unit's settings into the controls. Many assignments below raise the
        /// matching change handler, which writes the same value back into frmDSO.Disp or the
        /// hardware vars and often repaints the main form, so those handlers must stay harmless
        /// when the value has not changed. Needs frm1, frmDSO.ActiveMSO and the unit's entry in
        /// frm1.HW.vars.DSOD to be valid.
        /// </summary>
        private void frmSetup_Load(object sender, EventArgs e)
        {
            
            //Update hardware detection status information
            label_HWDetectStat.Text = "";

            //Show or hide function generator buttons if PG is in function gen mode
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc == 2)
            {
                // TrigOutSrc 2 is the value cgOutConnectorMode stores for the function generator
                // entry, so the three waveform buttons appear only in that mode. The combo's
                // handler repeats this test after each change.
                btnFuncSaw.Visible = btnFuncTriangle.Visible = btnFuncSine.Visible = true;
            }
            else
            {
                btnFuncSaw.Visible = btnFuncTriangle.Visible = btnFuncSine.Visible = false;
            }


            //Print versioning and unit information
            lbSerialStg.Text = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].FullSerialNumberString.ToString();
            // HardwareStatus is compared with HARDWARE_DEMO_MODE cast to byte; every other status
            // is reported as detected hardware.
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareStatus == (byte)frm1.HW.vars.HARDWARE_DEMO_MODE)      //demo mode
            {
                lbStatus.Text = "Demo mode";
            }else{
                lbStatus.Text = "Hardware detected";
            }
            // CommPortStg and VersionNum are shown exactly as stored.
            lbPortStg.Text = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].CommPortStg;           //COM port information
            lbSoftwareVersion.Text = frmDSO.VersionNum;                                          //Software version


            //initialize buttons colors
            RefreshButtons();

            //Set background
            this.tabLA.BackColor = this.tabColors.BackColor = this.tabPrint.BackColor = this.tabCursors.BackColor = this.tabFile.BackColor = this.tabMeasurements.BackColor = this.tabMisc.BackColor = this.BackColor;		
            
            //MSO select
            cbMSOSelect.Items.Clear();
            // With one unit, the combo and its label are hidden and ActiveMSO stays as it is. With
            // several units, the items are serial numbers in unit order, so a combo index equals a
            // unit number. Setting SelectedIndex raises cbMSOSelect_SelectedIndexChanged, which
            // stores ActiveMSO and runs RefreshButtons again.
            if (frm1.HW.vars.TotalMSO > 1)
            {
                for (int i = 0; i < frm1.HW.vars.TotalMSO ; i++)
                {
                    cbMSOSelect.Items.Add(frm1.HW.vars.DSOD[i].SerialNumber.ToString());
                }
                cbMSOSelect.SelectedIndex = frmDSO.ActiveMSO;
            }
            else
            {
                cbMSOSelect.Visible = lbMSO.Visible = false;
            }
            // One-channel units hide the second-channel DSO and FFT color buttons, since those
            // slots would not be drawn for them.
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].NumDSOCh < 2)
            {
                btnColorDSO2.Visible = btnColorDSOmem2.Visible = false;
                btnFFTMath2.Visible = btnFFTAvg2.Visible = btnFFTMem2.Visible = btnFFT2.Visible = false;
            }

            // Filled the same way as cbMSOSelect. Both combos write the same frmDSO.ActiveMSO.
            cbMSOSelectLATab.Items.Clear();
            if (frm1.HW.vars.TotalMSO > 1)
            {
                for (int i = 0; i < frm1.HW.vars.TotalMSO; i++)
                {
                    cbMSOSelectLATab.Items.Add(frm1.HW.vars.DSOD[i].SerialNumber.ToString());
                }
                cbMSOSelectLATab.SelectedIndex = frmDSO.ActiveMSO;
            }
            else
            {
                cbMSOSelectLATab.Visible = lbMSOLATab.Visible = false;
            }

            
    
            //Display LA Names
            tbLAName1.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][0];
            // Each Text assignment raises the box's TextChanged, whose handler copies the text
            // back into the same NameLA slot of the active unit.
            tbLAName2.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][1];
            tbLAName3.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][2];
            tbLAName4.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][3];
            tbLAName5.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][4];
            tbLAName6.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][5];
            tbLAName7.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][6];
            tbLAName8.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][7];

            //Display LA Invert
            Invert1.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][0];
            // Each Checked value here, like Invert1 above, raises the invert handler when it
            // differs from the box's state. That handler inverts the captured LA data only when
            // the box differs from the stored flag.
            Invert2.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][1];
            Invert3.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][2];
            Invert4.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][3];
            Invert5.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][4];
            Invert6.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][5];
            Invert7.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][6];
            Invert8.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][7];

            //Display LA threshold  
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LAThreshold >= cbLAThreshold.Items.Count)
            {
                // Clamps a stored threshold that lies beyond the list to the last entry, before it
                // is used as an index; with six entries, a stored 9 becomes 5. Setting
                // SelectedIndex then raises cbLAThreshold_SelectedIndexChanged, which writes the
                // value back and sets HardwareNeedsConfiguringDAC.
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LAThreshold = (UInt16)(cbLAThreshold.Items.Count - 1);
            }
            cbLAThreshold.SelectedIndex = (int)frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LAThreshold;

            // Precondition: DispLAPulseWidth must be -1 to 3, because ComboBox.SelectedIndex
            // throws for values outside -1 to Count - 1.
            cbPulseWidthDisplay.SelectedIndex = (int)frmDSO.Disp.DispLAPulseWidth;

            //Display print color mode radio buttons
            this.DispPrnColorModes();

            //
            //Display cursor checkboxes
            this.cbCurATime.Checked = frmDSO.Disp.DispCurATime;
            // Each cursor box's handler stores the same flag back and repaints the main form when
            // the box's state changes.
            this.cbCurBTime.Checked = frmDSO.Disp.DispCurBTime;
            this.cbCurAVolt.Checked = frmDSO.Disp.DispCurAVolt;
            this.cbCurBVolt.Checked = frmDSO.Disp.DispCurBVolt;
            

            //Display AutoSave option
            this.cbAutoSave.Checked = frmDSO.Disp.AutoSaveSettingsData;

						//Display Datalog option
						this.cbDataLog.Checked = frmDSO.Disp.DataLog;
      
						//Display Datalog datafile name
						this.tbDataLogFileName.Text = frmDSO.Disp.DataLogFileName;

						//Display Datalog datafile foldername
						this.tbDataLogFolderName.Text = frmDSO.Disp.DataLogFolderName;

						//Display LoadMemoryFromDatalogFiles option
						this.cbLoadMemoryFromDatalogFiles.Checked = frmDSO.Disp.LoadMemoryFromDatalogFiles;


            
            //Display Line thickness
            if (frmDSO.Disp.LineThickness > 0)
            {
                // LineThickness 1 to 4 maps to index 0 to 3, and a value of 0 or below leaves the
                // combo unselected. A selection raises cbLineThickness_SelectedIndexChanged, which
                // stores the same thickness and rebuilds every pen.
                cbLineThickness.SelectedIndex = (int)(frmDSO.Disp.LineThickness - 1);
            }

            // Only the sixteen listed angles select an entry; any other CurADegree leaves the
            // combo unchanged. The index order must match cbCurADeg_SelectedIndexChanged, which
            // maps back the same way (index 3 is 90).
            switch (frmDSO.Disp.CurADegree)
            {
                case 30:
                    cbCurADeg.SelectedIndex = 0;
                    break;

                case 45:
                    cbCurADeg.SelectedIndex = 1;
                    break;

                case 60:
                    cbCurADeg.SelectedIndex = 2;
                    break;

                case 90:
                    cbCurADeg.SelectedIndex = 3;
                    break;

                case 120:
                    cbCurADeg.SelectedIndex = 4;
                    break;

                case 135:
                    cbCurADeg.SelectedIndex = 5;
                    break;

                case 150:
                    cbCurADeg.SelectedIndex = 6;
                    break;

                case 180:
                    cbCurADeg.SelectedIndex = 7;
                    break;

                case 210:
                    cbCurADeg.SelectedIndex = 8;
                    break;

                case 225:
                    cbCurADeg.SelectedIndex = 9;
                    break;

                case 240:
                    cbCurADeg.SelectedIndex = 10;
                    break;

                case 270:
                    cbCurADeg.SelectedIndex = 11;
                    break;

                case 300:
                    cbCurADeg.SelectedIndex = 12;
                    break;

                case 315:
                    cbCurADeg.SelectedIndex = 13;
                    break;

                case 330:
                    cbCurADeg.SelectedIndex = 14;
                    break;

                case 360:
                    cbCurADeg.SelectedIndex = 15;
                    break;
            }

            //Display Print Color Stuff
            cbPrnUserDef.Checked = cbPrnBW.Checked = cbPrnColor.Checked = false;
  
  
            //Display meaurement displays
            chkTimeDiv.Checked = frmDSO.Disp.Measurements[13];
            // Disp.Measurements indices used by the handlers: 0 cursor A, 1 cursor B, 2 A-B, 3
            // frequency, 4 cycles, 5 period, 6 minimum, 7 maximum, 8 peak to peak, 9 mean, 10
            // median, 11 fall time, 12 rise time, 13 time/div, 14 AC-RMS, 15 and 16 voltage at
            // cursor A and B, 17 falling pulse width, 18 rising pulse width, 19 phase.
            chkCurA.Checked = frmDSO.Disp.Measurements[0];
            chkCurB.Checked = frmDSO.Disp.Measurements[1];
            chkCurAB.Checked = frmDSO.Disp.Measurements[2];
            chkCycles.Checked = frmDSO.Disp.Measurements[4];
            chkFreq.Checked = frmDSO.Disp.Measurements[3];
            chkMax.Checked = frmDSO.Disp.Measurements[7];
            chkMin.Checked = frmDSO.Disp.Measurements[6];
            chkPeakPeak.Checked = frmDSO.Disp.Measurements[8];
            chkPeriod.Checked = frmDSO.Disp.Measurements[5];
            chkPulseWidthRise.Checked = frmDSO.Disp.Measurements[18];
            chkPulseWidthFall.Checked = frmDSO.Disp.Measurements[17];
            chkMean.Checked = frmDSO.Disp.Measurements[9];
            cbPhaseTBTA.Checked = frmDSO.Disp.Measurements[19];
            chkMedian.Checked = frmDSO.Disp.Measurements[10];
            chkFalltime.Checked = frmDSO.Disp.Measurements[11];
            chkRisetime.Checked = frmDSO.Disp.Measurements[12];
            chkACRMS.Checked = frmDSO.Disp.Measurements[14];
            cbVoltCurAt.Checked = frmDSO.Disp.Measurements[15];
            cbVoltCurBt.Checked = frmDSO.Disp.Measurements[16];

            // Clearing first keeps the list at four entries if Load runs again. The item order is
            // the MeasurementDispRange value that cbRange_SelectedIndexChanged stores.
            cbRange.Items.Clear();
            cbRange.Items.Add("Entire buffer");
            cbRange.Items.Add("Cursor A to B");
            cbRange.Items.Add("Cursor A to T");
            cbRange.Items.Add("Cursor B to T");
            // Precondition: MeasurementDispRange must be -1 to 3, or the SelectedIndex setter
            // throws.
            cbRange.SelectedIndex = frmDSO.Disp.MeasurementDispRange;

						
						//Display FFT custom units and scaling factor
						if (frmDSO.Disp.EnableAdvancedMenus)
						{
							// The FFT group appears only when advanced menus are enabled. Setting
							// FFTVertScale.Text raises FFTVertScale_TextChanged, which parses the
							// number it was just formatted from.
							this.groupFFTSettings.Visible = true;
							this.FFTVertScale.Text = frmDSO.Disp.FFTCustomVertScaleNum.ToString();
							this.FFTVertUnits.Text = frmDSO.Disp.FFTCustomVertUnits;
							if (frmDSO.Disp.FFTCustomVertScale)
							{
								this.cbFFTEnableCustomUnits.Checked = true;
							}
							else {
								this.cbFFTEnableCustomUnits.Checked = false;
							}
						}
						else
						{
							this.groupFFTSettings.Visible = false;
						}



						//Display knob control check box
						if (frmDSO.Disp.KnobControlStyle == 'S')
						{
							// 'S' clears the box. Any other character, not only 'K', checks it,
							// and if that changes the box, its handler stores 'K'.
							this.cbKnobControl.Checked = false;
						}
						else
						{
							this.cbKnobControl.Checked = true;
						}




						//display sample rate checkbox
						this.cbDisplaySampleRate.Checked = frmDSO.Disp.DisplaySampleRate;




						//Display time as time or samples box
						if (frmDSO.Disp.TimeOrSamples == 'T')
						{
							// 'T' checks the box. Any other value clears it, and if the box
							// changes, its handler writes 'S' back.
							this.cbTimeAsTime.Checked = true;
						}
						else
						{
							this.cbTimeAsTime.Checked = false;
						}

            //Display cursor measuremet mode
            if (frmDSO.Disp.AbsoluteTime)
            {
                // The box shows the inverse of AbsoluteTime: measuring relative to the trigger
                // means AbsoluteTime is false.
                this.cbCursorMeasurementsRelativeToTrig.Checked = false;
            }
            else
            {
                this.cbCursorMeasurementsRelativeToTrig.Checked = true;
            }

            //Display Output connector mode combo box
            switch (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc)
            {
                // Inverse of cgOutConnectorMode_SelectedIndexChanged: sources 0, 1, 2 and 4 map to
                // entries 0 to 3. Any other source shows Off; that handler then stores 0, sees a
                // change and flags the hardware for reconfiguration.
                case 0:
                default:
                    this.cgOutConnectorMode.SelectedIndex = 0;
                    break;

                case 4:	//white noise
                    this.cgOutConnectorMode.SelectedIndex = 3;
                    break;

                case 1:	//trigger out
                    this.cgOutConnectorMode.SelectedIndex = 1;
                    break;

                case 2:	//function generator
                    this.cgOutConnectorMode.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// Resets colors and LA names for all 8 units. SetColor ignores units above
        /// frm1.HW.vars.TotalMSO, so with TotalMSO 1 only units 0 and 1 receive colors, while names
        /// are written for every unit.
        /// </summary>
        public void SetDefaults()
        {
            for (int UnitNum = 0; UnitNum < 8; UnitNum++)
            {
                this.SetDefaultColors(UnitNum);
            }
        }

        /// <summary>
        /// Routes through SetColor, so the write obeys its bounds and, for shared items, also lands
        /// in row 0.
        /// </summary>
        public void SetDefaultColor(int unitNum, byte Val)              //Set the color by coping color value from the DefaultColor List
        {
            this.SetColor(unitNum,Val, this.DefaultColorList[unitNum][Val]);
        }

        /// <summary>
        /// Besides colors, renames the unit's eight logic channels to "Ch 0" through "Ch 7", so any
        /// color reset also resets names. The first loop restores every screen slot 0 to 42,
        /// including the derived invalid colors. The loop over i + 43 restores every print slot.
        /// </summary>
        public void SetDefaultColors(int unitNum)
        {
            for (byte i = 0; i < 8; i++ ){
                this.NameLA[unitNum][i] = "Ch " + i.ToString();
            }
            for (byte i = 0; i < 43; i++){
                this.SetDefaultColor(unitNum, i);
            }
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFT);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTAvg);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTMath);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTMem);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFT2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTAvg2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTMath2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTMem2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSO);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOInvalid);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOMem);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOMemInvalid);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSO2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOInvalid2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOMem2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOMemInvalid2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Background);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.BackgroundPGOut);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Text);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.CurA);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.CurB);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Trig);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.hGrid);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.vGrid);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.vGridLA);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Offset);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Offset2);

            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA0);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA1);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA2);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA3);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA4);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA5);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA6);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA7);
            // j runs over LA0invalid to LA7invalid (35 to 42), while i only counts the eight
            // passes.
            byte j = (byte)ColorListDef.LA0invalid;
            for (int i = 27; i <= 34; i++)
            {
                this.SetDefaultColor(unitNum, j);
                j++;
            }
            for (byte i = 0; i < 43; i++)
                this.SetDefaultColor(unitNum, (byte)(i + 43));         //print colors

            this.SetDefaultColor(unitNum, (byte)ColorListDef.Text + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.FFTMem + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.DSOInvalid + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.hGrid + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.vGrid + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.vGridLA + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.Offset + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA0 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA1 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA2 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA3 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA4 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA5 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA6 + 43);
            this.SetDefaultColor(unitNum, (byte)ColorListDef.LA7 + 43);
        }


        /// <summary>
        /// Maps 0 to 6 to fixed colors: BurlyWood, Red, Orange, Yellow, Green, Blue, Purple.
        /// Channel 7 and every other input, including negatives, return Gray.
        /// </summary>
        public System.Drawing.Color GetResistorColorCode(int num)
        {
            System.Drawing.Color returnColor = System.Drawing.Color.Gray;
            switch (num)
            {
                case 0:
                    returnColor = System.Drawing.Color.BurlyWood;
                    break;
                case 1:
                    returnColor = System.Drawing.Color.Red;
                    break;
                case 2:
                    returnColor = System.Drawing.Color.Orange;
                    break;
                case 3:
                    returnColor = System.Drawing.Color.Yellow;
                    break;
                case 4:
                    returnColor = System.Drawing.Color.Green;
                    break;
                case 5:
                    returnColor = System.Drawing.Color.Blue;
                    break;
                case 6:
                    returnColor = System.Drawing.Color.Purple;
                    break;
                case 7:
                default:
                    returnColor = System.Drawing.Color.Gray;
                    break;
            }
            return returnColor;
        }

        /// <summary>
        /// Rebuilds the pens and brushes of all 8 units from myColorList. It first derives the
        /// invalid colors again at 60 percent alpha from DSO, DSO2 and LA0 to LA7 (alpha 255 gives
        /// 153), so a newly picked trace color also changes its invalid shade. These writes go
        /// through SetColor, so units above TotalMSO keep their old invalid shades. Existing
        /// entries are replaced without being disposed here, which is why callers usually run
        /// DeletePens first.
        /// </summary>
        public void SetupPens()          //Loads pen objects with color objects and thickness
        {
            byte i;
            byte j;
            for (i = 0; i < 8; i++)
            {
                // Chan 0 with DSO reads slot 9. Chan 1 with DSO2 falls to GetColor's default
                // branch and reads slot 14 directly.
                byte r = this.GetColor(0,i,(byte)ColorListDef.DSO).R;
                byte g = this.GetColor(0,i,(byte)ColorListDef.DSO).G;
                byte b = this.GetColor(0,i,(byte)ColorListDef.DSO).B;
                byte alpha = this.GetColor(0,i,(byte)ColorListDef.DSO).A;
                this.SetColor(i, (byte)ColorListDef.DSOInvalid, System.Drawing.Color.FromArgb((byte)(alpha * 0.6), r, g , b));
                r = this.GetColor(1,i,(byte)ColorListDef.DSO2).R;
                g = this.GetColor(1,i,(byte)ColorListDef.DSO2).G;
                b = this.GetColor(1,i,(byte)ColorListDef.DSO2).B;
                alpha = this.GetColor(1,i,(byte)ColorListDef.DSO2).A;
                this.SetColor(i, (byte)ColorListDef.DSOInvalid2, System.Drawing.Color.FromArgb((byte)(alpha * 0.6), r, g, b));
                j = (byte)ColorListDef.LA0invalid;
                for (byte k = 27; k <= 34; k++)
                {
                    r = this.GetColor(0,i,k).R;
                    g = this.GetColor(0,i,k).G;
                    b = this.GetColor(0,i,k).B;
                    alpha = this.GetColor(0,i,k).A;
                    this.SetColor(i, j, System.Drawing.Color.FromArgb((byte)(alpha * 0.6), r , g , b));
                    j++;
                }
                // The loop below creates these four pens again with the same colors, and the
                // loop's pens are the ones kept.
                this.myPenList[i][(byte)ColorListDef.DSO] = new Pen(this.GetColor(0,i,(byte)ColorListDef.DSO));
                this.myPenList[i][(byte)ColorListDef.DSO2] = new Pen(this.GetColor(1,i,(byte)ColorListDef.DSO2));
                this.myPenList[i][(byte)ColorListDef.DSOInvalid] = new Pen(this.GetColor(0,i,(byte)ColorListDef.DSOInvalid));
                this.myPenList[i][(byte)ColorListDef.DSOInvalid2] = new Pen(this.GetColor(1,i,(byte)ColorListDef.DSOInvalid2));

                for (j = 0; j < 86; j++)
                {
                    // Grid pens stay 1 wide whatever the line thickness. GDI+ scales dash lengths
                    // by pen width, so SetupGridPen's dash values come out in pixels for these
                    // pens.
                    switch (j)
                    {
                        case (byte)ColorListDef.hGrid:
                        case (byte)ColorListDef.vGrid:
                        case (byte)ColorListDef.vGridLA:
                            this.myPenList[i][j] = new Pen(this.GetColor(0,i,j), 1);
                            break;
                        case (byte)ColorListDef.DSO:
                            this.myPenList[i][j] = new Pen(this.GetColor(0,i,j), frmDSO.Disp.LineThickness);
                            break;
                        case (byte)ColorListDef.DSO2:
                            this.myPenList[i][j] = new Pen(this.GetColor(0,i,j), frmDSO.Disp.LineThickness);
                            break;
                        default:
                            this.myPenList[i][j] = new Pen(this.GetColor(0,i,j), frmDSO.Disp.LineThickness);
                            break;
                    }
                    // Every slot, print slots included, gets a brush of its own color, whatever
                    // the switch chose for the pen.
                    this.myBrushList[i][j] = new SolidBrush(this.GetColor(0,i,j));
                }
            }
            
            //Make Grid dash sizes scale with grid sizes
            SetupGridPen(frmDSO.Disp.DivHeight, frmDSO.Disp.DivHeight);
        }

        /// <summary>
        /// Chooses the pen for a drawing item. Screen drawing and the user-defined print scheme (2)
        /// use the live pens, with Chan 1 redirecting the first-channel DSO, offset and FFT slots
        /// to their second-channel twins. Print scheme 0 returns the print copy at PenNum + 43. Any
        /// other scheme, and any PenNum of 86 or more, returns the stock black pen. The pen
        /// returned is shared, so callers must not dispose it.
        /// </summary>
        public Pen GetPen(
            byte Chan ,//= 0 / 1. If TS mode is on, chan = 0 for trig'ed ch color and chan = 1 for roll ch 
            int UnitNum,//0 to MSO19_MAXMSO-1
            byte PenNum)//0 to 85.
        {
            if (PenNum < 86)
            {
                if ((frmDSO.Disp.PrintColorScheme == 2) || frmDSO.Disp.ScreenDisplay) //User defined or screen
                {
                    Pen TempPen;
                    switch (PenNum)
                    {
                        //Use the second channel colors if channel number is 1
                        case ((byte)ColorListDef.DSO):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSO2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSO]; }
                            break;
                        case ((byte)ColorListDef.DSOMem):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOMem2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOMem]; }
                            break;
                        case ((byte)ColorListDef.DSOInvalid):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOInvalid2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOInvalid]; }
                            break;
                        case ((byte)ColorListDef.DSOMemInvalid):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOMemInvalid2]; }
                            else {  TempPen = this.myPenList[UnitNum][(byte)ColorListDef.DSOMemInvalid]; }
                            break;
                        case ((byte)ColorListDef.Offset):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.Offset2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.Offset]; }
                            break;
                        case ((byte)ColorListDef.FFT):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFT2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFT]; }
                            break;
                        case ((byte)ColorListDef.FFTAvg):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTAvg2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTAvg]; }
                            break;
                        case ((byte)ColorListDef.FFTMem):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTMem2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTMem]; }
                            break;
                        case ((byte)ColorListDef.FFTMath):
                            if (Chan == 1) { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTMath2]; }
                            else { TempPen = this.myPenList[UnitNum][(byte)ColorListDef.FFTMath]; }
                            break;
                        default:
                            TempPen = this.myPenList[UnitNum][PenNum];
                            break;
                    }

                    if (!frmDSO.Disp.ScreenDisplay)
                    {
                        // When printing with scheme 2, the shared pen's DashStyle is set to Solid
                        // and stays that way. The screen gets its dash styles back when
                        // SetupGridPen or SetupPens runs again.
                        TempPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    return (TempPen);
                }
                else if (frmDSO.Disp.PrintColorScheme == 0) //Color
                {
                    // Example: PenNum 9 (DSO) returns pen 52, its print copy. Chan is not
                    // consulted here, so both channels print in the first-channel print color.
                    return (this.myPenList[UnitNum][PenNum + 43]);
                }
                else                                    //B&W
                {
                    return (System.Drawing.Pens.Black);
                }
            }
            else
            {
                return System.Drawing.Pens.Black;
            }
        }

        /// <summary>
        /// Same selection rules as GetPen, but for brushes. The print offset is written as
        /// numColors, which equals 43.
        /// </summary>
        public SolidBrush GetBrush(
            byte Chan ,//= 0 / 1. If TS mode is on, chan = 0 for trig'ed ch color and chan = 1 for roll ch 
            int UnitNum,//0 to MSO19_MAXMSO-1
            byte Val)//0 to 85.
        {
            SolidBrush TempBrush;
            if (Val < 86)
            {
                // Screen drawing and scheme 2 use the live brushes, redirected for Chan 1 exactly
                // as in GetPen.
                if ((frmDSO.Disp.PrintColorScheme == 2) || frmDSO.Disp.ScreenDisplay) //User defined or screen
                {
                    switch (Val)
                    {
                        case ((byte)ColorListDef.DSO):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSO2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSO]; }
                            break;
                        case ((byte)ColorListDef.DSOMem):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOMem2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOMem]; }
                            break;
                        case ((byte)ColorListDef.DSOInvalid):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOInvalid2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOInvalid]; }
                            break;
                        case ((byte)ColorListDef.DSOMemInvalid):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOMemInvalid2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.DSOMemInvalid]; }
                            break;
                        case ((byte)ColorListDef.Offset):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.Offset2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.Offset]; }
                            break;
                        case ((byte)ColorListDef.FFT):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFT2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFT]; }
                            break;
                        case ((byte)ColorListDef.FFTAvg):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTAvg2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTAvg]; }
                            break;
                        case ((byte)ColorListDef.FFTMem):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTMem2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTMem]; }
                            break;
                        case ((byte)ColorListDef.FFTMath):
                            if (Chan == 1) { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTMath2]; }
                            else { TempBrush = this.myBrushList[UnitNum][(byte)ColorListDef.FFTMath]; }
                            break;
                        default:
                            TempBrush = this.myBrushList[UnitNum][Val];
                            break;
                    }
                }
                else if (frmDSO.Disp.PrintColorScheme == 0) //Color
                {
                    // Example: Val 3 (hGrid) selects brush 46, the print copy of the horizontal
                    // grid.
                    TempBrush = this.myBrushList[UnitNum][Val + (byte)ColorListDef.numColors];
                }
                else                                    //B&W
                {
                    TempBrush = (SolidBrush)System.Drawing.Brushes.Black;
                }
            }
            else
            {
                TempBrush = (SolidBrush)System.Drawing.Brushes.Black;
            }
            return TempBrush;
        }




        /// <summary>
        /// Stores a color only when Val is below 86 and UnitNum is not above frm1.HW.vars.TotalMSO;
        /// any other call changes nothing. Shared items and their print copies are written to row 0
        /// as well as to the unit's row, because GetColor reads those items from row 0 for every
        /// unit.
        /// </summary>
        public void SetColor(int UnitNum, byte Val, System.Drawing.Color cVal)                //Assign color object to color list
        {
            if ((Val < 86) && (UnitNum <= frm1.HW.vars.TotalMSO))
            {
               switch (Val)	//these items share the color of the first unit
               {
                    case (byte)ColorListDef.Text:
                    case (byte)ColorListDef.CurA:
                    case (byte)ColorListDef.CurB:
                    case (byte)ColorListDef.hGrid:
                    case (byte)ColorListDef.vGrid:
                    case (byte)ColorListDef.vGridLA:
                    case (byte)ColorListDef.Background:
                    case (byte)ColorListDef.BackgroundPGOut:
                    case (byte)ColorListDef.Trig:
                    case (byte)ColorListDef.Text + 43:
                    case (byte)ColorListDef.CurA + 43:
                    case (byte)ColorListDef.CurB + 43:
                    case (byte)ColorListDef.hGrid + 43:
                    case (byte)ColorListDef.vGrid + 43:
                    case (byte)ColorListDef.vGridLA + 43:
                    case (byte)ColorListDef.Background + 43:
                    case (byte)ColorListDef.BackgroundPGOut + 43:
                    case (byte)ColorListDef.Trig + 43:
                        this.myColorList[0][Val] = this.myColorList[UnitNum][Val] = cVal;
                        break;
                    default:
                        this.myColorList[UnitNum][Val] = cVal;
                        break;
                }

            }
        }


        /// <summary>
        /// Repairs unusable colors for units 0 to TotalMSO - 1. Any screen slot with alpha 0, as an
        /// unassigned Color has, is first refilled from the defaults. The whole unit is then reset
        /// if that happened, if the background matches every DSO and LA trace color, or if all
        /// those trace colors are fully transparent.
        /// </summary>
        public void AreColorsGood()                                           //Verifies that all color values in the list are not set to 0.
        {
            bool reset1;
            int UnitNum;
            for (UnitNum = 0; UnitNum < frm1.HW.vars.TotalMSO; UnitNum++)
            {
                reset1 = false;
                System.Drawing.Color TempColor = this.GetColor(0,UnitNum, (byte)ColorListDef.Background);
                // Example: Background, DSO, DSO2 and LA0 to LA7 all Black would make every trace
                // invisible, so the unit is reset. Chan 1 with DSO2 reads slot 14 directly.
                if ((TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.DSO)) &&
                    (TempColor == this.GetColor(1, UnitNum, (byte)ColorListDef.DSO2)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA0)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA1)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA2)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA3)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA4)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA5)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA6)) &&
                    (TempColor == this.GetColor(0, UnitNum, (byte)ColorListDef.LA7)))
                {
                    reset1 = true;
                }
                // All trace colors having alpha 0 also forces a reset, even if the background
                // differs from them.
                if ((this.GetColor(0, UnitNum, (byte)ColorListDef.DSO).A == 0) &&
                (this.GetColor(1, UnitNum, (byte)ColorListDef.DSO2).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA0).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA1).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA2).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA3).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA4).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA5).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA6).A == 0) &&
                (this.GetColor(0, UnitNum, (byte)ColorListDef.LA7).A == 0))
                {
                    reset1 = true;
                }

                // Only screen slots 0 to 42 are checked here; print slots are restored only by the
                // full reset below.
                for (byte Index = 0; Index < (byte)ColorListDef.numColors; Index++)
                {
                    if (this.myColorList[UnitNum][Index].A == 0)
                    {
                        this.SetDefaultColor(UnitNum, Index);
                        reset1 = true;
                    }
                }
                // SetDefaultColors also overwrites this unit's LA names with "Ch n". DeletePens
                // disposes the pens of every unit, so SetupPens must have run before AreColorsGood
                // is called.
                if(reset1)
                {
                    this.SetDefaultColors(UnitNum);
                    DeletePens();
                    SetupPens();
                }
            }
        }
        
        //Returns the color based on the supplied parameters:
        //Chan = 0 / 1. If TS mode is on, chan = 0 for trig'ed ch color and chan = 1 for roll ch 
        //UnitNum = 0 to MSO19_MAXMSO-1
        //Val = Index (0 - 85) from the ColorListDef list
        public System.Drawing.Color GetColor(byte Chan,int UnitNum, byte Val)        //Gets color object from color list
        {
            System.Drawing.Color returnColor;
            // An out-of-range Val, or a unit of 8 or more, returns Black instead of throwing. The
            // unit bound here is the array size, while SetColor's bound is TotalMSO.
            if ((Val < 86) && (UnitNum < 8))
            {
                // Chan 1 maps first-channel slots to their second-channel twins; for example, Chan
                // 1 with FFTAvg (20) reads slot 24. Second-channel slots and all other per-unit
                // items fall through unchanged.
                if (Chan == 1)		//roll mode.  use 2nd color for some items.
                {
                    switch (Val)
                    {
                        case (byte)ColorListDef.DSO:
                            returnColor = this.myColorList[UnitNum][(byte)ColorListDef.DSO2];
                            break;
                        case (byte)ColorListDef.DSOMem:
                            returnColor = this.myColorList[UnitNum][(byte)ColorListDef.DSOMem2];
                            break;
                        case (byte)ColorListDef.DSOInvalid:
                            returnColor = this.myColorList[UnitNum][(byte)ColorListDef.DSOInvalid2];
                            break;
                        case (byte)ColorListDef.DSOMemInvalid:
                            returnColor = this.myColorList[UnitNum][(byte)ColorListDef.DSOMemInvalid2];
                            break;
                        case (byte)ColorListDef.Offset:
                            returnColor = this.myColorList[UnitNum][(byte)ColorListDef.Offset2];
                            break;
                        case (byte)ColorListDef.FFT:
	                        returnColor = this.myColorList[UnitNum][(byte)ColorListDef.FFT2];
	                        break;
                        case (byte)ColorListDef.FFTAvg:
	                        returnColor = this.myColorList[UnitNum][(byte)ColorListDef.FFTAvg2];
	                        break;
                        case (byte)ColorListDef.FFTMem:
	                        returnColor = this.myColorList[UnitNum][(byte)ColorListDef.FFTMem2];
	                        break;
                        case (byte)ColorListDef.FFTMath:
	                        returnColor = this.myColorList[UnitNum][(byte)ColorListDef.FFTMath2];
	                        break;


                        //for the following items, always use the 1st color even for roll mode
                        case (byte)ColorListDef.Text:
                        case (byte)ColorListDef.CurA:
                        case (byte)ColorListDef.CurB:
                        case (byte)ColorListDef.hGrid:
                        case (byte)ColorListDef.vGrid:
                        case (byte)ColorListDef.vGridLA:
                        case (byte)ColorListDef.Background:
                        case (byte)ColorListDef.BackgroundPGOut:
                        case (byte)ColorListDef.Trig:
                        case (byte)ColorListDef.Text + 43:
                        case (byte)ColorListDef.CurA + 43:
                        case (byte)ColorListDef.CurB + 43:
                        case (byte)ColorListDef.hGrid + 43:
                        case (byte)ColorListDef.vGrid + 43:
                        case (byte)ColorListDef.vGridLA + 43:
                        case (byte)ColorListDef.Background + 43:
                        case (byte)ColorListDef.BackgroundPGOut + 43:
                        case (byte)ColorListDef.Trig + 43:
                            // Shared items always come from row 0. That is where SetColor and the
                            // shared color buttons write them.
                            returnColor = this.myColorList[0][Val];
                            break;

                        default:
                            returnColor = this.myColorList[UnitNum][Val];
                            break;
                    }
                }
                else			//dso mode
                {
                    // Chan 0 reads every per-unit slot as given; only the shared items are
                    // redirected to row 0.
                    switch (Val)
                    {
                        case (byte)ColorListDef.Text:
                        case (byte)ColorListDef.CurA:
                        case (byte)ColorListDef.CurB:
                        case (byte)ColorListDef.hGrid:
                        case (byte)ColorListDef.vGrid:
                        case (byte)ColorListDef.vGridLA:
                        case (byte)ColorListDef.Background:
                        case (byte)ColorListDef.BackgroundPGOut:
                        case (byte)ColorListDef.Trig:
                        case (byte)ColorListDef.Text + 43:
                        case (byte)ColorListDef.CurA + 43:
                        case (byte)ColorListDef.CurB + 43:
                        case (byte)ColorListDef.hGrid + 43:
                        case (byte)ColorListDef.vGrid + 43:
                        case (byte)ColorListDef.vGridLA + 43:
                        case (byte)ColorListDef.Background + 43:
                        case (byte)ColorListDef.BackgroundPGOut + 43:
                        case (byte)ColorListDef.Trig + 43:
                            returnColor = this.myColorList[0][Val];
                            break;

                        default:
                            returnColor = this.myColorList[UnitNum][Val];
                            break;
                    }
                }
            }
            else
            {
                returnColor = System.Drawing.Color.Black;
            }
            return returnColor;
        }

        /// <summary>
        /// Disposes the pens and brushes in slots 0 to 42 for all 8 units and leaves print slots 43
        /// to 85 alone. A null entry throws, so SetupPens must have filled the lists first.
        /// </summary>
        public void DeletePens()                                        //Disposes the screen pens and brushes
        {
            for (byte UnitNum = 0 ; UnitNum < 8 ; UnitNum++)
            {
                for (byte j = 0; j < 43 ; j++)
                {
                    this.myBrushList[UnitNum][j].Dispose();
                    this.myPenList[UnitNum][j].Dispose();
                }
            }
        }

        /// <summary>
        /// Paints each color button with its current color: shared items from row 0, per-unit items
        /// from the active unit's row. It then reloads the LA name and invert boxes for the active
        /// unit. It runs after every color edit and whenever the selected unit changes.
        /// </summary>
        private void RefreshButtons()                                //Used to set an individual color for visual aid
        {
            this.btnGrid.BackColor = this.myColorList[0][(byte)ColorListDef.vGrid];
            this.btnColorBack.BackColor = this.myColorList[0][(byte)ColorListDef.Background];
            this.btnColorBackPGOut.BackColor = this.myColorList[0][(byte)ColorListDef.BackgroundPGOut];
            this.btnColorText.BackColor = this.myColorList[0][(byte)ColorListDef.Text];
            this.btnColorTrig.BackColor = this.myColorList[0][(byte)ColorListDef.Trig];
            this.btnColorCur1.BackColor = this.myColorList[0][(byte)ColorListDef.CurA];
            this.btnColorCur2.BackColor = this.myColorList[0][(byte)ColorListDef.CurB];
            this.btnColorDSO.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSO];
            this.btnColorDSOmem.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSOMem];
            this.btnColorDSO2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSO2];
            this.btnColorDSOmem2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSOMem2];
            // Second-channel DSO buttons are hidden for one-channel units, matching Load.
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].NumDSOCh < 2)
            {
                this.btnColorDSO2.Visible = this.btnColorDSOmem2.Visible = false;
            }
            this.btnColorLA1.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA0];
            this.btnColorLA2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA1];
            this.btnColorLA3.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA2];
            this.btnColorLA4.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA3];
            this.btnColorLA5.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA4];
            this.btnColorLA6.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA5];
            this.btnColorLA7.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA6];
            this.btnColorLA8.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA7];
            this.btnFFT.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFT];
            this.btnFFTAvg.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTAvg];
            this.btnFFTMem.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMem];
            this.btnFFTMath.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMath];
            this.btnFFT2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFT2];
            this.btnFFTAvg2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTAvg2];
            this.btnFFTMem2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMem2];
            this.btnFFTMath2.BackColor = this.myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMath2];
            // Switching units puts the new unit's names in the boxes. Their TextChanged handlers
            // index by the new ActiveMSO, so later edits go to the selected unit.
            this.tbLAName1.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][0];
            this.tbLAName2.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][1];
            this.tbLAName3.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][2];
            this.tbLAName4.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][3];
            this.tbLAName5.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][4];
            this.tbLAName6.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][5];
            this.tbLAName7.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][6];
            this.tbLAName8.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][7];
            // A Checked value that differs from the box's current state raises CheckedChanged.
            // The value matches the stored flag, so the handler leaves the LA data as it is.
            Invert1.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][0];
            Invert2.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][1];
            Invert3.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][2];
            Invert4.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][3];
            Invert5.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][4];
            Invert6.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][5];
            Invert7.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][6];
            Invert8.Checked = frm1.Setup.InvertLA[frmDSO.ActiveMSO][7];
        }
        
        //Wrapper function for accessing the colorDlg object
        private void SetItemColor(ref System.Drawing.Color val)
        {
            // Opens the dialog at the current color. The ref points straight at a myColorList
            // slot, so OK writes the array without SetColor's bounds check or row-0 copy; callers
            // pass row 0 for shared items to match what GetColor reads. Cancel leaves everything
            // unchanged.
            this.colorDlgDSO.Color = val;
            if (this.colorDlgDSO.ShowDialog() == DialogResult.OK)
            {
                val = this.colorDlgDSO.Color;
                // Order matters: the buttons are repainted first, then the pens are rebuilt from
                // the new color (which also derives the invalid shades again), then the main form
                // repaints with them.
                RefreshButtons();
                this.DeletePens();
                this.SetupPens();
                frm1.RefreshScreen();
            }
        }

        private void ResetColors_Click(object sender, EventArgs e)
        {
            // Restores defaults for the active unit only, and also resets its LA names. Shared
            // items go through SetColor into row 0 as well, so text, cursor, grid, background and
            // trigger colors reset for every unit.
            this.SetDefaultColors(frmDSO.ActiveMSO);
            RefreshButtons();
            this.DeletePens();
            this.SetupPens();
            frm1.RefreshScreen();
        }

        private void btnColorDSO2_Click(object sender, EventArgs e)
        {
            // Writes the DSO2 slot directly. GetColor, GetPen and GetBrush reach it when a DSO
            // item is requested with Chan 1.
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSO2]);
        }

        private void btnColorDSOmem2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSOMem2]);
        }

        private void btnColorDSO_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSO]);
        }

        private void btnColorDSOmem_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.DSOMem]);
        }

        private void btnColorLA1_Click(object sender, EventArgs e)
        {
            // Button LA1 edits channel 0 (slot 27). The button numbers stay one above the channel
            // numbers through LA8, which edits channel 7 (slot 34).
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA0]);
        }

        private void btnColorLA2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA1]);
        }

        private void btnColorLA3_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA2]);
        }

        private void btnColorLA4_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA3]);
        }

        private void btnColorLA5_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA4]);
        }

        private void btnColorLA6_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA5]);
        }

        private void btnColorLA7_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA6]);
        }

        private void btnColorLA8_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.LA7]);
        }

        private void btnColorBack_Click(object sender, EventArgs e)
        {
            // Shared items are edited in row 0, the row from which GetColor reads them for every
            // unit.
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.Background]);
        }

        private void btnColorBackPGOut_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.BackgroundPGOut]);
        }

        private void btnColorText_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.Text]);
        }

        private void btnColorTrig_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.Trig]);
        }

        private void btnColorCur1_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.CurA]);
        }

        private void btnColorCur2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.CurB]);
        }

        private void btnGrid_Click(object sender, EventArgs e)
        {
            // Picks the vertical grid color, then copies it to hGrid and vGridLA so all three
            // grids share one color. The copy happens even if the dialog was cancelled.
            // SetItemColor has already rebuilt the pens before the copy, so SetupPens runs again
            // to pick it up; SetupPens ends with a SetupGridPen call of its own.
            this.SetItemColor(ref myColorList[0][(byte)ColorListDef.vGrid]);
            myColorList[0][(byte)ColorListDef.hGrid] = myColorList[0][(byte)ColorListDef.vGridLA] = myColorList[0][(byte)ColorListDef.vGrid];
            this.SetupGridPen(frmDSO.Disp.DivHeight,frmDSO.Disp.DivHeight);
            this.SetupPens();
        }

        private void btnFFT_Click(object sender, EventArgs e)
        {
            // FFT colors are per unit and use the active unit's row, like the DSO and LA buttons.
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFT]);
        }

        private void btnFFTAvg_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTAvg]);
        }

        private void btnFFTMem_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMem]);
        }

        private void btnFFTMath_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMath]);
        }

        private void btnFFT2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFT2]);
        }

        private void btnFFTAvg2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTAvg2]);
        }

        private void btnFFTMem2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMem2]);
        }

        private void btnFFTMath2_Click(object sender, EventArgs e)
        {
            this.SetItemColor(ref myColorList[frmDSO.ActiveMSO][(byte)ColorListDef.FFTMath2]);
        }

        private void cbLineThickness_SelectedIndexChanged(object sender, EventArgs e)   //sets thickness
        {
            // Index 0 to 3 gives thickness 1 to 4, and a cleared selection (-1) gives 0. The pens
            // are rebuilt at once, but the main form is not asked to repaint here.
            frmDSO.Disp.LineThickness = cbLineThickness.SelectedIndex + 1;
            this.DeletePens();
            this.SetupPens();
        }


        private void tbLAName1_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            // Stores the name for channel 0 of the active unit. The box's MaxLength of 8 limits
            // typed names to eight characters.
            frm1.Setup.NameLA[frmDSO.ActiveMSO][0] = tbLAName1.Text;

        }

        private void tbLAName2_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            // Channel 1 of the active unit; the other name handlers follow the same pattern up to
            // channel 7.
            frm1.Setup.NameLA[frmDSO.ActiveMSO][1] = tbLAName2.Text;
        }

        private void tbLAName3_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][2] = tbLAName3.Text;

        }
        private void tbLAName4_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][3] = tbLAName4.Text;

        }
        private void tbLAName5_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][4] = tbLAName5.Text;

        }
        private void tbLAName6_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][5] = tbLAName6.Text;

        }

        private void tbLAName7_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][6] = tbLAName7.Text;
        }

        private void tbLAName8_TextChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1006");
            frm1.Setup.NameLA[frmDSO.ActiveMSO][7] = tbLAName8.Text;
        }

        private void cbLAThreshold_SelectedIndexChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1026");
            // SelectedIndex is stored as the unit's threshold code, 0 to 5 for the six logic
            // families in list order, and HardwareNeedsConfiguringDAC is set for the hardware code
            // to act on. A cleared selection (-1) becomes 65535 after the UInt16 cast; the next
            // Load clamps such a value to 5.
            frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LAThreshold = (UInt16)cbLAThreshold.SelectedIndex;
            frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareNeedsConfiguringDAC = true;
        }

        private void cbPulseWidthDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            frm1.helpProvider1.SetHelpKeyword(tbLAName1, "1026");
            // Index 0 to 3 matches Normal display, Pulse width, Frequency (high/low) and Frequency
            // (low/high), in list order.
            frmDSO.Disp.DispLAPulseWidth = (Int16)cbPulseWidthDisplay.SelectedIndex;
        }


        private void cbAutoSave_CheckStateChanged(object sender, EventArgs e)
        {
            // This CheckStateChanged handler copies the box into AutoSaveSettingsData.
            if (cbAutoSave.Checked == true)
            {
                frmDSO.Disp.AutoSaveSettingsData = true;
            }
            else
            {
                frmDSO.Disp.AutoSaveSettingsData = false;
            }
        }
        
   
        private void chkACRMS_CheckedChanged(object sender, EventArgs e)
        {
            // Index 14 is AC-RMS. The repaint shows or hides the readout immediately.
            frmDSO.Disp.Measurements[14] = this.chkACRMS.Checked;
            frm1.RefreshScreen();    
        }

        private void chkTimeDiv_CheckedChanged(object sender, EventArgs e)
        {
            // Index 13 is the time/div and volts/div readout.
            frmDSO.Disp.Measurements[13] = this.chkTimeDiv.Checked;
            frm1.RefreshScreen();    
        }

        private void chkCurA_CheckedChanged(object sender, EventArgs e)
        {
            // Indices 0 to 2 are the cursor A, cursor B and A-B readouts.
            frmDSO.Disp.Measurements[0] = this.chkCurA.Checked;
            frm1.RefreshScreen();
        }

        private void chkCurB_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[1] = this.chkCurB.Checked;
            frm1.RefreshScreen();
        }

        private void chkCurAB_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[2] = this.chkCurAB.Checked;
            frm1.RefreshScreen();
        }

        private void chkFreq_CheckedChanged(object sender, EventArgs e)
        {
            // Index 3 is frequency and index 4 is cycle count.
            frmDSO.Disp.Measurements[3] = this.chkFreq.Checked;
            frm1.RefreshScreen();
        }

        private void chkCycles_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[4] = this.chkCycles.Checked;
            frm1.RefreshScreen();
        }

        private void chkPulseWidthRise_CheckedChanged(object sender, EventArgs e)
        {
            // Index 18 is rising pulse width and index 17 is falling pulse width, the reverse of
            // the order the boxes appear on the tab.
            frmDSO.Disp.Measurements[18] = this.chkPulseWidthRise.Checked;
            frm1.RefreshScreen();
        }

        private void chkPulseWidthFall_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[17] = this.chkPulseWidthFall.Checked;
            frm1.RefreshScreen();
        }

        private void chkPeriod_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[5] = this.chkPeriod.Checked;
            frm1.RefreshScreen();
        }

        private void chkRisetime_CheckedChanged(object sender, EventArgs e)
        {
            // Index 12 is rise time and index 11 is fall time.
            frmDSO.Disp.Measurements[12] = this.chkRisetime.Checked;
            frm1.RefreshScreen();
        }

        private void chkFalltime_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[11] = this.chkFalltime.Checked;
            frm1.RefreshScreen();
        }

        private void chkMin_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[6] = this.chkMin.Checked;
            frm1.RefreshScreen();
        }

        private void cbVoltCurAt_CheckedChanged(object sender, EventArgs e)
        {
            // Indices 15 and 16 are the voltages at cursor A and cursor B.
            frmDSO.Disp.Measurements[15] = this.cbVoltCurAt.Checked;
            frm1.RefreshScreen();
        }

        private void cbVoltCurBt_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[16] = this.cbVoltCurBt.Checked;
            frm1.RefreshScreen();
        }

        private void chkMax_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[7] = this.chkMax.Checked;
            frm1.RefreshScreen();
        }

        private void chkPeakPeak_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[8] = this.chkPeakPeak.Checked;
            frm1.RefreshScreen();
        }

        private void chkMean_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[9] = this.chkMean.Checked;
            frm1.RefreshScreen();
        }

        private void chkMedian_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.Measurements[10] = this.chkMedian.Checked;
            frm1.RefreshScreen();
        }

        private void cbRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast turns -1 (no selection) into 255, which matches no case and leaves
            // MeasurementDispRange unchanged; the screen still repaints.
            switch ((byte)cbRange.SelectedIndex)
            {
                case 0:
                    frmDSO.Disp.MeasurementDispRange = 0;    //entire buffer
                    break;
                case 1:
                    frmDSO.Disp.MeasurementDispRange = 1;    //cursor A to cursor B
                    break;
                case 2:
                    frmDSO.Disp.MeasurementDispRange = 2;    //cursor A to trigger
                    break;
                case 3:
                    frmDSO.Disp.MeasurementDispRange = 3;    //cursor B to trigger
                    break;
            }
            frm1.RefreshScreen();
        }

        private void cbCurATime_CheckedChanged(object sender, EventArgs e)
        {
            // Each cursor box toggles one readout flag on Disp and repaints, so the effect is
            // visible while the dialog is open.
            frmDSO.Disp.DispCurATime = this.cbCurATime.Checked;
            frm1.RefreshScreen(); 
        }

        private void cbCurBTime_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.DispCurBTime = this.cbCurBTime.Checked;
            frm1.RefreshScreen();
        }

        private void cbCurAVolt_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.DispCurAVolt = this.cbCurAVolt.Checked;
            frm1.RefreshScreen();
        }

        private void cbCurBVolt_CheckedChanged(object sender, EventArgs e)
        {
            frmDSO.Disp.DispCurBVolt = this.cbCurBVolt.Checked;
            frm1.RefreshScreen();
        }


				private void cbDisplaySampleRate_CheckedChanged(object sender, EventArgs e)
				{

					if (this.cbDisplaySampleRate.Checked == true) { frmDSO.Disp.DisplaySampleRate = true; 
																												} else { frmDSO.Disp.DisplaySampleRate = false; }

					// The flag is stored first; SetupSampleRateStatus and the repaint follow it.
					frm1.SetupSampleRateStatus();
								
					frm1.RefreshScreen();
				}

        private void cbTimeAsTime_CheckedChanged(object sender, EventArgs e)
        {
            // Stored as a character: 'T' shows time and 'S' shows samples, matching the test in
            // Load.
            if (this.cbTimeAsTime.Checked == true) { 
                frmDSO.Disp.TimeOrSamples = 'T'; 
						} 
						else { 
							frmDSO.Disp.TimeOrSamples = 'S'; 
						}
            frm1.RefreshScreen();
        }

				private void cbFFTEnableCustomUnits_CheckedChanged(object sender, EventArgs e)
				{
					// Only the flag is stored; the main form is not asked to repaint.
					if (this.cbFFTEnableCustomUnits.Checked == true)
					{
						frmDSO.Disp.FFTCustomVertScale = true;
					}
					else
					{
						frmDSO.Disp.FFTCustomVertScale = false;
					}
				}

				private void FFTVertScale_TextChanged(object sender, EventArgs e)
				{
					frmDSO.Disp.FFTCustomVertScaleTxt = this.FFTVertScale.Text;
					try
					{
						frmDSO.Disp.FFTCustomVertScaleNum = Convert.ToDouble(frmDSO.Disp.FFTCustomVertScaleTxt);
					}
					catch
					{
						MessageBox.Show("Please enter numberic values only.");
					}
					return;
				}

				private void FFTVertUnits_TextChanged(object sender, EventArgs e)
				{
					// The unit label is stored as typed, with no check.
					frmDSO.Disp.FFTCustomVertUnits = this.FFTVertUnits.Text;
				}

				private void cbCursorMeasurementsRelativeToTrig_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means relative to the trigger, which is stored as AbsoluteTime false.
            if (this.cbCursorMeasurementsRelativeToTrig.Checked == true)
            {
                frmDSO.Disp.AbsoluteTime = false;
            }
            else
            {
                frmDSO.Disp.AbsoluteTime = true;
            }
            frm1.RefreshScreen();
        }
        
        private void cgOutConnectorMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old source is kept to detect a real change. Entries 0 to 3 store sources 0, 1, 2
            // and 4, and anything else stores 0.
            byte TrigOutValuePrev = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc;
            switch (this.cgOutConnectorMode.SelectedIndex)
            {
                default:
                case 0:     //Off - Out connector isn't used
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc = 0;
                    break;
                case 1:     //Trigger out
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc = 1;
                    break;

                case 2:     //Function generator
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc = 2;
                    break;

                case 3:     //White noise
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc = 4;
                    break;
            }

            //Show or hide function generator buttons if PG is in function gen mode
            if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc == 2)
            {
                // The waveform buttons follow the new source, as in Load.
                btnFuncSaw.Visible = btnFuncTriangle.Visible = btnFuncSine.Visible = true;
            }
            else
            {
                btnFuncSaw.Visible = btnFuncTriangle.Visible = btnFuncSine.Visible = false;
            }

            //If out connector mode changed then reconfigure hardware
            if (TrigOutValuePrev != frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigOutSrc)
            {
                // Only a changed source flags both MSO and PG for reconfiguration and marks the
                // captured data invalid, so selecting the same mode again, as Load does, has no
                // effect.
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareNeedsConfiguringMSO =
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareNeedsConfiguringPG = true;
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].DataValid = false;
            }

        }
        
        private void btnEdit_Click(object sender, EventArgs e)
        {

            // Editing is refused while the pattern generator may be running: either GoStat is 1
            // with PGStartMode 1 or 2, or GoStatPG is 1 with PGStartMode 3.
            if (((frm1.HW.vars.GoStat == 1) && ((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGStartMode == 1) || (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGStartMode == 2))) || ((frm1.HW.vars.GoStatPG == 1) && (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGStartMode == 3)))
            {
                MessageBox.Show("Please stop PG before editing data");
            }
            else
            {
                PGEdit PGEditor = new PGEdit();
                PGEditor.frm1 = frm1;
                PGEditor.ShowDialog();		//run modal.  returns when user clicks Cancel or Accept.

                //send the data
                if (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareStatus == frm1.HW.vars.HARDWARE_FOUND)
                {
                    // The pattern is sent after the dialog closes whether it was accepted or
                    // cancelled, and only when real hardware was found; in demo mode nothing is
                    // sent.
                    frm1.HW.PGSendDataToMSO(frm1.HW.vars.serialPort1[frmDSO.ActiveMSO], frmDSO.timer1, frmDSO.ActiveMSO);
                }
            }
        }

        private void cbPrnUserDef_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbPrnUserDef.Checked == true)
            {
                // Checking this box clears the other two and records scheme 2. Clearing a box
                // raises its handler, which calls DispPrnColorModes.
                this.cbPrnBW.Checked = this.cbPrnColor.Checked = false;
                frmDSO.Disp.PrintColorScheme = 2;     //user defined

            }
            DispPrnColorModes();
        }

        private void cbPrnBW_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbPrnBW.Checked == true)
            {
                this.cbPrnUserDef.Checked = this.cbPrnColor.Checked = false;
                // Scheme 1 makes GetPen and GetBrush return stock black for every item while
                // printing.
                frmDSO.Disp.PrintColorScheme = 1;     //black and white
            }
            DispPrnColorModes();
        }

        private void cbPrnColor_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbPrnColor.Checked == true)
            {
                this.cbPrnUserDef.Checked = this.cbPrnBW.Checked = false;
                // Scheme 0 makes GetPen and GetBrush return the print slots 43 to 85 while
                // printing.
                frmDSO.Disp.PrintColorScheme = 0;     //color
            }
            DispPrnColorModes();
        }

        private void DispPrnColorModes()
        {
            // Checks the box for the stored scheme, and an unknown scheme value checks User
            // defined. Checking a box raises its handler, which clears the other two boxes.
            switch (frmDSO.Disp.PrintColorScheme)
            {
                case 0:
                    this.cbPrnColor.Checked = true;
                    break;

                case 1:
                    this.cbPrnBW.Checked = true;
                    break;

                case 2:
                default:
                    this.cbPrnUserDef.Checked = true;
                    break;
            }

            // 3 is the entire buffer and 4 is cursor A to B. Any other PrintRange leaves both
            // boxes as they were.
            switch (frmDSO.Disp.PrintRange)
            {
                case 3:
                    this.cbPrintEntireBuffer.Checked = true;
                    break;

                case 4:
                    this.cbPrintCursorAB.Checked = true;
                    break;
            }

            
        }

        /// <summary>
        /// Sets dash styles on the shared grid, cursor and trigger pens of all 8 units from the
        /// division size in pixels. In the two timing modes and TDR it uses either dots for short,
        /// wide divisions or custom patterns scaled to a thirteenth of a division; in other modes
        /// both grids are dotted. The LA grid is always dotted. The pens must already exist, so
        /// this runs after SetupPens builds them.
        /// </summary>
        public void SetupGridPen(double pDivWidth, double pDivHeight)
        {
            int j;
            if ((frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_DSO_TIMING) || (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_MSO_TIMING) || (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_TDR))
            {
                // Example: width 90 and height 20 give 20 < 30 and 20 <= 27, so all three grid
                // pens switch to dots and the cursor and trigger pens are left alone.
                if ((pDivHeight < (pDivWidth / 3)) && (pDivHeight <= 27))//Non-square grid pattern. Use dotted lines
                {
                    for (int i = 0; i < 8; i++)
                    {
                        this.myPenList[i][(byte)ColorListDef.hGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        this.myPenList[i][(byte)ColorListDef.vGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        this.myPenList[i][(byte)ColorListDef.vGridLA].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    }
                }
                else
                {
                    float[] dashValues = new float[1];
                    // The vertical unit is a thirteenth of the division height. At heights below
                    // 13 it is under 1 pixel, and the vertical grid, cursor and trigger patterns
                    // are left unchanged.
                    dashValues[0] = (float)(pDivHeight / 13.0);
                    if (dashValues[0] >= 1)
                    {
                        // Vertical grid pattern of 66 entries alternating dash and gap: dashes are
                        // one unit and gaps two, every fourth dash (entries 8, 16 up to 64) is two
                        // units, and the final gap, entry 65, is one unit. Example: height 52
                        // gives a unit of 4, so dashes of 4 and 8 pixels with 8-pixel gaps.
                        float[] dashValues2 = new float[66];
                        for (j = 0; j < 66; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0];
                        }
                        for (j = 8; j < 66; j = j + 8)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (j = 1; j < 64; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        dashValues2[65] = dashValues[0];
                        for (int i = 0; i < 8; i++)
                        {
                            myPenList[i][(byte)ColorListDef.vGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            myPenList[i][(byte)ColorListDef.vGrid].DashPattern = dashValues2;
                        }

                        // Cursor A pattern: 50 entries of two units each, so dashes and gaps are
                        // equal.
                        dashValues2 = new float[50];
                        for (j = 0; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (j = 1; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            myPenList[i][(byte)ColorListDef.CurA].DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            myPenList[i][(byte)ColorListDef.CurA].DashPattern = dashValues2;
                        }

                        // Cursor B reuses the same array but starts with a one-unit dash, which
                        // shifts its pattern one unit against cursor A.
                        dashValues2[0] = dashValues[0];
                        for (j = 1; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (j = 2; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            myPenList[i][(byte)ColorListDef.CurB].DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            myPenList[i][(byte)ColorListDef.CurB].DashPattern = dashValues2;
                        }

                        // Trigger pattern: the first dash is three units and the rest are two,
                        // which shifts it one unit the other way.
                        dashValues2[0] = dashValues[0] * 3;
                        for (j = 1; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (j = 2; j < 50; j = j + 2)
                        {
                            dashValues2[j] = dashValues[0] * 2;
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            myPenList[i][(byte)ColorListDef.Trig].DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            myPenList[i][(byte)ColorListDef.Trig].DashPattern = dashValues2;
                        }
                    }

                    // The horizontal grid uses the division width instead, with 82 entries in the
                    // same dash and gap scheme and a final gap of one unit. Widths below 13 leave
                    // the horizontal pattern unchanged.
                    dashValues = new float[82];       //horizontal grid line pattern
                    dashValues[0] = (float)(pDivWidth / 13.0);
                    if (dashValues[0] >= 1)
                    {
                        for (j = 0; j < 82; j = j + 2)
                        {
                            dashValues[j] = dashValues[0];
                        }
                        for (j = 8; j < 82; j = j + 8)
                        {
                            dashValues[j] = dashValues[0] * 2;
                        }
                        for (j = 1; j < 80; j = j + 2)
                        {
                            dashValues[j] = dashValues[0] * 2;
                        }
                        dashValues[81] = dashValues[0];
                        for (int i = 0; i < 8; i++)
                        {
                            myPenList[i][(byte)ColorListDef.hGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            myPenList[i][(byte)ColorListDef.hGrid].DashPattern = dashValues;
                        }

                    }
                }
            }
            else//fft mode. use dot dash.
            {
                // Other display modes dot both grids; the cursor and trigger pens keep whatever
                // pattern they had.
                for (int i = 0; i < 8; i++)
                {
                    myPenList[i][(byte)ColorListDef.vGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    myPenList[i][(byte)ColorListDef.hGrid].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                }
            }

            //for LA
            for (int i = 0; i < 8; i++)
            {
                // The LA grid is dotted in every mode, including after either branch above.
                myPenList[i][(byte)ColorListDef.vGridLA].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            }
        }

        private void cbPrintEntireBuffer_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one range box clears the other. Clearing a box does not change PrintRange,
            // so the last checked range stays in effect.
            if (this.cbPrintEntireBuffer.Checked == true)
            {
                this.cbPrintCursorAB.Checked = false;
                frmDSO.Disp.PrintRange = 3;
            }
        }

        private void cbPrintCursorAB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbPrintCursorAB.Checked == true)
            {
                this.cbPrintEntireBuffer.Checked = false;
                frmDSO.Disp.PrintRange = 4;
            }
        }

        /// <summary>
        /// Accepts only the digits 0 to 9 and backspace. Any other typed character is marked
        /// handled, so the text box never receives it.
        /// </summary>
        private void VerifyKey09(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            if ((key < '0') || (key > '9'))
            {
                if (key != '\b')
                {
                    e.Handled = true;
                }
            }

        }

        private void label17_Click(object sender, EventArgs e)
        {

        }

        private void btnFuncTriangle_Click(object sender, EventArgs e)
        {
            // Selector 2 is triangle, 0 is sine and 1 is saw, as BuildSerialData tests them.
            BuildSerialData(2);
        }

        private void btnFuncSine_Click(object sender, EventArgs e)
        {
            BuildSerialData(0);
        }

        private void btnFuncSaw_Click(object sender, EventArgs e)
        {
            BuildSerialData(1);
        }

        /// <summary>
        /// Replaces the active unit's pattern-generator buffer with a one-bit encoding of one
        /// period of a waveform. The old PGData and PGIOMode are first saved to the PGDataCal
        /// buffers and then cleared. A 32-step waveform is expanded into 8192 one-bit samples with
        /// an accumulator, and the samples are packed into the 1024-byte PGData, one sample stream
        /// per bit. The playback range and modes are set last; nothing is sent to hardware here.
        /// </summary>
        private void BuildSerialData(int WaveSelector)
        {
            int pgBufferLength = 1024;
            int n;
            short Value;
            int bit;
            short mask;

            for (int i = 0; i < 1024; i++)
            {
                // Saves the current pattern and IO modes before they are overwritten.
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGDataCalBuffer[i] = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[i];
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGDataCalIOMode[i] = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGIOMode[i];
            }

            for (int i = 0; i < 1024; i++)
            {
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[i] = 0;
                // Every sample starts at 0 with IO mode 0xFF, and output enable is cleared after
                // the loop.
                frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGIOMode[i] = 0xFF;
            }
            frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGOutputEnable = 0;

            byte[] sizes = new byte[32];
            int l;
            if (WaveSelector == 0) //sine
            {
                for (l = 0; l < 32; l++)
                {
                    // Sine over 32 steps: l = 0 gives 127, l = 8 (90 degrees) gives 255 and l = 24
                    // (270 degrees) gives 0. The factor 127.99 keeps the peak below 256 before the
                    // byte cast.
                    double p = ((double)l / 32) * 360;
                    double val = (Math.Sin(Math.PI * p / 180) + 1) * 127.99;
                    sizes[l] = (byte)val;
                }
            }
            else if (WaveSelector == 1) //saw
            {
                for (l = 0; l < 32; l++)
                {
                    // Saw: 0, 8, 16 up to 248, rising by 8 per step, so it never reaches 256.
                    sizes[l] = (byte)(((byte)l) * 8);
                }
            }
            else if (WaveSelector == 2) //triangle
            {

                // Triangle: rises from 128 in steps of 16 to 255 at step 8, falls to 0 at step 24,
                // then climbs back to 112 at step 31.
                sizes[0] = 128;
                sizes[1] = 144;
                sizes[2] = 160;
                sizes[3] = 176;
                sizes[4] = 192;
                sizes[5] = 208;
                sizes[6] = 224;
                sizes[7] = 240;
                sizes[8] = 255;
                sizes[9] = 240;
                sizes[10] = 224;
                sizes[11] = 208;
                sizes[12] = 192;
                sizes[13] = 176;
                sizes[14] = 160;
                sizes[15] = 144;
                sizes[16] = 128;
                sizes[17] = 112;
                sizes[18] = 96;
                sizes[19] = 80;
                sizes[20] = 64;
                sizes[21] = 48;
                sizes[22] = 32;
                sizes[23] = 16;
                sizes[24] = 0;
                sizes[25] = 16;
                sizes[26] = 32;
                sizes[27] = 48;
                sizes[28] = 64;
                sizes[29] = 80;
                sizes[30] = 96;
                sizes[31] = 112;

            }

            byte[] funcs__FuncBuffer = new byte[8192];
            bit = 0;
            mask = 0;
            funcs__FuncBuffer[0] = 0;

            // Each of the 32 levels gives 256 one-bit samples from a 10-bit accumulator that
            // carries over between levels. Value is added every step; when bit 512 was already
            // set, 768 is also added, which modulo 1024 subtracts 256. The output is bit 512 of
            // the result, so the share of ones follows Value / 256. Example: Value 128 from 0
            // gives 128, 256, 384, 512 (a 1), then 384, 512, 384, 512, so half the samples are
            // ones.
            for (l = 0; l < 32; l++)
            {
                Value = sizes[l];
                for (n = 0; n < 256; n++)
                {
                    if ((bit & 512) != 0) { mask = 768; } else { mask = 0; }
                    bit = (short)(((bit + Value + mask) & 1023));
                    if ((bit & 512) != 0)
                    {
                        funcs__FuncBuffer[(l * 256 + n)] = 1;
                    }
                    else
                    {
                        funcs__FuncBuffer[(l * 256 + n)] = 0;
                    }
                }
            }

              // Packs the 8192 samples into 1024 bytes: bit 0 of PGData[index] comes from samples
              // 0 to 1023, bit 1 from 1024 to 2047, and so on up to bit 7 from 7168 to 8191. Each
              // bit therefore carries four consecutive waveform levels; for example, bit 2 holds
              // levels 8 to 11.
              for (int index = 0; index < pgBufferLength; index++)
              {
                  frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] = funcs__FuncBuffer[index];
                  if (funcs__FuncBuffer[1024 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 2; }
                  if (funcs__FuncBuffer[2048 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 4; }
                  if (funcs__FuncBuffer[3072 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 8; }
                  if (funcs__FuncBuffer[4096 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 16; }
                  if (funcs__FuncBuffer[5120 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 32; }
                  if (funcs__FuncBuffer[6144 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 64; }
                  if (funcs__FuncBuffer[7168 + index] != 0)
                  { frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGData[index] |= 128; }
              }

              // Playback settings for the new pattern. PGStart 0 and PGEnd 1023 cover the whole
              // buffer.
              frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGLoopMode = 1;
              frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGStartMode = 3;
              frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGsampleInterval = 10;
              frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGStart = 0;
              frm1.HW.vars.DSOD[frmDSO.ActiveMSO].PGEnd = pgBufferLength - 1;
        }

        /// <summary>
        /// Writes "Ch 0" to "Ch 7" into this form's NameLA for the active unit, then fills the
        /// boxes from frm1.Setup.NameLA; the boxes' TextChanged handlers store their text there.
        /// </summary>
        private void btnResetLANames_Click(object sender, EventArgs e)
        {
            for (byte i = 0; i < 8; i++)
            {
                this.NameLA[frmDSO.ActiveMSO][i] = "Ch " + i.ToString();
            }
            this.tbLAName1.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][0];
            this.tbLAName2.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][1];
            this.tbLAName3.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][2];
            this.tbLAName4.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][3];
            this.tbLAName5.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][4];
            this.tbLAName6.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][5];
            this.tbLAName7.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][6];
            this.tbLAName8.Text = frm1.Setup.NameLA[frmDSO.ActiveMSO][7];
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }
				private void cbDataLog_CheckStateChanged(object sender, EventArgs e)
				{
					// Stores whether captures are saved to disk after each capture.
					if (cbDataLog.Checked == true)
					{
						frmDSO.Disp.DataLog = true;
					}
					else
					{
						frmDSO.Disp.DataLog = false;
					}
				}

				private void bDatalogCounterReset_Click(object sender, EventArgs e)
				{
					// Only the counter is reset; the prefix and folder stay as they are.
					frmDSO.Disp.DataLogCounter = 0;
				}

				private void cbAutoSave_CheckedChanged(object sender, EventArgs e)
				{
					
				}

				private void cbLoadMemoryFromDatalogFiles_CheckStateChanged(object sender, EventArgs e)
				{
					if (cbLoadMemoryFromDatalogFiles.Checked == true)
					{
						frmDSO.Disp.LoadMemoryFromDatalogFiles = true;
					}
					else
					{
						frmDSO.Disp.LoadMemoryFromDatalogFiles = false;
					}
				}

				private void bBrowse_MouseClick(object sender, MouseEventArgs e)
				{
					string folderLocation;
					// The old folder is the fallback, so cancelling the dialog keeps it. Setting
					// the text box also raises its TextChanged, which stores the same folder
					// again.
					folderLocation = frmDSO.Disp.DataLogFolderName;
					
					FolderBrowserDialog folderDlg = new FolderBrowserDialog();
					folderDlg.SelectedPath = frmDSO.Disp.DataLogFolderName;

					if (folderDlg.ShowDialog() == DialogResult.OK)
					{
						folderLocation = folderDlg.SelectedPath;
					}
					this.tbDataLogFolderName.Text = folderLocation;
					frmDSO.Disp.DataLogFolderName = folderLocation;

				}

				private void tbDataLogFileName_TextChanged(object sender, EventArgs e)
				{
						frmDSO.Disp.DataLogFileName = tbDataLogFileName.Text;
				}

				private void tbDataLogFileName_KeyPress(object sender, KeyPressEventArgs e)
				{
					char x = e.KeyChar;
					// Blocks typed characters above 'z', which covers '{', '|', '}', '~' and all
					// non-ASCII letters, and the listed punctuation, which includes both slashes
					// and ':'. Control keys such as backspace sort below 'z' and pass. Text
					// assigned in code skips this filter.
					char[] fobiddenChars = { '?', '[', ']', '/', '\\', '=', '+', '<', '>', ':', ';', '"', ',', '*'};
					
					if ((x > 'z') || (Array.IndexOf(fobiddenChars, x) >= 0))
					{
						e.Handled = true;
					}
				}

				private void tbDataLogFolderName_KeyPress(object sender, KeyPressEventArgs e)
				{
					char x = e.KeyChar;
					// Same filter as the file-name prefix, except that '\\' and ':' are allowed,
					// so drive-qualified Windows paths can be typed.
					char[] fobiddenChars = { '?', '[', ']', '/', '=', '+', '<', '>', ';', '"', ',', '*'};

					if ((x > 'z') || (Array.IndexOf(fobiddenChars, x) >= 0))
					{
						e.Handled = true;
					}
				}

				private void tbDataLogFolderName_TextChanged(object sender, EventArgs e)
				{
					frmDSO.Disp.DataLogFolderName = tbDataLogFolderName.Text;
				}

				private void cbKnobControl_CheckedChanged(object sender, EventArgs e)
				{
					// Checked stores 'K' and unchecked stores 'S', the two values Load tests for.
					if (cbKnobControl.Checked == true)
					{
						frmDSO.Disp.KnobControlStyle = 'K';
					}
					else
					{
						frmDSO.Disp.KnobControlStyle = 'S';
					}
				}

				private void cbMSOSelect_SelectedIndexChanged(object sender, EventArgs e)
				{
					// Only indices 0 to 7 change the unit, which also rules out -1 from a cleared
					// list. ActiveMSO is a static member of frmDSO, so every reader of it sees the
					// new unit. RefreshButtons then reloads colors, names and invert boxes for
					// that unit.
					if (cbMSOSelect.SelectedIndex >= 0 && cbMSOSelect.SelectedIndex < 8)
					{
						frmDSO.ActiveMSO = cbMSOSelect.SelectedIndex;
						RefreshButtons();
					}
					return;
				}

				private void cbMSOSelectLATab_SelectedIndexChanged(object sender, EventArgs e)
				{
					// Same effect as cbMSOSelect; the other combo's displayed selection is not
					// changed.
					if (cbMSOSelectLATab.SelectedIndex >= 0 && cbMSOSelectLATab.SelectedIndex < 8)
					{
						frmDSO.ActiveMSO = cbMSOSelectLATab.SelectedIndex;
						RefreshButtons();
					}
					return;

				}

				/// <summary>
				/// Flips one logic channel in the active unit's 1024 captured LogicData bytes and
				/// in its trigger word, then repaints. The expression keeps every other bit and
				/// puts the complement of the chosen bit in its place, which equals an XOR with the
				/// mask. Example: bit 2 gives mask 4, and 0b00000101 becomes 0b00000001.
				/// </summary>
				private void InvertLAData(byte bit)
				{
					byte mask = 0;
					mask = (byte)(1 << bit);

					for (int i = 0; i < 1024; i++)
					{
						this.frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData[i] = (byte)((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData[i] & ~mask) | ((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData[i] ^ mask) & mask));
					}

					string cl;

					// TrigLAWord is handled as a string of at least eight characters with channel
					// n at index n. A '1' there becomes '0' and a '0' becomes '1', and any other
					// character is left as it is. Example: bit 1 turns "X1XXXXX0" into "X0XXXXX0".
					if (this.frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord[bit] == '1')
					{
						cl = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord.Substring(0, bit);
						String temp = "0";
						cl += temp;
						// Bit 7 is the last character, so nothing follows it.
						if (bit < 7)
						{
							cl += frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord.Substring(bit + 1, 7 - bit);
						}
						frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord = cl;
					}
					else if (this.frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord[bit] == '0')
					{
						cl = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord.Substring(0, bit);
						String temp = "1";
						cl += temp;
						if (bit < 7)
						{
							cl += frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord.Substring(bit + 1, 7 - bit);
						}
						frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigLAWord = cl;
					}
					frm1.RefreshScreen();
				}

				/// <summary>
				/// This runs on every CheckedChanged, including when code assigns Checked, as Load
				/// and RefreshButtons do. The data is inverted only when the new state differs
				/// from the stored flag.
				/// </summary>
				private void Invert1_CheckedChanged(object sender, EventArgs e)
				{
					// Invert1 is channel 0; each handler below uses its box number minus one as
					// both the channel and the bit.
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][0] == Invert1.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][0] = Invert1.Checked;
					InvertLAData(0);
				}

				private void Invert2_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][1] == Invert2.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][1] = Invert2.Checked;
					InvertLAData(1);
				}

				private void Invert3_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][2] == Invert3.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][2] = Invert3.Checked;
					InvertLAData(2);
				}

				private void Invert4_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][3] == Invert4.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][3] = Invert4.Checked;
					InvertLAData(3);
				}

				private void Invert5_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][4] == Invert5.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][4] = Invert5.Checked;
					InvertLAData(4);
				}

				private void Invert6_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][5] == Invert6.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][5] = Invert6.Checked;
					InvertLAData(5);
				}

				private void Invert7_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][6] == Invert7.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][6] = Invert7.Checked;
					InvertLAData(6);
				}

				private void Invert8_CheckedChanged(object sender, EventArgs e)
				{
					if (frm1.Setup.InvertLA[frmDSO.ActiveMSO][7] == Invert8.Checked) { return; }
					frm1.Setup.InvertLA[frmDSO.ActiveMSO][7] = Invert8.Checked;
					InvertLAData(7);
				}


				private void cbPhaseTBTA_CheckedChanged(object sender, EventArgs e)
				{
					// Index 19 is the phase measurement between the T-B and T-A intervals named on
					// the box.
					frmDSO.Disp.Measurements[19] = this.cbPhaseTBTA.Checked;
					frm1.RefreshScreen();
				}

				private void label34_Click(object sender, EventArgs e)
				{

				}

				private void cbCurADeg_SelectedIndexChanged(object sender, EventArgs e)
				{
					// Inverse of the CurADegree switch in Load: index 3 stores 90. A cleared
					// selection (-1) reaches default and keeps the old angle.
					switch(cbCurADeg.SelectedIndex)
					{
						default:
							break;
						case 0:
							frmDSO.Disp.CurADegree = 30;
							break;

						case 1:
							frmDSO.Disp.CurADegree =45;
							break;

						case 2:
							frmDSO.Disp.CurADegree = 60;
							break;

						case 3:
							frmDSO.Disp.CurADegree =90;
							break;

						case 4:
							frmDSO.Disp.CurADegree = 120;
							break;

						case 5:
							frmDSO.Disp.CurADegree = 135;
							break;

						case 6:
							frmDSO.Disp.CurADegree =150;
							break;

						case 7:
							frmDSO.Disp.CurADegree = 180;
							break;

						case 8:
							frmDSO.Disp.CurADegree = 210;
							break;

						case 9:
							frmDSO.Disp.CurADegree = 225;
							break;

						case 10:
							frmDSO.Disp.CurADegree = 240;
							break;

						case 11:
							frmDSO.Disp.CurADegree = 270;
							break;

						case 12:
							frmDSO.Disp.CurADegree = 300;
							break;

						case 13:
							frmDSO.Disp.CurADegree = 315;
							break;

						case 14:
							frmDSO.Disp.CurADegree = 330;
							break;

						case 15:
							frmDSO.Disp.CurADegree = 360;
							break;
					}

					
					
					return;
				}
	}
}
