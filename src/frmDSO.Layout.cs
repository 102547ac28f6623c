/*
 * Builds the main window's toolbars, its two left columns of controls, the hidden FFT and TDR
 * strips and the unit selector, and wires each to its handler; Dispose releases them.
 */
namespace MSO1800
{
    partial class frmDSO
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the four cursor context menus, which were created with components as
                // their container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the main window's controls and hooks their events. The drawing area is left
        /// free: it starts right of gbTrigChan (the right edge of the two columns of controls) and
        /// below toolStrip1, or below the FFT / TDR strips placed at GoCap.Top in those modes.
        /// frmDSO_Resize is not hooked here; the constructor hooks it after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.btnFileOpen = new System.Windows.Forms.ToolStripButton();
            this.btnSaveFile = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.btnScreenCapture = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuDropDownSetup = new System.Windows.Forms.ToolStripButton();
            this.toolStripEditPG = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTimingDSO = new System.Windows.Forms.ToolStripButton();
            this.btnTimingLA = new System.Windows.Forms.ToolStripButton();
            this.btnTimingMSO = new System.Windows.Forms.ToolStripButton();
            this.btnFFT = new System.Windows.Forms.ToolStripButton();
            this.btnTDR = new System.Windows.Forms.ToolStripButton();
            this.btnXY = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnStatelist = new System.Windows.Forms.ToolStripButton();
            this.btnSPI = new System.Windows.Forms.ToolStripButton();
            this.btnI2C = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.copyDSODataToMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayDSOMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.copyLADataToMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayLAMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownMemoryBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAutoSetup = new System.Windows.Forms.ToolStripButton();
            this.btnCalibrateProbe = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDataLogMinus = new System.Windows.Forms.ToolStripButton();
            this.btnDataLogPlus = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.GoCap = new System.Windows.Forms.Button();
            this.btnAuto = new System.Windows.Forms.Button();
            this.btnNormal = new System.Windows.Forms.Button();
            this.btnSingle = new System.Windows.Forms.Button();
            this.tbTriggerStatus = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.toolStripProb1x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProb10x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProbe = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripCoupleAC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCoupleDC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCouple = new System.Windows.Forms.ToolStripDropDownButton();
            this.CH1DispOn = new System.Windows.Forms.ToolStripMenuItem();
            this.CH1DispOff = new System.Windows.Forms.ToolStripMenuItem();
            this.CH1Display = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.label3 = new System.Windows.Forms.Label();
            this.knobVDiv = new KnobControl.KnobControl();
            this.label1 = new System.Windows.Forms.Label();
            this.knobOffset = new KnobControl.KnobControl();
            this.btnCH1 = new System.Windows.Forms.Button();
            this.CH1 = new System.Windows.Forms.TabPage();
            this.toolStripProb1x2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProb10x2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProbe2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripCoupleAC2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCoupleDC2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCouple2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.CH2DispOn = new System.Windows.Forms.ToolStripMenuItem();
            this.CH2DispOff = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton6 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.label6 = new System.Windows.Forms.Label();
            this.knobVDiv2 = new KnobControl.KnobControl();
            this.label7 = new System.Windows.Forms.Label();
            this.knobOffset2 = new KnobControl.KnobControl();
            this.btnCH2 = new System.Windows.Forms.Button();
            this.CH2 = new System.Windows.Forms.TabPage();
            this.tabVertical = new System.Windows.Forms.TabControl();
            this.knobRate = new KnobControl.KnobControl();
            this.ZoomFit = new System.Windows.Forms.ToolStripMenuItem();
            this.Zoom1to1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Zoom1to2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Zoom1to5 = new System.Windows.Forms.ToolStripMenuItem();
            this.Zoom1to10 = new System.Windows.Forms.ToolStripMenuItem();
            this.ZoomControl = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.lbSampleRate = new System.Windows.Forms.Label();
            this.checkboxScrollmode = new System.Windows.Forms.CheckBox();
            this.gbHorizontal = new System.Windows.Forms.GroupBox();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.endToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripCurATime = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripsbTimeCurB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripsbVoltCurA = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripsbVoltCurB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.sbTimeCurA = new System.Windows.Forms.HScrollBar();
            this.label4 = new System.Windows.Forms.Label();
            this.sbTimeCurB = new System.Windows.Forms.HScrollBar();
            this.sbVoltCurA = new System.Windows.Forms.VScrollBar();
            this.sbVoltCurB = new System.Windows.Forms.VScrollBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPG_GO_STOP = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.cbUserCal = new System.Windows.Forms.ComboBox();
            this.bUpUser = new System.Windows.Forms.Button();
            this.bDownUser = new System.Windows.Forms.Button();
            this.lUser1 = new System.Windows.Forms.Label();
            this.lUser2 = new System.Windows.Forms.Label();
            this.bWriteEEPUser = new System.Windows.Forms.Button();
            this.TrigSourceDSO = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSourceDSO2 = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSourceLA = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSourceSPI = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSourceI2C = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSourceOR = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigSource = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TrigEdgeRising = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeFalling = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeRisingWGE = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeRisingWLT = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeFallingWGE = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeFallingWLT = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeFT = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeTF = new System.Windows.Forms.ToolStripMenuItem();
            this.TrigEdgeList = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.knobTriggerLevel = new KnobControl.KnobControl();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTrigDelay = new System.Windows.Forms.ComboBox();
            this.txtPulseWidthTitle = new System.Windows.Forms.Label();
            this.cbPulseWidth = new System.Windows.Forms.ComboBox();
            this.tbTrigWord = new System.Windows.Forms.TextBox();
            this.lLSB = new System.Windows.Forms.Label();
            this.labelSerialWord1 = new System.Windows.Forms.Label();
            this.tbSerialWd1 = new System.Windows.Forms.TextBox();
            this.labelSerialWord2 = new System.Windows.Forms.Label();
            this.tbSerialWd2 = new System.Windows.Forms.TextBox();
            this.labelSerialWord3 = new System.Windows.Forms.Label();
            this.tbSerialWd3 = new System.Windows.Forms.TextBox();
            this.labelSerialWord4 = new System.Windows.Forms.Label();
            this.tbSerialWd4 = new System.Windows.Forms.TextBox();
            this.cbSPIMode = new System.Windows.Forms.ComboBox();
            this.gbTrigChan = new System.Windows.Forms.GroupBox();
            this.labelCalCH1 = new System.Windows.Forms.Label();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.tbCalOffset_CH1 = new System.Windows.Forms.TextBox();
            this.btnCalVbit = new System.Windows.Forms.Button();
            this.tbCalVbit_CH1 = new System.Windows.Forms.TextBox();
            this.btnCalVbit10 = new System.Windows.Forms.Button();
            this.tbCalVbit10_CH1 = new System.Windows.Forms.TextBox();
            this.label_offset10_CH1 = new System.Windows.Forms.Label();
            this.tbCalOffset10_CH1 = new System.Windows.Forms.TextBox();
            this.CalOffsetBoth = new System.Windows.Forms.Button();
            this.tbCalData = new System.Windows.Forms.TextBox();
            this.btnCalibrateStop = new System.Windows.Forms.Button();
            this.labelCALSN = new System.Windows.Forms.Label();
            this.ebSerialNum = new System.Windows.Forms.TextBox();
            this.bReadEprom = new System.Windows.Forms.Button();
            this.bWriteEEP = new System.Windows.Forms.Button();
            this.bEraseEPP = new System.Windows.Forms.Button();
            this.bClearStatBoxes = new System.Windows.Forms.Button();
            this.labelCalCH2 = new System.Windows.Forms.Label();
            this.btnCalibrate_CH2 = new System.Windows.Forms.Button();
            this.tbCalOffset_CH2 = new System.Windows.Forms.TextBox();
            this.btnCalVbit_CH2 = new System.Windows.Forms.Button();
            this.tbCalVbit_CH2 = new System.Windows.Forms.TextBox();
            this.btnCalVbit10_CH2 = new System.Windows.Forms.Button();
            this.tbCalVbit10_CH2 = new System.Windows.Forms.TextBox();
            this.label_offset10_CH2 = new System.Windows.Forms.Label();
            this.tbCalOffset10_CH2 = new System.Windows.Forms.TextBox();
            this.btnCalibrate200 = new System.Windows.Forms.Button();
            this.tbCalData200 = new System.Windows.Forms.TextBox();
            this.btnCalVbit200 = new System.Windows.Forms.Button();
            this.tbCalVbit200msa_CH1 = new System.Windows.Forms.TextBox();
            this.FFTDispFFT = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispMemory = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispAvg = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispAVGminusMEM = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispMEMminusAVG = new System.Windows.Forms.ToolStripMenuItem();
            this.differenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripFFT = new System.Windows.Forms.ToolStripDropDownButton();
            this.storeFFTToMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storeAverageToMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.FFToolStripAvgOn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.FFTToolStripAVGreset = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTResetOff = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset10 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset20 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset50 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset100 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetAfterNCapturesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripFFT1Label = new System.Windows.Forms.ToolStripLabel();
            this.toolStripFFTWindow = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripFFTType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cbFFTVertscale = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripFFTSetup = new System.Windows.Forms.ToolStrip();
            this.FFTDispFFT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispMemory2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispAvg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispAVGminusMEM2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTDispMEMminusAVG2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.storeFFTToMemoryToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.storeAverageToMemoryToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.FFToolStripAvgOn2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.FFTToolStripAVGreset2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTResetOff2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset10_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset20_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset50_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.FFTReset100_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton5 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripFFTSetup2 = new System.Windows.Forms.ToolStrip();
            this.TDRstep = new System.Windows.Forms.ToolStripButton();
            this.TDRpulse = new System.Windows.Forms.ToolStripButton();
            this.VOP = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxVOP = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripTDR = new System.Windows.Forms.ToolStrip();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.vScrollBarLA = new System.Windows.Forms.VScrollBar();
            this.rdMSO0 = new System.Windows.Forms.RadioButton();
            this.rdMSO1 = new System.Windows.Forms.RadioButton();
            this.rdMSO2 = new System.Windows.Forms.RadioButton();
            this.rdMSO3 = new System.Windows.Forms.RadioButton();
            this.rdMSO4 = new System.Windows.Forms.RadioButton();
            this.rdMSO5 = new System.Windows.Forms.RadioButton();
            this.rdMSO6 = new System.Windows.Forms.RadioButton();
            this.rdMSO7 = new System.Windows.Forms.RadioButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolStrip1.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.CH1.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.CH2.SuspendLayout();
            this.tabVertical.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.gbHorizontal.SuspendLayout();
            this.contextMenuStripCurATime.SuspendLayout();
            this.contextMenuStripsbTimeCurB.SuspendLayout();
            this.contextMenuStripsbVoltCurA.SuspendLayout();
            this.contextMenuStripsbVoltCurB.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.gbTrigChan.SuspendLayout();
            this.toolStripFFTSetup.SuspendLayout();
            this.toolStripFFTSetup2.SuspendLayout();
            this.toolStripTDR.SuspendLayout();
            this.SuspendLayout();
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // btnFileOpen
            // 
            this.btnFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFileOpen.Name = "btnFileOpen";
            this.btnFileOpen.Text = "Open";
            this.btnFileOpen.Click += new System.EventHandler(this.btnFileOpen_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Text = "Save";
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Text = "Print";
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
            // 
            // btnScreenCapture
            // 
            this.btnScreenCapture.Image = global::MSO1800.Properties.Resources.Black_and_white_camera_icon;
            this.btnScreenCapture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.btnScreenCapture.Name = "btnScreenCapture";
            this.btnScreenCapture.Text = "Screen capture";
            this.btnScreenCapture.Click += new System.EventHandler(this.btnScreenCapture_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            // 
            // menuDropDownSetup
            // 
            this.menuDropDownSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuDropDownSetup.Name = "menuDropDownSetup";
            this.menuDropDownSetup.Text = "Setup";
            this.menuDropDownSetup.Click += new System.EventHandler(this.menuDropDownSetup_Click);
            // 
            // toolStripEditPG
            // 
            this.toolStripEditPG.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripEditPG.Name = "toolStripEditPG";
            this.toolStripEditPG.Text = "PG Edit";
            this.toolStripEditPG.Click += new System.EventHandler(this.toolStripEditPG_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Text = "Help";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btnTimingDSO
            // 
            this.btnTimingDSO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTimingDSO.Name = "btnTimingDSO";
            this.btnTimingDSO.Text = "DSO";
            this.btnTimingDSO.Click += new System.EventHandler(this.btnTimingDSO_Click);
            // 
            // btnTimingLA
            // 
            this.btnTimingLA.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTimingLA.Name = "btnTimingLA";
            this.btnTimingLA.Text = "LA";
            this.btnTimingLA.Click += new System.EventHandler(this.btnTimingLA_Click);
            // 
            // btnTimingMSO
            // 
            this.btnTimingMSO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTimingMSO.Name = "btnTimingMSO";
            this.btnTimingMSO.Text = "MSO";
            this.btnTimingMSO.Click += new System.EventHandler(this.btnTimingMSO_Click);
            // 
            // btnFFT
            // 
            this.btnFFT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFFT.Name = "btnFFT";
            this.btnFFT.Text = "FFT";
            this.btnFFT.Click += new System.EventHandler(this.btnFFT_Click);
            // 
            // btnTDR
            // 
            this.btnTDR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTDR.Name = "btnTDR";
            this.btnTDR.Text = "TDR";
            this.btnTDR.Click += new System.EventHandler(this.btnTDR_Click);
            // 
            // btnXY
            // 
            this.btnXY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnXY.Name = "btnXY";
            this.btnXY.Text = "XY";
            this.btnXY.Click += new System.EventHandler(this.btnXY_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // btnStatelist
            // 
            this.btnStatelist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnStatelist.Name = "btnStatelist";
            this.btnStatelist.Text = "State list";
            this.btnStatelist.Click += new System.EventHandler(this.btnStatelist_Click);
            // 
            // btnSPI
            // 
            this.btnSPI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSPI.Name = "btnSPI";
            this.btnSPI.Text = "SPI";
            this.btnSPI.Click += new System.EventHandler(this.btnSPI_Click);
            // 
            // btnI2C
            // 
            this.btnI2C.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnI2C.Name = "btnI2C";
            this.btnI2C.Text = "I2C";
            this.btnI2C.Click += new System.EventHandler(this.btnI2C_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // copyDSODataToMemoryToolStripMenuItem
            // 
            this.copyDSODataToMemoryToolStripMenuItem.Name = "copyDSODataToMemoryToolStripMenuItem";
            this.copyDSODataToMemoryToolStripMenuItem.Text = "Copy DSO data to memory";
            this.copyDSODataToMemoryToolStripMenuItem.Click += new System.EventHandler(this.copyDSODataToMemoryToolStripMenuItem_Click);
            // 
            // displayDSOMemoryToolStripMenuItem
            // 
            this.displayDSOMemoryToolStripMenuItem.Name = "displayDSOMemoryToolStripMenuItem";
            this.displayDSOMemoryToolStripMenuItem.Text = "Display DSO memory";
            this.displayDSOMemoryToolStripMenuItem.Click += new System.EventHandler(this.displayDSOMemoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // copyLADataToMemoryToolStripMenuItem
            // 
            this.copyLADataToMemoryToolStripMenuItem.Name = "copyLADataToMemoryToolStripMenuItem";
            this.copyLADataToMemoryToolStripMenuItem.Text = "Copy LA data to memory";
            this.copyLADataToMemoryToolStripMenuItem.Click += new System.EventHandler(this.copyLADataToMemoryToolStripMenuItem_Click);
            // 
            // displayLAMemoryToolStripMenuItem
            // 
            this.displayLAMemoryToolStripMenuItem.Name = "displayLAMemoryToolStripMenuItem";
            this.displayLAMemoryToolStripMenuItem.Text = "Display LA memory";
            this.displayLAMemoryToolStripMenuItem.Click += new System.EventHandler(this.displayLAMemoryToolStripMenuItem_Click);
            // 
            // toolStripDropDownMemoryBtn
            // 
            this.toolStripDropDownMemoryBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyDSODataToMemoryToolStripMenuItem,
            this.displayDSOMemoryToolStripMenuItem,
            this.toolStripSeparator6,
            this.copyLADataToMemoryToolStripMenuItem,
            this.displayLAMemoryToolStripMenuItem});
            this.toolStripDropDownMemoryBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownMemoryBtn.Name = "toolStripDropDownMemoryBtn";
            this.toolStripDropDownMemoryBtn.Text = "Memory";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // btnAutoSetup
            // 
            this.btnAutoSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAutoSetup.Name = "btnAutoSetup";
            this.btnAutoSetup.Text = "Auto setup";
            this.btnAutoSetup.Click += new System.EventHandler(this.btnAutoSetup_Click);
            // 
            // btnCalibrateProbe
            // 
            this.btnCalibrateProbe.Name = "btnCalibrateProbe";
            this.btnCalibrateProbe.Text = "Probe cal";
            this.btnCalibrateProbe.Click += new System.EventHandler(this.btnCalibrateProbe_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // btnDataLogMinus
            // 
            this.btnDataLogMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDataLogMinus.Name = "btnDataLogMinus";
            this.btnDataLogMinus.Text = "Log -";
            this.btnDataLogMinus.Click += new System.EventHandler(this.DataLogMinus_Click);
            // 
            // btnDataLogPlus
            // 
            this.btnDataLogPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDataLogPlus.Name = "btnDataLogPlus";
            this.btnDataLogPlus.Text = "Log +";
            this.btnDataLogPlus.Click += new System.EventHandler(this.DataLogPlus_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.btnFileOpen,
            this.btnSaveFile,
            this.printToolStripButton,
            this.btnScreenCapture,
            this.toolStripSeparator,
            this.menuDropDownSetup,
            this.toolStripEditPG,
            this.helpToolStripButton,
            this.toolStripSeparator1,
            this.btnTimingDSO,
            this.btnTimingLA,
            this.btnTimingMSO,
            this.btnFFT,
            this.btnTDR,
            this.btnXY,
            this.toolStripButton1,
            this.btnStatelist,
            this.btnSPI,
            this.btnI2C,
            this.toolStripSeparator7,
            this.toolStripDropDownMemoryBtn,
            this.toolStripSeparator8,
            this.btnAutoSetup,
            this.btnCalibrateProbe,
            this.toolStripSeparator9,
            this.btnDataLogMinus,
            this.btnDataLogPlus});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1016, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // GoCap
            // 
            this.GoCap.BackColor = System.Drawing.Color.Green;
            this.GoCap.Location = new System.Drawing.Point(3, 28);
            this.GoCap.Name = "GoCap";
            this.GoCap.Size = new System.Drawing.Size(190, 36);
            this.GoCap.TabIndex = 2;
            this.GoCap.Text = "GO";
            this.GoCap.UseVisualStyleBackColor = true;
            this.GoCap.Click += new System.EventHandler(this.GoCap_Click);
            // 
            // btnAuto
            // 
            this.btnAuto.Location = new System.Drawing.Point(3, 68);
            this.btnAuto.Name = "btnAuto";
            this.btnAuto.Size = new System.Drawing.Size(62, 24);
            this.btnAuto.TabIndex = 3;
            this.btnAuto.Text = "Auto";
            this.btnAuto.UseVisualStyleBackColor = true;
            this.btnAuto.Click += new System.EventHandler(this.btnAuto_Click);
            // 
            // btnNormal
            // 
            this.btnNormal.Location = new System.Drawing.Point(67, 68);
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new System.Drawing.Size(62, 24);
            this.btnNormal.TabIndex = 4;
            this.btnNormal.Text = "Normal";
            this.btnNormal.UseVisualStyleBackColor = true;
            this.btnNormal.Click += new System.EventHandler(this.btnNormal_Click);
            // 
            // btnSingle
            // 
            this.btnSingle.Location = new System.Drawing.Point(131, 68);
            this.btnSingle.Name = "btnSingle";
            this.btnSingle.Size = new System.Drawing.Size(62, 24);
            this.btnSingle.TabIndex = 5;
            this.btnSingle.Text = "Single";
            this.btnSingle.UseVisualStyleBackColor = true;
            this.btnSingle.Click += new System.EventHandler(this.btnSingle_Click);
            // 
            // tbTriggerStatus
            // 
            this.tbTriggerStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tbTriggerStatus.Location = new System.Drawing.Point(3, 96);
            this.tbTriggerStatus.Name = "tbTriggerStatus";
            this.tbTriggerStatus.Size = new System.Drawing.Size(190, 18);
            this.tbTriggerStatus.TabIndex = 6;
            this.tbTriggerStatus.Text = "";
            // 
            // Status
            // 
            this.Status.Location = new System.Drawing.Point(3, 116);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(190, 16);
            this.Status.TabIndex = 7;
            this.Status.Text = "Status";
            // 
            // toolStripProb1x
            // 
            this.toolStripProb1x.Name = "toolStripProb1x";
            this.toolStripProb1x.Text = "1X";
            this.toolStripProb1x.Click += new System.EventHandler(this.toolStripProb1x_Click);
            // 
            // toolStripProb10x
            // 
            this.toolStripProb10x.Name = "toolStripProb10x";
            this.toolStripProb10x.Text = "10X";
            this.toolStripProb10x.Click += new System.EventHandler(this.toolStripProb10x_Click);
            // 
            // toolStripProbe
            // 
            this.toolStripProbe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProb1x,
            this.toolStripProb10x});
            this.toolStripProbe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripProbe.Name = "toolStripProbe";
            this.toolStripProbe.Text = "1X";
            // 
            // toolStripCoupleAC
            // 
            this.toolStripCoupleAC.Name = "toolStripCoupleAC";
            this.toolStripCoupleAC.Text = "AC";
            this.toolStripCoupleAC.Click += new System.EventHandler(this.toolStripCoupleAC_Click);
            // 
            // toolStripCoupleDC
            // 
            this.toolStripCoupleDC.Name = "toolStripCoupleDC";
            this.toolStripCoupleDC.Text = "DC";
            this.toolStripCoupleDC.Click += new System.EventHandler(this.toolStripCoupleDC_Click);
            // 
            // toolStripCouple
            // 
            this.toolStripCouple.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCoupleAC,
            this.toolStripCoupleDC});
            this.toolStripCouple.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripCouple.Name = "toolStripCouple";
            this.toolStripCouple.Text = "AC";
            // 
            // CH1DispOn
            // 
            this.CH1DispOn.Name = "CH1DispOn";
            this.CH1DispOn.Text = "On";
            // 
            // CH1DispOff
            // 
            this.CH1DispOff.Name = "CH1DispOff";
            this.CH1DispOff.Text = "Off";
            // 
            // CH1Display
            // 
            this.CH1Display.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CH1DispOn,
            this.CH1DispOff});
            this.CH1Display.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CH1Display.Name = "CH1Display";
            this.CH1Display.Text = "Display";
            // 
            // toolStrip4
            // 
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProbe,
            this.toolStripCouple,
            this.CH1Display});
            this.toolStrip4.Location = new System.Drawing.Point(3, 3);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(176, 25);
            this.toolStrip4.TabIndex = 8;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 32);
            this.label3.Name = "label3";
            this.label3.TabIndex = 9;
            this.label3.Text = "V/div";
            // 
            // knobVDiv
            // 
            this.knobVDiv.Location = new System.Drawing.Point(3, 48);
            this.knobVDiv.Name = "knobVDiv";
            this.knobVDiv.Size = new System.Drawing.Size(85, 85);
            this.knobVDiv.TabIndex = 10;
            this.knobVDiv.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobVDiv_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(96, 32);
            this.label1.Name = "label1";
            this.label1.TabIndex = 11;
            this.label1.Text = "Offset";
            // 
            // knobOffset
            // 
            this.knobOffset.Location = new System.Drawing.Point(94, 48);
            this.knobOffset.Name = "knobOffset";
            this.knobOffset.Size = new System.Drawing.Size(85, 85);
            this.knobOffset.TabIndex = 12;
            this.knobOffset.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobOffset_ValueChanged);
            // 
            // btnCH1
            // 
            this.btnCH1.Location = new System.Drawing.Point(6, 140);
            this.btnCH1.Name = "btnCH1";
            this.btnCH1.Size = new System.Drawing.Size(80, 23);
            this.btnCH1.TabIndex = 13;
            this.btnCH1.Text = "CH1";
            this.btnCH1.UseVisualStyleBackColor = true;
            // 
            // CH1
            // 
            this.CH1.Controls.Add(this.btnCH1);
            this.CH1.Controls.Add(this.knobOffset);
            this.CH1.Controls.Add(this.label1);
            this.CH1.Controls.Add(this.knobVDiv);
            this.CH1.Controls.Add(this.label3);
            this.CH1.Controls.Add(this.toolStrip4);
            this.CH1.Location = new System.Drawing.Point(4, 22);
            this.CH1.Name = "CH1";
            this.CH1.Size = new System.Drawing.Size(182, 174);
            this.CH1.TabIndex = 14;
            this.CH1.Text = "CH1";
            this.CH1.UseVisualStyleBackColor = true;
            // 
            // toolStripProb1x2
            // 
            this.toolStripProb1x2.Name = "toolStripProb1x2";
            this.toolStripProb1x2.Text = "1X";
            this.toolStripProb1x2.Click += new System.EventHandler(this.toolStripProb1x2_Click);
            // 
            // toolStripProb10x2
            // 
            this.toolStripProb10x2.Name = "toolStripProb10x2";
            this.toolStripProb10x2.Text = "10X";
            this.toolStripProb10x2.Click += new System.EventHandler(this.toolStripProb10x2_Click);
            // 
            // toolStripProbe2
            // 
            this.toolStripProbe2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProb1x2,
            this.toolStripProb10x2});
            this.toolStripProbe2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripProbe2.Name = "toolStripProbe2";
            this.toolStripProbe2.Text = "1X";
            // 
            // toolStripCoupleAC2
            // 
            this.toolStripCoupleAC2.Name = "toolStripCoupleAC2";
            this.toolStripCoupleAC2.Text = "AC";
            this.toolStripCoupleAC2.Click += new System.EventHandler(this.toolStripCoupleAC2_Click);
            // 
            // toolStripCoupleDC2
            // 
            this.toolStripCoupleDC2.Name = "toolStripCoupleDC2";
            this.toolStripCoupleDC2.Text = "DC";
            this.toolStripCoupleDC2.Click += new System.EventHandler(this.toolStripCoupleDC2_Click);
            // 
            // toolStripCouple2
            // 
            this.toolStripCouple2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCoupleAC2,
            this.toolStripCoupleDC2});
            this.toolStripCouple2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripCouple2.Name = "toolStripCouple2";
            this.toolStripCouple2.Text = "AC";
            // 
            // CH2DispOn
            // 
            this.CH2DispOn.Name = "CH2DispOn";
            this.CH2DispOn.Text = "On";
            // 
            // CH2DispOff
            // 
            this.CH2DispOff.Name = "CH2DispOff";
            this.CH2DispOff.Text = "Off";
            // 
            // toolStripDropDownButton6
            // 
            this.toolStripDropDownButton6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CH2DispOn,
            this.CH2DispOff});
            this.toolStripDropDownButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton6.Name = "toolStripDropDownButton6";
            this.toolStripDropDownButton6.Text = "Display";
            // 
            // toolStrip5
            // 
            this.toolStrip5.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProbe2,
            this.toolStripCouple2,
            this.toolStripDropDownButton6});
            this.toolStrip5.Location = new System.Drawing.Point(3, 3);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(176, 25);
            this.toolStrip5.TabIndex = 15;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 32);
            this.label6.Name = "label6";
            this.label6.TabIndex = 16;
            this.label6.Text = "V/div";
            // 
            // knobVDiv2
            // 
            this.knobVDiv2.Location = new System.Drawing.Point(3, 48);
            this.knobVDiv2.Name = "knobVDiv2";
            this.knobVDiv2.Size = new System.Drawing.Size(85, 85);
            this.knobVDiv2.TabIndex = 17;
            this.knobVDiv2.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobVDiv2_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(96, 32);
            this.label7.Name = "label7";
            this.label7.TabIndex = 18;
            this.label7.Text = "Offset";
            // 
            // knobOffset2
            // 
            this.knobOffset2.Location = new System.Drawing.Point(94, 48);
            this.knobOffset2.Name = "knobOffset2";
            this.knobOffset2.Size = new System.Drawing.Size(85, 85);
            this.knobOffset2.TabIndex = 19;
            this.knobOffset2.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobOffset2_ValueChanged);
            // 
            // btnCH2
            // 
            this.btnCH2.Location = new System.Drawing.Point(6, 140);
            this.btnCH2.Name = "btnCH2";
            this.btnCH2.Size = new System.Drawing.Size(80, 23);
            this.btnCH2.TabIndex = 20;
            this.btnCH2.Text = "CH2";
            this.btnCH2.UseVisualStyleBackColor = true;
            // 
            // CH2
            // 
            this.CH2.Controls.Add(this.btnCH2);
            this.CH2.Controls.Add(this.knobOffset2);
            this.CH2.Controls.Add(this.label7);
            this.CH2.Controls.Add(this.knobVDiv2);
            this.CH2.Controls.Add(this.label6);
            this.CH2.Controls.Add(this.toolStrip5);
            this.CH2.Location = new System.Drawing.Point(4, 22);
            this.CH2.Name = "CH2";
            this.CH2.Size = new System.Drawing.Size(182, 174);
            this.CH2.TabIndex = 21;
            this.CH2.Text = "CH2";
            this.CH2.UseVisualStyleBackColor = true;
            // 
            // tabVertical
            // 
            this.tabVertical.Controls.Add(this.CH1);
            this.tabVertical.Controls.Add(this.CH2);
            this.tabVertical.Location = new System.Drawing.Point(3, 136);
            this.tabVertical.Name = "tabVertical";
            this.tabVertical.SelectedIndex = 0;
            this.tabVertical.Size = new System.Drawing.Size(190, 200);
            this.tabVertical.TabIndex = 22;
            // 
            // knobRate
            // 
            this.knobRate.Location = new System.Drawing.Point(6, 18);
            this.knobRate.Name = "knobRate";
            this.knobRate.Size = new System.Drawing.Size(85, 85);
            this.knobRate.TabIndex = 23;
            this.knobRate.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobRate_ValueChanged);
            // 
            // ZoomFit
            // 
            this.ZoomFit.Image = global::MSO1800.Properties.Resources.zoomfit;
            this.ZoomFit.Name = "ZoomFit";
            this.ZoomFit.Text = "Fit";
            this.ZoomFit.Click += new System.EventHandler(this.ZoomFit_Click);
            // 
            // Zoom1to1
            // 
            this.Zoom1to1.Image = global::MSO1800.Properties.Resources.zoom100;
            this.Zoom1to1.Name = "Zoom1to1";
            this.Zoom1to1.Text = "1:1";
            this.Zoom1to1.Click += new System.EventHandler(this.Zoom1to1_Click);
            // 
            // Zoom1to2
            // 
            this.Zoom1to2.Image = global::MSO1800.Properties.Resources.zoom200;
            this.Zoom1to2.Name = "Zoom1to2";
            this.Zoom1to2.Text = "1:2";
            this.Zoom1to2.Click += new System.EventHandler(this.Zoom1to2_Click);
            // 
            // Zoom1to5
            // 
            this.Zoom1to5.Image = global::MSO1800.Properties.Resources.zoom500;
            this.Zoom1to5.Name = "Zoom1to5";
            this.Zoom1to5.Text = "1:5";
            this.Zoom1to5.Click += new System.EventHandler(this.Zoom1to5_Click);
            // 
            // Zoom1to10
            // 
            this.Zoom1to10.Image = global::MSO1800.Properties.Resources.zoom1000;
            this.Zoom1to10.Name = "Zoom1to10";
            this.Zoom1to10.Text = "1:10";
            this.Zoom1to10.Click += new System.EventHandler(this.Zoom1to10_Click);
            // 
            // ZoomControl
            // 
            this.ZoomControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomFit,
            this.Zoom1to1,
            this.Zoom1to2,
            this.Zoom1to5,
            this.Zoom1to10});
            this.ZoomControl.Name = "ZoomControl";
            this.ZoomControl.Text = "Zoom";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomControl});
            this.toolStrip2.Location = new System.Drawing.Point(96, 18);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(88, 25);
            this.toolStrip2.TabIndex = 24;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // lbSampleRate
            // 
            this.lbSampleRate.Location = new System.Drawing.Point(96, 50);
            this.lbSampleRate.Name = "lbSampleRate";
            this.lbSampleRate.Size = new System.Drawing.Size(90, 30);
            this.lbSampleRate.TabIndex = 25;
            this.lbSampleRate.Text = "";
            // 
            // checkboxScrollmode
            // 
            this.checkboxScrollmode.AutoSize = true;
            this.checkboxScrollmode.Location = new System.Drawing.Point(96, 84);
            this.checkboxScrollmode.Name = "checkboxScrollmode";
            this.checkboxScrollmode.Size = new System.Drawing.Size(90, 17);
            this.checkboxScrollmode.TabIndex = 26;
            this.checkboxScrollmode.Text = "Scroll mode";
            this.checkboxScrollmode.CheckedChanged += new System.EventHandler(this.checkboxScrollmode_CheckedChanged);
            // 
            // gbHorizontal
            // 
            this.gbHorizontal.Controls.Add(this.checkboxScrollmode);
            this.gbHorizontal.Controls.Add(this.lbSampleRate);
            this.gbHorizontal.Controls.Add(this.toolStrip2);
            this.gbHorizontal.Controls.Add(this.knobRate);
            this.gbHorizontal.Location = new System.Drawing.Point(3, 340);
            this.gbHorizontal.Name = "gbHorizontal";
            this.gbHorizontal.Size = new System.Drawing.Size(190, 110);
            this.gbHorizontal.TabIndex = 27;
            this.gbHorizontal.TabStop = false;
            this.gbHorizontal.Text = "Horizontal";
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Text = "Start";
            // 
            // endToolStripMenuItem
            // 
            this.endToolStripMenuItem.Name = "endToolStripMenuItem";
            this.endToolStripMenuItem.Text = "End";
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Text = "Window";
            // 
            // contextMenuStripCurATime
            // 
            this.contextMenuStripCurATime.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.endToolStripMenuItem,
            this.windowToolStripMenuItem});
            this.contextMenuStripCurATime.Name = "contextMenuStripCurATime";
            this.contextMenuStripCurATime.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripCurATime_ItemClicked);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Start";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "End";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "Window";
            // 
            // contextMenuStripsbTimeCurB
            // 
            this.contextMenuStripsbTimeCurB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStripsbTimeCurB.Name = "contextMenuStripsbTimeCurB";
            this.contextMenuStripsbTimeCurB.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripsbTimeCurB_ItemClicked);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "Top";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "Bottom";
            // 
            // contextMenuStripsbVoltCurA
            // 
            this.contextMenuStripsbVoltCurA.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem6});
            this.contextMenuStripsbVoltCurA.Name = "contextMenuStripsbVoltCurA";
            this.contextMenuStripsbVoltCurA.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripsbVoltCurA_ItemClicked);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "Top";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "Bottom";
            // 
            // contextMenuStripsbVoltCurB
            // 
            this.contextMenuStripsbVoltCurB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem7});
            this.contextMenuStripsbVoltCurB.Name = "contextMenuStripsbVoltCurB";
            this.contextMenuStripsbVoltCurB.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripsbVoltCurB_ItemClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.TabIndex = 28;
            this.label2.Text = "A";
            // 
            // sbTimeCurA
            // 
            this.sbTimeCurA.ContextMenuStrip = this.contextMenuStripCurATime;
            this.sbTimeCurA.Location = new System.Drawing.Point(22, 20);
            this.sbTimeCurA.Name = "sbTimeCurA";
            this.sbTimeCurA.Size = new System.Drawing.Size(120, 17);
            this.sbTimeCurA.TabIndex = 29;
            this.sbTimeCurA.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbTimeCurA_Scroll);
            this.sbTimeCurA.ContextMenuStripChanged += new System.EventHandler(this.sbTimeCurA_ContextMenuStripChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 46);
            this.label4.Name = "label4";
            this.label4.TabIndex = 30;
            this.label4.Text = "B";
            // 
            // sbTimeCurB
            // 
            this.sbTimeCurB.ContextMenuStrip = this.contextMenuStripsbTimeCurB;
            this.sbTimeCurB.Location = new System.Drawing.Point(22, 44);
            this.sbTimeCurB.Name = "sbTimeCurB";
            this.sbTimeCurB.Size = new System.Drawing.Size(120, 17);
            this.sbTimeCurB.TabIndex = 31;
            this.sbTimeCurB.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbTimeCurB_Scroll);
            // 
            // sbVoltCurA
            // 
            this.sbVoltCurA.ContextMenuStrip = this.contextMenuStripsbVoltCurA;
            this.sbVoltCurA.Location = new System.Drawing.Point(148, 14);
            this.sbVoltCurA.Name = "sbVoltCurA";
            this.sbVoltCurA.Size = new System.Drawing.Size(17, 66);
            this.sbVoltCurA.TabIndex = 32;
            this.sbVoltCurA.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbVoltCurA_Scroll);
            // 
            // sbVoltCurB
            // 
            this.sbVoltCurB.ContextMenuStrip = this.contextMenuStripsbVoltCurB;
            this.sbVoltCurB.Location = new System.Drawing.Point(168, 14);
            this.sbVoltCurB.Name = "sbVoltCurB";
            this.sbVoltCurB.Size = new System.Drawing.Size(17, 66);
            this.sbVoltCurB.TabIndex = 33;
            this.sbVoltCurB.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbVoltCurB_Scroll);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sbVoltCurB);
            this.groupBox1.Controls.Add(this.sbVoltCurA);
            this.groupBox1.Controls.Add(this.sbTimeCurB);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.sbTimeCurA);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(3, 454);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 86);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cursors";
            // 
            // btnPG_GO_STOP
            // 
            this.btnPG_GO_STOP.BackColor = System.Drawing.Color.Green;
            this.btnPG_GO_STOP.Location = new System.Drawing.Point(3, 544);
            this.btnPG_GO_STOP.Name = "btnPG_GO_STOP";
            this.btnPG_GO_STOP.Size = new System.Drawing.Size(190, 28);
            this.btnPG_GO_STOP.TabIndex = 35;
            this.btnPG_GO_STOP.Text = "PG GO";
            this.btnPG_GO_STOP.UseVisualStyleBackColor = true;
            this.btnPG_GO_STOP.Click += new System.EventHandler(this.btnPG_GO_STOP_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 580);
            this.label8.Name = "label8";
            this.label8.TabIndex = 36;
            this.label8.Text = "User offset";
            // 
            // cbUserCal
            // 
            this.cbUserCal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUserCal.Location = new System.Drawing.Point(80, 576);
            this.cbUserCal.Name = "cbUserCal";
            this.cbUserCal.Size = new System.Drawing.Size(113, 21);
            this.cbUserCal.TabIndex = 37;
            // 
            // bUpUser
            // 
            this.bUpUser.Location = new System.Drawing.Point(3, 600);
            this.bUpUser.Name = "bUpUser";
            this.bUpUser.Size = new System.Drawing.Size(60, 23);
            this.bUpUser.TabIndex = 38;
            this.bUpUser.Text = "Up";
            this.bUpUser.UseVisualStyleBackColor = true;
            // 
            // bDownUser
            // 
            this.bDownUser.Location = new System.Drawing.Point(66, 600);
            this.bDownUser.Name = "bDownUser";
            this.bDownUser.Size = new System.Drawing.Size(60, 23);
            this.bDownUser.TabIndex = 39;
            this.bDownUser.Text = "Down";
            this.bDownUser.UseVisualStyleBackColor = true;
            // 
            // lUser1
            // 
            this.lUser1.AutoSize = true;
            this.lUser1.Location = new System.Drawing.Point(130, 605);
            this.lUser1.Name = "lUser1";
            this.lUser1.TabIndex = 40;
            this.lUser1.Text = "CH1";
            // 
            // lUser2
            // 
            this.lUser2.AutoSize = true;
            this.lUser2.Location = new System.Drawing.Point(162, 605);
            this.lUser2.Name = "lUser2";
            this.lUser2.TabIndex = 41;
            this.lUser2.Text = "CH2";
            // 
            // bWriteEEPUser
            // 
            this.bWriteEEPUser.Location = new System.Drawing.Point(3, 626);
            this.bWriteEEPUser.Name = "bWriteEEPUser";
            this.bWriteEEPUser.Size = new System.Drawing.Size(190, 23);
            this.bWriteEEPUser.TabIndex = 42;
            this.bWriteEEPUser.Text = "Write user offset";
            this.bWriteEEPUser.UseVisualStyleBackColor = true;
            // 
            // TrigSourceDSO
            // 
            this.TrigSourceDSO.Name = "TrigSourceDSO";
            this.TrigSourceDSO.Text = "DSO";
            this.TrigSourceDSO.Click += new System.EventHandler(this.TrigSourceDSO_Click);
            // 
            // TrigSourceDSO2
            // 
            this.TrigSourceDSO2.Name = "TrigSourceDSO2";
            this.TrigSourceDSO2.Text = "DSO (A2)";
            this.TrigSourceDSO2.Click += new System.EventHandler(this.TrigSourceDSO2_Click);
            // 
            // TrigSourceLA
            // 
            this.TrigSourceLA.Name = "TrigSourceLA";
            this.TrigSourceLA.Text = "LA";
            this.TrigSourceLA.Click += new System.EventHandler(this.TrigSourceLA_Click);
            // 
            // TrigSourceSPI
            // 
            this.TrigSourceSPI.Name = "TrigSourceSPI";
            this.TrigSourceSPI.Text = "SPI";
            this.TrigSourceSPI.Click += new System.EventHandler(this.TrigSourceSPI_Click);
            // 
            // TrigSourceI2C
            // 
            this.TrigSourceI2C.Name = "TrigSourceI2C";
            this.TrigSourceI2C.Text = "I2C";
            this.TrigSourceI2C.Click += new System.EventHandler(this.TrigSourceI2C_Click);
            // 
            // TrigSourceOR
            // 
            this.TrigSourceOR.Name = "TrigSourceOR";
            this.TrigSourceOR.Text = "A1 or A2";
            this.TrigSourceOR.Click += new System.EventHandler(this.TrigSourceOR_Click);
            // 
            // TrigSource
            // 
            this.TrigSource.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TrigSourceDSO,
            this.TrigSourceDSO2,
            this.TrigSourceLA,
            this.TrigSourceSPI,
            this.TrigSourceI2C,
            this.TrigSourceOR});
            this.TrigSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TrigSource.Name = "TrigSource";
            this.TrigSource.Text = "DSO";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // TrigEdgeRising
            // 
            this.TrigEdgeRising.Image = global::MSO1800.Properties.Resources.R_EDGE;
            this.TrigEdgeRising.Name = "TrigEdgeRising";
            this.TrigEdgeRising.Text = "Rising edge";
            this.TrigEdgeRising.Click += new System.EventHandler(this.TrigEdgeRising_Click);
            // 
            // TrigEdgeFalling
            // 
            this.TrigEdgeFalling.Image = global::MSO1800.Properties.Resources.F_EDGE;
            this.TrigEdgeFalling.Name = "TrigEdgeFalling";
            this.TrigEdgeFalling.Text = "Falling edge";
            this.TrigEdgeFalling.Click += new System.EventHandler(this.TrigEdgeFalling_Click);
            // 
            // TrigEdgeRisingWGE
            // 
            this.TrigEdgeRisingWGE.Image = global::MSO1800.Properties.Resources.btnWGE;
            this.TrigEdgeRisingWGE.Name = "TrigEdgeRisingWGE";
            this.TrigEdgeRisingWGE.Text = "Rising, width >=";
            this.TrigEdgeRisingWGE.Click += new System.EventHandler(this.TrigEdgeRisingWGE_Click);
            // 
            // TrigEdgeRisingWLT
            // 
            this.TrigEdgeRisingWLT.Image = global::MSO1800.Properties.Resources.btnWLT;
            this.TrigEdgeRisingWLT.Name = "TrigEdgeRisingWLT";
            this.TrigEdgeRisingWLT.Text = "Rising, width <";
            this.TrigEdgeRisingWLT.Click += new System.EventHandler(this.TrigEdgeRisingWLT_Click);
            // 
            // TrigEdgeFallingWGE
            // 
            this.TrigEdgeFallingWGE.Image = global::MSO1800.Properties.Resources.btnWGEneg;
            this.TrigEdgeFallingWGE.Name = "TrigEdgeFallingWGE";
            this.TrigEdgeFallingWGE.Text = "Falling, width >=";
            this.TrigEdgeFallingWGE.Click += new System.EventHandler(this.TrigEdgeFallingWGE_Click);
            // 
            // TrigEdgeFallingWLT
            // 
            this.TrigEdgeFallingWLT.Image = global::MSO1800.Properties.Resources.btnWLTneg;
            this.TrigEdgeFallingWLT.Name = "TrigEdgeFallingWLT";
            this.TrigEdgeFallingWLT.Text = "Falling, width <";
            this.TrigEdgeFallingWLT.Click += new System.EventHandler(this.TrigEdgeFallingWLT_Click);
            // 
            // TrigEdgeFT
            // 
            this.TrigEdgeFT.Image = global::MSO1800.Properties.Resources.btnFT;
            this.TrigEdgeFT.Name = "TrigEdgeFT";
            this.TrigEdgeFT.Text = "False to true";
            this.TrigEdgeFT.Click += new System.EventHandler(this.TrigEdgeFT_Click);
            // 
            // TrigEdgeTF
            // 
            this.TrigEdgeTF.Image = global::MSO1800.Properties.Resources.btnTF;
            this.TrigEdgeTF.Name = "TrigEdgeTF";
            this.TrigEdgeTF.Text = "True to false";
            this.TrigEdgeTF.Click += new System.EventHandler(this.TrigEdgeTF_Click);
            // 
            // TrigEdgeList
            // 
            this.TrigEdgeList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TrigEdgeRising,
            this.TrigEdgeFalling,
            this.TrigEdgeRisingWGE,
            this.TrigEdgeRisingWLT,
            this.TrigEdgeFallingWGE,
            this.TrigEdgeFallingWLT,
            this.TrigEdgeFT,
            this.TrigEdgeTF});
            this.TrigEdgeList.Name = "TrigEdgeList";
            this.TrigEdgeList.Text = "Edge";
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TrigSource,
            this.toolStripSeparator2,
            this.TrigEdgeList});
            this.toolStrip3.Location = new System.Drawing.Point(3, 16);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(194, 25);
            this.toolStrip3.TabIndex = 43;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // knobTriggerLevel
            // 
            this.knobTriggerLevel.Location = new System.Drawing.Point(6, 44);
            this.knobTriggerLevel.Name = "knobTriggerLevel";
            this.knobTriggerLevel.Size = new System.Drawing.Size(85, 85);
            this.knobTriggerLevel.TabIndex = 44;
            this.knobTriggerLevel.ValueChanged += new KnobControl.ValueChangedEventHandler(this.knobTriggerLevel_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(96, 44);
            this.label5.Name = "label5";
            this.label5.TabIndex = 45;
            this.label5.Text = "Trigger delay";
            // 
            // cbTrigDelay
            // 
            this.cbTrigDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrigDelay.Location = new System.Drawing.Point(96, 60);
            this.cbTrigDelay.Name = "cbTrigDelay";
            this.cbTrigDelay.Size = new System.Drawing.Size(98, 21);
            this.cbTrigDelay.TabIndex = 46;
            this.cbTrigDelay.SelectedIndexChanged += new System.EventHandler(this.cbTrigDelay_SelectedIndexChanged);
            this.cbTrigDelay.SelectionChangeCommitted += new System.EventHandler(this.cbTrigDelay_SelectionChangeCommitted);
            // 
            // txtPulseWidthTitle
            // 
            this.txtPulseWidthTitle.AutoSize = true;
            this.txtPulseWidthTitle.Location = new System.Drawing.Point(96, 88);
            this.txtPulseWidthTitle.Name = "txtPulseWidthTitle";
            this.txtPulseWidthTitle.TabIndex = 47;
            this.txtPulseWidthTitle.Text = "Pulse width";
            // 
            // cbPulseWidth
            // 
            this.cbPulseWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPulseWidth.Location = new System.Drawing.Point(96, 104);
            this.cbPulseWidth.Name = "cbPulseWidth";
            this.cbPulseWidth.Size = new System.Drawing.Size(98, 21);
            this.cbPulseWidth.TabIndex = 48;
            this.cbPulseWidth.SelectedIndexChanged += new System.EventHandler(this.cbPulseWidth_SelectedIndexChanged);
            // 
            // tbTrigWord
            // 
            this.tbTrigWord.Location = new System.Drawing.Point(54, 136);
            this.tbTrigWord.Name = "tbTrigWord";
            this.tbTrigWord.Size = new System.Drawing.Size(80, 20);
            this.tbTrigWord.TabIndex = 49;
            this.tbTrigWord.TextChanged += new System.EventHandler(this.tbTrigWord_TextChanged);
            this.tbTrigWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTrigWord_KeyPress);
            // 
            // lLSB
            // 
            this.lLSB.AutoSize = true;
            this.lLSB.Location = new System.Drawing.Point(138, 139);
            this.lLSB.Name = "lLSB";
            this.lLSB.TabIndex = 50;
            this.lLSB.Text = "LSB";
            // 
            // labelSerialWord1
            // 
            this.labelSerialWord1.AutoSize = true;
            this.labelSerialWord1.Location = new System.Drawing.Point(6, 139);
            this.labelSerialWord1.Name = "labelSerialWord1";
            this.labelSerialWord1.TabIndex = 51;
            this.labelSerialWord1.Text = "Word 1";
            // 
            // tbSerialWd1
            // 
            this.tbSerialWd1.Location = new System.Drawing.Point(54, 136);
            this.tbSerialWd1.Name = "tbSerialWd1";
            this.tbSerialWd1.Size = new System.Drawing.Size(80, 20);
            this.tbSerialWd1.TabIndex = 52;
            this.tbSerialWd1.TextChanged += new System.EventHandler(this.tbSerialWd1_TextChanged);
            this.tbSerialWd1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialWd1_KeyPress);
            // 
            // labelSerialWord2
            // 
            this.labelSerialWord2.AutoSize = true;
            this.labelSerialWord2.Location = new System.Drawing.Point(6, 163);
            this.labelSerialWord2.Name = "labelSerialWord2";
            this.labelSerialWord2.TabIndex = 53;
            this.labelSerialWord2.Text = "Word 2";
            // 
            // tbSerialWd2
            // 
            this.tbSerialWd2.Location = new System.Drawing.Point(54, 160);
            this.tbSerialWd2.Name = "tbSerialWd2";
            this.tbSerialWd2.Size = new System.Drawing.Size(80, 20);
            this.tbSerialWd2.TabIndex = 54;
            this.tbSerialWd2.TextChanged += new System.EventHandler(this.tbSerialWd2_TextChanged);
            this.tbSerialWd2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialWd2_KeyPress);
            // 
            // labelSerialWord3
            // 
            this.labelSerialWord3.AutoSize = true;
            this.labelSerialWord3.Location = new System.Drawing.Point(6, 187);
            this.labelSerialWord3.Name = "labelSerialWord3";
            this.labelSerialWord3.TabIndex = 55;
            this.labelSerialWord3.Text = "Word 3";
            // 
            // tbSerialWd3
            // 
            this.tbSerialWd3.Location = new System.Drawing.Point(54, 184);
            this.tbSerialWd3.Name = "tbSerialWd3";
            this.tbSerialWd3.Size = new System.Drawing.Size(80, 20);
            this.tbSerialWd3.TabIndex = 56;
            this.tbSerialWd3.TextChanged += new System.EventHandler(this.tbSerialWd3_TextChanged);
            this.tbSerialWd3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialWd3_KeyPress);
            // 
            // labelSerialWord4
            // 
            this.labelSerialWord4.AutoSize = true;
            this.labelSerialWord4.Location = new System.Drawing.Point(6, 211);
            this.labelSerialWord4.Name = "labelSerialWord4";
            this.labelSerialWord4.TabIndex = 57;
            this.labelSerialWord4.Text = "Word 4";
            // 
            // tbSerialWd4
            // 
            this.tbSerialWd4.Location = new System.Drawing.Point(54, 208);
            this.tbSerialWd4.Name = "tbSerialWd4";
            this.tbSerialWd4.Size = new System.Drawing.Size(80, 20);
            this.tbSerialWd4.TabIndex = 58;
            this.tbSerialWd4.TextChanged += new System.EventHandler(this.tbSerialWd4_TextChanged);
            this.tbSerialWd4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialWd4_KeyPress);
            // 
            // cbSPIMode
            // 
            this.cbSPIMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSPIMode.Items.AddRange(new object[] {
            "Mode 0",
            "Mode 1",
            "Mode 2",
            "Mode 3"});
            this.cbSPIMode.Location = new System.Drawing.Point(54, 232);
            this.cbSPIMode.Name = "cbSPIMode";
            this.cbSPIMode.Size = new System.Drawing.Size(80, 21);
            this.cbSPIMode.TabIndex = 59;
            this.cbSPIMode.SelectedIndexChanged += new System.EventHandler(this.cbSPIMode_SelectedIndexChanged);
            // 
            // gbTrigChan
            // 
            this.gbTrigChan.Controls.Add(this.cbSPIMode);
            this.gbTrigChan.Controls.Add(this.tbSerialWd4);
            this.gbTrigChan.Controls.Add(this.tbSerialWd3);
            this.gbTrigChan.Controls.Add(this.tbSerialWd2);
            this.gbTrigChan.Controls.Add(this.tbSerialWd1);
            this.gbTrigChan.Controls.Add(this.labelSerialWord4);
            this.gbTrigChan.Controls.Add(this.labelSerialWord3);
            this.gbTrigChan.Controls.Add(this.labelSerialWord2);
            this.gbTrigChan.Controls.Add(this.labelSerialWord1);
            this.gbTrigChan.Controls.Add(this.lLSB);
            this.gbTrigChan.Controls.Add(this.tbTrigWord);
            this.gbTrigChan.Controls.Add(this.cbPulseWidth);
            this.gbTrigChan.Controls.Add(this.txtPulseWidthTitle);
            this.gbTrigChan.Controls.Add(this.cbTrigDelay);
            this.gbTrigChan.Controls.Add(this.label5);
            this.gbTrigChan.Controls.Add(this.knobTriggerLevel);
            this.gbTrigChan.Controls.Add(this.toolStrip3);
            this.gbTrigChan.Location = new System.Drawing.Point(197, 28);
            this.gbTrigChan.Name = "gbTrigChan";
            this.gbTrigChan.Size = new System.Drawing.Size(200, 262);
            this.gbTrigChan.TabIndex = 60;
            this.gbTrigChan.TabStop = false;
            this.gbTrigChan.Text = "Trigger";
            // 
            // labelCalCH1
            // 
            this.labelCalCH1.AutoSize = true;
            this.labelCalCH1.Location = new System.Drawing.Point(200, 298);
            this.labelCalCH1.Name = "labelCalCH1";
            this.labelCalCH1.TabIndex = 61;
            this.labelCalCH1.Text = "CH1";
            // 
            // btnCalibrate
            // 
            this.btnCalibrate.Location = new System.Drawing.Point(197, 318);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Size = new System.Drawing.Size(95, 22);
            this.btnCalibrate.TabIndex = 62;
            this.btnCalibrate.Text = "Offset";
            this.btnCalibrate.UseVisualStyleBackColor = true;
            this.btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            // 
            // tbCalOffset_CH1
            // 
            this.tbCalOffset_CH1.Location = new System.Drawing.Point(295, 319);
            this.tbCalOffset_CH1.Name = "tbCalOffset_CH1";
            this.tbCalOffset_CH1.Size = new System.Drawing.Size(102, 20);
            this.tbCalOffset_CH1.TabIndex = 63;
            // 
            // btnCalVbit
            // 
            this.btnCalVbit.Location = new System.Drawing.Point(197, 342);
            this.btnCalVbit.Name = "btnCalVbit";
            this.btnCalVbit.Size = new System.Drawing.Size(95, 22);
            this.btnCalVbit.TabIndex = 64;
            this.btnCalVbit.Text = "V/bit";
            this.btnCalVbit.UseVisualStyleBackColor = true;
            this.btnCalVbit.Click += new System.EventHandler(this.btnCalVbit_Click);
            // 
            // tbCalVbit_CH1
            // 
            this.tbCalVbit_CH1.Location = new System.Drawing.Point(295, 343);
            this.tbCalVbit_CH1.Name = "tbCalVbit_CH1";
            this.tbCalVbit_CH1.Size = new System.Drawing.Size(102, 20);
            this.tbCalVbit_CH1.TabIndex = 65;
            // 
            // btnCalVbit10
            // 
            this.btnCalVbit10.Location = new System.Drawing.Point(197, 366);
            this.btnCalVbit10.Name = "btnCalVbit10";
            this.btnCalVbit10.Size = new System.Drawing.Size(95, 22);
            this.btnCalVbit10.TabIndex = 66;
            this.btnCalVbit10.Text = "V/bit 10x";
            this.btnCalVbit10.UseVisualStyleBackColor = true;
            this.btnCalVbit10.Click += new System.EventHandler(this.btnCalVbit10_Click);
            // 
            // tbCalVbit10_CH1
            // 
            this.tbCalVbit10_CH1.Location = new System.Drawing.Point(295, 367);
            this.tbCalVbit10_CH1.Name = "tbCalVbit10_CH1";
            this.tbCalVbit10_CH1.Size = new System.Drawing.Size(102, 20);
            this.tbCalVbit10_CH1.TabIndex = 67;
            // 
            // label_offset10_CH1
            // 
            this.label_offset10_CH1.AutoSize = true;
            this.label_offset10_CH1.Location = new System.Drawing.Point(200, 394);
            this.label_offset10_CH1.Name = "label_offset10_CH1";
            this.label_offset10_CH1.TabIndex = 68;
            this.label_offset10_CH1.Text = "Offset 10x";
            // 
            // tbCalOffset10_CH1
            // 
            this.tbCalOffset10_CH1.Location = new System.Drawing.Point(295, 391);
            this.tbCalOffset10_CH1.Name = "tbCalOffset10_CH1";
            this.tbCalOffset10_CH1.Size = new System.Drawing.Size(102, 20);
            this.tbCalOffset10_CH1.TabIndex = 69;
            // 
            // CalOffsetBoth
            // 
            this.CalOffsetBoth.Location = new System.Drawing.Point(197, 414);
            this.CalOffsetBoth.Name = "CalOffsetBoth";
            this.CalOffsetBoth.Size = new System.Drawing.Size(95, 22);
            this.CalOffsetBoth.TabIndex = 70;
            this.CalOffsetBoth.Text = "Offset both";
            this.CalOffsetBoth.UseVisualStyleBackColor = true;
            this.CalOffsetBoth.Click += new System.EventHandler(this.CalOffsetBoth_Click);
            // 
            // tbCalData
            // 
            this.tbCalData.Location = new System.Drawing.Point(295, 415);
            this.tbCalData.Name = "tbCalData";
            this.tbCalData.Size = new System.Drawing.Size(102, 20);
            this.tbCalData.TabIndex = 71;
            // 
            // btnCalibrateStop
            // 
            this.btnCalibrateStop.Location = new System.Drawing.Point(197, 438);
            this.btnCalibrateStop.Name = "btnCalibrateStop";
            this.btnCalibrateStop.Size = new System.Drawing.Size(95, 22);
            this.btnCalibrateStop.TabIndex = 72;
            this.btnCalibrateStop.Text = "Stop";
            this.btnCalibrateStop.UseVisualStyleBackColor = true;
            this.btnCalibrateStop.Click += new System.EventHandler(this.btnCalibrateStop_Click);
            // 
            // labelCALSN
            // 
            this.labelCALSN.AutoSize = true;
            this.labelCALSN.Location = new System.Drawing.Point(200, 466);
            this.labelCALSN.Name = "labelCALSN";
            this.labelCALSN.TabIndex = 73;
            this.labelCALSN.Text = "Serial no.";
            // 
            // ebSerialNum
            // 
            this.ebSerialNum.Location = new System.Drawing.Point(295, 463);
            this.ebSerialNum.Name = "ebSerialNum";
            this.ebSerialNum.Size = new System.Drawing.Size(102, 20);
            this.ebSerialNum.TabIndex = 74;
            // 
            // bReadEprom
            // 
            this.bReadEprom.Location = new System.Drawing.Point(197, 486);
            this.bReadEprom.Name = "bReadEprom";
            this.bReadEprom.Size = new System.Drawing.Size(95, 22);
            this.bReadEprom.TabIndex = 75;
            this.bReadEprom.Text = "Read EEPROM";
            this.bReadEprom.UseVisualStyleBackColor = true;
            this.bReadEprom.Click += new System.EventHandler(this.bReadEprom_Click);
            // 
            // bWriteEEP
            // 
            this.bWriteEEP.Location = new System.Drawing.Point(295, 486);
            this.bWriteEEP.Name = "bWriteEEP";
            this.bWriteEEP.Size = new System.Drawing.Size(102, 22);
            this.bWriteEEP.TabIndex = 76;
            this.bWriteEEP.Text = "Write EEPROM";
            this.bWriteEEP.UseVisualStyleBackColor = true;
            this.bWriteEEP.Click += new System.EventHandler(this.bWriteEEP_Click);
            // 
            // bEraseEPP
            // 
            this.bEraseEPP.Location = new System.Drawing.Point(197, 510);
            this.bEraseEPP.Name = "bEraseEPP";
            this.bEraseEPP.Size = new System.Drawing.Size(95, 22);
            this.bEraseEPP.TabIndex = 77;
            this.bEraseEPP.Text = "Erase EEPROM";
            this.bEraseEPP.UseVisualStyleBackColor = true;
            // 
            // bClearStatBoxes
            // 
            this.bClearStatBoxes.Location = new System.Drawing.Point(295, 510);
            this.bClearStatBoxes.Name = "bClearStatBoxes";
            this.bClearStatBoxes.Size = new System.Drawing.Size(102, 22);
            this.bClearStatBoxes.TabIndex = 78;
            this.bClearStatBoxes.Text = "Clear";
            this.bClearStatBoxes.UseVisualStyleBackColor = true;
            // 
            // labelCalCH2
            // 
            this.labelCalCH2.AutoSize = true;
            this.labelCalCH2.Location = new System.Drawing.Point(200, 538);
            this.labelCalCH2.Name = "labelCalCH2";
            this.labelCalCH2.TabIndex = 79;
            this.labelCalCH2.Text = "CH2";
            // 
            // btnCalibrate_CH2
            // 
            this.btnCalibrate_CH2.Location = new System.Drawing.Point(197, 558);
            this.btnCalibrate_CH2.Name = "btnCalibrate_CH2";
            this.btnCalibrate_CH2.Size = new System.Drawing.Size(95, 22);
            this.btnCalibrate_CH2.TabIndex = 80;
            this.btnCalibrate_CH2.Text = "Offset";
            this.btnCalibrate_CH2.UseVisualStyleBackColor = true;
            this.btnCalibrate_CH2.Click += new System.EventHandler(this.btnCalibrate_CH2_Click);
            // 
            // tbCalOffset_CH2
            // 
            this.tbCalOffset_CH2.Location = new System.Drawing.Point(295, 559);
            this.tbCalOffset_CH2.Name = "tbCalOffset_CH2";
            this.tbCalOffset_CH2.Size = new System.Drawing.Size(102, 20);
            this.tbCalOffset_CH2.TabIndex = 81;
            // 
            // btnCalVbit_CH2
            // 
            this.btnCalVbit_CH2.Location = new System.Drawing.Point(197, 582);
            this.btnCalVbit_CH2.Name = "btnCalVbit_CH2";
            this.btnCalVbit_CH2.Size = new System.Drawing.Size(95, 22);
            this.btnCalVbit_CH2.TabIndex = 82;
            this.btnCalVbit_CH2.Text = "V/bit";
            this.btnCalVbit_CH2.UseVisualStyleBackColor = true;
            this.btnCalVbit_CH2.Click += new System.EventHandler(this.btnCalVbit_CH2_Click);
            // 
            // tbCalVbit_CH2
            // 
            this.tbCalVbit_CH2.Location = new System.Drawing.Point(295, 583);
            this.tbCalVbit_CH2.Name = "tbCalVbit_CH2";
            this.tbCalVbit_CH2.Size = new System.Drawing.Size(102, 20);
            this.tbCalVbit_CH2.TabIndex = 83;
            // 
            // btnCalVbit10_CH2
            // 
            this.btnCalVbit10_CH2.Location = new System.Drawing.Point(197, 606);
            this.btnCalVbit10_CH2.Name = "btnCalVbit10_CH2";
            this.btnCalVbit10_CH2.Size = new System.Drawing.Size(95, 22);
            this.btnCalVbit10_CH2.TabIndex = 84;
            this.btnCalVbit10_CH2.Text = "V/bit 10x";
            this.btnCalVbit10_CH2.UseVisualStyleBackColor = true;
            this.btnCalVbit10_CH2.Click += new System.EventHandler(this.btnCalVbit10_CH2_Click);
            // 
            // tbCalVbit10_CH2
            // 
            this.tbCalVbit10_CH2.Location = new System.Drawing.Point(295, 607);
            this.tbCalVbit10_CH2.Name = "tbCalVbit10_CH2";
            this.tbCalVbit10_CH2.Size = new System.Drawing.Size(102, 20);
            this.tbCalVbit10_CH2.TabIndex = 85;
            // 
            // label_offset10_CH2
            // 
            this.label_offset10_CH2.AutoSize = true;
            this.label_offset10_CH2.Location = new System.Drawing.Point(200, 634);
            this.label_offset10_CH2.Name = "label_offset10_CH2";
            this.label_offset10_CH2.TabIndex = 86;
            this.label_offset10_CH2.Text = "Offset 10x";
            // 
            // tbCalOffset10_CH2
            // 
            this.tbCalOffset10_CH2.Location = new System.Drawing.Point(295, 631);
            this.tbCalOffset10_CH2.Name = "tbCalOffset10_CH2";
            this.tbCalOffset10_CH2.Size = new System.Drawing.Size(102, 20);
            this.tbCalOffset10_CH2.TabIndex = 87;
            // 
            // btnCalibrate200
            // 
            this.btnCalibrate200.Location = new System.Drawing.Point(197, 654);
            this.btnCalibrate200.Name = "btnCalibrate200";
            this.btnCalibrate200.Size = new System.Drawing.Size(95, 22);
            this.btnCalibrate200.TabIndex = 88;
            this.btnCalibrate200.Text = "Offset 200";
            this.btnCalibrate200.UseVisualStyleBackColor = true;
            this.btnCalibrate200.Click += new System.EventHandler(this.btnCalibrate200_Click);
            // 
            // tbCalData200
            // 
            this.tbCalData200.Location = new System.Drawing.Point(295, 655);
            this.tbCalData200.Name = "tbCalData200";
            this.tbCalData200.Size = new System.Drawing.Size(102, 20);
            this.tbCalData200.TabIndex = 89;
            // 
            // btnCalVbit200
            // 
            this.btnCalVbit200.Location = new System.Drawing.Point(197, 678);
            this.btnCalVbit200.Name = "btnCalVbit200";
            this.btnCalVbit200.Size = new System.Drawing.Size(95, 22);
            this.btnCalVbit200.TabIndex = 90;
            this.btnCalVbit200.Text = "V/bit 200";
            this.btnCalVbit200.UseVisualStyleBackColor = true;
            this.btnCalVbit200.Click += new System.EventHandler(this.btnCalVbit200_Click);
            // 
            // tbCalVbit200msa_CH1
            // 
            this.tbCalVbit200msa_CH1.Location = new System.Drawing.Point(295, 679);
            this.tbCalVbit200msa_CH1.Name = "tbCalVbit200msa_CH1";
            this.tbCalVbit200msa_CH1.Size = new System.Drawing.Size(102, 20);
            this.tbCalVbit200msa_CH1.TabIndex = 91;
            // 
            // FFTDispFFT
            // 
            this.FFTDispFFT.Name = "FFTDispFFT";
            this.FFTDispFFT.Text = "FFT";
            this.FFTDispFFT.Click += new System.EventHandler(this.FFTDispFFT_Click);
            // 
            // FFTDispMemory
            // 
            this.FFTDispMemory.Name = "FFTDispMemory";
            this.FFTDispMemory.Text = "Memory";
            this.FFTDispMemory.Click += new System.EventHandler(this.FFTDispMemory_Click);
            // 
            // FFTDispAvg
            // 
            this.FFTDispAvg.Name = "FFTDispAvg";
            this.FFTDispAvg.Text = "Average";
            this.FFTDispAvg.Click += new System.EventHandler(this.FFTDispAvg_Click);
            // 
            // FFTDispAVGminusMEM
            // 
            this.FFTDispAVGminusMEM.Name = "FFTDispAVGminusMEM";
            this.FFTDispAVGminusMEM.Text = "AVG - MEM";
            this.FFTDispAVGminusMEM.Click += new System.EventHandler(this.FFTDispAVGminusMEM_Click);
            // 
            // FFTDispMEMminusAVG
            // 
            this.FFTDispMEMminusAVG.Name = "FFTDispMEMminusAVG";
            this.FFTDispMEMminusAVG.Text = "MEM - AVG";
            this.FFTDispMEMminusAVG.Click += new System.EventHandler(this.FFTDispMEMminusAVG_Click);
            // 
            // differenceToolStripMenuItem
            // 
            this.differenceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTDispAVGminusMEM,
            this.FFTDispMEMminusAVG});
            this.differenceToolStripMenuItem.Name = "differenceToolStripMenuItem";
            this.differenceToolStripMenuItem.Text = "Difference";
            // 
            // toolStripFFT
            // 
            this.toolStripFFT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTDispFFT,
            this.FFTDispMemory,
            this.FFTDispAvg,
            this.differenceToolStripMenuItem});
            this.toolStripFFT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripFFT.Name = "toolStripFFT";
            this.toolStripFFT.Text = "Display";
            // 
            // storeFFTToMemoryToolStripMenuItem
            // 
            this.storeFFTToMemoryToolStripMenuItem.Name = "storeFFTToMemoryToolStripMenuItem";
            this.storeFFTToMemoryToolStripMenuItem.Text = "Store FFT to memory";
            this.storeFFTToMemoryToolStripMenuItem.Click += new System.EventHandler(this.storeFFTToMemoryToolStripMenuItem_Click);
            // 
            // storeAverageToMemoryToolStripMenuItem
            // 
            this.storeAverageToMemoryToolStripMenuItem.Name = "storeAverageToMemoryToolStripMenuItem";
            this.storeAverageToMemoryToolStripMenuItem.Text = "Store average to memory";
            this.storeAverageToMemoryToolStripMenuItem.Click += new System.EventHandler(this.storeAverageToMemoryToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.storeFFTToMemoryToolStripMenuItem,
            this.storeAverageToMemoryToolStripMenuItem});
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Text = "Memory";
            // 
            // FFToolStripAvgOn
            // 
            this.FFToolStripAvgOn.Name = "FFToolStripAvgOn";
            this.FFToolStripAvgOn.Text = "Averaging on";
            this.FFToolStripAvgOn.Click += new System.EventHandler(this.FFToolStripAvgOn_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // FFTToolStripAVGreset
            // 
            this.FFTToolStripAVGreset.Name = "FFTToolStripAVGreset";
            this.FFTToolStripAVGreset.Text = "Reset average";
            this.FFTToolStripAVGreset.Click += new System.EventHandler(this.FFTToolStripAVGreset_Click);
            // 
            // FFTResetOff
            // 
            this.FFTResetOff.Name = "FFTResetOff";
            this.FFTResetOff.Text = "Off";
            this.FFTResetOff.Click += new System.EventHandler(this.FFTResetOff_Click);
            // 
            // FFTReset10
            // 
            this.FFTReset10.Name = "FFTReset10";
            this.FFTReset10.Text = "10";
            this.FFTReset10.Click += new System.EventHandler(this.FFTReset10_Click);
            // 
            // FFTReset20
            // 
            this.FFTReset20.Name = "FFTReset20";
            this.FFTReset20.Text = "20";
            this.FFTReset20.Click += new System.EventHandler(this.FFTReset20_Click);
            // 
            // FFTReset50
            // 
            this.FFTReset50.Name = "FFTReset50";
            this.FFTReset50.Text = "50";
            this.FFTReset50.Click += new System.EventHandler(this.FFTReset50_Click);
            // 
            // FFTReset100
            // 
            this.FFTReset100.Name = "FFTReset100";
            this.FFTReset100.Text = "100";
            this.FFTReset100.Click += new System.EventHandler(this.FFTReset100_Click);
            // 
            // resetAfterNCapturesToolStripMenuItem1
            // 
            this.resetAfterNCapturesToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTResetOff,
            this.FFTReset10,
            this.FFTReset20,
            this.FFTReset50,
            this.FFTReset100});
            this.resetAfterNCapturesToolStripMenuItem1.Name = "resetAfterNCapturesToolStripMenuItem1";
            this.resetAfterNCapturesToolStripMenuItem1.Text = "Reset after N captures";
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFToolStripAvgOn,
            this.toolStripSeparator10,
            this.FFTToolStripAVGreset,
            this.resetAfterNCapturesToolStripMenuItem1});
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Text = "Average";
            // 
            // toolStripFFT1Label
            // 
            this.toolStripFFT1Label.Name = "toolStripFFT1Label";
            this.toolStripFFT1Label.Text = "A1";
            // 
            // toolStripFFTWindow
            // 
            this.toolStripFFTWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripFFTWindow.Items.AddRange(new object[] {
            "Rectangle",
            "Hanning",
            "Hamming",
            "Blackman"});
            this.toolStripFFTWindow.Name = "toolStripFFTWindow";
            this.toolStripFFTWindow.Size = new System.Drawing.Size(100, 25);
            this.toolStripFFTWindow.SelectedIndexChanged += new System.EventHandler(this.toolStripFFTWindow_SelectedIndexChanged);
            // 
            // toolStripFFTType
            // 
            this.toolStripFFTType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripFFTType.Items.AddRange(new object[] {
            "Dual Channel",
            "Power dB",
            "Linear RMS",
            "dBV Peak",
            "dBV RMS"});
            this.toolStripFFTType.Name = "toolStripFFTType";
            this.toolStripFFTType.Size = new System.Drawing.Size(120, 25);
            this.toolStripFFTType.SelectedIndexChanged += new System.EventHandler(this.toolStripFFTType_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // cbFFTVertscale
            // 
            this.cbFFTVertscale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFFTVertscale.Name = "cbFFTVertscale";
            this.cbFFTVertscale.Size = new System.Drawing.Size(110, 25);
            this.cbFFTVertscale.SelectedIndexChanged += new System.EventHandler(this.cbFFTVertscale_SelectedIndexChanged);
            // 
            // toolStripFFTSetup
            // 
            this.toolStripFFTSetup.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFFTSetup.Visible = false;
            this.toolStripFFTSetup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripFFT1Label,
            this.toolStripFFTWindow,
            this.toolStripFFTType,
            this.toolStripSeparator3,
            this.toolStripFFT,
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton2,
            this.toolStripSeparator4,
            this.cbFFTVertscale});
            this.toolStripFFTSetup.Location = new System.Drawing.Point(400, 28);
            this.toolStripFFTSetup.Name = "toolStripFFTSetup";
            this.toolStripFFTSetup.Size = new System.Drawing.Size(600, 25);
            this.toolStripFFTSetup.TabIndex = 92;
            this.toolStripFFTSetup.Text = "toolStripFFTSetup";
            // 
            // FFTDispFFT2
            // 
            this.FFTDispFFT2.Name = "FFTDispFFT2";
            this.FFTDispFFT2.Text = "FFT";
            this.FFTDispFFT2.Click += new System.EventHandler(this.FFTDispFFT2_Click);
            // 
            // FFTDispMemory2
            // 
            this.FFTDispMemory2.Name = "FFTDispMemory2";
            this.FFTDispMemory2.Text = "Memory";
            this.FFTDispMemory2.Click += new System.EventHandler(this.FFTDispMemory2_Click);
            // 
            // FFTDispAvg2
            // 
            this.FFTDispAvg2.Name = "FFTDispAvg2";
            this.FFTDispAvg2.Text = "Average";
            this.FFTDispAvg2.Click += new System.EventHandler(this.FFTDispAvg2_Click);
            // 
            // FFTDispAVGminusMEM2
            // 
            this.FFTDispAVGminusMEM2.Name = "FFTDispAVGminusMEM2";
            this.FFTDispAVGminusMEM2.Text = "AVG - MEM";
            this.FFTDispAVGminusMEM2.Click += new System.EventHandler(this.FFTDispAVGminusMEM2_Click);
            // 
            // FFTDispMEMminusAVG2
            // 
            this.FFTDispMEMminusAVG2.Name = "FFTDispMEMminusAVG2";
            this.FFTDispMEMminusAVG2.Text = "MEM - AVG";
            this.FFTDispMEMminusAVG2.Click += new System.EventHandler(this.FFTDispMEMminusAVG2_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTDispAVGminusMEM2,
            this.FFTDispMEMminusAVG2});
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Text = "Difference";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTDispFFT2,
            this.FFTDispMemory2,
            this.FFTDispAvg2,
            this.toolStripMenuItem11});
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Text = "Display";
            // 
            // storeFFTToMemoryToolStripMenuItem2
            // 
            this.storeFFTToMemoryToolStripMenuItem2.Name = "storeFFTToMemoryToolStripMenuItem2";
            this.storeFFTToMemoryToolStripMenuItem2.Text = "Store FFT to memory";
            this.storeFFTToMemoryToolStripMenuItem2.Click += new System.EventHandler(this.storeFFTToMemoryToolStripMenuItem2_Click);
            // 
            // storeAverageToMemoryToolStripMenuItem2
            // 
            this.storeAverageToMemoryToolStripMenuItem2.Name = "storeAverageToMemoryToolStripMenuItem2";
            this.storeAverageToMemoryToolStripMenuItem2.Text = "Store average to memory";
            this.storeAverageToMemoryToolStripMenuItem2.Click += new System.EventHandler(this.storeAverageToMemoryToolStripMenuItem2_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.storeFFTToMemoryToolStripMenuItem2,
            this.storeAverageToMemoryToolStripMenuItem2});
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Text = "Memory";
            // 
            // FFToolStripAvgOn2
            // 
            this.FFToolStripAvgOn2.Name = "FFToolStripAvgOn2";
            this.FFToolStripAvgOn2.Text = "Averaging on";
            this.FFToolStripAvgOn2.Click += new System.EventHandler(this.FFToolStripAvgOn2_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // FFTToolStripAVGreset2
            // 
            this.FFTToolStripAVGreset2.Name = "FFTToolStripAVGreset2";
            this.FFTToolStripAVGreset2.Text = "Reset average";
            this.FFTToolStripAVGreset2.Click += new System.EventHandler(this.FFTToolStripAVGreset2_Click);
            // 
            // FFTResetOff2
            // 
            this.FFTResetOff2.Name = "FFTResetOff2";
            this.FFTResetOff2.Text = "Off";
            this.FFTResetOff2.Click += new System.EventHandler(this.FFTResetOff2_Click);
            // 
            // FFTReset10_2
            // 
            this.FFTReset10_2.Name = "FFTReset10_2";
            this.FFTReset10_2.Text = "10";
            this.FFTReset10_2.Click += new System.EventHandler(this.FFTReset10_2_Click);
            // 
            // FFTReset20_2
            // 
            this.FFTReset20_2.Name = "FFTReset20_2";
            this.FFTReset20_2.Text = "20";
            this.FFTReset20_2.Click += new System.EventHandler(this.FFTReset20_2_Click);
            // 
            // FFTReset50_2
            // 
            this.FFTReset50_2.Name = "FFTReset50_2";
            this.FFTReset50_2.Text = "50";
            this.FFTReset50_2.Click += new System.EventHandler(this.FFTReset50_2_Click);
            // 
            // FFTReset100_2
            // 
            this.FFTReset100_2.Name = "FFTReset100_2";
            this.FFTReset100_2.Text = "100";
            this.FFTReset100_2.Click += new System.EventHandler(this.FFTReset100_2_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFTResetOff2,
            this.FFTReset10_2,
            this.FFTReset20_2,
            this.FFTReset50_2,
            this.FFTReset100_2});
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Text = "Reset after N captures";
            // 
            // toolStripDropDownButton5
            // 
            this.toolStripDropDownButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FFToolStripAvgOn2,
            this.toolStripSeparator11,
            this.FFTToolStripAVGreset2,
            this.toolStripMenuItem18});
            this.toolStripDropDownButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton5.Name = "toolStripDropDownButton5";
            this.toolStripDropDownButton5.Text = "Average";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "A2";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripFFTSetup2
            // 
            this.toolStripFFTSetup2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFFTSetup2.Visible = false;
            this.toolStripFFTSetup2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator5,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton4,
            this.toolStripDropDownButton5});
            this.toolStripFFTSetup2.Location = new System.Drawing.Point(400, 53);
            this.toolStripFFTSetup2.Name = "toolStripFFTSetup2";
            this.toolStripFFTSetup2.Size = new System.Drawing.Size(300, 25);
            this.toolStripFFTSetup2.TabIndex = 93;
            this.toolStripFFTSetup2.Text = "toolStripFFTSetup2";
            // 
            // TDRstep
            // 
            this.TDRstep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TDRstep.Name = "TDRstep";
            this.TDRstep.Text = "Step";
            this.TDRstep.Click += new System.EventHandler(this.TDRstep_Click);
            // 
            // TDRpulse
            // 
            this.TDRpulse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TDRpulse.Name = "TDRpulse";
            this.TDRpulse.Text = "Pulse";
            this.TDRpulse.Click += new System.EventHandler(this.TDRpulse_Click);
            // 
            // VOP
            // 
            this.VOP.Name = "VOP";
            this.VOP.Text = "VOP";
            // 
            // toolStripComboBoxVOP
            // 
            this.toolStripComboBoxVOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxVOP.Name = "toolStripComboBoxVOP";
            this.toolStripComboBoxVOP.Size = new System.Drawing.Size(60, 25);
            this.toolStripComboBoxVOP.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxVOP_SelectedIndexChanged);
            // 
            // toolStripTDR
            // 
            this.toolStripTDR.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTDR.Visible = false;
            this.toolStripTDR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TDRstep,
            this.TDRpulse,
            this.VOP,
            this.toolStripComboBoxVOP});
            this.toolStripTDR.Location = new System.Drawing.Point(400, 28);
            this.toolStripTDR.Name = "toolStripTDR";
            this.toolStripTDR.Size = new System.Drawing.Size(220, 25);
            this.toolStripTDR.TabIndex = 94;
            this.toolStripTDR.Text = "toolStripTDR";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(480, 690);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(500, 17);
            this.hScrollBar1.TabIndex = 95;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(480, 90);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 300);
            this.vScrollBar1.TabIndex = 96;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // vScrollBarLA
            // 
            this.vScrollBarLA.Location = new System.Drawing.Point(460, 400);
            this.vScrollBarLA.Name = "vScrollBarLA";
            this.vScrollBarLA.Size = new System.Drawing.Size(17, 200);
            this.vScrollBarLA.TabIndex = 97;
            this.vScrollBarLA.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarLA_Scroll);
            // 
            // rdMSO0
            // 
            this.rdMSO0.AutoSize = true;
            this.rdMSO0.Location = new System.Drawing.Point(480, 31);
            this.rdMSO0.Name = "rdMSO0";
            this.rdMSO0.TabIndex = 98;
            this.rdMSO0.Text = "MSO 0";
            this.rdMSO0.CheckedChanged += new System.EventHandler(this.rdMSO0_CheckedChanged);
            // 
            // rdMSO1
            // 
            this.rdMSO1.AutoSize = true;
            this.rdMSO1.Location = new System.Drawing.Point(550, 31);
            this.rdMSO1.Name = "rdMSO1";
            this.rdMSO1.TabIndex = 99;
            this.rdMSO1.Text = "MSO 1";
            this.rdMSO1.CheckedChanged += new System.EventHandler(this.rdMSO1_CheckedChanged);
            // 
            // rdMSO2
            // 
            this.rdMSO2.AutoSize = true;
            this.rdMSO2.Location = new System.Drawing.Point(620, 31);
            this.rdMSO2.Name = "rdMSO2";
            this.rdMSO2.TabIndex = 100;
            this.rdMSO2.Text = "MSO 2";
            this.rdMSO2.CheckedChanged += new System.EventHandler(this.rdMSO2_CheckedChanged);
            // 
            // rdMSO3
            // 
            this.rdMSO3.AutoSize = true;
            this.rdMSO3.Location = new System.Drawing.Point(690, 31);
            this.rdMSO3.Name = "rdMSO3";
            this.rdMSO3.TabIndex = 101;
            this.rdMSO3.Text = "MSO 3";
            this.rdMSO3.CheckedChanged += new System.EventHandler(this.rdMSO3_CheckedChanged);
            // 
            // rdMSO4
            // 
            this.rdMSO4.AutoSize = true;
            this.rdMSO4.Location = new System.Drawing.Point(760, 31);
            this.rdMSO4.Name = "rdMSO4";
            this.rdMSO4.TabIndex = 102;
            this.rdMSO4.Text = "MSO 4";
            this.rdMSO4.CheckedChanged += new System.EventHandler(this.rdMSO4_CheckedChanged);
            // 
            // rdMSO5
            // 
            this.rdMSO5.AutoSize = true;
            this.rdMSO5.Location = new System.Drawing.Point(830, 31);
            this.rdMSO5.Name = "rdMSO5";
            this.rdMSO5.TabIndex = 103;
            this.rdMSO5.Text = "MSO 5";
            this.rdMSO5.CheckedChanged += new System.EventHandler(this.rdMSO5_CheckedChanged);
            // 
            // rdMSO6
            // 
            this.rdMSO6.AutoSize = true;
            this.rdMSO6.Location = new System.Drawing.Point(900, 31);
            this.rdMSO6.Name = "rdMSO6";
            this.rdMSO6.TabIndex = 104;
            this.rdMSO6.Text = "MSO 6";
            this.rdMSO6.CheckedChanged += new System.EventHandler(this.rdMSO6_CheckedChanged);
            // 
            // rdMSO7
            // 
            this.rdMSO7.AutoSize = true;
            this.rdMSO7.Location = new System.Drawing.Point(970, 31);
            this.rdMSO7.Name = "rdMSO7";
            this.rdMSO7.TabIndex = 105;
            this.rdMSO7.Text = "MSO 7";
            this.rdMSO7.CheckedChanged += new System.EventHandler(this.rdMSO7_CheckedChanged);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // frmDSO
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.toolStripFFTSetup2);
            this.Controls.Add(this.toolStripFFTSetup);
            this.Controls.Add(this.toolStripTDR);
            this.Controls.Add(this.rdMSO7);
            this.Controls.Add(this.rdMSO6);
            this.Controls.Add(this.rdMSO5);
            this.Controls.Add(this.rdMSO4);
            this.Controls.Add(this.rdMSO3);
            this.Controls.Add(this.rdMSO2);
            this.Controls.Add(this.rdMSO1);
            this.Controls.Add(this.rdMSO0);
            this.Controls.Add(this.vScrollBarLA);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.bClearStatBoxes);
            this.Controls.Add(this.bEraseEPP);
            this.Controls.Add(this.bWriteEEP);
            this.Controls.Add(this.bReadEprom);
            this.Controls.Add(this.tbCalOffset10_CH2);
            this.Controls.Add(this.label_offset10_CH2);
            this.Controls.Add(this.tbCalVbit10_CH2);
            this.Controls.Add(this.btnCalVbit10_CH2);
            this.Controls.Add(this.tbCalVbit_CH2);
            this.Controls.Add(this.btnCalVbit_CH2);
            this.Controls.Add(this.tbCalOffset_CH2);
            this.Controls.Add(this.btnCalibrate_CH2);
            this.Controls.Add(this.labelCalCH2);
            this.Controls.Add(this.ebSerialNum);
            this.Controls.Add(this.labelCALSN);
            this.Controls.Add(this.btnCalibrateStop);
            this.Controls.Add(this.tbCalVbit200msa_CH1);
            this.Controls.Add(this.btnCalVbit200);
            this.Controls.Add(this.tbCalData200);
            this.Controls.Add(this.btnCalibrate200);
            this.Controls.Add(this.tbCalData);
            this.Controls.Add(this.CalOffsetBoth);
            this.Controls.Add(this.tbCalOffset10_CH1);
            this.Controls.Add(this.label_offset10_CH1);
            this.Controls.Add(this.tbCalVbit10_CH1);
            this.Controls.Add(this.btnCalVbit10);
            this.Controls.Add(this.tbCalVbit_CH1);
            this.Controls.Add(this.btnCalVbit);
            this.Controls.Add(this.tbCalOffset_CH1);
            this.Controls.Add(this.btnCalibrate);
            this.Controls.Add(this.labelCalCH1);
            this.Controls.Add(this.gbTrigChan);
            this.Controls.Add(this.bWriteEEPUser);
            this.Controls.Add(this.lUser2);
            this.Controls.Add(this.lUser1);
            this.Controls.Add(this.bDownUser);
            this.Controls.Add(this.bUpUser);
            this.Controls.Add(this.cbUserCal);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnPG_GO_STOP);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbHorizontal);
            this.Controls.Add(this.tabVertical);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.tbTriggerStatus);
            this.Controls.Add(this.btnSingle);
            this.Controls.Add(this.btnNormal);
            this.Controls.Add(this.btnAuto);
            this.Controls.Add(this.GoCap);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "frmDSO";
            this.Text = "Mixed Signal Oscilloscope";
            this.Load += new System.EventHandler(this.frmDSO_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmDSO_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDSO_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDSO_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmDSO_MouseUp);
            this.MouseEnter += new System.EventHandler(this.frmDSO_MouseEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDSO_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmDSO_KeyPress);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.frmDSO_PreviewKeyDown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmDSO_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.frmDSO_DragOver);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDSO_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDSO_FormClosed);
            this.toolStripTDR.ResumeLayout(false);
            this.toolStripTDR.PerformLayout();
            this.toolStripFFTSetup2.ResumeLayout(false);
            this.toolStripFFTSetup2.PerformLayout();
            this.toolStripFFTSetup.ResumeLayout(false);
            this.toolStripFFTSetup.PerformLayout();
            this.gbTrigChan.ResumeLayout(false);
            this.gbTrigChan.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.contextMenuStripsbVoltCurB.ResumeLayout(false);
            this.contextMenuStripsbVoltCurA.ResumeLayout(false);
            this.contextMenuStripsbTimeCurB.ResumeLayout(false);
            this.contextMenuStripCurATime.ResumeLayout(false);
            this.gbHorizontal.ResumeLayout(false);
            this.gbHorizontal.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabVertical.ResumeLayout(false);
            this.CH2.ResumeLayout(false);
            this.CH2.PerformLayout();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.CH1.ResumeLayout(false);
            this.CH1.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            // Hooked after the layout is resumed: the font scaling done there can resize the form, and
            // CalcDataAreaSize needs Setup, which the constructor creates after this call.
            this.ClientSizeChanged += new System.EventHandler(this.frmDSO_ClientSizeChanged);

        }
    }
}
