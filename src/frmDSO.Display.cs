/*
 * Paints the oscilloscope form: a background, a per-instrument table of settings and measurements
 * when several instruments are connected, and the waveform area for the current display mode.
 * DisplayBody is the entry point; it fills the backgrounds, calls DisplayMultiMSOBody for the
 * table, then branches on Disp.DisplayMode to draw the grid, analog traces, cursors, XY, FFT or
 * logic-analyzer rows. Everything is read from the shared Disp layout/settings object and the
 * HW.vars.DSOD array, one entry per instrument, so those must be filled in before a repaint.
 * Resizing the form only triggers RefreshScreen, which redraws using the new geometry.
 */
using System;

using System.Windows.Forms;

using System.Drawing;
using System.Globalization;


namespace MSO1800
{
    public partial class frmDSO : Form
    {
        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************
        // Resizing
        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************

        private void frmDSO_Resize(object sender, EventArgs e)
        {
            // A resize only requests a full redraw; the layout rectangles in Disp are expected to
            // be recomputed there before the body is painted again.
            RefreshScreen();
        }


        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************
        // Multiple Instrument updates
        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************

        void DisplayMultiMSOBody(Graphics ggg)
        {
            // Draws the multi-instrument table: one label column on the left and one value column
            // per instrument, with one text row per enabled measurement.
            int i;
            int w = 0;
            int tp, tt0, tt, cha, chb, cma, cmb, cmax, cmin, cpp, cmean, cmedian, rt, ft;
            int freq, cycles, sper, rmsac;
            int cmst;
            int dm;

            // Every row position starts at zero so each is assigned on all paths; dm is left out
            // of this chain and is only assigned inside the timing branches.
            freq = cycles = sper = tp = cha = chb = cma = cmb = cmax = cmin = cpp = cmean = cmedian = rt = ft = rmsac = cmst = w;

            // With a single instrument the table is not drawn at all.
            if (HW.vars.TotalMSO > 1)
            {
                // tp is the header row at the top of the area; tt0 is the Trigger row just below
                // the height of the instrument radio buttons.
                tp = Disp.MultiMSODispArea.Y;
                tt0 = Disp.MultiMSODispArea.Y + rdMSO0.Height;

                tt = tt0;
                // Preset fixed row positions, one text height apart; the label pass below
                // overwrites those of enabled measurements so that only enabled rows are stacked
                // without gaps.
                if ((Disp.DisplayMode == (int)frmDSO.DispModes.DISP_DSO_TIMING) || (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_MSO_TIMING))
                {
                    freq = Disp.MultiMSODispArea.Y + rdMSO0.Height;
                    cycles = Disp.MultiMSODispArea.Y + rdMSO0.Height + (int)Disp.FontText.Height;
                    sper = Disp.MultiMSODispArea.Y + rdMSO0.Height + 3 * (int)Disp.FontText.Height;
                    rt = Disp.MultiMSODispArea.Y + rdMSO0.Height + 4 * (int)Disp.FontText.Height;
                    ft = Disp.MultiMSODispArea.Y + rdMSO0.Height + 5 * (int)Disp.FontText.Height;
                    cmst = Disp.MultiMSODispArea.Y + rdMSO0.Height + 6 * (int)Disp.FontText.Height;
                    cmin = Disp.MultiMSODispArea.Y + rdMSO0.Height + 7 * (int)Disp.FontText.Height;
                    cmax = Disp.MultiMSODispArea.Y + rdMSO0.Height + 8 * (int)Disp.FontText.Height;
                    cpp = Disp.MultiMSODispArea.Y + rdMSO0.Height + 9 * (int)Disp.FontText.Height;
                    cmean = Disp.MultiMSODispArea.Y + rdMSO0.Height + 10 * (int)Disp.FontText.Height;
                    cmedian = Disp.MultiMSODispArea.Y + rdMSO0.Height + 11 * (int)Disp.FontText.Height;
                    cmb = Disp.MultiMSODispArea.Y + rdMSO0.Height + 12 * (int)Disp.FontText.Height;
                    cma = Disp.MultiMSODispArea.Y + rdMSO0.Height + 13 * (int)Disp.FontText.Height;
                    chb = Disp.MultiMSODispArea.Y + rdMSO0.Height + 14 * (int)Disp.FontText.Height;
                    cha = Disp.MultiMSODispArea.Y + rdMSO0.Height + 15 * (int)Disp.FontText.Height;
                    rmsac = Disp.MultiMSODispArea.Y + rdMSO0.Height + 16 * (int)Disp.FontText.Height;
                    dm = Disp.MultiMSODispArea.Y + rdMSO0.Height + 17 * (int)Disp.FontText.Height;
                }

                // X positions of the columns: slot 0 is the label column at the area's left edge,
                // slots 1..8 follow the eight instrument radio buttons, so instrument i draws at
                // fl[i+1] and the table has room for at most eight instruments.
                int[] fl = new int[9];
                fl[0] = Disp.MultiMSODispArea.Left;
                fl[1] = rdMSO0.Left;
                fl[2] = rdMSO1.Left;
                fl[3] = rdMSO2.Left;
                fl[4] = rdMSO3.Left;
                fl[5] = rdMSO4.Left;
                fl[6] = rdMSO5.Left;
                fl[7] = rdMSO6.Left;
                fl[8] = rdMSO7.Left;

                

                // Header labels go in the label column; the instrument columns line up under the
                // radio buttons themselves.
                ggg.DrawString("MSO", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], tp);
                ggg.DrawString("Trigger", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], tt0);

                tt = tt0;
                // Measurement rows start one text line below the Trigger row, and tt moves down
                // one line for each enabled measurement. Example: with text height 12 and only
                // Cursor A and Frequency enabled, Cursor A sits at tt0+12 and Frequency at tt0+24.
                tt = tt + (int)Disp.FontText.Height;
                if ((Disp.DisplayMode == (int)frmDSO.DispModes.DISP_DSO_TIMING) || (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_MSO_TIMING))
                {
                    // The time/div option takes two rows, one for volts per division and one for
                    // the offset, so tt advances twice.
                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispTimeDiv])
                    {
                        freq = tt;
                        ggg.DrawString("V/Div", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], freq);
                        tt = tt + (int)Disp.FontText.Height;

                        cycles = tt;
                        ggg.DrawString("Offset", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cycles);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurA])
                    {
                        sper = tt;
                        // The cursor labels use brush slots 1 and 2, the same slots used for the
                        // cursor A and B values below, so each label matches the colour of its
                        // values.
                        ggg.DrawString("Cursor A", Disp.FontText, Setup.GetBrush(0, 0, 1), fl[0], sper);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurB])
                    {
                        rt = tt;
                        ggg.DrawString("Cursor B", Disp.FontText, Setup.GetBrush(0, 0, 2), fl[0], rt);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurAB])
                    {
                        ft = tt;
                        ggg.DrawString("Cursor A-B", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], ft);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispFreq])
                    {
                        cmst = tt;
                        ggg.DrawString("Frequency", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmst);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCycles])
                    {
                        cmin = tt;
                        ggg.DrawString("Cycles", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmin);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispPeriod])
                    {
                        cmax = tt;
                        ggg.DrawString("Period", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmax);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispPulseWidthFalling])
                    {
                        ggg.DrawString("Width Falling", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmax);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispPulseWidthRising])
                    {
                        ggg.DrawString("Width Rising", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmax);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispRisetime])
                    {
                        cpp = tt;
                        ggg.DrawString("Risetime", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cpp);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispFalltime])
                    {
                        cmean = tt;
                        ggg.DrawString("Falltime", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmean);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispMin])
                    {
                        cmedian = tt;
                        ggg.DrawString("Min", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmedian);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispMax])
                    {
                        cmb = tt;
                        ggg.DrawString("Max", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cmb);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispPeak])
                    {
                        cma = tt;
                        ggg.DrawString("Peak to peak", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cma);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispMean])
                    {
                        chb = tt;
                        ggg.DrawString("Mean", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], chb);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispMedian])
                    {
                        cha = tt;
                        ggg.DrawString("Median", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], cha);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispACRMS])
                    {
                        rmsac = tt;
                        ggg.DrawString("AC RMS", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], rmsac);
                        tt = tt + (int)Disp.FontText.Height;
                    }

                    if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurABPhase])
                    {
                        dm = tt;
                        ggg.DrawString("Phase B/A", Disp.FontText, Setup.GetBrush(0, 0, 0), fl[0], dm);
                        tt = tt + (int)Disp.FontText.Height;
                    }
                }

                // A fixed German culture is used so that the "T" long-time pattern gives a 24-hour
                // hh:mm:ss capture time whatever the user's regional settings are.
                CultureInfo de = new CultureInfo("de-DE");

                // Second pass: fills instrument i's column using the row positions chosen by the
                // label pass, so both passes must test the same Disp.Measurements flags.
                for (i = 0; i < HW.vars.TotalMSO; i++)
                {
                    // The bracketed trigger count and capture time appear only after the
                    // instrument has triggered at least once.
                    if (HW.vars.DSOD[i].TriggerCnt > 0)
                    {
                        ggg.DrawString("[" + HW.vars.DSOD[i].TriggerCnt.ToString() + "] " +
                                        HW.vars.DSOD[i].CaptureTimeDT.ToString("T", de),
                                        Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], tt0);
                    }

                    if ((Disp.DisplayMode == (int)frmDSO.DispModes.DISP_DSO_TIMING) || (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_MSO_TIMING))
                    {
                        if(Disp.Measurements[(int)frmDSO.MeasurementDefines.DispTimeDiv])
                        {
                            // vDiv is in millivolts: values below 1000 are shown as mV, larger
                            // ones are divided by 1000 and shown as volts, e.g. 500 gives
                            // "500mV/Div" and 2000 gives "2V/Div".
                            if (HW.vars.DSOD[i].vDiv[HW.vars.DSOD[i].ActiveCh] < 1000)
                            {
                                ggg.DrawString(HW.vars.DSOD[i].vDiv[HW.vars.DSOD[i].ActiveCh].ToString() + "mV/Div",
                                                Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], freq);
                            }
                            else
                            {
                                ggg.DrawString(((double)HW.vars.DSOD[i].vDiv[HW.vars.DSOD[i].ActiveCh]/1000.0).ToString() + "V/Div",
                                                Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], freq);
                            }

                            // Same mV/V split for the offset; a negative offset is always below
                            // 1000 and so stays in mV, e.g. -1500 is shown as "-1500mV".
                            if (HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh] < 1000)
                            {
                                ggg.DrawString(HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh].ToString() + "mV",
                                                Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], cycles);
                            }
                            else
                            {
                                ggg.DrawString((HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh] / 1000.0).ToString() + "V",
                                                Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], cycles);
                            }
                        }
                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurA])
                        {
                            // The cursor's raw screen position is converted to a voltage for this
                            // instrument's active channel, then the channel offset is added,
                            // giving an absolute reading with one decimal.
                            ggg.DrawString(string.Format("{0:F1}", (CalcVoltageFromRawCursorValue(Disp.CurAVoltsPosDbl, HW.vars.DSOD[i].ActiveCh, i) + HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh])) + "mV",
                                                Disp.FontText, Setup.GetBrush(0, i, 1), fl[i+1], sper);
                        }

                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurB])
                        {
                            ggg.DrawString(string.Format("{0:F1}", (CalcVoltageFromRawCursorValue(Disp.CurBVoltsPosDbl, HW.vars.DSOD[i].ActiveCh, i) + HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh])) + "mV",
                                                Disp.FontText, Setup.GetBrush(0, i, 2), fl[i+1], rt);
                        }

                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispCurAB])
                        {
                            // The A-B difference subtracts the two converted voltages without the
                            // offset, because the same offset would cancel out anyway.
                            ggg.DrawString(string.Format("{0:F1}", (CalcVoltageFromRawCursorValue(Disp.CurAVoltsPosDbl, HW.vars.DSOD[i].ActiveCh, i) -
                                                                    CalcVoltageFromRawCursorValue(Disp.CurBVoltsPosDbl, HW.vars.DSOD[i].ActiveCh, i))) + "mV",
                                                                    Disp.FontText, Setup.GetBrush(0, i, 9), fl[i+1], ft);
                        }

                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispFreq])
                        {
                            double perr;
                            int Low;
                            string status = "999.999";

                            int Left = 0;
                            int Right = 1000;

                            // Picks the sample window for the frequency measurement: the full
                            // 0..1000 record, or the span between cursor A or B and the other
                            // cursor or the trigger position.
                            switch (Disp.MeasurementDispRange)
                            {
                                case (int)frmDSO.MeasureModes.RangeFull:
                                    Left = 0;
                                    Right = 1000;
                                    break;

                                case (int)frmDSO.MeasureModes.RangeAB:
                                    Left = Disp.CurAPos;
                                    Right = Disp.CurBPos;
                                    break;

                                case (int)frmDSO.MeasureModes.RangeAT:
                                    Left = Disp.CurAPos;
                                    Right = HW.vars.TrigPosition;
                                    break;

                                case (int)frmDSO.MeasureModes.RangeBT:
                                    Left = Disp.CurBPos;
                                    Right = HW.vars.TrigPosition;
                                    break;
                            }

                            // Cursor or trigger positions can be in either order, so they are
                            // swapped to keep Left <= Right for the measurement calls.
                            if (Left > Right)
                            {
                                int t = Left;
                                Left = Right;
                                Right = t;
                            }

                            double mHalfV = 0.0;
                            double mMaxV = 0.0;
                            double mMinV = 0.0;
                            double mupvDataMax = 0.0;
                            double mupvMemMax = 0.0;
                            double aupvDataMax = 0.0;
                            double aupvMemMax = 0.0;
                            int num = 0;
                            int count = 0;
                            int numDigital = 0;

                            for (Low = 0; Low < 20; Low++)
                            {
                                switch (Low)
                                {
                                    case 0: break;
                                    case 1: break;
                                    case 2: break;
                                    default: numDigital++; break;
                                }
                            }

                            if (numDigital > 0)
                            {
                                // Thresholds come from the swing of channel 0 between its minimum
                                // and maximum: mMinV is 20% of the swing above the minimum, mMaxV
                                // 80%, mHalfV 50%. Example: min 0 and max 1000 give mMinV 200,
                                // mMaxV 800 and mHalfV 500.
                                double minV = MeasureSetup.GetMin(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[0]);
                                mupvDataMax = MeasureSetup.GetMax(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[0]);
                                mMinV = ((minV - mupvDataMax) * 0.8) + mupvDataMax;
                                mMaxV = ((minV - mupvDataMax) * 0.2) + mupvDataMax;
                                mHalfV = ((minV - mupvDataMax) * 0.5) + mupvDataMax;

                                if (Disp.DispDSOMem == true)
                                {
                                    double mMinVMem = MeasureSetup.GetMin(HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[0], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[0]);
                                    mupvMemMax = MeasureSetup.GetMax(HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[0], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[0]);
                                }

                                if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                                {
                                    double aminvDataMax = MeasureSetup.GetMin(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[1], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[1]);
                                    aupvDataMax = MeasureSetup.GetMax(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[1], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[1]);

                                    if (Disp.DispDSOMem == true)
                                    {
                                        double aminvMemMax = MeasureSetup.GetMin(HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[1], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[1]);
                                        aupvMemMax = MeasureSetup.GetMax(HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[1], Left, Right, HW.vars.DSOD[ActiveMSO].OffsetDbl[1]);
                                    }
                                }
                            }

                            // Frequency of the active channel within the window, using the
                            // thresholds above with mode 'F'; the time per sample is the sample
                            // interval divided by the RIS factor, and the record length is 1000
                            // samples. num, count and status are passed by reference and receive
                            // values from the measurement.
                            perr = MeasureSetup.GetPeriodOrCycles(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh],Left,Right,mHalfV,mMinV, mMaxV, 'F',
                                                (double)HW.vars.sampleInterval / HW.vars.RisFactor,1000,
                                                ref num, ref count, ref status, HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh]);
                            // The frequency is drawn in Hz with one decimal, using a brush
                            // selected by this instrument's active channel.
                            ggg.DrawString(string.Format("{0:F1}", perr) + "Hz",
                                            Disp.FontText, Setup.GetBrush(HW.vars.DSOD[i].ActiveCh, i, 9), fl[i+1], cmst);
                        }

                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispPeak])
                        {
                            double minvDataMax = 0.0;
                            double pvDataMax = 0.0;

                            // Peak to peak always uses the full 0..1000 record, not the selected
                            // measurement range.
                            int Left = 0;
                            int Right = 1000;

                            minvDataMax = MeasureSetup.GetMin(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh], Left, Right, HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh]);
                            pvDataMax = MeasureSetup.GetMax(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh], Left, Right, HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh]);

                            // Shown with three decimals as the difference between the highest and
                            // lowest value of the active channel.
                            ggg.DrawString(string.Format("{0:F3}", (pvDataMax - minvDataMax)) + "mv",
                                            Disp.FontText, Setup.GetBrush(HW.vars.DSOD[i].ActiveCh, i, 9), fl[i+1], cma);

                        }

                        if (Disp.Measurements[(int)frmDSO.MeasurementDefines.DispACRMS])
                        {
                            double acrms;
                            double minvDataMax = 0.0;
                            double pvDataMax = 0.0;

                            int Left = 0;
                            int Right = 1000;

                            // The full-record minimum and maximum are computed first and passed to
                            // the AC RMS calculation together with the same channel data and
                            // offset.
                            minvDataMax = MeasureSetup.GetMin(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh], Left, Right, HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh]);
                            pvDataMax = MeasureSetup.GetMax(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh], Left, Right, HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh]);

                            acrms = MeasureSetup.GetACRMS(HW.vars.DSOD[i].AnalogVoltageData[HW.vars.DSOD[i].ActiveCh],
                                                  Left,Right,HW.vars.DSOD[i].OffsetDbl[HW.vars.DSOD[i].ActiveCh],minvDataMax,pvDataMax);
                            ggg.DrawString(string.Format("{0:F3}", acrms) + "mV",
                                            Disp.FontText, Setup.GetBrush(HW.vars.DSOD[i].ActiveCh, i, 9), fl[i+1], rmsac);
                        }
                    }
                }
            }
        }



        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************
        // Body of the graphics
        // *******************************************************************************
        // *******************************************************************************
        // *******************************************************************************



        void DisplayBody(Graphics ggg, byte PrintColorScheme)
        {
            // Paints one full frame onto ggg: backgrounds, multi-instrument table, then the
            // mode-specific waveform area, and for logic-analyzer modes the digital rows;
            // PrintColorScheme is passed on to the logic-analyzer drawing.
            Pen p = null;
            byte ch;

            // The background is filled when drawing to the screen or when the form's print colour
            // scheme is 2; this test reads Disp.PrintColorScheme, not the parameter.
            if ((Disp.ScreenDisplay == true) || (Disp.PrintColorScheme == 2))
            {
                try
                {
                    // When the area is more than 2 pixels from the top, the fill starts 2 pixels
                    // higher to cover the strip above the area; otherwise it starts at Top so the
                    // rectangle never starts above the top edge.
                    if (Disp.DataArea.Top > 2)
                    {
                        ggg.FillRectangle(Setup.GetBrush(0, 0, 6), Disp.DataArea.Left, Disp.DataArea.Top - 2, Disp.DataArea.Width, Disp.DataArea.Height);
                    }
                    else
                    {
                        ggg.FillRectangle(Setup.GetBrush(0, 0, 6), Disp.DataArea.Left, Disp.DataArea.Top, Disp.DataArea.Width, Disp.DataArea.Height);
                    }

                    if (Disp.MultiMSODispArea.Top > 2)
                    {
                        ggg.FillRectangle(Setup.GetBrush(0, 0, 6), Disp.MultiMSODispArea.Left, Disp.MultiMSODispArea.Top - 2, Disp.MultiMSODispArea.Width, Disp.MultiMSODispArea.Height);
                    }
                    else
                    {
                        ggg.FillRectangle(Setup.GetBrush(0, 0, 6), Disp.MultiMSODispArea.Left, Disp.MultiMSODispArea.Top, Disp.MultiMSODispArea.Width, Disp.MultiMSODispArea.Height);
                    }
                }
                catch
                {
                    // Any exception while filling the backgrounds shuts the whole application down
                    // instead of continuing to paint.
                    Application.Exit();
                }
            }


            // Pen slots 3, 4 and 5 and brush slot 0 are shared by the grid, FFT and logic-analyzer
            // drawing for every mode below.
            Pen gp1 = Setup.GetPen(0, 0, 3);
            Pen gp2 = Setup.GetPen(0, 0, 4);
            Pen gp3 = Setup.GetPen(0, 0, 5);
            Brush lb = Setup.GetBrush(0, 0, 0);


            // The multi-instrument table is drawn before any mode-specific content, so it shows in
            // every display mode; it only draws something when more than one instrument is
            // present.
            DisplayMultiMSOBody(ggg);

            if ((Disp.DisplayMode == (int)frmDSO.DispModes.DISP_DSO_TIMING) || (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_MSO_TIMING))
            {
                // Analog timing modes: grid first, then traces over it, then cursors last so they
                // sit on top of the traces.
                DisplayDSOGrid(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, Disp.DivWidth, Disp.DivHeight, gp1, gp2, gp3, lb);

                if (HW.vars.DSOD[ActiveMSO].DataValid == false)
                    p = Setup.GetPen(0, ActiveMSO, 11);

                for (int i = 0;  i < HW.vars.TotalMSO; i++)
                {
                    // Only channels marked for display are drawn, for every instrument in turn.
                    for (ch = 0; ch < HW.vars.DSOD[i].NumDSOCh; ch++)
                    {
                        if (HW.vars.DSOD[i].Display[ch] == true)
                        {
                            // Pen slot 9 is the normal trace colour and slot 11 is used when the
                            // instrument's data is not valid, so a stale capture is drawn in a
                            // different style.
                            p = Setup.GetPen(ch, i, 9);
                            if (HW.vars.DSOD[i].DataValid == false)
                                p = Setup.GetPen(ch, i, 11);

                            DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                                    HW.vars.DSOD[i].AnalogVoltageData[ch], ch, p, lb, i);

                            // The stored memory trace is drawn over the live trace with pen slot
                            // 10 when memory display is on.
                            if (Disp.DispDSOMem == true)
                            {
                                p = Setup.GetPen(ch, i, 10);
                                DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                                    HW.vars.DSOD[i].AnalogVoltageDataMem[ch], ch, p, lb, i);
                            }
                        };
                    }
                }

                DispCursorsDSO(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.DivWidth, Disp.ScrollPos, true,ActiveMSO);
            }
            else if (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_XY)
            {
                // XY mode draws without a grid, using instrument 0's slot 9 pen.
                p = Setup.GetPen(0, 0, 9);
                DisplayXYBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true, p, lb, 0);

            }
            else if (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_FFT)
            {
                DisplayFFT(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, gp1, gp2, lb);

            }
            else if (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_TDR)
            {
                // TDR and network analysis both draw channel 0 data of the active instrument, with
                // the pen chosen from each instrument's own data-valid state.
                DisplayDSOGrid(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, Disp.DivWidth, Disp.DivHeight, gp1, gp2, gp3, lb);

                for (int i = 0; i < HW.vars.TotalMSO; i++)
                {

                    p = Setup.GetPen(0, i, 9);
                    if (HW.vars.DSOD[i].DataValid == false)
                        p = Setup.GetPen(0, i, 11);

                    DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                            HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0], 0, p, lb,i);

                    if (Disp.DispDSOMem == true)
                    {
                        p = Setup.GetPen(0, i, 10);
                        DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                            HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[0], 0, p, lb, i);
                    }
                }
                // Cursors are drawn for TDR but not for network analysis.
                DispCursorsDSO(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.DivWidth, Disp.ScrollPos, true, ActiveMSO);

            }
            else if (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_NETWORK_ANALYSIS)
            {
                DisplayDSOGrid(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, Disp.DivWidth, Disp.DivHeight, gp1, gp2, gp3, lb);


                for (int i = 0; i < HW.vars.TotalMSO; i++)
                {

                    p = Setup.GetPen(0, i, 9);
                    if (HW.vars.DSOD[i].DataValid == false)
                        p = Setup.GetPen(0, i, 11);

                    DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                            HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0], 0, p, lb, i);

                    if (Disp.DispDSOMem == true)
                    {
                        p = Setup.GetPen(0, i, 10);
                        DisplayTimingFloatBody(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, true,
                                            HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[0], 0, p, lb, i);
                    }
                }

            }
            else if (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_LA_TIMING)
            {
                DisplayDSOGrid(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataDSOArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos, Disp.DivWidth, Disp.DivHeight, gp1, gp2, gp3, lb);

                // The logic-analyzer-only mode draws the grid plus the LA measurements using the
                // LA area height and the DSO area's width.
                DisplayLAMeasurements(ggg, Disp.DataDSOArea.Left, Disp.DataDSOArea.Top, Disp.DataDSOArea.Width, Disp.DataLAArea.Height, Disp.ScrollPos, Disp.DivWidth, gp3, lb);
            }

            // This part runs for pure logic-analyzer mode and for the mixed mode, where digital
            // rows are shown under the analog traces.
            if ((Disp.DisplayMode == (int)frmDSO.DispModes.DISP_LA_TIMING) || (Disp.DisplayMode == (int)frmDSO.DispModes.DISP_MSO_TIMING))
            {
                int MaxIndex;
                int lytt;
                int vv;
                int j;

                // Total number of samples across the screen width, e.g. 10 divisions of 100 points
                // gives 1000; it is passed as the maximum index for the digital traces.
                MaxIndex = Disp.NumDivisionsWide * HW.vars.NumDataPointsPerDivision;

                // With RIS oversampling the digital rows are replaced by a message, and the return
                // ends DisplayBody at this point.
                if (HW.vars.RisFactor > 1)
                {
                    ggg.DrawString(" Logic Analyzer not available in RIS mode", Disp.FontLA, Setup.GetBrush(0, 0, 0), Disp.DataLAArea.Left + 2, Disp.DataLAArea.Top + Disp.DataLAArea.Height / 2);
                    return;
                }

                lytt = 0;
                // The vertical scroll position picks the first instrument to show and is clamped
                // to 0..TotalMSO-1 so indexing DSOD stays in range.
                j = Disp.VertScrollPosLA;

                if (j >= HW.vars.TotalMSO)
                    j = HW.vars.TotalMSO - 1;
                if (j < 0)
                    j = 0;

                // Each instrument takes a block of 8 trace rows. Blocks keep being added while
                // instruments remain and another full block still fits in the area's height.
                while((j < HW.vars.TotalMSO) && ((lytt+Disp.vertLATraceHeight*8) <= Disp.DataLAArea.Height))
                {
                    // With several instruments each block starts with a one-row serial-number
                    // label placed in the left margin. Example: row height 10 and area height 200:
                    // block one has its label at 0 and traces at 10, lytt becomes 90; block two
                    // fits since 90+80 <= 200, lytt becomes 180; a third block does not fit since
                    // 180+80 > 200.
                    if (HW.vars.TotalMSO > 1)
                    {
                        if (j < HW.vars.TotalMSO)
                        {
                            ggg.DrawString(HW.vars.DSOD[j].SerialNumberStg.ToString(), Disp.FontText, Setup.GetBrush(0, j, 0),
                                                                  Disp.DataLAArea.Left - Disp.MarginLeft, Disp.DataLAArea.Top + lytt);
                            lytt = lytt + Disp.vertLATraceHeight;
                        }
                    }

                    // The live logic data is drawn at the running offset lytt below the LA area's
                    // top, so each instrument's block is stacked under the previous one.
                    DisplayLATimingBody(ggg, Disp.vertLATraceHeight, Disp.vertLAZoomFactor, Disp.DataLAArea.Left, Disp.DataLAArea.Top + lytt, Disp.DataDSOArea.Width, Disp.DataLAArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos,
                                                HW.vars.DSOD[j].LogicData, 1000, false, PrintColorScheme, true, Disp.MarginLeft, true, MaxIndex, j);

                    lytt = lytt + Disp.vertLATraceHeight * 8;

                    // The memory traces are drawn into the separate LA memory area at its fixed
                    // top, yet lytt still advances by another eight rows, which leaves fewer
                    // instrument blocks able to fit the loop's height test.
                    if (Disp.LADispTimingMem == true)
                    {
                        DisplayLATimingBody(ggg, Disp.vertLATraceHeight, Disp.vertLAZoomFactor, Disp.DataLAMemArea.Left, Disp.DataLAMemArea.Top, Disp.DataDSOArea.Width, Disp.DataLAMemArea.Height, Disp.HorzZoomFactor, Disp.ScrollPos,
                                                HW.vars.DSOD[j].LogicDataMem, 1000, false, PrintColorScheme, true, Disp.MarginLeft, true, MaxIndex, j);

                        lytt = lytt + Disp.vertLATraceHeight * 8;
                    }

                    j++;
                }

            }
        }
    }
}
