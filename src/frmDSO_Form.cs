/*
 * Shuts down the acquisition hardware and saves settings and calibration data when the main form
 * closes, and recomputes the screen layout whenever the form is resized. The closing handlers stop
 * the timer, reset each device's state machine, turn off LEDs and close the serial ports. The
 * layout code turns the display mode, horizontal zoom style, device count and enabled measurements
 * into the rectangles, division sizes and scroll bar positions stored on Disp, then redraws. State
 * is shared through Disp and HW.vars rather than passed between methods. Smaller helpers fill the
 * pulse width list, colour a toggle button and look up a framework version in the registry.
 */
using static MSO1800.hwvarType;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.DirectoryServices;
using System.IO;
using Microsoft.Win32;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Runs before FormClosed, so it stops and resets the hardware first, then saves basic
        /// settings, the optional settings files and, in calibration mode, the calibration file.
        /// </summary>
        private void frmDSO_FormClosing(object sender, FormClosingEventArgs e)
        {
            int i;

            // GoStat of 1 means acquisition is running; it is cleared before the reset loop so
            // FormClosed skips this same block.
            if (HW.vars.GoStat == 1)
            {
                HW.vars.GoStat = 0;
                timer1.Stop();

                for (i = 0; i < HW.vars.TotalMSO; i++)
                {
                    HW.ResetFSM(HW.vars.serialPort1[i], timer1, HW.vars.DSOD[i].HardwareStatus, HW.vars.DSOD[i].DSOCtlBase, i);
                    // A 500 ms pause after each device's reset gives it time before the next
                    // device or port is handled.
                    Thread.Sleep(500);
                }
            }

            FileSaveBasicSettings();

            FileInfo fi = new FileInfo(FilePath);
            // The settings file is written beside FilePath and named after the settings set last
            // loaded, with an .msd extension.
            string newfileDats = fi.DirectoryName + "\\" + HW.vars.FileSettingsLoad + ".msd";

            if (Disp.AutoSaveSettingsData == true) FileSaveBody(newfileDats, ".msd", false);
            if (Disp.SaveFileBeforeExit == true) FileSaveBody(Disp.SaveFileUser, ".msd", false);

            if (Disp.EnableCalMode == true)
            {
                newfileDats = fi.DirectoryName + "\\caldata.ini";

                try
                {
                    // FileMode.Create truncates any existing caldata.ini, so each close in
                    // calibration mode replaces the previous calibration file completely.
                    using (FileStream fs = File.Open(newfileDats, FileMode.Create))
                    {
                        //write settings file
                        StreamWriter sw = new StreamWriter(fs);
                        // The output is an INI-style file with a single [CAL] section and one
                        // key=value pair per line; only the device at ActiveMSO is written.
                        sw.Write("[CAL]");

                        DateTime now = DateTime.Now;
                        int ch = 0;

                        sw.Write("\r\nDate=" + now.ToString());
                        sw.Write("\r\nHWSerialNum=" + HW.vars.DSOD[ActiveMSO].SerialNumber.ToString());
                        // Voltage-per-bit values are scaled by 10000, truncated to an integer and
                        // zero-padded to five digits, so 0.0391 becomes 391 and is written as
                        // 00391.
                        sw.Write("\r\nVBit=" + ((Int32)(HW.vars.DSOD[ActiveMSO].vbit[0] * 10000d)).ToString("D5"));
                        sw.Write("\r\nVBit2=" + ((Int32)(HW.vars.DSOD[ActiveMSO].vbit[1] * 10000d)).ToString("D5"));

                        ch = 0;
                        sw.Write("\r\n\r\nCenter=" + HW.vars.DSOD[ActiveMSO].CalOffsetDacCenter[ch].ToString("D3"));
                        // Range is stored as the span Top minus Bottom rather than the two ends,
                        // so Top 200 and Bottom 56 give 144, written as 144; D3 pads smaller
                        // values, so 5 becomes 005.
                        sw.Write("\r\nRange=" + (HW.vars.DSOD[ActiveMSO].CalOffsetDacTop[ch] - HW.vars.DSOD[ActiveMSO].CalOffsetDacBottom[ch]).ToString("D3"));

                        ch = 1;
                        sw.Write("\r\n\r\nCenter2=" + HW.vars.DSOD[ActiveMSO].CalOffsetDacCenter[ch].ToString("D3"));
                        sw.Write("\r\nRange2=" + (HW.vars.DSOD[ActiveMSO].CalOffsetDacTop[ch] - HW.vars.DSOD[ActiveMSO].CalOffsetDacBottom[ch]).ToString("D3"));
                        // The 200 keys hold a fixed zero for VBit while Center and Range come from
                        // the 200 arrays at index 0 and then index 1.
                        sw.Write("\r\nVBit200=" + (0).ToString("D5"));
                        sw.Write("\r\nCenter200=" + HW.vars.DSOD[ActiveMSO].CalOffsetDacCenter200[0].ToString("D3"));
                        sw.Write("\r\nRange200=" + (HW.vars.DSOD[ActiveMSO].CalOffsetDacTop200[0] - HW.vars.DSOD[ActiveMSO].CalOffsetDacBottom200[0]).ToString("D3"));
                        sw.Write("\r\nVBit2002=" + (0).ToString("D5"));
                        sw.Write("\r\nCenter2002=" + HW.vars.DSOD[ActiveMSO].CalOffsetDacCenter200[1].ToString("D3"));
                        sw.Write("\r\nRange2002=" + (HW.vars.DSOD[ActiveMSO].CalOffsetDacTop200[1] - HW.vars.DSOD[ActiveMSO].CalOffsetDacBottom200[1]).ToString("D3"));

                        ch = 0;
                        // Fractional values use fixed-point F5 or F3, so they are rounded to five
                        // or three decimals rather than scaled like the VBit keys above.
                        sw.Write("\r\n\r\nVBitDif101=" + HW.vars.DSOD[ActiveMSO].vbitDiv10[ch].ToString("F5"));
                        sw.Write("\r\nOffsetVBit1=" + HW.vars.DSOD[ActiveMSO].OffsetVBit[ch].ToString("F3"));
                        sw.Write("\r\nOffsetVBitDiv101=" + HW.vars.DSOD[ActiveMSO].OffsetVBitDiv10[ch].ToString("F3"));
                        sw.Write("\r\nOffsetCenterVal1=" + HW.vars.DSOD[ActiveMSO].OffsetCenterVal[ch].ToString("D3"));
                        sw.Write("\r\nOffsetCenterValDiv101=" + HW.vars.DSOD[ActiveMSO].OffsetCenterValDiv10[ch].ToString("D3"));

                        ch = 1;
                        sw.Write("\r\n\r\nVBitDif102=" + HW.vars.DSOD[ActiveMSO].vbitDiv10[ch].ToString("F5"));
                        sw.Write("\r\nOffsetVBit2=" + HW.vars.DSOD[ActiveMSO].OffsetVBit[ch].ToString("F3"));
                        sw.Write("\r\nOffsetVBitDiv102=" + HW.vars.DSOD[ActiveMSO].OffsetVBitDiv10[ch].ToString("F3"));
                        sw.Write("\r\nOffsetCenterVal2=" + HW.vars.DSOD[ActiveMSO].OffsetCenterVal[ch].ToString("D3"));
                        sw.Write("\r\nOffsetCenterValDiv102=" + HW.vars.DSOD[ActiveMSO].OffsetCenterValDiv10[ch].ToString("D3"));

                        sw.Close();
                        fs.Close();
                    }

                }
                catch
                {
                    // Any exception while opening or writing, including a bad device index, is
                    // reduced to this message and the close continues.
                    MessageBox.Show("Error saving cal file");
                }
            }

        }

        /// <summary>
        /// Runs after the form has closed; the hardware stop repeats the FormClosing steps but only
        /// acts if GoStat was set back to 1 in between.
        /// </summary>
        private void frmDSO_FormClosed(object sender, FormClosedEventArgs e)
        {
            int i;

            if (HW.vars.GoStat == 1)
            {
                HW.vars.GoStat = 0;
                timer1.Stop();

                for (i = 0; i < HW.vars.TotalMSO; i++)
                {
                    HW.ResetFSM(HW.vars.serialPort1[i], timer1, HW.vars.DSOD[i].HardwareStatus, HW.vars.DSOD[i].DSOCtlBase, i);
                    Thread.Sleep(500);
                }
            }

            // When a USB error has been flagged, LEDs are not switched off and ports are left as
            // they are.
            if (mso19multi.USBError == false)
            {
                for (i = 0; i < HW.vars.TotalMSO; i++)
                {
                    HW.LEDOff(HW.vars.serialPort1[i], timer1, i);

                    if (HW.vars.serialPort1[i].IsOpen == true)
                    {
                        try
                        {
                            // Closing errors are swallowed so every remaining port is still
                            // visited; the 100 ms pause spaces out consecutive closes.
                            HW.vars.serialPort1[i].Close();
                            System.Threading.Thread.Sleep(100);
                        }
                        catch { }
                    }
                }
            }

            // Pens are released last, after all hardware access is done.
            Setup.DeletePens();
        }

        private void frmDSO_ClientSizeChanged(object sender, EventArgs e)
        {
            // Passes the outer form size, not the client size, so the layout includes the border
            // and title bar.
            CalcDataAreaSize(this.Width, this.Height);
        }

        /// <summary>
        /// Lays out every drawing region in a fixed order: left FFT margin, data area top,
        /// multi-device band, horizontal scale and scroll bar, then vertical split between DSO
        /// traces, logic traces and timing memory; later steps read values set by earlier ones.
        /// </summary>
        public void CalcDataAreaSize(int Width, int Height)
        {
            string dims = ("-999.999mV");
            SizeF sizef = new SizeF();
            int count, width, numLines, pktmemPerLine;
            byte prevMode = HW.vars.DSOD[ActiveMSO].FFTMode;

            // FFT modes 0 and 1 size the margin for a dBm label; the initial dims value is always
            // replaced here.
            if (prevMode == 0 || prevMode == 1)
            {
                dims = ("-999.000dBm");
            }
            else
            {
                dims = ("-999.000mv");
            }
            sizef = CreateGraphics().MeasureString(dims, Disp.FontText);

            // The label width is widened by 1.2 to 1.6 as the vertical zoom index rises, then
            // floored at 50 px; a 80 px label at index 14 gives 104 px.
            if (Disp.FFTVertZoomDex <= 12) Disp.MarginLeftFFT = (int)(sizef.Width * 1.2);
            else
                if (Disp.FFTVertZoomDex <= 15) Disp.MarginLeftFFT = (int)(sizef.Width * 1.3);
            else
                if (Disp.FFTVertZoomDex <= 18) Disp.MarginLeftFFT = (int)(sizef.Width * 1.4);
            else
                if (Disp.FFTVertZoomDex <= 21) Disp.MarginLeftFFT = (int)(sizef.Width * 1.5);
            else
                Disp.MarginLeftFFT = (int)(sizef.Width * 1.6);
            if (Disp.MarginLeftFFT < 50) Disp.MarginLeftFFT = (int)(50);

            switch (Disp.DisplayMode)
            {
                case DISP_FFT: ////////////// FFT
                    // Dual FFT view is decided from device 0's channel count, not the active
                    // device's.
                    if (HW.vars.DSOD[0].NumDSOCh > 1) //Dual View FFT
                    {
                        Disp.DataArea.Y = toolStripFFTSetup2.Top + toolStripFFTSetup2.Height + toolStripFFTSetup2.GripMargin.Vertical;
                    }
                    else //Only 1 chan
                    {
                        Disp.DataArea.Y = toolStripFFTSetup.Top + toolStripFFTSetup.Height + toolStripFFTSetup.GripMargin.Vertical;
                    }
                    break;

                case DISP_TDR: ////////////// TDR
                    Disp.DataArea.Y = toolStripTDR.Bottom + toolStripTDR.GripMargin.Vertical;
                    break;

                default: ////////////// Modes that use upper tool strip for controls
                    Disp.DataArea.Y = toolStrip1.Top + toolStrip1.Height + toolStrip1.GripMargin.Vertical;
                    break;
            }

            if (HW.vars.TotalMSO > 1)
            {
                Disp.MultiMSODispArea.Y = Disp.DataArea.Y;

                // Timing and DSO+LA modes need room for three text lines plus one line per shown
                // measurement; only indices 0 to 12 and 17 to 19 are counted, so the others add no
                // height.
                if (Disp.DisplayMode == (byte)DispModes.DISP_DSO_TIMING || Disp.DisplayMode == DISP_DSO_LAS)
                {
                    Disp.MultiMSODispArea.Height = (rdMSO0.Height) + (3 * Disp.FontText.Height);

                    if (Disp.Measurements[0] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[1] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[2] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[3] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[4] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;

                    if (Disp.Measurements[5] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[12] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[11] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;

                    if (Disp.Measurements[6] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[7] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[8] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[9] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[10] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;

                    if (Disp.Measurements[19] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[17] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                    if (Disp.Measurements[18] == true) Disp.MultiMSODispArea.Height += Disp.FontText.Height;
                }
                else
                {
                    Disp.MultiMSODispArea.Height = (rdMSO0.Height) + Disp.FontText.Height;
                }

                if (Disp.DisplayMode == DISP_FFT) //need to move down FFT controls
                {
                    // With several devices the FFT toolstrip is moved below the device band, and
                    // the data area is pushed down by its height as well as the band's.
                    toolStripFFTSetup.Top = Disp.MultiMSODispArea.Bottom;
                    Disp.DataArea.Y += toolStripFFTSetup.Height + toolStripFFTSetup.GripMargin.Bottom;
                }

                Disp.DataArea.Y += Disp.MultiMSODispArea.Height;
            }

            // Both the data area and the device band start just right of the trigger channel group
            // box.
            Disp.DataArea.X = Disp.MultiMSODispArea.X = (gbTrigChan.Location.X + gbTrigChan.Width) + rdMSO7.Margin.Top;

            // Width is the form width here; from the next step on the same parameter is reused as
            // the usable plotting width.
            Disp.MultiMSODispArea.Width = Disp.DataArea.Width = Width - Disp.DataArea.X;

            if (Disp.DisplayMode == DISP_CAL)
            {
                // Calibration mode has no left margin, so it gains MarginLeft of plotting width;
                // FFT then gives up a further 50 px.
                Width = Disp.DataArea.Right - Disp.DataArea.Left - Disp.MarginRight;
            }
            else
            {
                Width = Disp.DataArea.Right - Disp.DataArea.Left - (Disp.MarginLeft + Disp.MarginRight);
            }
            if (Disp.DisplayMode == DISP_FFT) //FFT has smaller space
            {
                Width -= 50;
            }

            switch (Disp.HorzZoomStyle) //set horizontal zoom factor (scale between data buffer and graphics object (screen))
            {
                // Style 0 fits ten divisions to the width: 1000 px gives DivWidth 100, and with
                // 100 points per division the zoom factor is 1.0 pixel per point.
                case 0: //fit to width
                    Disp.NumDivisionsWide = 10;
                    Disp.DivWidth = Width / Disp.NumDivisionsWide;

                    if (Disp.DisplayMode == DISP_FFT) //fft
                        Disp.HorzZoomFactor = ((double)(Width - Disp.MarginLeftFFT)) / 512.0;
                    else
                        Disp.HorzZoomFactor = (double)Disp.DivWidth / (double)(HW.vars.NumDataPointsPerDivision);

                    if (Disp.HorzZoomFactor <= 0)
                    {
                        Disp.HorzZoomFactor = 1;
                    } //reset in case of 0
                    break;

                // Styles 1 to 4 fix each division at 100 px and raise the zoom by 1, 2, 5 or 10,
                // so more divisions exist than fit and the scroll bar pans them.
                case 1:
                    Disp.DivWidth = 100;

                    if (Disp.DisplayMode == DISP_FFT) //fft
                        Disp.HorzZoomFactor = 1;
                    else
                        Disp.HorzZoomFactor = (double)((double)1 * ((double)100 / (double)(HW.vars.NumDataPointsPerDivision)));

                    // With 900 px and 50 points per division this gives 19 divisions; 19 times 50
                    // is 950 samples, under 1000, so it is kept.
                    Disp.NumDivisionsWide = Width / HW.vars.NumDataPointsPerDivision + 1;

                    // When the divisions span more than 1000 samples they are cut back to what the
                    // display buffer holds, and never more than 200.
                    if ((Disp.NumDivisionsWide * HW.vars.NumDataPointsPerDivision) > 1000)
                    {
                        Disp.NumDivisionsWide = Convert.ToInt32(Defines.MaxBufLenDisp) / HW.vars.NumDataPointsPerDivision;
                    }
                    if ((Disp.NumDivisionsWide) > 200)
                    {
                        Disp.NumDivisionsWide = 200;
                    }
                    break;

                case 2:
                    Disp.DivWidth = 100;

                    if (Disp.DisplayMode == DISP_FFT) //fft
                        Disp.HorzZoomFactor = 2;
                    else
                        Disp.HorzZoomFactor = (double)((double)2 * ((double)100 / (double)(HW.vars.NumDataPointsPerDivision)));

                    Disp.NumDivisionsWide = Width / HW.vars.NumDataPointsPerDivision + 1;

                    // At higher zoom each division covers fewer samples, NumDataPointsPerDivision
                    // divided by HorzZoomFactor, so the 1000-sample test uses that smaller count.
                    if ((Disp.NumDivisionsWide * (HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor)) > 1000)
                    {
                        Disp.NumDivisionsWide = Convert.ToInt32(Defines.MaxBufLenDisp) / (int)(HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor);
                    }
                    if ((Disp.NumDivisionsWide) > 200)
                    {
                        Disp.NumDivisionsWide = 200;
                    }
                    break;

                case 3:
                    Disp.DivWidth = 100;

                    if (Disp.DisplayMode == DISP_FFT) //fft
                        Disp.HorzZoomFactor = (double)5;
                    else
                        Disp.HorzZoomFactor = (double)((double)5 * ((double)100 / (double)(HW.vars.NumDataPointsPerDivision)));

                    Disp.NumDivisionsWide = Width / HW.vars.NumDataPointsPerDivision + 1;

                    if ((Disp.NumDivisionsWide * (HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor)) > 1000)
                    {
                        Disp.NumDivisionsWide = Convert.ToInt32(Defines.MaxBufLenDisp) / (int)(HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor);
                    }
                    if ((Disp.NumDivisionsWide) > 200)
                    {
                        Disp.NumDivisionsWide = 200;
                    }
                    break;

                case 4:
                    Disp.DivWidth = 100;

                    if (Disp.DisplayMode == DISP_FFT) //fft
                        Disp.HorzZoomFactor = 10;
                    else
                        Disp.HorzZoomFactor = (double)((double)10 * ((double)100 / (double)(HW.vars.NumDataPointsPerDivision)));

                    Disp.NumDivisionsWide = Width / HW.vars.NumDataPointsPerDivision + 1;
                    if ((Disp.NumDivisionsWide * (HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor)) > 1000)
                    {
                        Disp.NumDivisionsWide = Convert.ToInt32(Defines.MaxBufLenDisp) / (int)(HW.vars.NumDataPointsPerDivision / Disp.HorzZoomFactor);
                    }
                    if ((Disp.NumDivisionsWide) > 200)
                    {
                        Disp.NumDivisionsWide = 200;
                    }
                    break;
            }
            // The horizontal scroll bar is shown only when the drawn divisions are narrower than
            // the full display buffer at the current zoom; otherwise scrolling is reset to the
            // start and the bar hidden.
            if (Disp.NumDivisionsWide * Disp.DivWidth < Convert.ToInt32(Defines.MaxBufLenDisp) * Disp.HorzZoomFactor)
            {
                hScrollBar1.Visible = true;
            }
            else
            {
                Disp.ScrollPos = 0;
                hScrollBar1.Value = Disp.ScrollPos;
                hScrollBar1.Visible = false;
            }

            // The data area runs from its top down to the form height minus one toolStrip1 height.
            Disp.DataArea.Height = Height - toolStrip1.Height - (Disp.DataArea.Y);

            if (Disp.DisplayMode == DISP_FFT)
            {
                // FFT always shows both scroll bars, overriding the hide just made above.
                hScrollBar1.Visible = true;
                vScrollBar1.Visible = true;
            }
            else
            {
                vScrollBar1.Visible = false;

            }

            if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == DISP_DSO_LAS)
            {
                // In logic modes the logic scroll bar is only turned on with several devices; with
                // one device its visibility is left as it was.
                if (HW.vars.TotalMSO > 1)
                {
                    vScrollBarLA.Visible = true;
                }
            }
            else vScrollBarLA.Visible = false;

            //---- Detect size
            int totHeight = 0, heightTrace = 0, heightMem = 0, heightDSO = 0;

            // These defaults stand for every mode that skips the logic-trace sizing below.
            Disp.vertLATraceHeight = 20;
            Disp.vertLAZoomFactor = 10;

            totHeight = Disp.DataArea.Height - (Disp.MarginTop + Disp.MarginBottom);
            if (totHeight < 0) totHeight = 0;

            if (Disp.DisplayMode == DISP_FFT)
            {
                // FFT and TDR lose a toolstrip's height from the usable height because their
                // control strip sits inside the data area.
                totHeight -= (toolStripFFTSetup.Height + toolStripFFTSetup.GripMargin.Vertical);
            }
            else if (Disp.DisplayMode == DISP_TDR)
            {
                totHeight -= (toolStripTDR.Height + toolStripTDR.GripMargin.Vertical);
            }

            // Each device takes 8 logic lines, or 9 when several devices are connected, so two
            // devices give 18 lines.
            if (HW.vars.TotalMSO > 1)
                pktmemPerLine = 9;
            else
                pktmemPerLine = 8;
            numLines = HW.vars.TotalMSO * pktmemPerLine; //8 or 9 extra lines below for pktmem, buffer, etc.
            Disp.NumLAScreenCh = numLines;

            if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == DISP_DSO_LAS) //determine LA Scope parameters
            {
                if (Disp.DisplayMode == DISP_DSO_LAS) //only use 30% of avail space in overlay mode
                {
                    // Overlay mode gives logic traces 30 percent of the height, halved again per
                    // line when timing memory is shown; 600 px over 8 lines gives 22 px per trace.
                    if (Disp.LADispTimingMem == true) count = (int)((double)(totHeight * 0.3) / (double)(Disp.NumLAScreenCh * 2)); //decreases Y scale to fit horizontal and timing mem
                    else count = (int)((double)(totHeight * 0.3) / (double)(Disp.NumLAScreenCh)); //decreases Y scale to fit horizontal and timing mem
                }
                else
                {
                    count = (int)((double)(totHeight) / (double)(Disp.NumLAScreenCh));
                    // When lines would be under 10 px, the count of 10 px lines that fit is
                    // rounded down to a whole multiple of lines per device: 150 px and 18 lines
                    // give 8 px, so 15 lines round to 9 and each becomes 16 px.
                    if (count < 10) //minimum trace height
                    {
                        width = (int)(totHeight / 10.0); //num channels
                        width = width - (width % pktmemPerLine);
                        if (width >= 1)
                        {
                            count = (int)(totHeight / width);
                        }
                        else count = 0;
                    }
                    if (count > 50) count = 50; //maximum trace height
                }

                //add for text
                if (count > 15) count = 15 + (int)(count / 4.0);
                // Still too small: the number of shown lines is reduced instead; 400 px with
                // timing memory and 8 lines gives 7 px, so 120 px yields 12 lines, rounded to 8,
                // each 15 px.
                if (count < 10)
                {
                    Disp.NumLAScreenCh = (int)(((int)(double)(totHeight * 0.3)) / 10.0);
                    Disp.NumLAScreenCh = Disp.NumLAScreenCh - (Disp.NumLAScreenCh % pktmemPerLine);

                    //recalc
                    count = (int)(((double)(totHeight * 0.3)) / Disp.NumLAScreenCh);

                    if (count < 10) count = 10;

                    Disp.vertLATraceHeight = count;
                    // Line thickness is taken from the zoom factor so thicker lines still fit
                    // inside the trace height.
                    Disp.vertLAZoomFactor = (int)(7 - Disp.LineThickness);
                }
                else
                {
                    Disp.vertLATraceHeight = count;
                    Disp.vertLAZoomFactor = (int)(count - 3 - Disp.LineThickness);
                }
                heightTrace = (int)(Disp.NumLAScreenCh * Disp.vertLATraceHeight);

                // Timing memory uses one line more than the logic traces.
                if (Disp.LADispTimingMem == true) heightMem = (int)((Disp.NumLAScreenCh + 1) * Disp.vertLATraceHeight);
            }

            if (Disp.DisplayMode == (byte)DispModes.DISP_DSO_TIMING || Disp.DisplayMode == (byte)DispModes.DISP_NETWORK_ANALYSIS || Disp.DisplayMode == DISP_TDR || Disp.DisplayMode == DISP_DSO_LAS || Disp.DisplayMode == DISP_CAL || Disp.DisplayMode == DISP_FFT)
            {
                // Analog-trace modes get whatever height the logic traces and timing memory leave,
                // less the horizontal scroll bar if shown; other modes keep only three text lines
                // for it.
                heightDSO = totHeight - heightTrace - heightMem; // calculate DSO height

                //adjust for scrollbar
                if (hScrollBar1.Visible) heightDSO -= hScrollBar1.Height;
                hScrollBar1.Left = Disp.DataDSOArea.X;
            }
            else heightDSO = Disp.FontText.Height * 3;

            Disp.DivHeight = heightDSO / Disp.NumDivisionsTall;

            Disp.DataDSOArea.Y = Disp.DataArea.Top + Disp.MarginTop;
            // The DSO area is eight division heights tall, measured from the top margin of the
            // data area.
            Disp.DataDSOArea.Height = (int)Convert.ToInt16(8.0 * Disp.DivHeight);

            if (Disp.DisplayMode == DISP_CAL)
            {
                Disp.DataDSOArea.X = Disp.DataArea.Left;
                Disp.DataDSOArea.Width = Disp.DataArea.Width - Disp.MarginRight;
            }
            else
            {
                Disp.DataDSOArea.X = Disp.DataArea.Left + Disp.MarginLeft;
                Disp.DataDSOArea.Width = Disp.DataArea.Width - Disp.MarginLeft - Disp.MarginRight;
            }

            if (Disp.DisplayMode == DISP_FFT) //adjust DSO size for vertical scrollbar
            {
                // In FFT the vertical scroll bar sits at the plot's left edge, starting 50 px
                // below its top, and the horizontal bar begins to its right.
                vScrollBar1.Top = Disp.DataDSOArea.Top + 50;
                vScrollBar1.Height = Disp.DataDSOArea.Height - 50;
                vScrollBar1.Left = Disp.DataDSOArea.Left;
                hScrollBar1.Left = vScrollBar1.Right;
            }

            if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING || Disp.DisplayMode == DISP_DSO_LAS) //need LA traces
            {
                // Logic traces start 5 px below the DSO area, one text line lower in pure timing
                // mode, and below the horizontal scroll bar when it is visible.
                if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING) Disp.DataLAArea.Y = Disp.DataArea.Top + heightDSO + Disp.FontText.Height + 5 + Disp.MarginTop;
                else Disp.DataLAArea.Y = Disp.DataArea.Top + heightDSO + 5 + Disp.MarginTop;

                if (hScrollBar1.Visible) Disp.DataLAArea.Y += hScrollBar1.Height;

                Disp.DataLAArea.X = Disp.DataArea.Left + Disp.MarginLeft;
                Disp.DataLAArea.Height = heightTrace;
                Disp.DataLAArea.Width = Disp.DataArea.Width - Disp.MarginLeft - Disp.MarginRight;

                if (HW.vars.TotalMSO > 1) //Two MSO or more need scroll bar for LA traces
                {
                    vScrollBarLA.Top = Disp.DataLAArea.Y;

                    vScrollBarLA.Height = Disp.DataLAArea.Height;
                    // The logic scroll bar sits just left of the logic area and spans its height.
                    vScrollBarLA.Left = Disp.DataLAArea.Left - vScrollBarLA.Width;
                }

                if (Disp.LADispTimingMem == true)
                {
                    Disp.DataLAMemArea.Y = Disp.DataLAArea.Y + heightTrace;
                    Disp.DataLAMemArea.X = Disp.DataArea.Left + Disp.MarginLeft;
                    Disp.DataLAMemArea.Height = heightMem;
                    Disp.DataLAMemArea.Width = Disp.DataArea.Width - Disp.MarginLeft - Disp.MarginRight;

                    // The previous font is disposed before the new one is made, so resizing does
                    // not leak font handles; its size follows vertLAZoomFactor.
                    Disp.FontLAChanName.Dispose();
                    Disp.FontLAChanName = new Font(FontFamily.GenericMonospace, (float)Disp.vertLAZoomFactor);
                }

                hScrollBar1.Left = Disp.DataDSOArea.X;
            }

            hScrollBar1.Top = Disp.DataDSOArea.Bottom + 5;

            // The scroll bar is as wide as the drawn divisions, or 10 px narrower than the DSO
            // area when the divisions are wider than that area.
            if (Disp.DataDSOArea.Width < Convert.ToInt32(Disp.NumDivisionsWide * Disp.DivWidth))
                hScrollBar1.Width = Disp.DataDSOArea.Width - 10;
            else
                hScrollBar1.Width = Convert.ToInt32(Disp.NumDivisionsWide * Disp.DivWidth);

            // Setup may not exist yet during early resizes, so the grid pen is updated only when
            // it does; redrawing then uses the new layout.
            if (Setup != null) Setup.SetupGridPen(Disp.DivHeight, Disp.DivHeight);
            RefreshScreen();
        }

        /// <summary>
        /// Only has a visible effect when detection messages are enabled, showing a message for
        /// each matching subkey.
        /// </summary>
        public void SearchForDotNet() //.net v3.5
        {
            String keyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\.NETFramework\policy";
            // The "not found" default separates a missing value from a present one.
            String registryvalue = (String)Microsoft.Win32.Registry.GetValue(keyName, @"\Version", "not found");
            if (registryvalue != null && registryvalue != "not found") // check if .NET is installed
            {
                keyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5\Version";
                RegistryKey filekey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);

                String mySearchString = "v3.";
                foreach (String subKeyName in filekey.GetSubKeyNames()) // enumerate all the sub keys
                {
                    var servicenameb =
                    (string)Microsoft.Win32.Registry.GetValue(keyName + "\\" + subKeyName, "FriendlyName", "not found");
                    // A FriendlyName containing "v3." counts as a match.
                    if (servicenameb.Contains(mySearchString)) // Compare strings
                    {
                        if (HW.vars.ShowDetectionMessages) MessageBox.Show("dotnet v3. found");
                    }
                }
            }
        }

        /// <summary>
        /// Fills the pulse width list with positions 3 to 255 as time strings, 253 entries, and
        /// selects the current width; nothing is filled while the list is hidden.
        /// </summary>
        private void SetupTrigWidthPulldown()
        {
            byte widthPos;

            cbPulseWidth.Items.Clear();
            if (cbPulseWidth.Visible == true)
            {
                for (int i = 3; i < 256; i++)
                {
                    cbPulseWidth.Items.Add(CalcTimeFromPosition(i, 'T', true));
                }
                // The byte cast wraps ratios above 255, and 3 is subtracted to turn the position
                // into a list index; positions up to 3 give index 0.
                widthPos = (byte)(HW.vars.DSOD[ActiveMSO].TrigWidth / HW.vars.sampleInterval); //not actual pos

                if (widthPos > 3) widthPos -= 3; else widthPos = 0;

                // Index is always within the list: widthPos at most 255 minus 3 is 252, the last
                // entry; a ratio of 10 gives index 7, the entry for position 10.
                cbPulseWidth.SelectedIndex = widthPos;

                byte trigMode = HW.vars.DSOD[ActiveMSO].TrigModeDSO;
                // Only trigger modes 1 and 2 use the pulse width, so the list and its title are
                // enabled for those alone.
                if (trigMode == 1 || trigMode == 2)
                {
                    txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = true;
                }
                else
                {
                    txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Mode 0 leaves the button in the normal control colour; any other mode leaves it dark to
        /// show it is active.
        /// </summary>
        private void SetButtonMode(Button btn, byte mode)
        {
            if (mode == 0)
            {
                btn.BackColor = SystemColors.ControlDarkDark;
                btn.BackColor = SystemColors.Control;
            }
            else
            {
                btn.BackColor = SystemColors.Control;
                btn.BackColor = SystemColors.ControlDarkDark;
            }
        }

    }
}
