/*
 * Saves and restores scope settings, calibration data and FFT exports as text files, and brings
 * the trigger-mode buttons in line with the stored trigger state. Most methods read from or write
 * to the active scope's record, HW.vars.DSOD[ActiveMSO], or to the display state in Disp.
 * FileLoadBasicSettings sets FilePath, and FileSaveBasicSettings later uses that same path to
 * decide where MSO.ini is written, so the load has to run before any save. The INI readers scan
 * the file one line at a time, keeping the current section header in a variable and matching keys
 * only inside the expected section. Write failures and read failures are reported in a message box
 * instead of being thrown.
 */
using System.Windows.Forms;
using System;
using System.IO;
using System.Linq;

namespace MSO1800
{
    partial class frmDSO
    {
        private double CheckVoltValue(double val)
        {
            double v;

            v = val;

            if (val > 2147483647) {
                val = 2147483647;
                return (v);
            }

            if (val < -2147483647) {
                val = -2147483647;
            }

            return (v);
        }


        /// <summary>
        /// Simulates clicks on the trigger buttons so that their Click handlers apply the stored
        /// trigger channel, DSO trigger mode and slope. TrigChan picks the case. For CH1 and CH2,
        /// TrigModeDSO 0, 1 and 2 pick the plain, WGE or WLT edge buttons, and TrigSlope 0 or 1
        /// picks rising or falling. For example, TrigChan 1, TrigModeDSO 0 and TrigSlope[1] 1 click
        /// TrigSourceDSO2 and then TrigEdgeFalling. Values not listed click nothing.
        /// </summary>
        private void SetupTrigModeButtons()
        {

            switch (HW.vars.DSOD[ActiveMSO].TrigChan) {
                case 0:  // CH1
                    if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 0) {
                        // The source button is clicked before the edge button, and only in mode 0.
                        // In modes 1 and 2, only an edge button is clicked.
                        TrigSourceDSO.PerformClick();
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) { 
                            TrigEdgeRising.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFalling.PerformClick();
                        }
                    } else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 1) {
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
                            TrigEdgeRisingWGE.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFallingWGE.PerformClick();
                        }
                    } else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 2) {
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
                            TrigEdgeRisingWLT.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFallingWLT.PerformClick();
                        }
                    }
                    break;

                case 1:  // CH2
                    if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 0) {
                        TrigSourceDSO2.PerformClick();
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) { 
                            TrigEdgeRising.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFalling.PerformClick();
                        }
                    } else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 1) {
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
                            TrigEdgeRisingWGE.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFallingWGE.PerformClick();
                        }
                    } else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 2) {
                        if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
                            TrigEdgeRisingWLT.PerformClick();
                        } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                            TrigEdgeFallingWLT.PerformClick();
                        }
                    }
                    break;

                case 2:  //LA
                    TrigSourceLA.PerformClick();
                    // The LA case uses its own FT/TF edge buttons, and TrigModeDSO is not checked
                    // here.
                    if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
                        TrigEdgeFT.PerformClick();
                    } else if (HW.vars.DSOD[ActiveMSO].TrigSlope[(int)HW.vars.DSOD[ActiveMSO].TrigChan] == 1) {
                        TrigEdgeTF.PerformClick();
                    }
                    break;

                case 3:  //I2C
                    TrigSourceI2C.PerformClick();
                    break;

                case 4:  // SPI
                    TrigSourceSPI.PerformClick();
                    break;

                case 5: // OR
                    // The OR source button is only clicked when FpgaVer is above zero. With any
                    // other FpgaVer, case 5 leaves the buttons as they are.
                    if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0) {
                        TrigSourceOR.PerformClick();
                    }
                    break;
            }
        }

        /// <summary>
        /// Rewrites MSO.ini with an [MSO] section and a [Datalog] section, in the key=value form
        /// that FileLoadBasicSettings parses. The file is placed in the directory part of FilePath.
        /// </summary>
        private void FileSaveBasicSettings()
        {
            FileInfo f = new FileInfo(this.FilePath);
            String iniFilePath;

            iniFilePath = f.DirectoryName + "\\MSO.ini";

            try {
                // FileMode.Create truncates an existing file, so each save replaces the whole file
                // and none of its old keys survive.
                using (FileStream fs = System.IO.File.Open(iniFilePath, System.IO.FileMode.Create)) {
                    StreamWriter s = new StreamWriter(fs);

                    s.Write("\r\n[MSO]");
                    s.Write("\r\nAutoSaveSettings=" + Disp.AutoSaveSettingsData.ToString());

                    s.Write("\r\n[Datalog]");
                    s.Write("\r\nDataLogCount=" + Disp.DataLogCounter.ToString());
                    s.Write("\r\nDataLog=" + Disp.DataLog.ToString());
                    // The file and folder names are written raw, spaces included. The loader reads
                    // them back by character offset instead of by splitting the line, which is why
                    // this works.
                    s.Write("\r\nDataLogFileName=" + Disp.DataLogFileName);
                    s.Write("\r\nDataLogFolderName=" + Disp.DataLogFolderName);
                    s.Write("\r\nLoadMemoryFromDatalogFiles=" + Disp.LoadMemoryFromDatalogFiles.ToString());


                    s.Close();
                    fs.Close();
                }
            } catch {
                MessageBox.Show("Error opening file[" + iniFilePath + "]");
            }
        }

        /// <summary>
        /// Appends one CSV row of the active scope's calibration values to fname, starting with a
        /// header row when the file is empty.
        /// </summary>
        private void FileSaveCALData(string fname)
        {
            DateTime now;

            try {
                // FileMode.Append opens the file at its end, creating it if it does not exist.
                // Earlier rows are therefore kept.
                using (FileStream fs = System.IO.File.Open(fname, System.IO.FileMode.Append)) {
                    StreamWriter s = new StreamWriter(fs);

                    // A length of zero means a new or empty file, so the header is written only
                    // once per file.
                    if (fs.Length == 0) {
                        s.Write("Serialnum,Date,vbitDiv10[0],vbitDiv10[1],OffsetVBitDiv10[0],OffsetVBitDiv10[1],OffsetCenterValDiv10[0],OffsetCenterValDiv10[1],vbit[0],vbit[1],OffsetVBit[0],OffsetVBit[1],OffsetCenterVal[0],OffsetCenterVal[1],");
                    }
                    now = DateTime.Now;
                    // Each row begins with a CRLF and ends with a trailing comma, as the header
                    // does. The field order here has to stay the same as the header's column
                    // order.
                    s.Write("\r\n" +
                        HW.vars.DSOD[ActiveMSO].SerialNumber.ToString() + "," +
                        now.ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].vbitDiv10[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].vbitDiv10[1].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetVBitDiv10[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetVBitDiv10[1].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetCenterValDiv10[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetCenterValDiv10[1].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].vbit[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].vbit[1].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetVBit[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetVBit[1].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetCenterVal[0].ToString() + "," +
                        HW.vars.DSOD[ActiveMSO].OffsetCenterVal[1].ToString() + ","
                        );
                   

                    s.Close();
                    fs.Close();
                }
            } catch {
                MessageBox.Show("Error opening file[" + fname + "]");
            }
        }

        /// <summary>
        /// Overwrites fname with a [lastsn] section holding the active scope's serial number, in
        /// the format that FileLoadLastSNFile reads.
        /// </summary>
        private void FileSaveLastSNFile(string fname)
        {
            try {
                using (FileStream fs = System.IO.File.Open(fname, System.IO.FileMode.Create)) {
                    StreamWriter s = new StreamWriter(fs);

                    s.Write("\r\n[lastsn]");
                    s.Write("\r\nlastsn=" + HW.vars.DSOD[ActiveMSO].SerialNumber.ToString());

                    s.Close();
                    fs.Close();
                }
            } catch {
                MessageBox.Show("Error opening file[" + fname + "]");
            }
        }

        /// <summary>
        /// Reads the serial number from a [lastsn] section and stores it in the active scope's
        /// SerialNumber. If the file does not exist, nothing happens.
        /// </summary>
        public void FileLoadLastSNFile(string fname)
        {
            FileInfo gFile = new FileInfo(fname);
            int len;
            string[] split;
            string catch_string = "", param_string = "", value = "";

            if (gFile.Exists) {
                try {
                    using (FileStream fs = System.IO.File.Open(fname, System.IO.FileMode.Open)) {
                        StreamReader s = new StreamReader(fs);
                        char[] charsToTrim = { ' ', '=', ',' };

                        catch_string = "";
                        while (catch_string != null) {
                            catch_string = s.ReadLine();
                            if (catch_string != null) {
                                // Splitting on space, '=' and ',' turns a line such as "lastsn=42"
                                // into ["lastsn","42"]. A line with a single token, such as the
                                // header "[lastsn]", becomes the current section name.
                                split = catch_string.Split(charsToTrim);
                                len = split.Length;
                                if (len == 1) {
                                    if (split[0] != "") {
                                        param_string = split[0].ToLower();
                                    }
                                }
                                if (param_string == "[lastsn]") {
                                    if (len >= 2) {
                                        // value is only overwritten when the line has at least two
                                        // tokens, so a single-token line leaves the earlier value
                                        // unchanged.
                                        value = split[1];
                                    }
                                    // param_string now holds this line's key and is not reset to
                                    // the section name, so whether later lines match depends on
                                    // what this line contained.
                                    param_string = split[0].ToLower();

                                    //Statement is going to be used for integer settings:
                                    if (param_string == "lastsn") {
                                        HW.vars.DSOD[ActiveMSO].SerialNumber = ConvertStringToInt(value);
                                    }

                                }

                            }
                        }

                        s.Close();
                        fs.Close();
                    }
                } catch {
                    MessageBox.Show("Error opening file[" + fname + "]");
                }
            }
        }

        /// <summary>
        /// Works out where MSO.ini should be, records that location in FilePath, and loads the
        /// autosave and datalog settings from the file if it exists.
        /// </summary>
        private void FileLoadBasicSettings()
        {
            FileInfo f = new FileInfo(Application.StartupPath + "\\MSO.ini");
            String iniFilePath;


            if (f.Exists) {
                // If MSO.ini sits next to the executable, FilePath is set to the executable
                // itself, so its DirectoryName is the program folder. Otherwise FilePath is the
                // common application data path, and DirectoryName then gives that folder's parent.
                this.FilePath = Application.ExecutablePath;
            } else {
                this.FilePath = Application.CommonAppDataPath;
            }


            // Scope may move to the C:\Users\...\AppData location.
            FileInfo ff = new FileInfo(this.FilePath);
            iniFilePath = ff.DirectoryName + "\\MSO.ini";
            FileInfo ffFile = new FileInfo(iniFilePath);


            if (ffFile.Exists) {
                try {
                    using (FileStream fs = System.IO.File.Open(iniFilePath, System.IO.FileMode.Open)) {
                        BinaryReader b = new BinaryReader(fs);
                        StreamReader s = new StreamReader(fs);
                        int len;
                        string[] split;
                        string catch_string = "", param_string = "", value = "";
                        char[] charsToTrim = { ' ', '=', ',' };

                        catch_string = "";
                        while (catch_string != null) {
                            catch_string = s.ReadLine();
                            if (catch_string != null) {
                                split = catch_string.Split(charsToTrim);
                                len = split.Length;
                                // A single non-empty token marks a section header such as "[mso]".
                                // Blank lines split to one empty token and do not change the
                                // section.
                                if (len == 1) {
                                    if (split[0] != "") {
                                        param_string = split[0].ToLower();
                                    }
                                }
                                if (param_string == "[mso]") {
                                    if (len >= 2) {
                                        value = split[1];
                                    }
                                    // The key is taken from the line for matching, and afterwards
                                    // param_string is set back to the section name so that the
                                    // following lines still match that section.
                                    param_string = split[0].ToLower();

                                    //Statement is going to be used for integer settings:
                                    if (param_string == "autosavesettings") {
                                        Disp.AutoSaveSettingsData = ConvertStringToBoolean(value);
                                    }
                                    param_string = "[mso]";


                                } else if (param_string == "[datalog]") {
                                    if (len >= 2) {
                                        value = split[1];
                                    }
                                    param_string = split[0].ToLower();
                                    //Statement is going to be used for integer settings:
                                    if (param_string == "datalogcount") {
                                        Disp.DataLogCounter= ConvertStringToInt(value);
                                    } else if (param_string == "datalog") {
                                        Disp.DataLog = ConvertStringToBoolean(value);
                                        if (Disp.DataLog) {
                                            if (Disp.NoLogWarn == false) {
                                                // When datalogging is turned on and NoLogWarn is
                                                // false, the user has to confirm. Answering No turns
                                                // DataLog off for this session only.
                                                if (DialogResult.No == MessageBox.Show("Note: Datalogging is turned on. A file will be saved after each capture. Click Yes to enable this feature.", ModelStg, MessageBoxButtons.YesNo)) {
                                                    Disp.DataLog = false;
                                                }
                                            }
                                        }
                                    } else if (param_string == "datalogfilename") {
                                        // Splitting would break names that contain spaces or
                                        // commas, so the value is read from the raw line instead.
                                        // "DataLogFileName=" is 16 characters long, so for
                                        // "DataLogFileName=run 1" the value is "run 1". This
                                        // relies on the key being written with exactly that length
                                        // and no spaces around '='.
                                        Disp.DataLogFileName = catch_string.Substring(16, catch_string.Length - 16);
                                    } else if (param_string == "datalogfoldername") {
                                        // In the same way, "DataLogFolderName=" is 18 characters
                                        // long, so the folder name starts at offset 18.
                                        Disp.DataLogFolderName = catch_string.Substring(18, catch_string.Length - 18);
                                    } else if (param_string == "loadmemoryfromdatalogfiles") {
                                        Disp.LoadMemoryFromDatalogFiles = ConvertStringToBoolean(value);
                                    }
                                    param_string = "[datalog]";

                                }

                            }
                        }

                        s.Close();
                        b.Close();
                        fs.Close();
                    }
                } catch {
                    MessageBox.Show("Error opening file[" + iniFilePath + "]");
                }
            }
        }

        /// <summary>
        /// Shows the save dialog and sends the chosen file to the FFT writer or the general writer,
        /// depending on its extension.
        /// </summary>
        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(tbTrigWord, "1019");
            this.saveFileDialog1.InitialDirectory = "";
            this.saveFileDialog1.Title = "Save a file";
            this.saveFileDialog1.FileName = "";
            this.saveFileDialog1.FilterIndex = 1;

            // The FFT export choice is only offered while the display is in FFT mode.
            if (Disp.DisplayMode == (byte)DispModes.DISP_FFT) {
                this.saveFileDialog1.Filter = "Data & settings (*.MSD)|*.MSD|Settings only(*.MSS)|*.MSS|Export (*.CSV)|*.CSV|FFT Export (*.FFT)|*.FFT";
            } else
                this.saveFileDialog1.Filter = "Data & settings (*.MSD)|*.MSD|Settings only(*.MSS)|*.MSS|Export (*.CSV)|*.CSV";

            if (this.saveFileDialog1.ShowDialog() != DialogResult.Cancel) {
                String Extension = "";
                // The name is only treated as a file when it has an extension. With no extension,
                // Extension stays empty and neither writer is called.
                DirectoryInfo dInfo = new DirectoryInfo(this.saveFileDialog1.FileName);

                //Check to see if this is a folder or a file:
                if (dInfo.Extension.Length > 0) {
                    FileInfo f = new FileInfo(this.saveFileDialog1.FileName);
                    Extension = f.Extension;
                    // Lowercasing the extension lets ".MSD" and ".msd" match the same branch.
                    Extension = Extension.ToLower();
                }

                if (Extension == ".fft") {
                    FileSaveBodyFFT(this.saveFileDialog1.FileName, Extension);
                } else if (Extension == ".mss" || Extension == ".msd" || Extension == ".csv") {
                    FileSaveBody(this.saveFileDialog1.FileName, Extension, false);
                }


            }
        }
        /// <summary>
        /// Writes the active scope's FFT results as CSV: a date line, the window and mode labels, a
        /// header whose columns depend on the enabled displays, and then one row per frequency bin.
        /// </summary>
        private void FileSaveBodyFFT(string fname, string Extension)
        {
            BinaryWriter b;
            StreamWriter s;
            DateTime now;
            int idx = ActiveMSO;


            if (Extension == ".fft") {
                try {
                    using (FileStream fs = System.IO.File.Open(fname, System.IO.FileMode.Create)) {
                        b = new BinaryWriter(fs);
                        s = new StreamWriter(fs);
                        now = System.DateTime.Now;

                        s.Write("\r\nDate," + now.ToString() + ",,,");
                        s.Write("\r\nFFT Window=" + this.toolStripFFTWindow.Text);
                        s.Write("\r\nFFT Mode=" +  this.toolStripFFTType.Text);

                        string str = "";
                        // FFTMode 0 or 1 gives dBm column labels, and any other mode gives V
                        // labels. Only the labels change; the data rows are written the same way
                        // in both cases.
                        if (HW.vars.DSOD[idx].FFTMode == 0 || HW.vars.DSOD[idx].FFTMode == 1) { //dB10 or dB20
                            str = "\r\nIndex,Frequency(MHz),";
                            if (HW.vars.DSOD[idx].FFTDispFFTBuf[0] == true) {
                                str += "FFT(dBm),";
                            }
                            if (HW.vars.DSOD[idx].FFTDispAvg[0] == true) {
                                str += "FFT AVG(dBm),";
                            }
                            if (HW.vars.DSOD[idx].FFTDispMem[0]==true) {
                                str += "FFT Memory(dBm)," ;
                            }
                            if (HW.vars.DSOD[idx].FFTMath[0]==1) {
                                str += "FFT AVG-MEM(dBm),";
                            }
                            if (HW.vars.DSOD[idx].FFTMath[0]==2) {
                                str += "FFT MEM-AVG(dBm),";
                            }
                            // Second-channel columns are only added to the header when there is
                            // more than one DSO channel, which matches the channel loop below.
                            if (HW.vars.DSOD[idx].NumDSOCh>1) {
                                if (HW.vars.DSOD[idx].FFTDispFFTBuf[1]==true) {
                                    str += "FFT2(dBm),";
                                }
                                if (HW.vars.DSOD[idx].FFTDispAvg[1]==true) {
                                    str += "FFT2 AVG(dBm),";
                                }
                                if (HW.vars.DSOD[idx].FFTDispMem[1]==true) {
                                    str += "FFT2 Memory(dBm)," ;
                                }
                                if (HW.vars.DSOD[idx].FFTMath[1]==1) {
                                    str += "FFT2 AVG-MEM(dBm),";
                                }
                                if (HW.vars.DSOD[idx].FFTMath[1]==2) {
                                    str += "FFT2 MEM-AVG(dBm),";
                                }
                            }
                            s.Write(str);
                        } else {
                            str = "\r\nIndex,Frequency(MHz),";
                            if (HW.vars.DSOD[idx].FFTDispFFTBuf[0]==true) {
                                str += "FFT(V),";
                            }
                            if (HW.vars.DSOD[idx].FFTDispAvg[0]==true) {
                                str += "FFT AVG(V),";
                            }
                            if (HW.vars.DSOD[idx].FFTDispMem[0]==true) {
                                str += "FFT Memory(V)," ;
                            }
                            if (HW.vars.DSOD[idx].FFTMath[0]==1) {
                                str += "FFT AVG-MEM(V),";
                            }
                            if (HW.vars.DSOD[idx].FFTMath[0]==2) {
                                str += "FFT MEM-AVG(V),";
                            }
                            if (HW.vars.DSOD[idx].NumDSOCh > 1) {
                                if (HW.vars.DSOD[idx].FFTDispFFTBuf[1]==true) {
                                    str += "FFT2(V),";
                                }
                                if (HW.vars.DSOD[idx].FFTDispAvg[1]==true) {
                                    str += "FFT2 AVG(V),";
                                }
                                if (HW.vars.DSOD[idx].FFTDispMem[1]==true) {
                                    str += "FFT2 Memory(V)," ;
                                }
                                if (HW.vars.DSOD[idx].FFTMath[1]==1) {
                                    str += "FFT2 AVG-MEM(V),";
                                }
                                if (HW.vars.DSOD[idx].FFTMath[1]==2) {
                                    str += "FFT2 MEM-AVG(V),";
                                }
                            }
                            s.Write(str);
                        }

                        double Hz_per_Index, Hz;
                        int ch, i;

                        // Hz_per_Index is the sample rate, 1000 divided by the interval adjusted
                        // by RisFactor, divided by the FFT length. For example, sampleInterval 10,
                        // RisFactor 1 and FFTSamples 1000 give 1000/10 = 100, then 100/1000 = 0.1
                        // per bin, so row 3 is labelled 0.3.
                        Hz_per_Index = 1000 / ((double)HW.vars.sampleInterval / (double)HW.vars.RisFactor);
                        Hz_per_Index /= (double)HW.vars.DSOD[idx].FFTSamples;
                        // Only the first half of the bins is written. Integer division means
                        // FFTSamples 1000 gives rows 0 to 499.
                        for (i = 0; i < (HW.vars.DSOD[idx].FFTSamples / 2); i++) {
                            str = "\r\n" + i.ToString() + "," + (i * Hz_per_Index).ToString() + ",";

                            // For each channel, values are added in the same order as the header
                            // columns (FFT, average, memory, math), so each value lands under its
                            // label.
                            for (ch = 0; ch < HW.vars.DSOD[idx].NumDSOCh; ch++) {
                                if (HW.vars.DSOD[idx].FFTDispFFTBuf[ch]==true) {
                                    str = str + HW.vars.DSOD[idx].FFTDataRe[ch][i].ToString() + ",";
                                }
                                if (HW.vars.DSOD[idx].FFTDispAvg[ch]==true) {
                                    str = str + HW.vars.DSOD[idx].FFTAvgRe[ch][i].ToString() + ",";
                                }
                                if (HW.vars.DSOD[idx].FFTDispMem[ch]==true) {
                                    str = str + HW.vars.DSOD[idx].FFTMemRe[ch][i].ToString() + ",";
                                }
                                // Math modes 1 and 2 both write FFTMathBuf. Only the header label
                                // tells the two modes apart.
                                if (HW.vars.DSOD[idx].FFTMath[ch]==1) {
                                    str = str + HW.vars.DSOD[idx].FFTMathBuf[ch][i].ToString() + ",";
                                }
                                if (HW.vars.DSOD[idx].FFTMath[ch]==2) {
                                    str = str + HW.vars.DSOD[idx].FFTMathBuf[ch][i].ToString() + ",";
                                }
                            }

                            s.Write(str);
                        }

                        s.Close();
                        b.Close();
                        fs.Close();
                    }
                } catch {
                    MessageBox.Show("Error opening file[" + fname + "]");
                }
            }
        }






    }
}
