/*
 * Draws the FFT view of the scope form onto a supplied Graphics. DisplayFFT works out the
 * frequency step per bin, the grid size and the vertical scale (through CalcFFTFact), then draws
 * the grid, the legend and cursor readout (DisplayFFTMeasurements), and finally each enabled trace
 * per channel through DisplayFFTBody. All of these read shared state: the per-instrument record
 * HW.vars.DSOD[ActiveMSO] (display flags, channel count, FFT, average, memory and math buffers)
 * and the Disp settings (font, margins, cursor and scroll positions). The readout is drawn before
 * the math buffers are recomputed, so its math values come from the previous call. LABitVal,
 * TraceVal and GoCapButtonSetup are small helpers for logic bits and the run/stop button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Writes the left-hand text panel, top to bottom: a legend row for each enabled trace,
        /// then cursor A's frequency and each enabled trace's value at bin CurAPos, then the same
        /// for cursor B. The ref parameter Line counts text rows used, so the caller's value grows
        /// as rows are added. Rows that would reach hScrollBar1.Top are skipped. Channel-2 entries
        /// appear only when NumDSOCh is greater than 1.
        /// </summary>
        public void DisplayFFTMeasurements(Graphics ggg, int dispLeft, int dispTop, int GridLeft, int GridHeight, ref int Line, double HorzZoom, int ScrollPos, ref double vdivStgMult, string vdivUnits, ref double vdiv, double deltaF, Pen hGridPen, Pen vGridPen, double fact)
        {
            // yp is the block's starting y, Line rows of text below dispTop; each row is drawn at
            // yp plus the current Line count of text-row heights.
            int yp = (int)(dispTop + Line * Disp.FontText.Height);

            string timeStg1 = "";
            string timeStg = "";

            // Both cursors index buffers and the readout below, so each is capped at bin 511. The
            // matching scroll bar is set to the same value so the control and Disp stay in step.
            if (Disp.CurAPos >= 512)
            {
                sbTimeCurA.Value
                      =
                      Disp.CurAPos
                      = 511;
                
            }
            if (Disp.CurBPos >= 512)
            {
                sbTimeCurB.Value
                    =
                    Disp.CurBPos
                    = 511;
                    
            }
            // CalcFreqString fills the two strings passed by ref from the cursor bin and the
            // per-bin frequency step; they are concatenated when the A row is drawn.
            CalcFreqString(Disp.CurAPos, deltaF, ref timeStg, ref timeStg1);

            // The legend says plain "FFT" with one channel and "FFT A1" with two, so the name
            // tells the channels apart only when there are two. The brush index (19 here) matches
            // the colour used for this trace's values further down.
            if (HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[0] == true)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    // NumDSOCh below 2 means a single-channel instrument, so no channel suffix is
                    // added.
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh < 2)
                    {
                        ggg.DrawString("FFT",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 19),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));

                    }
                    else
                    {
                        ggg.DrawString("FFT A1",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 19),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));

                    }

                    // Line advances only when the row was actually drawn, keeping later rows
                    // packed together.
                    Line++;
                }
            }

            // The second-channel rows use their own brush indices (23 for FFT, 24 for average, 25
            // for memory, 26 for math), so each channel's trace keeps a separate colour.
            if ((HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[1] == true)
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    ggg.DrawString("FFT A2",
                        Disp.FontText, Setup.GetBrush(0, ActiveMSO, 23),
                        (float)(dispLeft - Disp.MarginLeft),
                        (float)(yp + Line * Disp.FontText.Height));

                    Line++;
                }
            }

            if (HW.vars.DSOD[ActiveMSO].FFTDispAvg[0] == true)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh < 2)
                    {
                        ggg.DrawString("FFTAvg",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 20),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));

                    }
                    else
                    {
                        ggg.DrawString("FFTAvg A1",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 20),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));

                    }
                    Line++;
                }
            }

            if (HW.vars.DSOD[ActiveMSO].FFTDispAvg[1] == true
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    ggg.DrawString("FFTAvg A2",
                        Disp.FontText, Setup.GetBrush(0, ActiveMSO, 24),
                        (float)(dispLeft - Disp.MarginLeft),
                        (float)(yp + Line * Disp.FontText.Height));

                    Line++;
                }
            }

            if (HW.vars.DSOD[ActiveMSO].FFTDispMem[0] == true)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh < 2)
                    {
                        ggg.DrawString("FFTMem",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 21),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));

                    }
                    else
                    {

                        ggg.DrawString("FFTMem A1",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 21),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));
                    }

                    Line++;
                }
            }

            if (HW.vars.DSOD[ActiveMSO].FFTDispMem[1] == true
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    ggg.DrawString("FFTMem A2",
                        Disp.FontText, Setup.GetBrush(0, ActiveMSO, 25),
                        (float)(dispLeft - Disp.MarginLeft),
                        (float)(yp + Line * Disp.FontText.Height));
                    Line++;
                }
            }


            // FFTMath values 1 and 2 both mean a math trace is active: DisplayFFT computes average
            // minus memory for 1 and memory minus average for 2. Any other value draws no math
            // legend.
            if (HW.vars.DSOD[ActiveMSO].FFTMath[0] == 1)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh < 2)
                    {
                        ggg.DrawString("FFTMath",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 22),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));
                    }

                    Line++;
                }
            }
            else if (HW.vars.DSOD[ActiveMSO].FFTMath[0] == 2)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh < 2)
                    {
                        ggg.DrawString("FFTMath",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 22),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));
                    }
                    else
                    {
                        ggg.DrawString("FFTMath A1",
                            Disp.FontText, Setup.GetBrush(0, ActiveMSO, 22),
                            (float)(dispLeft - Disp.MarginLeft),
                            (float)(yp + Line * Disp.FontText.Height));
                    }
                    Line++;
                }
            }

            // Same as the channel-1 math legend, but shown only on two-channel instruments.
            if (HW.vars.DSOD[ActiveMSO].FFTMath[1] == 1
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    ggg.DrawString("FFTMath A2",
                        Disp.FontText, Setup.GetBrush(0, ActiveMSO, 26),
                        (float)(dispLeft - Disp.MarginLeft),
                        (float)(yp + Line * Disp.FontText.Height));

                    Line++;
                }

            }
            else if ((HW.vars.DSOD[ActiveMSO].FFTMath[1] == 2)
                        && (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1))
            {
                if (yp + Disp.FontText.Height < hScrollBar1.Top)
                {
                    ggg.DrawString("FFTMath A2",
                        Disp.FontText, Setup.GetBrush(0, ActiveMSO, 26),
                        (float)(dispLeft - Disp.MarginLeft),
                        (float)(yp + Line * Disp.FontText.Height));

                    Line++;
                }
            }

            // Leaves a blank row between the legend and the cursor A block.
            Line++;

            // This check tests Line + 1 rows, so both the "A" label and its frequency line must
            // fit above the scroll bar before either is drawn.
            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top)
            {

                ggg.DrawString("A",
                    Disp.FontText, Setup.GetBrush(0, 0, 1),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

                Line++;

                // The frequency text goes on the row under the "A" label. Line is advanced again
                // after the block, whether or not it was drawn.
                ggg.DrawString(timeStg + timeStg1,
                    Disp.FontText, Setup.GetBrush(0, 0, 1),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

            }

            Line++;

            // Each value is the selected buffer at bin CurAPos times vdivStgMult, formatted by
            // FmtFFTNumStg with 3 as its last argument and the units string. The order (FFT,
            // average, memory, math, channel 1 before channel 2) matches the legend, and the brush
            // indices are the same, so the colours pair each value with its legend row.
            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                && HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[0] == true)
            {
                // Indexing with CurAPos depends on the clamp above that caps it at 511; the
                // non-negative clamp happens in DisplayFFT before this method runs.
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTDataRe[0][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                    Disp.FontText, Setup.GetBrush(0, ActiveMSO, 19),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTDataRe[1][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 23),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                        && HW.vars.DSOD[ActiveMSO].FFTDispAvg[0] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTAvgRe[0][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 20),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispAvg[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTAvgRe[1][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 24),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].FFTDispMem[0] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMemRe[0][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 21),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispMem[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMemRe[1][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 25),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }


            // The math readout reads FFTMathBuf as it stands now. DisplayFFT refills that buffer
            // only after this method returns.
            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                && (HW.vars.DSOD[ActiveMSO].FFTMath[0] == 1 || HW.vars.DSOD[ActiveMSO].FFTMath[0] == 2))
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMathBuf[0][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 22),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && (HW.vars.DSOD[ActiveMSO].FFTMath[1] == 1 || HW.vars.DSOD[ActiveMSO].FFTMath[1] == 2))
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMathBuf[1][Disp.CurAPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 26),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            // Separates the cursor A block from the cursor B block with one empty row.
            Line++;

            // The same two strings are reused, so cursor A's frequency text is overwritten here.
            // That is why A's row had to be drawn before this call.
            CalcFreqString(Disp.CurBPos, deltaF, ref timeStg, ref timeStg1);

            // Unlike the A block, this one advances Line inside the check, so nothing is added for
            // B's header when it does not fit.
            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top)
            {
                ggg.DrawString("B",
                    Disp.FontText, Setup.GetBrush(0, ActiveMSO, 2),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

                Line++;
                ggg.DrawString(timeStg + timeStg1,
                    Disp.FontText, Setup.GetBrush(0, ActiveMSO, 2),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

                Line++;

            }

            // The cursor B values repeat the A sequence, with the same visibility conditions and
            // brushes, but index each buffer at CurBPos.
            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                && HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[0] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTDataRe[0][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                    Disp.FontText, Setup.GetBrush(0, ActiveMSO, 19),
                    (float)(dispLeft - Disp.MarginLeft),
                    (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTDataRe[1][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 23),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].FFTDispAvg[0] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTAvgRe[0][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 20),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;

            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispAvg[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTAvgRe[1][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 24),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].FFTDispMem[0] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMemRe[0][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 21),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    && HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                    && HW.vars.DSOD[ActiveMSO].FFTDispMem[1] == true)
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMemRe[1][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 25),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                && (HW.vars.DSOD[ActiveMSO].FFTMath[0] == 1 || HW.vars.DSOD[ActiveMSO].FFTMath[0] == 2))
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMathBuf[0][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 22),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));

                Line++;
            }

            if (yp + (Line + 1) * Disp.FontText.Height < hScrollBar1.Top
                    &&
                        HW.vars.DSOD[ActiveMSO].NumDSOCh > 1
                        && (HW.vars.DSOD[ActiveMSO].FFTMath[1] == 1 || HW.vars.DSOD[ActiveMSO].FFTMath[1] == 2))
            {
                ggg.DrawString(FmtFFTNumStg(HW.vars.DSOD[ActiveMSO].FFTMathBuf[1][Disp.CurBPos] * vdivStgMult, vdivUnits, 3),
                Disp.FontText, Setup.GetBrush(0, ActiveMSO, 26),
                (float)(dispLeft - Disp.MarginLeft),
                (float)(yp + Line * Disp.FontText.Height));
                Line++;
            }

            // A final blank row, so the caller's Line count ends past the panel.
            Line++;

        }

        /// <summary>
        /// Entry point for one FFT repaint. It takes the drawing area, the horizontal zoom and the
        /// first visible bin (ScrollPos), plus grid pens and a text brush. It computes the shared
        /// scale values and passes them to the grid, measurement and trace routines in that order,
        /// so the traces are drawn on top of the grid.
        /// </summary>
        public void DisplayFFT(Graphics ggg,
                             int dispLeft,
                             int dispTop,
                             int Width,
                             int Height,
                             double HorzZoom,
                             int ScrollPos,
                             Pen hGridPen,
                             Pen vGridPen,
                             Brush TextBrush)
        {


            /* intermediate pointers and local vars */
            byte i;
            double deltaF;
            // Frequency step per FFT bin: 1000 divided by the effective sample interval
            // (sampleInterval / RisFactor), divided by the FFT length. For example, sampleInterval
            // 10, RisFactor 1 and FFTSamples 1024 give 1000 / 10 / 1024 ≈ 0.0977 per bin.
            deltaF = 1000.0 / ((double)HW.vars.sampleInterval
                            / (double)HW.vars.RisFactor)
                            / (double)(HW.vars.DSOD[ActiveMSO].FFTSamples);

            int GridLeft = dispLeft + Disp.MarginLeftFFT;
            // The plot area leaves one text row plus 5 pixels at the bottom, for the row the
            // ScrollPos number is drawn on.
            int GridHeight = Height - Disp.FontText.Height - 5;

            int hdiv = 50;  //Pixels per horizontal division
            int nhdivs = GridHeight / hdiv;     //Number of horizontal divisions
            // Caps the grid at 17 divisions of 50 px and snaps its height to exactly 850 px. For
            // example, Height 1000 with a 15 px font gives 980, which is 19 divisions, so it
            // becomes 17 and 850. Below the cap the height is left unrounded: 480 gives 9
            // divisions but keeps 480 px.
            if (nhdivs > 17)
            {
                nhdivs = 17;
                GridHeight = nhdivs * hdiv;
            }

            int MathOutputPos = 0;
            double fact = 1;
            // fact starts negative and is passed by ref to CalcFFTFact, which sets the final
            // value. DisplayFFTBody divides each sample by fact and adds the result to the bottom
            // y, so with a negative fact larger values plot higher on screen.
            fact = -1;
            double vdiv = 1;
            string vdivUnits = "mV";
            double vdivStgMult = 1f;
            int Line;

            // FFT modes 0 and 1 are labelled in dBm and all other modes in mV. CalcFFTFact
            // receives the units by ref together with the multiplier and per-division value, so it
            // sees this starting choice.
            switch (HW.vars.DSOD[ActiveMSO].FFTMode)
            {
                case 0:
                case 1:
                    {
                        vdivUnits = "dBm";
                        break;
                    }

                default:
                    {
                        vdivUnits = "mV";
                        break;
                    }
            }

            CalcFFTFact(ref fact, nhdivs, ref vdivStgMult, ref vdivUnits, ref vdiv, hdiv);

            Line = 0;

            // Cursor positions and the trigger position are forced to be non-negative before they
            // are used as buffer indices. The upper limit of 511 on the cursors is applied in
            // DisplayFFTMeasurements.
            if (Disp.CurAPos < 0)
                Disp.CurAPos = 0;
            if (Disp.CurBPos < 0)
                Disp.CurBPos = 0;
            if (HW.vars.TrigPosition < 0)
                HW.vars.TrigPosition = 0;

            Line = 0;

            // Prints the current ScrollPos at the level of the horizontal scroll bar's top, in the
            // left margin.
            ggg.DrawString(ScrollPos.ToString(), Disp.FontText, TextBrush,
                            dispLeft - Disp.MarginLeft, (int)hScrollBar1.Top);


            /* Annotate and Draw Grid */
            DisplayFFTGrid(ggg, hGridPen, vGridPen, TextBrush,
                        dispTop, GridLeft, GridHeight, hdiv, nhdivs,
                        vdiv, vdivUnits, deltaF, ScrollPos);

            // Line was reset to 0, so the text panel starts at dispTop. vdivStgMult and vdiv are
            // passed by ref, so the values CalcFFTFact produced reach the readout.
            DisplayFFTMeasurements(ggg, dispLeft, dispTop, GridLeft, GridHeight, ref Line,
                                HorzZoom, ScrollPos, ref vdivStgMult, vdivUnits, ref vdiv, deltaF, hGridPen, vGridPen, fact);

            // i is a byte, and it also indexes the per-channel flag and buffer arrays. Each
            // channel can draw up to four traces (FFT, average, memory, math), each independently
            // enabled.
            for (i = 0; i < HW.vars.DSOD[ActiveMSO].NumDSOCh; i++)
            {
                if (HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[i] == true)
                {
                    // The live FFT trace gets its data from GetFFTBuf and picks its pen by channel
                    // index i with colour slot 19. The other traces use pen index 0 with separate
                    // colour slots per channel.
                    DisplayFFTBody(ggg, GetFFTBuf(ActiveMSO, i), Setup.GetPen(i, ActiveMSO, 19), GridLeft, dispTop,
                                    Width, GridHeight, HorzZoom, ScrollPos, fact);
                }

                // Averaged trace: colour slot 20 for channel 1 and 24 for channel 2, matching the
                // legend brushes.
                if (HW.vars.DSOD[ActiveMSO].FFTDispAvg[i] == true)
                {
                    if (i == 0)
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTAvgRe[i], Setup.GetPen(0, ActiveMSO, 20), GridLeft, dispTop,
                                    Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                    else
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTAvgRe[i], Setup.GetPen(0, ActiveMSO, 24), GridLeft, dispTop,
                                    Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                }

                if (HW.vars.DSOD[ActiveMSO].FFTDispMem[i] == true)
                {
                    if (i == 0)
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMemRe[i], Setup.GetPen(0, ActiveMSO, 21), GridLeft, dispTop,
                                    Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                    else
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMemRe[i], Setup.GetPen(0, ActiveMSO, 25), GridLeft, dispTop,
                                    Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                }

                // The math buffer is rebuilt on every repaint, before it is drawn. This covers all
                // FFTSamples entries, not just the half-spectrum that is plotted.
                if (HW.vars.DSOD[ActiveMSO].FFTMath[i] == 1)
                {
                    for (MathOutputPos = 0; MathOutputPos < HW.vars.DSOD[ActiveMSO].FFTSamples; MathOutputPos++)
                    {
                        // Mode 1: each bin is the average minus the stored memory. For example,
                        // average 12.5 and memory 10.0 give 2.5.
                        HW.vars.DSOD[ActiveMSO].FFTMathBuf[i][MathOutputPos]
                            = HW.vars.DSOD[ActiveMSO].FFTAvgRe[i][MathOutputPos]
                                - HW.vars.DSOD[ActiveMSO].FFTMemRe[i][MathOutputPos];
                    }
                    if (i == 0)
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMathBuf[i], Setup.GetPen(0, ActiveMSO, 22), GridLeft, dispTop,
                                Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                    else
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMathBuf[i], Setup.GetPen(0, ActiveMSO, 26), GridLeft, dispTop,
                                Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                }
                else if (HW.vars.DSOD[ActiveMSO].FFTMath[i] == 2)
                {
                    // Mode 2 reverses the subtraction (memory minus average), so the same example
                    // gives -2.5.
                    for (MathOutputPos = 0; MathOutputPos < HW.vars.DSOD[ActiveMSO].FFTSamples; MathOutputPos++)
                    {
                        HW.vars.DSOD[ActiveMSO].FFTMathBuf[i][MathOutputPos]
                            = HW.vars.DSOD[ActiveMSO].FFTMemRe[i][MathOutputPos]
                                - HW.vars.DSOD[ActiveMSO].FFTAvgRe[i][MathOutputPos];
                    }
                    if (i == 0)
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMathBuf[i], Setup.GetPen(0, ActiveMSO, 22), GridLeft, dispTop,
                                Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                    else
                    {
                        DisplayFFTBody(ggg, HW.vars.DSOD[ActiveMSO].FFTMathBuf[i], Setup.GetPen(0, ActiveMSO, 26), GridLeft, dispTop,
                                Width, GridHeight, HorzZoom, ScrollPos, fact);
                    }
                }
            }
        }

        /// <summary>
        /// Plots one spectrum buffer as a connected line in the grid area. It also draws the A and
        /// B cursor markers when they fall in the visible bin range. Bins are taken from the first
        /// half of the FFT (up to FFTSamples / 2), starting one past ScrollPos, with HorzZoom
        /// pixels between consecutive bins. The shared point arrays pointsA, pointsCurATime and
        /// pointsCurBTime are overwritten on each call.
        /// </summary>
        public void DisplayFFTBody(Graphics ggg, double[] FFTBuf, Pen DataPen,
                              int dispLeft, int dispTop, int Width,
                              int Height, double HorzZoom, int ScrollPos, double fact)
        {

            // High-quality smoothing antialiases the trace and the cursor lines drawn below.
            ggg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            int x, j, k;
            double max;
            double min;
            GraphicsPath path = new GraphicsPath();
            GraphicsPath path2 = new GraphicsPath();
            GraphicsPath path3 = new GraphicsPath();
            string numSTG = " ";
            float stgWidth;
            // In demo hardware mode a "Demo Mode" label is drawn starting at the horizontal middle
            // of the plot, on the top text row.
            if (HW.vars.DSOD[ActiveMSO].HardwareStatus == HW.vars.HARDWARE_DEMO_MODE)
            {
                numSTG = "Demo Mode";
                stgWidth = dispLeft + Width / 2;
                ggg.DrawString(numSTG, Disp.FontText,
                        Setup.GetBrush(0, ActiveMSO, 0),
                        stgWidth, (int)(dispTop));
            }
            int maxCount;

            // maxCount is how many real points will be plotted. It is the remaining half-spectrum
            // bins when they fit in Width pixels, otherwise Width. Example: FFTSamples 4096, Width
            // 800 and ScrollPos 100 give 1948 remaining, which exceeds 800, so maxCount is 800.
            if ((int)((HW.vars.DSOD[ActiveMSO].FFTSamples / 2) - ScrollPos)
                        <= Width)
            {
                maxCount = (HW.vars.DSOD[ActiveMSO].FFTSamples / 2) - Disp.ScrollPos;
            }
            else
            {
                maxCount = Width;
            }
            // One extra point is added while it stays inside the buffer length; continuing the
            // example, 800 + 100 < 4096 gives 801.
            if (maxCount + ScrollPos < HW.vars.DSOD[ActiveMSO].FFTSamples)
            {
                maxCount++;
            }
            // The count is kept between 1 and FFTSamples / 2. For example, FFTSamples 1024 with
            // scroll 0 gives 512, then 513, which is capped back to 512.
            if (maxCount < 1)
            {
                maxCount = 1;
            }
            if (maxCount > HW.vars.DSOD[ActiveMSO].FFTSamples / 2)
            {
                maxCount = HW.vars.DSOD[ActiveMSO].FFTSamples / 2;
            }
            max = -999999999;
            min = 999999999;
            /* Check for Min and Max Values of Raw Data */
            k = 0;
            x = ScrollPos;
            j = 0;
            // Scans bins from ScrollPos up to FFTSamples / 2 - 1 to find the largest and smallest
            // values in the visible half-spectrum.
            for (k = 0; k < HW.vars.DSOD[ActiveMSO].FFTSamples / 2 && x < HW.vars.DSOD[ActiveMSO].FFTSamples / 2; k++)
            {
                if (max < FFTBuf[x])
                {
                    max = FFTBuf[x];
                }
                if (min > FFTBuf[x])
                {
                    min = FFTBuf[x];
                }
                x++;
                j++;
            }

            k = 0;
            // Points begin at bin ScrollPos + 1, and x advances with k, so point k shows bin
            // ScrollPos + 1 + k.
            x = ScrollPos + 1;
            j = 0;
            // At most 1000 points are filled, and never more than FFTSamples. Entries from
            // maxCount onward are padding rather than data.
            for (k = 0; k < HW.vars.DSOD[ActiveMSO].FFTSamples && k < 1000; k++)
            {
                if (k < maxCount && k < HW.vars.DSOD[ActiveMSO].FFTSamples / 2)
                {
                    // X spacing is k times HorzZoom, truncated to whole pixels; with zoom 1.5,
                    // point 3 lands 4 px right of dispLeft.
                    pointsA[k].X = dispLeft + (int)(j * HorzZoom);
                    // Y starts at the grid bottom and moves by the sample divided by fact, plus
                    // the vertical scroll offset. Example: dispTop 20, Height 500, sample 100,
                    // fact -2 and no scroll give 520 - 50 = 470.
                    pointsA[k].Y = dispTop + Height
                                + (int)(FFTBuf[x] / fact) + Disp.VertScrollPos;
                    // Out-of-range values are pinned to the top or bottom edge of the grid, so the
                    // line never leaves the plot area.
                    if (pointsA[k].Y < dispTop)
                    {
                        pointsA[k].Y = dispTop;
                    }
                    if (pointsA[k].Y > dispTop + Height)
                    {
                        pointsA[k].Y = dispTop + Height;
                    }
                }
                else
                {
                    // Padding: when there is no real data at index 0, the first point sits at the
                    // grid's bottom-left and maxCount becomes 1, so the following padding copies
                    // it.
                    if (k == 0)
                    {
                        pointsA[k].X = dispLeft;
                        pointsA[k].Y = dispTop + Height
                            + Disp.VertScrollPos;
                        maxCount = 1;
                    }
                    else
                    {
                        // Every padding point repeats the last real point. Because AddLines uses
                        // the whole array, the repeated points add only zero-length segments after
                        // the trace's end.
                        pointsA[k].X = pointsA[maxCount - 1].X;
                        pointsA[k].Y = pointsA[maxCount - 1].Y;
                    }
                }

                x++;
                j++;
            }
            /* now draw/connect the points using the pen selected */
            path.AddLines(pointsA);
            ggg.DrawPath(DataPen, path);

            SizeF sizeF;
            sizeF = new SizeF();

            // Cursor A is drawn only when its bin lies between the scroll position and the number
            // of bins that fit in Width at this zoom. For example, with scroll 0, Width 800 and
            // zoom 2, bins 0 to 399 qualify.
            if (Disp.CurAPos >= Disp.ScrollPos
                        &&
                        Disp.CurAPos < Disp.ScrollPos + Width / HorzZoom)
            {
                // The cursor is a vertical line from just below the top text row down to the grid
                // bottom, at the bin's pixel offset from the scroll position.
                pointsCurATime[0].X =
                    dispLeft + (int)((Disp.CurAPos - ScrollPos) * HorzZoom);
                pointsCurATime[0].Y =
                    (int)(dispTop + Disp.FontText.Height);
                pointsCurATime[1].X =
                    (int)pointsCurATime[0].X;
                pointsCurATime[1].Y =
                    (int)(dispTop + Height);
                path2.AddLines(pointsCurATime);
                ggg.DrawPath(Setup.GetPen(0, ActiveMSO, 1), path2);
                numSTG = "A";
                // The label's measured width is used to centre "A" over the cursor line, on the
                // top text row.
                sizeF = ggg.MeasureString(numSTG, Disp.FontText);
                ggg.DrawString(numSTG, Disp.FontText,
                    Setup.GetBrush(0, ActiveMSO, 1),
                    pointsCurATime[0].X - sizeF.Width / 2,
                    (int)(dispTop));

            }
            // Cursor B repeats the same steps using pen and brush slot 2, with its own point array
            // and path.
            if (Disp.CurBPos >= ScrollPos
                        &&
                        Disp.CurBPos < ScrollPos + Width / HorzZoom)
            {
                pointsCurBTime[0].X =
                    dispLeft + (int)((Disp.CurBPos - ScrollPos) * HorzZoom);
                pointsCurBTime[0].Y =
                        (int)(dispTop + Disp.FontText.Height);
                pointsCurBTime[1].X =
                        (int)pointsCurBTime[0].X;
                pointsCurBTime[1].Y =
                        (int)(dispTop + Height);
                path3.AddLines(pointsCurBTime);
                ggg.DrawPath(Setup.GetPen(0, ActiveMSO, 2), path3);
                numSTG = "B";
                sizeF = ggg.MeasureString(numSTG, Disp.FontText);
                ggg.DrawString(numSTG, Disp.FontText,
                    Setup.GetBrush(0, ActiveMSO, 2),
                    pointsCurBTime[0].X - sizeF.Width / 2,
                        (int)(dispTop));
            }
        }

        /// <summary>
        /// Returns 1 when bit bitPos of logVal is set and 0 otherwise. For example, logVal
        /// 0b00000100 with bitPos 2 gives 1.
        /// </summary>
        int LABitVal(byte logVal, byte bitPos)
        {
            byte mask;
            // The shift is done in int and then cast to byte. For bitPos 8 to 31 the mask becomes
            // 0, and the comparison then yields 1 for any logVal.
            mask = (byte)(1 << bitPos);
            // Converting the bool comparison to a byte gives 1 for true and 0 for false.
            return Convert.ToByte((logVal & mask) == mask);
        }

        /// <summary>
        /// The inverse of LABitVal: 1 when the bit is clear and 0 when it is set.
        /// </summary>
        int TraceVal(byte logVal, byte bitPos)
        {
            if (LABitVal(logVal, bitPos) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets the run/stop button from HW.vars.GoStat. A value of 0 shows a green "GO", and any
        /// other value shows a red "STOP".
        /// </summary>
        private void GoCapButtonSetup()
        {
            if (HW.vars.GoStat == 0)
            {
                GoCap.Text = "GO";
                GoCap.BackColor = Color.Green;
            }
            else
            {
                GoCap.Text = "STOP";
                GoCap.BackColor = Color.Red;
            }
        }
    }
}
