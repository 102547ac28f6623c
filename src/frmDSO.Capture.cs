/*
 * Runs the scope's capture cycle from the Go button and the timer1 ticks. GoCap_Click flips the
 * shared HW.vars.GoStat run flag and either starts or stops capture, and each tick goes to demo
 * simulation, regular capture or auto setup, depending on ActiveMSO's hardware status and
 * AutoSetupMode. Regular capture polls each unit over serial and handles each finished capture:
 * FFT averaging, SPI/I2C decoding, redraw, optional datalog files, re-arming by CaptureMode, and
 * calibration averaging. Auto setup measures one channel and steps the V/div knob, the rate knob
 * and the offset over successive captures. It then leaves auto mode through GoCap.PerformClick.
 * The handlers switch timer1 off while they work and switch it back on before the tick ends.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Toggles GoStat between 0 and 1; any other value passes through with no action. The
        /// calibration passes and auto setup also come here through GoCap.PerformClick. With
        /// hardware, a stop goes through StopHit and a start through GoHit, and both hand timer1
        /// over. In demo mode the timer is switched directly, and a start also clears each unit's
        /// capture state.
        /// </summary>
        private void GoCap_Click(System.Object sender, System.EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1005");
            // Only unit 0's status picks the branch, even when TotalMSO is greater than 1.
            if (HW.vars.DSOD[0].HardwareStatus == HW.vars.HARDWARE_FOUND)
            {
                if (HW.vars.GoStat == 1)
                {
                    HW.vars.GoStat = 0;
                    // Any stop also clears auto setup, so the next start ticks into regular
                    // capture unless AutoSetupMode is set again.
                    AutoSetupMode = false;
                    GoCapButtonSetup();
                    // needed to prevent possible data overrun in bulk read FIFO
                    HW.StopHit(timer1);
                    return;
                }
                else if (HW.vars.GoStat == 0)
                {
                    // The TDR setup runs before GoStat becomes 1 and before GoHit, so it is in
                    // place when capture starts.
                    if (Disp.DisplayMode == (byte)DispModes.DISP_TDR)
                        SetupTDR();
                    HW.vars.GoStat = 1;
                    GoCapButtonSetup();
                    // The trigger status box is reset to its waiting look on every start.
                    tbTriggerStatus.BackColor = Color.White;
                    tbTriggerStatus.Text = "Wait for Trig ";
                    // start hardware
                    HW.GoHit(timer1);
                    return;
                }
            }
            else if (HW.vars.GoStat == 1)
            {
                HW.vars.GoStat = 0;
                AutoSetupMode = false;
                GoCapButtonSetup();
                timer1.Enabled = false;
                return;
            }
            else if (HW.vars.GoStat == 0)
            {
                // ResetCaptureCount
                HW.vars.GoStat = 1;
                GoCapButtonSetup();
                tbTriggerStatus.BackColor = Color.White;
                tbTriggerStatus.Text = "Wait for Trig ";
                // The counters and the channel 0 FFT average are cleared only on this demo start.
                // The hardware start above leaves them as they were.
                for (int iMSO = 0; iMSO < HW.vars.TotalMSO; iMSO++)
                {
                    HW.vars.DSOD[iMSO].DataValid = false;
                    HW.vars.DSOD[iMSO].TriggerCnt = 0;
                    // Only channel 0 is reset, because timer1_Tick_DemoMode averages only channel
                    // 0.
                    if (HW.vars.DSOD[iMSO].FFTAvgStat[0])
                    {
                        HW.vars.DSOD[iMSO].FFTAVGCaptureCount[0] = 0;
                        HW.vars.FFTResetBuffer(HW.vars.DSOD[iMSO].FFTAvgRe[0]);
                    }
                }
                // From here on each tick goes to timer1_Tick_DemoMode, because the hardware status
                // is not HARDWARE_FOUND.
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// For each unit, SimulateData fills SimulateDataStg. A true result counts a trigger and,
        /// in FFT mode, adds to the channel 0 average. The screen is redrawn for every unit,
        /// whether or not data arrived. The timer is switched back on only for CaptureMode 0 or 1.
        /// Any other mode ends the run with GoStat 0 and leaves the timer off.
        /// </summary>
        private void timer1_Tick_DemoMode()
        {
            tmpTimerStat = true;
            string iStatus;
            int iMSO;
            for (iMSO = 0; iMSO < HW.vars.TotalMSO; iMSO++)
            {
                iStatus = HW.vars.DSOD[iMSO].TrigLAWord.PadLeft(8, 'X').ToUpper();
                SimulateDataStg = "";
                // The timer stays off while this unit is simulated and drawn, and it is switched
                // back on below only for CaptureMode 0 or 1.
                timer1.Enabled = false;
                if (HW.SimulateData(timer1, ref SimulateDataStg, iMSO))
                {
                    HW.vars.DSOD[iMSO].TriggerCnt += 1;
                    if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
                    {
                        // The average restarts once the capture count reaches a nonzero reset
                        // count. With a reset count of 4, captures one to four build up the
                        // buffer. The fifth clears it, adds itself and leaves the count at 1. A
                        // reset count of 0 never clears.
                        if ((HW.vars.DSOD[iMSO].FFTAvgResetCount[0] > 0)
                            && (HW.vars.DSOD[iMSO].FFTAVGCaptureCount[0] >= HW.vars.DSOD[iMSO].FFTAvgResetCount[0]))
                        {
                            HW.vars.DSOD[iMSO].FFTAVGCaptureCount[0] = 0;
                            HW.vars.FFTResetBuffer(HW.vars.DSOD[iMSO].FFTAvgRe[0]);
                        }
                        HW.frm1.CalcFFT(iMSO);
                        HW.vars.DSOD[iMSO].FFTAVGCaptureCount[0] += 1;
                    }
                }

                RefreshScreen();
                // This is checked once per unit, so in a run that ends, the first unit already
                // sets GoStat to 0 while later units are still simulated.
                if (HW.vars.CaptureMode == 1 || HW.vars.CaptureMode == 0)
                    timer1.Enabled = true;
                else
                {
                    HW.vars.GoStat = 0;
                    GoCapButtonSetup();
                }
            }
        }

        /// <summary>
        /// For each unit, this notes whether the LA trigger word is unset. While GoStat is 1, it
        /// reads the serial port and handles a finished capture. It then forces a capture for auto
        /// triggering, reconfigures the unit if flagged, and outputs pattern data. After the loop
        /// the timer comes back on unless exit-after-capture is set or CaptureMode is 2.
        /// </summary>
        private void timer1_Tick_RegularCapture()
        {
            tmpTimerStat = true;

            int i;
            // Once one unit's word is unset, this stays true for every later unit in the same
            // tick.
            bool TrigWordUnset = false;
            string iStatus;
            int iMSO;
            for (iMSO = 0; iMSO < HW.vars.TotalMSO; iMSO++)
            {
                // An empty word, or up to eight X characters in either case, pads and upper-cases
                // to "XXXXXXXX" and counts as unset. "1x" becomes "XXXXXX1X" and does not count.
                iStatus = HW.vars.DSOD[iMSO].TrigLAWord.PadLeft(8, 'X').ToUpper();

                if (iStatus == "XXXXXXXX")
                {
                    TrigWordUnset = true;
                }

                if (HW.vars.GoStat == 1)
                {
                    HW.ReadSerial(HW.vars.serialPort1[iMSO], timer1, iMSO);
                    // CaptureDone is cleared to 0 further down once the capture is handled, so
                    // each finished capture is processed only once.
                    if (HW.vars.CaptureDone[iMSO] == 1)
                    {
                        if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
                        {
                            int iChan;
                            // Each channel keeps its own capture count and reset count. A reset
                            // count of 0 turns the reset off, so that channel keeps averaging
                            // without limit.
                            for (iChan = 0; iChan < HW.vars.DSOD[iMSO].NumDSOCh; iChan++)
                            {
                                if ((HW.vars.DSOD[iMSO].FFTAvgResetCount[iChan] > 0) && (HW.vars.DSOD[iMSO].FFTAVGCaptureCount[iChan] >= HW.vars.DSOD[iMSO].FFTAvgResetCount[iChan]))
                                {
                                    HW.vars.DSOD[iMSO].FFTAVGCaptureCount[iChan] = 0;
                                    HW.vars.FFTResetBuffer(HW.vars.DSOD[iMSO].FFTAvgRe[iChan]);
                                }
                                 CalcFFT(iMSO);
                                HW.vars.DSOD[iMSO].FFTAVGCaptureCount[iChan] += 1;
                            }
                        }
                        // The decoders read this unit's LogicData and write, by ref, into this
                        // same unit's decoded fields, so each unit keeps its own decoded results.
                        if (btnSPI.Checked)
                            SPIDlg.SPITranslate(HW.vars.DSOD[iMSO].LogicData, ref HW.vars.DSOD[iMSO].SPIDecodedSOData, ref HW.vars.DSOD[iMSO].SPIDecodedSIData);
                        if (btnI2C.Checked)
                            I2CDlg.Translate(HW.vars.DSOD[iMSO].LogicData, ref HW.vars.DSOD[iMSO].I2CDecodedData);
                        // The timer is off while the title, redraw, datalog dialogs and file
                        // writes run. The check after the loop switches it back on.
                        timer1.Enabled = false;
                        this.Text = ModelStg + ": Data captured at: " + HW.vars.DSOD[iMSO].CaptureTime;

                        RefreshScreen();
                        HW.vars.CaptureDone[iMSO] = 0;
                        // Clearing ForceCaptureCalled lets the auto-mode forced capture be sent
                        // again for the next capture.
                        HW.vars.ForceCaptureCalled = 0;

                        // data logging
                        if (Disp.DataLog)
                        {
                            // The folder is created if missing and then checked again. If it still
                            // does not exist, the file goes to the personal documents folder
                            // instead.
                            if (!Directory.Exists(Disp.DataLogFolderName))
                            {
                                Directory.CreateDirectory((string)(Disp.DataLogFolderName));
                            }
                            // don't use Datalog folder if programs folder is deleted
                            string DataFileName;
                            if (!Directory.Exists((string)(Disp.DataLogFolderName)))
                            {
                                MessageBox.Show(("Datalog folder(" + Disp.DataLogFolderName + ") can not be created. Data saved to My Documents"));
                                // The name is the folder, the log name, "_", the serial number and
                                // the counter padded to six digits. With log name "run", serial
                                // 1234 and counter 42 it ends in "run_1234000042". The extension
                                // is added when saving.
                                DataFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Disp.DataLogFileName + "_" + HW.vars.DSOD[iMSO].SerialNumber.ToString() + String.Format("{0:d6}", Disp.DataLogCounter);
                            }
                            else
                            {
                                DataFileName = Disp.DataLogFolderName + "\\" + Disp.DataLogFileName + "_" + HW.vars.DSOD[iMSO].SerialNumber.ToString() + String.Format("{0:d6}", Disp.DataLogCounter);
                            }
                            // 999999 is the largest value that fits in six digits. At that cap the
                            // user either resets the counter to 0 or turns datalogging off. This
                            // capture is still saved under the name already built.
                            if (Disp.DataLogCounter < 999999)
                            {
                                Disp.DataLogCounter += 1;
                            }
                            else if ((DialogResult)(MessageBox.Show("Maximum value for datalog counter reached. Do you want to reset it to 0? Selecting NO will turn off datalogging.", ModelStg, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes)
                            {
                                Disp.DataLogCounter = 0;
                            }
                            else
                            {
                                Disp.DataLog = false;
                            }
                            // In FFT mode both the .fft and .msd files are written with the same
                            // base name.
                            if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
                            {
                                FileSaveBodyFFT(DataFileName + ".fft", ".fft");
                                FileSaveBody(DataFileName + ".msd", ".msd", true);
                            }
                            else
                                FileSaveBody(DataFileName + ".msd", ".msd", true);
                        }
                        // Leaving the loop here skips the other units. The check after the loop
                        // does not switch the timer back on, because ExitAfterCapture is set.
                        if (Disp.ExitAfterCapture)
                        {
                            Application.Exit();
                            break;
                        }

                        // Modes 0 and 1 re-arm this unit through DSOGoLoop. Any other mode ends
                        // the run only once no unit has a TriggerCnt of 0.
                        if (HW.vars.CaptureMode == 1)
                            HW.DSOGoLoop(HW.vars.serialPort1[iMSO], timer1, iMSO);
                        else if (HW.vars.CaptureMode == 0)
                        {
                            HW.DSOGoLoop(HW.vars.serialPort1[iMSO], timer1, iMSO);
                        }
                        else
                        {
                            bool ExitLoop = true;
                            for (i = 0; i < HW.vars.TotalMSO; i += 1)
                            {
                                if (HW.vars.DSOD[i].TriggerCnt == 0)
                                    ExitLoop = false;
                            }
                            if (ExitLoop)
                            {
                                HW.vars.GoStat = 0;
                                GoCapButtonSetup();
                            }
                        }

                        // Calibration always acts on ActiveMSO, whatever unit the loop is on. A
                        // sampleInterval above 5 uses CalBody for the active channel; otherwise
                        // CalBody200 is used. The offset flag and the div-10 offset flag make the
                        // same calls.
                        if (HW.vars.DSOD[ActiveMSO].CalibrateDSOOffset)
                        {
                            if (HW.vars.sampleInterval > 5)
                                HW.CalBody(timer1, HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
                            else
                                HW.CalBody200(timer1, ActiveMSO);
                        }
                        else if (HW.vars.DSOD[ActiveMSO].CalibrateDSOOffsetDiv10)
                        {
                            if (HW.vars.sampleInterval > 5)
                                HW.CalBody(timer1, HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
                            else
                                HW.CalBody200(timer1, ActiveMSO);
                        }
                        // Keeps a running mean over ten passes: (old × CalStage + new) / (CalStage
                        // + 1). If CalVBit returns 20, 22 and 24, then with the 0.1 scale vbit
                        // goes 2.0, 2.1, 2.2.
                        if (HW.vars.DSOD[ActiveMSO].CalibrateDSOVBit)
                        {
                            if (HW.vars.DSOD[ActiveMSO].CalStage == 0)
                                HW.vars.DSOD[ActiveMSO].vbit[HW.vars.DSOD[ActiveMSO].ActiveCh] = 0.1 * HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
                            else
                                HW.vars.DSOD[ActiveMSO].vbit[HW.vars.DSOD[ActiveMSO].ActiveCh] = (HW.vars.DSOD[ActiveMSO].vbit[HW.vars.DSOD[ActiveMSO].ActiveCh] * HW.vars.DSOD[ActiveMSO].CalStage + 0.1 * HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO)) / (HW.vars.DSOD[ActiveMSO].CalStage + 1);
                            HW.vars.DSOD[ActiveMSO].CalStage += 1;
                            if (HW.vars.DSOD[ActiveMSO].ActiveCh == 0)
                                tbCalVbit_CH1.Text = HW.vars.DSOD[ActiveMSO].vbit[HW.vars.DSOD[ActiveMSO].ActiveCh].ToString("F4");
                            else
                                tbCalVbit_CH2.Text = HW.vars.DSOD[ActiveMSO].vbit[HW.vars.DSOD[ActiveMSO].ActiveCh].ToString("F4");
                            tbCalData200.Text = "";
                            // CalStage is shared by all three averaging modes and is not reset in
                            // this method. Until it reaches 10, each pass goes through GoCap_Click
                            // again by PerformClick.
                            if (HW.vars.DSOD[ActiveMSO].CalStage >= 10)
                                HW.vars.DSOD[ActiveMSO].CalibrateDSOVBit = false;
                            else
                                GoCap.PerformClick();
                        }
                        // Uses the same running mean as vbit but without the 0.1 scale, and the
                        // result goes to the div-10 box for the active channel.
                        if (HW.vars.DSOD[ActiveMSO].CalibrateDSOVBitDiv10)
                        {
                            if (HW.vars.DSOD[ActiveMSO].CalStage == 0)
                                HW.vars.DSOD[ActiveMSO].vbitDiv10[HW.vars.DSOD[ActiveMSO].ActiveCh] = HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO); 
                            else
                                HW.vars.DSOD[ActiveMSO].vbitDiv10[HW.vars.DSOD[ActiveMSO].ActiveCh] = (HW.vars.DSOD[ActiveMSO].vbitDiv10[HW.vars.DSOD[ActiveMSO].ActiveCh] * HW.vars.DSOD[ActiveMSO].CalStage + (HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO))) / (HW.vars.DSOD[ActiveMSO].CalStage + 1);
                            HW.vars.DSOD[ActiveMSO].CalStage += 1;
                            if (HW.vars.DSOD[ActiveMSO].ActiveCh == 0)
                                tbCalVbit10_CH1.Text = HW.vars.DSOD[ActiveMSO].vbitDiv10[HW.vars.DSOD[ActiveMSO].ActiveCh].ToString("F4");
                            else
                                tbCalVbit10_CH2.Text = HW.vars.DSOD[ActiveMSO].vbitDiv10[HW.vars.DSOD[ActiveMSO].ActiveCh].ToString("F4");
                            tbCalData200.Text = "";
                            if (HW.vars.DSOD[ActiveMSO].CalStage >= 10)
                                HW.vars.DSOD[ActiveMSO].CalibrateDSOVBitDiv10 = false;
                            else
                                GoCap.PerformClick();
                        }
                        // Uses the same unscaled running mean. The result is always shown in the
                        // CH1 box, whichever channel is active.
                        if (HW.vars.DSOD[ActiveMSO].CalibrateDSOVBit200)
                        {
                            if (HW.vars.DSOD[ActiveMSO].CalStage == 0)
                                HW.vars.DSOD[ActiveMSO].vbit200[HW.vars.DSOD[ActiveMSO].ActiveCh] = HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO);
                            else
                                HW.vars.DSOD[ActiveMSO].vbit200[HW.vars.DSOD[ActiveMSO].ActiveCh] = (HW.vars.DSOD[ActiveMSO].vbit200[HW.vars.DSOD[ActiveMSO].ActiveCh] * HW.vars.DSOD[ActiveMSO].CalStage + (HW.CalVBit(HW.vars.DSOD[ActiveMSO].ActiveCh, ActiveMSO))) / (HW.vars.DSOD[ActiveMSO].CalStage + 1);
                            HW.vars.DSOD[ActiveMSO].CalStage += 1;
                            tbCalVbit200msa_CH1.Text = HW.vars.DSOD[ActiveMSO].vbit200[HW.vars.DSOD[ActiveMSO].ActiveCh].ToString("F4");
                            tbCalData200.Text = "";
                            if (HW.vars.DSOD[ActiveMSO].CalStage >= 10)
                                HW.vars.DSOD[ActiveMSO].CalibrateDSOVBit200 = false;
                            else
                                GoCap.PerformClick();
                        }
                    }
                    // Sends at most one forced capture per capture cycle when TrigChan is 2 and
                    // some unit's trigger word is unset so far. The guard is cleared when a
                    // capture is handled.
                    if (HW.vars.DSOD[iMSO].TrigChan == 2 & TrigWordUnset && HW.vars.ForceCaptureCalled == 0)
                    {
                        HW.vars.ForceCaptureCalled = 1;
                        HW.ForceCaptureForAutoMode(HW.vars.serialPort1[iMSO], timer1, HW.vars.DSOD[iMSO].HardwareStatus, HW.vars.DSOD[iMSO].DSOCtlBase, iMSO);
                    }
                    // Reconfigures only when neither serial read is busy, so a read in progress is
                    // not cut off. The input buffer is then cleared so old bytes are not read as
                    // new data, and DSOGoLoop re-arms the unit. A failed discard shows a message
                    // and the loop carries on.
                    if ((HW.vars.DSOD[iMSO].HardwareNeedsConfiguringMSO || HW.vars.DSOD[iMSO].HardwareNeedsConfiguringPG || HW.vars.DSOD[iMSO].HardwareNeedsConfiguringDAC))
                    {
                        if (!HW.vars.DSOD[iMSO].ReadSerialTrigStatBusy && !HW.vars.DSOD[iMSO].ReadSerialBufferBusy)
                        {
                            if ((timer1.Enabled))
                                timer1.Enabled = false;
                            HW.ResetFSM(HW.vars.serialPort1[iMSO], timer1, HW.vars.DSOD[iMSO].HardwareStatus, HW.vars.DSOD[iMSO].DSOCtlBase, iMSO);
                            try
                            {
                                HW.vars.serialPort1[iMSO].DiscardInBuffer();
                            }
                            catch
                            {
                                MessageBox.Show("serial error (4A)");
                            }
                            HW.DSOGoLoop(HW.vars.serialPort1[iMSO], timer1, iMSO);
                        }
                    }
                    // output pattern generator data if needed
                    if (HW.vars.OutputPGDataNow)
                    {
                        HW.PatternManualGO(HW.vars.serialPort1[iMSO], timer1, iMSO);
                        HW.vars.OutputPGDataNow = false;
                    }
                }
                tmpTimerStat = false;
            }

            // Mode 2 leaves the timer off once a handler has switched it off.
            if (!Disp.ExitAfterCapture & !timer1.Enabled & HW.vars.CaptureMode != 2)
                timer1.Enabled = true;
        }

        // returns what to do next in consideration of extreme values
        private bool AutoSetupVDivAdjust(byte Chan, int Val)
        {
            // A negative Val moves the chosen knob one step down and a positive Val one step up.
            // The size of Val does not matter, and 0 changes nothing. Chan 1 drives knobVDiv2,
            // Chan 0 drives knobVDiv, and other channels do nothing. False comes back only when
            // the knob is already at 0 and must go lower; callers treat that as auto setup done.
            // At Maximum an upward step is skipped and true is still returned.
            bool Status = true;
            if (Val < 0)
            {
                if (Chan == 1)
                {
                    if (knobVDiv2.Value >= 1)
                        knobVDiv2.Value -= 1;
                    else if (knobVDiv2.Value <= 0)
                    {
                        MessageBox.Show("Signal source peak to peak voltage too low or too slow. Auto setup turned off");
                        Status = false;
                    }
                }
                else if (Chan == 0)
                {
                    if (knobVDiv.Value >= 1)
                        knobVDiv.Value -= 1;
                    else if (knobVDiv.Value <= 0)
                    {
                        MessageBox.Show("Signal source peak to peak voltage too low or too slow. Auto setup turned off");
                        Status = false;
                    }
                }
            }
            else if (Val > 0)
            {
                if (Chan == 1)
                {
                    if (knobVDiv2.Value < knobVDiv2.Maximum)
                        knobVDiv2.Value += 1;
                }
                else if (Chan == 0)
                {
                    if (knobVDiv.Value < knobVDiv.Maximum)
                        knobVDiv.Value += 1;
                }
            }
            return (Status);
        }

        /// <summary>
        /// Works only on ActiveMSO. Each finished capture is measured and at most one set of knob
        /// and offset steps is taken. Auto mode is left through GoCap.PerformClick once the signal
        /// has settled, or after more than 50 triggers. The reconfigure and pattern output block at
        /// the end runs on every tick, with or without a finished capture.
        /// </summary>
        private void timer1_Tick_AutoSetup()
        {
            tmpTimerStat = true;

            string iStatus;
            iStatus = HW.vars.DSOD[ActiveMSO].TrigLAWord.PadLeft(8, 'X').ToUpper();
            if (HW.vars.GoStat == 1)
            { 
                HW.ReadSerial(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                if (HW.vars.CaptureDone[ActiveMSO] == 1)
                {

                    if (timer1.Enabled)
                        timer1.Enabled = false;

                    double period;
                    int np1 = 0, np2 = 0;
                    byte Chan = 0;
                    // The trigger channel is used if it is 0 or 1, otherwise the active channel,
                    // and 0 as a last resort. A TrigChan of 2 with ActiveCh 1 measures channel 1.
                    Chan = (byte)HW.vars.DSOD[ActiveMSO].TrigChan;
                    if (Chan != 0 && Chan != 1)
                        Chan = HW.vars.DSOD[ActiveMSO].ActiveCh;
                    if (Chan != 0 && Chan != 1)
                        Chan = 0;
                    double OldOffset = 0, mymax, mymin;
                    bool PeriodCorrect = false, AmpCorrect = false;
                    bool AutoSetupDone = false;
                    bool AutoSetupNoChange = false;
                    string Edge = "";

                    // Min and max are taken over samples 0 to 1000 of the chosen channel, with its
                    // offset passed in.
                    mymin = MeasureSetup.GetMin(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[Chan], 0, 1000, HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan]);
                    mymax = MeasureSetup.GetMax(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[Chan], 0, 1000, HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan]);
                    double A_plus, A_neg, deltaV;//voltage gnd offset delta
                    // Levels at 80%, 20% and 50% of the span from max down to min. With min -1 V
                    // and max 3 V: RHigh = -0.2, RLow = 2.2, RMiddle = 1.0. RHigh goes in as the period
                    // search's low level and RLow as its high level.
                    double RHigh = (mymin - mymax) * 0.8 + mymax;
                    double RLow = (mymin - mymax) * 0.2 + mymax;
                    double RMiddle = (mymin - mymax) * 0.5 + mymax;
                    double Amp = mymax - mymin;
                    double dMinOffset;
                    // The gap between the first two offset list entries is the smallest offset
                    // step. A shift smaller than it counts as no change.
                    dMinOffset = HW.vars.DSOD[ActiveMSO].OffsetList[Chan][1] - HW.vars.DSOD[ActiveMSO].OffsetList[Chan][0];//the min offset of offset list

                    // The sample spacing passed in is sampleInterval divided by RisFactor. Below,
                    // a result under 3 steps the rate knob down, and only a result of 3 or more
                    // lets the offset logic run.
                    period = MeasureSetup.GetPeriodOrCycles(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[Chan], 0, 1000, RMiddle, RHigh, RLow, 'C', ((double)(HW.vars.sampleInterval) / (double)(HW.vars.RisFactor)), 1000, ref np1, ref np2, ref Edge, HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan]);
                    // A_plus is the room from the max up to the top edge, 4 divisions above centre
                    // less the offset. A_neg is the bottom edge, 4 divisions below, minus the min.
                    // With vDiv 1, offset 0, max 3 and min -1, A_plus is 1 and A_neg is -3, so the
                    // whole trace is on screen.
                    A_plus = HW.vars.DSOD[ActiveMSO].vDiv[Chan] * 4 - HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] - mymax; //signal is above the voltage sccele on the right
                    A_neg = -HW.vars.DSOD[ActiveMSO].vDiv[Chan] * 4 - HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] - mymin;//signal below the scale
                    // All-negative signal: if the max lies more than 6 divisions below the top,
                    // V/div steps up only when the min is also off the bottom; otherwise setup is
                    // done. Else a small signal (Amp under 3 divisions) with a large headroom
                    // imbalance steps V/div down.
                    if (mymin < 0 && mymax < 0)
                    {
                        if (A_plus > HW.vars.DSOD[ActiveMSO].vDiv[Chan] * 6)
                        {//both  danglingare below the scale
                            if (A_neg > 0)
                            {
                                if (!AutoSetupVDivAdjust(Chan, 1))
                                    AutoSetupDone = true;
                            }
                            else
                                AutoSetupDone = true;
                        }
                        else
                        {
                            if (Amp < 3 * HW.vars.DSOD[ActiveMSO].vDiv[Chan] && period >= 3 && Math.Abs(A_plus - A_neg) > 2 * HW.vars.DSOD[ActiveMSO].vDiv[Chan])// offset is greater than the amplitude of the signal so we need zoom in
                                if (!AutoSetupVDivAdjust(Chan, -1))
                                    AutoSetupDone = true;
                        }
                    }
                    else if (mymin > 0 && mymax > 0)
                    {
                        // All-positive signal, mirroring the case above: the min more than 6
                        // divisions above the bottom edge steps V/div up if the max is also off
                        // the top, and otherwise ends setup.
                        if (-A_neg > 6 * HW.vars.DSOD[ActiveMSO].vDiv[Chan])
                        {
                            if (A_plus < 0)
                            {
                                if (!AutoSetupVDivAdjust(Chan, 1))
                                    AutoSetupDone = true;
                            }
                            else
                                AutoSetupDone = true;
                        }
                        else
                        {
                            if (Amp < 3 * HW.vars.DSOD[ActiveMSO].vDiv[Chan] && period >= 3 && (A_plus > HW.vars.DSOD[ActiveMSO].vDiv[Chan]) && (-A_neg > HW.vars.DSOD[ActiveMSO].vDiv[Chan]))// offset is greater than the amplitude of the signal so we need zoom in
                                if (!AutoSetupVDivAdjust(Chan, -1))
                                    AutoSetupDone = true;
                        }
                    }
                    else
                    {
                        // A signal that spans zero steps V/div down below 3 divisions of amplitude
                        // and up above 7. Only in this range is the amplitude marked correct. With
                        // the example above, Amp 4 with vDiv 1 falls in range.
                        if (Amp < 3 * HW.vars.DSOD[ActiveMSO].vDiv[Chan])
                        {
                            if (!AutoSetupVDivAdjust(Chan, -1))
                                AutoSetupDone = true;
                        }
                        else if (Amp > 7 * HW.vars.DSOD[ActiveMSO].vDiv[Chan])
                        {
                            if (!AutoSetupVDivAdjust(Chan, 1))
                                AutoSetupDone = true;
                        }
                        else
                        {
                            AmpCorrect = true;//amp value is in right value
                        }
                    }

                    // After more than 50 triggers setup ends. If a reconfigure is still pending,
                    // auto mode is left here at once.
                    if (HW.vars.DSOD[ActiveMSO].TriggerCnt > 50)
                    {
                        AutoSetupDone = true;
                        if (HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO)
                        {
                            AutoSetupMode = false;
                            GoCap.PerformClick();
                        }
                    }

                    // PeriodCorrect is also set when the rate knob is already at 0 and cannot go
                    // lower.
                    if (period < 3 && knobRate.Value >= 1)
                        knobRate.Value -= 1;
                    else
                        PeriodCorrect = true; //period value is in right value

                    // Offset changes are skipped while a reconfigure is still pending, so each
                    // change is applied before the signal is measured again.
                    if (!HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO)
                    {
                        if (period >= 3)
                        {
                            if (A_plus < 0 && A_neg > 0)//signal around the zero voltage
                            {
                                AutoSetupDone = true;
                            }
                            else if (A_plus < 0)
                            {
                                // The max is above the top edge but the min is not below the
                                // bottom, so the offset moves by half of A_neg, snapped to a
                                // listed value by FindNearestOffset.
                                deltaV = A_neg / 2;
                                OldOffset = HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan];
                                HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] + deltaV, Chan);
                                HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                            }
                            else if (A_neg > 0)
                            {
                                deltaV = A_plus / 2;
                                OldOffset = HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan];
                                HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] + deltaV, Chan);
                                HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                            }
                            else
                            {
                                // Both edges are inside the screen, so the offset moves by the
                                // mean of the two room values to centre the trace. In the example,
                                // (1 + -3) / 2 = -1, so the offset goes to the listed value
                                // nearest -1 unless the smallest step is 1 or more.
                                deltaV = (A_plus + A_neg) / 2;
                                if (Math.Abs(deltaV) < dMinOffset)
                                {
                                    AutoSetupNoChange = true;
                                    AutoSetupDone = true;
                                }
                                else
                                {
                                    HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan] + deltaV, Chan);
                                    HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                                }
                            }
                            if (Math.Abs(Math.Abs(A_plus) - Math.Abs(A_neg)) < dMinOffset)
                            {
                                AutoSetupNoChange = true;
                            }
                            // OldOffset stays 0 unless a one-sided branch above ran. In every
                            // other branch this compares the current offset with 0.
                            if (PeriodCorrect && OldOffset == HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan])
                            {
                                AutoSetupDone = true;
                            }
                            // Whenever the period check passes, a reconfigure is flagged, and the
                            // block below carries it out in this same tick.
                            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                        }//period
                        // && binds tighter than ||, so this is (PeriodCorrect && AmpCorrect &&
                        // AutoSetupNoChange) || AutoSetupDone.
                        if (PeriodCorrect && AmpCorrect && AutoSetupNoChange || AutoSetupDone)
                        {
                            AutoSetupMode = false;
                            GoCap.PerformClick();
                        }
                    }//if not  needed reconfiguring
                    this.Text = ModelStg + ": Data captured at: " + HW.vars.DSOD[ActiveMSO].CaptureTime;
                    
                    // The FFT is recalculated after each auto setup capture, whatever the display
                    // mode.
                    CalcFFT(ActiveMSO);
                    RefreshScreen();
                    HW.vars.CaptureDone[ActiveMSO] = 0;
                    HW.vars.ForceCaptureCalled = 0;


                    if (HW.vars.CaptureMode == 1)
                        HW.DSOGoLoop(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                    else if (HW.vars.CaptureMode == 0)
                        HW.DSOGoLoop(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                    else
                    {
                        HW.vars.GoStat = 0;
                        GoCapButtonSetup();
                    }
                    // After a finished capture the timer is always switched back on, even when the
                    // run was just stopped.
                    timer1.Enabled = true;
                }
                // This runs whether or not a capture finished this tick. Unlike the regular tick,
                // pending pattern generator setup is sent before the pattern output.
                if ((!HW.vars.DSOD[ActiveMSO].ReadSerialTrigStatBusy && !HW.vars.DSOD[ActiveMSO].ReadSerialBufferBusy))
                {
                    if (HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO || HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG || HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringDAC)
                    {
                        if ((timer1.Enabled))
                            timer1.Enabled = false;
                        HW.ResetFSM(HW.vars.serialPort1[ActiveMSO], timer1, HW.vars.DSOD[ActiveMSO].HardwareStatus, HW.vars.DSOD[ActiveMSO].DSOCtlBase, ActiveMSO);
                        try
                        {
                            HW.vars.serialPort1[ActiveMSO].DiscardInBuffer();
                        }
                        catch
                        {
                            MessageBox.Show("serial error (4B)");
                        }
                        HW.DSOGoLoop(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                        timer1.Enabled = true;
                    }
                    // output pattern generator data if needed
                    if (HW.vars.OutputPGDataNow)
                    {
                        if (HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG)
                            HW.ConfigureHardwarePGBody(HW.vars.serialPort1[ActiveMSO], timer1, 0, HW.vars.DSOD[ActiveMSO].PGLoopCnt, 0, ActiveMSO);
                        HW.PatternManualGO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                        HW.vars.OutputPGDataNow = false;
                    }
                }
            }
            tmpTimerStat = false;
        }

        /// <summary>
        /// The tick is routed by ActiveMSO's hardware status. ConfigHardware runs first only when
        /// hardware is found. Auto setup runs in both cases, and demo simulation is used only when
        /// no hardware is found.
        /// </summary>
        private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].HardwareStatus == HW.vars.HARDWARE_FOUND)
            {
                ConfigHardware();
                if (AutoSetupMode)
                    timer1_Tick_AutoSetup();
                else
                    timer1_Tick_RegularCapture();
            }
            else
            {
                if (AutoSetupMode)
                    timer1_Tick_AutoSetup();
                else
                    timer1_Tick_DemoMode();
            }
        }

        /// <summary>
        /// Redraws the display through DisplayBody on the Graphics that comes with the paint event.
        /// </summary>
        private void frmDSO_Paint(object sender, PaintEventArgs e)
        {

            System.Drawing.Graphics g = e.Graphics;

            DisplayBody(g, 2);
        }

    }

}
