/*
 * Handles the scope form's TDR setup, its time and voltage cursors, the sample-rate labels,
 * stepping through numbered data-log files, choosing a unit, the second FFT channel's menu options
 * and EEPROM reads and writes for unit 0. Most handlers read or write the per-unit record
 * HW.vars.DSOD[ActiveMSO], so they act on whichever unit SelectMSO last chose, and then repaint
 * with Refresh or RefreshScreen. SetupTDR fills a 1024-entry pattern buffer, sets the matching
 * scope settings, raises both reconfigure flags and then sends the pattern through
 * HW.PGSendDataToMSO. The step and pulse menu items write TDRMode before calling SetupTDR, because
 * SetupTDR switches on that value. WndProc watches device-change messages and shuts the
 * application down when the active unit's serial port can no longer be read.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using System.IO;
using System.IO.Compression;


namespace MSO1800
{
    public partial class frmDSO : Form
    {
        
        
        
        /// <summary>
        /// Configures the active unit for one of two modes chosen by TDRMode: 0 builds a repeating
        /// step pattern and 1 a single short pulse; any other value changes nothing. Both branches
        /// write all 1024 pattern entries and switch to DC coupling and a 1x probe through
        /// simulated clicks. Both also move the offset and trigger level and raise both
        /// HardwareNeedsConfiguring flags. The send to the unit is always the last step, after
        /// every setting has been written to the unit's record.
        /// </summary>
        private void SetupTDR()
        {
            switch (HW.vars.DSOD[ActiveMSO].TDRMode)
            {
                case 0:// step
                    {
                        int i;
                        // Step pattern: in each of the 16 blocks of 64 entries, entries 32..63 are
                        // set to 128 (block 1 covers 96..127), covering all 1024 entries up to
                        // PGEnd. Entries 0..31 of each block are set to 0.
                        for (int j = 0; j < 16; j++)
                        {
                            for (i = 0; i < 32; i++)
                            {
                                HW.vars.DSOD[ActiveMSO].PGData[(j * 64) + i] = 0;
                            }
                            for (i = 32; i < 64; i++)
                            {
                                HW.vars.DSOD[ActiveMSO].PGData[(j * 64) + i] = 128;
                            }
                        }
                        HW.vars.TrigPosition = 100;
                        HW.vars.DSOD[ActiveMSO].PGOutputEnable = 128;
                        HW.vars.DSOD[ActiveMSO].LAThreshold = 8;
                        HW.vars.DSOD[ActiveMSO].PGStart = 0;
                        // 0x3FF is 1023, the last index of the 1024-entry pattern, so with PGStart
                        // 0 the whole buffer is used.
                        HW.vars.DSOD[ActiveMSO].PGEnd = 0x3FF;

                        // PerformClick runs the DC-coupling button's own Click handler, so
                        // coupling changes exactly as if the user had pressed it.
                        toolStripCoupleDC.PerformClick();

                        // The offset knob is set up for the active channel before its offset is
                        // replaced by what FindNearestOffset returns for -1500 on that channel.
                        SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
                        HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] =  FindNearestOffset(-1500, HW.vars.DSOD[ActiveMSO].ActiveCh);


                        // The level is stored in the per-channel array first, and
                        // SetKnobTriggerLevelPosition is then passed that stored value, so both
                        // knob calls see -750.
                        HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh] = -750;
                        SetupknobTriggerLevel();
                        SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh]);

                        HW.vars.DSOD[ActiveMSO].PGLoopMode = 1;
                        HW.vars.DSOD[ActiveMSO].PGStartMode = 1;

                        // A RisFactor above 1 makes GetTimePerSample and GetSampleRate append
                        // their RIS suffixes; this branch gives 5 / 5 = 1 per sample.
                        HW.vars.DSOD[ActiveMSO].PGsampleInterval = 20;
                        HW.vars.sampleInterval = 5;
                        HW.vars.RisFactor = 5;
                        // GetSampleRate indexes Disp.RateList with this knob value, so the label
                        // follows the knob's last position.
                        knobRate.Value = knobRate.Maximum;
                        
                        HW.vars.DSOD[ActiveMSO].PGLoopCnt = 1;

                        toolStripProb1x.PerformClick();

                        FindNearestVDiv(500, 0);
                        FindNearestVDiv(500, 1);


                        HW.vars.NumDataPointsPerDivision = 100;

                        HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                        HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;

                        HW.vars.DSOD[ActiveMSO].TrigOutSrc = 3;

                        // Sends through the active unit's serial port with timer1 and the unit
                        // index. TrigOutSrc, both reconfigure flags and the pattern are already in
                        // the unit's record when this runs.
                        HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                    }
                    break;
                case 1:// pulse
                    {
                        int i;
                        // Clears all 1024 entries and then sets only entries 5 and 6 to 128. This
                        // gives one two-entry pulse near the start of the buffer instead of the
                        // step branch's 16 repeats.
                        for (i = 0; i < 1024; i++)
                        {
                            HW.vars.DSOD[ActiveMSO].PGData[i] = 0;
                        }
                        for (i = 5; i < 7; i++)
                        {
                            HW.vars.DSOD[ActiveMSO].PGData[i] = 128;
                        }
                        HW.vars.TrigPosition = 90;
                        HW.vars.DSOD[ActiveMSO].PGOutputEnable = 128;
                        HW.vars.DSOD[ActiveMSO].LAThreshold = 8;
                        HW.vars.DSOD[ActiveMSO].PGStart = 0;
                        HW.vars.DSOD[ActiveMSO].PGEnd = 0x3FF;

                        toolStripCoupleDC.PerformClick();

                        SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
                        HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(-1500, HW.vars.DSOD[ActiveMSO].ActiveCh);


                        // The pulse branch triggers at +500, where the step branch uses -750; both
                        // branches use the same -1500 offset target.
                        HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh] = 500;
                        SetupknobTriggerLevel();
                        SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].ActiveCh]);
                        
                        HW.vars.DSOD[ActiveMSO].PGLoopMode = 1;
                        HW.vars.DSOD[ActiveMSO].PGStartMode = 1;
                        
                        // TDRSpeed sets the pattern interval and how far below its maximum the
                        // rate knob sits. A value of 2 gives 50 and Maximum - 3, and 4 gives 100
                        // and Maximum - 4. Any other value, including 0 or 1, gives 20 and Maximum
                        // - 2. Unlike the step branch, this branch leaves sampleInterval and
                        // RisFactor unchanged.
                        if (HW.vars.DSOD[ActiveMSO].TDRSpeed == 2)
                        {
                            HW.vars.DSOD[ActiveMSO].PGsampleInterval = 50;
                            knobRate.Value = knobRate.Maximum - 3;
                        }
                        else if (HW.vars.DSOD[ActiveMSO].TDRSpeed == 4)
                        {
                            HW.vars.DSOD[ActiveMSO].PGsampleInterval = 100;
                            knobRate.Value = knobRate.Maximum - 4;
                        }
                        else
                        {
                            HW.vars.DSOD[ActiveMSO].PGsampleInterval = 20;
                            knobRate.Value = knobRate.Maximum - 2;
                        }
                        
                        toolStripProb1x.PerformClick();

                        // Only channel 0's vDiv is written here, set to the nearest allowed value
                        // to 500.
                        HW.vars.DSOD[ActiveMSO].vDiv[0] = FindNearestVDiv(500, 0); 
                        HW.vars.DSOD[ActiveMSO].PGLoopCnt = 1;


                        HW.vars.NumDataPointsPerDivision = 100;

                        HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                        HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;

                        HW.vars.DSOD[ActiveMSO].TrigOutSrc = 3;

                        HW.PGSendDataToMSO(HW.vars.serialPort1[ActiveMSO], timer1, ActiveMSO);
                    }
                    break;
            }
        }

        
        

        /// <summary>
        /// The mode is written before SetupTDR because SetupTDR switches on TDRMode. The two menu
        /// checks are kept mutually exclusive by hand.
        /// </summary>
        private void TDRstep_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1032");
            TDRstep.Checked = true;
            TDRpulse.Checked = false;
            HW.vars.DSOD[ActiveMSO].TDRMode = 0;
            SetupTDR();
            Refresh();
        }
          

        /// <summary>
        /// Same as TDRstep_Click but with mode 1; both modes share the same help keyword.
        /// </summary>
        private void TDRpulse_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1032");
            TDRstep.Checked = false;
            TDRpulse.Checked = true;
            HW.vars.DSOD[ActiveMSO].TDRMode = 1;
            SetupTDR();
            Refresh();
        }


        private void toolStripComboBoxVOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 gives (99 - 0) / 100 = 0.99, and each later item lowers the factor by 0.01,
            // so index 9 gives 0.90; with nothing selected, SelectedIndex -1 gives 1.00. The cast
            // makes the division floating point, since integer division would give 0.
            HW.vars.DSOD[ActiveMSO].TDRVelocityFactor = (double)(99 - (toolStripComboBoxVOP.SelectedIndex)) / 100;
            Refresh();
        }


        /// <summary>
        /// Only WM_DEVICECHANGE gets special handling. Every message, this one included, still
        /// reaches base.WndProc at the end, so normal form processing is never skipped.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_DEVICECHANGE:
                    {

                        // Any exception counts as a lost port, including one from a null port
                        // entry. Timer1 is stopped in every such case. The warning, the switch to
                        // demo mode and Application.Exit happen only when the unit's status was
                        // HARDWARE_FOUND; in any other status the form keeps running with the
                        // timer stopped.
                        try
                        {
                            // attempt to access the port, if we can't then the cable has been removed
                            int tmp = HW.vars.serialPort1[(int)(ActiveMSO)].BytesToRead;
                        }
                        catch
                        {
                            // port is no longer available, do our shutdown
                            if (timer1.Enabled)
                                timer1.Stop();
                            if ((HW.vars.DSOD[ActiveMSO].HardwareStatus == HW.vars.HARDWARE_FOUND))
                            {
                                // DisableUSBErrorDLG suppresses only the message box; the status
                                // change and the exit still follow.
                                if (!Disp.DisableUSBErrorDLG)
                                    MessageBox.Show("USB connection lost.\n\nCheck USB cable \n\nor\n\nPotentially dangerous MSO Ground connection problem\n\ncode(W2)", "Warning");
                                HW.vars.DSOD[ActiveMSO].HardwareStatus = HW.vars.HARDWARE_DEMO_MODE;
                                Application.Exit();

                            }
                        }


                        switch (m.WParam.ToInt32())
                        {
                            case DBT_DEVICEREMOVECOMPLETE:

                                int devType = Marshal.ReadInt32(m.LParam, 4);
                                break;

                            case DBT_DEVICEQUERYREMOVE:
                                {
                                    int lngDevType = Marshal.ReadInt32(m.LParam, 4);
                                }
                                break;
                        }

                    }
                    break;
            }
            base.WndProc(ref m);
        }


        /// <summary>
        /// SerialPort raises ErrorReceived on a secondary thread, not the UI thread, so this box is
        /// shown from that thread. It includes no detail from e.EventType.
        /// </summary>
        private void serialPort1_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
        {
            MessageBox.Show("Serial port error");
        }

        /// <summary>
        /// The A time cursor takes the bar's Value directly, with no clamping or scaling.
        /// </summary>
        private void sbTimeCurA_Scroll(object sender, ScrollEventArgs e)
        {
            Disp.CurAPos = sbTimeCurA.Value;
            RefreshScreen();
        }

        private void contextMenuStripCurATime_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Assigning a scrollbar Value outside Minimum..Maximum throws, so the range must
            // include 0 and 999, and Window sets the bar from the cursor, which holds 0..1000.
            // Window puts the cursor one division right of the scroll position: ScrollPos 200
            // with 100 points per division gives 300.
            if (e.ClickedItem.Text == "End")
                Disp.CurAPos = sbTimeCurA.Value = 999;
            else if (e.ClickedItem.Text == "Start")
                Disp.CurAPos = sbTimeCurA.Value = 0;
            else if (e.ClickedItem.Text == "Window")
            {
                Disp.CurAPos = Disp.ScrollPos + HW.vars.NumDataPointsPerDivision;
                sbTimeCurA.Value = Disp.CurAPos;
            }
            this.Refresh();
        }

        /// <summary>
        /// Same as sbTimeCurA_Scroll, but for cursor B.
        /// </summary>
        private void sbTimeCurB_Scroll(object sender, ScrollEventArgs e)
        {
            Disp.CurBPos = sbTimeCurB.Value;
            RefreshScreen();
        }

        /// <summary>
        /// Offers the same three actions as the A time cursor's menu, under the same range rule.
        /// Window puts B one division right of the scroll position, so if Window is used for both A
        /// and B they land on the same point.
        /// </summary>
        private void contextMenuStripsbTimeCurB_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "End")
                Disp.CurBPos = sbTimeCurB.Value = 999;
            else if (e.ClickedItem.Text == "Start")
                Disp.CurBPos = sbTimeCurB.Value = 0;
            else if (e.ClickedItem.Text == "Window")
            {
                Disp.CurBPos = Disp.ScrollPos + HW.vars.NumDataPointsPerDivision;
                sbTimeCurB.Value = Disp.CurBPos;
            }
            this.Refresh();
        }

        /// <summary>
        /// Top and Bottom set the two ends of the 0..1023 range that the Scroll handler clamps to,
        /// with Top at 0. The int goes to the bar first and is then widened into the double
        /// position, so any fraction left by scrolling is dropped.
        /// </summary>
        private void contextMenuStripsbVoltCurA_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Top")
                Disp.CurAVoltsPosDbl = sbVoltCurA.Value = 0;
            else if (e.ClickedItem.Text == "Bottom")
                Disp.CurAVoltsPosDbl = sbVoltCurA.Value = 1023;
            this.Refresh();
        }

        private void sbVoltCurA_Scroll(object sender, ScrollEventArgs e)
        {
            {
                // With a SmallChange of 0, the arrow buttons would give a NewValue equal to Value
                // and move nothing, so 3 is set before the delta is applied.
                if (sbVoltCurA.SmallChange == 0)
                    sbVoltCurA.SmallChange = 3;
                // The double position moves by NewValue - Value (the bar still holds its old value
                // during Scroll; mono passes OldValue as -1) and keeps its fraction; only
                // the truncated value goes back to the bar. For example, 100.6 moved by 3 becomes
                // 103.6 and the bar shows 103.
                Disp.CurAVoltsPosDbl = Disp.CurAVoltsPosDbl - (sbVoltCurA.Value - e.NewValue);
                // Clamps the position to 0..1023, the same ends the Top and Bottom menu items use.
                // For example, 1022.5 moved by +3 gives 1025.5, which is held at 1023.
                if (Disp.CurAVoltsPosDbl > 1023)
                    Disp.CurAVoltsPosDbl = 1023;
                else if (Disp.CurAVoltsPosDbl < 0)
                    Disp.CurAVoltsPosDbl = 0;
                sbVoltCurA.Value = (int)(Disp.CurAVoltsPosDbl);
                RefreshScreen();
            }
        }

        /// <summary>
        /// Follows the same rules as sbVoltCurA_Scroll, for cursor B: SmallChange 0 becomes 3, the
        /// fraction is kept, the position is clamped to 0..1023 and the truncated value is written
        /// back.
        /// </summary>
        private void sbVoltCurB_Scroll(object sender, ScrollEventArgs e)
        {
            if (sbVoltCurB.SmallChange == 0)
                sbVoltCurB.SmallChange = 3;
            Disp.CurBVoltsPosDbl = Disp.CurBVoltsPosDbl - (sbVoltCurB.Value - e.NewValue);
            if (Disp.CurBVoltsPosDbl > 1023)
                Disp.CurBVoltsPosDbl = 1023;
            else if (Disp.CurBVoltsPosDbl < 0)
                Disp.CurBVoltsPosDbl = 0;
            sbVoltCurB.Value = (int)(Disp.CurBVoltsPosDbl);
            RefreshScreen();
        }

        /// <summary>
        /// Works like the A voltage cursor menu: Top sets 0, Bottom sets 1023, and any fraction is
        /// cleared.
        /// </summary>
        private void contextMenuStripsbVoltCurB_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Top")
                Disp.CurBVoltsPosDbl = sbVoltCurB.Value = 0;
            else if (e.ClickedItem.Text == "Bottom")
                Disp.CurBVoltsPosDbl = sbVoltCurB.Value = 1023;
            this.Refresh();
        }



       

        /// <summary>
        /// Opens the help file named by helpProvider1.HelpNamespace, the same provider whose
        /// keyword the TDR items set.
        /// </summary>
        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

       

        /// <summary>
        /// Turning scroll mode on resets ScrollmodeLen to 0 and zeroes entries 0..1023 of
        /// AnalogVoltageData[0] only. Turning it off clears the flag and leaves the data as it is.
        /// </summary>
        public void checkboxScrollmode_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxScrollmode.Checked)
            {
                HW.vars.DSOD[ActiveMSO].Scrollmode = true;
                HW.vars.DSOD[ActiveMSO].ScrollmodeLen = 0;
                for (int element = 0; element < 1024; element++)
                    HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0][element] = 0;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].Scrollmode = false;
            }
        }


        /// <summary>
        /// Divides sampleInterval by RisFactor and picks a unit by size. Values of 1,000,000,000
        /// and up show as S, 1,000,000 and up as mS, and 1,000 and up as uS, all with three
        /// decimals; smaller values show as whole nS. For example, 2500 / 1 gives "2.500uS/Sa", and
        /// 5 / 5 gives "1nS/Sa RIS", with the suffix added whenever RisFactor exceeds 1.
        /// </summary>
        string GetTimePerSample()
        {
            double val;
            string str = "";

            val = ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor );

            if (Math.Abs(val) >= 1000000000)
                str = "" + String.Format("{0:F3}", (val / 1000000000)) + "S/Sa";
            else if (Math.Abs(val) >= 1000000)
                str = "" + String.Format("{0:F3}", (val / 1000000)) + "mS/Sa";
            else if (Math.Abs(val) >= 1000)
                str = "" + String.Format("{0:F3}", (val / 1000)) + "uS/Sa";
            else
                str = "" + String.Format("{0:F0}", (val)) + "nS/Sa";

            if ((str.Length > 0) && (HW.vars.RisFactor > 1))
                str = str + " RIS";
            return (str);

        }
        #region Sample Rate

        /// <summary>
        /// Looks up Disp.RateList at the rate knob's position and scales the value by powers of
        /// 1000, so 250000 shows "250 KSa/s" and 100000000 shows "100 MSa/s". The knob Value
        /// indexes the list directly, so the list needs an entry for every knob position.
        /// </summary>
        string GetSampleRate()
        {
            string str1 = "";

            if (Disp.RateList[knobRate.Value] < 1000)
                str1 = "" + String.Format("{0:F0}", (Disp.RateList[knobRate.Value])) + " Sa/s";
            else if (Disp.RateList[knobRate.Value] < 1000000)
                str1 = "" + String.Format("{0:F0}", (Disp.RateList[knobRate.Value] / 1000)) + " KSa/s";
            else if (Disp.RateList[knobRate.Value] < 1000000000)
                str1 = "" + String.Format("{0:F0}", (Disp.RateList[knobRate.Value] / 1000000)) + " MSa/s";
            else if (Disp.RateList[knobRate.Value] >= 1000000000)
                str1 = "" + String.Format("{0:F0}", (Disp.RateList[knobRate.Value] / 1000000000)) + " GSa/s";

            if ((str1.Length > 0) && (HW.vars.RisFactor > 1))
                str1 = str1 + " (RIS)";
            return (str1);
        }

        #endregion

        /// <summary>
        /// Only indexes 1 through 7 are looked up; 0, negative values and values of 8 or more
        /// return an empty string without touching DSOD.
        /// </summary>
        string GenSerialNumStringDex(int dex)
        {
            string str = "";
            if ((dex > 0) && (dex < 8))
            {
                str = GenSerialNumString(HW.vars.DSOD[dex].SerialNumber);
            }
            return str;
        }

        /// <summary>
        /// The d6 format pads to at least six digits: 42 becomes "000042", 1234567 stays "1234567"
        /// and -42 becomes "-000042". Any exception gives an empty string.
        /// </summary>
        string GenSerialNumString(int sn)
        {
            string str;
            try
            {
                str = string.Format("{0:d6}", sn); 
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// Steps back one file in a numbered series. The last ten characters of the last opened
        /// name must start with six digits, as in "run000123.msd". Part0 keeps everything before
        /// the digits, 123 becomes 122, and the rebuilt name "run000122.msd" always ends in .msd. A
        /// null or too-short name, or non-digit characters, is caught and the click then does
        /// nothing.
        /// </summary>
        private void DataLogMinus_Click(object sender, EventArgs e)
        {
            string FileName = "";
            string FileNamePart1 = "";
            string FileNamePart0 = "";
            int FileNum = 0;
            bool go;

            go = true;

            try
            {
                FileName = Disp.DataLogFileLastOpened;
                FileNamePart1 = FileName.Substring(FileName.Length - 10, 10);
                FileNamePart0 = FileName.Substring(0, FileName.Length - 10);
                FileNamePart1 = FileNamePart1.Substring(0, 6);
                FileNum = Convert.ToInt32(FileNamePart1);
            }
            catch
            {
                FileName = "";
                FileNamePart1 = "";
                FileNamePart0 = "";
                FileNum = 0;
                go = false;
            }
            if (go)
            {
                // A number of zero marks the start of the series and only shows a notice. A parsed
                // negative such as "-00012" gives -12 and falls to the naming-convention message.
                if (FileNum > 0)
                {
                    FileNum--;
                    FileNamePart1 = String.Format("{0:d6}", FileNum);
                    FileName = FileNamePart0 + FileNamePart1 + ".msd";
                    DirectoryInfo dInfo = new DirectoryInfo(FileName);
                    if (dInfo.Extension.Length != 0)
                    {
                        // The last-opened name changes only when the earlier file exists, so after
                        // a missing-file error the next click steps from the same number again.
                        if (new System.IO.FileInfo(FileName).Exists)
                        {
                            Disp.DataLogFileLastOpened = FileName;

                            FileOpenBody(Disp.DataLogFileLastOpened);
                        }
                        else
                        {
                            MessageBox.Show("Error: File [" + FileName + "] not found.");
                        }
                    }
                }
                else
                {
                    if (FileNum != 0)
                    {
                        MessageBox.Show("File name" + Disp.DataLogFileLastOpened + " does not match datalog naming convention. The file name should end with xxxxxx.msd where 'xxxxxx' should be a decimal number between 000000 and 999999.");
                    }
                    else
                        MessageBox.Show("First file reached.");
                }
            }
        }

        /// <summary>
        /// Steps forward one file, parsing the name the same way as DataLogMinus_Click. 999999 is
        /// the highest six-digit number, so reaching it shows "Last file reached." and does not
        /// increment.
        /// </summary>
        private void DataLogPlus_Click(object sender, EventArgs e)
        {
            string FileName = " ";
            string FileNamePart1 = " ";
            string FileNamePart0 = "";
            int FileNum = 0;
            bool go;

            go = true;

            try
            {
                FileName = Disp.DataLogFileLastOpened;
                FileNamePart1 = FileName.Substring(FileName.Length - 10, 10);
                FileNamePart0 = FileName.Substring(0, FileName.Length - 10);
                FileNamePart1 = FileNamePart1.Substring(0, 6);
                FileNum = Convert.ToInt32(FileNamePart1);
            }
            catch
            {
                FileName = "";
                FileNamePart1 = "";
                FileNamePart0 = "";
                FileNum = 999999;
                go = false;
            }
            if (go)
            {
                if (FileNum < 999999)
                {
                    FileNum++;
                    FileNamePart1 = String.Format("{0:d6}", FileNum);
                    FileName = FileNamePart0 + FileNamePart1 + ".msd";

                    DirectoryInfo dInfo = new DirectoryInfo(FileName);

                    if (dInfo.Extension.Length != 0)
                    {
                        // As in DataLogMinus_Click, the stored name is updated before FileOpenBody
                        // loads the file, and only when the file exists.
                        if (new System.IO.FileInfo(FileName).Exists)
                        {
                            Disp.DataLogFileLastOpened = FileName;

                            FileOpenBody(Disp.DataLogFileLastOpened);
                        }
                        else
                        {
                            MessageBox.Show("Error: File [" + FileName + "] not found.");
                        }
                    }
                }
                else
                {
                    if (FileNum != 999999)
                    {
                        MessageBox.Show("File name" + Disp.DataLogFileLastOpened + " does not match datalog naming convention. The file name should end with xxxxxx.msd where 'xxxxxx' should be a decimal number between 000000 and 999999.");
                    }
                    else
                        MessageBox.Show("Last file reached.");
                }
            }
        }

        
        
        #region All Controls

        /// <summary>
        /// Ignores any index outside 0..7 or not below TotalMSO, so with two units only 0 and 1 are
        /// accepted. After ActiveMSO changes, every knob and button is reloaded from the new unit's
        /// settings.
        /// </summary>
        private void SelectMSO(int UnitNum)
        {
            if ((UnitNum < 0) || (UnitNum >= 8) || (UnitNum >= HW.vars.TotalMSO))
                return;
            ActiveMSO = (byte)(UnitNum);

            SetupAllKnobsButtons();



        }
        /// <summary>
        /// Rebuilds the controls from the active unit's record. The trigger knob is positioned only
        /// when TrigChan is 0 or 1, using that channel's level. The offset is snapped once after
        /// the offset knob setup, and again after SetupKnobVDiv and the vDiv snap, so the final
        /// offset is checked after the volts-per-division state is updated.
        /// </summary>
        private void SetupAllKnobsButtons()
        {
            if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            
            btnCH1.BackColor = Setup.GetColor(0, ActiveMSO, 9);
            btnCH2.BackColor = Setup.GetColor(0, ActiveMSO, 14);
            
            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);
           
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh], HW.vars.DSOD[ActiveMSO].ActiveCh);

            SetupknobTriggerLevel();
            Setup.SetupPens();
            
            SetupTrigModeButtons();
            DisplayBtns();
            SetupKnobVDiv();
            HW.vars.DSOD[ActiveMSO].vDiv[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestVDiv(HW.vars.DSOD[ActiveMSO].vDiv[HW.vars.DSOD[ActiveMSO].ActiveCh], HW.vars.DSOD[ActiveMSO].ActiveCh);
            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh], HW.vars.DSOD[ActiveMSO].ActiveCh);

         
        }

        /// <summary>
        /// Each of the eight radio handlers calls SelectMSO whenever Checked changes, whether the
        /// button became checked or unchecked. SelectMSO's range check drops units that do not
        /// exist.
        /// </summary>
        private void rdMSO0_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(0);
        }

        private void rdMSO1_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(1);
        }

        private void rdMSO2_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(2);
        }

        private void rdMSO3_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(3);
        }

        private void rdMSO4_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(4);
        }

        private void rdMSO5_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(5);
        }

        private void rdMSO6_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(6);
        }

        private void rdMSO7_CheckedChanged(object sender, EventArgs e)
        {
            SelectMSO(7);
        }

        /// <summary>
        /// pos works out to e.NewValue and is then divided by SmallChange to get a unit index. For
        /// example, SmallChange 10 with NewValue 25 gives 2, which is then clamped to TotalMSO - 1
        /// (1 with two units) and to no less than 0.
        /// </summary>
        private void vScrollBarLA_Scroll(object sender, ScrollEventArgs e)
        {
            int pos = vScrollBarLA.Value - (vScrollBarLA.Value - e.NewValue);
            if (pos > 0)
                pos /= vScrollBarLA.SmallChange;
            if (pos >= HW.vars.TotalMSO)
                pos = HW.vars.TotalMSO - 1;
            if (pos < 0)
                pos = 0;
            vScrollBarLA.Value = pos;
            Disp.VertScrollPosLA = vScrollBarLA.Value;
            RefreshScreen();
        }






        private void sbTimeCurA_ContextMenuStripChanged(object sender, EventArgs e)
        {

        }


        // FFT



        public double CalcRawCursorValueFromVoltage(double val, byte Chan, int UnitNum)
        {
            // Turns a voltage into a raw value centred on 512, where 512 is zero volts. The
            // voltage is divided by the channel's probe attenuation and Vbit, and the result is
            // subtracted from 512, so positive voltages give smaller values. With attenuation 1
            // and a Vbit of 5, an input of 1000 gives 512 - 200 = 312.
            return ((512 - (val / HW.vars.DSOD[UnitNum].ProbeAttn[Chan] / HW.GetVbit(timer1, Chan, UnitNum))));
        }

        
              

        /// <summary>
        /// The second-FFT toggles share one pattern: the chained assignment writes the same new
        /// bool to the menu check and to index 1 of the unit's flag array, so the two cannot
        /// disagree after a click.
        /// </summary>
        private void FFTDispFFT2_Click(object sender, EventArgs e)
        {
            if (FFTDispFFT2.Checked)
                FFTDispFFT2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[1] = false;
            else
                FFTDispFFT2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[1] = true;
            RefreshScreen();
        }

        private void FFTDispMemory2_Click(object sender, EventArgs e)
        {
            if (FFTDispMemory2.Checked)
                FFTDispMemory2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispMem[1] = false;
            else
                FFTDispMemory2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispMem[1] = true;
            RefreshScreen();
        }

        private void FFTDispAvg2_Click(object sender, EventArgs e)
        {
            if (FFTDispAvg2.Checked)
                FFTDispAvg2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispAvg[1] = false;
            else
                FFTDispAvg2.Checked = HW.vars.DSOD[ActiveMSO].FFTDispAvg[1] = true;
            RefreshScreen();
        }

        /// <summary>
        /// FFTMath[1] holds 0 for none, 1 for this item and 2 for FFTDispMEMminusAVG2. Checking
        /// either item unchecks the other, and unchecking either one sets 0.
        /// </summary>
        private void FFTDispAVGminusMEM2_Click(object sender, EventArgs e)
        {
            if (FFTDispAVGminusMEM2.Checked)
            {
                FFTDispAVGminusMEM2.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[1] = 0;
            }
            else
            {
                FFTDispAVGminusMEM2.Checked = true;
                FFTDispMEMminusAVG2.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[1] = 1;
            }
            RefreshScreen();
        }

        private void FFTDispMEMminusAVG2_Click(object sender, EventArgs e)
        {
            if (FFTDispMEMminusAVG2.Checked)
            {
                FFTDispMEMminusAVG2.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[1] = 0;
            }
            else
            {
                FFTDispMEMminusAVG2.Checked = true;
                FFTDispAVGminusMEM2.Checked = false;
                HW.vars.DSOD[ActiveMSO].FFTMath[1] = 2;
            }
            RefreshScreen();
        }

        /// <summary>
        /// Unlike the other toggles, this one does not call RefreshScreen, so this click does not
        /// redraw the screen.
        /// </summary>
        private void FFToolStripAvgOn2_Click(object sender, EventArgs e)
        {
            if (FFToolStripAvgOn2.Checked)
                FFToolStripAvgOn2.Checked = HW.vars.DSOD[ActiveMSO].FFTAvgStat[1] = false;
            else
                FFToolStripAvgOn2.Checked = HW.vars.DSOD[ActiveMSO].FFTAvgStat[1] = true;
        }

        /// <summary>
        /// Copies the first FFTSamples entries of the current real FFT buffer into the memory
        /// buffer. The store, reset and toggle items here act only on index 1.
        /// </summary>
        private void storeFFTToMemoryToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < HW.vars.DSOD[ActiveMSO].FFTSamples; i++)
            {
                HW.vars.DSOD[ActiveMSO].FFTMemRe[1][i] = HW.vars.DSOD[ActiveMSO].FFTDataRe[1][i];
            }
            RefreshScreen();
        }

        private void storeAverageToMemoryToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < HW.vars.DSOD[ActiveMSO].FFTSamples; i++)
            {
                HW.vars.DSOD[ActiveMSO].FFTMemRe[1][i] = HW.vars.DSOD[ActiveMSO].FFTAvgRe[1][i];
            }
            RefreshScreen();
        }

        private void FFTToolStripAVGreset2_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].FFTAVGCaptureCount[1] = 0;
            HW.vars.FFTResetBuffer(HW.vars.DSOD[ActiveMSO].FFTAvgRe[1]);
            RefreshScreen();
        }


        /// <summary>
        /// Off sets the reset count to 0 and is left as the only checked item in the group.
        /// </summary>
        private void FFTResetOff2_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 0;
            FFTReset10_2.Checked = FFTReset20_2.Checked = FFTReset50_2.Checked = FFTReset100_2.Checked = false;
            FFTResetOff2.Checked = true;
        }

        /// <summary>
        /// The reset-count items act as one group. The other three counts and Off are unchecked
        /// first; then this item turns on with count 10, or, if it was already checked, turns off
        /// and Off is checked. The 20, 50 and 100 items follow the same steps with their own
        /// counts.
        /// </summary>
        private void FFTReset10_2_Click(object sender, EventArgs e)
        {
            FFTReset20_2.Checked = FFTReset50_2.Checked = FFTReset100_2.Checked = FFTResetOff2.Checked = false;
            if (FFTReset10_2.Checked == false)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 10;
                FFTReset10_2.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 0;
                FFTReset10_2.Checked = false;
                FFTResetOff2.Checked = true;
            }
        }

        private void FFTReset20_2_Click(object sender, EventArgs e)
        {
            FFTReset10_2.Checked = FFTReset50_2.Checked = FFTReset100_2.Checked = FFTResetOff2.Checked = false;
            if (FFTReset20_2.Checked == false)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 20;
                FFTReset20_2.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 0;
                FFTReset20_2.Checked = false;
                FFTResetOff2.Checked = true;
            }
        }

        private void FFTReset50_2_Click(object sender, EventArgs e)
        {
            FFTReset10_2.Checked = FFTReset20_2.Checked = FFTReset100_2.Checked = FFTResetOff2.Checked = false;
            if (FFTReset50_2.Checked == false)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 50;
                FFTReset50_2.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 0;
                FFTReset50_2.Checked = false;
                FFTResetOff2.Checked = true;
            }
        }

        private void FFTReset100_2_Click(object sender, EventArgs e)
        {
            FFTReset10_2.Checked = FFTReset20_2.Checked = FFTReset50_2.Checked = FFTResetOff2.Checked = false;
            if (FFTReset100_2.Checked == false)
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 100;
                FFTReset100_2.Checked = true;
            }
            else
            {
                HW.vars.DSOD[ActiveMSO].FFTAvgResetCount[1] = 0;
                FFTReset100_2.Checked = false;
                FFTResetOff2.Checked = true;
            }
        }

        /// <summary>
        /// Reads EEPROM pages 0 and 1 from unit 0 over serialPort1[0], then shows the values per
        /// channel, with index 0 in the CH1 boxes and index 1 in the CH2 boxes. Each offset line
        /// reads "OVB=... OC=...". The Div10 fields fill the 10 boxes and the plain fields fill the
        /// others, and Vbit values are shown with four decimals.
        /// </summary>
        private void bReadEprom_Click(object sender, EventArgs e)
        {


            HW.ReadEpromPage(HW.vars.serialPort1[0], timer1, 0, 0);
            HW.ReadEpromPage(HW.vars.serialPort1[0], timer1, 0, 1);
            string str;
            for (int j = 0; j < 2; j++)
            {

                str = "OVB=" + HW.vars.DSOD[ActiveMSO].OffsetVBitDiv10[j].ToString() + " OC=" + HW.vars.DSOD[ActiveMSO].OffsetCenterValDiv10[j].ToString();
                if (j == 0)
                    tbCalOffset10_CH1.Text = str;

                else
                    tbCalOffset10_CH2.Text = str;
            }

            for (int j = 0; j < 2; j++)
            {
                str = "OVB=" + HW.vars.DSOD[ActiveMSO].OffsetVBit[j].ToString() + " OC=" + HW.vars.DSOD[ActiveMSO].OffsetCenterVal[j].ToString();
                if (j == 0)
                    tbCalOffset_CH1.Text = str;
                else
                    tbCalOffset_CH2.Text = str;

            }
            tbCalVbit10_CH1.Text = HW.vars.DSOD[0].vbitDiv10[0].ToString("F4");
            tbCalVbit10_CH2.Text = HW.vars.DSOD[0].vbitDiv10[1].ToString("F4");

            tbCalVbit_CH1.Text = HW.vars.DSOD[0].vbit[0].ToString("F4");
            tbCalVbit_CH2.Text = HW.vars.DSOD[0].vbit[1].ToString("F4");
        }

        /// <summary>
        /// Erases and then writes, both on unit 0. The last-serial file is saved only when
        /// CalFirstTimeCal is set, but the CSV is saved on every write, and both go to fixed paths
        /// on drive C.
        /// </summary>
        private void bWriteEEP_Click(object sender, EventArgs e)
        {
            HW.EraseEprom(HW.vars.serialPort1[0], timer1, 0);
            HW.WriteEprom(HW.vars.serialPort1[0], timer1, 0);

            if (Disp.CalFirstTimeCal)
                FileSaveLastSNFile("c:\\mso19Bcal\\lastsn19B.ini");
            FileSaveCALData("c:\\mso19Bcal\\mso19Bcal.csv");

            MessageBox.Show("eprom write done");
        }


    }

        #endregion





}
