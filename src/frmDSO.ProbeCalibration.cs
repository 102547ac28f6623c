/*
 * Form handlers for the scope's probe calibration, pattern generator (PG) run control, the setup
 * and PG editor dialogs, and entry of binary trigger words. Each calibration routine saves the
 * settings it will change into locals, drives the instrument into a fixed state, pushes the PG
 * data and starts capture, then blocks on the modal Calibrate dialog before putting everything
 * back. All state is shared through HW.vars and HW.vars.DSOD[ActiveMSO]. Setting the
 * HardwareNeedsConfiguring flags asks for the hardware to be reconfigured. Many steps reuse other
 * handlers by calling PerformClick on buttons and menu items instead of changing values directly.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Opens or closes the SPI decoder window. Closing disposes the window. Opening creates a
        /// new window, gives it this form through frm1, and decodes the current logic capture
        /// straight away. The decode fills the SO and SI decoded buffers, which are passed by ref.
        /// </summary>
        private void btnSPI_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(this.tbTrigWord, "1034");
            if (btnSPI.Checked == true)
            {
                SPIDlg.Dispose();
                btnSPI.Checked = false;
            }
            else
            {
                SPIDlg = new SPI();
                SPIDlg.frm1 = this;
                SPIDlg.Show();
                btnSPI.Checked = true;

                SPIDlg.SPITranslate(HW.vars.DSOD[ActiveMSO].LogicData,
                    ref HW.vars.DSOD[ActiveMSO].SPIDecodedSOData,
                    ref HW.vars.DSOD[ActiveMSO].SPIDecodedSIData);
            }
        }
        /// <summary>
        /// The calibrate button runs only the single-channel, pattern-generator variant,
        /// CalibrateProbe19B.
        /// </summary>
        private void btnCalibrateProbe_Click(object sender, EventArgs e)
        {
            CalibrateProbe19B();
        }

        /// <summary>
        /// Calibrates both analog channels with the probe at 10x. It switches to a timing display
        /// and forces DC coupling, a -1500 offset, 2000 per division and a zero trigger level. It
        /// shows the Calibrate dialog while capture runs, then restores each saved setting in turn.
        /// </summary>
        private void CalibrateProbe28()
        {
            helpProvider1.SetHelpKeyword(this.tbTrigWord, "1027");          // help additions

            // Calibration needs a timing view. If the display is in neither the MSO timing mode
            // nor the DSO timing mode, clicking the timing button switches it.
            if ((frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_MSO_TIMING) && (frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_DSO_TIMING))
            {
                this.btnTimingDSO.PerformClick();
            }
            // Coupling and attenuation are read before the clicks below change them. Restoring
            // them later depends on these originals.
            byte ACDCMode1 = HW.vars.DSOD[ActiveMSO].ACDCMode[0];
            byte ACDCMode2 = HW.vars.DSOD[ActiveMSO].ACDCMode[1];
            int ProbeAttn1 = HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            int ProbeAttn2 = HW.vars.DSOD[ActiveMSO].ProbeAttn[1];
            // Set to 10X
            this.toolStripProb10x.PerformClick();
            this.toolStripProb10x2.PerformClick();
            // Set to DC
            if (ACDCMode1 == 0) this.toolStripCoupleDC.PerformClick();
            if (ACDCMode2 == 0) this.toolStripCoupleDC2.PerformClick();
            HW.vars.DSOD[ActiveMSO].ProbeCalibrate = true;

            // Both offsets are saved before they are overwritten. On restore they go back through
            // FindNearestOffset, so the result snaps to the nearest value that the function
            // accepts.
            double CH1Offset = HW.vars.DSOD[ActiveMSO].OffsetDbl[0];
            double CH2Offset = HW.vars.DSOD[ActiveMSO].OffsetDbl[1];

            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = FindNearestOffset(-1500.0, 0);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[1] = FindNearestOffset(-1500.0, 1);
            double CH1VDiv = HW.vars.DSOD[ActiveMSO].vDiv[0];
            double CH2VDiv = HW.vars.DSOD[ActiveMSO].vDiv[1];
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(2000.0, 0);
            HW.vars.DSOD[ActiveMSO].vDiv[1] = FindNearestVDiv(2000.0, 1);
            SetupKnobVDiv();
            // The trigger level is saved and zeroed only when the trigger source is channel 0 or
            // 1. For any other source TriggerLevel stays 0.0, and the restore step below skips it
            // under the same test.
            double TriggerLevel = 0.0;
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                TriggerLevel = HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan];
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
                SetupknobTriggerLevel();
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            // The run state is kept so that the end of the method can leave capture running only
            // if it was running on entry.
            byte go = HW.vars.GoStat;
            byte trigoutsrc = HW.vars.DSOD[ActiveMSO].TrigOutSrc;

            int oldsampleinterval = HW.vars.sampleInterval;
            int oldNumDataPointsPerDivision = HW.vars.NumDataPointsPerDivision;
            HW.vars.sampleInterval = 2000;
            HW.vars.NumDataPointsPerDivision = 100;
            // Capture is stopped before the timing and trigger-output changes are pushed to the
            // hardware.
            if (HW.vars.GoStat == 1) GoCap.PerformClick();

            // Auto is clicked after the sample interval is set to 2000 with 100 points per
            // division.
            this.btnAuto.PerformClick();

            HW.vars.DSOD[ActiveMSO].TrigOutSrc = 3;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            // The trigger-output source is set to 3 and both configure flags are raised before the
            // PG data is sent. Capture is then started so that the dialog shows a live trace.
            HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
            GoCap.PerformClick();
            // The dialog title follows the active channel: index 0 gives "Ch 1", and any other
            // index gives "Ch 2".
            if (HW.vars.DSOD[ActiveMSO].ActiveCh == 0)
                Calibrate.Text = "Calibrate Ch 1";
            else
                Calibrate.Text = "Calibrate Ch 2";
            // ShowDialog blocks until the user closes the dialog. Everything after this line is
            // restore work.
            Calibrate.ShowDialog();

            // set back to AC
            if (ACDCMode1 == 0) this.toolStripCoupleAC.PerformClick();
            if (ACDCMode2 == 0) this.toolStripCoupleAC2.PerformClick();

            HW.vars.DSOD[ActiveMSO].ProbeCalibrate = false;
            // Volts per division are restored through FindNearestVDiv, and then the knob is set up
            // again to show the restored values.
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(CH1VDiv, 0);
            HW.vars.DSOD[ActiveMSO].vDiv[1] = FindNearestVDiv(CH2VDiv, 1);
            HW.vars.DSOD[ActiveMSO].TrigOutSrc = trigoutsrc;
            HW.vars.sampleInterval = oldsampleinterval;
            HW.vars.NumDataPointsPerDivision = oldNumDataPointsPerDivision;
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = FindNearestOffset(CH1Offset, 0);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[1] = FindNearestOffset(CH2Offset, 1);
            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);

            SetupknobTriggerLevel();
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = TriggerLevel;
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            // The probe goes back to 1x only if it was 1 on entry. Any other original attenuation
            // is left at 10x.
            if (ProbeAttn1 == 1) this.toolStripProb1x.PerformClick();
            if (ProbeAttn2 == 1) this.toolStripProb1x2.PerformClick();

            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            this.Refresh();
            // The first click toggles off the capture started for calibration. The second click
            // happens only when capture was running on entry (go == 1), so the run state ends as
            // it began.
            GoCap.PerformClick();
            if (go == 1) GoCap.PerformClick();
        }
        /// <summary>
        /// Calibrates the active channel against a square wave from the pattern generator. It
        /// forces DC coupling and a zero offset on that channel, but leaves attenuation and volts
        /// per division unchanged. The PG buffer, its IO modes and the PG timing settings are saved
        /// and replaced for the duration of the dialog.
        /// </summary>
        private void CalibrateProbe19()
        {
            helpProvider1.SetHelpKeyword(this.tbTrigWord, "1027");          // help additions
            int i;
            int j;
            int oldPGstart = HW.vars.DSOD[ActiveMSO].PGStart;
            int oldPGend = HW.vars.DSOD[ActiveMSO].PGEnd;
            // Make sure we're in Timing Mode or DSO mode
            if ((frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_MSO_TIMING) && (frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_DSO_TIMING))
            {
                this.btnTimingDSO.PerformClick();
            }
            // Only the active channel's coupling is saved and changed here.
            byte ACDCMode1 = HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh];
            if (ACDCMode1 == 0) this.toolStripCoupleDC.PerformClick();      // Set to DC                         
            // Save the contents of the PG buffer so we can restore it later
            // then load the PG registers with the calibration contents
            for (i = 0; i < 1024; i++)
            {
                // All 1024 data and IO-mode entries are copied into the calibration buffers. The
                // loop after the dialog copies them back, so the user's pattern survives
                // calibration.
                HW.vars.DSOD[ActiveMSO].PGDataCalBuffer[i] = HW.vars.DSOD[ActiveMSO].PGData[i];
                HW.vars.DSOD[ActiveMSO].PGDataCalIOMode[i] = HW.vars.DSOD[ActiveMSO].PGIOMode[i];
            }
            // Fills the buffer as eight blocks of 128 entries, starting at 0, 128, … up to 896. In
            // each block the first 64 entries are 128 and the next 64 are 0, which gives a 64-on,
            // 64-off waveform repeated 8 times. For example, entries 0 to 63 are 128 and entries
            // 64 to 127 are 0. The last block ends at 896 + 127 = 1023, so the whole buffer is
            // covered. Every IO mode is set to 255.
            for (i = 0; i <= 896; i += 128)
            {
                for (j = 0; j < 64; j++) HW.vars.DSOD[ActiveMSO].PGData[i + j] = 128;
                for (j = 64; j < 128; j++) HW.vars.DSOD[ActiveMSO].PGData[i + j] = 0;
                for (j = 0; j < 128; j++) HW.vars.DSOD[ActiveMSO].PGIOMode[i + j] = 255;
            }
            UInt16 oldLAThreshold = HW.vars.DSOD[ActiveMSO].LAThreshold;
            // The logic threshold and the output enable are saved and overridden. The start and
            // end points are set to span the whole 0 to 1023 buffer, so the full pattern plays.
            HW.vars.DSOD[ActiveMSO].LAThreshold = 5;
            byte oldPGOutputEnable = HW.vars.DSOD[ActiveMSO].PGOutputEnable;
            HW.vars.DSOD[ActiveMSO].PGOutputEnable = 255;
            HW.vars.DSOD[ActiveMSO].PGStart = 0;
            HW.vars.DSOD[ActiveMSO].PGEnd = 1023;

            //--------------------------------------------------------------
            // Save the contents of offset and trigger level on the active channel
            //--------------------------------------------------------------
            double offset = HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh];

            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
            // The active channel's offset is moved to the value nearest 0.0. The original goes
            // back through FindNearestOffset after the dialog.
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(0.0, HW.vars.DSOD[ActiveMSO].ActiveCh);
            double TriggerLevel = 0.0;
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                TriggerLevel = HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan];
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
                SetupknobTriggerLevel();
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            //--------------------------------------------------------------
            byte go = HW.vars.GoStat;
            byte trigoutsrc = HW.vars.DSOD[ActiveMSO].TrigOutSrc;
            int oldsampleinterval = HW.vars.sampleInterval;
            int oldsampleintervalPG = HW.vars.DSOD[ActiveMSO].PGsampleInterval;
            int oldNumDataPointsPerDivision = HW.vars.NumDataPointsPerDivision;
            byte oldPGStartMode = HW.vars.DSOD[ActiveMSO].PGStartMode;
            byte oldPGLoopMode = HW.vars.DSOD[ActiveMSO].PGLoopMode;
            // The PG is set to loop mode 1 and start mode 1, with a PG sample interval of 20000
            // against a capture interval of 10000. All four values, and the points per division,
            // are saved first and restored after the dialog.
            HW.vars.DSOD[ActiveMSO].PGLoopMode = 1;
            HW.vars.DSOD[ActiveMSO].PGStartMode = 1;
            HW.vars.DSOD[ActiveMSO].PGsampleInterval = 20000;
            HW.vars.sampleInterval = 10000;
            HW.vars.NumDataPointsPerDivision = 100;
            if (HW.vars.GoStat == 1) GoCap.PerformClick();
            HW.vars.DSOD[ActiveMSO].TrigOutSrc = 3;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
            GoCap.PerformClick();
            // No title is set before the dialog opens, so it keeps whatever text it last had.
            Calibrate.ShowDialog();

            // set back to AC
            if (ACDCMode1 == 0) this.toolStripCoupleAC.PerformClick();
            // Restore the saved PG setup
            for (i = 0; i < 1024; i++)
            {
                HW.vars.DSOD[ActiveMSO].PGData[i] = HW.vars.DSOD[ActiveMSO].PGDataCalBuffer[i];
                HW.vars.DSOD[ActiveMSO].PGIOMode[i] = HW.vars.DSOD[ActiveMSO].PGDataCalIOMode[i];
            }
            HW.vars.DSOD[ActiveMSO].PGStart = oldPGstart;
            HW.vars.DSOD[ActiveMSO].PGEnd = oldPGend;
            HW.vars.DSOD[ActiveMSO].TrigOutSrc = trigoutsrc;
            HW.vars.sampleInterval = oldsampleinterval;
            HW.vars.DSOD[ActiveMSO].PGsampleInterval = oldsampleintervalPG;
            HW.vars.DSOD[ActiveMSO].PGStartMode = oldPGStartMode;
            HW.vars.NumDataPointsPerDivision = oldNumDataPointsPerDivision;
            HW.vars.DSOD[ActiveMSO].PGLoopMode = oldPGLoopMode;
            HW.vars.DSOD[ActiveMSO].PGOutputEnable = oldPGOutputEnable;
            HW.vars.DSOD[ActiveMSO].LAThreshold = oldLAThreshold;
            //--------------------------------------------------------------
            // Restore the contents of offset and trigger level on the active channel
            //--------------------------------------------------------------
            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(offset, HW.vars.DSOD[ActiveMSO].ActiveCh);

            SetupknobTriggerLevel();
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = TriggerLevel;
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            //--------------------------------------------------------------
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            // The pattern that was restored is sent to the instrument again after the capture
            // toggle, replacing the calibration square wave in the hardware.
            GoCap.PerformClick();

            HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
            if (go == 1) GoCap.PerformClick();
        }

        /// <summary>
        /// Combines the two other routines, but only on channel 1 (index 0). It forces 10x, DC
        /// coupling, a -1500 offset and 2000 per division, and plays the same square-wave PG
        /// pattern while the dialog is open. ProbeCalibrate is held true until the dialog closes.
        /// </summary>
        private void CalibrateProbe19B()
        {
            helpProvider1.SetHelpKeyword(this.tbTrigWord, "1027");          // help additions
            int i;
            int j;
            int oldPGstart = HW.vars.DSOD[ActiveMSO].PGStart;
            int oldPGend = HW.vars.DSOD[ActiveMSO].PGEnd;
            // Make sure we're in Timing Mode or DSO mode
            if ((frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_MSO_TIMING) && (frmDSO.Disp.DisplayMode != (byte)DispModes.DISP_DSO_TIMING))
            {
                this.btnTimingDSO.PerformClick();
            }
            // Only channel 1's coupling and attenuation are saved. Channel 2 is left as it is.
            byte ACDCMode1 = HW.vars.DSOD[ActiveMSO].ACDCMode[0];
            int ProbeAttn1 = HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            // Set to 10X
            this.toolStripProb10x.PerformClick();
            if (ACDCMode1 == 0) this.toolStripCoupleDC.PerformClick();      // Set to DC
            HW.vars.DSOD[ActiveMSO].ProbeCalibrate = true;
            // Save the contents of the PG buffer so we can restore it later
            // then load the PG registers with the calibration contents
            for (i = 0; i < 1024; i++)
            {
                HW.vars.DSOD[ActiveMSO].PGDataCalBuffer[i] = HW.vars.DSOD[ActiveMSO].PGData[i];
                HW.vars.DSOD[ActiveMSO].PGDataCalIOMode[i] = HW.vars.DSOD[ActiveMSO].PGIOMode[i];
            }
            // Builds the same eight blocks of 64 entries of 128 followed by 64 entries of 0,
            // covering entries 0 to 1023, with every IO mode set to 255. The original buffer was
            // copied out just above.
            for (i = 0; i <= 896; i += 128)
            {
                for (j = 0; j < 64; j++) HW.vars.DSOD[ActiveMSO].PGData[i + j] = 128;
                for (j = 64; j < 128; j++) HW.vars.DSOD[ActiveMSO].PGData[i + j] = 0;
                for (j = 0; j < 128; j++) HW.vars.DSOD[ActiveMSO].PGIOMode[i + j] = 255;
            }
            UInt16 oldLAThreshold = HW.vars.DSOD[ActiveMSO].LAThreshold;
            HW.vars.DSOD[ActiveMSO].LAThreshold = 5;
            byte oldPGOutputEnable = HW.vars.DSOD[ActiveMSO].PGOutputEnable;
            HW.vars.DSOD[ActiveMSO].PGOutputEnable = 255;
            HW.vars.DSOD[ActiveMSO].PGStart = 0;
            HW.vars.DSOD[ActiveMSO].PGEnd = 1023;

            //--------------------------------------------------------------
            // Save the contents of offset, Vdiv, and trigger level on CH1
            //--------------------------------------------------------------
            double CH1Offset = HW.vars.DSOD[ActiveMSO].OffsetDbl[0];
            // The offset knob is set up for the active channel, but the offset that gets forced
            // and later restored is always channel 1's.
            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = FindNearestOffset(-1500.0, 0);
            double CH1VDiv = HW.vars.DSOD[ActiveMSO].vDiv[0];
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(2000.0, 0);
            SetupKnobVDiv();
            // The trigger level is saved and zeroed only for trigger channel 0 or 1. The restore
            // step below repeats the same test.
            double TriggerLevel = 0.0;
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                TriggerLevel = HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan];
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
                SetupknobTriggerLevel();
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            //--------------------------------------------------------------
            byte go = HW.vars.GoStat;
            byte trigoutsrc = HW.vars.DSOD[ActiveMSO].TrigOutSrc;
            int oldsampleinterval = HW.vars.sampleInterval;
            int oldsampleintervalPG = HW.vars.DSOD[ActiveMSO].PGsampleInterval;
            int oldNumDataPointsPerDivision = HW.vars.NumDataPointsPerDivision;
            byte oldPGStartMode = HW.vars.DSOD[ActiveMSO].PGStartMode;
            byte oldPGLoopMode = HW.vars.DSOD[ActiveMSO].PGLoopMode;
            HW.vars.DSOD[ActiveMSO].PGLoopMode = 1;
            HW.vars.DSOD[ActiveMSO].PGStartMode = 1;
            HW.vars.DSOD[ActiveMSO].PGsampleInterval = 20000;
            HW.vars.sampleInterval = 10000;
            HW.vars.NumDataPointsPerDivision = 100;
            if (HW.vars.GoStat == 1) GoCap.PerformClick();
            // After the PG and timing values are overridden and capture is stopped, trigger output
            // 3 and both configure flags are set. The data is pushed to the hardware and capture
            // is restarted for the dialog.
            HW.vars.DSOD[ActiveMSO].TrigOutSrc = 3;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
            GoCap.PerformClick();
            Calibrate.Text = "Calibrate Scope Ch";
            Calibrate.ShowDialog();

            // set back to AC
            if (ACDCMode1 == 0) this.toolStripCoupleAC.PerformClick();
            // From here on, each saved value is written back, starting with coupling and the
            // calibrate flag and then the PG buffer and PG settings.
            HW.vars.DSOD[ActiveMSO].ProbeCalibrate = false;
            // Restore the saved PG setup
            for (i = 0; i < 1024; i++)
            {
                HW.vars.DSOD[ActiveMSO].PGData[i] = HW.vars.DSOD[ActiveMSO].PGDataCalBuffer[i];
                HW.vars.DSOD[ActiveMSO].PGIOMode[i] = HW.vars.DSOD[ActiveMSO].PGDataCalIOMode[i];
            }
            HW.vars.DSOD[ActiveMSO].PGStart = oldPGstart;
            HW.vars.DSOD[ActiveMSO].PGEnd = oldPGend;
            HW.vars.DSOD[ActiveMSO].TrigOutSrc = trigoutsrc;
            HW.vars.sampleInterval = oldsampleinterval;
            HW.vars.DSOD[ActiveMSO].PGsampleInterval = oldsampleintervalPG;
            HW.vars.DSOD[ActiveMSO].PGStartMode = oldPGStartMode;
            HW.vars.NumDataPointsPerDivision = oldNumDataPointsPerDivision;
            HW.vars.DSOD[ActiveMSO].PGLoopMode = oldPGLoopMode;
            HW.vars.DSOD[ActiveMSO].PGOutputEnable = oldPGOutputEnable;
            HW.vars.DSOD[ActiveMSO].LAThreshold = oldLAThreshold;
            //--------------------------------------------------------------
            // Restore the contents of offset, Vdiv, and trigger level on CH1
            //--------------------------------------------------------------
            HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(CH1VDiv, 0);
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = FindNearestOffset(CH1Offset, 0);
            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);

            SetupknobTriggerLevel();
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
            {
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = TriggerLevel;
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }
            //--------------------------------------------------------------
            if (ProbeAttn1 == 1) this.toolStripProb1x.PerformClick();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
            this.Refresh();
            // This click toggles off the calibration capture. The PG data is then sent again so
            // the hardware gets the restored pattern. A final click happens only if capture was
            // running on entry.
            GoCap.PerformClick();

            HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
            if (go == 1) GoCap.PerformClick();
        }

        /// <summary>
        /// Pauses the refresh timer while the modal Setup dialog is open. The timer is restarted
        /// only if it was running before. After the dialog closes, the layout, the PG controls, the
        /// knobs and the channel colours are updated to match any new settings.
        /// </summary>
        private void menuDropDownSetup_Click(object sender, System.EventArgs e)
        {
            bool iflag = timer1.Enabled;
            if (iflag == true)
                timer1.Stop();


            helpProvider1.SetHelpKeyword(this.tbTrigWord, "1028");

            Setup.ShowDialog();

            // Resize the form based on the setup selection
            CalcDataAreaSize(this.Width, this.Height);

            // The PG GO/STOP button is shown only for PG start mode 3. In any other mode, a
            // running PG is first stopped by clicking the button, and then the button is hidden,
            // so the PG is not left running with no visible control.
            if (HW.vars.DSOD[ActiveMSO].PGStartMode == 3)
            {
                btnPG_GO_STOP.Visible = true;

            }
            else
            {
                if (HW.vars.GoStatPG == 1)
                    btnPG_GO_STOP.PerformClick();
                btnPG_GO_STOP.Visible = false;
            }
            // Each knob recalculates its size and is then invalidated, so it repaints with the new
            // layout.
            knobOffset.setDimensions();
            knobOffset2.setDimensions();
            knobRate.setDimensions();
            knobTriggerLevel.setDimensions();
            knobVDiv.setDimensions();
            knobVDiv2.setDimensions();
            knobOffset.Invalidate();
            knobOffset2.Invalidate();
            knobRate.Invalidate();
            knobTriggerLevel.Invalidate();
            knobVDiv.Invalidate();
            knobVDiv2.Invalidate();
            // Both channel buttons take their colours from Setup.GetColor for the active
            // instrument, using slots 9 and 14.
            btnCH1.BackColor = Setup.GetColor(0, ActiveMSO, 9);
            btnCH2.BackColor = Setup.GetColor(0, ActiveMSO, 14);
            if (Disp.DisplayMode == (byte)DispModes.DISP_FFT) FFTSetupVertZoomButtons();
            RefreshScreen();
            if (iflag == true)
                timer1.Start();
        }
        /// <summary>
        /// Toggles the pattern generator. Stopping clears GoStatPG and, when hardware is present,
        /// configures the PG body with zero loop and start arguments. Starting sends any pending
        /// threshold and PG configuration, then a manual GO. If capture is already running, it only
        /// sets a flag.
        /// </summary>
        private void btnPG_GO_STOP_Click(object sender, EventArgs e)
        {
            if (HW.vars.GoStatPG == 1)
            {
                HW.vars.GoStatPG = 0;
                btnPG_GO_STOP.Text = "PG GO";
                btnPG_GO_STOP.BackColor = Color.Green;
                if (HW.vars.DSOD[ActiveMSO].HardwareStatus == (int)HW.vars.HARDWARE_FOUND)
                {
                    // The stop sends a configuration with loop and start arguments of 0, then
                    // raises the PG flag so that the real settings are sent again on the next
                    // start.
                    HW.ConfigureHardwarePGBody(HW.vars.serialPort1[ActiveMSO], timer1, 0,
                        HW.vars.DSOD[ActiveMSO].PGLoopCnt, 0, ActiveMSO);
                    HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
                }
            }
            else
            {
                if (HW.vars.DSOD[ActiveMSO].HardwareStatus == (int)HW.vars.HARDWARE_FOUND)
                {
                    // Disable the "Pattern GO" button to prevent double command entries 
                    // while HW is stopping and restarting
                    btnPG_GO_STOP.Enabled = false;
                    // While capture is running, the PG data is not sent from here. OutputPGDataNow
                    // is set instead, for other code to act on.
                    if (HW.vars.GoStat == 1)
                    {
                        HW.vars.OutputPGDataNow = true;
                    }
                    else
                    {
                        // The threshold level only gets set here or in "Calibration"
                        // Only sending the threshold is "PatternManualGO is called"
                        if (HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringDAC)
                        {
                            String tmp = "";
                            // The threshold command string is built through the ref argument and
                            // then written to the port. The DAC flag is cleared only after that
                            // write.
                            HW.ConfigureThresholdLevel(ref tmp, ActiveMSO);
                            HW.SerialWrite(HW.vars.serialPort1[ActiveMSO], timer1, tmp, HW.vars.DSOD[ActiveMSO].HardwareStatus);
                            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringDAC = false;
                        }
                        if (HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG)
                            HW.ConfigureHardwarePGBody(HW.vars.serialPort1[ActiveMSO], timer1,
                            HW.vars.DSOD[ActiveMSO].PGLoopMode, HW.vars.DSOD[ActiveMSO].PGLoopCnt,
                            HW.vars.DSOD[ActiveMSO].PGStartMode, ActiveMSO);
                        HW.PatternManualGO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                    }
                    // Sleep blocks the UI thread for 500 ms while the button is disabled, so a
                    // second press cannot issue commands during that time.
                    Thread.Sleep(500);
                    btnPG_GO_STOP.Enabled = true;
                }
                // The button switches to the running "PG STOP" state only in loop mode 1. This
                // happens whether or not hardware was found. In other modes the button stays at
                // "PG GO".
                if (HW.vars.DSOD[ActiveMSO].PGLoopMode == 1)
                {
                    HW.vars.GoStatPG = 1;
                    btnPG_GO_STOP.Text = "PG STOP";
                    btnPG_GO_STOP.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Capture and the PG are stopped before the PG editor opens. If either was running, it is
        /// left stopped after the editor closes.
        /// </summary>
        private void toolStripEditPG_Click(object sender, EventArgs e)
        {
            if (HW.vars.GoStat == 1) GoCap.PerformClick();
            if (HW.vars.GoStatPG == 1) btnPG_GO_STOP.PerformClick();

            PGEdit PGEditor = new PGEdit();
            PGEditor.frm1 = this;
            PGEditor.ShowDialog();
            // Visibility of the GO/STOP button follows the start mode chosen in the editor: it is
            // shown only for mode 3.
            if (HW.vars.DSOD[ActiveMSO].PGStartMode == 3)
            {
                btnPG_GO_STOP.Visible = true;
            }
            else
            {
                btnPG_GO_STOP.Visible = false;
            }
            if (HW.vars.DSOD[ActiveMSO].HardwareStatus == (int)HW.vars.HARDWARE_FOUND)
            {
                // With hardware present, the edited data is sent, and the PG body is configured
                // with loop and start arguments of 0. The flag is then raised so that the real
                // modes are applied later.
                HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                HW.ConfigureHardwarePGBody(HW.vars.serialPort1[ActiveMSO], timer1, 0,
                    HW.vars.DSOD[ActiveMSO].PGLoopCnt, 0, ActiveMSO);
			    HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG=true;

            }
        }


        /// <summary>
        /// The four serial-word boxes and the trigger-word box all share the same filter in
        /// TrigWordKeyPress.
        /// </summary>
        private void tbSerialWd1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TrigWordKeyPress(ref tbSerialWd1, ref e);
        }

        private void tbSerialWd2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TrigWordKeyPress(ref tbSerialWd2, ref e);

        }

        private void tbSerialWd3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TrigWordKeyPress(ref tbSerialWd3, ref e);

        }

        private void tbSerialWd4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TrigWordKeyPress(ref tbSerialWd4, ref e);

        }

        private void tbTrigWord_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TrigWordKeyPress(ref tbTrigWord, ref e);

        }

        /// <summary>
        /// Limits a text box to a binary word of at most 8 characters, made of 0, 1, x or X. Any
        /// other key is suppressed through e.Handled, except backspace. A full word is typed over
        /// rather than extended.
        /// </summary>
        private void TrigWordKeyPress(ref System.Windows.Forms.TextBox tmpTextBox, ref System.Windows.Forms.KeyPressEventArgs e)
        {
            int oldpos = tmpTextBox.SelectionStart;

            Char chCopy = e.KeyChar;

            // Rejected keys are marked handled, so the box never inserts them. The removal steps
            // below still run for every key, whether or not it was rejected.
            if ((chCopy != '1') && (chCopy != '0') && (chCopy != 'x') && (chCopy != 'X') && (chCopy != (char)Keys.Back))
            {
                e.Handled = true;
            }

            // Selected text is removed first, so the key that is inserted replaces the selection.
            if (tmpTextBox.SelectedText.Length > 0)
            {
                tmpTextBox.Text = tmpTextBox.Text.Remove(tmpTextBox.SelectionStart, tmpTextBox.SelectionLength);
            }
            else if ((tmpTextBox.SelectionStart < tmpTextBox.TextLength) && (tmpTextBox.TextLength == 8))
            {
                // Overwrite when the box is full and the caret is not at the end. For example,
                // with "10101010" and the caret at 2, the character at index 2 is removed, leaving
                // "1001010". The caret is restored to 2, the length is 7 so the key is allowed,
                // and typing '0' gives "10001010".
                tmpTextBox.Text = tmpTextBox.Text.Remove(tmpTextBox.SelectionStart, 1);
            }

            // Reset our original insertion position
            if (tmpTextBox.Text.Length > oldpos)
            {
                // Assigning Text moves the caret, so the position saved on entry is put back. If
                // the text is now shorter than that position, the caret goes to the end.
                tmpTextBox.SelectionStart = oldpos;
            }
            else
            {
                tmpTextBox.SelectionStart = tmpTextBox.Text.Length;
            }
            // Limits the length of the entered binary word
            if ((tmpTextBox.Text.Length >= 8) && (chCopy != (char)Keys.Back))
            {
                e.Handled = true;
            }
        }
    }

}
