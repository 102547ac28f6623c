/*
 * Prepares the oscilloscope form when it loads and supplies the rate tables, cursor/voltage
 * conversions and SPI listing that the rest of the form uses. The load handler works in stages: it
 * reshapes the UI, snaps each unit's volts/div, and turns command-line switches into Disp and
 * HW.vars flags. It then shows or hides the calibration controls, measures the label margins and
 * talks to the hardware. Last, it sets knobs and scroll bars, opens a settings file and may start
 * a capture. SetupRateList fills RateList and TimeDivList, and SetupKnobRate turns them into knob
 * labels. Because of that, SetupKnobRate has to run before knobRate is given DefaultRate. The
 * Calc* helpers convert between raw 0 to 1023 cursor values, screen rows and volts, with the two
 * vertical cursor helpers being exact inverses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace MSO1800
{
    public partial class frmDSO : Form
    {

        /// <summary>
        /// Runs once when the form loads. Its order matters: command-line flags are read before the
        /// calibration controls are hidden, and the hardware is probed before any cursor is
        /// converted to volts. Knob ranges are built before the knobs get their values, and the
        /// settings file is opened after the defaults so that its values win. It blocks the UI
        /// thread for 500 ms per unit, plus 2 s more when GO is given.
        /// </summary>
        private void frmDSO_Load(object sender, EventArgs e)
        {
            // Setup Help Provider
            helpProvider1.HelpNamespace = "mso19.chm";

            // thick lines
            Disp.LineThickness = 1;

            btnXY.Visible = false;

            CH1.Text = "Vertical";
            CH1.BackColor = BackColor;
            // Keeps only the first vertical tab page, since the channel 2 page is removed. This
            // throws if tabVertical has fewer than two pages.
            tabVertical.TabPages.RemoveAt(1);
            btnCH2.Visible = false;
            CH1Display.Visible = false;

            // Make sure verts levels are close and visible
            int _i;
            // Each unit's two channel volts/div values, index 0 and index 1, are passed through
            // FindNearestVDiv along with the channel number, and the results are stored back in
            // place.
            for (_i = 0; _i < HW.vars.TotalMSO; _i++)
            {
                HW.vars.DSOD[_i].vDiv[0] = FindNearestVDiv(HW.vars.DSOD[_i].vDiv[0], 0);
                HW.vars.DSOD[_i].vDiv[1] = FindNearestVDiv(HW.vars.DSOD[_i].vDiv[1], 1);
            }

            knobRate.Value = 14;

            Disp.DispCurBTime = Disp.DispCurATime = Disp.DispCurBVolt = Disp.DispCurAVolt = true;
            btnPG_GO_STOP.BackColor = Color.Green;

            toolStripFFTSetup.Top = GoCap.Top;
            btnPG_GO_STOP.Visible = false;
            btnDataLogMinus.Visible = btnDataLogPlus.Visible = false;

            Disp.AutoSaveSettingsData = true;
            Disp.DataLogCounter = 0;
            Disp.DataLogFileName = "DL";
            // Data log files default to the user's Personal (Documents) folder, with the "DL" name
            // prefix set above.
            Disp.DataLogFolderName = Environment.GetFolderPath(
                                Environment.SpecialFolder.Personal);

            Disp.DataLog = false;
            Disp.DataLogFileOpen = false;
            Disp.DataLogFileLastOpened = "";
            Disp.LoadMemoryFromDatalogFiles = false;

            // PerformClick runs the menu item's click handler as if the user had clicked it. Later
            // lines use the same approach to apply FFT, probe, coupling, trigger and zoom
            // defaults.
            FFTDispFFT.PerformClick();

			HW.vars.FileSettingsLoad = "MSO_Settings";
		    
            string teststg = Application.ProductVersion.ToString();
            teststg = Application.StartupPath.ToString();
            // Default read wait. Any W0 to W50 switch below replaces it.
            HW.vars.DSOD[0].ReadRawWait = 21;

            // Get the args part of the command line
            string[] args;
            // GetCommandLineArgs includes the program path as its first element. Every argument is
            // tested against every switch, upper-cased, so switches ignore case. A switch given
            // twice just sets the same value again.
            args = Environment.GetCommandLineArgs();
            HW.vars.DSOD[0].SerialNumberArg = 0;
            HW.vars.FixedSerialNumber = 0;
            foreach (string arg in args)
            {

                if (arg.ToUpper() == "CAL")
                {
                    Disp.EnableCalMode = true;
                }
                if (arg.ToUpper() == "OFFSET")
                {
                    Disp.EnableUserCalMode = true;
                }

                // The SN prefix is followed directly by a decimal number. For example, "SN0000001"
                // leaves LoadSnUser as "0000001", and FixedSerialNumber becomes 1. A bare "SN"
                // turns SN mode back off. Non-digit text after SN makes Int32.Parse throw a
                // FormatException.
                if (arg.ToUpper().StartsWith("SN"))
                {
                    Disp.EnableSnMode = true;
                    Disp.LoadSnUser = arg.Substring(2);
                    if (string.IsNullOrEmpty(Disp.LoadSnUser))
                    {
                        MessageBox.Show("Error: The SN option must include a SN for the desired unit. SN0000001");
                        Disp.EnableSnMode = false;
                        HW.vars.FixedSerialNumber = 0;
                    }
                    else
                    {
                        HW.vars.FixedSerialNumber = Int32.Parse(Disp.LoadSnUser);
                    }
                }

                if (arg.ToUpper() == "AVG1")
                {
                    HW.vars.DSOD[0].Average[0] = true;
                }

                if (arg.ToUpper() == "AVG2")
                {
                    HW.vars.DSOD[0].Average[1] = true;
                }

                // These switches turn averaging on for the channel and also set
                // AverageResetAfterNum to 10. The plain AVG1 and AVG2 switches set only the flag.
                if (arg.ToUpper() == "AVG1RESET10")
                {
                    HW.vars.DSOD[0].Average[0] = true;
                    HW.vars.DSOD[0].AverageResetAfterNum[0] = 10;
                }

                if (arg.ToUpper() == "AVG2RESET10")
                {
                    HW.vars.DSOD[0].Average[1] = true;
                    HW.vars.DSOD[0].AverageResetAfterNum[1] = 10;
                }

                if (arg.ToUpper() == "ADVANCED")
                {
                    Disp.EnableAdvancedMenus = true;
                }

                if (arg.ToUpper() == "GO")
                {
                    Disp.StartInGoMode = true;
                }

                if (arg.ToUpper() == "NOLOGWARN")
                {
                    Disp.NoLogWarn = true;
                }

                if (arg.ToUpper() == "EXITAFTERUNPLG")
                {
                    Disp.DisableUSBErrorDLG = true;
                }


                if (arg.ToUpper() == "FILTEROFF")
                {
                    Disp.AnalogDataFilter = false;
                }

                if (arg.ToUpper() == "EXITAFTERCAPTURE")
                {
                    Disp.ExitAfterCapture = true;
                }

                // "SAVEFILEBEFOREEXIT" is 18 characters long, so Substring(18) gives the text
                // after it. For example, "SAVEFILEBEFOREEXITc:\myfile.msd" gives "c:\myfile.msd".
                // The name keeps its original case, and only the .MSD test is upper-cased. With
                // nothing after the prefix, the empty name fails the .MSD test and the flag is
                // cleared again.
                if (arg.ToUpper().StartsWith("SAVEFILEBEFOREEXIT"))
                {
                    Disp.SaveFileBeforeExit = true;
                    Disp.SaveFileUser = arg.Substring(18);
                    if (Disp.SaveFileUser == null)
                    {
                        MessageBox.Show("Error: The SAVEFILEBEFOREEXIT option must include a file name. SAVEFILEBEFOREEXITc:\\myfile.msd");
                        Disp.SaveFileBeforeExit = false;
                    }
                    else if (!Disp.SaveFileUser.ToUpper().EndsWith(".MSD"))
                    {
                        MessageBox.Show("Error: File name: " + Disp.SaveFileUser + "should end with .MSD");
                        Disp.SaveFileBeforeExit = false;
                    }
                }

                if (arg.ToUpper().StartsWith("LOADFILE"))
                {
                    Disp.LoadFileAtStart = true;
                    Disp.LoadFileUser = arg.Substring(8);
                    if (Disp.LoadFileUser == null)
                    {
                        MessageBox.Show("Error: The LOADFILE option must include a file name. LOADFILEc:\\myfile.msd");
                        Disp.LoadFileAtStart = false;
                    }
                    else if (!Disp.LoadFileUser.ToUpper().EndsWith(".MSD"))
                    {
                        MessageBox.Show("Error: File name: " + Disp.LoadFileUser + "should end with .MSD");
                        Disp.LoadFileAtStart = false;
                    }
                }


                // Each W switch sets ReadRawWait to the number in its name. If several are given,
                // the last one in argument order wins, and without any of them the value stays at
                // 21.
                if (arg.ToUpper() == "W0")
                {
                    HW.vars.DSOD[0].ReadRawWait = 0;
                }

                if (arg.ToUpper() == "W5")
                {
                    HW.vars.DSOD[0].ReadRawWait = 5;
                }

                if (arg.ToUpper() == "W10")
                {
                    HW.vars.DSOD[0].ReadRawWait = 10;
                }

                if (arg.ToUpper() == "W15")
                {
                    HW.vars.DSOD[0].ReadRawWait = 15;
                }

                if (arg.ToUpper() == "W20")
                {
                    HW.vars.DSOD[0].ReadRawWait = 20;
                }

                if (arg.ToUpper() == "W25")
                {
                    HW.vars.DSOD[0].ReadRawWait = 25;
                }

                if (arg.ToUpper() == "W30")
                {
                    HW.vars.DSOD[0].ReadRawWait = 30;
                }

                if (arg.ToUpper() == "W40")
                {
                    HW.vars.DSOD[0].ReadRawWait = 40;
                }

                if (arg.ToUpper() == "W50")
                {
                    HW.vars.DSOD[0].ReadRawWait = 50;
                }

                if (arg.ToUpper() == "TDR2")
                {
                    HW.vars.DSOD[0].TDRSpeed = 2;
                }
                else if (arg.ToUpper() == "TDR4")
                {
                    HW.vars.DSOD[0].TDRSpeed = 4;
                }
                else
                {
                    HW.vars.DSOD[0].TDRSpeed = 1;
                }

                // TDR Feet or Meters
                if (arg.ToUpper() == "TDRFT")
                {
                    HW.vars.DSOD[0].TDRUnit = 1;
                }
                else
                {
                    HW.vars.DSOD[0].TDRUnit = 0;
                }

                HW.vars.DSOD[0].AdcBypass = false;

                if (arg.ToUpper() == "BYPASS")
                {
                    Disp.AdcBypassMode = true;
                    HW.vars.DSOD[0].AdcBypass = true;
                }

            }

            // Set Special Calibration screens
            if (!Disp.EnableUserCalMode)
            {
                // The user offset controls appear only when OFFSET was passed.
                this.cbUserCal.Visible = false;
                this.bUpUser.Visible = false;
                this.label8.Visible = false;
                this.bDownUser.Visible = false;
                this.lUser1.Visible = false;
                this.lUser2.Visible = false;
                this.bWriteEEPUser.Visible = false;
            }
            // Without CAL, every factory calibration and EEPROM control is hidden. With CAL, the
            // channel 1 controls stay visible, but the 200 variants and all channel 2 calibration
            // controls are still hidden.
            if (!Disp.EnableCalMode)
            {
                // calibrate
                this.CalOffsetBoth.Visible = false;
                this.btnCalVbit200.Visible = false;
                this.btnCalibrate200.Visible = false;
                this.btnCalVbit.Visible = false;
                this.btnCalibrate.Visible = false;
                this.btnCalibrateStop.Visible = false;

                this.tbCalData.Visible = false;
                this.tbCalData200.Visible = false;
                this.labelCalCH1.Visible = false;

                this.tbCalVbit10_CH1.Visible = false;
                this.tbCalVbit_CH1.Visible = false;
                this.tbCalVbit200msa_CH1.Visible = false;
                this.tbCalOffset10_CH1.Visible = false;
                this.tbCalOffset_CH1.Visible = false;
                this.btnCalVbit10.Visible = false;
                this.ebSerialNum.Visible = false;

                labelCALSN.Visible = false;
                label_offset10_CH1.Visible = false;
                label_offset10_CH2.Visible = false;

                this.bEraseEPP.Visible = false;
                this.bReadEprom.Visible = false;
                this.bWriteEEP.Visible = false;

                labelCalCH2.Visible = false;

                this.tbCalOffset10_CH2.Visible = false;
                this.tbCalVbit10_CH2.Visible = false;
                this.tbCalVbit_CH2.Visible = false;
                this.btnCalVbit10_CH2.Visible = false;
                this.btnCalVbit_CH2.Visible = false;
                this.btnCalibrate_CH2.Visible = false;
                this.tbCalOffset_CH2.Visible = false;

                this.bClearStatBoxes.Visible = false;
            }
            else
            {
                this.tbCalVbit200msa_CH1.Visible = false;
                this.btnCalibrate200.Visible = false;
                this.tbCalData200.Visible = false;

                labelCalCH2.Visible = false;

                this.tbCalOffset10_CH2.Visible = false;
                this.tbCalVbit10_CH2.Visible = false;
                this.tbCalVbit_CH2.Visible = false;
                this.btnCalVbit10_CH2.Visible = false;
                this.btnCalVbit_CH2.Visible = false;
                this.btnCalibrate_CH2.Visible = false;
                this.tbCalOffset_CH2.Visible = false;
                label_offset10_CH2.Visible = false;


            }

            // always hide cal 200
            btnCalVbit200.Visible = false;

            // Hide as it is not implemented.
            checkboxScrollmode.Visible = false;

            // SPI and I2C
            Disp.SPIFirstCommand = 0;
            Disp.SPILastCommand = 0;
            Disp.SPICommandListCount = 0;
            Disp.SPIStoreBits = false;
            Disp.SPIBitOrderLSBMSB = true;

            Disp.I2CFirstCommand = 0;
            Disp.I2CLastCommand = 0;
            Disp.I2CCommandListCount = 0;

            Disp.MarginLeft = 70;
            Disp.MarginRight = 10;
            Disp.MarginTop = 10;
            Disp.MarginBottom = 10;
            Graphics ggg;
            string TestStg;
            SizeF SizeAdjust;
            // The left margin must fit the widest vertical label, so it is sized from the sample
            // text "-999.999mV" measured in FontText, plus 20%. For example, a width of 60 px
            // gives 72. Any result below 50 is raised to 50, and this replaces the 70 set above.
            ggg = this.CreateGraphics();
            TestStg = "-999.999mV";
            SizeAdjust = new SizeF();
            SizeAdjust = ggg.MeasureString(TestStg, Disp.FontText);
            Disp.MarginLeft = (int)(SizeAdjust.Width * 1.2);
            if (Disp.MarginLeft < 50) { Disp.MarginLeft = 50; }
            // The FFT plot labels are shorter, so its margin is measured from "-999mV" using the
            // same 1.2 factor and the same 50 px floor.
            TestStg = "-999mV";
            SizeAdjust = ggg.MeasureString(TestStg, Disp.FontText);
            Disp.MarginLeftFFT = (int)(SizeAdjust.Width * 1.2);

            if (Disp.MarginLeftFFT < 50) { Disp.MarginLeftFFT = 50; }

            FFTResetOff.PerformClick();
            toolStripFFTType.SelectedIndex = 0;
            toolStripFFTWindow.SelectedIndex = 0;
            // Selects the fourth vertical-scale entry. SelectedIndex throws if the combo box has
            // fewer than four items.
            cbFFTVertscale.SelectedIndex = 3;
            FFTResetOff2.PerformClick();

            this.AllowDrop = true;
            toolStripProb1x.PerformClick();

            toolStripCoupleAC.PerformClick();

            Disp.LADispTimingMem = Disp.DispDSOMem = false;

            // This is on by default to ensure operation of editing values in the LA section. 40 is fine too.
            Disp.vertLATraceHeight = 20;

            Status.Visible = false;

            this.ZoomFit.PerformClick();

            // The hardware calls here (SearchReg, the EPROM page read and VoltageConvert) run
            // before any cursor position is converted to volts.
            HW.SearchReg(timer1);

            if (HW.ReadEpromPageStat[0] == false) HW.ReadEpromPage(HW.vars.serialPort1[0], timer1, 0, 0);  // don't read when already have it


            HW.VoltageConvert(timer1, ActiveMSO);

            Disp.CurAVoltsPosDbl = 639;
            Disp.CurBVoltsPosDbl = 383;

            Disp.CurAVoltsPosDbl = CalcRawCursorValueFromVoltage(500, 0, 0);
            Disp.CurBVoltsPosDbl = CalcRawCursorValueFromVoltage(-500, 0, 0);
            this.Text = ModelStg + "Mixed Signal Oscilloscope";


            // Get DSO startup conditions, could be multiple MSO
            for (int i = 0; i < HW.vars.TotalMSO; i++)
            {
                {
                    // ResetFSM is called for each unit on its own serial port and status block.
                    // Each call is followed by a 500 ms sleep, so with two units the form waits at
                    // least 1 s here.
                    HW.ResetFSM(HW.vars.serialPort1[i], timer1, HW.vars.DSOD[i].HardwareStatus, HW.vars.DSOD[i].DSOCtlBase, i);
                    System.Threading.Thread.Sleep(500);
                }
            }

            // With more than one unit attached, unit 0 is selected through its radio button, and
            // ActiveMSO is set to match.
            if (HW.vars.TotalMSO > 1)
            {
                rdMSO0.PerformClick();
                ActiveMSO = 0;
            }

            btnSPI.Checked = false;
            btnI2C.Checked = false;
            btnStatelist.Checked = false;
            btnTimingLA.Checked = false;
            TrigEdgeRising.PerformClick();

            // SetupKnobRate sets knobRate.Maximum to NumSampleRates - 1, so DefaultRate has to
            // fall within 0 to NumSampleRates - 1. Otherwise the assignment that follows is out of
            // range.
            SetupKnobRate();
            knobRate.Value = DefaultRate;
            cbTrigDelay.SelectedIndex = 0;

            hScrollBar1.Minimum = 0;
            hScrollBar1.Maximum = 1000;
            vScrollBar1.Minimum = -512;
            vScrollBar1.Maximum = 512;
            vScrollBarLA.Minimum = 0;
            vScrollBarLA.SmallChange = 10;
            // The logic analyzer scroll bar covers 0 to 80 in steps of 10, which is eight small
            // steps.
            vScrollBarLA.Maximum = vScrollBarLA.SmallChange * 8;
            vScrollBarLA.Value = 0;
            sbTimeCurA.Minimum = sbTimeCurB.Minimum = 0;
            sbTimeCurA.Maximum = sbTimeCurB.Maximum = 1000;
            btnAuto.PerformClick();

            knobOffset.Value = 16;
            knobOffset2.Value = 16;
            knobTriggerLevel.Value = 16;
            DisplayBtns();
            SetupKnobVDiv();
            knobVDiv.Value = 8;
            knobVDiv2.Value = 8;

            btnTimingMSO.PerformClick();
            GoCapButtonSetup();

            // Load previous settings file.

            FilePath = Application.ExecutablePath;
            // FilePath starts as the executable's path and is then handed to
            // FileLoadBasicSettings. The default settings path below is built from the same
            // executable folder.
            FileLoadBasicSettings();

            FileInfo fileNameOnly = new FileInfo(FilePath);
            string tempStgPath;
            tempStgPath = fileNameOnly.DirectoryName + "\\" + HW.vars.FileSettingsLoad + ".msd";


            // Update Cur V and T
            sbVoltCurA.Value = (int)Disp.CurAVoltsPosDbl;
            // The cursor positions may have been changed by FileLoadBasicSettings. They are copied
            // into the scroll bars, and ScrollBar.Value throws if a value falls outside Minimum to
            // Maximum.
            sbVoltCurB.Value = (int)Disp.CurBVoltsPosDbl;
            sbTimeCurA.Minimum = sbTimeCurB.Minimum = 0;
            sbTimeCurA.Maximum = sbTimeCurB.Maximum = 1000;
            sbTimeCurA.Value = Disp.CurAPos;
            sbTimeCurB.Value = Disp.CurBPos;

            // Force CH1:CH2 config check when starting up!
            if (HW.vars.DSOD[ActiveMSO].Display[0])
            {
                CH1DispOn.Checked = true;
                CH1DispOff.Checked = false;
            }
            else
            {
                CH1DispOn.Checked = false;
                CH1DispOff.Checked = true;
            }

            if (HW.vars.DSOD[ActiveMSO].Display[1])
            {
                CH2DispOn.Checked = true;
                CH2DispOff.Checked = false;
            }
            else
            {
                CH2DispOn.Checked = false;
                CH2DispOff.Checked = true;
            }

            // Exactly one settings file is opened. It is the LOADFILE file when that switch passed
            // its checks, and otherwise MSO_Settings.msd beside the executable.
            if (Disp.LoadFileAtStart)
            {
                FileOpenBody(Disp.LoadFileUser);
            }
            else
            {
                FileOpenBody(tempStgPath);
            }

            if (Disp.StartInGoMode)
            {
                // Give a small delay before starting, the USB port can lockup without it.
                System.Threading.Thread.Sleep(2000);
                // Starts a capture through the GO button's own handler.
                GoCap.PerformClick();
            }
        }

        /// <summary>
        /// Fills Disp.RateList with sample rates in ascending order and Disp.TimeDivList with the
        /// matching time per division, which SetupKnobRate labels in ns. NumSampleRates is set to
        /// 21 just before it is tested, so the 21-entry tables are the ones written. In those
        /// tables index 20 pairs 2000000000 with 50 ns/div, and index 0 pairs 200 with 500000000
        /// ns/div.
        /// </summary>
        public void SetupRateList()
        {
            HW.vars.NumSampleRates = 21;
            if (HW.vars.NumSampleRates == 22)
            {
                Disp.RateList[21] = 2000000000;
                Disp.RateList[20] = 1000000000;
                Disp.RateList[19] = 200000000;
                Disp.RateList[18] = 100000000;
                Disp.RateList[17] = 50000000;
                Disp.RateList[16] = 20000000;
                Disp.RateList[15] = 10000000;
                Disp.RateList[14] = 5000000;
                Disp.RateList[13] = 2000000;
                Disp.RateList[12] = 1000000;
                Disp.RateList[11] = 500000;
                Disp.RateList[10] = 200000;
                Disp.RateList[9] = 100000;
                Disp.RateList[8] = 50000;
                Disp.RateList[7] = 20000;
                Disp.RateList[6] = 10000;
                Disp.RateList[5] = 5000;
                Disp.RateList[4] = 2000;
                Disp.RateList[3] = 1000;
                Disp.RateList[2] = 500;
                Disp.RateList[1] = 200;
                Disp.RateList[0] = 100;

                Disp.TimeDivList[21] = 50;
                Disp.TimeDivList[20] = 100;
                Disp.TimeDivList[19] = 500;
                Disp.TimeDivList[18] = 1000;
                Disp.TimeDivList[17] = 2000;
                Disp.TimeDivList[16] = 5000;
                Disp.TimeDivList[15] = 10000;
                Disp.TimeDivList[14] = 20000;
                Disp.TimeDivList[13] = 50000;
                Disp.TimeDivList[12] = 100000;
                Disp.TimeDivList[11] = 200000;
                Disp.TimeDivList[10] = 500000;
                Disp.TimeDivList[9] = 1000000;
                Disp.TimeDivList[8] = 2000000;
                Disp.TimeDivList[7] = 5000000;
                Disp.TimeDivList[6] = 10000000;
                Disp.TimeDivList[5] = 20000000;
                Disp.TimeDivList[4] = 50000000;
                Disp.TimeDivList[3] = 100000000;
                Disp.TimeDivList[2] = 200000000;
                Disp.TimeDivList[1] = 500000000;
                Disp.TimeDivList[0] = 1000000000;
                return;
            }

            if (HW.vars.NumSampleRates == 21)
            {
                Disp.RateList[20] = 2000000000;
                Disp.RateList[19] = 1000000000;
                Disp.RateList[18] = 200000000;
                Disp.RateList[17] = 100000000;
                Disp.RateList[16] = 50000000;
                Disp.RateList[15] = 20000000;
                Disp.RateList[14] = 10000000;
                Disp.RateList[13] = 5000000;
                Disp.RateList[12] = 2000000;
                Disp.RateList[11] = 1000000;
                Disp.RateList[10] = 500000;
                Disp.RateList[9] = 200000;
                Disp.RateList[8] = 100000;
                Disp.RateList[7] = 50000;
                Disp.RateList[6] = 20000;
                Disp.RateList[5] = 10000;
                Disp.RateList[4] = 5000;
                Disp.RateList[3] = 2000;
                Disp.RateList[2] = 1000;
                Disp.RateList[1] = 500;
                Disp.RateList[0] = 200;

                Disp.TimeDivList[20] = 50;
                Disp.TimeDivList[19] = 100;
                Disp.TimeDivList[18] = 500;
                Disp.TimeDivList[17] = 1000;
                Disp.TimeDivList[16] = 2000;
                Disp.TimeDivList[15] = 5000;
                Disp.TimeDivList[14] = 10000;
                Disp.TimeDivList[13] = 20000;
                Disp.TimeDivList[12] = 50000;
                Disp.TimeDivList[11] = 100000;
                Disp.TimeDivList[10] = 200000;
                Disp.TimeDivList[9] = 500000;
                Disp.TimeDivList[8] = 1000000;
                Disp.TimeDivList[7] = 2000000;
                Disp.TimeDivList[6] = 5000000;
                Disp.TimeDivList[5] = 10000000;
                Disp.TimeDivList[4] = 20000000;
                Disp.TimeDivList[3] = 50000000;
                Disp.TimeDivList[2] = 100000000;
                Disp.TimeDivList[1] = 200000000;
                Disp.TimeDivList[0] = 500000000;
                return;
            }

            Disp.RateList[15] = 2000000000;
            Disp.RateList[14] = 1000000000;
            Disp.RateList[13] = 200000000;
            Disp.RateList[12] = 100000000;
            Disp.RateList[11] = 50000000;
            Disp.RateList[10] = 20000000;
            Disp.RateList[9] = 10000000;
            Disp.RateList[8] = 5000000;
            Disp.RateList[7] = 2000000;
            Disp.RateList[6] = 1000000;
            Disp.RateList[5] = 500000;
            Disp.RateList[4] = 200000;

            Disp.RateList[3] = 100000;
            Disp.RateList[2] = 50000;
            Disp.RateList[1] = 20000;
            Disp.RateList[0] = 1000;

            Disp.TimeDivList[15] = 50;
            Disp.TimeDivList[14] = 100;
            Disp.TimeDivList[13] = 500;
            Disp.TimeDivList[12] = 1000;
            Disp.TimeDivList[11] = 2000;
            Disp.TimeDivList[10] = 5000;
            Disp.TimeDivList[9] = 10000;
            Disp.TimeDivList[8] = 20000;
            Disp.TimeDivList[7] = 50000;
            Disp.TimeDivList[6] = 100000;
            Disp.TimeDivList[5] = 200000;
            Disp.TimeDivList[4] = 500000;

            Disp.TimeDivList[3] = 1000000;
            Disp.TimeDivList[2] = 2000000;
            Disp.TimeDivList[1] = 5000000;
            Disp.TimeDivList[0] = 10000000;

        }

        /// <summary>
        /// Rebuilds knobRate's label for every rate index. In FFT mode each label is a frequency
        /// span of half the sample rate; otherwise it is a time per division, divided by the
        /// horizontal zoom. Labels are shown in the largest unit that keeps the number at or above
        /// 1. The rate and time entries that count as RIS get a second "RIS" line. ItemStgList must
        /// hold at least NumSampleRates entries.
        /// </summary>
        private void SetupKnobRate()
        {
            SetupRateList();
            knobRate.ShowLargeScale = false;
            knobRate.ShowSmallScale = true;
            knobRate.ShowValue = true;
            knobRate.Minimum = 0;
            knobRate.Maximum = HW.vars.NumSampleRates;

            int x;
            string unitStg = "";
            int unitScale = 1;
            int zoomDiv = 1;

            if (btnFFT.Checked)
            {
                // Frequency span labels
                zoomDiv = 2;
                for (x = 0; x < HW.vars.NumSampleRates; x++)
                {
                    // A rate is divided by 2 and then scaled to a unit. For example, RateList
                    // 1000000 / 2 = 500000, which is below 1000000, so the unit is KHz. The scale
                    // becomes 1000 * 2 = 2000, and 1000000 / 2000 gives "500KHz".
                    if (Disp.RateList[x] / zoomDiv < 1000)
                    {
                        unitStg = "Hz";
                        unitScale = 1;
                    }
                    else if (Disp.RateList[x] / zoomDiv < 1000000)
                    {
                        unitStg = "KHz";
                        unitScale = 1000;
                    }
                    else if (Disp.RateList[x] / zoomDiv < 1000000000)
                    {
                        unitStg = "MHz";
                        unitScale = 1000000;
                    }
                    else
                    {
                        unitStg = "GHz";
                        unitScale = 1000000000;
                    }
                    unitScale *= zoomDiv;

                    // Only the rates above 200000000, which are 1000000000 and 2000000000, are
                    // marked RIS.
                    if (Disp.RateList[x] > 200000000)
                    {
                        unitStg += "\nRIS";
                    }
                    knobRate.ItemStgList[x] = ((double)Disp.RateList[x] / (double)unitScale).ToString() + unitStg;
                }
            }
            else
            {
                // Time per division labels
                for (x = 0; x < HW.vars.NumSampleRates; x++)
                {
                    // HorzZoomStyle 2, 3 and 4 divide the time per division by 2, 5 and 10. Any
                    // other value leaves zoomDiv at its last setting, which starts at 1.
                    switch (Disp.HorzZoomStyle)
                    {
                        case 2:
                            zoomDiv = 2;
                            break;
                        case 3:
                            zoomDiv = 5;
                            break;
                        case 4:
                            zoomDiv = 10;
                            break;
                    }

                    // For example, with zoomDiv 2, an entry of 500000 gives 250000, which is in
                    // the us range. The scale becomes 1000 * 2 = 2000, so 500000 / 2000 gives
                    // "250us/div".
                    if (Disp.TimeDivList[x] / zoomDiv < 1000)
                    {
                        unitStg = "ns/div";
                        unitScale = 1;
                    }
                    else if (Disp.TimeDivList[x] / zoomDiv >= 1000 && Disp.TimeDivList[x] / zoomDiv < 1000000)
                    {
                        unitStg = "us/div";
                        unitScale = 1000;
                    }
                    else if (Disp.TimeDivList[x] / zoomDiv >= 1000000 && Disp.TimeDivList[x] / zoomDiv < 1000000000)
                    {
                        unitStg = "ms/div";
                        unitScale = 1000000;
                    }
                    else if (Disp.TimeDivList[x] / zoomDiv >= 1000000000)
                    {
                        unitStg = "s/div";
                        unitScale = 1000000000;
                    }
                    unitScale *= zoomDiv;

                    // Entries below 200 ns, such as 50 and 100, are tagged RIS. The test uses the
                    // unzoomed value.
                    if (Disp.TimeDivList[x] < 200)
                    {
                        unitStg += "\nRIS";
                    }
                    knobRate.ItemStgList[x] = ((double)Disp.TimeDivList[x] / (double)unitScale).ToString() + unitStg;
                }
            }

            knobRate.Minimum = 0;
            knobRate.Maximum = HW.vars.NumSampleRates - 1;
            // knobRate.bKnob is disposed before SetKnobBodyColor is called. Invalidate then makes
            // the knob repaint with the new labels.
            knobRate.bKnob.Dispose();
            knobRate.SetKnobBodyColor(SystemColors.Control, 55);
            knobRate.Invalidate();
        }

        private void TrgCntLabel(string Text)
        {
            // Can be called from a worker thread. In that case it re-invokes itself on the UI
            // thread and returns, so the controls are only touched on the thread that owns them.
            if (this.InvokeRequired)
            {
                SetToddCallback d = new SetToddCallback(TrgCntLabel);
                this.Invoke(d, new object[] { Text });
                return;
            }
            tbTriggerStatus.BackColor = Color.Green;
            tbTriggerStatus.Text = "Trigger " + Text;
        }

        /// <summary>
        /// Always sets the button to "GO" on green, marshalling to the UI thread first when needed.
        /// The text argument does not change the result.
        /// </summary>
        private void ResetGoButtonText(string text)
        {
            if (this.InvokeRequired)
            {
                SetToddCallback d = new SetToddCallback(ResetGoButtonText);
                this.Invoke(d, new object[] { this.Text });
                return;
            }
            GoCap.Text = "GO";
            GoCap.BackColor = Color.Green;
        }


        // My version of cal calculations

        // RawValue is 0 to 1023
        public int CalcScreenPosFromRawCursorValue(int Top, int Height, double RawValue)
        {
            // Scales a raw value in 0 to 1023 to a row in Top to Top + Height, truncating toward
            // zero. For example, with Height 400, a raw value of 511.5 gives 511.5 / (1023 / 400)
            // = 200, so the row is Top + 200.
            return (int)(RawValue / (1023.0 / Height)) + Top;
        }

        // Vert in screen coordinates
        public double CalcRawCursorValueFromScreenPos(int Top, int Height, int Vert, int UnitNum)
        {
            // Inverse of CalcScreenPosFromRawCursorValue. The row Top + 200 with Height 400 gives
            // 200 * 1023 / 400 = 511.5.
            return (double)(Vert - Top) * (1023.0 / Height);
        }


        private int CalcScreenPosXYFromVoltage(int Mid, int Height, double Voltage, double vDiv, int UnitNum)
        {
            // Gives a pixel offset from the XY center, clamped to -Mid to Mid. For example, 1 V at
            // 0.5 V/div with DivHeight 50 gives 100, which becomes 80 when Mid is 80.
            int tmpVert = (Convert.ToInt32(Voltage / ((double)vDiv) * Disp.DivHeight));
            int Vert;
            if (tmpVert < (0 - Mid)) { Vert = 0 - Mid; }		// do not go off of screen
            else if (tmpVert > Mid) { Vert = Mid; }
            else Vert = tmpVert;
            return Vert;

        }

        private int CalcScreenPosFromVoltage(int Top, int Height, double Voltage, double vDiv, int UnitNum)
        {
            // Positive voltages move up from the vertical center, and the result is clamped to the
            // data area. For example, with Height 400, 1 V at 0.5 V/div and DivHeight 50, the row
            // is 200 - 100 = 100, plus Top.
            int tmpVert = (Height / 2 - Convert.ToInt32(Voltage / ((double)vDiv) * Disp.DivHeight));
            int Vert;

            if (tmpVert < 0) { Vert = 0; }		// do not go off of screen
            else if (tmpVert > Height) { Vert = Height; }
            else Vert = tmpVert;
            return Vert + Top;
        }


        private double CalcVoltageFromScreenPos(int Top, int Height, int Vert, byte Chan, int UnitNum)
        {
            // The magnitude of voltages just uses known values of things to convert to voltage.
            //__________________________________________________________________________________

            return ((Height / 2 - Vert + Top) / (double)Disp.DivHeight * HW.vars.DSOD[UnitNum].vDiv[Chan]);
        }
        private double CalcVoltageFromRawCursorValue(double Vtmp, byte Chan, int UnitNum)
        {
            int Vert;
            // Goes from raw value to a whole pixel and then to volts, so the result moves in steps
            // of one pixel. The channel's OffsetDbl is subtracted at the end.
            Vert = CalcScreenPosFromRawCursorValue(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, Vtmp);
            return CalcVoltageFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, Vert, Chan, UnitNum)
                - HW.vars.DSOD[UnitNum].OffsetDbl[Chan];
        }




        /// <summary>
        /// Lists decoded SPI bytes as one row each, starting at SPIScrollPos. Entries without the
        /// valid bits in MaskValid8Bit are skipped and take no row. Returns the entry after the
        /// last one looked at, where a next printed page starts.
        /// </summary>
        public int DisplaySPI(Graphics ggg, int DispLeft, int DispTop, int DispWidth, int DispHeight, int ScrollPos, byte[] DataBuffer, bool DrawBackground, bool UseColorPen, int UnitNum)
        {

            // Brush 0 is used for text. Brush 6 fills the background on screen, and when printing
            // only if PrintColorScheme is 2.
            Brush brushColor = Setup.GetBrush(0, UnitNum, 0);
            if ((Disp.ScreenDisplay == true) || (Disp.PrintColorScheme == 2))
            {
                ggg.FillRectangle(Setup.GetBrush(0, UnitNum, 6), DispLeft, DispTop, DispWidth, DispHeight);
            }

            ggg.DrawString("Sample", Disp.FontLA, brushColor, (float)DispLeft + 2, (float)DispTop);
            int i, x, StartX;
            int Spacing = Disp.FontLA.Height;

            StartX = DispLeft;
            i = DispTop + Spacing;



            // Keeps the SPI range within 0 to 999 before the loop indexes the decode arrays.
            if (Disp.SPIFirstCommand < 0) Disp.SPIFirstCommand = 0;
            if (Disp.SPILastCommand > (1000 - 1)) Disp.SPILastCommand = 1000 - 1;

            // Moves the SPI dialog's scroll bar to ScrollPos, and ScrollBar.Value throws if that
            // is outside its range. The rows themselves start at Disp.SPIScrollPos.
            SPIDlg.vScrollBar1.Value = ScrollPos;

            Int32 Count;

            // Count only goes up for rows that are drawn, so the list stops once DispHeight /
            // Spacing rows are full, or after SPILastCommand (PrintEndAddr while printing).
            for (x = Disp.SPIScrollPos, Count = 0; (x <= (Disp.ScreenDisplay ? Disp.SPILastCommand : Disp.PrintEndAddr)) && (Count < (DispHeight / Spacing)); x++)
            {
                // Entries are drawn only when every bit of MaskValid8Bit is set. Each row has a
                // four-digit index followed by the SI and SO bytes in hex, masked with Mask8bit,
                // for example "0012 SI: 3A SO: FF".
                if ((HW.vars.DSOD[ActiveMSO].SPIDecodedSIData[x] & MaskValid8Bit) == MaskValid8Bit)
                {
                    // Data
                    string temp = string.Format("{0:d4}", x) + " SI: " + string.Format("{0:X2}", HW.vars.DSOD[ActiveMSO].SPIDecodedSIData[x] & Mask8bit) + " SO: " + string.Format("{0:X2}", HW.vars.DSOD[ActiveMSO].SPIDecodedSOData[x] & Mask8bit);
                    ggg.DrawString(temp,
                                Disp.FontLA, brushColor, StartX, i);

                    // if range selector is setup, show that line, post at vertical 1/2 way
                    if (Disp.CurAPos == x)
                    {
                        ggg.DrawLine(Setup.GetPen(0, UnitNum, 1), DispLeft + 2, i + (Spacing / 2) - 2, Right, i + (Spacing / 2) - 2);
                    }
                    if (Disp.CurBPos == x)
                    {
                        ggg.DrawLine(Setup.GetPen(0, UnitNum, 2), DispLeft + 2, i + (Spacing / 2) - 2, Right, i + (Spacing / 2) - 2);
                    }
                    if (HW.vars.TrigPosition == x)
                    {
                        ggg.DrawLine(Setup.GetPen(0, UnitNum, 8), DispLeft + 2, i + (Spacing / 2) - 2, Right, i + (Spacing / 2) - 2);
                    }


                    i += Spacing;
                    Count++;
                }
            }
            // x is one past the last entry tested, whether the loop ended because the page was
            // full or because the end of the range was reached.
            return x;
        }

    }
}
