/*
 * Draws the oscilloscope's analog views onto a caller-supplied Graphics: the time-domain trace
 * with its ground marker, the channel-0-versus-channel-1 XY plot with its axes, and the trigger
 * and A/B cursor lines. It also works out the vertical scale, grid and number labels for the FFT
 * view. The drawing methods fill shared point arrays on the form (pointsA, pointsOff,
 * pointsTrigVolts, pointsCur*, pointsGrid*), so they must run one at a time on the same thread.
 * Each method reads the unit's settings from HW.vars.DSOD[UnitNum] and its layout from Disp. For
 * FFT drawing, CalcFFTFact picks a per-pixel factor and labels first, and DisplayFFTGrid and
 * FmtFFTNumStg then use them for the grid and its numbers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Plots one channel's 1000-sample voltage buffer as a polyline starting at sample
        /// ScrollPos, HorzZoom pixels per sample, and draws a ground-offset triangle to the left of
        /// the plot. UseColorPen false selects gray and black pens for printing or saving to files;
        /// true selects the configured pens.
        /// </summary>
        public void DisplayTimingFloatBody(Graphics ggg, int Left, // left of display inside the borders
            int Top, // top of display inside the borders
            int Width, //width 
            int Height,
            double HorzZoom, int ScrollPos,
            bool UseColorPen, double[] DataBuffer,
            byte DSOChan, Pen DataPen, Brush TextBrush, int UnitNum)
        {
            ggg.SmoothingMode = SmoothingMode.HighQuality;

            int i, j;
            int ScreenX;
            int Nmax;
            GraphicsPath dataPath = new GraphicsPath();
            GraphicsPath trigPath = new GraphicsPath();
            GraphicsPath offsetPath = new GraphicsPath();

            // Nmax is the number of samples that fit on screen. Example: ScrollPos 0, HorzZoom 1,
            // Width 500 gives 501 here, then 502 after the increment below. ScrollPos 900,
            // HorzZoom 2 needs only 200 px, so Nmax is 100, the rest of the buffer.
            if ((1000 - ScrollPos) * HorzZoom <= Width)
            {
                Nmax = 1000 - ScrollPos;
            }
            else
            {
                Nmax = (int)(Width / HorzZoom) + 1;
            }
            // The extra sample lets the trace reach the right edge when zoom leaves a partial
            // step, but only while a sample remains beyond the last one counted.
            if (Nmax + ScrollPos < 1000) Nmax++;
            // Forces at least one point, so the fill below can index Nmax - 1.
            if (Nmax < 1) Nmax = 1;

            double yAxisRangeInVolts = HW.vars.DSOD[UnitNum].vDiv[DSOChan];

            j = 0;
            i = ScrollPos;
            ScreenX = 0;

            // All 1000 entries of pointsA are always written because AddLines takes the whole
            // array. Entries past the visible samples repeat the last visible point, so they add
            // zero-length segments and no stray lines.
            for (int k = 0; k < 1000; k++)
            {
                if (ScreenX < Nmax && i < 1000)
                {
                    // Screen X is the sample offset from ScrollPos times the zoom. Y comes from
                    // the voltage scaled by this channel's volts-per-division.
                    pointsA[k].X = Left + (int)(ScreenX * HorzZoom);
                    pointsA[k].Y = CalcScreenPosFromVoltage(Top, Height, DataBuffer[i], yAxisRangeInVolts, UnitNum);
                }
                else if (k >= 0 && Nmax > 0)
                {
                    // Nmax never exceeds 1000 - ScrollPos, so pointsA[Nmax - 1] was already set in
                    // the first branch during an earlier pass of this loop.
                    pointsA[k].X = pointsA[Nmax - 1].X;
                    pointsA[k].Y = pointsA[Nmax - 1].Y;
                }

                i++;
                ScreenX++;
            }

            dataPath.AddLines(pointsA);

            /* ------ Grd Datum Pt ------ */
            pointsOff[0].X = Left - 10 * (1 + UnitNum) - 8 * DSOChan;
            // The marker is a right-pointing triangle whose tip sits at the channel's offset
            // voltage. Its X is shifted 10 px per unit and 8 px per channel so that markers for
            // different units and channels stay apart. Example: unit 0, channel 1 puts the base at
            // Left - 18 and the tip at Left - 13.
            j = CalcScreenPosFromVoltage(Top, Height, HW.vars.DSOD[UnitNum].OffsetDbl[DSOChan], yAxisRangeInVolts, UnitNum);
            // The upper corner is clamped to Top, so the triangle stays inside the plot when the
            // offset is near or beyond the top edge.
            if (j - 5 >= Top)
            {
                pointsOff[0].Y = j - 5;
            }
            else
            {
                pointsOff[0].Y = Top;
            }
            pointsOff[1].X = Left + 5 - 10 * (1 + UnitNum) - 8 * DSOChan;
            pointsOff[1].Y = j;
            pointsOff[2].X = Left - 10 * (1 + UnitNum) - 8 * DSOChan;
            // The lower corner is clamped to the plot's bottom edge in the same way.
            if (j + 5 <= Top + Height)
            {
                pointsOff[2].Y = j + 5;
            }

            else
            {
                pointsOff[2].Y = Top + Height;
            }

            // A fourth point equal to the first closes the triangle, so pointsOff needs at least
            // four entries.
            pointsOff[3] = pointsOff[0];
            offsetPath.AddLines(pointsOff);

            if (!UseColorPen)
            {/* use black and gray pens for printing and saving to files */
                ggg.DrawPath(Pens.Gray, offsetPath);
                // The trigger path is drawn only outside XY mode and only when the unit triggers
                // on channel 0 or 1.
                if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
                {
                    if (HW.vars.DSOD[UnitNum].TrigChan == 0 || HW.vars.DSOD[UnitNum].TrigChan == 1)
                    {
		                {
			                ggg.DrawPath(Pens.Gray, trigPath);
		                }
                    }
                }
                if (HW.vars.DSOD[ActiveMSO].DataValid)
                {
                    ggg.DrawPath(Pens.Black, dataPath);
                }
                else
                {
					ggg.DrawPath(Pens.Black, dataPath);
                }
            }
            else
            {
                // The color branch takes the offset pen for this channel and unit, and the trigger
                // pen for channel 0, from Setup. The trace itself uses the caller's DataPen.
                ggg.DrawPath(Setup.GetPen(DSOChan, UnitNum, (byte)frmSetup.ColorListDef.Offset), offsetPath); /* DSO A gnd offset */
                if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
                {
                    if (HW.vars.DSOD[UnitNum].TrigChan == 0 || HW.vars.DSOD[UnitNum].TrigChan == 1)
                    {
		                {
			                ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.Trig), trigPath);
		                }
                    }
                }
                ggg.DrawPath(DataPen, dataPath);
            }
        }

        /// <summary>
        /// Draws channel 0 voltage on X against channel 1 voltage on Y in a square area whose side
        /// is the smaller of Width and Height. Zero-volt axes cross at the centre and tick marks
        /// split each half-axis into quarters.
        /// </summary>
        public void DisplayXYBody(Graphics ggg, int Left, // left of display inside the borders
            int Top, // top of display inside the borders
            int Width, //width 
            int Height,
            double HorzZoom, int ScrollPos,
            bool UseColorPen, Pen DataPen,
            Brush TextBrush, int UnitNum)
        {
            // Making the area square keeps one volt the same length on both axes. Later code uses
            // Height as the side length for both directions.
            if (Height > Width) Height = Width;
            else Width = Height;
            ggg.SmoothingMode = SmoothingMode.HighQuality;

            string sstg = " ";

			// In demo mode a "Demo Mode" label, and SimulateDataStg when it is non-empty, are
			// written at the top of the plot.
			if (HW.vars.DSOD[ActiveMSO].HardwareStatus == HW.vars.HARDWARE_DEMO_MODE)
            {
                sstg = "Demo Mode";
                int MiddleX = (Left + Width / 2);

                ggg.DrawString(sstg, Disp.FontText, TextBrush, MiddleX, Top + Disp.FontText.Height);
                if (SimulateDataStg != "")
                {
                    ggg.DrawString(SimulateDataStg, Disp.FontText, TextBrush, Left, Top + 2 * Disp.FontText.Height);
                }
            }

            int i, j, k;
            GraphicsPath dataPath = new GraphicsPath();

            k = 1000;
            double Vdiv0 = HW.vars.DSOD[UnitNum].vDiv[0];
            double Vdiv1 = HW.vars.DSOD[UnitNum].vDiv[1];
            // half is the distance from the plot edge to the zero-volt centre on either axis.
            int half = Height / 2;
            Pen trigPen;

            // The axes and ticks use gray for print output and the horizontal-grid color from
            // Setup on screen.
            if (!UseColorPen)
            {
                trigPen = Pens.Gray;
            }
            else
            {
                trigPen = Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.hGrid);
            }

            /* ------ horiz 0 volts line ------ */
			{
           		pointsTrigVolts[0].X = Left;
           		pointsTrigVolts[0].Y = half + Top;
            		// The horizontal axis spans Height pixels because the area is square.
            		pointsTrigVolts[1].X = pointsTrigVolts[0].X + Height;
            		pointsTrigVolts[1].Y = half + Top;
            		ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);
			}
            /* ------------------------------*/

            int k1;

            /* ---- Tick Marks from Left Edge to 0V ------ */
            int len = 5;

            // Tick marks are 2 * len pixels long, centred on the axis they cross.
            pointsTrigVolts[0].Y = half + Top - len;
            pointsTrigVolts[1].Y = half + Top + len;
            for (k1 = 1; k1 < 4; k1++)
            {
               // Three ticks on each side sit at multiples of half / 4. Example: Height 400 gives
               // half 200 and ticks 50, 100 and 150 px either side of the centre, with integer
               // division throughout.
               pointsTrigVolts[0].X = pointsTrigVolts[1].X = Left + half - k1 * (half / 4);
                ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);
            }
            for (k1 = 1; k1 < 4; k1++)
            {
                pointsTrigVolts[0].X = pointsTrigVolts[1].X = Left + half + k1 * (half / 4);
                ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);
            }
            /* ------ vert 0 volts line, y axis -------*/

           pointsTrigVolts[0].X = Left + half;
           // The vertical zero-volt axis runs the full height at the horizontal centre.
           pointsTrigVolts[0].Y = Top;
            pointsTrigVolts[1].X = pointsTrigVolts[0].X;
            pointsTrigVolts[1].Y = Top + Height;
            ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);

            /* ---- Tick Marks from 0V line to Bottom Line ----- */
            pointsTrigVolts[0].X = Left + half - len;
            // Ticks on the vertical axis are short horizontal strokes at the same quarter spacing.
            pointsTrigVolts[1].X = Left + half + len;
            for (k1 = 1; k1 < 4; k1++)
            {
                pointsTrigVolts[0].Y = pointsTrigVolts[1].Y = Top + half - k1 * (half / 4);
                ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);
            }
            for (k1 = 1; k1 < 4; k1++)
            {
                pointsTrigVolts[0].Y = pointsTrigVolts[1].Y = Top + half + k1 * (half / 4);
                ggg.DrawLine(trigPen, pointsTrigVolts[0], pointsTrigVolts[1]);
            }
            int volts0 = 0;
            int volts1 = 0;

            /* --- ch A versus Ch B -- */
            j = 0;
            // ScreenX counts from ScrollPos and only limits how many points are taken. The samples
            // always start at index 0, so 1000 - ScrollPos sample pairs are plotted.
            int ScreenX = ScrollPos;
            i = 0;

            for (int x = 0; x < k; x++)
            {
                if (i < k && ScreenX < 1000)
                {
                    // The channel 0 voltage becomes a pixel offset from the centre to the right.
                    // Channel 1 is subtracted from the centre Y because screen Y grows downward,
                    // so positive volts plot upward.
                    volts0 = CalcScreenPosXYFromVoltage(half, Height, HW.vars.DSOD[UnitNum].AnalogVoltageData[0][i],
                        Vdiv0, UnitNum);
                    pointsA[x].X = Left + half + volts0;

                    volts1 = CalcScreenPosXYFromVoltage(half, Height, HW.vars.DSOD[UnitNum].AnalogVoltageData[1][i],
                        Vdiv1, UnitNum);
                    pointsA[x].Y = Top + half - volts1;
                }
                else if (x > 0 && k > 0)
                {
                    // As in the time-domain trace, every unused point repeats the previous one, so
                    // the full 1000-point array can go to AddLines without adding visible
                    // segments.
                    pointsA[x].X = pointsA[x - 1].X;
                    pointsA[x].Y = pointsA[x - 1].Y;
                }

                ScreenX++;
                i++;
            }

            dataPath.AddLines(pointsA);

            if (!UseColorPen)
            {
                if (HW.vars.DSOD[ActiveMSO].DataValid)
                {/* use black and gray pens for printing and saving to files */
                    ggg.DrawPath(Pens.Black, dataPath);
                }
                else
                {
                    ggg.DrawPath(Pens.Black, dataPath);
                }
            }
            else
            {
                ggg.DrawPath(DataPen, dataPath);
            }

        }

        /// <summary>
        /// Draws the trigger-level and A/B voltage cursors as horizontal lines, and the trigger
        /// position and A/B time cursors as vertical lines, each with a one-letter label. Vertical
        /// lines are drawn as soon as they are built. Horizontal lines are collected in paths and
        /// drawn at the end, and only outside XY mode.
        /// </summary>
        public void DispCursorsDSO(Graphics ggg, int Left, // left of display inside the borders
            int Top, // top of display inside the borders
            int Width, //width 
            int Height,
            double HorzZoom, double DivWidth,
            int ScrollPos, bool UseColorPen, int UnitNum)
        {
            ggg.SmoothingMode = SmoothingMode.HighQuality;
            int volts;
            // Horizontal cursor lines end at the grid width taken from Disp, not at the Width
            // parameter.
            int DisplayWidth = (int)(Disp.NumDivisionsWide * Disp.DivWidth);
            GraphicsPath trigPath = new GraphicsPath();
            GraphicsPath curAVoltsPath = new GraphicsPath();
            GraphicsPath curBVoltsPath = new GraphicsPath();
            GraphicsPath curTTimePath = new GraphicsPath();
            GraphicsPath curATimePath = new GraphicsPath();
            GraphicsPath curBTimePath = new GraphicsPath();
            string s = " ";
            SizeF s3 = new SizeF();

            // The trigger level line exists only when the unit triggers on channel 0 or 1. Its
            // height is that channel's trigger level plus its offset, scaled by that channel's
            // volts-per-division.
            if (HW.vars.DSOD[UnitNum].TrigChan == 0 || HW.vars.DSOD[UnitNum].TrigChan == 1)
            {
                volts = CalcScreenPosFromVoltage(Top, Height, HW.vars.DSOD[UnitNum].TrigLevel[HW.vars.DSOD[UnitNum].TrigChan] +
                    HW.vars.DSOD[UnitNum].OffsetDbl[HW.vars.DSOD[UnitNum].TrigChan], HW.vars.DSOD[UnitNum].vDiv[HW.vars.DSOD[UnitNum].TrigChan], UnitNum);
                s = "T";
                s3 = ggg.MeasureString(s, Disp.FontText);
                if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
                {
                    ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.Trig), Left, volts - Disp.FontText.Height / 2);
                }
                // The line starts after the measured width of the "T" label, so the label and line
                // do not overlap.
                pointsTrigVolts[0].X = Left + (int)s3.Width;
                pointsTrigVolts[0].Y = volts;
                pointsTrigVolts[1].X = Left + DisplayWidth;
                pointsTrigVolts[1].Y = volts;
                trigPath.AddLines(pointsTrigVolts);
            }

            // Voltage cursor positions are raw cursor values converted to screen Y by
            // CalcScreenPosFromRawCursorValue. Both labels are drawn at once, but the lines are
            // drawn at the end only if DispCurAVolt or DispCurBVolt is set.
            volts = CalcScreenPosFromRawCursorValue(Top, Height, Disp.CurAVoltsPosDbl);
            if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
            {
                s = "A";
                s3 = ggg.MeasureString(s, Disp.FontText);
                ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.CurA), Left, volts - Disp.FontText.Height / 2);
                pointsCurAVolts[0].X = Left + (int)s3.Width;
                pointsCurAVolts[0].Y = volts;
                pointsCurAVolts[1].X = Left + DisplayWidth;
                pointsCurAVolts[1].Y = volts;
                curAVoltsPath.AddLines(pointsCurAVolts);

                volts = CalcScreenPosFromRawCursorValue(Top, Height, Disp.CurBVoltsPosDbl);
                s = "B";
                s3 = ggg.MeasureString(s, Disp.FontText);
                ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.CurB), Left, volts - Disp.FontText.Height / 2);
                pointsCurBVolts[0].X = Left + (int)s3.Width;
                pointsCurBVolts[0].Y = volts;
                pointsCurBVolts[1].X = Left + DisplayWidth;
                pointsCurBVolts[1].Y = volts;
                curBVoltsPath.AddLines(pointsCurBVolts);
            }



            /* ------ vert position line ------ */
            if (Disp.DisplayMode != (byte)DispModes.DISP_XY && HW.vars.TrigPosition >= 0 &&
                HW.vars.TrigPosition >= ScrollPos && HW.vars.TrigPosition <
                    ScrollPos + Width / HorzZoom)
            {
                // The trigger position is shown only when it lies in the visible sample window
                // [ScrollPos, ScrollPos + Width / HorzZoom). Example: ScrollPos 100, HorzZoom 2,
                // Width 500 gives a window of 100 to 350, so TrigPosition 200 lands at Left + 200.
                pointsCurTTime[0].X = Left + (int)((HW.vars.TrigPosition - ScrollPos) * HorzZoom);
                // Vertical lines start one font height below Top, which leaves room for the label
                // centred above them at Top.
                pointsCurTTime[0].Y = Top + Disp.FontText.Height;
                pointsCurTTime[1].X = pointsCurTTime[0].X;
                pointsCurTTime[1].Y = Top + Height;
                curTTimePath.AddLines(pointsCurTTime);
                if (!UseColorPen)
                {
                    ggg.DrawPath(Pens.Gray, curTTimePath);
                }
                else
                {
                    ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.Trig), curTTimePath);
                }
                s = "T";
                s3 = ggg.MeasureString(s, Disp.FontText);
                ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.Trig), pointsCurTTime[0].X - s3.Width / 2.0f, Top);
            }

            /* ---- cursor A position vertical ------ */
            if (Disp.DispCurATime && Disp.CurAPos >= Disp.ScrollPos &&
                Disp.CurAPos < Disp.ScrollPos + Width / HorzZoom)
            {
                pointsCurATime[0].X = Left + (int)((Disp.CurAPos - ScrollPos) * HorzZoom);
                pointsCurATime[0].Y = Top + Disp.FontText.Height;
                pointsCurATime[1].X = pointsCurATime[0].X;
                pointsCurATime[1].Y = Top + Height;
                curATimePath.AddLines(pointsCurATime);
                if (!UseColorPen)
                {
                    ggg.DrawPath(Pens.Gray, curATimePath);
                }
                else
                {
                    ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.CurA), curATimePath);
                }
                s = "A";
                s3 = ggg.MeasureString(s, Disp.FontText);
                ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.CurA), pointsCurATime[0].X - s3.Width / 2.0f, Top);
            }

            /* ---- cursor B position vertical ------ */
            if (Disp.DispCurBTime && Disp.CurBPos >= ScrollPos &&
                Disp.CurBPos < ScrollPos + Width / HorzZoom)
            {
                // The B time cursor uses the same window test and placement as the trigger line,
                // with ScrollPos in both.
                pointsCurBTime[0].X = Left + (int)((Disp.CurBPos - ScrollPos) * HorzZoom);
                pointsCurBTime[0].Y = Top + Disp.FontText.Height;
                pointsCurBTime[1].X = pointsCurBTime[0].X;
                pointsCurBTime[1].Y = Top + Height;
                curBTimePath.AddLines(pointsCurBTime);
                if (!UseColorPen)
                {
                    ggg.DrawPath(Pens.Gray, curBTimePath);
                }
                else
                {
                    ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.CurB), curBTimePath);
                }
                s = "B";
                s3 = ggg.MeasureString(s, Disp.FontText);
                ggg.DrawString(s, Disp.FontText, Setup.GetBrush(0, UnitNum, (byte)frmSetup.ColorListDef.CurB), pointsCurBTime[0].X - s3.Width / 2.0f, Top);
            }

            //  finished building the line segments now plot

            if (!UseColorPen)
            {/* use black and gray pens for printing and saving to files */
                // Only the trigger level and voltage cursors are drawn here. The vertical lines
                // were drawn already.
                if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
                {
                    ggg.DrawPath(Pens.Gray, trigPath);
                    if (Disp.DispCurAVolt == true)
                    {
                        ggg.DrawPath(Pens.Gray, curAVoltsPath);
                    }
                    if (Disp.DispCurBVolt == true)
                    {
                        ggg.DrawPath(Pens.Gray, curBVoltsPath);
                    }

                }
            }
            else
            {
                if (Disp.DisplayMode != (byte)DispModes.DISP_XY)
				{
                    ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.Trig), trigPath);
                    if (Disp.DispCurAVolt == true)
                    {
                        ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.CurA), curAVoltsPath);
                    }
                    if (Disp.DispCurBVolt == true)
                    {
                        ggg.DrawPath(Setup.GetPen(0, UnitNum, (byte)frmSetup.ColorListDef.CurB), curBVoltsPath);
                    }

                }
            }

        } /* end DSO Cursor display routine */

        /// <summary>
        /// Scans an FFT magnitude buffer for its smallest and largest values, starting at bin 1 so
        /// the DC bin never sets the scale. The scan stops at half of the active unit's FFTSamples,
        /// capped at 1000 bins. If that half is 1 or less, min and max both stay at Data[1].
        /// </summary>
        public void FindFFTMinMax(double[] Data, ref double min, ref double max)
        {
            max = min = Data[1]; // skip DC
            for (int i = 1; i < HW.vars.DSOD[ActiveMSO].FFTSamples / 2 && i < 1000; i++)
            {
                if (max < Data[i])
                    max = Data[i];
                if (min > Data[i])
                    min = Data[i];
            }
        }
        /// <summary>
        /// Returns the real FFT buffer of the given unit and channel. A unit number at or beyond
        /// TotalMSO falls back to unit 0's buffer.
        /// </summary>
        public double[] GetFFTBuf(int UnitNum, byte Chan)
        {
            double[] tmp;
            if (UnitNum < HW.vars.TotalMSO)
            {
                tmp = HW.vars.DSOD[UnitNum].FFTDataRe[Chan];
            }
            else
            {
                tmp = HW.vars.DSOD[0].FFTDataRe[Chan];
            }
            return tmp;
        }

        /// <summary>
        /// Shorthand for CalcFFTFactBody on channel 0.
        /// </summary>
        public void CalcFFTFact(ref double fact, int NumDivisionsTall, ref double vdivStgMult, ref string vdivUnits,
            ref double vdiv, int DivHeight)
        {
            CalcFFTFactBody(ref fact, NumDivisionsTall, ref  vdivStgMult, ref  vdivUnits,
            ref vdiv, DivHeight, 0);
        }

        /// <summary>
        /// Picks a vertical FFT scale per division, either from the zoom index or automatically. On
        /// return, fact is that scale, negated and divided by DivHeight, so it converts a value to
        /// a pixel offset in which larger values move up. vdiv, vdivStgMult and vdivUnits describe
        /// the same scale for labels.
        /// </summary>
        public void CalcFFTFactBody(ref double fact, int NumDivisionsTall, ref double vdivStgMult, ref string vdivUnits,
            ref double vdiv, int DivHeight, byte Chan)
        {
            double[] Buf;
            Buf = GetFFTBuf(ActiveMSO, Chan);

            int Dex;

            // FFTMode 0 or 1 means a decibel display and scales in dB steps. Any other mode scales
            // in volts.
            if (HW.vars.DSOD[ActiveMSO].FFTMode == 0 || HW.vars.DSOD[ActiveMSO].FFTMode == 1)
            { // dBm or dBV
                Buf = GetFFTBuf(ActiveMSO, Chan);

                Dex = Disp.FFTVertZoomDex;
                switch (Dex)
                {
                    case 0: // auto
		  		    double tmpMax = 0, tmpMin = 0, tmpMaxMag = 0;
                    FindFFTMinMax(Buf, ref  tmpMin, ref tmpMax);
                    // The auto scale is the span needed per division to cover both the absolute
                    // min and the absolute max. Example: min -80 and max 0 over 8 divisions gives
                    // 10 per division.
                    tmpMaxMag = (Math.Abs(tmpMin) + Math.Abs(tmpMax)) / NumDivisionsTall;



                    double tmp = 1;
                        bool Got = false;

                        // Tries 0.1, 0.2 and 0.5 times powers of ten from 1 up to 10^7, taking the
                        // first step that is at least the needed span. With 10 per division, the 1
                        // and 10 decades fail and 100 gives 0.1 * 100, so fact is -10. If no step
                        // is large enough, fact keeps the value passed in.
                        for (int k = 0; k <= 6 * 3 + 5 && !Got; k += 3)
                        {
                            if (tmpMaxMag <= 0.1 * tmp)
                            {
                                fact = -0.1 * tmp;
                                Got = true;
                            }
                            else if (tmpMaxMag > 0.1 * tmp && tmpMaxMag <= 0.2 * tmp)
                            {
                                fact = -0.2 * tmp;
                                Got = true;
                            }
                            else if (tmpMaxMag > 0.2 * tmp && tmpMaxMag <= 0.5 * tmp)
                            {
                                fact = -0.5 * tmp;
                                Got = true;
                            }
                            tmp *= 10;
                        }

                        break;
                    case 1: fact = -0.1; break;
                    case 2: fact = -0.2; break;
                    case 3: fact = -0.5; break;
                    case 4: fact = -1; break;
                    case 5: fact = -2; break;
                    case 6: fact = -5; break;
                    case 7: fact = -10; break;
                    case 8: fact = -20; break;
                    case 9: fact = -50; break;
                    case 10: fact = -100; break;
                    case 11: fact = -200; break;
                    case 12: fact = -500; break;
                    case 13: fact = -1000; break;
                    case 14: fact = -2000; break;
                    case 15: fact = -5000; break;
                    case 16: fact = -10000; break;
                    case 17: fact = -20000; break;
                    case 18: fact = -50000; break;
                    case 19: fact = -100000; break;
                    case 20: fact = -200000; break;
                    case 21: fact = -500000; break;
                    case 22: fact = -1000000; break;
                    case 23: fact = -2000000; break;

                }
                // For decibel modes the label always reads the step in dBm with no multiplier.
                vdivStgMult = 1f;
                vdiv = -1 * fact;
                vdivUnits = "dBm";
            }
            else
            {
                Dex = Disp.FFTVertZoomDex;
                switch (Dex)
                {
                    case 0: // auto

                        double Max = 0, Min = 0, tmpMax = 0, tmpMin = 0,
                          MaxMag = 0;

                        // In volt mode the auto span is the largest needed by any buffer that is
                        // shown: the live FFT, its average, the stored memory, or the math result
                        // when FFTMath is 1 or 2. If none is shown, MaxMag stays 0 and the
                        // smallest step, 0.001, is chosen.
                        if (HW.vars.DSOD[ActiveMSO].FFTDispFFTBuf[Chan])
                        {
                            FindFFTMinMax(Buf, ref Min, ref Max);
                            MaxMag = (Math.Abs(Min) + Math.Abs(Max)) / NumDivisionsTall;
                        }
                        if (HW.vars.DSOD[ActiveMSO].FFTDispAvg[Chan])
                        {
                            FindFFTMinMax(HW.vars.DSOD[ActiveMSO].FFTAvgRe[Chan], ref tmpMin, ref tmpMax);
                            double tmpMaxMag = (Math.Abs(tmpMin) + Math.Abs(tmpMax)) / NumDivisionsTall;
                            if (tmpMaxMag > MaxMag) MaxMag = tmpMaxMag;
                        }
                        if (HW.vars.DSOD[ActiveMSO].FFTDispMem[Chan])
                        {
                            FindFFTMinMax(HW.vars.DSOD[ActiveMSO].FFTMemRe[Chan], ref tmpMin, ref tmpMax);
                            double tmpMaxMag = (Math.Abs(tmpMin) + Math.Abs(tmpMax)) / NumDivisionsTall;
                            if (tmpMaxMag > MaxMag) MaxMag = tmpMaxMag;
                        }
                        if (HW.vars.DSOD[ActiveMSO].FFTMath[Chan] == 1
                            || HW.vars.DSOD[ActiveMSO].FFTMath[Chan] == 2)
                        {
                            FindFFTMinMax(HW.vars.DSOD[ActiveMSO].FFTMathBuf[Chan], ref tmpMin, ref tmpMax);
                            double tmpMaxMag = (Math.Abs(tmpMin) + Math.Abs(tmpMax)) / NumDivisionsTall;
                            if (tmpMaxMag > MaxMag) MaxMag = tmpMaxMag;
                        }


                        double tmp = 1;
                        bool Got = false;

                        for (int k = 0; k <= 6 * 3 + 5 && !Got; k += 3)
                        {
                            // The same 1-2-5 search as the dB case, starting at 0.001. Example:
                            // MaxMag 0.03 fails the 1 decade and matches 0.005 * 10, so fact is
                            // -0.05.
                            if (MaxMag <= 0.001 * tmp)
                            {
                                fact = -0.001 * tmp;
                                Got = true;
                            }
                            else if (MaxMag > 0.001 * tmp && MaxMag <= 0.002 * tmp)
                            {
                                fact = -0.002 * tmp;
                                Got = true;
                            }
                            else if (MaxMag > 0.002 * tmp && MaxMag <= 0.005 * tmp)
                            {
                                fact = -0.005 * tmp;
                                Got = true;
                            }
                            tmp *= 10;
                        }

                        break;
                    case 1: fact = -0.001; break;
                    case 2: fact = -0.002; break;
                    case 3: fact = -0.005; break;
                    case 4: fact = -0.01; break;
                    case 5: fact = -0.02; break;
                    case 6: fact = -0.05; break;
                    case 7: fact = -0.1; break;
                    case 8: fact = -0.2; break;
                    case 9: fact = -0.5; break;
                    case 10: fact = -1; vdivUnits = "V"; break;
                    case 11: fact = -2; vdivUnits = "V"; break;
                    case 12: fact = -5; vdivUnits = "V"; break;
                    case 13: fact = -10; vdivUnits = "V"; break;
                    case 14: fact = -20; vdivUnits = "V"; break;
                    case 15: fact = -50; vdivUnits = "V"; break;
                    case 16: fact = -100; vdivUnits = "V"; break;
                    case 17: fact = -200; vdivUnits = "V"; break;
                    case 18: fact = -500; vdivUnits = "V"; break;
                    case 19: fact = -1000; vdivUnits = "V"; break;
                    case 20: fact = -2000; vdivUnits = "V"; break;
                    case 21: fact = -5000; vdivUnits = "V"; break;
                    case 22: fact = -10000; vdivUnits = "V"; break;
                    case 23: fact = -20000; vdivUnits = "V"; break;

                }
                // The final units are chosen here from the size of the step. Steps below 1 V are
                // shown in mV with a multiplier of 1000, so -0.05 becomes vdiv 50 mV. Steps of 1 V
                // or more are shown in V.
                if (fact > -1 && fact < 1)
                {
                    vdiv = -1000 * fact;
                    vdivStgMult = 1000f;
                    vdivUnits = "mV";
                }
                else
                {
                    vdivStgMult = 1f;
                    vdiv = -1 * fact;
                    vdivUnits = "V";
                }
            }

            // Converts the per-division value into a per-pixel value. Example: -10 per division
            // with DivHeight 50 gives -0.2 per pixel.
            fact = fact / DivHeight;
        } // end calc fft fact

        /* ====================================================================== */
        public void DisplayFFTGrid(Graphics ggg, Pen hGridPen, Pen vGridPen, Brush TextBrush, int Top, int GridLeft,
            int GridHeight, int DivHeight, int NumDivisionsTall,
            double vdiv, string vdivUnits,
            double deltaF,
            int ScrollPos)
        {
            // Labels the vertical FFT scale, then draws NumDivisionsTall + 1 horizontal grid lines
            // and five vertical lines, each 128 px apart scaled by HorzZoomFactor. Frequencies
            // label the vertical lines, or one "/Division" caption is used when the numbers do not
            // fit.
            int i;
            int y;
            int startY;
            int CellWidth = 128;
            int NumHorzSpaces = 4;
            SizeF dims;

            i = NumDivisionsTall;
            // The starting label value and Y position take the vertical scroll into account. After
            // that, each label moves up one DivHeight while its value grows by vdiv.
            double tmpVal = 0 + Disp.VertScrollPos / DivHeight * vdiv;
            startY = Top + GridHeight - Disp.FontText.Height / 2 + Disp.VertScrollPos
                - Disp.VertScrollPos / DivHeight * DivHeight;
            y = startY;
            // A start below the grid's bottom line is moved up one division and its value advanced
            // by one step, so it stays with its line.
            if (y > Top + DivHeight * NumDivisionsTall)
            {
                y -= DivHeight;
                tmpVal += vdiv;
            }

            while (y > Top)
            {
                string lclString = tmpVal.ToString() + vdivUnits;
                dims = ggg.MeasureString(lclString + "    ", Disp.FontText);
                // Labels are right-aligned against the FFT left margin, left of the scroll bar,
                // and clamped so they never start left of 0.
                int LeftX = Disp.MarginLeftFFT - (int)dims.Width - vScrollBar1.Width - 1;

                if (LeftX < 0)
                {
                    LeftX = 0;
                }
                float YPostion = (float)y;

                bool OutSideBottomLimit = false;
                // A label is drawn only when its Y is more than one font height away from the
                // bottom grid line. This keeps it from overlapping the frequency labels drawn
                // below that line.
                if (YPostion > Top + DivHeight * NumDivisionsTall + Disp.FontText.Height)
                {
                    OutSideBottomLimit = true;
                }
                if (YPostion < Top + DivHeight * NumDivisionsTall - Disp.FontText.Height)
                {
                    OutSideBottomLimit = true;
                }
                if(OutSideBottomLimit == true)
                {                    
                    ggg.DrawString(lclString, Disp.FontText, TextBrush, vScrollBar1.Right + 2 + LeftX, YPostion);
                }

                y -= DivHeight;
                i--;
                tmpVal += vdiv;
            }

            for (i = 0; i <= NumDivisionsTall; i++)
            {
                // pointsGridV holds two points per horizontal line, so it needs 2 *
                // (NumDivisionsTall + 1) entries.
                pointsGridV[i * 2].X = GridLeft;
                pointsGridV[i * 2].Y = Top + i * DivHeight;
                pointsGridV[i * 2 + 1].X = GridLeft + (int)(NumHorzSpaces * CellWidth * Disp.HorzZoomFactor);
                pointsGridV[i * 2 + 1].Y = pointsGridV[i * 2].Y;
            }
            for (i = 0; i <= NumDivisionsTall; i++)
            {
                ggg.DrawLine(hGridPen, pointsGridV[i * 2], pointsGridV[i * 2 + 1]);
            }

            bool ShowText = true;

            string stg = "";
            string stg2 = "";
            stg = "000.000";
            dims = ggg.MeasureString(stg, Disp.FontText);
            // If a sample width of "000.000" does not fit in one zoomed cell, the per-line
            // frequency labels are dropped. A single caption giving the frequency of one cell
            // width per division replaces them.
            if (dims.Width > CellWidth * Disp.HorzZoomFactor)
            {
                ShowText = false;
                CalcFreqString(CellWidth, deltaF, ref stg, ref stg2);
                ggg.DrawString(stg + " " + stg2 + "/Division", Disp.FontText, TextBrush, GridLeft, Top + DivHeight * NumDivisionsTall);
            }

            for (i = 0; i < (NumHorzSpaces + 1); i++)
            {
                pointsGridH[i * 2].X = GridLeft + (int)(i * CellWidth * Disp.HorzZoomFactor);
                pointsGridH[i * 2].Y = Top;
                pointsGridH[i * 2 + 1].X = pointsGridH[i * 2].X;
                pointsGridH[i * 2 + 1].Y = Top + DivHeight * NumDivisionsTall;
                if (ShowText)
                {
                    // Each vertical line is labelled with the frequency at sample position i *
                    // CellWidth + ScrollPos. CalcFreqString splits it into a number and a unit,
                    // which are drawn on two lines centred under the grid line.
                    CalcFreqString(i * CellWidth + ScrollPos, deltaF, ref stg, ref stg2);
                    dims = ggg.MeasureString(stg, Disp.FontText);
                    ggg.DrawString(stg, Disp.FontText, TextBrush, pointsGridH[i * 2].X -
                        dims.Width / 2.0f, pointsGridH[i * 2 + 1].Y);
                    dims = ggg.MeasureString(stg2, Disp.FontText);
                    ggg.DrawString(stg2, Disp.FontText, TextBrush, pointsGridH[i * 2].X - dims.Width / 2.0f, pointsGridH[i * 2 + 1].Y + Disp.FontText.Height);
                }
            }
            for (i = 0; i <= NumHorzSpaces; i++)
            {
                ggg.DrawLine(vGridPen, pointsGridH[i * 2], pointsGridH[i * 2 + 1]);
            }
        } /* end DisplayFFTGrid */

        /// <summary>
        /// Formats an FFT value with its units. A custom vertical scale multiplies the value,
        /// replaces the units and always uses three decimals. Otherwise mV values of magnitude 1000
        /// or more become V: 1500 mV with Digits 3 gives "1.500V".
        /// </summary>
        public string FmtFFTNumStg(double TmpNum, string vdivUnits, int Digits)
        {
            string tmp;
            if (Disp.FFTCustomVertScale == true)
            {
                TmpNum *= Disp.FFTCustomVertScaleNum;
                vdivUnits = Disp.FFTCustomVertUnits;
                tmp = (string.Format("{0:F3}", TmpNum)) + vdivUnits;

            }
            else // all else
            {
                if (Math.Abs(TmpNum) >= 1000 && vdivUnits == "mV")
                {
                    TmpNum /= 1000;
                    vdivUnits = "V";
                }
                // Digits 0 to 2 all round to whole numbers. Any other Digits value falls to the
                // three-decimal case.
                switch (Digits)
                {
                    case 0: tmp = (string.Format("{0:F0}", TmpNum)) + vdivUnits; break;
                    case 1: tmp = (string.Format("{0:F0}", TmpNum)) + vdivUnits; break;
                    case 2: tmp = (string.Format("{0:F0}", TmpNum)) + vdivUnits; break;
                    default:
                    case 3: tmp = (string.Format("{0:F3}", TmpNum)) + vdivUnits; break;
                }
            }

            return tmp;
        } /* end FmtFFTNumStg */
    }
}
