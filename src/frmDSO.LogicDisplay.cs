/*
 * Renders the logic-analyzer views of the scope form and formats sample positions for them. The
 * timing view creates eight GraphicsPath objects and has DisplayBuildLATrace fill one per digital
 * channel from the sample buffer, drawing pulse-width or frequency labels along the way. It then
 * strokes the paths and draws the trigger and A/B cursor lines. The I2C and state listings draw
 * one text row per entry and put a horizontal line on rows that match a cursor or the trigger.
 * Time, sample and distance strings come from the two CalcTimeFromPosition overloads, which read
 * the sample interval, RIS factor and trigger position from HW.vars; RefreshScreen re-syncs knobs,
 * the trigger count and open dialogs, then requests a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MSO1800;

namespace MSO1800
{
    //The frmDSO class is inherited from the Form class, which provides the basic MS Windows Form functions.

    public partial class frmDSO : Form
    {
        /// <summary>
        /// Lists the active unit's decoded I2C entries as text rows under a Time heading. A row is
        /// drawn for each index that holds a nonzero code or lies on cursor A, cursor B or the
        /// trigger position. The start comes from I2CScrollPos and the
        /// I2CFirstCommand/I2CLastCommand range, and the listing stops at index 999 or when the
        /// rows fill DispHeight. Each row begins with the entry index, and ACK or NACK rows add the
        /// text that I2CDlg.I2CSubtotalBits builds for that index.
        /// </summary>
        public void DisplayI2C(Graphics ggg, int DispLeft, int DispTop, int DispWidth, int DispHeight, int ScrollPos,
                                byte[] DataBuffer, bool DrawBackground, int UnitNum)
        {
            // Every text row, the heading included, uses the Text color of this unit's color list.
            Brush TextBrush = Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Text);

            // Draw Background
            if (Disp.ScreenDisplay == true ||  Disp.PrintColorScheme == 2)
            {
                // The background is painted only on screen or with print color scheme 2; other
                // print schemes leave the area unpainted.
                ggg.FillRectangle(Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Background), DispLeft, DispTop, DispWidth, DispHeight);
            }

            // The heading takes the first row; entries start one font height lower, at InfoLine.
            ggg.DrawString("Time", Disp.FontLA, TextBrush, DispLeft + 2, DispTop);

            int InfoLine;
            int i;
            int Left;
            int Line;
            int LineHt;

            // Set when the current index produces a row (a nonzero code or a marker line). It is
            // cleared after the row advances, so indices with a zero code and no marker take up no
            // space.
            bool ValidInfo = false;

            LineHt = Disp.FontLA.Height;
            Left = DispLeft;

            InfoLine = DispTop + LineHt;

            // Clamps the command range to 0..999, the same bounds as the 1000-entry scan below.
            // The clamped values are written back to Disp, so they persist for later calls.
            if (Disp.I2CFirstCommand < 0)
                Disp.I2CFirstCommand = 0;
            if (Disp.I2CLastCommand > 999)
                Disp.I2CLastCommand = 999;

            string InfoStr = "---";
            String ShowStr = "---";

            // Chooses the first index to list. A scroll position at or before I2CFirstCommand
            // starts at that command, one inside the range is used as is, and one past
            // I2CLastCommand backs up to the last nonzero entry before it.
            int startIndex = Disp.I2CScrollPos;
            if (Disp.I2CScrollPos <= Disp.I2CFirstCommand)
            {
                startIndex = Disp.I2CFirstCommand;
            }
            if (Disp.I2CScrollPos > Disp.I2CLastCommand)
            {
                // Walks back from I2CLastCommand - 1 over zero entries, stopping at the first
                // nonzero one or just below I2CFirstCommand. Example: first 10, last 50, entries
                // 40 to 49 zero, entry 39 nonzero and scroll position 60; i stops at 39, which
                // becomes startIndex.
                for (i = Disp.I2CLastCommand - 1; (i >= Disp.I2CFirstCommand) && (HW.vars.DSOD[ActiveMSO].I2CDecodedData[i] == 0); i--) { }
                startIndex = i;
            }
            // ScrollPos must lie within the scroll bar's Minimum..Maximum, or setting Value throws
            // ArgumentOutOfRangeException.
            I2CDlg.vScrollBar1.Value = ScrollPos;
            // When every entry down to a first command of 0 was zero, the backward walk ends at
            // -1, and this resets it to 0.
            if (startIndex < 0) startIndex = 0;

            // True from a Start code until the next ACK or NACK code. Only the first acknowledge
            // after a Start passes true to I2CSubtotalBits; every later one passes false.
            bool AddressOrData = false;
            Line = 0;
            // Line counts only drawn rows, so the loop may scan many zero entries before the area
            // fills. Example: DispHeight 200 and a 15-pixel font allow at most 200 / 15 = 13
            // listed rows below the heading.
            for (i = startIndex; i < 1000 && Line < DispHeight / LineHt; i++)
            {
                // Maps the state code to row text prefixed with the index. The plain, ADDR1, ADDR2
                // and ACK bit codes all share the bare 0 or 1 label.
                switch (HW.vars.DSOD[ActiveMSO].I2CDecodedData[i])
                {
                    case (byte)_I2CSTATES.START:
                        AddressOrData = true;
                        InfoStr = ""+i + " Start";
                        break;
                    case (byte)_I2CSTATES.STOP:
                        InfoStr = "" + i + " Stop";
                        break;
                    case (byte)_I2CSTATES.DATABIT0:
                        InfoStr = "" + i + " 0";
                        break;
                    case (byte)_I2CSTATES.DATABIT1:
                        InfoStr = "" + i + " 1";
                        break;
                    case (byte)_I2CSTATES.DATA0BIT0:
                        InfoStr = "" + i + " Data 0";
                        break;
                    case (byte)_I2CSTATES.DATA0BIT1:
                        InfoStr = "" + i + " Data 1";
                        break;
                    case (byte)_I2CSTATES.ADDR0BIT0:
                        InfoStr = "" + i + " Address 0";
                        break;
                    case (byte)_I2CSTATES.ADDR0BIT1:
                        InfoStr = "" + i + " Address 1";
                        break;
                    case (byte)_I2CSTATES.ADDR1BIT0:
                        InfoStr = "" + i + " 0";
                        break;
                    case (byte)_I2CSTATES.ADDR1BIT1:
                        InfoStr = "" + i + " 1";
                        break;
                    case (byte)_I2CSTATES.ADDR2BIT0:
                        InfoStr = "" + i + " 0";
                        break;
                    case (byte)_I2CSTATES.ADDR2BIT1:
                        InfoStr = "" + i + " 1";
                        break;
                    case (byte)_I2CSTATES.BYTEWRITE:
                        InfoStr = "" + i + " Byte write";
                        break;
                    case (byte)_I2CSTATES.PAGEWRITE:
                        InfoStr = "" + i + " Page write";
                        break;
                    case (byte)_I2CSTATES.ACKNOWLEDGE:
                        // The ACKNOWLEDGE code is shown as NACK followed by ShowStr, which
                        // I2CSubtotalBits fills for this index. The flag passed says whether this
                        // is the first acknowledge since a Start, and it is cleared afterwards.
                        if (AddressOrData)
                        {
                            I2CDlg.I2CSubtotalBits(HW.vars.DSOD[ActiveMSO].I2CDecodedData, i, ref ShowStr, true, Disp.I2CAddressDecodeBits);
                        }
                        else
                        {
                            I2CDlg.I2CSubtotalBits(HW.vars.DSOD[ActiveMSO].I2CDecodedData, i, ref ShowStr, false, Disp.I2CAddressDecodeBits);
                        }
                        InfoStr = "" + i + " NACK " + ShowStr;
                        AddressOrData = false;
                        break;
                    case (byte)_I2CSTATES.ACKBIT0:
                        InfoStr = "" + i + " 0";
                        break;
                    case (byte)_I2CSTATES.ACKBIT1:
                        InfoStr = "" + i + " 1";
                        break;
                    case (byte)_I2CSTATES.ERROR0:
                        InfoStr = "" + i + " Error 0";
                        break;
                    case (byte)_I2CSTATES.ERROR1:
                        InfoStr = "" + i + " Error 1";
                        break;
                    case (byte)_I2CSTATES.RANDOMREAD:
                        InfoStr = "" + i + " Random read";
                        break;
                    case (byte)_I2CSTATES.SEQUENTIALREAD:
                        InfoStr = "" + i + " Sequential read";
                        break;
                    case (byte)_I2CSTATES.CURRENTREAD:
                        InfoStr = "" + i + " Current read";
                        break;
                    // WACKNOWLEDGE is shown as ACK, with the same subtotal text and flag handling
                    // as the ACKNOWLEDGE case.
                    case (byte)_I2CSTATES.WACKNOWLEDGE:
                        if (AddressOrData)
                        {
                            I2CDlg.I2CSubtotalBits(HW.vars.DSOD[ActiveMSO].I2CDecodedData, i, ref ShowStr, true, Disp.I2CAddressDecodeBits);
                        }
                        else
                        {
                            I2CDlg.I2CSubtotalBits(HW.vars.DSOD[ActiveMSO].I2CDecodedData, i, ref ShowStr, false, Disp.I2CAddressDecodeBits);
                        }
                        InfoStr = "" + i + " ACK " + ShowStr;
                        AddressOrData = false;
                        break;
                    default:
                        // Codes outside the list show only the raw code number, with no index
                        // prefix. A zero code also reaches here, but that text is then either
                        // replaced by the bare index or not drawn at all.
                        InfoStr = HW.vars.DSOD[ActiveMSO].I2CDecodedData[i].ToString();
                        break;
                }


                // Cursor A, cursor B and the trigger each draw a horizontal line across this row,
                // from DispLeft + 2 to Right. LineHt / 2 is integer division before the float
                // cast, so with a 15-pixel font the line sits at InfoLine + 7 - 2 = InfoLine + 5.
                // Any marker forces the row to be kept.
                if (Disp.CurAPos == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurA),
                        DispLeft + 2, (float)InfoLine + (float)(LineHt / 2) - 2.0F, Right, (float)InfoLine + (float)(LineHt / 2) - 2.0F);
                    ValidInfo = true;
                }
                if (Disp.CurBPos == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurB),
                        DispLeft + 2, (float)InfoLine + (float)(LineHt / 2) - 2.0F, Right, (float)InfoLine + (float)(LineHt / 2) - 2.0F);
                    ValidInfo = true;
                }
                if (HW.vars.TrigPosition == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.Trig),
                        DispLeft + 2, (float)InfoLine + (float)(LineHt / 2) - 2.0F, Right, (float)InfoLine + (float)(LineHt / 2) - 2.0F);
                    ValidInfo = true;
                }
                // A nonzero code draws its text. A zero code draws just its index, and only when a
                // marker line was drawn on it.
                if (HW.vars.DSOD[ActiveMSO].I2CDecodedData[i] != 0)
                {
                    ggg.DrawString(InfoStr, Disp.FontLA, TextBrush, Left, InfoLine);
                    ValidInfo = true;
                }
                else
                    if (ValidInfo == true)
                {
                    //Draw Time
                    InfoStr = "" + i;
                    ggg.DrawString(InfoStr, Disp.FontLA, TextBrush, Left, InfoLine);
                }


                // Only rows that drew something move the text position down and count toward the
                // height limit.
                if (ValidInfo == true)
                {
                    InfoLine += LineHt;
                    Line++;
                    ValidInfo = false;
                }
            }
        }

        /// <summary>
        /// Lists one row per sample from ScrollPos, showing the time or sample position, the eight
        /// digital bits in two groups of four, the byte in hex, and analog channel 0's voltage at
        /// the same index. Rows run until the area is full or index 999, so DataBuffer and the
        /// analog data must hold every index reached. Rows at cursor A, cursor B and the trigger
        /// position get a horizontal marker line.
        /// </summary>
        public void DisplayLAStateList(Graphics ggg, int DispLeft, int DispTop, int DispWidth, int DispHeight, int ScrollPos, byte[] DataBuffer,
                                        bool DrawBackground, int UnitNum)
        {
            int LineHt, Line, i;
            string PosStr = " ";
            string DisplayLA = " ";
            string DisplayDSO = " ";
            Brush TextBrush = Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Text);

            // Draw Background
            if (Disp.ScreenDisplay == true ||  Disp.PrintColorScheme == 2)
            {
                ggg.FillRectangle(Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Background), DispLeft, DispTop, DispWidth, DispHeight);
            }
            // In RIS mode (RisFactor above 1) no rows are listed. The message goes at a Y of 0 for
            // areas under 50 pixels tall, otherwise at half of DispHeight, and the method returns.
            if (HW.vars.RisFactor > 1)
            {
                int Y;
                if (DispHeight < 50)
                    Y = 0;
                else
                    Y = DispHeight / 2;
                ggg.DrawString(" N/A in RIS mode", Disp.FontLA, TextBrush, DispLeft + 2, (float)Y);
                return;
            }

            // Only analog channel 0 is shown in the DSO column.
            int ADC_Chan = 0;
            Point[] TextEndPoints = new Point[1];
            TextEndPoints[0].X = DispLeft + 2;

            LineHt = Disp.FontLA.Height;
            int MaxLines = DispHeight / LineHt;


            // The heading is laid out to match the rows: ten characters for the padded time, then
            // a space and bit columns 7 to 4 and 3 to 0.
            ggg.DrawString("      Time 7654 3210     DSO", Disp.FontLA, TextBrush, DispLeft + 2, DispTop);
            for (i = ScrollPos, Line = 1; (Line < MaxLines) && (i < 1000); Line++, i++)
            {
                DisplayDSO = "        ";
                // Position text comes from the int overload, using the current time/samples and
                // absolute/relative settings, and is right-aligned in ten characters.
                PosStr = CalcTimeFromPosition(i, Disp.TimeOrSamples, Disp.AbsoluteTime);
                PosStr = PosStr.PadLeft(10);
                // Joins LABitVal for bit numbers 7 down to 4, a space, then 3 down to 0, so bit 7
                // sits leftmost under the 7654 3210 heading.
                DisplayDSO = Convert.ToString(LABitVal(DataBuffer[i], 7)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 6)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 5)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 4)) +
                    " " +
                    Convert.ToString(LABitVal(DataBuffer[i], 3)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 2)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 1)) +
                    Convert.ToString(LABitVal(DataBuffer[i], 0));
                // The hex column is always two uppercase digits; for example, 0x0A shows as 0A.
                DisplayLA = PosStr + " " + DisplayDSO + " " + string.Format("{0:X2}", DataBuffer[i]);
                // Magnitudes below 1000 show in mV with three decimals. Larger ones are divided by
                // 1000 and shown in V, so 2500 shows as 2.500V and -350.25 as -350.250mV.
                if (Math.Abs(HW.vars.DSOD[ActiveMSO].AnalogVoltageData[ADC_Chan][i]) < 1000)
                {
                    DisplayLA = DisplayLA + "  " + string.Format("{0:F3}", HW.vars.DSOD[ActiveMSO].AnalogVoltageData[ADC_Chan][i]) + "mV";
                }
                else
                {
                    DisplayLA = DisplayLA + "  " + string.Format("{0:F3}", HW.vars.DSOD[ActiveMSO].AnalogVoltageData[ADC_Chan][i] / 1000) + "V";
                }

                TextEndPoints[0].Y = DispTop + (Line * LineHt);

                ggg.DrawString(DisplayLA, Disp.FontLA, TextBrush, DispLeft + 2, DispTop + (Line * LineHt));

                // Marker lines for cursor A, cursor B and the trigger cross the middle of the row,
                // as in the I2C listing; several may overlap on one row.
                if (Disp.CurAPos == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurA),
                        DispLeft + 2, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2.0F, Right, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2);
                }
                if (Disp.CurBPos == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurB),
                      DispLeft + 2, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2.0F, Right, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2);
                }
                if (HW.vars.TrigPosition == i)
                {
                    ggg.DrawLine(Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.Trig),
                      DispLeft + 2, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2.0F, Right, (float)(DispTop + (Line * LineHt)) + (float)(LineHt / 2) - 2);
                }
            }
        }

        /// <summary>
        /// Returns a frequency string and its unit through the ref parameters. Freq = Pos * deltaF,
        /// with negative results clamped to 0, and the product is treated as MHz. A value of 1 or
        /// more stays in MHz, one below 0.001 is scaled by 1,000,000 to Hz, and any other is scaled
        /// by 1000 to KHz. Example: Pos 50 and deltaF 0.0001 give 0.005, shown as 5.000 KHz.
        /// </summary>
        void CalcFreqString(int Pos, double deltaF, ref string fStg, ref string rType)
        {
            double Freq;
            Freq = Convert.ToDouble(Pos) * deltaF;
            if (Freq < 0)
                Freq = 0;
            if (Freq >= 1.0)
            {
                rType = "MHz";
            }
            else if (Freq < 0.001)
            {
                Freq = Freq * 1000000.0; rType = "Hz";
            }
            else
            {
                Freq = Freq * 1000.0; rType = "KHz";
            }
            fStg = string.Format("{0:F3}", Freq);
        }


        /// <summary>
        /// Formats a screen position as text. In TDR mode it is a distance: Pos times
        /// sampleInterval / RisFactor, times TDRVelocityFactor and vel, then halved. That distance
        /// is shown in inches, feet or miles when TDRUnit is 1, and in cm, m or km otherwise.
        /// Outside TDR mode, absolute mode gives Pos as a time or a raw sample number, and relative
        /// mode gives the same measured from TrigPosition. RisFactor is a divisor in every time and
        /// distance, so it must not be 0.
        /// </summary>
        string CalcTimeFromPosition(int Pos, char TimeOrSamples, bool AbsoluteTime)
        {
            // This is a local function to compute the number of samples/time of a given position on the screen 
            double DTime = 0;
            string PosStg = " ";

            if (Disp.DisplayMode == (byte)DispModes.DISP_TDR)
            {   
                    double vel;
                    if (HW.vars.DSOD[0].TDRUnit == 1)
                    {
                        //Get inches for return wave to current x location.
                        vel = 11.8029;
                        // Takes the time for Pos samples divided by RisFactor, scales it by the
                        // velocity factor and the vel constant, then halves it.
                        DTime = (Pos * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor));
                        DTime = (HW.vars.DSOD[ActiveMSO].TDRVelocityFactor * vel * DTime);
                        DTime = DTime / 2;
                        // Units step by magnitude in inches: 63,360 or more shows miles with three
                        // decimals, 12 or more shows feet with two decimals, and smaller values
                        // show whole inches. Example: 150 inches shows as 12.50ft.
                        if (Math.Abs(DTime) >= 63360)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 63360) + "mi";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 12)
                            {
                                PosStg = string.Format("{0:F2}", DTime / 12) + "ft";
                            }
                            else
                            {
                                PosStg = string.Format("{0:F0}", DTime) + "in";
                            }
                        }
                    }
                    else
                    {
                        //Get meters for return wave to current x location.
                        vel = 30.0;
                        DTime = (Pos * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor));
                        DTime = (HW.vars.DSOD[ActiveMSO].TDRVelocityFactor * vel * DTime);
                        DTime = DTime / 2;
                        // The value is labeled cm here. From 1,000,000 it is divided by 100,000
                        // and shown as km, so km appear from 10 km on. From 100 it shows m with
                        // two decimals, and smaller values show whole cm. Example: 2500 shows as
                        // 25.00m.
                        if (Math.Abs(DTime) >= 1000000)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 100000) + "km";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 100)
                            {
                                PosStg = string.Format("{0:F2}", DTime / 100) + "m";
                            }
                            else
                            {
                                PosStg = string.Format("{0:F0}", DTime) + "cm";
                            }
                        }
                    }
            }
            else
            {
                // Absolute mode measures from sample 0. Relative mode below measures from
                // TrigPosition, so samples before the trigger give negative values.
                if (AbsoluteTime == true)
                {
                    if (TimeOrSamples == 'T')
                    {
                        // Time steps at 1e9, 1e6 and 1e3 to S, mS and uS, otherwise whole nS. The
                        // checks use the absolute value, so negative times pick the same unit.
                        // Example: Pos 250, sampleInterval 20 and RisFactor 1 give 5000, shown as
                        // 5.000uS.
                        DTime = (Pos * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor));
                        if (Math.Abs(DTime) >= 1000000000)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 1000000000) + "S";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 1000000)
                            {
                                PosStg = string.Format("{0:F3}", DTime / 1000000) + "mS";
                            }
                            else
                            {
                                if (Math.Abs(DTime) >= 1000)
                                {
                                    PosStg = string.Format("{0:F3}", DTime / 1000) + "uS";
                                }
                                else
                                {
                                    PosStg = string.Format("{0:F0}", DTime) + "nS";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Sample mode shows the plain position number.
                        PosStg = Pos.ToString();
                    }
                }
                else
                {
                    // Example: Pos 100 with TrigPosition 500 gives -400. With sampleInterval 10
                    // and RisFactor 1 that becomes -4000, shown as -4.000uS, or as -400 in sample
                    // mode.
                    DTime = Pos - HW.vars.TrigPosition;
                    if (TimeOrSamples == 'T')
                    {
                        DTime = (DTime) * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor);
                        if (Math.Abs(DTime) >= 1000000000)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 1000000000) + "S";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 1000000)
                            {
                                PosStg = string.Format("{0:F3}", DTime / 1000000) + "mS";
                            }
                            else
                            {
                                if (Math.Abs(DTime) >= 1000)
                                {
                                    PosStg = string.Format("{0:F3}", DTime / 1000) + "uS";
                                }
                                else
                                {
                                    PosStg = string.Format("{0:F0}", DTime) + "nS";
                                }
                            }
                        }
                    }
                    else
                    {
                        PosStg = string.Format("{0:F0}", DTime);
                    }
                }
            }
            return PosStg;
        }

        string CalcPhaseFromPosition(int PosT, int PosA, int PosB, int degreeTtoA)
        {
            // This local function computes the phase of cursor B relative to the time marker T,
            // in degrees, taking T to A as degreeTtoA degrees.

            // Compute ratio:
            int CyclePosition = PosA - PosT;
            // Example: T 100, A 200, B 150 and 360 degrees give (50 / 100) * 360 = 180.000 Deg. B
            // before T gives a negative angle, and A equal to T divides by zero in float,
            // producing infinity or NaN text.
            float ratioOfCycle = ((float)(PosB - PosT) / (float)CyclePosition) * degreeTtoA;

            return ( string.Format("{0:F3}", ratioOfCycle)  + " Deg");

        }

        /// <summary>
        /// Double overload of the position formatter, for fractional positions. It follows the int
        /// version, except that TDR mode always reports metric distance (cm, m or km) without
        /// checking TDRUnit. Absolute sample mode also prints Pos with its fraction, for example
        /// 12.5.
        /// </summary>
        string CalcTimeFromPosition(double Pos, char TimeOrSamples, bool AbsoluteTime)
        {
            // This is a local function to compute the number of samples/time of a given position on the screen 
            double DTime = 0;
            string PosStg = " ";

            if (Disp.DisplayMode == (byte)DispModes.DISP_TDR)
            {
                    //Get meters for return wave to current x location.
                    double vel = 30.0;
                    DTime = (Pos * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor));
                    DTime = (HW.vars.DSOD[ActiveMSO].TDRVelocityFactor * vel * DTime);
                    DTime = DTime / 2;

                    if (Math.Abs(DTime) >= 1000000)
                    {
                        PosStg = string.Format("{0:F3}", DTime / 100000) + "km";
                    }
                    else
                    {
                        if (Math.Abs(DTime) >= 100)
                        {
                            PosStg = string.Format("{0:F2}", DTime / 100) + "m";
                        }
                        else
                        {
                            PosStg = string.Format("{0:F0}", DTime) + "cm";
                        }
                    }
            }
            else
            {
                if (AbsoluteTime == true)
                {
                    if (TimeOrSamples == 'T')
                    {
                        DTime = (Pos * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor));
                        if (Math.Abs(DTime) >= 1000000000)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 1000000000) + "S";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 1000000)
                            {
                                PosStg = string.Format("{0:F3}", DTime / 1000000) + "mS";
                            }
                            else
                            {
                                if (Math.Abs(DTime) >= 1000)
                                {
                                    PosStg = string.Format("{0:F3}", DTime / 1000) + "uS";
                                }
                                else
                                {
                                    PosStg = string.Format("{0:F0}", DTime) + "nS";
                                }
                            }
                        }
                    }
                    else
                    {
                        PosStg = Pos.ToString();
                    }
                }
                else
                {
                    // The offset from the trigger stays fractional here; sample mode rounds it to
                    // a whole number with F0.
                    DTime = Pos - HW.vars.TrigPosition;
                    if (TimeOrSamples == 'T')
                    {
                        DTime = DTime * ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor);
                        if (Math.Abs(DTime) >= 1000000000)
                        {
                            PosStg = string.Format("{0:F3}", DTime / 1000000000) + "S";
                        }
                        else
                        {
                            if (Math.Abs(DTime) >= 1000000)
                            {
                                PosStg = string.Format("{0:F3}", DTime / 1000000) + "mS";
                            }
                            else
                            {
                                if (Math.Abs(DTime) >= 1000)
                                {
                                    PosStg = string.Format("{0:F3}", DTime / 1000) + "uS";
                                }
                                else
                                {
                                    PosStg = string.Format("{0:F0}", DTime) + "nS";
                                }
                            }
                        }
                    }
                    else
                    {
                        PosStg = string.Format("{0:F0}", DTime);
                    }
                }
            }
            return PosStg;
        }

        /// <summary>
        /// Draws the logic-analyzer timing area: an optional background and channel names, then one
        /// step trace per digital channel 0 to 7, each in its own band of LineHt pixels. Trigger
        /// and A/B cursor lines follow when DrawCursors is set. All channel paths are filled by
        /// DisplayBuildLATrace before any is stroked, and the pen colors depend on whether the
        /// active unit's data is marked valid. A cursor appears only when its sample lies in the
        /// visible window, from ScrollPos across Width / HorzZoom samples.
        /// </summary>
        public void DisplayLATimingBody(Graphics ggg, int LineHt, int vertLogZoomFactor, int Left, int Top, int Width, int Height, double HorzZoom,
                    int ScrollPos, byte[] DataBuffer, int BufferLen, bool DrawBackground, byte ColorScheme,
                    bool DrawCursors, int MarginLeft, bool DispChNames, int WidthDisp, int UnitNum)
        {
            // Anti-aliasing applies to the traces, cursors and text drawn below, and stays set on
            // this Graphics after the method returns.
            ggg.SmoothingMode = SmoothingMode.HighQuality;
            // PathChA, PathChB and PathChC hold the trigger, A and B cursor lines; PathCh0 to
            // PathCh7 hold the channel traces.
            GraphicsPath PathChA = new GraphicsPath();
            GraphicsPath PathChB = new GraphicsPath();
            GraphicsPath PathChC = new GraphicsPath();

            GraphicsPath PathCh0 = new GraphicsPath();
            GraphicsPath PathCh1 = new GraphicsPath();
            GraphicsPath PathCh2 = new GraphicsPath();
            GraphicsPath PathCh3 = new GraphicsPath();
            GraphicsPath PathCh4 = new GraphicsPath();
            GraphicsPath PathCh5 = new GraphicsPath();
            GraphicsPath PathCh6 = new GraphicsPath();
            GraphicsPath PathCh7 = new GraphicsPath();

            int T_Top;

            // The background starts two pixels above Top, or at 0 when Top is 2 or less, so its Y
            // is never negative.
            if (Top > 2)
                T_Top = Top - 2;
            else
                T_Top = 0;

            // Draw Background
            if (DrawBackground == true)
            {
                ggg.FillRectangle(Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Background), Left, T_Top, Width, Height);
            }

            // Draw Channel Names
            int Chan;
            byte ChanBrush;
            if (DispChNames == true)
            {
                // Channel names use consecutive colors starting at LA0, so LA0 to LA7 must be
                // adjacent in ColorListDef. Each name sits in the left margin at Left -
                // MarginLeft, one per LineHt band.
                for (Chan = 0, ChanBrush = (byte)frmSetup.ColorListDef.LA0; Chan < 8; Chan++, ChanBrush++)
                {
                    ggg.DrawString(Setup.NameLA[UnitNum][Chan], Disp.FontLAChanName, Setup.GetBrush(0, UnitNum, ChanBrush),
                        Left-MarginLeft, Top + (Chan * LineHt));
                }
            }

            // Build Curves from DataBuffer
            DisplayBuildLATrace(0, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh0);
            DisplayBuildLATrace(1, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh1);
            DisplayBuildLATrace(2, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh2);
            DisplayBuildLATrace(3, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh3);
            DisplayBuildLATrace(4, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh4);
            DisplayBuildLATrace(5, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh5);
            DisplayBuildLATrace(6, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh6);
            DisplayBuildLATrace(7, ggg, DataBuffer, ScrollPos, BufferLen, LineHt, vertLogZoomFactor, Left, Top, HorzZoom, WidthDisp, PathCh7);

            Pen PenCurTime = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.Trig);
            Pen PenCurA = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurA);
            Pen PenCurB = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.CurB);
            Pen PenCh0;
            Pen PenCh1;
            Pen PenCh2;
            Pen PenCh3;
            Pen PenCh4;
            Pen PenCh5;
            Pen PenCh6;
            Pen PenCh7;
            // With valid data each channel uses its LA color; otherwise it uses the matching
            // LAninvalid color.
            if (HW.vars.DSOD[ActiveMSO].DataValid == true)
            {
                //Draw Traces
                PenCh0 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA0);
                PenCh1 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA1);
                PenCh2 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA2);
                PenCh3 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA3);
                PenCh4 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA4);
                PenCh5 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA5);
                PenCh6 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA6);
                PenCh7 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA7);
            }
            else
            {
                //Draw Traces. Old (Before time or resolution changed
                PenCh0 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA0invalid);
                PenCh1 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA1invalid);
                PenCh2 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA2invalid);
                PenCh3 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA3invalid);
                PenCh4 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA4invalid);
                PenCh5 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA5invalid);
                PenCh6 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA6invalid);
                PenCh7 = Setup.GetPen(0, UnitNum, (int)frmSetup.ColorListDef.LA7invalid);
            }
            // The paths are stroked only after all are built, so any pulse labels that
            // DisplayBuildLATrace drew lie under the traces where they overlap.
            ggg.DrawPath(PenCh0, PathCh0);
            ggg.DrawPath(PenCh1, PathCh1);
            ggg.DrawPath(PenCh2, PathCh2);
            ggg.DrawPath(PenCh3, PathCh3);
            ggg.DrawPath(PenCh4, PathCh4);
            ggg.DrawPath(PenCh5, PathCh5);
            ggg.DrawPath(PenCh6, PathCh6);
            ggg.DrawPath(PenCh7, PathCh7);


            if (DrawCursors == true)
            {
                // Each cursor is a vertical line from Top to Top + Height at X = Left + (pos -
                // ScrollPos) * HorzZoom, truncated to int. Example: ScrollPos 100, HorzZoom 2.5
                // and TrigPosition 140 give X = Left + 100.
                SizeF howBigAreThey = new SizeF();
                // Build Trigger Time Cursor
                if ((HW.vars.TrigPosition >= 0) && (HW.vars.TrigPosition >= ScrollPos) && (HW.vars.TrigPosition < (ScrollPos + (Width / HorzZoom))))
                {
                    // The endpoints are stored in the first two entries of pointsCurTTime, a field
                    // of the form, so they remain there after the call.
                    pointsCurTTime[0].X = Left + (int)((HW.vars.TrigPosition - ScrollPos) * HorzZoom);
                    pointsCurTTime[0].Y = Top;
                    pointsCurTTime[1].X = pointsCurTTime[0].X;
                    pointsCurTTime[1].Y = Top + Height;
                    PathChA.AddLines(pointsCurTTime);
                    ggg.DrawPath(PenCurTime, PathChA);
                    // In timing mode a one-letter label is centred on the line, one FontText
                    // height above Disp.DataLAArea.Y.
                    if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING)
                    {
                        string TimingString = "T";
                        howBigAreThey = ggg.MeasureString(TimingString, Disp.FontText);
                        ggg.DrawString(TimingString, Disp.FontText, Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.Trig),
                                pointsCurTTime[0].X - (howBigAreThey.Width / 2f), (Disp.DataLAArea.Y - Disp.FontText.Height));
                    }
                }

                //Build Display A Time Cursor
                if (Disp.DispCurATime && (Disp.CurAPos >= Disp.ScrollPos) && (Disp.CurAPos < (Disp.ScrollPos + (Width / HorzZoom))))
                {
                    // Cursor A follows the same pattern and is shown only when DispCurATime is set
                    // and CurAPos is in view.
                    pointsCurATime[0].X = Left + (int)((Disp.CurAPos - ScrollPos) * HorzZoom);
                    pointsCurATime[0].Y = Top;
                    pointsCurATime[1].X = pointsCurATime[0].X;
                    pointsCurATime[1].Y = Top + Height;
                    PathChB.AddLines(pointsCurATime);
                    ggg.DrawPath(PenCurA, PathChB);
                    if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING)
                    {
                        string TimingString = "A";
                        howBigAreThey = ggg.MeasureString(TimingString, Disp.FontText);
                        ggg.DrawString(TimingString, Disp.FontText, Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.CurA),
                                pointsCurATime[0].X - (howBigAreThey.Width / 2f), (Disp.DataLAArea.Y - Disp.FontText.Height));
                    }
                }

                // Build Display B Time Cursor
                if (Disp.DispCurBTime && (Disp.CurBPos >= ScrollPos) && (Disp.CurBPos < (ScrollPos + (Width / HorzZoom))))
                {
                    // Cursor B is handled the same way, gated by DispCurBTime.
                    pointsCurBTime[0].X = Left + (int)((Disp.CurBPos - ScrollPos) * HorzZoom);
                    pointsCurBTime[0].Y = Top;
                    pointsCurBTime[1].X = pointsCurBTime[0].X;
                    pointsCurBTime[1].Y = Top + Height;
                    PathChC.AddLines(pointsCurBTime);
                    ggg.DrawPath(PenCurB, PathChC);
                    if (Disp.DisplayMode == (byte)DispModes.DISP_LA_TIMING)
                    {
                        string TimingString = "B";
                        howBigAreThey = ggg.MeasureString(TimingString, Disp.FontText);
                        ggg.DrawString(TimingString, Disp.FontText, Setup.GetBrush(0, UnitNum, (int)frmSetup.ColorListDef.CurB),
                                pointsCurBTime[0].X - (howBigAreThey.Width / 2f), (Disp.DataLAArea.Y - Disp.FontText.Height));
                    }
                }
            }
        }
        /// <summary>
        /// Appends one channel's step trace to Path, reading DataBuffer from ScrollPos for at most
        /// WidthDisp samples and stopping at BufferLen. Each level maps to Y = TraceVal *
        /// vertLogZoomFactor + LineHt * Chan + Top, which puts channel n in band n. Each change
        /// adds a vertical edge at X = Left + j * HorzZoom, and GraphicsPath joins consecutive
        /// lines, which draws the flat runs between edges. Disp.DispLAPulseWidth 1 also draws run
        /// lengths, and 2 or 3 draws a frequency per cycle, whenever the text fits between edges.
        /// </summary>
        public void DisplayBuildLATrace(byte Chan, Graphics ggg, byte[] DataBuffer, int ScrollPos, int BufferLen, int LineHt,
                                    int vertLogZoomFactor, int Left, int Top, double HorzZoom, int WidthDisp, GraphicsPath Path)
        {
            int YPos;
            int YPosNext;
            Point[] points = new Point[1];
            Point[] pointsNext = new Point[1];
            int NextX = 0;
            int LastX = 0;
            int Sample;
            int j;
            int TimePos = -1;
            int TimePosH = 0;
            int TimePosL = 0;
            double Freq;

            char Cycle = ' ';
            string Stg;
            SizeF howBigAreThey;
            howBigAreThey = new SizeF();
            // A scroll position at or past BufferLen adds nothing, leaving the path empty, so this
            // channel draws no trace.
            if (ScrollPos >= BufferLen)
                return;

            // Starts at the first visible sample's level with a zero-length line at Left, so the
            // first edge connects back to the left edge.
            YPos = TraceVal(DataBuffer[ScrollPos], Chan) * vertLogZoomFactor + (LineHt * Chan) + Top;
            points[0].X = LastX = Left;
            points[0].Y = YPos;
            pointsNext[0] = points[0];
            Path.AddLine(points[0], pointsNext[0]);
            for (Sample = ScrollPos, j = 0; (Sample < BufferLen) && (j < WidthDisp); Sample++, j++)
            {
                // TimePos counts samples since the last edge. It starts at -1 so the first sample
                // counts as 0, and it is reset to 0 at each edge. Example: edges at j 5 and 12
                // give 5 for the first run and 7 for the second.
                TimePos++;

                YPosNext = TraceVal(DataBuffer[Sample], Chan) * vertLogZoomFactor + (LineHt * Chan) + Top;
                if (YPosNext != YPos)
                {
                    // Adds a vertical edge at this sample's X, from the old level to the new one.
                    points[0].X = pointsNext[0].X = NextX = Left + (int)(j * HorzZoom);
                    points[0].Y = YPos;
                    pointsNext[0].Y = YPosNext;
                    Path.AddLine(points[0], pointsNext[0]);
                    points[0] = pointsNext[0];
                    YPos = YPosNext;

                    // Cycle tracks a pulse pair. In mode 2, a change to a nonzero TraceVal turns '
                    // ' into 'L', and a change to zero turns 'L' into 'H'. In mode 3, a change to
                    // zero turns ' ' into 'H', and a change to nonzero turns 'H' into 'L'. Edges
                    // at sample index 0 or 1 leave Cycle unchanged.
                    if (TraceVal(DataBuffer[Sample], Chan) == 0)
                    {
                        if (Disp.DispLAPulseWidth == 2)
                        {
                            if ((Cycle == 'L') && (Sample > 1)) Cycle = 'H';
                        }
                        else
                            if (Disp.DispLAPulseWidth == 3)
                        {
                            if ((Cycle == ' ') && (Sample > 1)) Cycle = 'H';
                        }
                    }
                    else
                    {
                        if (Disp.DispLAPulseWidth == 2)
                        {
                            if ((Cycle == ' ') && (Sample > 1)) Cycle = 'L';
                        }
                        else
                            if (Disp.DispLAPulseWidth == 3)
                        {
                            if ((Cycle == 'H') && (Sample > 1)) Cycle = 'L';
                        }
                    }

                    // The run that just ended is stored as TimePosH or TimePosL according to
                    // Cycle. In mode 2, TimePosL is the run before the change to nonzero, and
                    // TimePosH is the run before the change back to zero.
                    if ((Disp.DispLAPulseWidth == 2) || (Disp.DispLAPulseWidth == 3))
                    {
                        if (Cycle == 'H')
                        {
                            TimePosH = TimePos;
                        }
                        else
                        if (Cycle == 'L')
                        {
                            TimePosL = TimePos;
                        }
                    }

                    // Mode 1 labels each run between edges with its length, formatted by
                    // CalcTimeFromPosition in absolute mode as time or samples, once the path
                    // holds more than four points.
                    if ((Disp.DispLAPulseWidth == 1) && (Path.PointCount > 4))
                    {
                        Stg = CalcTimeFromPosition(TimePos, Disp.TimeOrSamples, true);

                        howBigAreThey = ggg.MeasureString(Stg, Disp.FontLAChanName);
                        // The label is centred between the previous and current edge, and is drawn
                        // only when that gap is wider than the text.
                        if ((NextX - LastX) > howBigAreThey.Width)
                        {
                            ggg.DrawString(Stg, Disp.FontLAChanName, Setup.GetBrush(0, 0, (byte)(Chan + (int)frmSetup.ColorListDef.LA0)),
                                LastX + ((NextX - LastX - howBigAreThey.Width) / 2f), (LineHt * Chan) + Top);
                        }
                    }
                    else
                    if (((Disp.DispLAPulseWidth == 2) && (Path.PointCount > 6) && (Cycle == 'H')) ||
                        ((Disp.DispLAPulseWidth == 3) && (Path.PointCount > 6) && (Cycle == 'L')))
                    {
                        // Mode 2 completes a cycle on 'H' and mode 3 on 'L'. When both run lengths
                        // are nonzero, their sum is the period in samples.
                        if ((TimePosL > 0) && (TimePosH > 0))
                        {
                            Stg = " ";
                            // Dividing by 1e9 treats sampleInterval as nanoseconds, giving the
                            // period in seconds. Example: runs of 30 and 20 samples at 20 give
                            // 1000 ns, so 1,000,000 Hz, shown as 1.000MHz.
                            Freq = (1.0 / ((double)(TimePosL + TimePosH) * (double)HW.vars.sampleInterval / 1000000000.0));
                            // Shows Hz below 1000, KHz below 1,000,000 and MHz below
                            // 1,000,000,000; at 1 GHz or more the text stays a single space.
                            if (Freq < 1000)
                            {
                                Stg = string.Format("{0:F3}", Freq) + "Hz";
                            }
                            else
                            {
                                if (Freq < 1000000)
                                {
                                    Stg = string.Format("{0:F3}", Freq / 1000) + "KHz";
                                }
                                else
                                if (Freq < 1000000000)
                                {
                                    Stg = string.Format("{0:F3}", Freq / 1000000) + "MHz";
                                }
                            }

                            howBigAreThey = ggg.MeasureString(Stg, Disp.FontLAChanName);
                            if ((NextX - LastX) > howBigAreThey.Width)
                            {
                                ggg.DrawString(Stg, Disp.FontLAChanName, Setup.GetBrush(0, 0, (byte)(Chan + (int)frmSetup.ColorListDef.LA0)),
                                    LastX + ((NextX - LastX - howBigAreThey.Width) / 2f), (LineHt * Chan) + Top);
                            }
                            // Clearing both lengths and Cycle starts the next pair. This happens
                            // whenever both lengths were nonzero, whether or not the text fit.
                            TimePosH = TimePosL = 0;
                            Cycle = ' ';
                        }
                    }
                    // The current edge becomes the left end for the next label.
                    LastX = NextX;
                    TimePos = 0;
                }
            }
            // Sample equals BufferLen when the data ran out; stepping back one keeps the last read
            // inside the buffer.
            if (Sample >= BufferLen)
                Sample--;

            // A final line at X = Left + j * HorzZoom carries the last level to the end of the
            // drawn samples.
            YPosNext = TraceVal(DataBuffer[Sample], Chan) * vertLogZoomFactor + (LineHt * Chan) + Top;
            pointsNext[0].X = points[0].X = Left + (int)(j * HorzZoom);
            points[0].Y = YPos;
            pointsNext[0].Y = YPosNext;
            Path.AddLine(points[0], pointsNext[0]);

            return;
        }

        /// <summary>
        /// Brings the rate, offset and V/div knobs in line with the current settings, shows the
        /// summed trigger count and requests a repaint. It then refreshes the state list, SPI and
        /// I2C dialogs, but only those whose toolbar button is checked and whose instance exists.
        /// </summary>
        public void RefreshScreen()
        {
            SetupKnobRate();

            SetupKnobOffset(HW.vars.DSOD[ActiveMSO].ActiveCh);

            SetupKnobVDiv();

            // Sums the trigger counts of all TotalMSO units into a UInt16, which wraps past 65535
            // in an unchecked context.
            UInt16 total_trig = 0;
            for (UInt16 i = 0; i < HW.vars.TotalMSO; i++)
                total_trig += HW.vars.DSOD[i].TriggerCnt;
            TrgCntLabel(Convert.ToString(total_trig));

            // Invalidate queues a repaint of the form rather than drawing immediately.
            Invalidate();

            if (btnStatelist.Checked && StatelistDlg != null)
                StatelistDlg.RefreshScreen();

            if (btnSPI.Checked && SPIDlg != null)
                SPIDlg.RefreshScreen();

            if (btnI2C.Checked && I2CDlg != null)
                I2CDlg.RefreshScreen();
        }
    }
}
