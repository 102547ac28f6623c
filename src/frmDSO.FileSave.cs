/*
 * Writes the instrument's current state to a text file whose layout depends on the extension. A
 * .mss file gets an INI-style header plus each unit's hardware, trigger, TDR and display settings.
 * A .msd file gets the same plus each unit's sample tables, and a .csv file gets a short metadata
 * block and the sample tables for each unit. All values are read from HW.vars, Setup, Disp and
 * form controls. Only the window title and, after a failure during data logging, HW.vars.GoStat
 * are changed. Output goes unit by unit in index order through one StreamWriter over one
 * FileStream, and only reaches the file once that writer is flushed or closed.
 */
namespace MSO1800
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.IO;
    using Microsoft.Win32;

    public partial class frmDSO : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the whole file in one pass. FileMode.Create makes the target empty first.
        /// Extension is compared case-sensitively, so anything other than the exact strings ".mss",
        /// ".msd" and ".csv" returns without touching the disk. DataLogMode only affects the
        /// header's DataLogMode= line. An exception anywhere inside, including an array index past
        /// the end, is caught and shown in a message box rather than passed to the caller.
        /// </summary>
        private void FileSaveBody(string fname, string Extension, bool DataLogMode)
        {
            // a indexes per-channel arrays within one unit. cc is the unit index and is reused by
            // both the header's unit-list loop and the main per-unit loop, so the two loops must
            // stay sequential.
            int a, cc;
            // unitstr is appended to section names. With a single unit it stays empty, giving
            // [Hardware], [TDR], [Display] and [Data]. With several units it holds the zero-padded
            // unit index, so cc = 2 gives [Hardware002].
            string unitstr = "";

            // The single | still evaluates every comparison, but the result is the same as with
            // ||. Because the comparison is case-sensitive, ".CSV" fails this test and no file is
            // created.
            if (Extension == ".mss" | Extension == ".msd" | Extension == ".csv")
            {
                try
                {
                    // FileMode.Create replaces an existing file of the same name with an empty
                    // one. If the open itself throws, because of a bad path or denied access,
                    // control goes straight to the outer catch without entering the inner try.
                    FileStream _FileStream = File.Open(fname, System.IO.FileMode.Create);
                    try
                    {
                        FileInfo fi = new FileInfo(fname);
                        // The timestamp is captured once, so the header's Date line and every
                        // unit's csv Date row carry the same moment even though the write takes
                        // time.
                        DateTime d = DateTime.Now;
                        // The title is updated before any content is written, so it already shows
                        // the new name if a later write throws.
                        Text = ModelStg + ": File saved: " + fi.Name;

                        BinaryWriter BinaryWrite = new BinaryWriter(_FileStream);
                        // Both writers wrap the same stream, and all content below goes through
                        // the StreamWriter. Its buffered text only reaches the file when the
                        // writer is flushed or closed.
                        StreamWriter obj_streamwriter = new StreamWriter(_FileStream);

                        // ******* File Header *******
                        if (Extension == ".mss" | Extension == ".msd")
                        {
                            // Every entry begins with CRLF rather than ending with one, so the
                            // file starts with an empty line and the last line has no terminator.
                            // All key=value lines below follow this pattern.
                            obj_streamwriter.Write("\r\n[File]");
                            // d.ToString() and the plain ToString() calls on numbers use the
                            // current culture's format. Only the values passed cultureUSFmt get a
                            // fixed format.
                            obj_streamwriter.Write("\r\nDate=" + d.ToString());
                            obj_streamwriter.Write("\r\nVersion=" + VersionNum);
                            obj_streamwriter.Write("\r\nFileVersion=" + FileVersion);
                            // A bool's ToString() writes True or False, which is also the form
                            // used by the other flag keys below.
                            obj_streamwriter.Write("\r\nDataLogMode=" + DataLogMode.ToString());
                            // The unit list is written only for multi-unit setups. With TotalMSO
                            // of 1, the file has no [MultipleUnits] section and no [UnitNNN]
                            // sections.
                            if (HW.vars.TotalMSO > 1)
                            {
                                obj_streamwriter.Write("\r\n[MultipleUnits]");
                                obj_streamwriter.Write("\r\nTotal=" + HW.vars.TotalMSO.ToString());
                                for (cc = 0; cc < HW.vars.TotalMSO; cc++)
                                {
                                    // D3 zero-pads to three digits: 0 becomes "000" and 12 becomes
                                    // "012". This loop leaves unitstr holding the last unit's
                                    // index, and the main loop recomputes it for each unit.
                                    unitstr = String.Format("{0:D3}", cc);
                                    obj_streamwriter.Write("\r\n[Unit" + unitstr + "]");
                                    obj_streamwriter.Write("\r\nModel=" + HW.vars.DSOD[cc].Model.ToString());
                                    obj_streamwriter.Write("\r\nHW=" + HW.vars.DSOD[cc].HWRevision.ToString());
                                    obj_streamwriter.Write("\r\nSN=" + HW.vars.DSOD[cc].SerialNumber.ToString());
                                }
                            }
                        }

                        // The loop makes one pass per unit. Each pass writes that unit's settings
                        // and, for .msd or .csv, its data tables. In a multi-unit file, all of
                        // unit 000's sections therefore come before any of unit 001's.
                        for (cc = 0; cc < HW.vars.TotalMSO; cc++)
                        {
                            // ******* Hardware Settings *******
                            if (Extension == ".mss" | Extension == ".msd")
                            {
                                // The suffix is recomputed for each unit so its Hardware, TDR,
                                // Display and Data sections share that unit's index. With one unit
                                // the suffix stays empty.
                                if (HW.vars.TotalMSO > 1) unitstr = String.Format("{0:D3}", cc);
                                obj_streamwriter.Write("\r\n[Hardware" + unitstr + "]");
                                obj_streamwriter.Write("\r\nModel=" + HW.vars.DSOD[cc].Model.ToString());
                                obj_streamwriter.Write("\r\nHW=" + HW.vars.DSOD[cc].HWRevision.ToString());
                                obj_streamwriter.Write("\r\nCaptureTime=" + HW.vars.DSOD[cc].CaptureTime.ToString());
                                // Time per division is the sample interval times the points per
                                // division, divided by RisFactor. For example, 10 × 100 / 1 gives
                                // 1000, and with RisFactor 10 it gives 100.
                                obj_streamwriter.Write("\r\nTime/Division(ns)=" + (HW.vars.sampleInterval * HW.vars.NumDataPointsPerDivision / HW.vars.RisFactor).ToString());
                                obj_streamwriter.Write("\r\nRisFactor=" + HW.vars.RisFactor.ToString());
                                // Rate(ns) is the raw sample interval with no RisFactor division,
                                // so it can differ from Time/Division divided by points per
                                // division.
                                obj_streamwriter.Write("\r\nRate(ns)=" + HW.vars.sampleInterval.ToString());
                                obj_streamwriter.Write("\r\nTrigWidth=" + HW.vars.DSOD[cc].TrigWidth.ToString());
                                obj_streamwriter.Write("\r\nTrigOutSrc=" + HW.vars.DSOD[cc].TrigOutSrc.ToString());
                                // CaptureMode, sampleInterval, sampleIntervalMem and RisFactorMem
                                // are global in HW.vars rather than per unit, so every unit's
                                // section repeats the same values.
                                obj_streamwriter.Write("\r\nCaptureMode=" + HW.vars.CaptureMode.ToString());
                                obj_streamwriter.Write("\r\nMemSampleInterval(ns)=" + HW.vars.sampleIntervalMem.ToString());
                                obj_streamwriter.Write("\r\nMemRisFactor=" + HW.vars.RisFactorMem.ToString());
                                // The trigger position is converted from a sample index to time.
                                // For example, TrigPosition 500 at a 10 ns interval is written as
                                // 5000.
                                obj_streamwriter.Write("\r\nTrigPosition(ns)=" + (HW.vars.TrigPosition * HW.vars.sampleInterval).ToString());
                                // TrigChan 0 and 1 expand into a name plus a suffix chosen by
                                // TrigModeDSO: 0 gives no suffix, 1 gives _GE and 2 gives _LT.
                                // TrigChan 2 to 5 each map to one fixed name. Any other TrigChan
                                // or TrigModeDSO value writes no TriggerSource line at all.
                                if (HW.vars.DSOD[cc].TrigChan == 0)
                                {
                                    if (HW.vars.DSOD[cc].TrigModeDSO == 0)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO");
                                    }
                                    else if (HW.vars.DSOD[cc].TrigModeDSO == 1)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO_GE");
                                    }
                                    else if (HW.vars.DSOD[cc].TrigModeDSO == 2)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO_LT");
                                    }
                                }
                                else if (HW.vars.DSOD[cc].TrigChan == 1)
                                {
                                    if (HW.vars.DSOD[cc].TrigModeDSO == 0)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO2");
                                    }
                                    else if (HW.vars.DSOD[cc].TrigModeDSO == 1)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO2_GE");
                                    }
                                    else if (HW.vars.DSOD[cc].TrigModeDSO == 2)
                                    {
                                        obj_streamwriter.Write("\r\nTriggerSource=DSO2_LT");
                                    }
                                }
                                else if (HW.vars.DSOD[cc].TrigChan == 2)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSource=LA");
                                }
                                else if (HW.vars.DSOD[cc].TrigChan == 3)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSource=I2C");
                                }
                                else if (HW.vars.DSOD[cc].TrigChan == 4)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSource=SPI");
                                }
                                else if (HW.vars.DSOD[cc].TrigChan == 5)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSource=OR");
                                }
                                // Both trigger levels are always written, whatever the unit's
                                // channel count, so TrigLevel must have at least two elements.
                                obj_streamwriter.Write("\r\nTrigLevel(mv)=" + HW.vars.DSOD[cc].TrigLevel[0].ToString());
                                obj_streamwriter.Write("\r\nTrigLevel2(mv)=" + HW.vars.DSOD[cc].TrigLevel[1].ToString());

                                // TrigLAWord is concatenated as is, so its own string form decides
                                // the text after the equals sign.
                                obj_streamwriter.Write("\r\nTrigWordLA=" + HW.vars.DSOD[cc].TrigLAWord);
                                // LAInvert0 to LAInvert7 and then LAChanName0 to LAChanName7 are
                                // written. The Setup arrays are indexed by unit first and then
                                // channel, so each unit's inner array needs at least eight
                                // entries.
                                for (a = 0; a <= 7; a++)
                                {
                                    obj_streamwriter.Write("\r\nLAInvert" + a.ToString() + "=" + Setup.InvertLA[cc][a].ToString());
                                }
                                for (a = 0; a <= 7; a++)
                                {
                                    obj_streamwriter.Write("\r\nLAChanName" + a.ToString() + "=" + Setup.NameLA[cc][a]);
                                }
                                // The lowercase key lathreshold is written exactly as shown, so a
                                // reader matching keys must use the same spelling or ignore case.
                                obj_streamwriter.Write("\r\nlathreshold=" + HW.vars.DSOD[cc].LAThreshold.ToString());
                                // Four SPI trigger words and then four I2C trigger words are
                                // written, with the index appended to the key, for example
                                // SPITrigWord0 through SPITrigWord3.
                                for (a = 0; a <= 3; a++)
                                {
                                    obj_streamwriter.Write("\r\nSPITrigWord" + a.ToString() + "=" + HW.vars.DSOD[cc].TrigSpiTrigWords[a]);
                                }
                                for (a = 0; a <= 3; a++)
                                {
                                    obj_streamwriter.Write("\r\nI2CTrigWord" + a.ToString() + "=" + HW.vars.DSOD[cc].TrigI2CTrigWords[a]);
                                }
                                obj_streamwriter.Write("\r\nTrigSPIMode=" + HW.vars.DSOD[cc].TrigSPIMode.ToString());

                                // Both vertical scales are always written, while the second
                                // offset, coupling and probe attenuation below depend on a
                                // channel-count check.
                                obj_streamwriter.Write("\r\nVDiv(mv)=" + HW.vars.DSOD[cc].vDiv[0].ToString());
                                obj_streamwriter.Write("\r\nVDiv2(mv)=" + HW.vars.DSOD[cc].vDiv[1].ToString());
                                obj_streamwriter.Write("\r\nOffsetVoltage(mv)=" + HW.vars.DSOD[cc].OffsetDbl[0].ToString());
                                if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                                {
                                    obj_streamwriter.Write("\r\nOffsetVoltage2(mv)=" + HW.vars.DSOD[cc].OffsetDbl[1].ToString());
                                }
                                // An ACDCMode of 0 is written as AC and 128 as DC. Any other value
                                // leaves the Coupling key out.
                                if (HW.vars.DSOD[cc].ACDCMode[0] == 0)
                                {
                                    obj_streamwriter.Write("\r\nCoupling=AC");
                                }
                                else if (HW.vars.DSOD[cc].ACDCMode[0] == 128)
                                {
                                    obj_streamwriter.Write("\r\nCoupling=DC");
                                }
                                if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                                {
                                    if (HW.vars.DSOD[cc].ACDCMode[1] == 0)
                                    {
                                        obj_streamwriter.Write("\r\nCoupling2=AC");
                                    }
                                    else if (HW.vars.DSOD[cc].ACDCMode[1] == 128)
                                    {
                                        obj_streamwriter.Write("\r\nCoupling2=DC");
                                    }
                                }
                                // The two analog slopes are written as Rising or Falling. The LA,
                                // I2C and SPI slopes at TrigSlope[2] to [4] are written as True
                                // for 0 and False for 1. A value other than 0 or 1 omits the key,
                                // so TrigSlope needs at least five entries.
                                if (HW.vars.DSOD[cc].TrigSlope[0] == 0)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeDSO1=Rising");
                                }
                                else if (HW.vars.DSOD[cc].TrigSlope[0] == 1)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeDSO1=Falling");
                                }
                                if (HW.vars.DSOD[cc].TrigSlope[1] == 0)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeDSO2=Rising");
                                }
                                else if (HW.vars.DSOD[cc].TrigSlope[1] == 1)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeDSO2=Falling");
                                }
                                if (HW.vars.DSOD[cc].TrigSlope[2] == 0)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeLA=True");
                                }
                                else if (HW.vars.DSOD[cc].TrigSlope[2] == 1)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeLA=False");
                                }
                                if (HW.vars.DSOD[cc].TrigSlope[3] == 0)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeI2C=True");
                                }
                                else if (HW.vars.DSOD[cc].TrigSlope[3] == 1)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeI2C=False");
                                }
                                if (HW.vars.DSOD[cc].TrigSlope[4] == 0)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeSPI=True");
                                }
                                else if (HW.vars.DSOD[cc].TrigSlope[4] == 1)
                                {
                                    obj_streamwriter.Write("\r\nTriggerSlopeSPI=False");
                                }
                                // Probe attenuation for channel 1 is always written, and
                                // ProbeAttenuation2 is written under the same condition as the
                                // second offset.
                                obj_streamwriter.Write("\r\nProbeAttenuation=" + HW.vars.DSOD[cc].ProbeAttn[0].ToString());
                                if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
                                {
                                    obj_streamwriter.Write("\r\nProbeAttenuation2=" + HW.vars.DSOD[cc].ProbeAttn[1].ToString());
                                }
                                // BufferLength is always written as the constant 1000, which
                                // matches the fixed 1000 rows of the scope data table written
                                // below.
                                obj_streamwriter.Write("\r\nBufferLength=" + 1000.ToString());
                                // The pattern generator settings come from the unit's own DSOD
                                // entry, so they differ between units.
                                obj_streamwriter.Write("\r\nPGStartPosition=" + HW.vars.DSOD[cc].PGStart.ToString());
                                obj_streamwriter.Write("\r\nPGEndPosition=" + HW.vars.DSOD[cc].PGEnd.ToString());
                                obj_streamwriter.Write("\r\nPGLoop=" + HW.vars.DSOD[cc].PGLoopCnt.ToString());
                                obj_streamwriter.Write("\r\nPGRate(ns)=" + HW.vars.DSOD[cc].PGsampleInterval.ToString());
                                // PGStartMode values 0 to 3 each map to a name. Any other value
                                // writes no PGStartMode line.
                                if (HW.vars.DSOD[cc].PGStartMode == 3)
                                {
                                    obj_streamwriter.Write("\r\nPGStartMode=ManualMode");
                                }
                                else if (HW.vars.DSOD[cc].PGStartMode == 0)
                                {
                                    obj_streamwriter.Write("\r\nPGStartMode=Off");
                                }
                                else if (HW.vars.DSOD[cc].PGStartMode == 2)
                                {
                                    obj_streamwriter.Write("\r\nPGStartMode=DSOTrig");
                                }
                                else if (HW.vars.DSOD[cc].PGStartMode == 1)
                                {
                                    obj_streamwriter.Write("\r\nPGStartMode=SyncWithMSO");
                                }
                                obj_streamwriter.Write("\r\nPGLoopMode=" + HW.vars.DSOD[cc].PGLoopMode.ToString());
                                obj_streamwriter.Write("\r\nPGOutputEnableBits=" + HW.vars.DSOD[cc].PGOutputEnable.ToString());
                                // The keys from here to pgspicssetinactivebits are lowercase,
                                // unlike most of the keys around them.
                                obj_streamwriter.Write("\r\npgSPISamplesPerClock=" + HW.vars.DSOD[cc].pgSPISamplesPerClock.ToString());
                                obj_streamwriter.Write("\r\npgspimode=" + HW.vars.DSOD[cc].PGSpiMode.ToString());
                                obj_streamwriter.Write("\r\npgspicsactivelow=" + HW.vars.DSOD[cc].PGSPiCsActiveLow.ToString());
                                obj_streamwriter.Write("\r\npgspicssetinactivebits=" + HW.vars.DSOD[cc].PGSPiCsSetInactiveSamples.ToString());
                                obj_streamwriter.Write("\r\nFFTwindow=" + HW.vars.DSOD[cc].FFTwindow.ToString());
                                obj_streamwriter.Write("\r\nFFTMode=" + HW.vars.DSOD[cc].FFTMode.ToString());
                                obj_streamwriter.Write("\r\nFFTDCSuppression=" + HW.vars.DSOD[cc].FFTDCSuppression.ToString());
                                // Only element 0 of each FFT per-channel array is written here.
                                // Element 1 follows only for units with more than one channel.
                                obj_streamwriter.Write("\r\nFFTAvgStat=" + HW.vars.DSOD[cc].FFTAvgStat[0].ToString());
                                obj_streamwriter.Write("\r\nFFTAvgResetCount=" + HW.vars.DSOD[cc].FFTAvgResetCount[0].ToString());
                                obj_streamwriter.Write("\r\nFFTDispFFTBuf=" + HW.vars.DSOD[cc].FFTDispFFTBuf[0].ToString());
                                obj_streamwriter.Write("\r\nFFTDispMem=" + HW.vars.DSOD[cc].FFTDispMem[0].ToString());
                                obj_streamwriter.Write("\r\nFFTDispAvg=" + HW.vars.DSOD[cc].FFTDispAvg[0].ToString());
                                obj_streamwriter.Write("\r\nFFTMath=" + HW.vars.DSOD[cc].FFTMath[0].ToString());
                                // These three values come from Disp rather than the unit, so each
                                // unit's section repeats them.
                                obj_streamwriter.Write("\r\nFFTCustomVertScale=" + Disp.FFTCustomVertScale.ToString());
                                obj_streamwriter.Write("\r\nFFTCustomVertScaleNum=" + Disp.FFTCustomVertScaleNum.ToString());
                                obj_streamwriter.Write("\r\nFFTCustomVertUnits=" + Disp.FFTCustomVertUnits.ToString());
                                // The second-channel FFT keys are written only when this unit
                                // reports more than one channel.
                                if (HW.vars.DSOD[cc].NumDSOCh > 1)
                                {
                                    obj_streamwriter.Write("\r\nFFTAvgStat=" + HW.vars.DSOD[cc].FFTAvgStat[1].ToString());
                                    obj_streamwriter.Write("\r\nFFTAvgResetCount=" + HW.vars.DSOD[cc].FFTAvgResetCount[1].ToString());
                                    obj_streamwriter.Write("\r\nFFTDispFFTBuf2=" + HW.vars.DSOD[cc].FFTDispFFTBuf[1].ToString());
                                    obj_streamwriter.Write("\r\nFFTDispMem2=" + HW.vars.DSOD[cc].FFTDispMem[1].ToString());
                                    obj_streamwriter.Write("\r\nFFTDispAvg2=" + HW.vars.DSOD[cc].FFTDispAvg[1].ToString());
                                    obj_streamwriter.Write("\r\nFFTMath2=" + HW.vars.DSOD[cc].FFTMath[1].ToString());
                                }

                                // The TDR section uses the same unit suffix as the Hardware
                                // section before it.
                                obj_streamwriter.Write("\r\n[TDR" + unitstr + "]");
                                obj_streamwriter.Write("\r\nmode=" + HW.vars.DSOD[cc].TDRMode.ToString());
                                // F3 with cultureUSFmt always gives three decimals, so 0.66 is
                                // written as 0.660.
                                obj_streamwriter.Write("\r\nvelocity=" + HW.vars.DSOD[cc].TDRVelocityFactor.ToString("F3", cultureUSFmt));

                                // ******* Display Settings *******
                                obj_streamwriter.Write("\r\n[Display" + unitstr + "]");
                                // The window geometry and all Disp settings below apply to the
                                // whole form. Each unit's Display section therefore repeats them,
                                // and only the colors and the converted cursor voltages depend on
                                // cc.
                                obj_streamwriter.Write("\r\nWidth=" + Width.ToString());
                                obj_streamwriter.Write("\r\nHeight=" + Height.ToString());
                                obj_streamwriter.Write("\r\nLeft=" + Left.ToString());
                                obj_streamwriter.Write("\r\nTop=" + Top.ToString());
                                System.Drawing.Color colr;
                                // Each color is written as decimal A,R,G,B bytes, so opaque red is
                                // 255,255,0,0. The first GetColor argument is 1 only for the
                                // second-channel DSO and FFT colors and 0 for all others. The
                                // third argument selects the color slot.
                                colr = Setup.GetColor(0, cc, 6);
                                obj_streamwriter.Write("\r\nColorBackground=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 9);
                                obj_streamwriter.Write("\r\nColorDSO=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 10);
                                obj_streamwriter.Write("\r\nColorDSOmem=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(1, cc, 9);
                                obj_streamwriter.Write("\r\nColorDSO2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(1, cc, 10);
                                obj_streamwriter.Write("\r\nColorDSOmem2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 27);
                                obj_streamwriter.Write("\r\nColorLA1=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 28);
                                obj_streamwriter.Write("\r\nColorLA2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 29);
                                obj_streamwriter.Write("\r\nColorLA3=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 30);
                                obj_streamwriter.Write("\r\nColorLA4=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 31);
                                obj_streamwriter.Write("\r\nColorLA5=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 32);
                                obj_streamwriter.Write("\r\nColorLA6=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 33);
                                obj_streamwriter.Write("\r\nColorLA7=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 34);
                                obj_streamwriter.Write("\r\nColorLA8=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 0);
                                obj_streamwriter.Write("\r\nColorText=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 1);
                                obj_streamwriter.Write("\r\nColorCurA=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 2);
                                obj_streamwriter.Write("\r\nColorCurB=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 8);
                                obj_streamwriter.Write("\r\nColorCurTrig=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 3);
                                obj_streamwriter.Write("\r\nColorGrid=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 13);
                                obj_streamwriter.Write("\r\nColorOffset=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 7);
                                obj_streamwriter.Write("\r\nColorBackgroundPGOut=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 4);
                                obj_streamwriter.Write("\r\nColorVGrid=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 19);
                                obj_streamwriter.Write("\r\nColorFFT=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 20);
                                obj_streamwriter.Write("\r\nColorFFTAVG=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 21);
                                obj_streamwriter.Write("\r\nColorFFTMem=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(0, cc, 22);
                                obj_streamwriter.Write("\r\nColorFFTMath=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());

                                // These four second-channel FFT colors are written for every unit,
                                // even a single-channel one.
                                colr = Setup.GetColor(1, cc, 23);
                                obj_streamwriter.Write("\r\nColorFFT2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(1, cc, 24);
                                obj_streamwriter.Write("\r\nColorFFTAVG2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());
                                colr = Setup.GetColor(1, cc, 25);
                                obj_streamwriter.Write("\r\nColorFFTMem2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());

                                colr = Setup.GetColor(1, cc, 26);
                                obj_streamwriter.Write("\r\nColorFFTMath2=" + colr.A.ToString() + "," + colr.R.ToString() + "," + colr.G.ToString() + "," + colr.B.ToString());

                                // Values other than 1 and 2, including 0, fall to the default and
                                // are written as color.
                                switch (Disp.PrintColorScheme)
                                {
                                    case 0:
                                    default:
                                        obj_streamwriter.Write("\r\nprncolormode=color");
                                        break;
                                    case 1:
                                        obj_streamwriter.Write("\r\nprncolormode=bw");
                                        break;
                                    case 2:
                                        obj_streamwriter.Write("\r\nprncolormode=userdef");
                                        break;
                                }

                                // These display options are written with plain ToString(), so
                                // their text depends on each field's type.
                                obj_streamwriter.Write("\r\nTimeOrSamples=" + Disp.TimeOrSamples.ToString());
                                obj_streamwriter.Write("\r\nKnobControlStyle=" + Disp.KnobControlStyle.ToString());
                                obj_streamwriter.Write("\r\nScreenShotFileType=" + Disp.ScreenShotFileType.ToString());

                                obj_streamwriter.Write("\r\nabsolutetime=" + Disp.AbsoluteTime.ToString());
                                obj_streamwriter.Write("\r\nlinethickness=" + Disp.LineThickness.ToString());
                                obj_streamwriter.Write("\r\nMeasurementdisprange=" + Disp.MeasurementDispRange.ToString());
                                // Measurement keys are written in a fixed display order that does
                                // not follow the array order: index 13 comes first, 18 before 17,
                                // and 12 before 11. Each key must stay paired with its own index.
                                // Disp.Measurements needs at least 20 entries, since 19 is the
                                // highest index read.
                                obj_streamwriter.Write("\r\nMeasurementdisptimediv=" + Disp.Measurements[13].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispcura=" + Disp.Measurements[0].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispcurb=" + Disp.Measurements[1].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispcurab=" + Disp.Measurements[2].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispfreq=" + Disp.Measurements[3].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispcycles=" + Disp.Measurements[4].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispperiod=" + Disp.Measurements[5].ToString());
                                obj_streamwriter.Write("\r\nmeasurementdisppulsewidthrising=" + Disp.Measurements[18].ToString());
                                obj_streamwriter.Write("\r\nmeasurementdisppulsewidthfalling=" + Disp.Measurements[17].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispmin=" + Disp.Measurements[6].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispmax=" + Disp.Measurements[7].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdisppeak=" + Disp.Measurements[8].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispmean=" + Disp.Measurements[9].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispmedian=" + Disp.Measurements[10].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdisprisetime=" + Disp.Measurements[12].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispfalltime=" + Disp.Measurements[11].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispacrms=" + Disp.Measurements[14].ToString());
                                obj_streamwriter.Write("\r\nMeasurementdispcurabphase=" + Disp.Measurements[19].ToString());
                                // The cursor-A degree value comes from its own field,
                                // Disp.CurADegree, not from the Measurements array.
                                obj_streamwriter.Write("\r\nMeasurementdispcuradeg=" + Disp.CurADegree.ToString());
                                obj_streamwriter.Write("\r\nmeasurementdispvat=" + Disp.Measurements[15].ToString());
                                obj_streamwriter.Write("\r\nmeasurementdispvbt=" + Disp.Measurements[16].ToString());
                                obj_streamwriter.Write("\r\nDispLAPulseWidth=" + Disp.DispLAPulseWidth.ToString());

                                // The cursor voltage and time display flags are written as
                                // separate keys for cursor A and cursor B.
                                obj_streamwriter.Write("\r\ndisplaycursoravoltage=" + Disp.DispCurAVolt.ToString());
                                obj_streamwriter.Write("\r\ndisplaycursorbvoltage=" + Disp.DispCurBVolt.ToString());
                                obj_streamwriter.Write("\r\ndisplaycursoratime=" + Disp.DispCurATime.ToString());
                                obj_streamwriter.Write("\r\ndisplaycursorbtime=" + Disp.DispCurBTime.ToString());

                                // Scroll positions and pattern generator selection bounds are
                                // written so that the same view can be restored. Their raw values
                                // are written without any conversion.
                                obj_streamwriter.Write("\r\nstatescrollpos=" + Disp.StatelistScrollPos.ToString());
                                obj_streamwriter.Write("\r\nspiscrollpos=" + Disp.SPIScrollPos.ToString());
                                obj_streamwriter.Write("\r\ni2cscrollpos=" + Disp.I2CScrollPos.ToString());
                                obj_streamwriter.Write("\r\ni2caddressbits=" + Disp.I2CAddressDecodeBits.ToString());
                                obj_streamwriter.Write("\r\npgscrollpos=" + Disp.PGScrollPos.ToString());
                                obj_streamwriter.Write("\r\npgselstartaddr=" + Disp.PGSelectionStartAddr.ToString());
                                obj_streamwriter.Write("\r\npgselendaddr=" + Disp.PGSelectionEndAddr.ToString());
                                obj_streamwriter.Write("\r\npgselfirstch=" + Disp.PGSelectionFirstCh.ToString());
                                obj_streamwriter.Write("\r\npgsellastch=" + Disp.PGSelectionLastCh.ToString());
                                obj_streamwriter.Write("\r\nVertScrollPos=" + Disp.VertScrollPos.ToString());
                                obj_streamwriter.Write("\r\nFFTVertZoomDex=" + Disp.FFTVertZoomDex.ToString());
                                obj_streamwriter.Write("\r\nDispDSOMem=" + Disp.DispDSOMem.ToString());
                                obj_streamwriter.Write("\r\nLADispTimingMem=" + Disp.LADispTimingMem.ToString());
                                // These three flags are read from the checked state of toolbar
                                // buttons rather than from Disp.
                                obj_streamwriter.Write("\r\nLADispStatelist=" + btnStatelist.Checked.ToString());
                                obj_streamwriter.Write("\r\nspidisp=" + btnSPI.Checked.ToString());
                                obj_streamwriter.Write("\r\ni2cdisp=" + btnI2C.Checked.ToString());
                                obj_streamwriter.Write("\r\nDisplayMode=" + Disp.DisplayMode.ToString());
                                obj_streamwriter.Write("\r\nCurAPos=" + Disp.CurAPos.ToString());
                                obj_streamwriter.Write("\r\nCurBPos=" + Disp.CurBPos.ToString());
                                // Converted cursor voltages are written only for units with one or
                                // two channels, using (1) and (2) key suffixes in the two-channel
                                // case. The raw positions that follow are written for every unit
                                // whatever its channel count.
                                if (HW.vars.DSOD[cc].NumDSOCh == 1)
                                {
                                    // The same raw cursor position is converted through
                                    // CalcVoltageFromRawCursorValue for unit cc, passing channel 0
                                    // or 1 as the second argument. The result is formatted F3 with
                                    // cultureUSFmt.
                                    obj_streamwriter.Write("\r\nCurAVolts=" + CalcVoltageFromRawCursorValue(Disp.CurAVoltsPosDbl, 0, cc).ToString("F3", cultureUSFmt));
                                    obj_streamwriter.Write("\r\nCurBVolts=" + CalcVoltageFromRawCursorValue(Disp.CurBVoltsPosDbl, 0, cc).ToString("F3", cultureUSFmt));
                                }
                                else if (HW.vars.DSOD[cc].NumDSOCh == 2)
                                {
                                    obj_streamwriter.Write("\r\nCurAVolts(1)=" + CalcVoltageFromRawCursorValue(Disp.CurAVoltsPosDbl, 0, cc).ToString("F3", cultureUSFmt));
                                    obj_streamwriter.Write("\r\nCurBVolts(1)=" + CalcVoltageFromRawCursorValue(Disp.CurBVoltsPosDbl, 0, cc).ToString("F3", cultureUSFmt));
                                    obj_streamwriter.Write("\r\nCurAVolts(2)=" + CalcVoltageFromRawCursorValue(Disp.CurAVoltsPosDbl, 1, cc).ToString("F3", cultureUSFmt));
                                    obj_streamwriter.Write("\r\nCurBVolts(2)=" + CalcVoltageFromRawCursorValue(Disp.CurBVoltsPosDbl, 1, cc).ToString("F3", cultureUSFmt));

                                }
                                // The raw positions use the same F3 and cultureUSFmt formatting,
                                // so 12.5 is written as 12.500.
                                obj_streamwriter.Write("\r\nCurAVoltsRaw=" + Disp.CurAVoltsPosDbl.ToString("F3", cultureUSFmt));
                                obj_streamwriter.Write("\r\nCurBVoltsRaw=" + Disp.CurBVoltsPosDbl.ToString("F3", cultureUSFmt));
                                obj_streamwriter.Write("\r\nSPIBitOrderLSBMSB=" + Disp.SPIBitOrderLSBMSB.ToString());
                                // Zoom styles 0 to 4 each map to a name. Any other value writes no
                                // HorzZoomStyle line.
                                switch (Disp.HorzZoomStyle)
                                {
                                    case 0:
                                        obj_streamwriter.Write("\r\nHorzZoomStyle=FitToWin");
                                        break;
                                    case 1:
                                        obj_streamwriter.Write("\r\nHorzZoomStyle=Zoom1to1");
                                        break;
                                    case 2:
                                        obj_streamwriter.Write("\r\nHorzZoomStyle=Zoom1to2Expand");
                                        break;
                                    case 3:
                                        obj_streamwriter.Write("\r\nHorzZoomStyle=Zoom1to5Expand");
                                        break;
                                    case 4:
                                        obj_streamwriter.Write("\r\nHorzZoomStyle=Zoom1to10Expand");
                                        break;
                                }
                                // Written after HorzZoomStyle: opening the file applies the zoom style, which
                                // sets the scroll position back to 0 when that zoom needs no scrolling.
                                obj_streamwriter.Write("\r\nscrollpos=" + Disp.ScrollPos.ToString());
                                // The pattern generator view uses the same mapping, and a value
                                // outside 0 to 4 likewise writes no line.
                                switch (Disp.HorzZoomStylePG)
                                {
                                    case 0:
                                        obj_streamwriter.Write("\r\nHorzZoomStylePG=FitToWin");
                                        break;
                                    case 1:
                                        obj_streamwriter.Write("\r\nHorzZoomStylePG=Zoom1to1");
                                        break;
                                    case 2:
                                        obj_streamwriter.Write("\r\nHorzZoomStylePG=Zoom1to2Expand");
                                        break;
                                    case 3:
                                        obj_streamwriter.Write("\r\nHorzZoomStylePG=Zoom1to5Expand");
                                        break;
                                    case 4:
                                        obj_streamwriter.Write("\r\nHorzZoomStylePG=Zoom1to10Expand");
                                        break;
                                }
                            } // if (Extension == ".mss" || Extension == ".msd")
                            // The csv metadata is a fixed set of rows, each padded with three
                            // trailing commas. Its Time/Division is the sample interval times
                            // points per division with no RisFactor division, so 10 × 100 gives
                            // 1000 whatever RisFactor is.
                            if (Extension == ".csv")
                            {
                                obj_streamwriter.Write("\r\nDate," + d.ToString() + ",,,");
                                obj_streamwriter.Write("\r\nModel," + HW.vars.DSOD[cc].Model.ToString() + ",,,");
                                obj_streamwriter.Write("\r\nTime/Division(ns)," + (HW.vars.sampleInterval * HW.vars.NumDataPointsPerDivision).ToString() + ",,,");
                                obj_streamwriter.Write("\r\nSample rate(ns)," + HW.vars.sampleInterval.ToString() + ",,,");
                                obj_streamwriter.Write("\r\nTrigger position(ns)," + (HW.vars.TrigPosition * HW.vars.sampleInterval).ToString() + ",,,");
                                obj_streamwriter.Write("\r\nLA Threshold level," + HW.vars.DSOD[cc].LAThreshold.ToString() + ",,,");
                                obj_streamwriter.Write("\r\nOffset voltage(mv)," + HW.vars.DSOD[cc].OffsetDbl[0].ToString() + ",,,");
                            }

                            // ******* Scope Data *******
                            if (Extension == ".msd" | Extension == ".csv")
                            {
                                // rstr holds the eight-character bit string, tstr holds the padded
                                // time label, and o holds the line being assembled.
                                string rstr = "";
                                string tstr = "";
                                string o = "";
                                // The header row lists the columns in the same order in which the
                                // per-sample loop appends values. Adding or moving a column
                                // requires changing both places. Each header and each row ends
                                // with a comma.
                                if (HW.vars.DSOD[cc].NumDSOCh == 2)
                                {
                                    // A .msd file puts the table under a [Data] section named with
                                    // the unit suffix. A .csv file writes only the column header
                                    // line.
                                    if (Extension == ".msd") o = "\r\n[Data" + unitstr + "]" + "\r\nIndex,Time,DSO(mV),DSO2(mV),LA(decimal),LA(binary),";
                                    else if (Extension == ".csv") o = "\r\nIndex,Time,DSO(mV),DSO2(mV),LA(decimal),LA(binary),";
                                }
                                else
                                {
                                    if (Extension == ".msd") o = "\r\n[Data" + unitstr + "]" + "\r\nIndex,Time,DSO(mV),LA(decimal),LA(binary),";
                                    else if (Extension == ".csv") o = "\r\nIndex,Time,DSO(mV),LA(decimal),LA(binary),";
                                }
                                // Memory columns are added only when the display shows them. The
                                // row loop checks the same Disp flags, which keeps header and rows
                                // aligned.
                                if (Disp.DispDSOMem)
                                {
                                    if (HW.vars.DSOD[cc].NumDSOCh == 2) o += "DSO memory(mV),DSO2 memory(mV),";
                                    else o += "DSO memory(mV),";
                                }
                                if (Disp.LADispTimingMem) o += "LA memory(decimal),LA memory(binary),";
                                // The header is written in one call before any rows, so it always
                                // precedes this unit's samples.
                                obj_streamwriter.Write(o);

                                // Exactly 1000 samples per unit are written. Each analog, logic
                                // and memory array read below must hold at least 1000 entries. A
                                // shorter one throws, control passes to the catch, and the file is
                                // left partly written.
                                for (long i = 0; i < 1000; i++)
                                {
                                    rstr = "        ";
                                    // j is the sample's time in ns, and its size picks the unit
                                    // suffix. For example, with a 20 ns interval, i = 49 gives
                                    // 980, written as 980.000ns, and i = 50 gives 1000, written as
                                    // 1.000us.
                                    long j = i * HW.vars.sampleInterval;
                                    if (i == 0)
                                    {
                                        // Row 0 picks its unit from the sample interval because j
                                        // is 0. Its label then matches the scale of the rows that
                                        // follow: a 20 ns interval gives 0ns and a 5000 ns
                                        // interval gives 0us.
                                        if (HW.vars.sampleInterval < 1000)
                                            tstr = "0ns";
                                        else if (HW.vars.sampleInterval < 1000000)
                                            tstr = "0us";
                                        else if (HW.vars.sampleInterval < 1000000000)
                                            tstr = "0ms";
                                        else
                                            tstr = " 0s";
                                    }
                                    else if (j < 1000)
                                        tstr = j.ToString("F3", cultureUSFmt) + "ns";
                                    else if (j < 1000000)
                                        tstr = (j / 1000.0d).ToString("F3", cultureUSFmt) + "us";
                                    else if (j < 1000000000)
                                        tstr = (j / 1000000.0d).ToString("F3", cultureUSFmt) + "ms";
                                    else
                                        tstr = (j / 1000000000.0d).ToString("F3", cultureUSFmt) + "s ";
                                    // PadLeft(9) right-aligns the label, so "1.000us" becomes "
                                    // 1.000us", while "980.000ns" already has nine characters. The
                                    // seconds suffix has a trailing space so that it is two
                                    // characters wide like ns, us and ms.
                                    tstr = tstr.PadLeft(9);
                                    // Each row starts with CRLF, the sample index and the time
                                    // label.
                                    o = "\r\n" + i.ToString() + "," + tstr + ",";
                                    // Voltages are written relative to the channel offset. A
                                    // sample of 1250 with OffsetDbl[0] of 250 is written as 1000.
                                    // The value uses cultureUSFmt with no fixed number of
                                    // decimals.
                                    o += (HW.vars.DSOD[cc].AnalogVoltageData[0][i] - HW.vars.DSOD[cc].OffsetDbl[0]).ToString(cultureUSFmt) + ",";
                                    if (HW.vars.DSOD[cc].NumDSOCh == 2)
                                    {
                                        o += (HW.vars.DSOD[cc].AnalogVoltageData[1][i] - HW.vars.DSOD[cc].OffsetDbl[1]).ToString(cultureUSFmt) + ",";
                                    }
                                    // The logic sample is written twice, first as a decimal value
                                    // and then as an eight-character bit string.
                                    o += HW.vars.DSOD[cc].LogicData[i].ToString() + ",";

                                    // LABitVal is called with bit indices 7 down to 0, so the
                                    // leftmost character belongs to index 7 and the rightmost to
                                    // index 0.
                                    rstr = Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 7)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 6)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 5)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 4)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 3)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 2)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 1)) +
                                           Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicData[i], 0));
                                    o += rstr + ",";
                                    if (Disp.DispDSOMem)
                                    {
                                        // Memory traces subtract the same per-channel offsets as
                                        // the live traces, so the two columns share one reference.
                                        o += ((HW.vars.DSOD[cc].AnalogVoltageDataMem[0][i] - HW.vars.DSOD[cc].OffsetDbl[0])).ToString(cultureUSFmt) + ",";
                                        if (HW.vars.DSOD[cc].NumDSOCh == 2)
                                        {
                                            o += ((HW.vars.DSOD[cc].AnalogVoltageDataMem[1][i] - HW.vars.DSOD[cc].OffsetDbl[1])).ToString(cultureUSFmt) + ",";
                                        }
                                    }
                                    if (Disp.LADispTimingMem)
                                    {
                                        // The logic memory value gets the same decimal and
                                        // bit-string pair as the live logic data.
                                        o += HW.vars.DSOD[cc].LogicDataMem[i].ToString() + ",";
                                        rstr = Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 7)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 6)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 5)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 4)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 3)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 2)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 1)) +
                                               Convert.ToString(LABitVal(HW.vars.DSOD[cc].LogicDataMem[i], 0));
                                        o += rstr + ",";
                                    }

                                    // Each row is built in full and then written with one call.
                                    obj_streamwriter.Write(o);
                                } // for()

                                // The pattern generator table follows the scope table within the
                                // same unit, under [DataPG] plus the unit suffix in a .msd file.
                                if (Extension == ".msd") obj_streamwriter.Write("\r\n[DataPG" + unitstr + "]" + "\r\nIndex,Time,PG(decimal),PG(binary),IOMODE");
                                else if (Extension == ".csv") obj_streamwriter.Write("\r\nIndex,Time,PG(decimal),PG(binary),IOMODE");
                                // The pattern generator table has a fixed 1024 rows, so PGData and
                                // PGIOMode must each hold at least 1024 entries.
                                for (long i = 0; i < (1024); i++)
                                {
                                    rstr = "        ";
                                    // Row time uses this unit's PGsampleInterval. For example, a
                                    // PGsampleInterval of 100 at i = 10 gives 1000, written as
                                    // 1.000us.
                                    long j = i * HW.vars.DSOD[cc].PGsampleInterval;
                                    if (i == 0)
                                    {
                                        if (HW.vars.sampleInterval < 1000)
                                            tstr = "0ns";
                                        else if (HW.vars.sampleInterval < 1000000)
                                            tstr = "0us";
                                        else if (HW.vars.sampleInterval < 1000000000)
                                            tstr = " 0ms";

                                    }
                                    else if (j < 1000)
                                        tstr = j.ToString("F3", cultureUSFmt) + "ns";
                                    else if (j < 1000000)
                                        tstr = (j / 1000.0d).ToString("F3", cultureUSFmt) + "us";
                                    else if (j < 1000000000)
                                        tstr = (j / 1000000.0d).ToString("F3", cultureUSFmt) + "ms";
                                    else
                                        tstr = (j / 1000000000.0d).ToString("F3", cultureUSFmt) + "s ";
                                    // The label is right-aligned to nine characters, as in the
                                    // scope table.
                                    tstr = tstr.PadLeft(9);
                                    // The row is the index, the time label and the decimal pattern
                                    // value, followed by the bit string and the IO mode.
                                    o = "\r\n" + i.ToString() + "," + tstr + "," + HW.vars.DSOD[cc].PGData[i].ToString();
                                    rstr = Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 7)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 6)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 5)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 4)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 3)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 2)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 1)) +
                                            Convert.ToString(LABitVal(HW.vars.DSOD[cc].PGData[i], 0));
                                    // Each row ends with the IO mode value and a trailing comma.
                                    o = o + "," + rstr + "," + HW.vars.DSOD[cc].PGIOMode[i].ToString() + ",";
                                    obj_streamwriter.Write(o);
                                } // for()    
                            }
                        } // for(cc = 0 to TotalMSO)
                        // Closing the StreamWriter flushes its buffered text into the FileStream.
                        // It must happen before the stream is closed, or buffered rows would never
                        // reach the file.
                        obj_streamwriter.Close();
                        BinaryWrite.Close();
                        _FileStream.Close();
                    }
                    finally
                    {
                        // This runs after both success and failure. After a failure the
                        // StreamWriter was never closed, so any text still in its buffer does not
                        // reach the file.
                        if (_FileStream != null)
                        {
                            ((System.IDisposable)_FileStream).Dispose();
                        }
                    }
                }
                catch
                {
                    // Every exception from opening, writing or indexing ends here, and the message
                    // does not say which step failed.
                    System.Windows.Forms.MessageBox.Show("Error creating file");
                    // During data logging, a GoStat of 1 is reset to 0, and any other GoStat value
                    // is left as it is. The & operator evaluates both sides.
                    if (Disp.DataLog & HW.vars.GoStat == 1) { HW.vars.GoStat = 0; }
                }
            }
        }
    }
}
