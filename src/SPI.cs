/*
 * Decodes the captured logic samples of the active instrument as SPI traffic and shows the result
 * as a scrolling list of bytes in a window tied to the main form. SPITranslate walks the sample
 * array, rebuilds MOSI and MISO bytes while chip select is low, and writes one flag-and-value
 * entry per sample into two decoded arrays, storing the first and last byte starts in the shared
 * frmDSO.Disp settings. The screen, paint events and printed pages are all drawn by the main
 * form's DisplaySPI, starting from Disp.SPIScrollPos. The mouse handlers turn a y position into
 * the sample address of a listed byte, so cursors A and B and the trigger can be placed or
 * dragged, and the scroll bar snaps to byte starts. Changing the bit order runs the decoder again
 * before redrawing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;


namespace MSO1800
{
    public partial class SPI : Form
    {
        public frmDSO frm1;  //reference to the main form so that it is easy to update the main screen from this class
        /// <summary>
        /// Which marker a mouse drag moves: 0 none, 1 cursor A, 2 cursor B, 3 trigger position, as
        /// returned by IsMouseOnCursor.
        /// </summary>
        public byte CurSelected;
        /// <summary>
        /// Set only when the left button went down on a marker, so SPI_MouseMove drags instead of
        /// just changing the pointer shape; SPI_MouseUp clears it.
        /// </summary>
        public Boolean ButtonDown;
        public SPI()
        {
            ButtonDown = false;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //enable double buffering of controls
            InitializeComponent();
        }

        /// <summary>
        /// Flags kept above the low byte of each decoded entry: 0x100 marks the sample where a
        /// complete 8-bit byte starts (the low byte then holds its value), 0x200 marks a sample
        /// with chip select low, and 0x400 marks a sampled data bit that was 1.
        /// </summary>
        ushort MaskValid8Bit = 0x100;
        ushort MaskValidSpi = 0x200;
        ushort MaskDataBit = 0x400;


        private void SPI_Load(object sender, EventArgs e)
        {
            vScrollBar1.Minimum = 0;
            // Matches the 1024 entries of the decoded arrays, so a scroll value can be used
            // directly as a sample address.
            vScrollBar1.Maximum = 1024;
        }

        public void RefreshScreen()
        {
            // Keeps the two menu checks in line with the shared bit-order setting, which may have
            // been changed elsewhere.
            if (frmDSO.Disp.SPIBitOrderLSBMSB)
            {
                lSBMSBToolStripMenuItem.Checked = true;
                mSBLSBToolStripMenuItem.Checked = false;
            }
            else
            {
                lSBMSBToolStripMenuItem.Checked = false;
                mSBLSBToolStripMenuItem.Checked = true;
            }
            int pTop = toolStrip1.Bottom;
            try
            {
                // Draws straight onto the window instead of invalidating it, so the list updates
                // at once when the main form or the scroll bar calls this; the list starts just
                // below the tool strip.
                System.Drawing.Graphics grfx = this.CreateGraphics();
                frm1.DisplaySPI(grfx, 0, pTop, this.Width, this.Height, frmDSO.Disp.SPIScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, true, frmDSO.ActiveMSO);
            }
            catch { pTop = 2; }
        }

        private void SPI_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unchecks the main form's SPI button so it shows that this window is no longer open.
            frm1.btnSPI.Checked = false;
        }

        private void SPI_Paint(object sender, PaintEventArgs e)
        {
            //This is a paint event
            int pTop = toolStrip1.Bottom;
            Graphics grfx = e.Graphics;
            // Same drawing call as RefreshScreen, but it uses the Graphics supplied with the paint
            // event.
            frm1.DisplaySPI(grfx, 0, pTop, this.Width, this.Height, frmDSO.Disp.SPIScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, true, frmDSO.ActiveMSO);
        }

        /// <summary>
        /// Fills both decoded arrays from LogicData, where bit 0x01 is chip select, 0x02 clock,
        /// 0x04 MISO and 0x08 MOSI, and always returns 1. Entries where no byte starts get only
        /// flag bits, so the value in the low byte appears only at the sample where a byte begins.
        /// </summary>
        public byte SPITranslate(byte[] LogicData, ref ushort[] SPIDecodedSOData, ref ushort[] SPIDecodedSIData)
        {
            byte sts = 1;
            int Idx, ByteCount, j, k;
            int FirstByte = 0;
            byte BitCount;
            // Both reset to 0 before the scan; if no complete byte is found they stay 0.
            frmDSO.Disp.SPIFirstCommand = frmDSO.Disp.SPILastCommand = 0;
            byte CLK = 0x02;
            byte CS = 0x01;
            byte MOSI = 0x08;
            byte MISO = 0x04;

            BitCount = 0;
            ushort MOSIByte = 0;
            ushort MISOByte = 0;
            ushort BitMask = 0x01;

            Boolean FirstCommandFound = false;
            for (Idx = 0; Idx < 1024; Idx++)
            {
                // Clears all 1024 entries so flags from an earlier decode never survive.
                SPIDecodedSIData[Idx] = SPIDecodedSOData[Idx] = 0;
            }
            byte BitMaskPointer = 0x01;
            // Stops at 1023 because each step compares sample Idx with sample Idx + 1.
            for (Idx = 0; Idx < 1023; )
            {
                //Setup bit mask depending on user selected bit order
                if (frmDSO.Disp.SPIBitOrderLSBMSB)
                {
                    // LSB first gives 0x80 >> (7 - BitCount) = 1 << BitCount, so bit 0 gets 0x01
                    // and bit 3 gets 0x08; MSB first gives 0x80 >> BitCount, so bit 0 gets 0x80.
                    BitMaskPointer = (byte)(0x80 >> (int)(7 - BitCount));
                }
                else
                {
                    BitMaskPointer = (byte)(0x01 << (int)(7 - BitCount));
                }
                // Chip select falls on the next sample while the clock is still high: that high
                // clock phase is skipped, so it is not taken as a clock edge.
                if (((LogicData[Idx] & CS) == CS) &&
                    ((LogicData[Idx + 1] & CS) == 0x00) &&
                    ((LogicData[Idx] & CLK) == CLK))
                {
                    //CS goes low while the clock is high, skip until the clock is low
                    if ((LogicData[Idx] & CLK) == CLK)
                    {
                        for (; ((LogicData[Idx] & CLK) == CLK) && (Idx < 1023); Idx++) ;
                    }
                }
                else if ((LogicData[Idx] & CS) == 0x00)
                {
                    if (frmDSO.Disp.SPIStoreBits)
                    {
                        SPIDecodedSOData[Idx] = SPIDecodedSIData[Idx] = MaskValidSpi;
                    }
                    // j and k both point to the sample before the step, so the data lines are read
                    // just before the clock edge.
                    k = Idx;
                    if (BitCount == 0)
                    {
                        // A byte's start address is the sample where its first bit was read; the
                        // decoded value is later stored at that address.
                        FirstByte = Idx;
                    }
                    j = Idx;
                    Idx++;
                    // A clock edge is found when the clock bit differs between two neighbouring
                    // samples.
                    if (((LogicData[Idx] & CLK) != (LogicData[Idx - 1] & CLK)) && (Idx < 1024))
                    {
                        // Trigger SPI modes 0 and 3 read data on a rising edge (clock now high).
                        // Example: sample n has chip select low, clock low and MOSI high, and
                        // sample n+1 has the clock high; with LSB first MOSIByte gains 0x01, SO[n]
                        // gets 0x400 and BitCount becomes 1.
                        if (((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigSPIMode == 0) || (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigSPIMode == 3)) && ((LogicData[Idx] & CLK) == CLK))
                        {
                            if ((LogicData[j] & MOSI) == MOSI)
                            {
                                MOSIByte += BitMaskPointer;
                                SPIDecodedSOData[j] |= MaskDataBit;
                            }
                            if ((LogicData[k] & MISO) == MISO)
                            {
                                MISOByte += BitMaskPointer;
                                SPIDecodedSIData[k] |= MaskDataBit;
                            }
                            BitCount++;
                        }
                        // Modes 1 and 2 read data on a falling edge instead (clock now low).
                        if ((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigSPIMode == 1) || (frm1.HW.vars.DSOD[frmDSO.ActiveMSO].TrigSPIMode == 2))
                        {
                            if ((LogicData[Idx] & CLK) == 0)
                            {
                                if ((LogicData[j] & MOSI) == MOSI)
                                {
                                    MOSIByte += BitMaskPointer;
                                    SPIDecodedSOData[j] |= MaskDataBit;
                                }
                                if ((LogicData[k] & MISO) == MISO)
                                {
                                    MISOByte += BitMaskPointer;
                                    SPIDecodedSIData[k] |= MaskDataBit;
                                }
                                BitCount++;
                            }
                        }
                    }
                    // After eight bits, the byte start gets flag 0x100 plus the byte value. The
                    // low 8 bits there are still zero, so the addition only sets the value, at
                    // most 0xFF.
                    if (BitCount == 8)
                    {
                        if (!FirstCommandFound)
                        {
                            FirstCommandFound = true;
                            // The first complete byte is stored as the first command; each later
                            // one replaces the last command, so the last command ends as the start
                            // of the final byte.
                            frmDSO.Disp.SPIFirstCommand = FirstByte;
                        }
                        else
                        {
                            frmDSO.Disp.SPILastCommand = FirstByte;
                        }
                        SPIDecodedSOData[FirstByte] |= MaskValid8Bit;
                        SPIDecodedSIData[FirstByte] |= MaskValid8Bit;
                        SPIDecodedSOData[FirstByte] += MOSIByte;
                        SPIDecodedSIData[FirstByte] += MISOByte;
                        BitCount = 0;
                        MOSIByte = MISOByte = 0;
                    }
                }
                else
                {
                    //CS is high, skip until it's low
                    BitCount = 0;
                    // The bit counter and partial byte values restart when CS is high.
                    MOSIByte = MISOByte = 0;
                    // Samples with chip select high get no flags, which also removes any 0x200
                    // mark.
                    SPIDecodedSIData[Idx] = SPIDecodedSOData[Idx] = 0;
                    Idx++;
                }
            }
            //ensure that the first command is always less than the last command
            if (frmDSO.Disp.SPIFirstCommand > frmDSO.Disp.SPILastCommand)
            {
                // With only one byte found, the last command would still be 0; raising it to the
                // first command gives a valid range.
                frmDSO.Disp.SPILastCommand = frmDSO.Disp.SPIFirstCommand;
            }
            //ensure that the scroll position is not greater than the last command
            if(frmDSO.Disp.SPIScrollPos > frmDSO.Disp.SPILastCommand)
            {
                frmDSO.Disp.SPIScrollPos = frmDSO.Disp.SPILastCommand;
                // Keeps the SPI window's scroll bar on the clamped position when that window
                // exists.
                if (frmDSO.SPIDlg != null)
                {
                    frmDSO.SPIDlg.vScrollBar1.Value = frmDSO.Disp.SPIScrollPos;
                }
            }
            return sts;
        }

        public byte FileLoadSPI(String selFile, String ext, char load_mode)
        {
            byte sts = 0;
            return sts;
        }

        public byte FileSaveSPI(String selFile, String ext)
        {
            byte sts = 0;
            return sts;
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // Prints the decoded list one page at a time through Doc_PrintPage. The shared scroll
            // position is used as the print cursor, so it is saved first and put back after
            // printing.
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(Doc_PrintPage);
            PrintDialog prntdlg = new PrintDialog();
            prntdlg.Document = pd;
            prntdlg.PrintToFile = false;
            int ScrnScrollTemp = frmDSO.Disp.SPIScrollPos;
            switch (frmDSO.Disp.PrintRange)
            {
                // Range 4 prints between cursors A and B, whichever comes first; any other setting
                // prints from the first decoded byte up to address 1000.
                case 4:
                    //AB cursors
                    if (frmDSO.Disp.CurAPos <= frmDSO.Disp.CurBPos)
                    {
                        frmDSO.Disp.SPIScrollPos = frmDSO.Disp.PrintStartAddr = frmDSO.Disp.CurAPos;
                        frmDSO.Disp.PrintEndAddr = frmDSO.Disp.CurBPos;
                    }
                    else
                    {
                        frmDSO.Disp.SPIScrollPos = frmDSO.Disp.PrintStartAddr = frmDSO.Disp.CurBPos;
                        frmDSO.Disp.PrintEndAddr = frmDSO.Disp.CurAPos;
                    }
                    break;
                default:
                    //Trigger to end of record
                    frmDSO.Disp.SPIScrollPos = frmDSO.Disp.PrintStartAddr = frmDSO.Disp.SPIFirstCommand;
                    frmDSO.Disp.PrintEndAddr = 1000;
                    break;

            }
            // Clamps the range to the decoded bytes, so pages never start before the first command
            // or run past the last one.
            if (frmDSO.Disp.SPIFirstCommand > frmDSO.Disp.PrintStartAddr)
            {
                frmDSO.Disp.SPIScrollPos = frmDSO.Disp.PrintStartAddr = frmDSO.Disp.SPIFirstCommand;
            }
            if (frmDSO.Disp.SPILastCommand < frmDSO.Disp.PrintEndAddr)
            {
                frmDSO.Disp.PrintEndAddr = frmDSO.Disp.SPILastCommand;
            }
            // Disp.ScreenDisplay is false while pages are drawn and set back to true after
            // printing, whether or not the dialog was confirmed.
            frmDSO.Disp.ScreenDisplay = false;
            frmDSO.Disp.PrintPageCount = 0;
            if (prntdlg.ShowDialog() == DialogResult.OK)
            {
                pd.Print();
            }
            // Puts back the scroll position saved before printing and redraws the main form.
            frmDSO.Disp.SPIScrollPos = ScrnScrollTemp;
            frmDSO.Disp.ScreenDisplay = true;
            frm1.RefreshScreen();
        }

        /// <summary>
        /// Draws from SPIScrollPos, which the print button set to the start of the print range,
        /// and moves it on to the next page's first entry until PrintEndAddr is passed.
        /// </summary>
        private void Doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics grfx = e.Graphics;
            int LineHeight = frmDSO.Disp.FontText.Height;
            int LinesPerPage = e.MarginBounds.Height / LineHeight;
            frmDSO.Disp.SPIScrollPos = frm1.DisplaySPI(grfx, e.MarginBounds.Top, e.MarginBounds.Left, e.MarginBounds.Width, e.MarginBounds.Height, frmDSO.Disp.SPIScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, true, frmDSO.ActiveMSO);
            e.HasMorePages = frmDSO.Disp.SPIScrollPos <= frmDSO.Disp.PrintEndAddr;
        }

        private void btnScreenCapture_Click(object sender, EventArgs e)
        {

            // Example: a Width of 306 with a client width of 290 gives border 8; a Height of 310
            // with a client height of 271 gives titlebar 310 - 271 - 16 = 23.
            int border = (Width - ClientSize.Width) / 2; // the border on the left and right sides
            int titlebar = Height - ClientSize.Height - 2 * border; // the title bar

            // The copied area leaves out the side borders, the scroll bar, the title bar and the
            // tool strip, so only the drawn list is captured.
            Rectangle r = new Rectangle(0, 0, Width - border * 2 - vScrollBar1.Width,
                Height - titlebar - toolStrip1.Height - border * 2);

            // Capture the image.
            Bitmap captured_image = new Bitmap(Width - border * 2 - vScrollBar1.Width,
                Height - titlebar - toolStrip1.Height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(captured_image);
            g.CopyFromScreen(Location.X + r.X + border, Location.Y + r.Y + titlebar + toolStrip1.Height + border, 0, 0, r.Size);

            saveFileDialog1.InitialDirectory = "";
            saveFileDialog1.Title = "Save screen image";
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "JPG File(*.JPG)|*.JPG|PNG File(*.PNG)|*.PNG|TIFF File(*.TIF)|*.TIF|GIF File(*.GIF)|*.GIF";
            // Filter indexes 1 to 4 mean JPG, PNG, TIFF and GIF. The last choice is stored back in
            // Disp.ScreenShotFileType so it is offered next time.
            saveFileDialog1.FilterIndex = frmDSO.Disp.ScreenShotFileType;

            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                frmDSO.Disp.ScreenShotFileType = saveFileDialog1.FilterIndex;
                if (saveFileDialog1.FilterIndex == 1) { captured_image.Save(saveFileDialog1.FileName, ImageFormat.Jpeg); }
                if (saveFileDialog1.FilterIndex == 2) { captured_image.Save(saveFileDialog1.FileName, ImageFormat.Png); }
                if (saveFileDialog1.FilterIndex == 3) { captured_image.Save(saveFileDialog1.FileName, ImageFormat.Tiff); }
                if (saveFileDialog1.FilterIndex == 4) { captured_image.Save(saveFileDialog1.FileName, ImageFormat.Gif); }
            }
        }

        private void SPI_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on the tool strip or on the first text line below it are ignored.
            if ((e.Button == MouseButtons.Left) && (e.Y > (toolStrip1.Height + frmDSO.Disp.FontLA.Height)))
            {
                int MouseAddr;
                int MouseYpos = e.Y;            //mouse y position
                MouseAddr = CalcAddrFromPoint(MouseYpos);
                // Holding A, B or T while clicking places cursor A, cursor B or the trigger at the
                // clicked byte, checked in that order when more than one key is held.
                Boolean KeyStateTrigger = frm1.GetKeyStateTds(Keys.T);
                Boolean KeyStateCursorA = frm1.GetKeyStateTds(Keys.A);
                Boolean KeyStateCursorB = frm1.GetKeyStateTds(Keys.B);
                if (KeyStateCursorA)
                {
                    frmDSO.Disp.CurAPos = MouseAddr;
                    frm1.RefreshScreen();
                }
                else if (KeyStateCursorB)
                {
                    frmDSO.Disp.CurBPos = MouseAddr;
                    frm1.RefreshScreen();
                }
                else if (KeyStateTrigger)
                {
                    frm1.HW.vars.TrigPosition = MouseAddr;
                    // Moving the trigger makes the hardware settings stale, so it is marked for
                    // reconfiguration and the captured data is marked invalid.
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].HardwareNeedsConfiguringMSO = true;
                    frm1.HW.vars.DSOD[frmDSO.ActiveMSO].DataValid = false;
                    frm1.RefreshScreen();
                }
                else
                {
                    // With no key held, a click on a marker's line starts a drag of that marker.
                    CurSelected = IsMouseOnCursor(e.X, e.Y);
                    if (CurSelected != 0)
                    {
                        ButtonDown = true;
                        this.Cursor = Cursors.SizeNS;
                    }
                    else
                    {
                        this.Cursor = Cursors.Arrow;
                    }

                }
            }
        }

        private void SPI_MouseMove(object sender, MouseEventArgs e)
        {
            int LineHeight = frmDSO.Disp.FontLA.Height;
            int MouseYpos = e.Y;            //mouse y position
            int MouseAddr;
            if (ButtonDown)
            {
                if (CurSelected != 0)
                {
                    MouseAddr = CalcAddrFromPoint(MouseYpos);
                    // A drag position is applied only when the pointer is over a listed byte below
                    // address 1000; CalcAddrFromPoint returns -1 when it is not.
                    if ((MouseAddr >= 0) && (MouseAddr < 1000))
                    {
                        if (CurSelected == 1)
                        {
                            frmDSO.Disp.CurAPos = MouseAddr;
                        }
                        else if (CurSelected == 2)
                        {
                            frmDSO.Disp.CurBPos = MouseAddr;
                        }
                        else if (CurSelected == 3)
                        {
                            frm1.HW.vars.TrigPosition = MouseAddr;
                        }
                    }
                }
                //Cursor Dragged
                frm1.RefreshScreen();

            }
            else
            {
                // Without a drag, the pointer shape only shows whether it is over a marker's line.
                this.Cursor = IsMouseOnCursor(e.X, e.Y) != 0 ? Cursors.SizeNS : Cursors.Arrow;
            }
        }



        /// <summary>
        /// Converts a window y coordinate to the start address of the byte listed on that line, or
        /// -1.
        /// </summary>
        private int CalcAddrFromPoint(int yy)
        {
            int LineHeight = frmDSO.Disp.FontLA.Height;
            yy -= toolStrip1.Bottom + LineHeight;
            if (yy > 0)
            {
                int MouseLineNumber;
                if ((yy % LineHeight) > 0)
                {
                    MouseLineNumber = (yy / LineHeight) + 1;
                }
                else
                {
                    MouseLineNumber = yy / LineHeight;
                }
                int CalcAddr = frmDSO.Disp.SPIScrollPos;
                while ((MouseLineNumber > 0) && (CalcAddr < 1000))
                {
                    if ((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData[CalcAddr] & MaskValid8Bit) == MaskValid8Bit)
                    {
                        MouseLineNumber--;
                    }
                    CalcAddr++;
                }
                if (MouseLineNumber == 0)
                {
                    if (CalcAddr > 0)
                    {
                        CalcAddr--;
                    }
                    return CalcAddr;
                }
                else
                {
                    // Returned when the line is below the last byte listed before address 1000.
                    return (-1); //no match found
                }
            }
            return (-1); //no match found
        }



        /// <summary>
        /// Only the y position is used. Cursor A wins over cursor B, and cursor B over the trigger,
        /// when they share an address.
        /// </summary>
        private byte IsMouseOnCursor(int xx, int yy)
        {
            byte CurFound;
            int Address = CalcAddrFromPoint(yy);
            if(Address >=0)
            {
                if(Address == frmDSO.Disp.CurAPos)
                {
                    CurFound = 1;
                }
                else if(Address == frmDSO.Disp.CurBPos)
                {
                    CurFound = 2;
                }
                else if(Address == frm1.HW.vars.TrigPosition)
                {
                    CurFound = 3;
                }
                else
                {
                    CurFound = 0;
                }
            }
            else
            {
                CurFound = 0;
            }
            return(CurFound);
        }


        private void SPI_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any drag, so later moves only change the pointer shape.
            CurSelected = 0;
            this.Cursor = Cursors.Arrow;
            ButtonDown = false;
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int NewPos = e.NewValue;
            // The list's position is the old one; Mono leaves e.OldValue at -1.
            if (frmDSO.Disp.SPIScrollPos < e.NewValue)
            {
                // Moving forward, the new position moves on to the next byte start (example:
                // scroll position 100, drag to 105, next byte at 117 gives 117); moving back, it
                // goes to the previous one.
                while ((((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData[NewPos]) & MaskValid8Bit) != MaskValid8Bit) && (NewPos < 1000))
                {
                    NewPos++;
                }
            }
            else if (frmDSO.Disp.SPIScrollPos > e.NewValue)
            {
                while ((((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData[NewPos]) & MaskValid8Bit) != MaskValid8Bit) && (NewPos > 0))
                {
                    NewPos--;
                }
            }
            // If no byte start was found, SPIScrollPos keeps its old value.
            if (((frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData[NewPos]) & MaskValid8Bit) == MaskValid8Bit)
            {
                vScrollBar1.Value = e.NewValue = frmDSO.Disp.SPIScrollPos = NewPos;
            }
            RefreshScreen();
        }

        private void lSBMSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Byte values depend on the bit order, so the capture is decoded again before
            // redrawing; LSB..MSB reads the first bit as bit 0.
            frmDSO.Disp.SPIBitOrderLSBMSB = true;
            SPITranslate(frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, ref frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSOData, ref frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData);
            lSBMSBToolStripMenuItem.Checked = true;
            mSBLSBToolStripMenuItem.Checked = false;
            RefreshScreen();
        }

        private void mSBLSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the LSB..MSB handler, but the first bit read becomes bit 7.
            frmDSO.Disp.SPIBitOrderLSBMSB = false;
            SPITranslate(frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, ref frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSOData, ref frm1.HW.vars.DSOD[frmDSO.ActiveMSO].SPIDecodedSIData);
            lSBMSBToolStripMenuItem.Checked = false;
            mSBLSBToolStripMenuItem.Checked = true;
            RefreshScreen();
        }
    }
}
