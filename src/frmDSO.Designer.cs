using System;

namespace MSO1800
{
    public partial class frmDSO
    {
        private void button1_Click(object sender, EventArgs e)
        {
            int Note1 = 1000;
            int Note0 = 600;
            int NoteLo = 100;
            int NoteHi = 400;
            int Duration = 50;
            int[] Notes = new int[21];
            int i, j, k, l, m;

            // voltage level to pitch
            k = 0;
            for (m = 0; m < 20; m++)
            {
                i = j = 0;
                for (l = 0; l < 50; l++)
                {
                    if (HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0][k + l] > 0)
                        i++;
                    else
                        j++;
                }
                if (i == 50)
                    Notes[m] = Note1;
                else if (j == 50)
                    Notes[m] = NoteLo;
                else if (i > j)
                    Notes[m] = Note0;
                else
                    Notes[m] = NoteHi;
                k += 50;
            }

            // condense notes
            int k2, OldNote;
            OldNote = Notes[0];
            int[] Dura = new int[20];
            int[] Pitch = new int[20];
            k2 = 0;
            Dura[k2] = Duration;
            Pitch[k2] = Notes[k2];
            for (m = 1; m < 20; m++)
            {
                if (Notes[m] == OldNote)
                    Dura[k2] += Duration;
                else
                {
                    OldNote = Notes[m];
                    k2++;
                    Dura[k2] = Duration;
                    Pitch[k2] = Notes[m];
                }
            }

            // make sound
            for (m = 0; m <= k2; m++)
                Console.Beep(Pitch[m], Dura[m]);

        }

        private void button3_Click(object sender, EventArgs e)
        {
            int i, j, duration = 1;
            double MaxVolts = 8 * HW.vars.DSOD[ActiveMSO].vDiv[HW.vars.DSOD[ActiveMSO].ActiveCh] / 1024;
            double Range = HW.vars.DSOD[ActiveMSO].vDiv[HW.vars.DSOD[ActiveMSO].ActiveCh];
            int Offset = 200;
            int Scale = (2200 - Offset) / 1000;

            i = 0;
            do
            {
                j = (int)((HW.vars.DSOD[ActiveMSO].AnalogVoltageData[HW.vars.DSOD[ActiveMSO].ActiveCh][i] + 5 * Range) / MaxVolts);
                if (j >= 0)
                    Console.Beep(Offset + j * Scale, duration);
                i++;
            } while (i != 1000);

        }

        /// <summary>
        /// Capture screenshot on to memory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnScreenCapture_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1020");

            System.Drawing.Rectangle SourceRect = System.Drawing.Rectangle.FromLTRB(Disp.DataArea.Left, Disp.DataArea.Top, Disp.DataArea.Right, Disp.DataArea.Bottom);
            int WindowBorder = (this.Width - this.ClientSize.Width) / 2;
            int WindowTitleH = this.Height - this.ClientSize.Height - (2 * WindowBorder);
            System.Drawing.Bitmap Memory = new System.Drawing.Bitmap(Disp.DataArea.Right - Disp.DataArea.Left, Disp.DataArea.Bottom - Disp.DataArea.Top,
                                                                     System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            System.Drawing.Graphics GraphicsRef = System.Drawing.Graphics.FromImage(Memory);

            GraphicsRef.CopyFromScreen(this.Location.X + WindowBorder + SourceRect.X,
                                       this.Location.Y + WindowTitleH + SourceRect.Y,
                                       0, 0, SourceRect.Size);

            // call the "Save" dialog box
            saveFileDialog1.InitialDirectory = "";
            saveFileDialog1.Title = "Save screen image";
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "JPG File(*.JPG)|*.JPG|PNG File(*.PNG)|*.PNG|TIFF File(*.TIF)|*.TIF|GIF File(*.GIF)|*.GIF";
            saveFileDialog1.FilterIndex = Disp.ScreenShotFileType;

            if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                Disp.ScreenShotFileType = saveFileDialog1.FilterIndex;
                if (saveFileDialog1.FilterIndex == 1)
                    Memory.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                else if (saveFileDialog1.FilterIndex == 2)
                    Memory.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                else if (saveFileDialog1.FilterIndex == 3)
                    Memory.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
                else if (saveFileDialog1.FilterIndex == 4)
                    Memory.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Gif);
            }
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1021");

            int DSONo, Point;
            for (DSONo = 0; DSONo < 8; DSONo++)
            {
                for (Point = 0; Point < 1024; Point++)
                {
                    HW.vars.DSOD[DSONo].AnalogData[0][Point] = 512;
                    HW.vars.DSOD[DSONo].AnalogData[1][Point] = 512;
                    HW.vars.DSOD[DSONo].AnalogVoltageData[0][Point] = 0;
                    HW.vars.DSOD[DSONo].AnalogVoltageData[1][Point] = 0;
                    HW.vars.DSOD[DSONo].LogicData[Point] = 0;
                    HW.vars.DSOD[DSONo].FFTDataRe[0][Point] = 0;
                    HW.vars.DSOD[DSONo].FFTDataRe[1][Point] = 0;
                    HW.vars.DSOD[DSONo].SPIDecodedSOData[Point] =
                    HW.vars.DSOD[DSONo].SPIDecodedSIData[Point] =
                    HW.vars.DSOD[DSONo].I2CDecodedData[Point] = 0;
                }
            }
            Disp.SPIFirstCommand = Disp.SPILastCommand = Disp.SPIScrollPos = Disp.I2CScrollPos =
            Disp.I2CFirstCommand = Disp.I2CLastCommand = 0;
            RefreshScreen();
        }

        private void btnAutoSetup_Click(object sender, EventArgs e)
        {
            // edge trigger only for now
            helpProvider1.SetHelpKeyword(tbTrigWord, "1023");
            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                System.Windows.Forms.MessageBox.Show("Auto trigger setup only operates with Oscilloscope rising/falling edge triggering");
                return;
            }

            HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(0, HW.vars.DSOD[ActiveMSO].ActiveCh);
            knobRate.Value = 13;
            KnobControl.KnobControl knobVoltage = GetVDivKnob(HW.vars.DSOD[ActiveMSO].ActiveCh);
            knobVoltage.Value = knobVoltage.Maximum;

            // trigger level
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
                SetKnobTriggerLevelPosition(HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan]);
            }

            btnTimingMSO.PerformClick();

            AutoSetupMode = true;
            btnAuto.PerformClick();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            if (HW.vars.GoStat == 0)
                GoCap.PerformClick();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            System.Drawing.Printing.PrintDocument Doc = new System.Drawing.Printing.PrintDocument();
            Doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(Doc_PrintPage);
            System.Windows.Forms.PrintDialog PrintDlg = new System.Windows.Forms.PrintDialog();

            helpProvider1.SetHelpKeyword(tbTrigWord, "1024");

            PrintDlg.Document = Doc;
            PrintDlg.PrintToFile = false;
            PrintDlg.UseEXDialog = true;

            int OldScrollPos = Disp.ScrollPos;
            int OldScrollPos2 = 0;
            int OldScrollPos3 = 1000;

            switch (Disp.PrintRange)
            {
                case 3:
                    Disp.ScrollPos = 0; // print current display only
                    break;
                case 4:
                    if (Disp.CurAPos <= Disp.CurBPos)
                    {
                        OldScrollPos2 = Disp.CurAPos;
                        OldScrollPos3 = Disp.CurBPos;
                    }
                    else
                    {
                        OldScrollPos2 = Disp.CurBPos;
                        OldScrollPos3 = Disp.CurAPos;
                    }
                    Disp.ScrollPos = OldScrollPos2;
                    break;
            }

            int DataWidth = Disp.DataArea.Right - Disp.DataArea.Left - (Disp.MarginLeft + Disp.MarginRight);
            Disp.PrintNumPages = 1;     // number of pages of the printout
            Disp.PrintPointsPerPage = OldScrollPos3 - OldScrollPos2;    // number of points per page
            int TmpN = Disp.PrintPointsPerPage;

            if (Disp.DisplayMode == (byte)DispModes.DISP_FFT)
                TmpN /= 2;
            switch (Disp.HorzZoomStyle)
            {
                case 0:   // continuous time display with no divisions
                    Disp.PrintNumPages = 1;
                    Disp.PrintPointsPerPage = TmpN;
                    break;
                case 1:   // continuous time display
                    Disp.PrintNumPages = TmpN / DataWidth;
                    if (Disp.PrintNumPages * DataWidth < TmpN)
                        Disp.PrintNumPages++;
                    Disp.PrintPointsPerPage = DataWidth;
                    break;
                case 2:     // 2 divisions per page
                    Disp.PrintNumPages = (TmpN / DataWidth) / 2;
                    if (Disp.PrintNumPages * DataWidth < TmpN)
                        Disp.PrintNumPages++;
                    Disp.PrintPointsPerPage = DataWidth;
                    break;
                case 3:     // 5 divisions per page
                    Disp.PrintNumPages = (TmpN / DataWidth) / 5;
                    if (Disp.PrintNumPages * DataWidth < TmpN)
                        Disp.PrintNumPages++;
                    Disp.PrintPointsPerPage = DataWidth;
                    break;
                case 4:
                    Disp.PrintNumPages = (TmpN / DataWidth) / 10;
                    if (Disp.PrintNumPages * DataWidth < TmpN)
                        Disp.PrintNumPages++;
                    Disp.PrintPointsPerPage = DataWidth;
                    break;
            }

            Disp.ScreenDisplay = false;     // prevent screen updating during printing
            Disp.PrintPageCount = 0;
            if (PrintDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                Doc.Print();
            Disp.ScrollPos = OldScrollPos;
            Disp.ScreenDisplay = true;
        }

        private void Doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            string Text;
            int x = 0,
                y = e.MarginBounds.Top,
                LineW = Disp.FontText.Height;
            int i;

            double s1 = e.MarginBounds.Height / (Disp.DataArea.Top + Disp.DivHeight * 8.0);
            double s2 = (e.PageBounds.Width - e.MarginBounds.X) / (Disp.DataArea.Left + Disp.DivWidth * 10.0);
            if (s2 < s1)
                e.Graphics.PageScale = (float)s2;
            else
                e.Graphics.PageScale = (float)s1;

            System.Drawing.Brush b = Setup.GetBrush(0, ActiveMSO, 0);

            // print date/time
            System.DateTime Moment = System.DateTime.Now;
            Text = Moment.Date.ToString("d");
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            Text = Moment.Hour.ToString() + ":" + Moment.Minute.ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;

            // print actual capture timing
            Text = "Time/Div=" + (HW.vars.sampleInterval / HW.vars.RisFactor * HW.vars.NumDataPointsPerDivision).ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            Text = "Trig(ns)=" + (HW.vars.sampleInterval / HW.vars.RisFactor * HW.vars.TrigPosition).ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;

            Text = "TriggerSource";
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 0) // DSO trigger
            {
                if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 0) // edge rising/falling
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1) // analog 2-channel
                        Text = "DSO(A1)(" + HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan].ToString() + "mv)";
                    else
                        Text = "DSO(" + HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan].ToString() + "mv)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;

                    if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0)
                        Text = "Rising";
                    else if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 1)
                        Text = "Falling";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
                else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 1)
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                        Text = "DSO(A1) - GE(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    else
                        Text = "DSO - GE(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
                else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 2) // logic trigger
                {
                    if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                        Text = "DSO(A1) - LT(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    else
                        Text = "DSO - LT(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == 1) // analog input 2
            {
                if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 0) // edge rising/falling
                {
                    Text = "DSO(A2)(" + HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan].ToString() + "mv)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                    if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0)
                        Text = "Rising";
                    else if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 1)
                        Text = "Falling";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
                else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 1)
                {
                    Text = "DSO(A2) - GE(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
                else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 2) // logic trigger
                {
                    Text = "DS(A2) - LT(" + (HW.vars.DSOD[ActiveMSO].TrigWidth * HW.vars.sampleInterval).ToString() + "ns)";
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == 2) // logic trigger
            {
                Text = "LA(" + HW.vars.DSOD[ActiveMSO].TrigLAWord.ToString() + ")";
                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == 3) // serial trigger
            {
                Text = "I2C";
                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
                for (i = 0; i < 4; i++)
                {
                    Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[i].ToString();
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == 4) // serial trigger
            {
                Text = "SPI";
                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
                for (i = 0; i < 4; i++)
                {
                    Text = HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[i].ToString();
                    e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                    y += LineW;
                }
            }

            Text = "Offset1(mv)=" + HW.vars.DSOD[ActiveMSO].OffsetDbl[0].ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            Text = "Offset2(mv)=" + HW.vars.DSOD[ActiveMSO].OffsetDbl[1].ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            if (HW.vars.DSOD[ActiveMSO].ACDCMode[0] == 0x00)
                Text = "Coupling1=AC";
            else if (HW.vars.DSOD[ActiveMSO].ACDCMode[0] == 0x80)
                Text = "Coupling1=DC";

            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                if (HW.vars.DSOD[ActiveMSO].ACDCMode[1] == 0x00)
                    Text = "Coupling2=AC";
                else if (HW.vars.DSOD[ActiveMSO].ACDCMode[1] == 0x80)
                    Text = "Coupling2=DC";

                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
            }
            Text = "VDiv1(mv)=" + (HW.vars.DSOD[ActiveMSO].vDiv[0] * HW.vars.DSOD[ActiveMSO].ProbeAttn[0]).ToString();
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                Text = "VDiv2(mv)=" + (HW.vars.DSOD[ActiveMSO].vDiv[1] * HW.vars.DSOD[ActiveMSO].ProbeAttn[1]).ToString();
                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
            }

            // print accumulated capture settings
            Text = "Probe=" + HW.vars.DSOD[ActiveMSO].ProbeAttn[0].ToString() + "X";
            e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
            y += LineW;
            if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                Text = "Probe2=" + HW.vars.DSOD[ActiveMSO].ProbeAttn[1].ToString() + "X";
                e.Graphics.DrawString(Text, Disp.FontText, b, x, y);
                y += LineW;
            }

            // print waveforms
            DisplayBody(e.Graphics, Disp.PrintColorScheme);

            // section verifies that we have finished pages
            if (Disp.PrintPageCount < Disp.PrintNumPages - 1)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
            Disp.PrintPageCount++;
            Disp.ScrollPos += Disp.PrintPointsPerPage;
        }

        private void frmDSO_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                string[] FileList = (System.String[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                try
                {
                    if (FileList[0] != "" && FileList[0] != null)
                        FileOpenBody(FileList[0]);
                }
                catch (Exception Problem)
                {
                    System.Windows.Forms.MessageBox.Show(Problem.Message);
                }
            }
        }

        private void frmDSO_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.All;
        }

        private void displayDSOMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1025");
            if (Disp.DispDSOMem)
                Disp.DispDSOMem = false;
            else
                Disp.DispDSOMem = true;

            displayDSOMemoryToolStripMenuItem.Checked = Disp.DispDSOMem;
            CalcDataAreaSize(Width, Height);        // adjust size
        }

        private void displayLAMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1025");
            if (Disp.LADispTimingMem)
                Disp.LADispTimingMem = false;
            else
                Disp.LADispTimingMem = true;

            displayLAMemoryToolStripMenuItem.Checked = Disp.LADispTimingMem;
            CalcDataAreaSize(Width, Height);        // adjust size
        }

        private void copyDSODataToMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1025");
            int Point;
            for (Point = 0; Point < 1024; Point++)
                HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[0][Point] = HW.vars.DSOD[ActiveMSO].AnalogVoltageData[0][Point];
            if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                for (Point = 0; Point < 1024; Point++)
                    HW.vars.DSOD[ActiveMSO].AnalogVoltageDataMem[1][Point] = HW.vars.DSOD[ActiveMSO].AnalogVoltageData[1][Point];
            HW.vars.sampleIntervalMem = HW.vars.sampleInterval;
            HW.vars.RisFactorMem = HW.vars.RisFactor;
            RefreshScreen();
        }

        private void copyLADataToMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1025");
            int Point;
            for (Point = 0; Point < 1024; Point++)
                HW.vars.DSOD[ActiveMSO].LogicDataMem[Point] = HW.vars.DSOD[ActiveMSO].LogicData[Point];
            RefreshScreen();
        }

        #region I2C serial decoding
        private void tbSerialWd1_TextChanged(object sender, EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_I2C)
            {
                HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[0] = tbSerialWd1.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1003");
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_SPI)
            {
                HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[0] = tbSerialWd1.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1002");
            }
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }

        private void tbSerialWd2_TextChanged(object sender, EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_I2C)
            {
                HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[1] = tbSerialWd2.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1003");
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_SPI)
            {
                HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[1] = tbSerialWd2.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1002");
            }
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }

        private void tbSerialWd3_TextChanged(object sender, EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_I2C)
            {
                HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[2] = tbSerialWd3.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1003");
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_SPI)
            {
                HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[2] = tbSerialWd3.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1002");
            }
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }

        private void tbSerialWd4_TextChanged(object sender, EventArgs e)
        {
            if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_I2C)
            {
                HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[3] = tbSerialWd4.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1003");
            }
            else if (HW.vars.DSOD[ActiveMSO].TrigChan == (int)TriggerConditions.SERIAL_SPI)
            {
                HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[3] = tbSerialWd4.Text;
                helpProvider1.SetHelpKeyword(tbTrigWord, "1002");
            }
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }
        #endregion

        #region SPI controls
        private void cbSPIMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1002");
            HW.vars.DSOD[ActiveMSO].TrigSPIMode = (byte)cbSPIMode.SelectedIndex;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }
        #endregion

        #region Trigger Conditions

        #region Edge, GE, LT trigger controls
        private void cbPulseWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1001");
            HW.vars.DSOD[ActiveMSO].TrigWidth = (3 + cbPulseWidth.SelectedIndex) * HW.vars.sampleInterval;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
        }
        #endregion

        #region Trigger Delay controls
        private void SetupTrigDelay()
        {
            int TriggerDelay, i;
            double mult = 1;
            String suffix = "ns";

            cbTrigDelay.Items.Clear();  // this is the Pre-trigger box
            if (HW.vars.RisFactor > 1)     // RIS mode 
            {
                cbTrigDelay.Items.Add("N/A");
                if (HW.vars.TrigPosition < 0)
                    HW.vars.TrigPosition = 0;
            }
            else
            {
                cbTrigDelay.Items.Add("Off");
                for (int j = 10; j < 100; j++)
                {
                    if ((j * HW.vars.sampleInterval * 100) < 1000)
                    {
                        mult = 1;
                        suffix = "ns";
                    }
                    else if ((j * HW.vars.sampleInterval * 100) < 1E6)
                    {
                        mult = 1000;
                        suffix = "us";
                    }
                    else if ((j * HW.vars.sampleInterval * 100) < 1E9)
                    {
                        mult = 1E6;
                        suffix = "ms";
                    }
                    else
                    {
                        mult = 1E9;
                        suffix = "s";
                    }
                    cbTrigDelay.Items.Add(((((double)j + 0.24) * HW.vars.NumDataPointsPerDivision * HW.vars.sampleInterval) / mult).ToString() + suffix);
                }
                TriggerDelay = cbTrigDelay.SelectedIndex;    // save current trigger index
                for (i = 0; i < HW.vars.TotalMSO; i++)
                {
                    HW.vars.DSOD[i].HardwareNeedsConfiguringMSO = true;      // core trigger setup needs its memory refreshed
                    HW.vars.DSOD[i].DataValid = false;      // point memory data is invalid
                }
                if (HW.vars.TrigPosition >= 0)     // if no trigger delay
                    cbTrigDelay.SelectedIndex = 0;
                else   // convert trigger position to combo box index
                {
                    TriggerDelay = (((HW.vars.TrigPosition + 1024) / HW.vars.NumDataPointsPerDivision) * -1) + 1;
                    if (TriggerDelay < 0)
                        TriggerDelay = 0;
                    else if (TriggerDelay >= cbTrigDelay.Items.Count)
                        TriggerDelay = cbTrigDelay.Items.Count - 1;
                    cbTrigDelay.SelectedIndex = TriggerDelay;
                }

            }
        }

        private void cbTrigDelay_SelectionChangeCommitted(object sender, EventArgs e)
        {
            for (int i = 0; i < HW.vars.NumSampleRates; i++)
                Disp.TrigDelayMemory[i] = -1;
        }

        private void cbTrigDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(cbTrigDelay, "1030");

            int Indx, ii;
            Indx = cbTrigDelay.SelectedIndex;   // combo box index

            if (Indx <= 0 && HW.vars.TrigPosition < 0)     // trigger index zero is off
            {
                HW.vars.TrigPosition = 500;
                for (ii = 0; ii < HW.vars.TotalMSO; ii++)
                {
                    HW.vars.DSOD[ii].DataValid = false;     // point memory data is invalid
                    HW.vars.DSOD[ii].HardwareNeedsConfiguringMSO = true;  // core trigger setup needs its memory refreshed
                }
            }
            else if (Indx > 0)     // this Index is a valid trigger position
            {
                HW.vars.TrigPosition = (Indx - 1) * -1 * HW.vars.NumDataPointsPerDivision;
                HW.vars.TrigPosition -= 1024;
                for (ii = 0; ii < HW.vars.TotalMSO; ii++)
                {
                    HW.vars.DSOD[ii].DataValid = false;     // point memory data is invalid
                    HW.vars.DSOD[ii].HardwareNeedsConfiguringMSO = true;  // core trigger setup needs its memory refreshed
                }
            }
            RefreshScreen();            // refresh screen with new delay
        }

        private void chkboxRIS_CheckStateChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Off, Edge, GE, LT controls
        private void TrigEdgeRising_Click(object sender, EventArgs e)
        {
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = false;
            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;// default channel for triggering
            HW.vars.DSOD[ActiveMSO].TrigModeDSO = (int)DSOTriggerModes.DSOEDGE;
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        private void TrigEdgeFalling_Click(object sender, EventArgs e)
        {
            TrigEdgeFalling_Body(ActiveMSO);
        }
        #endregion
        #endregion
    }
}
