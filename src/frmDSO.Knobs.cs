/*
 * Handles mouse and knob input for the scope display. Mouse down either places cursor A, cursor B
 * or the trigger directly (when A, B or T is held) or picks the marker under the pointer. Mouse
 * move then drags that marker, turning pixels into sample indices and voltages, and mouse up ends
 * the drag. The knob handlers build 33-entry offset and trigger-level tables and a 9-entry
 * volts/div table in the active unit's DSOD entry, and convert between knob indices and values in
 * both directions. Changes mark units with HardwareNeedsConfiguringMSO, and most also clear
 * DataValid. While GoStat is 1, timer1 is paused during trigger drags and trigger-level edits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using KnobControl;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Acts only on left clicks inside Disp.DataArea. A held A, B or T key places that item at
        /// once and returns. Otherwise IsMouseOnCursor picks item 1 to 6 (time cursors A and B,
        /// trigger time, voltage cursors A and B, trigger voltage), which MouseMove drags until
        /// MouseUp clears Disp.SelectedItem.
        /// </summary>
        void frmDSO_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int i;
            bool MouseOnScreen;

            // Clearing ActiveControl takes keyboard focus away from any focused child control on
            // the form.
            ActiveControl = null;

            // Pixel-to-sample mapping starts at LeftMargin. FFT mode shifts it right by
            // MarginLeftFFT, and every other mode uses DataDSOArea.X. MouseMove repeats this
            // choice, so the two must change together.
            int LeftMargin = Disp.DataDSOArea.X;

            if (Disp.DisplayMode == (byte)DispModes.DISP_DSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_MSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_TDR || Disp.DisplayMode == (byte)DispModes.DISP_NETWORK_ANALYSIS)
            {
                LeftMargin = Disp.DataDSOArea.X;
            }
            else if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
            {
                LeftMargin = Disp.DataDSOArea.X + Disp.MarginLeftFFT;
            }

            if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_MSO_TIMING)            // is LA or DSO and LA
            {
                Disp.DataLAArea.Contains(e.Location);
            }

            // MouseOnScreen is true only in modes with an analog trace area and only when the
            // click lands inside it. It gates every voltage update below, so in LA-only or FFT
            // modes a click moves cursors and trigger horizontally only.
            if (Disp.DisplayMode == (byte)DispModes.DISP_DSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_MSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_TDR || Disp.DisplayMode == (byte)DispModes.DISP_NETWORK_ANALYSIS)            // is DSO or DSO and LA
            {
                MouseOnScreen = Disp.DataDSOArea.Contains(e.Location);
            }
            else
            {
                MouseOnScreen = false;
            }

            if (Disp.DataArea.Contains(e.Location))
            {
                // The keys are tested in the order A, then B, then T, so when several are held, A
                // takes priority and B beats T.
                bool A = GetKeyStateTds(Keys.A);
                bool B = GetKeyStateTds(Keys.B);
                bool TrigT = GetKeyStateTds(Keys.T);

                if (e.Button == MouseButtons.Left)
                {
                    if (A)
                    {
                        // The sample index is ScrollPos plus the pixel offset divided by
                        // HorzZoomFactor. For example, ScrollPos 200, a click 150 px right of
                        // LeftMargin and zoom 2 give sample 275. The scrollbar is set from the cursor,
                        // which holds the position in 0..1000, so it stays in step with the cursor.
                        Disp.CurAPos = Disp.ScrollPos + (int)((e.X - LeftMargin) / Disp.HorzZoomFactor);
                        sbTimeCurA.Value = Disp.CurAPos;

                        if (MouseOnScreen)
                        {
                            // The vertical cursor keeps the raw value from
                            // CalcRawCursorValueFromScreenPos, measured against the top and height
                            // of the DSO area. Here the sbVoltCurA scrollbar is not set; the drag
                            // in MouseMove does set it.
                            Disp.CurAVoltsPosDbl = (double)CalcRawCursorValueFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, e.Y, (byte)ActiveMSO);
                        }

                        RefreshScreen();
                        return;
                    }
                    else if (B)
                    {
                        // Same mapping as cursor A, but it stores into the B cursor and its
                        // scrollbar.
                        Disp.CurBPos = Disp.ScrollPos + (int)((e.X - LeftMargin) / Disp.HorzZoomFactor);
                        sbTimeCurB.Value = Disp.CurBPos;

                        if (MouseOnScreen)
                        {
                            Disp.CurBVoltsPosDbl = (double)CalcRawCursorValueFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, e.Y, (byte)ActiveMSO);
                        }

                        RefreshScreen();
                        return;
                    }
                    else if (TrigT)
                    {
                        // The trigger position uses the same mapping from pixel to sample index as
                        // the cursors.
                        HW.vars.TrigPosition = Disp.ScrollPos + (int)((e.X - LeftMargin) / Disp.HorzZoomFactor);

                        if (MouseOnScreen)
                        {
                            // Only analog trigger channels 0 and 1 carry a voltage level. The
                            // level is stored relative to the channel offset (screen voltage minus
                            // OffsetDbl). SetupknobTriggerLevelIndex then snaps it to the nearest
                            // trigger knob entry and may flag the hardware.
                            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)
                            {
                                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = CalcVoltageFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, e.Y, (byte)HW.vars.DSOD[ActiveMSO].TrigChan, (byte)ActiveMSO) - HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].TrigChan];
                                SetupknobTriggerLevelIndex(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
                            }
                        }

                        // Every unit up to TotalMSO is flagged, because each unit's DSOD entry is
                        // marked for a trigger position change.
                        for (i = 0; i < HW.vars.TotalMSO; i++)
                        {
                            HW.vars.DSOD[i].HardwareNeedsConfiguringMSO = true;
                            HW.vars.DSOD[i].DataValid = false;
                        }

                        RefreshScreen();
                        return;
                    }

                    // The hit-test result stays in Disp.SelectedItem. MouseMove reads it on every
                    // move, and MouseUp resets it to 0.
                    Disp.SelectedItem = IsMouseOnCursor(e.X, e.Y);

                    switch (Disp.SelectedItem)
                    {
                        case 1:
                        case 2:
                            // SelectedItemPostion keeps the click point relative to the data area.
                            // When dragging inside the LA area, MouseMove compares the X offset
                            // against this stored value to skip updates where the pixel has not
                            // changed.
                            Disp.SelectedItemPostion.X = e.X - LeftMargin;
                            Disp.SelectedItemPostion.Y = e.Y - Disp.DataDSOArea.Y;
                            this.Cursor = Cursors.SizeWE;
                            break;

                        case 3: // Time captue trig
                            // While running, the timer is stopped for the whole trigger drag.
                            // MouseUp turns it back on only for items 3 and 6.
                            if (HW.vars.GoStat == 1)
                            {
                                timer1.Enabled = false;
                            }

                            Disp.SelectedItemPostion.X = e.X - LeftMargin;
                            Disp.SelectedItemPostion.Y = e.Y - Disp.DataDSOArea.Y;

                            this.Cursor = Cursors.SizeWE;

                            break;

                        case 4:
                        case 5:
                            Disp.SelectedItemPostion.X = e.X - LeftMargin;
                            Disp.SelectedItemPostion.Y = e.Y - Disp.DataDSOArea.Y;

                            // Voltage cursors move vertically, so the pointer becomes a
                            // north-south resize shape.
                            this.Cursor = Cursors.SizeNS;

                            break;

                        case 6: // Voltage capture trigger
                            // Same pause as the time trigger. Dragging the voltage trigger in
                            // MouseMove changes the trigger level, and that sets
                            // HardwareNeedsConfiguringMSO.
                            if (HW.vars.GoStat == 1)
                            {
                                timer1.Enabled = false;
                            }

                            Disp.SelectedItemPostion.X = e.X - LeftMargin;
                            Disp.SelectedItemPostion.Y = e.Y - Disp.DataDSOArea.Y;

                            this.Cursor = Cursors.SizeNS;

                            break;

                        default:
                            this.Cursor = Cursors.Arrow;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Does anything only while GoStat is 1. For each unit flagged for MSO, PG or DAC
        /// configuration, it calls HW.ResetFSM with that unit's port, status and control base. It
        /// then empties the serial input buffer, clears both serial busy flags and waits. The three
        /// configuration flags are only read here.
        /// </summary>
        private void ConfigHardware()
        {
            int MSO;

            // Forces hardware write here if stepping
            if (HW.vars.GoStat == 1)
            {
                for (MSO = 0; MSO < HW.vars.TotalMSO; MSO++)
                {
                    if (HW.vars.DSOD[MSO].HardwareNeedsConfiguringMSO || HW.vars.DSOD[MSO].HardwareNeedsConfiguringPG || HW.vars.DSOD[MSO].HardwareNeedsConfiguringDAC)
                    {
                        HW.ResetFSM(HW.vars.serialPort1[MSO], timer1, HW.vars.DSOD[MSO].HardwareStatus, HW.vars.DSOD[MSO].DSOCtlBase, MSO);

                        try
                        {
                            HW.vars.serialPort1[MSO].DiscardInBuffer();                                                   // clear the input buffer
                        }
                        catch
                        {
                            // A serial error shows a message box, and execution then carries on to
                            // clear the busy flags and sleep as usual.
                            MessageBox.Show("serial error (1)");
                        }

                        HW.vars.DSOD[MSO].ReadSerialTrigStatBusy = false; HW.vars.DSOD[MSO].ReadSerialBufferBusy = false;
                        // Blocks the calling thread for 500 ms per flagged unit, so three flagged
                        // units stall it for 1.5 s.
                        Thread.Sleep(500);
                    }
                }
            }

        }

        /// <summary>
        /// Ends any drag. The timer is resumed only for the two trigger items and only if capture
        /// is still running, matching the pause taken in MouseDown.
        /// </summary>
        void frmDSO_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Disp.SelectedItem == 3 || Disp.SelectedItem == 6)   // time capture or voltage trigger
            {
                if (HW.vars.GoStat == 1) timer1.Enabled = true;
            }

            Disp.SelectedItem = 0;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// With no item selected, it only sets the pointer shape to show what lies under it. With
        /// an item selected, it updates that item from the pointer position and redraws.
        /// </summary>
        void frmDSO_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int i;
            // Gives a 4-pixel allowance around the DSO area so a drag slightly outside still
            // counts. For example, with DataDSOArea.Y at 50, a pointer at y 47 passes the test.
            int MouseToTrig = 4;
            int MSO;

            if (Disp.SelectedItem != 0)
            {
                int LeftMargin = Disp.DataDSOArea.X;

                if (Disp.DisplayMode == (byte)DispModes.DISP_DSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_MSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_TDR || Disp.DisplayMode == (byte)DispModes.DISP_NETWORK_ANALYSIS)
                {
                    LeftMargin = Disp.DataDSOArea.X;
                }
                else if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
                {
                    LeftMargin = Disp.DataDSOArea.X + Disp.MarginLeftFFT;
                }

                if (e.X + MouseToTrig >= LeftMargin && e.X - MouseToTrig <= Disp.DataDSOArea.Right && e.Y + MouseToTrig >= Disp.DataDSOArea.Y && e.Y - MouseToTrig <= Disp.DataDSOArea.Bottom)
                {
                    // In the allowance region i can be negative, down to -4, which gives a sample
                    // index just before ScrollPos. For example, e.X three pixels left of
                    // LeftMargin at zoom 1 gives ScrollPos minus 3.
                    i = e.X - LeftMargin;
                    int ScreenY = e.Y;
                    int ScreenRefY = Disp.DataDSOArea.Y;

                    switch (Disp.SelectedItem)
                    {
                        case 1:	// CurA
                            Disp.CurAPos = Disp.ScrollPos + (int)(i / Disp.HorzZoomFactor);
                            sbTimeCurA.Value = Disp.CurAPos;
                            break;
                        case 2:	// Curb
                            Disp.CurBPos = Disp.ScrollPos + (int)(i / Disp.HorzZoomFactor);
                            sbTimeCurB.Value = Disp.CurBPos;
                            break;
                        case 3: // time trigger
                            // Time-trigger drags flag every unit up to TotalMSO, as in the click
                            // handler.
                            HW.vars.TrigPosition = (int)(Disp.ScrollPos + i / Disp.HorzZoomFactor);

                            for (MSO = 0; MSO < HW.vars.TotalMSO; MSO++)
                            {
                                HW.vars.DSOD[MSO].HardwareNeedsConfiguringMSO = true;
                                HW.vars.DSOD[MSO].DataValid = false;
                            }
                            break;
                        case 6: // voltage trigger
                            // Converts the pointer height to a voltage on the trigger channel and
                            // subtracts its offset. SetupknobTriggerLevelIndex then snaps the
                            // result to a trigger knob entry and stores it in TrigLevel. Only the
                            // active unit is flagged.
                            double TL = CalcVoltageFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, ScreenY, (byte)HW.vars.DSOD[ActiveMSO].TrigChan, (byte)ActiveMSO) - HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].TrigChan];
                            SetupknobTriggerLevelIndex(TL);

                            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                            HW.vars.DSOD[ActiveMSO].DataValid = false;
                            break;
                        case 4: // Voltage Cursor A
                            Disp.CurAVoltsPosDbl = (double)CalcRawCursorValueFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, ScreenY, (byte)ActiveMSO);
                            // The scrollbar takes the raw cursor value truncated to an integer.
                            // Its range, 0 to 1023 plus step, is set in SetupknobTriggerLevel.
                            sbVoltCurA.Value = (int)Disp.CurAVoltsPosDbl;
                            break;
                        case 5: // Voltage Cursor B
                            Disp.CurBVoltsPosDbl = (double)CalcRawCursorValueFromScreenPos(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, ScreenY, (byte)ActiveMSO);
                            sbVoltCurB.Value = (int)Disp.CurBVoltsPosDbl;
                            break;
                    }
                    RefreshScreen();
                    return;
                }
                else if (e.X >= Disp.DataLAArea.Left && e.X <= Disp.DataLAArea.Right && e.Y >= Disp.DataLAArea.Top && e.Y <= Disp.DataLAArea.Bottom)
                {
                    i = e.X - LeftMargin;
                    int ScreenY = e.Y;
                    int ScreenRefY = Disp.DataDSOArea.Y;

                    if (i != Disp.SelectedItemPostion.X)
                    {
                        switch (Disp.SelectedItem)
                        {
                            case 1:	// CurA
                                Disp.CurAPos = Disp.ScrollPos + (int)(i / Disp.HorzZoomFactor);
                                break;
                            case 2:	// Curb
                                Disp.CurBPos = Disp.ScrollPos + (int)(i / Disp.HorzZoomFactor);
                                break;
                            case 3: // time trigger
                                HW.vars.TrigPosition = (int)(Disp.ScrollPos + i / Disp.HorzZoomFactor);

                                for (MSO = 0; MSO < HW.vars.TotalMSO; MSO++)
                                {
                                    HW.vars.DSOD[MSO].HardwareNeedsConfiguringMSO = true;
                                    HW.vars.DSOD[MSO].DataValid = false;
                                }
                                break;
                        }
                        RefreshScreen();
                        return;
                    }
                }
            }
            else
            {
                // Horizontal items get an east-west pointer and vertical items a north-south
                // pointer, using the same item numbers as in MouseDown.
                switch( IsMouseOnCursor(e.X, e.Y))
                {
                    case 1:
                    case 2:
                    case 3:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case 4:
                    case 5:
                    case 6: 
                        this.Cursor = Cursors.SizeNS;
                        break;
                    default:
                        this.Cursor = Cursors.Arrow;
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the bucket i where OffsetList[i] &lt;= val &lt; OffsetList[i+1], returns the lower
        /// entry and sets the channel's offset knob to i. Values below entry 0 clamp to index 0,
        /// and all others not found clamp to 32. For example, with vDiv 100 the list runs from -400
        /// to 400 in steps of 25, so val 60 lies in [50,75), giving index 18 and returning 50. Val
        /// 400 matches no bucket and clamps to index 32.
        /// </summary>
        private double FindNearestOffset(double val, byte Chan)
        {
            int i;
            double NearestOffset = val;
            bool FoundIndex = false;

            // The loop reads entry i+1 up to index 32, so OffsetList must already hold 33 entries
            // from SetupKnobOffset.
            for (i = 0; i < 32; i++)
            {
                if (val >= HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i] && val < HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i + 1])
                {
                    NearestOffset = HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i];

                    // Channel 0 drives knobOffset, and any other channel value drives knobOffset2.
                    if (Chan == 0)
                    {
                        knobOffset.Value = i;
                    }
                    else
                    {
                        knobOffset2.Value = i;
                    }
                    FoundIndex = true;
                }
            }

            if (FoundIndex == false)
            {
                if (val < HW.vars.DSOD[ActiveMSO].OffsetList[Chan][0])
                {
                    if (Chan == 0)
                    {
                        knobOffset.Value = 0;
                    }
                    else
                    {
                        knobOffset2.Value = 0;
                    }
                    NearestOffset = HW.vars.DSOD[ActiveMSO].OffsetList[Chan][0];
                }
                else
                {
                    if (Chan == 0)
                    {
                        knobOffset.Value = 32;
                    }
                    else
                    {
                        knobOffset2.Value = 32;
                    }
                    NearestOffset = HW.vars.DSOD[ActiveMSO].OffsetList[Chan][32];
                }
            }

            return (NearestOffset);
        }

        /// <summary>
        /// Chan 1 selects the second channel's knob, and every other value, including 0, selects
        /// the first.
        /// </summary>
        public KnobControl.KnobControl GetOffsetKnob(byte Chan)
        {
            KnobControl.KnobControl RetKnob;

            if (Chan == 1)
            {
                RetKnob = knobOffset2;
            }
            else
            {
                RetKnob = knobOffset;
            }

            return (RetKnob);
        }

        /// <summary>
        /// Same channel convention as GetOffsetKnob, applied to the volts/div knobs.
        /// </summary>
        public KnobControl.KnobControl GetVDivKnob(byte Chan)
        {
            KnobControl.KnobControl RetKnob;

            if (Chan == 1)
            {
                RetKnob = knobVDiv2;
            }
            else
            {
                RetKnob = knobVDiv;
            }

            return (RetKnob);
        }

        /// <summary>
        /// Fills the channel's 33-entry OffsetList from -4*vDiv to +4*vDiv in steps of vDiv/4 and
        /// labels the knob entries. For example, vDiv 100 gives -400, -375 … 400 mV. With vDiv 500
        /// the last entry is 2000, which is labelled 2V because values whose magnitude is strictly
        /// above 1000 switch to volts.
        /// </summary>
        public void SetupKnobOffset(byte Chan)
        {
            int i;
            double TmpRange, vOffsetChange;

            KnobControl.KnobControl TmpKnob = GetOffsetKnob(Chan);

            // Chan 0 uses vDiv[0], and any other value uses vDiv[1].
            if (Chan == 0)
            {
                TmpRange = 4 * HW.vars.DSOD[ActiveMSO].vDiv[0];    // Full screen range = +/- which is double the range!
            }
            else
            {
                TmpRange = 4 * HW.vars.DSOD[ActiveMSO].vDiv[1];    // Full screen range = +/- which is double the range!
            }

            TmpKnob.ShowLargeScale = false;
            TmpKnob.ShowSmallScale = true;

            // Dividing the range by 16 makes 32 equal steps from -range to +range, so the table
            // holds indices 0 to 32, matching Maximum 32.
            vOffsetChange = TmpRange / 16;
            TmpRange *= -1;

            TmpKnob.Maximum = 32;

            for (i = 0; i <= 32; i++)
            {
                HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i] = TmpRange + i * vOffsetChange;

                if (Math.Abs(HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i]) > 1000d)
                {
                    TmpKnob.ItemStgList[i] = ((double)(HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i] / 1000d)).ToString() + "V";
                }
                else
                {
                    TmpKnob.ItemStgList[i] = ((double)HW.vars.DSOD[ActiveMSO].OffsetList[Chan][i]).ToString() + "mV";
                }
            }
        }

        /// <summary>
        /// Sets both volts/div knobs to nine positions (0 to 8). It fills channel 0's VDivList with
        /// 5, 10, 20, 35, 50, 100, 200, 350 and 500 times ProbeAttn[0], then labels each knob from
        /// its own channel's VDivList[1] entries as they already stand.
        /// </summary>
        public void SetupKnobVDiv()
        {
            int i;

            knobVDiv.ShowLargeScale = false;
            knobVDiv.ShowSmallScale = true;
            knobVDiv.Maximum = 8;

            knobVDiv2.ShowLargeScale = false;
            knobVDiv2.ShowSmallScale = true;
            knobVDiv2.Maximum = 8;

            // For example, ProbeAttn 10 gives 50 to 5000. The 1000 entry is labelled 1000mV,
            // because only values above 1000 are shown in volts, and 5000 becomes 5V.
            HW.vars.DSOD[ActiveMSO].VDivList[0][0] = 5 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][1] = 10 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][2] = 20 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][3] = 35 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][4] = 50 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][5] = 100 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][6] = 200 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][7] = 350 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];
            HW.vars.DSOD[ActiveMSO].VDivList[0][8] = 500 * HW.vars.DSOD[ActiveMSO].ProbeAttn[0];

            for (i = 0; i <= knobVDiv.Maximum; i++)
            {
                if (Math.Abs(HW.vars.DSOD[ActiveMSO].VDivList[0][i]) > 1000)
                {
                    knobVDiv.ItemStgList[i] = ((double)(HW.vars.DSOD[ActiveMSO].VDivList[0][i] / 1000d)).ToString() + "V";
                }
                else
                {
                    knobVDiv.ItemStgList[i] = ((double)HW.vars.DSOD[ActiveMSO].VDivList[0][i]).ToString() + "mV";
                }
            }

            for (i = 0; i <= knobVDiv.Maximum; i++)
            {
                if (Math.Abs(HW.vars.DSOD[ActiveMSO].VDivList[1][i]) > 1000)
                {
                    knobVDiv2.ItemStgList[i] = ((double)(HW.vars.DSOD[ActiveMSO].VDivList[1][i] / 1000d)).ToString() + "V";
                }
                else
                {
                    knobVDiv2.ItemStgList[i] = ((double)HW.vars.DSOD[ActiveMSO].VDivList[1][i]).ToString() + "mV";
                }
            }
        }

        /// <summary>
        /// Same bucket search as FindNearestOffset over nine entries: returns the lower entry of
        /// [list[i], list[i+1]) and sets the knob to i, clamping to 0 or 8. For example, with
        /// ProbeAttn 1, val 40 gives index 3 (35), val 600 gives index 8 (500) and val 2 gives
        /// index 0 (5).
        /// </summary>
        private double FindNearestVDiv(double val, byte Chan)
        {
            int i;
            double NearestOffset = val;
            bool FoundIndex = false;

            for (i = 0; i < 8; i++)
            {
                if (val >= HW.vars.DSOD[ActiveMSO].VDivList[Chan][i] && val < HW.vars.DSOD[ActiveMSO].VDivList[Chan][i + 1])
                {
                    NearestOffset = HW.vars.DSOD[ActiveMSO].VDivList[Chan][i];

                    if (Chan == 0)
                    {
                        knobVDiv.Value = i;
                    }
                    else
                    {
                        knobVDiv2.Value = i;
                    }

                    FoundIndex = true;
                }
            }

            if (FoundIndex == false)
            {
                if (val < HW.vars.DSOD[ActiveMSO].VDivList[Chan][0])
                {
                    if (Chan == 0)
                    {
                        knobVDiv.Value = 0;
                    }
                    else
                    {
                        knobVDiv2.Value = 0;
                    }

                    NearestOffset = HW.vars.DSOD[ActiveMSO].VDivList[Chan][0];
                }
                else
                {
                    if (Chan == 0)
                    {
                        knobVDiv.Value = 8;
                    }
                    else
                    {
                        knobVDiv2.Value = 8;
                    }

                    NearestOffset = HW.vars.DSOD[ActiveMSO].VDivList[Chan][8];
                }
            }

            return (NearestOffset);
        }

        public void SetKnobTriggerLevelPosition(double val)
        {
            // This routine takes an incoming value of trigger voltage,
            // takes into account the current mV/div and offset and then sets the
            // knobTriggerLevel to the approriate index in the array
            //
            int i;
            double TmpRange, vOffsetChange;
            byte Chan;

            // Any TrigChan other than 1 is treated as channel 0.
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 1) Chan = 1; else Chan = 0;

            // Uses the same table formula as SetupknobTriggerLevel (base -4*vDiv - offset, step
            // vDiv/4), so the computed index lines up with knobTriggerLevel entries.
            TmpRange = 4 * HW.vars.DSOD[ActiveMSO].vDiv[Chan];
            vOffsetChange = TmpRange / 16;
            TmpRange = (-4 * HW.vars.DSOD[ActiveMSO].vDiv[Chan]) - HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan];

            i = 0;
            // Example: vDiv 100 and offset 0 give base -400 and step 25, so val 60 gives (460/25)
            // = 18.4, truncated to 18. Truncation is toward zero, so val -410 gives -0.4 and still
            // index 0. Indices outside the knob range leave the knob where it was.
            i = (int)((val - TmpRange) / vOffsetChange);

            if (i >= knobTriggerLevel.Minimum && i <= knobTriggerLevel.Maximum)
            {
                knobTriggerLevel.Value = i;
            }

            // DataValid is cleared even when the knob does not move.
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }

        // Packs the knobTriggerLevel with values based on current mV/Div and Offset value
        public void SetupknobTriggerLevel()
        {
            int i;
            int Chan = 0;

            // Trigger channels other than 0 and 1, such as the LA word trigger at 2, build the
            // table from channel 0's scale.
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)
            {
                Chan = HW.vars.DSOD[ActiveMSO].TrigChan;
            }
            else
            {
                Chan = 0;
            }

            double TmpRange = 4 * HW.vars.DSOD[ActiveMSO].vDiv[Chan];
            double vOffsetChange = TmpRange / 16;

            // Based on Offset and vDiv calculate a linear voltage scale
            TmpRange = (-4 * HW.vars.DSOD[ActiveMSO].vDiv[Chan]) - HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan];

            knobTriggerLevel.ShowLargeScale = false;
            knobTriggerLevel.ShowSmallScale = true;
            knobTriggerLevel.Maximum = 32;

            // Fills 33 entries from base plus i*step. For example, vDiv 100 and offset 50 give
            // -450 … 350. Here the label switches to volts at magnitudes of 1000 or more, so
            // exactly 1000 reads 1V, unlike the offset and volts/div knobs.
            for (i = 0; i < 33; i++)
            {
                HW.vars.DSOD[ActiveMSO].TrigLevelList[i] = TmpRange + i * vOffsetChange;

                if (Math.Abs(HW.vars.DSOD[ActiveMSO].TrigLevelList[i]) < 1000d)
                {
                    knobTriggerLevel.ItemStgList[i] = HW.vars.DSOD[ActiveMSO].TrigLevelList[i].ToString() + "mV";
                }
                else
                {
                    knobTriggerLevel.ItemStgList[i] = (HW.vars.DSOD[ActiveMSO].TrigLevelList[i] / 1000d).ToString() + "V";
                }
            }

            // The voltage cursor scrollbar step is the table span over 1024, using integer
            // division of truncated entries. Span 800 (vDiv 100) gives 0, which becomes step 1
            // with Maximum 1023. Span 4000 (vDiv 500) gives step 3 with Maximum 1026.
            i = ((int)HW.vars.DSOD[ActiveMSO].TrigLevelList[32] - (int)HW.vars.DSOD[ActiveMSO].TrigLevelList[0]) / 1024;

            if (i < 1)
            {
                sbVoltCurA.SmallChange = sbVoltCurB.SmallChange = 1;
            }
            else
            {
                sbVoltCurA.SmallChange = sbVoltCurB.SmallChange = i;
            }

            sbVoltCurA.Minimum = sbVoltCurB.Minimum = 0;
            sbVoltCurA.Maximum = sbVoltCurB.Maximum = 1023 + i;

            // Tables are also written for unit indices 0 to 7 other than the active one. The count
            // 8 is fixed rather than TotalMSO, so DSOD and its TrigLevelList arrays must exist for
            // all eight indices.
            for (int j = 0; j < 8; j++)
            {
                if (j != ActiveMSO)
                {
                    TmpRange = (-4 * HW.vars.DSOD[j].vDiv[Chan]) - HW.vars.DSOD[ActiveMSO].OffsetDbl[Chan];
                    vOffsetChange = (4 * HW.vars.DSOD[ActiveMSO].vDiv[Chan]) / 16;

                    for (i = 0; i < 33; i++)
                    {
                        HW.vars.DSOD[j].TrigLevelList[i] = TmpRange + i * vOffsetChange;
                    }
                }
            }
            // Re-snaps the stored trigger level into the newly built table, which may shift it to
            // the nearest new entry and flag the hardware.
            SetupknobTriggerLevelIndex(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
        }

        // The input variable to this function is the hardware trigger level
        // The routine then checks to see if it corresponds with anything in the
        // knobTriggerLevel list
        // If it does then the knobTriggerLevel and the trigger level are set to this entry
        public void SetupknobTriggerLevelIndex(double tmpV)
        {
            int i;
            double vOffsetChange;

            // Each entry owns a window of half a step on either side, (entry - half, entry +
            // half]. With step 25, tmpV 60 falls in (37.5, 62.5] around 50, so the level becomes
            // 50 and the hardware is flagged because 50 differs from 60. A tmpV outside every
            // window changes nothing.
            vOffsetChange = (HW.vars.DSOD[ActiveMSO].TrigLevelList[32] - HW.vars.DSOD[ActiveMSO].TrigLevelList[31]) / 2;

            // The loop does not stop at a match. Because adjacent windows meet without
            // overlapping, an evenly spaced table gives at most one match.
            for (i = knobTriggerLevel.Minimum; i <= knobTriggerLevel.Maximum; i++)
            {
                if (tmpV > (HW.vars.DSOD[ActiveMSO].TrigLevelList[i] - vOffsetChange) && tmpV <= (HW.vars.DSOD[ActiveMSO].TrigLevelList[i] + vOffsetChange))
                {
                    knobTriggerLevel.Value = i;

                    if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)
                    {
                        HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = HW.vars.DSOD[ActiveMSO].TrigLevelList[i];

                        if (HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] != tmpV)
                        {
                            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                            HW.vars.DSOD[ActiveMSO].DataValid = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets all three buttons to the system colour, then colours green the one matching
        /// CaptureMode: 1 Auto, 0 Normal, 2 Single. Any other value leaves none highlighted.
        /// </summary>
        private void SetupCaptureModeButtons()
        {
            btnAuto.BackColor = btnNormal.BackColor = btnSingle.BackColor = SystemColors.Control;

            switch (HW.vars.CaptureMode)
            {
                default:
                    break;

                case 1:
                    btnAuto.BackColor = Color.Green;
                    break;

                case 0:
                    btnNormal.BackColor = Color.Green;
                    break;

                case 2:
                    btnSingle.BackColor = Color.Green;
                    break;
            }
        }

        /// <summary>
        /// Changing the capture mode only updates CaptureMode and the button colours; no hardware
        /// or data flag is set here.
        /// </summary>
        private void btnAuto_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1012");

            HW.vars.CaptureMode = 1;
            SetupCaptureModeButtons();
        }

        private void btnNormal_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1012");

            HW.vars.CaptureMode = 0;
            SetupCaptureModeButtons();
        }

        private void btnSingle_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1012");

            HW.vars.CaptureMode = 2;
            SetupCaptureModeButtons();
        }

        /// <summary>
        /// The text is copied into TrigLAWord only while the trigger channel is 2. Edits made with
        /// another trigger channel are not stored.
        /// </summary>
        private void tbTrigWord_TextChanged(object sender, EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 2)
            {
                helpProvider1.SetHelpKeyword(tbTrigWord, "1000");
                HW.vars.DSOD[ActiveMSO].TrigLAWord = tbTrigWord.Text;
                HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
                HW.vars.DSOD[ActiveMSO].DataValid = false;
            }
        }

        /// <summary>
        /// Reads the offset from OffsetList at the knob index, so SetupKnobOffset(0) must have
        /// built the table first. The trigger table's base includes the offset, so when channel 0
        /// is the trigger source the table is rebuilt and the knob repositioned.
        /// </summary>
        private void knobOffset_ValueChanged(Object Sender)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1014");

            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = HW.vars.DSOD[ActiveMSO].OffsetList[0][knobOffset.Value];

            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0)
            {
                SetupknobTriggerLevel();
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }

            RefreshScreen();

            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            knobOffset.Invalidate();

            RefreshScreen();
        }

        /// <summary>
        /// Mirror of the channel 0 handler for channel 1, using OffsetList[1] and knobOffset2.
        /// </summary>
        private void knobOffset2_ValueChanged(Object Sender)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1014");

            HW.vars.DSOD[ActiveMSO].OffsetDbl[1] = HW.vars.DSOD[ActiveMSO].OffsetList[1][knobOffset2.Value];

            if (HW.vars.DSOD[ActiveMSO].TrigChan == 1)
            {
                SetupknobTriggerLevel();
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }

            RefreshScreen();

            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            knobOffset2.Invalidate();

            RefreshScreen();
        }

        /// <summary>
        /// The new level is read from TrigLevelList at the knob index. For non-analog trigger
        /// channels only the flags change. While capture runs, the timer is stopped around the
        /// update and then restarted.
        /// </summary>
        private void knobTriggerLevel_ValueChanged(Object Sender)
        {
            if (HW.vars.GoStat == 1)
            {
                timer1.Enabled = false;
            }

            helpProvider1.SetHelpKeyword(tbTrigWord, "1001");

            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = HW.vars.DSOD[ActiveMSO].TrigLevelList[knobTriggerLevel.Value];
            }

            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;

            if (HW.vars.GoStat == 1)
            {
                timer1.Enabled = true;
            }

            HW.vars.DSOD[ActiveMSO].DataValid = false;
            knobTriggerLevel.Invalidate();

            RefreshScreen();
        }

        /// <summary>
        /// Divides the time/div entry by the points per division to get the sample interval. A
        /// quotient of 5 or more is used directly, truncated, with RisFactor 1. Below 5 the
        /// interval is fixed at 5, and RisFactor becomes 10 at or below 0.5 (for example 0.4) or 5
        /// otherwise (for example 2).
        /// </summary>
        private void knobRate_ValueChanged(Object Sender)
        {
            int OldsamInterval = HW.vars.sampleInterval;
            double timefraction = 5;
            int i;

            timefraction = (double)Disp.TimeDivList[knobRate.Value] / HW.vars.NumDataPointsPerDivision;

            if (timefraction < 5)           // 200MSa/s with which rounding error is too great
            {
                if (timefraction <= 0.5)
                {
                    HW.vars.RisFactor = 10;
                }
                else
                {
                    HW.vars.RisFactor = 5;
                }

                HW.vars.sampleInterval = 5;	// this is 5ns/sample integar value only
                // This forces a capture resize if we were >5ns/sample otherwise
                // the trigger position would be off
                if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
                {
                    // At these rates the I2C, SPI and LA trigger sources are disabled. A
                    // non-analog trigger channel is therefore switched over by simulating a click
                    // on the DSO trigger source button.
                    TrigSourceDSO.PerformClick();
                }
                TrigSourceI2C.Enabled = TrigSourceSPI.Enabled = TrigSourceLA.Enabled = false;
            }
            else
            {
                HW.vars.RisFactor = 1;
                HW.vars.sampleInterval = (int)timefraction;	// this is ns/sample integar value only
                TrigSourceI2C.Enabled = TrigSourceSPI.Enabled = TrigSourceLA.Enabled = true;
            }

            if (OldsamInterval != 5 || OldsamInterval != HW.vars.sampleInterval)
            {
                HW.vars.DSOD[ActiveMSO].DataValid = false;          // We need to force recapture of data
            }

            // Keeps the trigger width between 3 and 255 samples. With interval 10, width 20 (2
            // samples) becomes 30, and width 3000 (300 samples) becomes 2550.
            if (HW.vars.DSOD[ActiveMSO].TrigWidth / HW.vars.sampleInterval < 3)
            {
                HW.vars.DSOD[ActiveMSO].TrigWidth = 3 * HW.vars.sampleInterval;
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigWidth / HW.vars.sampleInterval >= 256)
            {
                HW.vars.DSOD[ActiveMSO].TrigWidth = 255 * HW.vars.sampleInterval;
            }

            if (cbPulseWidth.Visible == true)
            {
                SetupTrigWidthPulldown();
            }

            SetupTrigDelay();

            // A zero previous interval is replaced by the new one so the rescaling below never
            // multiplies by zero.
            if (OldsamInterval == 0)
            {
                OldsamInterval = HW.vars.sampleInterval;
            }

            // Only a negative TrigPosition is adjusted. In RIS mode it resets to 0 and delay index
            // 0. Otherwise the delay remembered for this rate is restored, or the old delay is
            // rescaled to the new interval.
            if (HW.vars.TrigPosition < 0)
            {
                if (HW.vars.RisFactor > 1)
                {
                    HW.vars.TrigPosition = 0;
                    cbTrigDelay.SelectedIndex = 0;
                }
                else
                {
                    if (Disp.TrigDelayMemory[knobRate.Value] != -1)
                    {
                        HW.vars.TrigPosition = Disp.TrigDelayMemory[knobRate.Value];
                        // Turns the stored position back into a delay list index. For example,
                        // with 100 points per division, TrigPosition -1524 gives i = -500, so
                        // index 5 + 1 = 6.
                        i = HW.vars.TrigPosition + 1024;
                        cbTrigDelay.SelectedIndex = (-1 * i) / HW.vars.NumDataPointsPerDivision + 1;
                    }
                    else // keep horz position same instead of moving
                    {
                        // Keeps the delay's duration in whole divisions at the new interval. For
                        // example, TrigPosition -2024, old interval 10, new 20 and 100 points give
                        // -10000/2000 = -5 divisions, so TrigPosition becomes -1524 and the index
                        // 6. The division count truncates toward zero.
                        double tmpTrigDelay = (double)((HW.vars.TrigPosition + 1024) * OldsamInterval) / (double)(HW.vars.sampleInterval * HW.vars.NumDataPointsPerDivision);

                        if (tmpTrigDelay > -100)
                        {
                            HW.vars.TrigPosition = ((int)tmpTrigDelay * HW.vars.NumDataPointsPerDivision) - 1024;
                            cbTrigDelay.SelectedIndex = (-1 * (int)tmpTrigDelay) + 1;
                        }
                        else
                        {
                            // Delays beyond -100 divisions are clamped to the last list item and
                            // to -100 divisions minus 1024 samples.
                            cbTrigDelay.SelectedIndex = cbTrigDelay.Items.Count - 1;
                            HW.vars.TrigPosition = -100 * HW.vars.NumDataPointsPerDivision;
                            HW.vars.TrigPosition -= 1024;
                        }
                    }
                }
            }

            // A rate change affects every unit, so all units up to TotalMSO are flagged for
            // reconfiguration and recapture.
            for (i = 0; i < HW.vars.TotalMSO; i++)
            {
                HW.vars.DSOD[i].HardwareNeedsConfiguringMSO = true;
                HW.vars.DSOD[i].DataValid = false;
            }

            // The pre-trigger delay in use at this rate is remembered under its rate index and is
            // read back when this rate is selected again while TrigPosition is negative.
            Disp.TrigDelayMemory[knobRate.Value] = HW.vars.TrigPosition < 0 ? HW.vars.TrigPosition : -1;

            // After the rate settles, the sample-rate label and the data area layout are
            // recomputed from the form's current size.
            SetupSampleRateStatus();
            CalcDataAreaSize(Width, Height);
            knobRate.Invalidate();
        }

        public void SetupSampleRateStatus()
        {
            // The label shows GetSampleRate only when DisplaySampleRate is set, and is blanked
            // otherwise.
            if (Disp.DisplaySampleRate == true)
            {
                lbSampleRate.Text = GetSampleRate();
            }
            else
            {
                lbSampleRate.Text = "";
            }
        }

        /// <summary>
        /// The order matters. vDiv is set first, then the offset table is rebuilt from it, then the
        /// current offset is snapped into the new table, which also moves knobOffset. For example,
        /// going from 100 to 50 with offset 60 gives a table of -200 to 200 in steps of 12.5, and
        /// 60 falls in [50, 62.5), so the offset becomes 50 at index 20.
        /// </summary>
        private void knobVDiv_ValueChanged(Object Sender)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1017");
            HW.vars.DSOD[ActiveMSO].vDiv[0] = HW.vars.DSOD[ActiveMSO].VDivList[0][knobVDiv.Value];
            SetupKnobOffset(0);

            HW.vars.DSOD[ActiveMSO].OffsetDbl[0] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[0], 0);

            // The trigger table depends on both vDiv and offset, so it is rebuilt only when
            // channel 0 is the trigger source.
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0)
            {
                SetupknobTriggerLevel();
            }

            knobVDiv.Invalidate();

            RefreshScreen();

            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
        }
    }
}
