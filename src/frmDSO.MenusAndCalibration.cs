/*
 * Handles the scope form's menus and buttons for the FFT vertical scale list, probe attenuation,
 * input coupling, channel calibration runs, FFT display, math and averaging toggles, and the I2C
 * decode dialog. Every handler reads and writes shared state in HW.vars and in
 * HW.vars.DSOD[ActiveMSO], and most then call RefreshScreen or set HardwareNeedsConfiguringMSO.
 * Handlers that change acquisition settings click GoCap while GoStat is 1 before the change, and
 * click it again after the change when GoStat is 0. The calibration bodies fix the capture mode,
 * timebase, trigger, offset and coupling, then raise a calibration flag that the capture path acts
 * on.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

//This file contains the subroutines used by frmDSO.cs

namespace MSO1800
{
    partial class frmDSO : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the FFT vertical scale combo for the current FFTMode and keeps the same
        /// selected position. Modes 0 and 1 get a dBm/div list. Every other mode (2, 3, 4 or any
        /// other value) gets a mV/div or V/div list. Each list holds "Auto" plus 23 steps in a
        /// 1-2-5 pattern, 24 items in all, so an index that was valid before the rebuild is still
        /// valid after it. For example, index 5 shows 2 dBm/div in the dBm list and 20 mV/div in
        /// the voltage lists.
        /// </summary>
        private void FFTSetupVertZoomButtons ()
        {
            int a;
            // Saves the index before Items.Clear drops the selection. The combo's
            // SelectedIndexChanged handler ignores -1, so the brief empty state leaves
            // Disp.FFTVertZoomDex as it was.
            a = cbFFTVertscale.SelectedIndex;
            cbFFTVertscale.Items.Clear();
            switch (HW.vars.DSOD[ActiveMSO].FFTMode)
            {
                case 0:
                case 1:
                    cbFFTVertscale.Items.Add("Auto");
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(0.1, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(0.2, " dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(0.5, " dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(1, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(2, " dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(5, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(10, " dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(20, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(50, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(100, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(200, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(500, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(1000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(2000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(5000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(10000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(20000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(50000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(100000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(200000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(500000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(1000000, "dBm/div", 3));
                    cbFFTVertscale.Items.Add(FmtFFTNumStg(2000000, "dBm/div", 3));
                    break;
                case 2:
                case 4:
                default:
                    // The custom list and the plain list cover the same magnitudes and differ only
                    // in their units. Custom keeps everything in mV, so index 10 reads 1000
                    // mV/div, while the plain list switches to V and shows 1 V/div at that index.
                    // At the top, 20000000 mV/div and 20000 V/div are the same step.
                    if (Disp.FFTCustomVertScale)
                    {
                        cbFFTVertscale.Items.Add("Auto");
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1,"mV/div",3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(50, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(100, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(200, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(500, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(50000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(100000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(200000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(500000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1000000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2000000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5000000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10000000, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20000000, "mV/div", 3));
                    }
                    else
                    {
                        cbFFTVertscale.Items.Add("Auto");
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1,"mV/div",3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(50, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(100, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(200, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(500, "mV/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(50, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(100, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(200, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(500, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(1000, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(2000, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(5000, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(10000, "V/div", 3));
                        cbFFTVertscale.Items.Add(FmtFFTNumStg(20000, "V/div", 3));
                    }
                    break;
            }

            // Puts back the saved position. Through the combo's own handler this can also update
            // Disp.FFTVertZoomDex and the data area size.
            cbFFTVertscale.SelectedIndex = a;
        }

        /// <summary>
        /// Sets channel 1 to a 1X probe. The attenuation is stored before SetupKnobVDiv and
        /// FindNearestVDiv run, so any lookup in them that depends on ProbeAttn sees the new
        /// factor. The current volts/div is then snapped to the nearest step the rebuilt knob
        /// offers.
        /// </summary>
        private void toolStripProb1x_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].ProbeAttn[0] = 1;
            toolStripProbe.Text = "1X";
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(HW.vars.DSOD[ActiveMSO].vDiv[0], 0);
            toolStripProb1x.Checked = true;
            toolStripProb10x.Checked = false;
            RefreshScreen();
        }

        /// <summary>
        /// Channel 1 at 10X. The steps are the same as the 1X handler, with the menu check marks
        /// swapped.
        /// </summary>
        private void toolStripProb10x_Click(object sender, EventArgs e)
        {
            toolStripProbe.Text = "10X";
            HW.vars.DSOD[ActiveMSO].ProbeAttn[0] = 10;
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(HW.vars.DSOD[ActiveMSO].vDiv[0],0);
            toolStripProb1x.Checked = false;
            toolStripProb10x.Checked = true;
            RefreshScreen();
        }

        /// <summary>
        /// Channel 2 at 1X. This mirrors the channel 1 handler, using index 1 of ProbeAttn and
        /// vDiv.
        /// </summary>
        private void toolStripProb1x2_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].ProbeAttn[1] = 1;
            toolStripProbe2.Text = "1X";
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].vDiv[1] = FindNearestVDiv(HW.vars.DSOD[ActiveMSO].vDiv[1], 1);
            toolStripProb1x2.Checked = true;
            toolStripProb10x2.Checked = false;
            RefreshScreen();
        }

        /// <summary>
        /// Channel 2 at 10X, using index 1 of ProbeAttn and vDiv.
        /// </summary>
        private void toolStripProb10x2_Click(object sender, EventArgs e)
        {
            toolStripProbe2.Text = "10X";
            HW.vars.DSOD[ActiveMSO].ProbeAttn[1] = 10;
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].vDiv[1] = FindNearestVDiv(HW.vars.DSOD[ActiveMSO].vDiv[1],1);
            toolStripProb1x2.Checked = false;
            toolStripProb10x2.Checked = true;
            RefreshScreen();
        }

        /// <summary>
        /// Switches channel 1 to AC coupling, which is ACDCMode 0. A running capture is clicked off
        /// first and clicked back on at the end, so the hardware change lands between two captures.
        /// </summary>
        private void toolStripCoupleAC_Click(object sender, EventArgs e)
        {
            byte RestartScreen;
            RestartScreen = HW.vars.GoStat;
            if (RestartScreen == 1)
                GoCap.PerformClick();
            toolStripCouple.Text = "AC";
            HW.vars.DSOD[ActiveMSO].ACDCMode[0] = 0;
            toolStripCoupleAC.Checked = true;
            toolStripCoupleDC.Checked = false;
            // Only raises a flag here. The coupling reaches the instrument when the capture path
            // next configures the hardware.
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (RestartScreen == 1)
                GoCap.PerformClick();
        }

        /// <summary>
        /// Switches channel 1 to DC coupling, which is ACDCMode 0x80. The offset calibrations below
        /// write 128, which is this same DC value.
        /// </summary>
        private void toolStripCoupleDC_Click(object sender, EventArgs e)
        {
            byte RestartScreen;
            RestartScreen = HW.vars.GoStat;
            if (RestartScreen == 1)
                GoCap.PerformClick();
            toolStripCouple.Text = "DC";
            HW.vars.DSOD[ActiveMSO].ACDCMode[0] = 0x80;
            toolStripCoupleAC.Checked = false;
            toolStripCoupleDC.Checked = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (RestartScreen == 1)
                GoCap.PerformClick();
        }

        /// <summary>
        /// Channel 2 AC coupling, stored in ACDCMode[1], with the same stop, flag and restart
        /// sequence.
        /// </summary>
        private void toolStripCoupleAC2_Click(object sender, EventArgs e)
        {
            byte RestartScreen;
            RestartScreen = HW.vars.GoStat;
            if (RestartScreen == 1)
                GoCap.PerformClick();
            toolStripCouple2.Text = "AC";
            HW.vars.DSOD[ActiveMSO].ACDCMode[1] = 0;
            toolStripCoupleAC2.Checked = true;
            toolStripCoupleDC2.Checked = false;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (RestartScreen == 1)
                GoCap.PerformClick();
        }

        /// <summary>
        /// Channel 2 DC coupling, 0x80 in ACDCMode[1].
        /// </summary>
        private void toolStripCoupleDC2_Click(object sender, EventArgs e)
        {
            byte RestartScreen;
            RestartScreen = HW.vars.GoStat;
            if (RestartScreen == 1)
                GoCap.PerformClick();
            toolStripCouple2.Text = "DC";
            HW.vars.DSOD[ActiveMSO].ACDCMode[1] = 0x80;
            toolStripCoupleAC2.Checked = false;
            toolStripCoupleDC2.Checked = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (RestartScreen == 1)
                GoCap.PerformClick();
        }

        private void tDR1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void tDR2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the scroll position in Disp and redraws, so the new vertical view appears at once
        /// without touching the hardware.
        /// </summary>
        private void vScrollBar1_Scroll (object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            Disp.VertScrollPos = vScrollBar1.Value;
            RefreshScreen();
        }
        //*********************
        private void btnCalVbit200_Click(object sender, EventArgs e)
        {
        }
        //*********************

        private void btnCalVbit_Click(object sender, EventArgs e)
        {
            // Selects the channel 1 tab before the shared body runs. The body acts on
            // DSOD[ActiveMSO].ActiveCh, not on a channel passed in.
            tabVertical.SelectTab(0);
            CalVbit_body();
        }
        //*********************
        private void btnCalVbit_CH2_Click(object sender, EventArgs e)
        {
            // Same as the channel 1 button, but with the second tab selected.
            tabVertical.SelectTab(1);
            CalVbit_body();
        }
        //*********************
        private void CalVbit_body()
        {
            // Stops a running capture so the settings below are applied together.
            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();
            // CalStage 0 and the CalibrateDSOVBit flag select the volts-per-bit calibration, which
            // is run on the 50.0 volts/div lookup.
            HW.vars.DSOD[ActiveMSO].CalStage = 0;
            FindNearestVDiv(50.0, HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].CalibrateDSOVBit = true;

            // RIS factor 1 and capture mode 2 (auto) give a plain single-shot acquisition.
            // SetupCaptureModeButtons brings the buttons in line with the forced mode.
            HW.vars.RisFactor = 1;
            HW.vars.CaptureMode = 2; //CM_AUTO;
            SetupCaptureModeButtons();
            // use AUTO in case previous OFFSET value causes NORMAL to read unaligned buffer
            HW.vars.TrigPosition = 500;
            // Trigger level, offset and coupling are reset for the active channel: 0 V trigger,
            // zero offset and AC coupling (ACDCMode 0).
            HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0;

            // The timebase is fixed at a 500 sample interval with 100 points per division. The
            // trigger width is measured in samples, so 8 × 500 = 4000.
            HW.vars.sampleInterval = 500;
            HW.vars.NumDataPointsPerDivision = 100;
            HW.vars.DSOD[ActiveMSO].TrigChan = HW.vars.DSOD[ActiveMSO].ActiveCh;
            HW.vars.DSOD[ActiveMSO].TrigWidth = 8 * HW.vars.sampleInterval; // in samples not divisions
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            // Starts capturing whenever GoStat is 0 at this point, even if no capture was running
            // before the button was pressed.
            if (HW.vars.GoStat == 0)
                GoCap.PerformClick();
        }
        //**************************************************
        private void btnCalVbit10_Click(object sender, EventArgs e)
        {
            // Only the channel 1 button clears its result box before the run. The channel 2 button
            // goes straight to the body.
            tbCalVbit10_CH1.Text = "";
            tabVertical.SelectTab(0);
            CalVbit10_body();
        }
        //*********************
        private void btnCalVbit10_CH2_Click(object sender, EventArgs e)
        {
            tabVertical.SelectTab(1);
            CalVbit10_body();
        }
        //**************************************************
        private void CalVbit10_body()
        {
            // Same sequence as CalVbit_body, but with the 500.0 volts/div lookup (ten times 50)
            // and the CalibrateDSOVBitDiv10 flag.
            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();
            HW.vars.DSOD[ActiveMSO].CalStage = 0;
            FindNearestVDiv(500.0,HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].CalibrateDSOVBitDiv10 = true;

            HW.vars.RisFactor = 1;
            HW.vars.CaptureMode = 2; //CM_AUTO;
            SetupCaptureModeButtons();
            // use AUTO in case previous OFFSET value causes NORMAL to read unaligned buffer
            HW.vars.TrigPosition = 500;
            HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0;

            HW.vars.sampleInterval = 500;
            HW.vars.NumDataPointsPerDivision = 100;
            HW.vars.DSOD[ActiveMSO].TrigChan = HW.vars.DSOD[ActiveMSO].ActiveCh;
            HW.vars.DSOD[ActiveMSO].TrigWidth = 8 * HW.vars.sampleInterval; // in samples not divisions
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (HW.vars.GoStat == 0)
                GoCap.PerformClick();
        }
        //**************************************************
        private void CalOffsetBoth_Click(object sender, EventArgs e)
        {
            // Raises the first-stage flag for calibrating both offsets, clears both result boxes,
            // then clicks btnCalibrate to start the run.
            HW.vars.DSOD[ActiveMSO].CalibrateDSOOffsetBothStage1 = true;
            tbCalData.Text = "";
            tbCalData200.Text = "";
            btnCalibrate.PerformClick();
        }

        //**************************************************
        private void btnCalibrate200_Click(object sender, EventArgs e)
        {
            // find CHA_BOOL trigger  point for when VA-VB=0V)
            // calibrate offset so this point is at zero offset

            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();
            // Offset calibration at CalStage 1. Unlike Calibrate_body, this path does not snap
            // volts/div first and always triggers on channel 0.
            HW.vars.DSOD[ActiveMSO].CalStage = 1;
            HW.vars.DSOD[ActiveMSO].CalibrateDSOOffset = true;

            HW.vars.RisFactor = 1;
            HW.vars.CaptureMode = 2; //CM_AUTO;
            SetupCaptureModeButtons();
            // use AUTO in case previous OFFSET value causes NORMAL to read unaligned buffer
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            // 128 selects DC coupling. The input has to be DC coupled for the zero-offset point to
            // be measured.
            HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = 128;
            HW.vars.sampleInterval = 5;
            HW.vars.NumDataPointsPerDivision = 100;
            HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            // A sample interval of 5 is passed to CalVdivBody along with 2000, timer1, the channel
            // and the MSO index.
            HW.CalVdivBody(timer1, 2000, 5, HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
            //---------------
            if (HW.vars.GoStat == 0)
            {
                // After starting, ForceCaptureCalled is set to 1 and a capture is forced through
                // the serial port, so auto mode gets a first buffer without waiting for a trigger.
                GoCap.PerformClick();
                HW.vars.ForceCaptureCalled = 1;
                HW.ForceCaptureForAutoMode(HW.vars.serialPort1[ActiveMSO], timer1, HW.vars.DSOD[ActiveMSO].HardwareStatus, HW.vars.DSOD[ActiveMSO].DSOCtlBase,ActiveMSO);
            }
        }

        //**************************************************
        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            // Selects the channel 1 tab and runs the offset calibration body.
            tabVertical.SelectTab(0);
            Calibrate_body();
        }
        //**************************************************
        private void btnCalibrate_CH2_Click(object sender, EventArgs e)
        {
            // Selects the channel 2 tab and runs the offset calibration body.
            tabVertical.SelectTab(1);
            Calibrate_body();
        }
        //**************************************************
        private void Calibrate_body()
        {
            // find CHA_BOOL trigger  point for when VA-VB=0V)
            // calibrate offset so this point is at zero offset
            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();

            // Snaps the active channel against 50.0 volts/div before the offset flag is raised.
            // The return value is not stored here.
            FindNearestVDiv(50.0, HW.vars.DSOD[ActiveMSO].ActiveCh);

            HW.vars.DSOD[ActiveMSO].CalStage = 1;
            HW.vars.DSOD[ActiveMSO].CalibrateDSOOffset = true;

            HW.vars.RisFactor = 1;
            HW.vars.CaptureMode = 2; //CM_AUTO;
            SetupCaptureModeButtons();
            // use AUTO in case previous OFFSET value causes NORMAL to read unaligned buffer
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = 128;
            // The offset calibration runs on a 10000 sample interval and passes 10 to CalVdivBody.
            // The 200 variant uses 5 for both.
            HW.vars.sampleInterval = 10000;
            HW.vars.NumDataPointsPerDivision = 100;
            // Triggers on the channel being calibrated, not on channel 0 as the 200 variant does.
            HW.vars.DSOD[ActiveMSO].TrigChan = HW.vars.DSOD[ActiveMSO].ActiveCh;

            HW.CalVdivBody(timer1, 2000, 10, HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
            //---------------
            if (HW.vars.GoStat == 0)
            {
                // Restarts capture and forces the first auto-mode capture, as the 200 variant
                // does.
                GoCap.PerformClick();
                HW.vars.ForceCaptureCalled = 1;
                HW.ForceCaptureForAutoMode(HW.vars.serialPort1[ActiveMSO], timer1, HW.vars.DSOD[ActiveMSO].HardwareStatus, HW.vars.DSOD[ActiveMSO].DSOCtlBase, ActiveMSO);
            }
        }
        //**************************************************
        private void btnCalibrateDiv10_Click(object sender, EventArgs e)
        {
            // Selects the channel 1 tab and runs the Div10 offset calibration.
            tabVertical.SelectTab(0);
            Calibrate10_body();
        }

        private void btnCalibrateDiv10_CH2_Click(object sender, EventArgs e)
        {
            // Selects the channel 2 tab and runs the Div10 offset calibration.
            tabVertical.SelectTab(1);
            Calibrate10_body();
        }
        //**************************************************
        public void Calibrate10_body()
        {
            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();

            // The divide-by-ten offset calibration uses the 10 × 50 = 500.0 volts/div lookup and
            // the CalibrateDSOOffsetDiv10 flag. It is declared public, unlike the other bodies.
            FindNearestVDiv(10.0 * 50.0, HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].CalStage = 1;
            HW.vars.DSOD[ActiveMSO].CalibrateDSOOffsetDiv10 = true;

            HW.vars.RisFactor = 1;
            HW.vars.CaptureMode = 2; //CM_AUTO;
            SetupCaptureModeButtons();

            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.0;
            HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = 128;

            // A 500 sample interval and 100 points per division, with CalVdivBody again given 2000
            // and 10.
            HW.vars.sampleInterval = 500;
            HW.vars.NumDataPointsPerDivision = 100;
            HW.vars.DSOD[ActiveMSO].TrigChan = HW.vars.DSOD[ActiveMSO].ActiveCh;

            HW.CalVdivBody(timer1, 2000, 10, HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
            //---------------
            if (HW.vars.GoStat == 0)
            {
                // Starts capture and forces one auto-mode capture through the MSO's serial port.
                GoCap.PerformClick();
                HW.vars.ForceCaptureCalled = 1;
                HW.ForceCaptureForAutoMode(HW.vars.serialPort1[ActiveMSO], timer1, HW.vars.DSOD[ActiveMSO].HardwareStatus, HW.vars.DSOD[ActiveMSO].DSOCtlBase, ActiveMSO);
            }
        }
        //**************************************************
        private void btnCalibrateStop_Click (object sender, EventArgs e)
        {
            // Clears only the two offset calibration flags. CalibrateDSOVBit,
            // CalibrateDSOVBitDiv10 and CalibrateDSOOffsetBothStage1 keep their values. A running
            // capture is then clicked off.
            HW.vars.DSOD[ActiveMSO].CalibrateDSOOffset = HW.vars.DSOD[ActiveMSO].CalibrateDSOOffsetDiv10 = false;
            if (HW.vars.GoStat == 1)
                GoCap.PerformClick();
        }

        private void frmDSO_MouseEnter(object sender, EventArgs e)
        {
        }
        //*************************
        private void toolStripFFTWindow_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            int a;

            // Index -1 occurs while the list has no selection and is skipped.
            if (toolStripFFTWindow.SelectedIndex >= 0)
            {
                // The window choice is stored only for the active MSO, yet the FFT is recomputed
                // for every MSO from 0 to TotalMSO - 1.
                HW.vars.DSOD[ActiveMSO].FFTwindow = toolStripFFTWindow.SelectedIndex;
                for (a = 0; a < HW.vars.TotalMSO; a++)
                    CalcFFT (a);
                RefreshScreen();
            }
        }
        //*************************
        private void toolStripFFTType_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            // Maps list position to FFTMode: 0 gives 4, 1 gives 0, 2 gives 1, 3 gives 2 and 4
            // gives 3. Any other index, such as -1, leaves FFTMode unchanged but still runs the
            // rebuild below.
            switch (toolStripFFTType.SelectedIndex)
            {
                case 0: //Dual Channel
                    HW.vars.DSOD[ActiveMSO].FFTMode = 4;
                    break;
                case 1: //Power dB
                    HW.vars.DSOD[ActiveMSO].FFTMode = 0;
                    break;
                case 2: //Linear RMS
                    HW.vars.DSOD[ActiveMSO].FFTMode = 1;
                    break;
                case 3: //dBVPeak
                    HW.vars.DSOD[ActiveMSO].FFTMode = 2;
                    break;
                case 4://dBVRMS
                    HW.vars.DSOD[ActiveMSO].FFTMode = 3;
                    break;
            }
            // Must follow the mode change because the scale list is chosen from FFTMode. For
            // example, picking Linear RMS (index 2) sets mode 1 and brings up the dBm/div list.
            FFTSetupVertZoomButtons ();
            int a;
            for (a = 0; a < HW.vars.TotalMSO; a++)
                CalcFFT (a);
            RefreshScreen();
        }
        //*************************
        private void storeFFTToMemoryToolStripMenuItem_Click (object sender, System.EventArgs e)
        {
            int a;
            // Copies the first FFTSamples entries of trace 0's current FFT into the memory trace.
            // Other trace indexes are left alone.
            for (a = 0; a < HW.vars.DSOD[ActiveMSO].FFTSamples; a++)
                HW.vars.DSOD[ActiveMSO].FFTMemRe[0][a] = HW.vars.DSOD[ActiveMSO].FFTDataRe[0][a];
            RefreshScreen();
        }
        //*************************
        private void storeAverageToMemoryToolStripMenuItem_Click (object sender, System.EventArgs e)
        {
            int a;

            // Same copy as above, but the source is the running average buffer of trace 0.
            for (a = 0; a < HW.vars.DSOD[ActiveMSO].FFTSamples; a++)
                HW.vars.DSOD[ActiveMSO].FFTMemRe[0][a] = HW.vars.DSOD[ActiveMSO].FFTAvgRe[0][a];
            RefreshScreen();
        }
        //*************************
        private void cbFFTVertscale_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            // Ignores -1, which the combo reports while FFTSetupVertZoomButtons clears and refills
            // it.
            if (cbFFTVertscale.SelectedIndex >= 0)
            {
                Disp.FFTVertZoomDex = cbFFTVertscale.SelectedIndex;
                // Stores the zoom index, then recomputes the data area from the form's current
                // width and height so the new scale is used.
                CalcDataAreaSize (this.Width, this.Height);
            }
        }
        //*************************
        private void FFTDispFFT_Click (object sender, System.EventArgs e)
        {
            // Toggles the live FFT trace. The chained assignment sets the menu check and
            // FFTDispFFTBuf[0] to the same value, so the two cannot drift apart.
            if (FFTDispFFT.Checked)
                FFTDispFFT.Checked = HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[0] = false;
            else
                FFTDispFFT.Checked = HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[0] = true;
            RefreshScreen();
        }
        //*************************
        private void FFTDispMemory_Click (object sender, System.EventArgs e)
        {
            // Toggles display of the memory trace, keeping the check mark and FFTDispMem[0] equal.
            if (FFTDispMemory.Checked)
                FFTDispMemory.Checked = HW.vars.DSOD[ActiveMSO].FFTDispMem[0] = false;
            else
                FFTDispMemory.Checked = HW.vars.DSOD[ActiveMSO].FFTDispMem[0] = true;
            RefreshScreen();
        }
        //*************************
        private void FFTDispAvg_Click (object sender, System.EventArgs e)
        {
            // Toggles display of the averaged trace, keeping the check mark and FFTDispAvg[0]
            // equal.
            if (FFTDispAvg.Checked)
                FFTDispAvg.Checked = HW.vars.DSOD[ActiveMSO].FFTDispAvg[0] = false;
            else
                FFTDispAvg.Checked = HW.vars.DSOD[ActiveMSO].FFTDispAvg[0] = true;
            RefreshScreen();
        }
        //*************************
        private void FFTDispAVGminusMEM_Click (object sender, System.EventArgs e)
        {
            // FFTMath[0] is 0 for no math, 1 for average minus memory and 2 for memory minus
            // average. Turning either option on unchecks the other, so only one math mode is
            // active at a time. Turning the checked one off returns to 0.
            if (FFTDispAVGminusMEM.Checked)
            {
                FFTDispAVGminusMEM.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[0] = 0;
            }
            else
            {
                FFTDispAVGminusMEM.Checked = true;
                FFTDispMEMminusAVG.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[0] = 1;
            }
            RefreshScreen();
        }
        //*************************
        private void FFTDispMEMminusAVG_Click (object sender, System.EventArgs e)
        {
            // The opposite subtraction, FFTMath[0] = 2. It clears the average-minus-memory check
            // when switched on.
            if (FFTDispMEMminusAVG.Checked)
            {
                FFTDispMEMminusAVG.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[0] = 0;
            }
            else
            {
                FFTDispMEMminusAVG.Checked = true;
                FFTDispAVGminusMEM.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[0] = 2;
            }
            RefreshScreen();
        }
        //*************************
        private void FFToolStripAvgOn_Click (object sender, System.EventArgs e)
        {
            // Toggles averaging for trace 0. No redraw follows, so the change shows on the next
            // refresh.
            if (FFToolStripAvgOn.Checked)
                FFToolStripAvgOn.Checked = HW.vars.DSOD[ActiveMSO].FFTAvgStat[0] = false;
            else
                FFToolStripAvgOn.Checked = HW.vars.DSOD[ActiveMSO].FFTAvgStat[0] = true;
        }
        //*************************
        private void FFTToolStripAVGreset_Click (object sender, System.EventArgs e)
        {
            // Zeroes the capture count and clears the average buffer together, so the next capture
            // starts a fresh average.
            HW.vars.DSOD[ActiveMSO].FFTAVGCaptureCount[0] = 0;
            HW.vars.FFTResetBuffer(HW.vars.DSOD[ActiveMSO].FFTAvgRe[0]);
            RefreshScreen();
        }
        //*************************
        private void FFTReset10_Click (object sender, System.EventArgs e)
        {
            // The reset items work like radio buttons. All the others are unchecked first.
            // Clicking an unchecked item sets its count, for example 10 here. Clicking it again
            // while checked sets the count to 0 and checks Off.
            FFTResetOff.Checked = FFTReset20.Checked = FFTReset50.Checked = FFTReset100.Checked = false;
            if (!FFTReset10.Checked)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 10;
                FFTReset10.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 0;
                FFTReset10.Checked = false;
                FFTResetOff.Checked = true;
            }
        }
        //*************************
        private void FFTReset20_Click (object sender, System.EventArgs e)
        {
            // Same as the 10 item, but with a count of 20.
            FFTResetOff.Checked = FFTReset10.Checked = FFTReset50.Checked = FFTReset100.Checked = false;
            if (!FFTReset20.Checked)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 20;
                FFTReset20.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 0;
                FFTReset20.Checked = false;
                FFTResetOff.Checked = true;
            }
        }
        //*************************
        private void FFTReset50_Click (object sender, System.EventArgs e)
        {
            // Same as the 10 item, but with a count of 50.
            FFTResetOff.Checked = FFTReset10.Checked = FFTReset20.Checked = FFTReset100.Checked = false;
            if (!FFTReset50.Checked)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 50;
                FFTReset50.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 0;
                FFTReset50.Checked = false;
                FFTResetOff.Checked = true;
            }
        }
        //*************************
        private void FFTReset100_Click (object sender, System.EventArgs e)
        {
            // Same as the 10 item, but with a count of 100.
            FFTResetOff.Checked = FFTReset10.Checked = FFTReset20.Checked = FFTReset50.Checked = false;
            if (!FFTReset100.Checked)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 100;
                FFTReset100.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 0;
                FFTReset100.Checked = false;
                FFTResetOff.Checked = true;
            }
        }
        //*************************
        private void FFTResetOff_Click (object sender, System.EventArgs e)
        {
            // A count of 0 is the "off" setting. Off stays checked even when it was already
            // checked.
            HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[0] = 0;
            FFTReset10.Checked = FFTReset20.Checked = FFTReset50.Checked = FFTReset100.Checked = false;
            FFTResetOff.Checked = true;
        }

        //****************************
        private void btnI2C_Click(object sender, EventArgs e)
        {
            // Sets the help keyword for tbTrigWord on every click, then toggles the I2C dialog.
            helpProvider1.SetHelpKeyword(tbTrigWord, "1035");
            if (btnI2C.Checked)
            {
                // Unchecking disposes the current dialog. The next check creates a new one rather
                // than reusing it.
                btnI2C.Checked = false;
                I2CDlg.Dispose();
            }
            else
            {
                // Gives the new dialog a reference back to this form, shows it, and then has it
                // decode the current logic data into I2CDecodedData, which is passed by reference
                // so the result lands in the shared DSOD record.
                I2CDlg = new I2C();
                I2CDlg.frm1 = this;

                I2CDlg.Show();
                btnI2C.Checked = true;
                I2CDlg.Translate(HW.vars.DSOD[ActiveMSO].LogicData, ref HW.vars.DSOD[ActiveMSO].I2CDecodedData);
            }
        }
    }
}
