/*
 * Restores a saved scope session from a .msd or .mss file into the shared hardware variables, the
 * Setup and Disp objects and the form's controls. Lines are read one at a time. A lone token sets
 * the current section name, and that section's loop parses key lines until end of file or the next
 * '[' line, which it hands back for dispatch. Some values go straight into vars.DSOD for the unit
 * slot m named in the section header, some are applied by clicking buttons and menu items so their
 * handlers run, and a few are held as text until the whole file is read. After reading, units are
 * reordered by serial number, pattern data is sent and the rate knob, trigger levels and trigger
 * position are applied; window bounds, voltage cursors, probe and channel menus and colors are
 * then settled whether or not the file loaded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Both vars and HW.vars appear below. Each use of this property reads HW.vars again, so
        /// vars.DSOD and HW.vars.DSOD name the same array at that moment.
        /// </summary>
        private hwvarType vars { get { return HW.vars; } }

        /// <summary>
        /// Reads a .msd or .mss file as INI-like sections and restores per-unit settings and
        /// samples into vars.DSOD, Setup and Disp. Afterwards it sends pattern data to each
        /// connected unit, restores the rate knob and trigger delay, and fits the form to the
        /// virtual screen. Any exception inside the read shows one message box and abandons the
        /// rest of that block, but the screen clamping and cursor setup below still run.
        /// </summary>
        public void FileOpenBody(string fname)
        {
            // a, b, c, d: colors
            int a, b, c, d;

            // Row counter shared by every [datapg] and [data] section and never reset between
            // them. A row whose index conversion throws takes this value, so it continues from the
            // last good index, even across sections and units.
            Int32 indx = 0;

            // mVal and mMemVal live across data rows, so a row whose logic cell fails to parse
            // stores 0, while a file with no logic column stores the starting 0 for every row.
            byte mVal = 0, mMemVal = 0, waveType, DataHasIOStuff, byteVal;

            // ch2, Ch1Mem and Ch2Mem are never read from the file, so the second channel and both
            // memory traces are always loaded as 0 after CheckVoltValue.
            double ch1 = 0.0, ch2 = 0.0, Ch1Mem = 0.0, Ch2Mem = 0.0;

            // Characters trimmed from both ends of every data cell, so values written with units
            // such as "12mV" or "3 us" parse as plain numbers.
            string str1 = " mvMVsSuUnN";

            // TimeStr and trigPosStr keep their defaults of "500" and "0" when the file has no
            // matching key, so the rate knob and trigger delay are always re-set.
            string s1, s2 = "", s3 = "", s4 = "", ext = "", TimeStr = "500", trigPosStr = "0", sampleRateStr;
            // Channel-1 trigger level text per unit slot 0..7, filled from the [hardware]
            // "triglevel(mv)" key. It is turned into a number only after the file is read, when
            // the file version is known.
            string[] trigLevelStr1 = new string[8];
            // Channel-2 counterpart of trigLevelStr1, filled from "triglevel2(mv)" and converted
            // at the same point.
            string[] trigLevelStr2 = new string[8];
            // Channel-1 offset text per unit slot, kept beside OffsetDbl so that old-format
            // trigger levels can have the offset subtracted after reading.
            string[] offset1Stg = new string[8];
            // Channel-2 offset text, used the same way for trigLevelStr2.
            string[] offset2Stg = new string[8];

            // val is reused for many things: channel digits taken from keys, row indexes, window
            // sizes and the time/div value. It carries no meaning from one case to the next, so
            // set it before each use.
            Int32 counter, val;

            // Units with no hardware section keep "0.0", so the trigger-level pass below can
            // convert all 8 slots without a null check.
            for (counter = 0; counter < 8; counter++)
            {
                trigLevelStr1[counter] = "0.0";
                trigLevelStr2[counter] = "0.0";
                offset1Stg[counter] = "0.0";
                offset2Stg[counter] = "0.0";
            }

            // Supplies the extension tested below, the existence check and the short name shown in
            // the title bar after a load.
            FileInfo f = new FileInfo(fname);
            // Gates the whole reading block. When it stays false, only the window fitting and the
            // cursor, probe, channel menu and color steps at the end run.
            bool fileIsValid = false;
            // DirectoryInfo is used only for its Extension, which is empty when the name has no
            // dot; only .msd and .mss files that exist are opened.
            DirectoryInfo dirInfo = new DirectoryInfo(fname);

            // m is the current unit slot. It starts at 0 and is replaced by each section header,
            // so writes before the first unit-numbered header go to unit 0. After reading it is
            // reused as a loop index.
            Int32 i, j, k, m = 0, n, n2, val0;

            // Stays 0 until a [file] "fileversion" key is read, so a file without one is treated
            // as the oldest format by every version test below (< 2, < 4 and <= 4).
            Int32 versionFromFile = 0;
            // Cursor voltages from files older than version 4. They are held until the window has
            // been fitted and are then turned into raw scroll positions.
            double curAVolts = 0.0, curBVolts = 0.0;

            // Saved unit count from [MultipleUnits]. It stays 0 when that key is missing, which
            // makes the serial reorder loop run no times and limits the .msd DataValid marking to
            // one unit.
            Int32 TotalMSOOld = 0;

            // Per-slot model, serial and hardware values from [unit] sections, indexed 0..7 by the
            // section's unit number. serNums drives the reorder step after the file closes.
            int[] serNums = new int[8];
            byte[] modelNums = new byte[8];
            byte[] hardwares = new byte[8];

            // Column flags found in a [data] header row. They are never reset, so a later [data]
            // section without its own header row reuses the columns found in an earlier one.
            bool hasAnalogColumn = false;
            bool hasLogicColumn = false;
            bool hasMemLAColumn = false;

            // Cell positions for those columns. Each stays -1 until found and is read only when
            // the matching flag is true.
            int analogVoltsColumn = -1;
            int logicColumn = -1;
            int memLAColumn = -1;

            // A name without an extension skips straight to the window fitting below, and no
            // message is shown.
            if (dirInfo.Extension.Length != 0)
            {
                // Lowercased so that ".MSD" also matches. ext is kept because, after reading, only
                // .msd files mark units' data as valid.
                ext = f.Extension.ToLower();
                // .mss and .msd files take the same parsing path; the extension matters again only
                // for the DataValid marking.
                if (ext == ".msd" || ext == ".mss")
                {
                    // A missing file also ends without an error box. Only exceptions inside the
                    // try below show one.
                    if (f.Exists)
                        fileIsValid = true;
                }
            }

            // open the data file
            if (fileIsValid)
            {
                // Covers opening, parsing and every step after reading up to CalcDataAreaSize. Any
                // exception jumps to the single message box and skips the rest of that work,
                // leaving settings read before the failure in place.
                try
                {
                    // This File.Open overload asks for read and write access with no sharing. A
                    // read-only file, or one held open elsewhere, throws here and shows the error
                    // box.
                    using (FileStream fs = File.Open(fname, FileMode.Open))
                    {
                        // m is still 0 here, so only unit 0 has its capture time cleared before
                        // the sections are read.
                        vars.DSOD[m].CaptureTime = "";
                        // Cleared before reading so that a file without a "datalogmode" key counts
                        // as a normal capture, which lets its memory traces and memory display
                        // flags load.
                        Disp.DataLogFileOpen = false;

                        // The reader wraps fs, so both share one position; nothing else reads fs
                        // directly.
                        StreamReader fp = new StreamReader(fs);

                        Int32 num;
                        // s3 always holds the line about to be handled. Section loops leave the
                        // next header in it, so the outer loop must not read again after a section
                        // ends or that header would be lost.
                        s3 = "";
                        s3 = fp.ReadLine();
                        // Each pass through one of the branches below reads at least one more
                        // line, so the loop always moves toward end of file.
                        while (s3 != null)
                        {
                            // Only one blank line is skipped per pass. A second blank line is
                            // split into a single empty word, which leaves s4 holding the previous
                            // section name, so that section's branch runs again on the blank line.
                            if (s3 == "")
                            {
                                s3 = fp.ReadLine();
                                if (s3 == null)
                                    break;
                            }

                            // Space, '=' and ',' all split, so "key = value" yields empty words.
                            // Keys are expected as "key=value", and any value containing a space
                            // is read only up to that space.
                            string[] words = s3.Split(new[] { ' ', '=', ',' });

                            // A header such as "[Hardware2]" has no space, '=' or ',', so it
                            // splits into exactly one word and becomes the new section name.
                            num = words.Length;
                            // Only a line that is a single token changes s4, so a section header
                            // must stand alone on its line. Every other line is matched against
                            // the last header seen.
                            if (num == 1 && words[0] != "")
                                s4 = words[0].ToLower();

                            // deal with first block item
                            if (s4 == "[multipleunits]")
                            {
                                // Each section loop handles the header line itself first, then
                                // reads until end of file or the next '[' line. It leaves that
                                // header in s3 for the outer loop to dispatch.
                                while (true)
                                {
                                    // On the first pass this re-splits the header line itself,
                                    // which has one word and so sets nothing.
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                        s1 = words[0].ToLower();
                                        // Keys are compared after lowercasing, so "Total" and
                                        // "TOTAL" both match; the same holds for every key in the
                                        // sections below.
                                        if (s1 == "total")
                                        {
                                            // Unit count recorded when the file was saved; it is
                                            // used after reading to line units up by serial
                                            // number.
                                            TotalMSOOld = ConvertStringToInt(s2);
                                        }
                                    }
                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    // A line that begins with '[' ends this section and stays in
                                    // s3 for the outer loop to pick the next section.
                                    if (s3.StartsWith("["))
                                        break;
                                }
                            }
                            // deal with section data
                            else if (s4.StartsWith("[unit"))
                            {
                                // Unit index taken from the section name. Only this section checks
                                // 0..7; the other sections index vars.DSOD with m unchecked.
                                m = GetUnitNumFromSectionStg(s4);
                                // Same read-until-header pattern as [MultipleUnits]. The header
                                // line yields fewer than two words and is skipped.
                                while (true)
                                {
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    s2 = "";
                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                        // A header whose number is outside 0..7 still has its
                                        // lines consumed, but every key in it is ignored.
                                        if (m >= 0 && m < 8)
                                        {
                                            s1 = words[0].ToLower();
                                            switch (s1)
                                            {
                                                case "model":
                                                    // Model number for this slot, held only in
                                                    // modelNums.
                                                    modelNums[m] = ConvertStringToByte(s2);
                                                    break;
                                                case "sn":
                                                    // Serial numbers are kept per file slot to reorder
                                                    // vars.DSOD after reading. An "sn" key with no value
                                                    // leaves 0 in that slot.
                                                    serNums[m] = ConvertStringToInt(s2);
                                                    break;
                                                case "hw":
                                                    // Hardware code for this slot, held only in
                                                    // hardwares.
                                                    hardwares[m] = ConvertStringToByte(s2);
                                                    break;
                                            }
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }
                            }
                            // deal with section file
                            else if (s4.StartsWith("[file"))
                            {
                                // CaptureTime below uses this m, so a [file] section with a unit
                                // suffix targets that unit.
                                m = GetUnitNumFromSectionStg(s4);
                                // Keys are matched by their exact lowercased name; unknown keys
                                // are read and ignored.
                                while (true)
                                {
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    s2 = "";
                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                        s1 = words[0].ToLower();
                                        switch (s1)
                                        {
                                            case "fileversion":
                                                // Takes effect as soon as it is read, so only lines
                                                // after it see the real version. [hardware],
                                                // [display] and [data] test it while they are being
                                                // read.
                                                versionFromFile = ConvertStringToInt(s2);
                                                break;

                                            case "datalogmode":
                                                // This flag decides below whether memory traces and
                                                // memory display options are loaded, so [file] must
                                                // come before [display] and [data].
                                                Disp.DataLogFileOpen = ConvertStringToBoolean(s2);
                                                // The path is remembered only when the flag is true;
                                                // a later file without the flag leaves the earlier
                                                // path in place.
                                                if (Disp.DataLogFileOpen == true)
                                                    Disp.DataLogFileLastOpened = fname;
                                                break;

                                            case "capturetime":
                                                // Takes everything after the first 12 characters, so
                                                // the whole line, spaces included, is kept. This
                                                // depends on the key and separator being exactly 12
                                                // characters long, and a shorter line throws and
                                                // aborts the load.
                                                vars.DSOD[m].CaptureTime = s3.Substring(12, s3.Length - 12);  // don't think we need this
                                                break;
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }
                            }
                            // deal with section tdr
                            else if (s4.StartsWith("[tdr"))
                            {
                                // A [tdr] section takes its unit number like the others, with no
                                // range check before DSOD is indexed.
                                m = GetUnitNumFromSectionStg(s4);

                                while (true)
                                {
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    s2 = "";
                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                        s1 = words[0].ToLower();
                                        switch (s1)
                                        {
                                            case "mode":
                                                // TDR mode and velocity factor are stored as given,
                                                // without range checks.
                                                vars.DSOD[m].TDRMode = ConvertStringToByte(s2);
                                                break;
                                            case "velocity":
                                                vars.DSOD[m].TDRVelocityFactor = ConvertStringToDouble(s2);
                                                break;
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }
                            }
                            // deal with section hardware
                            else if (s4.StartsWith("[hardware"))
                            {
                                m = GetUnitNumFromSectionStg(s4);

                                while (true)
                                {
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    // Reset on each line so that a key-only line, which splits
                                    // into one word, counts as having no value.
                                    s2 = "";

                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                    }
                                    // Keys with an empty value are ignored in this section only,
                                    // so a blank entry keeps the current setting instead of being
                                    // converted.
                                    if (s2 != "")
                                    {
                                        // Keys without a value never reach this switch, so a blank
                                        // entry keeps whatever the unit already had.
                                        s1 = words[0].ToLower();
                                        switch (s1)
                                        {
                                            // Recognized and ignored, so the key is accepted
                                            // without changing anything.
                                            case "vbitactive":
                                                break;
                                            case "ch1disp":
                                                // Display[0] and Display[1] are read back at the end
                                                // for the active unit's CH1 and CH2 on and off menu
                                                // items.
                                                vars.DSOD[m].Display[0] = ConvertStringToBoolean(s2);
                                                break;
                                            case "ch2disp":
                                                vars.DSOD[m].Display[1] = ConvertStringToBoolean(s2);
                                                break;
                                            case "time/division(ns)":
                                                // Held as text and applied to the rate knob after
                                                // reading. Because it is a single value, the last
                                                // occurrence in any unit's section wins.
                                                TimeStr = s2;
                                                break;
                                            case "memsampleinterval(ns)":
                                                // Written to vars directly rather than to the unit,
                                                // so all units share these intervals and RIS factors
                                                // and the last section read sets them.
                                                vars.sampleIntervalMem = ConvertStringToInt(s2);
                                                break;
                                            case "memrisfactor":
                                                vars.RisFactorMem = ConvertStringToInt(s2);
                                                break;
                                            case "risfactor":
                                                vars.RisFactor = ConvertStringToInt(s2);
                                                break;
                                            case "triggersource":
                                                // Unknown trigger sources leave TrigChan and
                                                // TrigModeDSO unchanged, and the LA, I2C, SPI and OR
                                                // sources keep the previous TrigModeDSO.
                                                if (s2.ToLower() == "dso")
                                                {
                                                    // Analog sources set TrigChan 0 or 1, and the suffix
                                                    // sets TrigModeDSO: no suffix gives 0, "_ge" gives 1
                                                    // and "_lt" gives 2. For example, "dso2_lt" loads as
                                                    // TrigChan 1 with mode 2.
                                                    vars.DSOD[m].TrigChan = 0;       // channel 1 dso
                                                    vars.DSOD[m].TrigModeDSO = 0;
                                                }
                                                else
                                                    if (s2.ToLower() == "dso_ge")
                                                {
                                                    vars.DSOD[m].TrigChan = 0;       // channel 1 dso
                                                    vars.DSOD[m].TrigModeDSO = 1;
                                                }
                                                else
                                                        if (s2.ToLower() == "dso_lt")
                                                {
                                                    vars.DSOD[m].TrigChan = 0;       // channel 1 dso
                                                    vars.DSOD[m].TrigModeDSO = 2;
                                                }
                                                else
                                                            if (s2.ToLower() == "dso2")
                                                {
                                                    vars.DSOD[m].TrigChan = 1;       // channel 2 dso
                                                    vars.DSOD[m].TrigModeDSO = 0;
                                                }
                                                else
                                                                if (s2.ToLower() == "dso2_ge")
                                                {
                                                    vars.DSOD[m].TrigChan = 1;       // channel 2 dso
                                                    vars.DSOD[m].TrigModeDSO = 1;
                                                }
                                                else
                                                                    if (s2.ToLower() == "dso2_lt")
                                                {
                                                    vars.DSOD[m].TrigChan = 1;       // channel 2 dso
                                                    vars.DSOD[m].TrigModeDSO = 2;
                                                }
                                                else
                                                                       if (s2.ToLower() == "la")
                                                {
                                                    // Digital sources set only TrigChan, from 2 for "la"
                                                    // through 5 for "or".
                                                    vars.DSOD[m].TrigChan = 2;   // la
                                                }
                                                else
                                                                        if (s2.ToLower() == "i2c")
                                                {
                                                    vars.DSOD[m].TrigChan = 3;   // i2c
                                                }
                                                else
                                                                         if (s2.ToLower() == "spi")
                                                {
                                                    vars.DSOD[m].TrigChan = 4;   // spi
                                                }
                                                else
                                                                          if (s2.ToLower() == "or")
                                                {
                                                    vars.DSOD[m].TrigChan = 5;   // or
                                                }
                                                break;
                                            case "trigwidth":
                                                vars.DSOD[m].TrigWidth = ConvertStringToInt(s2);
                                                // Trigger widths below 3 are raised to 3, so a file
                                                // value of 0 or 1 loads as 3.
                                                if (vars.DSOD[m].TrigWidth < 3)
                                                    vars.DSOD[m].TrigWidth = 3;
                                                break;
                                            case "capturemode":
                                                byteVal = ConvertStringToByte(s2);
                                                // Capture mode is applied by clicking the button so
                                                // its handler runs; any value other than 0 or 2
                                                // selects Auto.
                                                switch (byteVal)
                                                {
                                                    case 0:
                                                        btnNormal.PerformClick();
                                                        break;
                                                    case 1:
                                                    default:
                                                        btnAuto.PerformClick();
                                                        break;
                                                    case 2:
                                                        btnSingle.PerformClick();
                                                        break;
                                                }
                                                break;
                                            case "trigoutsrc":
                                                // Trigger output source stored as given.
                                                vars.DSOD[m].TrigOutSrc = ConvertStringToByte(s2);
                                                break;
                                            case "trigposition(ns)":
                                                // Only the last trigger position in the file is
                                                // kept, because one value is shared by all units. It
                                                // is divided by the sample interval after reading.
                                                trigPosStr = s2;
                                                break;
                                            case "triglevel(mv)":
                                                // Trigger levels are kept as strings until after
                                                // reading because old files need the offset, which
                                                // may come later in the section, subtracted from
                                                // them.
                                                trigLevelStr1[m] = s2;
                                                break;
                                            case "triglevel2(mv)":
                                                trigLevelStr2[m] = s2;
                                                break;
                                            case "trigwordla":
                                                // s2 is passed by reference, so ValidateTrigWord may
                                                // change the text before it is stored.
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigLAWord = s2;
                                                break;
                                            case "lathreshold":
                                                // LA threshold kept as an unsigned 16-bit value.
                                                vars.DSOD[m].LAThreshold = ConvertStringToUshort(s2);
                                                break;
                                            case "trigspimode":
                                                vars.DSOD[m].TrigSPIMode = ConvertStringToByte(s2);
                                                break;
                                            case "lainvert0":
                                            case "lainvert1":
                                            case "lainvert2":
                                            case "lainvert3":
                                            case "lainvert4":
                                            case "lainvert5":
                                            case "lainvert6":
                                            case "lainvert7":
                                                // The channel digit is the 9th character of the key,
                                                // so "lainvert3" gives index 3.
                                                val = ConvertStringToByte(words[0].Substring(8, 1));
                                                // The channel index comes from the key, so it is
                                                // always 0..7. InvertLA is indexed by unit first and
                                                // then by channel.
                                                Setup.InvertLA[m][val] = ConvertStringToBoolean(s2);
                                                break;
                                            case "lachanname0":
                                            case "lachanname1":
                                            case "lachanname2":
                                            case "lachanname3":
                                            case "lachanname4":
                                            case "lachanname5":
                                            case "lachanname6":
                                            case "lachanname7":
                                                // The channel digit is the 11th character of the
                                                // key, so "lachanname5" gives index 5. The key's
                                                // original case does not matter for the digit.
                                                val = ConvertStringToByte(words[0].Substring(10, 1));
                                                // The name is taken from character 12 of the raw
                                                // line, so it keeps any spaces. This relies on
                                                // "lachannameN=" being exactly 12 characters.
                                                Setup.NameLA[m][val] = s3.Substring(12);
                                                break;
                                            case "spitrigword0":
                                                ValidateTrigWord(ref s2);
                                                // Each of the four SPI and four I2C trigger words
                                                // goes through the same check as the LA word before
                                                // it is stored in its slot.
                                                vars.DSOD[m].TrigSpiTrigWords[0] = s2;
                                                break;
                                            case "spitrigword1":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigSpiTrigWords[1] = s2;
                                                break;
                                            case "spitrigword2":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigSpiTrigWords[2] = s2;
                                                break;
                                            case "spitrigword3":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigSpiTrigWords[3] = s2;
                                                break;

                                            case "i2ctrigword0":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigI2CTrigWords[0] = s2;
                                                break;
                                            case "i2ctrigword1":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigI2CTrigWords[1] = s2;
                                                break;
                                            case "i2ctrigword2":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigI2CTrigWords[2] = s2;
                                                break;
                                            case "i2ctrigword3":
                                                ValidateTrigWord(ref s2);
                                                vars.DSOD[m].TrigI2CTrigWords[3] = s2;
                                                break;

                                            case "vdiv(mv)":
                                                // Volts per division for each channel, in millivolts
                                                // as the key names it, stored without range checks.
                                                vars.DSOD[m].vDiv[0] = ConvertStringToDouble(s2);
                                                break;
                                            case "vdiv2(mv)":
                                                vars.DSOD[m].vDiv[1] = ConvertStringToDouble(s2);
                                                break;

                                            case "offsetvoltage(mv)":
                                                // Stored in two forms: as text, for the old-format
                                                // trigger level correction after reading, and as a
                                                // number, which the [data] section adds back to
                                                // samples of version 2 and later files.
                                                offset1Stg[m] = s2;
                                                vars.DSOD[m].OffsetDbl[0] = ConvertStringToDouble(s2);
                                                break;

                                            case "offsetvoltage2(mv)":
                                                offset2Stg[m] = s2;
                                                vars.DSOD[m].OffsetDbl[1] = ConvertStringToDouble(s2);
                                                break;

                                            case "coupling":
                                                // The coupling menu items are shared by all units; a
                                                // file with several units leaves the last unit's
                                                // coupling selected.
                                                if (s2.ToLower() == "ac")
                                                    toolStripCoupleAC.PerformClick();
                                                else
                                                    toolStripCoupleDC.PerformClick();
                                                break;

                                            case "coupling2":
                                                // The second channel uses its own AC and DC menu
                                                // items, with the same shared-menu behavior as
                                                // "coupling".
                                                if (s2.ToLower() == "ac")
                                                    toolStripCoupleAC2.PerformClick();
                                                else
                                                    toolStripCoupleDC2.PerformClick();
                                                break;

                                            case "triggerslope":        // old file format, can remove after a while
                                                // Old files used one slope for every trigger source.
                                                // The check needs "fileversion" to appear in an
                                                // earlier [file] section, because versionFromFile is
                                                // still 0 before that.
                                                if (versionFromFile < 4)
                                                {
                                                    // All six slope slots, 0..5, get the same value from
                                                    // the single old key.
                                                    for (j = 0; j < 6; j++)
                                                    {
                                                        // Any value other than "rising" counts as falling
                                                        // and stores slope 1.
                                                        if (s2.ToLower() == "rising")
                                                        {
                                                            vars.DSOD[m].TrigSlope[j] = 0;
                                                        }
                                                        else
                                                        {
                                                            vars.DSOD[m].TrigSlope[j] = 1;
                                                        }
                                                    }
                                                }
                                                break;
                                            case "triggerslopedso1":
                                                // Slot numbers follow TrigChan: 0 and 1 for the
                                                // analog channels, 2 for LA, 3 for I2C and 4 for
                                                // SPI. Any text other than "rising" gives 1.
                                                if (s2.ToLower() == "rising")
                                                {
                                                    vars.DSOD[m].TrigSlope[0] = 0;
                                                }
                                                else
                                                {
                                                    vars.DSOD[m].TrigSlope[0] = 1;
                                                }
                                                break;

                                            case "triggerslopedso2":
                                                if (s2.ToLower() == "rising")
                                                {
                                                    vars.DSOD[m].TrigSlope[1] = 0;
                                                }
                                                else
                                                {
                                                    vars.DSOD[m].TrigSlope[1] = 1;
                                                }
                                                break;
                                            case "triggerslopela":
                                                // For the LA, I2C and SPI slopes the file stores
                                                // true or false, and true maps to slope 0, the same
                                                // as "rising" for the analog channels.
                                                if (s2.ToLower() == "true")
                                                {
                                                    // Any value other than "true", in any case, gives
                                                    // slope 1.
                                                    vars.DSOD[m].TrigSlope[2] = 0;
                                                }
                                                else
                                                {
                                                    vars.DSOD[m].TrigSlope[2] = 1;
                                                }
                                                break;
                                            case "triggerslopei2c":
                                                if (s2.ToLower() == "true")
                                                {
                                                    vars.DSOD[m].TrigSlope[3] = 0;
                                                }
                                                else
                                                {
                                                    vars.DSOD[m].TrigSlope[3] = 1;
                                                }
                                                break;
                                            case "triggerslopespi":
                                                if (s2.ToLower() == "true")
                                                {
                                                    vars.DSOD[m].TrigSlope[4] = 0;
                                                }
                                                else
                                                {
                                                    vars.DSOD[m].TrigSlope[4] = 1;
                                                }
                                                break;
                                            case "probeattenuation":
                                                // Probe attenuation per channel. After reading, the
                                                // values 1 and 10 select the matching menu items for
                                                // the active unit only.
                                                vars.DSOD[m].ProbeAttn[0] = ConvertStringToInt(s2);
                                                break;
                                            case "probeattenuation2":
                                                vars.DSOD[m].ProbeAttn[1] = ConvertStringToInt(s2);
                                                break;
                                            case "pgstartposition":
                                                // Pattern generator start and end positions are
                                                // stored as given and are not compared with the 1024
                                                // rows kept from [datapg].
                                                vars.DSOD[m].PGStart = ConvertStringToInt(s2);
                                                break;
                                            case "pgendposition":
                                                vars.DSOD[m].PGEnd = ConvertStringToInt(s2);
                                                break;
                                            case "pgloop":
                                                vars.DSOD[m].PGLoopCnt = ConvertStringToByte(s2);
                                                break;
                                            case "pgloopmode":
                                                vars.DSOD[m].PGLoopMode = ConvertStringToByte(s2);
                                                break;
                                            case "pgrate(ns)":
                                                // Pattern generator sample interval in nanoseconds,
                                                // stored as given.
                                                vars.DSOD[m].PGsampleInterval = ConvertStringToInt(s2);
                                                break;
                                            case "pgstartmode":
                                                // s1 is reused here for the lowercased value, not
                                                // the key.
                                                s1 = s2.ToLower();
                                                switch (s1)
                                                {
                                                    case "manualmode":
                                                        // An unknown value leaves PGStartMode as it was, and
                                                        // the button visibility below is still decided from
                                                        // that earlier mode.
                                                        vars.DSOD[m].PGStartMode = 3;
                                                        break;

                                                    case "dsotrig":
                                                        vars.DSOD[m].PGStartMode = 2;
                                                        break;

                                                    case "syncwithmso":
                                                        vars.DSOD[m].PGStartMode = 1;
                                                        break;

                                                    case "off":
                                                        vars.DSOD[m].PGStartMode = 0;
                                                        break;
                                                }

                                                // Manual start shows the Go/Stop button. Any other
                                                // mode first stops a running pattern generator and
                                                // then hides the button, so it cannot be left
                                                // running with no control.
                                                if (vars.DSOD[m].PGStartMode == 3)
                                                    btnPG_GO_STOP.Visible = true;
                                                else
                                                {
                                                    if (vars.GoStatPG == 1) // PG is on
                                                        btnPG_GO_STOP.PerformClick();
                                                    btnPG_GO_STOP.Visible = false;
                                                }
                                                break;

                                            case "pgoutputenablebits":
                                                // Output enable bits stored as one byte.
                                                vars.DSOD[m].PGOutputEnable = ConvertStringToByte(s2);
                                                break;

                                            case "pgspisamplesperclock":
                                                vars.DSOD[m].pgSPISamplesPerClock = ConvertStringToUshort(s2);
                                                break;

                                            case "pgspimode":
                                                vars.DSOD[m].PGSpiMode = ConvertStringToByte(s2);
                                                break;

                                            case "pgspicsactivelow":
                                                vars.DSOD[m].PGSPiCsActiveLow = ConvertStringToBoolean(s2);
                                                break;

                                            case "pgspicssetinactivebits":
                                                vars.DSOD[m].PGSPiCsSetInactiveSamples = ConvertStringToBoolean(s2);
                                                break;

                                            case "fftwindow":
                                                // The value goes to the combo box first and then to
                                                // the unit field; a value outside the item range
                                                // throws and aborts the load.
                                                vars.DSOD[m].FFTwindow =
                                                    toolStripFFTWindow.SelectedIndex = ConvertStringToInt(s2);
                                                break;

                                            case "fftmode":

                                                // The combo box index is set first, and the same
                                                // integer, cast to a byte, is stored as the unit's
                                                // FFT mode.
                                                vars.DSOD[m].FFTMode =
                                                    (byte)(toolStripFFTType.SelectedIndex = ConvertStringToInt(s2));
                                                break;

                                            case "fftdcsuppression":
                                                vars.DSOD[m].FFTDCSuppression = ConvertStringToBoolean(s2);
                                                break;

                                            case "fftavgstat":
                                                vars.DSOD[m].FFTAvgStat[0] = ConvertStringToBoolean(s2);
                                                break;

                                            case "fftavgstat2":
                                                vars.DSOD[m].FFTAvgStat[1] = ConvertStringToBoolean(s2);
                                                break;

                                            case "fftavgresetcount":
                                                vars.DSOD[m].FFTAvgResetCount[0] = ConvertStringToInt(s2);
                                                break;

                                            case "fftavgresetcount2":
                                                vars.DSOD[m].FFTAvgResetCount[1] = ConvertStringToInt(s2);
                                                break;

                                            case "fftdispfftbuf":
                                                bool fftDispFFT = ConvertStringToBoolean(s2);
                                                // The menu item is clicked only when the file
                                                // differs from the current state, because each click
                                                // toggles the setting.
                                                if (fftDispFFT != vars.DSOD[m].FFTDispFFTBuf[0])
                                                    FFTDispFFT.PerformClick();

                                                break;
                                            case "fftdispfftbuf2":
                                                // fftDispFFT is reused for each of these flags. Each
                                                // menu item is paired with the field and channel
                                                // index it toggles.
                                                fftDispFFT = ConvertStringToBoolean(s2);
                                                if (fftDispFFT != vars.DSOD[m].FFTDispFFTBuf[1])
                                                    FFTDispFFT2.PerformClick();
                                                break;
                                            case "fftdispmem":
                                                fftDispFFT = ConvertStringToBoolean(s2);
                                                if (fftDispFFT != vars.DSOD[m].FFTDispMem[0])
                                                    FFTDispMemory.PerformClick();
                                                break;
                                            case "fftdispmem2":
                                                fftDispFFT = ConvertStringToBoolean(s2);
                                                if (fftDispFFT != vars.DSOD[m].FFTDispMem[1])
                                                    FFTDispMemory2.PerformClick();
                                                break;
                                            case "fftdispavg":
                                                fftDispFFT = ConvertStringToBoolean(s2);
                                                if (fftDispFFT != vars.DSOD[m].FFTDispAvg[0])
                                                    FFTDispAvg.PerformClick();
                                                break;
                                            case "fftdispavg2":
                                                fftDispFFT = ConvertStringToBoolean(s2);
                                                if (fftDispFFT != vars.DSOD[m].FFTDispAvg[1])
                                                    FFTDispAvg2.PerformClick();
                                                break;

                                            case "fftcustomvertscale":
                                                fftDispFFT = ConvertStringToBoolean(s2);

                                                // Without advanced menus the custom vertical FFT
                                                // scale is always forced off, whatever the file
                                                // says.
                                                if (Disp.EnableAdvancedMenus)
                                                    Disp.FFTCustomVertScale = fftDispFFT;
                                                else
                                                    Disp.FFTCustomVertScale = false;   // always default to off
                                                break;

                                            case "fftcustomvertscalenum":
                                                Disp.FFTCustomVertScaleTxt = s2;
                                                try
                                                {
                                                    // A scale number that cannot be parsed keeps its
                                                    // previous value, while the text is still replaced.
                                                    Disp.FFTCustomVertScaleNum = Convert.ToDouble(Disp.FFTCustomVertScaleTxt);
                                                }
                                                catch { }
                                                break;

                                            case "fftcustomvertunits":
                                                // Units text is stored as read; because s2 stops at
                                                // the first space, only the first word of the value
                                                // is kept.
                                                Disp.FFTCustomVertUnits = s2;
                                                break;

                                            case "fftmath":
                                                // The first channel's math mode drives the AVG minus
                                                // MEM and MEM minus AVG menu checks, which end up as
                                                // an exclusive pair or both cleared.
                                                byteVal = ConvertStringToByte(s2);
                                                // fftmath values other than 0, 1 or 2 change neither
                                                // the menu checks nor FFTMath.
                                                if (byteVal == 0)
                                                {
                                                    FFTDispAVGminusMEM.Checked = false;
                                                    FFTDispMEMminusAVG.Checked = false;
                                                    vars.DSOD[m].FFTMath[0] = byteVal;
                                                }
                                                else if (byteVal == 1)
                                                {
                                                    FFTDispAVGminusMEM.Checked = true;
                                                    FFTDispMEMminusAVG.Checked = false;
                                                    vars.DSOD[m].FFTMath[0] = byteVal;
                                                }
                                                else if (byteVal == 2)
                                                {
                                                    FFTDispAVGminusMEM.Checked = false;
                                                    FFTDispMEMminusAVG.Checked = true;
                                                    vars.DSOD[m].FFTMath[0] = byteVal;
                                                }
                                                break;


                                            case "fftmath2":
                                                // The second channel repeats the same mapping onto
                                                // its own pair of menu items and FFTMath[1].
                                                byteVal = ConvertStringToByte(s2);
                                                if (byteVal == 0)
                                                {
                                                    FFTDispAVGminusMEM2.Checked = false;
                                                    FFTDispMEMminusAVG2.Checked = false;
                                                    vars.DSOD[m].FFTMath[1] = byteVal;
                                                }
                                                else if (byteVal == 1)
                                                {
                                                    FFTDispAVGminusMEM2.Checked = true;
                                                    FFTDispMEMminusAVG2.Checked = false;
                                                    vars.DSOD[m].FFTMath[1] = byteVal;
                                                }
                                                else if (byteVal == 2)
                                                {
                                                    FFTDispAVGminusMEM2.Checked = false;
                                                    FFTDispMEMminusAVG2.Checked = true;
                                                    vars.DSOD[m].FFTMath[1] = byteVal;
                                                }
                                                break;
                                        }
                                    }
                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }
                            }

                            // deal with section display
                            else if (s4.StartsWith("[display"))
                            {
                                m = GetUnitNumFromSectionStg(s4);

                                while (true)
                                {
                                    words = s3.Split(new[] { ' ', '=', ',' });
                                    num = words.Length;
                                    s2 = "";
                                    if (num >= 2)
                                    {
                                        s2 = words[1];
                                        // Any key that starts with "color" takes this path,
                                        // including unknown ones, which then match no case and are
                                        // ignored.
                                        if (words[0].ToLower().StartsWith("color"))
                                        {
                                            // A color needs four numbers after the key, so a line
                                            // with fewer is ignored. The numbers are taken as
                                            // alpha, red, green and blue in that order.
                                            if (num >= 5)
                                            {
                                                // Color.FromArgb throws when a component is outside
                                                // 0..255, which aborts the rest of the load through
                                                // the outer catch. For example,
                                                // "ColorGrid=255,64,64,64" splits into five words
                                                // and gives alpha 255 with red, green and blue each
                                                // 64.
                                                a = ConvertStringToInt(words[1]);
                                                b = ConvertStringToInt(words[2]);
                                                c = ConvertStringToInt(words[3]);
                                                d = ConvertStringToInt(words[4]);

                                                s1 = words[0].ToLower();
                                                switch (s1)
                                                {
                                                    case "colorcura":
                                                        Setup.SetColor(m, 1, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorcurb":
                                                        Setup.SetColor(m, 2, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colortext":
                                                        Setup.SetColor(m, 0, Color.FromArgb(a, b, c, d));
                                                        break;

                                                    case "colorcurtrig":
                                                    case "colortrig":
                                                        // Both key spellings load into the same color slot.
                                                        Setup.SetColor(m, 8, Color.FromArgb(a, b, c, d));
                                                        break;

                                                    // The grid color is also written to slot 4, so an
                                                    // older file without colordsovgrid still sets both
                                                    // grid colors. A later colordsovgrid line overrides
                                                    // slot 4.
                                                    case "colorgrid":
                                                        Setup.SetColor(m, 3, Color.FromArgb(a, b, c, d));
                                                        Setup.SetColor(m, 4, Color.FromArgb(a, b, c, d));
                                                        break;

                                                    case "coloroffset":
                                                        Setup.SetColor(m, 13, Color.FromArgb(a, b, c, d));
                                                        break;

                                                    case "colorbackgroundpgout":
                                                        Setup.SetColor(m, 7, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorbackground":
                                                        Setup.SetColor(m, 6, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colordso":
                                                        Setup.SetColor(m, 9, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colordsomem":
                                                        Setup.SetColor(m, 10, Color.FromArgb(a, b, c, d));
                                                        break;

                                                    case "colordso2":
                                                        Setup.SetColor(m, 14, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colordsomem2":
                                                        Setup.SetColor(m, 15, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla1":
                                                        Setup.SetColor(m, 27, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla2":
                                                        Setup.SetColor(m, 28, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla3":
                                                        Setup.SetColor(m, 29, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla4":
                                                        Setup.SetColor(m, 30, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla5":
                                                        Setup.SetColor(m, 31, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla6":
                                                        Setup.SetColor(m, 32, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla7":
                                                        Setup.SetColor(m, 33, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorla8":
                                                        Setup.SetColor(m, 34, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorvgrid":
                                                    case "colordsovgrid":
                                                        Setup.SetColor(m, 4, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfft":
                                                        Setup.SetColor(m, 19, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftavg":
                                                        Setup.SetColor(m, 20, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftmem":
                                                        Setup.SetColor(m, 21, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftmath":
                                                        Setup.SetColor(m, 22, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfft2":
                                                        Setup.SetColor(m, 23, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftavg2":
                                                        Setup.SetColor(m, 24, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftmem2":
                                                        Setup.SetColor(m, 25, Color.FromArgb(a, b, c, d));
                                                        break;
                                                    case "colorfftmath2":
                                                        Setup.SetColor(m, 26, Color.FromArgb(a, b, c, d));
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // For the keys below, words[1] and s2 hold the same
                                            // value.
                                            s1 = words[0].ToLower();
                                            switch (s1)
                                            {
                                                case "prncolormode":
                                                    // Any value other than "bw" or "userdef" selects
                                                    // scheme 0.
                                                    s1 = words[1].ToLower();
                                                    switch (s1)
                                                    {
                                                        case "color":
                                                        default:
                                                            Disp.PrintColorScheme = 0;
                                                            break;
                                                        case "bw":
                                                            Disp.PrintColorScheme = 1;
                                                            break;
                                                        case "userdef":
                                                            Disp.PrintColorScheme = 2;
                                                            break;
                                                    }

                                                    break;

                                                // STARTUP PROGRAM SCREEN POSITION

                                                case "width":
                                                    val = ConvertStringToInt(s2);
                                                    // Width and height are kept at least 400 so the
                                                    // restored window is never too small to use.
                                                    if (val <= 400)
                                                        val = 400;
                                                    // Size and position are set on the form right away.
                                                    // They are fitted to the virtual screen only after
                                                    // the whole file has been read.
                                                    this.Width = val;
                                                    break;

                                                case "height":
                                                    val = ConvertStringToInt(s2);
                                                    if (val <= 400)
                                                        val = 400;
                                                    this.Height = val;
                                                    break;

                                                case "left":
                                                    val = ConvertStringToInt(s2);

                                                    // Left is not checked here; it is brought onto the
                                                    // virtual screen after the whole file is read.
                                                    this.Left = val;
                                                    break;

                                                case "top":
                                                    val = ConvertStringToInt(s2);
                                                    // A negative saved top loads as 0. Values too far
                                                    // down are handled later by the virtual screen
                                                    // checks.
                                                    if (val <= 0)
                                                        val = 0;
                                                    this.Top = val;
                                                    break;

                                                //--------------------------- DISPLAY PAGE ----------------------------------

                                                //VISUAL

                                                case "timeorsamples":
                                                    // TimeOrSamples and, below, KnobControlStyle are
                                                    // stored as char values rather than numbers.
                                                    Disp.TimeOrSamples = ConvertStringToChar(s2);
                                                    break;

                                                case "screenshotfiletype":
                                                    // Screenshot file type stored as an integer code.
                                                    Disp.ScreenShotFileType = ConvertStringToInt(s2);
                                                    break;

                                                case "knobcontrolstyle":

                                                    Disp.KnobControlStyle = ConvertStringToChar(s2);

                                                    // The knob dimensions depend on the style, so the
                                                    // knobs are resized and then redrawn.
                                                    knobOffset.setDimensions();
                                                    knobRate.setDimensions();
                                                    knobTriggerLevel.setDimensions();
                                                    knobVDiv.setDimensions();

                                                    knobOffset.Invalidate();
                                                    knobRate.Invalidate();
                                                    knobTriggerLevel.Invalidate();
                                                    knobVDiv.Invalidate();

                                                    break;

                                                case "pgselstartaddr":
                                                    // Pattern selection range, in addresses and
                                                    // channels, stored as given.
                                                    Disp.PGSelectionStartAddr = ConvertStringToInt(s2);
                                                    break;

                                                case "pgselendaddr":
                                                    Disp.PGSelectionEndAddr = ConvertStringToInt(s2);
                                                    break;

                                                case "pgselfirstch":
                                                    Disp.PGSelectionFirstCh = ConvertStringToInt(s2);
                                                    break;

                                                case "pgsellastch":
                                                    Disp.PGSelectionLastCh = ConvertStringToInt(s2);
                                                    break;

                                                case "fftvertzoomdex":
                                                    // The combo box index is set first. As with the FFT
                                                    // window, a value outside its item range throws and
                                                    // aborts the load.
                                                    Disp.FFTVertZoomDex =
                                                        cbFFTVertscale.SelectedIndex = ConvertStringToInt(s2);
                                                    break;

                                                // PAGE OPTIONS

                                                case "dispdsomem":
                                                    // When a data log is open, the saved memory display
                                                    // flags are used only if loading memory from data
                                                    // log files is enabled.
                                                    if (Disp.DataLogFileOpen == false || Disp.LoadMemoryFromDatalogFiles == true)
                                                    {
                                                        Disp.DispDSOMem = ConvertStringToBoolean(s2);
                                                        displayDSOMemoryToolStripMenuItem.Checked = Disp.DispDSOMem;
                                                    }
                                                    // With more than one unit connected, the memory
                                                    // displays are always turned off, whatever the file
                                                    // says.
                                                    if (vars.TotalMSO > 1)
                                                    {
                                                        Disp.DispDSOMem = false;
                                                        displayDSOMemoryToolStripMenuItem.Checked = Disp.DispDSOMem;
                                                    }
                                                    break;

                                                case "ladisptimingmem":
                                                    // The same data-log and multiple-unit rules as
                                                    // "dispdsomem", applied to the LA memory display.
                                                    if (Disp.DataLogFileOpen == false || Disp.LoadMemoryFromDatalogFiles == true)
                                                    {
                                                        Disp.LADispTimingMem = ConvertStringToBoolean(s2);
                                                        displayLAMemoryToolStripMenuItem.Checked = Disp.LADispTimingMem;
                                                    }
                                                    if (vars.TotalMSO > 1)
                                                    {
                                                        Disp.LADispTimingMem = false;
                                                        displayLAMemoryToolStripMenuItem.Checked = Disp.LADispTimingMem;
                                                    }
                                                    break;

                                                //MEASUREMENTS

                                                case "linethickness":
                                                    // Line thickness stored without limits.
                                                    Disp.LineThickness = ConvertStringToInt(s2);
                                                    break;

                                                case "measurementdisprange":
                                                    Disp.MeasurementDispRange = ConvertStringToByte(s2);
                                                    break;

                                                case "measurementdisptimediv":
                                                    // Measurement flags are stored by a fixed index that
                                                    // does not follow the key order; for example,
                                                    // falling pulse width is 17 and rising is 18.
                                                    Disp.Measurements[13] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcura":
                                                    Disp.Measurements[0] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcurb":
                                                    Disp.Measurements[1] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcurab":
                                                    Disp.Measurements[2] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispfreq":
                                                    Disp.Measurements[3] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcycles":
                                                    Disp.Measurements[4] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispperiod":
                                                    Disp.Measurements[5] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdisppulsewidthrising":
                                                    Disp.Measurements[18] = ConvertStringToBoolean(s2);
                                                    break;
                                                case "measurementdisppulsewidthfalling":
                                                    Disp.Measurements[17] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispmin":
                                                    Disp.Measurements[6] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispmax":
                                                    Disp.Measurements[7] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdisppeak":
                                                    Disp.Measurements[8] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispmean":
                                                    Disp.Measurements[9] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispmedian":
                                                    Disp.Measurements[10] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdisprisetime":
                                                    Disp.Measurements[12] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispfalltime":
                                                    Disp.Measurements[11] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispacrms":
                                                    Disp.Measurements[14] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcurabphase":
                                                    Disp.Measurements[19] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispcuradeg":
                                                    // The cursor A degree setting is stored as an
                                                    // integer, unlike the flags around it.
                                                    Disp.CurADegree = ConvertStringToInt(s2);
                                                    break;

                                                case "measurementdispvat":
                                                    Disp.Measurements[15] = ConvertStringToBoolean(s2);
                                                    break;

                                                case "measurementdispvbt":
                                                    Disp.Measurements[16] = ConvertStringToBoolean(s2);
                                                    break;
                                                case "displapulsewidth":
                                                    // Converted as an int and then cast to short, so
                                                    // values outside the short range wrap.
                                                    Disp.DispLAPulseWidth = (short)ConvertStringToInt(s2);
                                                    break;
                                                // LINES
                                                case "displaycursoravoltage":
                                                    // Cursor readout flags are stored as given.
                                                    Disp.DispCurAVolt = ConvertStringToBoolean(s2);
                                                    break;

                                                case "displaycursorbvoltage":
                                                    Disp.DispCurBVolt = ConvertStringToBoolean(s2);
                                                    break;

                                                case "displaycursoratime":
                                                    Disp.DispCurATime = ConvertStringToBoolean(s2);
                                                    break;

                                                case "displaycursorbtime":
                                                    Disp.DispCurBTime = ConvertStringToBoolean(s2);
                                                    break;

                                                case "absolutetime":
                                                    Disp.AbsoluteTime = ConvertStringToBoolean(s2);
                                                    break;

                                                case "spidisp":
                                                    var spiDisp = ConvertStringToBoolean(s2);
                                                    // These toggle buttons are clicked only when they
                                                    // differ from the file, so their handlers switch the
                                                    // decoders to the saved state.
                                                    if (btnSPI.Checked != spiDisp)
                                                        btnSPI.PerformClick();
                                                    break;

                                                case "i2cdisp":
                                                    var i2cDisp = ConvertStringToBoolean(s2);
                                                    if (btnI2C.Checked != i2cDisp)
                                                        btnI2C.PerformClick();
                                                    break;

                                                case "ladispstatelist":
                                                    var laDispStatelist = ConvertStringToBoolean(s2);
                                                    if (btnStatelist.Checked != laDispStatelist)
                                                        btnStatelist.PerformClick();
                                                    break;

                                                case "displaymode":

                                                    byteVal = ConvertStringToByte(s2);
                                                    // The display mode is chosen by clicking the mode
                                                    // button. Unknown values keep the current mode.
                                                    switch (byteVal)
                                                    {
                                                        // Each case clicks its mode button so that the
                                                        // button's handler switches the view. The byte
                                                        // values come from DispModes.
                                                        case (byte)DispModes.DISP_DSO_TIMING:
                                                            btnTimingDSO.PerformClick();
                                                            break;
                                                        case (byte)DispModes.DISP_LA_TIMING:
                                                            btnTimingLA.PerformClick();
                                                            break;
                                                        case (byte)DispModes.DISP_MSO_TIMING:
                                                            btnTimingMSO.PerformClick();
                                                            break;
                                                        case (byte)DispModes.DISP_FFT:
                                                            btnFFT.PerformClick();
                                                            break;
                                                        case (byte)DispModes.DISP_TDR:
                                                            btnTDR.PerformClick();
                                                            break;
                                                        case (byte)DispModes.DISP_XY:
                                                            btnXY.PerformClick();
                                                            break;
                                                    }
                                                    break;

                                                case "vertscrollpos":
                                                    // Scroll positions are only stored here. ScrollPos
                                                    // reaches its scroll bar after reading, and the
                                                    // others are not set on any control in this method.
                                                    Disp.VertScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "pgscrollpos":
                                                    Disp.PGScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "scrollpos":
                                                    Disp.ScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "statescrollpos":
                                                    Disp.StatelistScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "spiscrollpos":
                                                    Disp.SPIScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "i2cscrollpos":
                                                    Disp.I2CScrollPos = ConvertStringToInt(s2);
                                                    break;

                                                case "i2caddressbits":
                                                    // Number of address bits used for I2C decoding,
                                                    // stored as given.
                                                    Disp.I2CAddressDecodeBits = ConvertStringToInt(s2);
                                                    break;

                                                case "curapos":
                                                    Disp.CurAPos = ConvertStringToInt(s2);
                                                    // Setting the scroll bar throws if the value is
                                                    // outside its Minimum to Maximum range, and that
                                                    // aborts the load.
                                                    sbTimeCurA.Value = Disp.CurAPos;
                                                    break;

                                                case "curbpos":
                                                    Disp.CurBPos = ConvertStringToInt(s2);
                                                    // As with cursor A, the value goes to Disp and then
                                                    // to sbTimeCurB, which throws if it is out of range.
                                                    sbTimeCurB.Value = Disp.CurBPos;
                                                    break;

                                                case "curavoltsraw":
                                                    // Raw voltage cursor positions from version 4 and
                                                    // later files. They are written to the vertical
                                                    // cursor scroll bars after the window has been
                                                    // fitted.
                                                    Disp.CurAVoltsPosDbl = ConvertStringToDouble(s2);
                                                    break;

                                                case "curbvoltsraw":
                                                    Disp.CurBVoltsPosDbl = ConvertStringToDouble(s2);
                                                    break;

                                                case "spibitorderlsbmsb":
                                                    Disp.SPIBitOrderLSBMSB = ConvertStringToBoolean(s2);
                                                    break;

                                                // The following lines are for backward compatibility with previos SW versions
                                                // These lines will read in header file information from old programs
                                                // They can be eliminiated after enough time passes

                                                // cursors start
                                                case "curavolts":
                                                    // Version 4 and later files store raw cursor
                                                    // positions instead. Older ones keep these voltages,
                                                    // which are converted to raw positions after the
                                                    // form is fitted.
                                                    if (versionFromFile >= 4)
                                                    {
                                                        break;
                                                    }
                                                    curAVolts = ConvertStringToDouble(s2);
                                                    break;

                                                case "curbvolts":
                                                    if (versionFromFile >= 4)
                                                    {
                                                        break;
                                                    }
                                                    curBVolts = ConvertStringToDouble(s2);
                                                    break;

                                                case "horzzoomstyle":
                                                    // Unknown zoom styles click nothing and leave the
                                                    // current zoom.
                                                    s1 = words[1].ToLower();
                                                    switch (s1)
                                                    {
                                                        case "fittowin":
                                                            ZoomFit.PerformClick();
                                                            break;
                                                        case "zoom1to1":
                                                            Zoom1to1.PerformClick();
                                                            break;
                                                        case "zoom1to2expand":
                                                            Zoom1to2.PerformClick();
                                                            break;
                                                        case "zoom1to5expand":
                                                            Zoom1to5.PerformClick();
                                                            break;
                                                        case "zoom1to10expand":
                                                            Zoom1to10.PerformClick();
                                                            break;
                                                    }
                                                    break;

                                                case "horzzoomstylepg":
                                                    s1 = words[1].ToLower();
                                                    switch (s1)
                                                    {
                                                        case "fittowin":
                                                            // The pattern view's zoom is only stored, as 0..4 in
                                                            // the same order as the main zoom buttons, and
                                                            // nothing is clicked.
                                                            Disp.HorzZoomStylePG = 0;
                                                            break;
                                                        case "zoom1to1":
                                                            Disp.HorzZoomStylePG = 1;
                                                            break;
                                                        case "zoom1to2expand":
                                                            Disp.HorzZoomStylePG = 2;
                                                            break;
                                                        case "zoom1to5expand":
                                                            Disp.HorzZoomStylePG = 3;
                                                            break;
                                                        case "zoom1to10expand":
                                                            Disp.HorzZoomStylePG = 4;
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }

                            }

                            // deal with section pgdata
                            else if (s4.StartsWith("[datapg"))
                            {
                                // "[datapg" is tested before "[data" because a "[datapg" header
                                // would also match "[data".
                                m = GetUnitNumFromSectionStg(s4);

                                while (true)
                                {
                                    // Pattern rows are split on commas only, so units and spaces
                                    // are trimmed from each cell afterwards.
                                    words = s3.Split(new[] { ',' });
                                    // Rows fill pattern slots. For example, "12,0,1,0,3,0" has six
                                    // cells and gives row 12, wave type 1 from the third cell and
                                    // I/O value 3 from the fifth, which is then widened to 255.
                                    num = words.Length;

                                    // Needs more than two cells and skips the "index" header row.
                                    if (num > 2 && words[0].ToLower() != "index")
                                    {
                                        for (j = 0; j < num; j++)
                                            words[j] = words[j].Trim(str1.ToCharArray());

                                        if (num >= 4)
                                        {
                                            try
                                            {
                                                // A row index that cannot be parsed reuses the
                                                // running counter, so such rows fill consecutive
                                                // slots after the last good index.
                                                val = ConvertStringToInt(words[0]);
                                            }
                                            catch { val = indx; }
                                            // indx becomes one past the row just read, so a
                                            // following row with an index that cannot be converted
                                            // lands in the next slot.
                                            indx = val;
                                            indx++;

                                            try
                                            {
                                                // Inside num >= 4 this is always false, so the wave
                                                // type always comes from the third cell.
                                                if (num <= 3)
                                                    waveType = 0;
                                                else
                                                    waveType = ConvertStringToByte(words[2]);
                                            }
                                            catch
                                            {
                                                waveType = 0; // for versions < 0.10.0
                                            }

                                            try
                                            {
                                                // The I/O cell is read only when a row has six or
                                                // more cells; rows of four or five cells store 0.
                                                if (num <= 5)
                                                    DataHasIOStuff = 0; // for versions <= 0.10.0
                                                else
                                                    DataHasIOStuff = ConvertStringToByte(words[4]);
                                            }
                                            catch
                                            {
                                                DataHasIOStuff = 0; // for when versions <= 0.10.0 don't pass in data
                                            }

                                            // Any I/O value other than 0 is widened to 255, the
                                            // all-outputs value.
                                            if (DataHasIOStuff > 0 && DataHasIOStuff < 255) // added 5/20/2020 to correct an initialization bug for versions <= 0.9.9
                                                DataHasIOStuff = 255;

                                            // Only rows 0..1023 are stored; rows outside that
                                            // range are read but dropped.
                                            if (val >= 0 && val < 1024)
                                            {
                                                // m is not checked here, so the header's unit number
                                                // must already be a valid DSOD index.
                                                vars.DSOD[m].PGData[val] = waveType;
                                                vars.DSOD[m].PGIOMode[val] = DataHasIOStuff;
                                            }
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }

                            }
                            else if (s4.StartsWith("[data"))
                            {
                                m = GetUnitNumFromSectionStg(s4);

                                while (true)
                                {
                                    // Sample rows need at least four cells. For example,
                                    // "5,120mV,3" has three and is skipped, even when the header
                                    // has named those columns.
                                    words = s3.Split(new[] { ',' });
                                    num = words.Length;

                                    // The header row maps column names to positions. A file that
                                    // has data rows but no header row loads no samples except
                                    // zeros.
                                    if (words[0].ToLower() == "index")
                                    {
                                        // Each cell is lowercased but not trimmed before it is
                                        // compared, so "Index, DSO(mV)", with a space after the
                                        // comma, does not set the analog column.
                                        for (j = 0; j < num; j++)
                                        {
                                            switch (words[j].ToLower())
                                            {
                                                case ("dso(mv)"):
                                                    hasAnalogColumn = true;
                                                    analogVoltsColumn = j;
                                                    break;

                                                case ("la(decimal)"):
                                                    hasLogicColumn = true;
                                                    logicColumn = j;
                                                    break;

                                                case ("la memory(decimal)"):
                                                    hasMemLAColumn = true;
                                                    memLAColumn = j;
                                                    break;
                                            }
                                        }
                                    }
                                    else if (num > 2 && words[0].ToLower() != "index")
                                    {
                                        // remove unit chars
                                        for (j = 0; j < num; j++)
                                            words[j] = words[j].Trim(str1.ToCharArray());

                                        if (num >= 4)
                                        {
                                            try
                                            {
                                                val = ConvertStringToInt(words[0]);
                                            }
                                            catch
                                            {
                                                val = indx;
                                            }
                                            indx = val;
                                            indx++;

                                            if (hasAnalogColumn)
                                            {
                                                try
                                                {
                                                    // Reads the cell at the position found in the
                                                    // header. A position past the end of a short row
                                                    // throws, and the catch stores 0.
                                                    ch1 = ConvertStringToDouble(words[analogVoltsColumn]);
                                                    // Files from version 2 on store the analog value
                                                    // without the channel offset, so the offset read
                                                    // earlier in [hardware] is added back. For example,
                                                    // 120 mV with a 30 mV offset stores 150.
                                                    if (versionFromFile >= 2)
                                                        ch1 += HW.vars.DSOD[m].OffsetDbl[0];
                                                }
                                                catch
                                                {
                                                    ch1 = 0;
                                                }
                                            }

                                            if (hasLogicColumn)
                                            {
                                                try
                                                {
                                                    mVal = ConvertStringToByte(words[logicColumn]);
                                                }
                                                catch
                                                {
                                                    mVal = 0;
                                                }
                                            }

                                            if (hasMemLAColumn)
                                            {
                                                try
                                                {
                                                    // The memory logic column follows the same rules as
                                                    // the live logic column.
                                                    mMemVal = ConvertStringToByte(words[memLAColumn]);
                                                }
                                                catch
                                                {
                                                    mMemVal = 0;
                                                }
                                            }

                                            // Only sample rows 0..999 are stored, while pattern
                                            // rows allow up to 1023.
                                            if (val >= 0 && val < 1000)
                                            {
                                                // The result of CheckVoltValue is written back into
                                                // ch1 and ch2, so it carries into the next row when
                                                // that row sets no new value.
                                                ch1 = CheckVoltValue(ch1);
                                                ch2 = CheckVoltValue(ch2);
                                                // Samples go into the unit slot named by the section
                                                // header; trace index 0 is the first analog channel
                                                // and 1 is the second.
                                                HW.vars.DSOD[m].AnalogVoltageData[0][val] = ch1;
                                                HW.vars.DSOD[m].AnalogVoltageData[1][val] = ch2;
                                                HW.vars.DSOD[m].LogicData[val] = mVal;


                                                // Memory traces are stored under the same data-log
                                                // rule as the memory display flags.
                                                if (Disp.DataLogFileOpen == false || Disp.LoadMemoryFromDatalogFiles == true)
                                                {
                                                    // CheckVoltValue is applied and written back here as
                                                    // well, in the same way as for the live channels.
                                                    Ch1Mem = CheckVoltValue(Ch1Mem);
                                                    Ch2Mem = CheckVoltValue(Ch2Mem);
                                                    HW.vars.DSOD[m].AnalogVoltageDataMem[0][val] = Ch1Mem;
                                                    HW.vars.DSOD[m].AnalogVoltageDataMem[1][val] = Ch2Mem;
                                                    HW.vars.DSOD[m].LogicDataMem[val] = mMemVal;
                                                }
                                            }
                                        }
                                    }

                                    s3 = fp.ReadLine();
                                    if (s3 == null)
                                        break;
                                    if (s3.StartsWith("["))
                                        break;
                                }

                            }
                            else
                            {
                                // Lines outside a known section, including text before the first
                                // header, are skipped one at a time.
                                s3 = fp.ReadLine();
                            }
                        }

                        // Only the first min(saved, connected) units are compared, so file serials
                        // beyond the connected count are ignored.
                        if (TotalMSOOld > HW.vars.TotalMSO)
                            n2 = HW.vars.TotalMSO;
                        else
                            n2 = TotalMSOOld;

                        // switch around MSO's so that they align with the housing
                        for (k = 0; k < n2; k++)
                        {
                            // Swaps a connected unit into the slot whose saved serial matches, so
                            // each unit gets the settings saved for it. Serials that match no unit
                            // leave their slots unchanged.
                            for (n = 0; n < n2; n++)
                            {
                                // Serials are compared against the entries as they stand,
                                // including any swaps already made for lower k.
                                if (serNums[k] == HW.vars.DSOD[n].SerialNumber)
                                {
                                    if (k != n)
                                    {
                                        // Entries are swapped whole, so every setting already
                                        // loaded into an entry moves with its SerialNumber.
                                        hwvarType.MSO_1800_TYPE tmp = HW.vars.DSOD[k];
                                        HW.vars.DSOD[k] = HW.vars.DSOD[n];
                                        HW.vars.DSOD[n] = tmp;
                                    }
                                }
                            }
                        }

                        // Closing here is a second close; the using block also disposes fs.
                        fp.Close();
                        fs.Close();

                        // The title shows the model string and the file name without its folder.
                        this.Text = ModelStg + " File opened: " + f.Name;
                    }

                    // Runs after the file is closed and before the trigger levels read from the
                    // file are converted below.
                    SetupknobTriggerLevel();

                    // Send data to DSO Stick 
                    for (m = 0; m < HW.vars.TotalMSO; m++)
                    {
                        // Every connected unit is sent its pattern data, which was restored before
                        // the units were swapped into serial order.
                        HW.PGSendDataToMSO(HW.vars.serialPort1[m], timer1, m);
                        // This marks ActiveMSO, not unit m, so the flag is set on one unit however
                        // many are connected.
                        vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;

                        // Decodes are rebuilt from the loaded logic data for whichever decoders
                        // the file left enabled.
                        if (btnSPI.Checked == true)
                        {
                            // Rebuilds the SPI decode for unit m from its LogicData, writing the
                            // SO and SI results into that unit's own buffers.
                            SPIDlg.SPITranslate(
                                vars.DSOD[m].LogicData,
                                ref vars.DSOD[m].SPIDecodedSOData,
                                ref vars.DSOD[m].SPIDecodedSIData);
                        }

                        if (btnI2C.Checked == true)
                        {
                            // The I2C decode is rebuilt the same way into I2CDecodedData.
                            I2CDlg.Translate(
                                vars.DSOD[m].LogicData,
                                ref vars.DSOD[m].I2CDecodedData);
                        }
                    }

                    // TimeStr is "500" unless the file had a time/division key.
                    val = ConvertStringToInt(TimeStr);

                    bool ExactTimeStrFound = false;
                    // An exact match sets the rate knob. Otherwise a value outside the table is
                    // clamped to its fastest or slowest end, while a value between two entries
                    // leaves the knob unchanged. The table is assumed to run from the longest
                    // time/div at index 0 to the shortest at the end.
                    for (j = 0; j < HW.vars.NumSampleRates; j++)
                    {
                        // There is no break, so if the table held the same value twice, the later
                        // index would be chosen.
                        if (val == Disp.TimeDivList[j])
                        {
                            knobRate.Value = j;
                            ExactTimeStrFound = true;
                        }
                    }

                    if (!ExactTimeStrFound)
                    {
                        // For example, with a last table entry of 10, a saved value of 5 is below
                        // it and selects the last index.
                        if (val < Disp.TimeDivList[HW.vars.NumSampleRates - 1])
                        {
                            knobRate.Value = HW.vars.NumSampleRates - 1;
                        }
                        else if (val > Disp.TimeDivList[0])
                        {
                            // A value above the first entry selects index 0.
                            knobRate.Value = 0;
                        }
                    }

                    // setup variables
                    for (j = 0; j < 8; j++)
                    {
                        // Trigger levels in files up to version 4 included the channel offset, so
                        // it is subtracted. For example, 500 mV with a 100 mV offset loads as 400.
                        if (versionFromFile <= 4)
                        {
                            // All eight slots are written, so DSOD must hold at least eight
                            // entries even when fewer units are connected.
                            HW.vars.DSOD[j].TrigLevel[0] = ConvertStringToDouble(trigLevelStr1[j]) - ConvertStringToDouble(offset1Stg[j]);
                            HW.vars.DSOD[j].TrigLevel[1] = ConvertStringToDouble(trigLevelStr2[j]) - ConvertStringToDouble(offset2Stg[j]);
                        }
                        else
                        {
                            // Version 5 and later files store trigger levels without the offset,
                            // so they are used as read.
                            HW.vars.DSOD[j].TrigLevel[0] = ConvertStringToDouble(trigLevelStr1[j]);
                            HW.vars.DSOD[j].TrigLevel[1] = ConvertStringToDouble(trigLevelStr2[j]);
                        }
                    }
                    // trigPosStr is "0" unless the file set it, and [hardware] skips empty values,
                    // so it is never empty and this block runs on every load that reaches this
                    // point.
                    if (trigPosStr != "")
                    {
                        // Position in nanoseconds divided by the sample interval gives samples.
                        // For example, -2000 ns at 10 ns per sample gives -200; integer division
                        // truncates toward zero.
                        HW.vars.TrigPosition = ConvertStringToInt(trigPosStr) / HW.vars.sampleInterval;

                        for (m = 0; m < HW.vars.TotalMSO; m++)
                        {
                            // A new trigger position means every unit must be reconfigured and its
                            // current data treated as stale.
                            HW.vars.DSOD[m].HardwareNeedsConfiguringMSO = true;
                            // DataValid is cleared here for every connected unit. For .msd files
                            // it is set again after the try block for the units the file covers.
                            HW.vars.DSOD[m].DataValid = false;
                        }

                        if (HW.vars.TrigPosition < 0)
                        {
                            // The delay entry is the one that SetupTrigDelay maps this position to.
                            SetupTrigDelay();
                        }
                        else
                        {
                            // Positions of 0 or more select the first delay entry.
                            cbTrigDelay.SelectedIndex = 0;
                        }
                    }

                    // This is set after the file is read, because ScrollPos may appear anywhere in
                    // [display] and setting the bar earlier used a stale value.
                    hScrollBar1.Value = Disp.ScrollPos;            // moved down from the top. Line scrollPos = "ScrollPos"; keeps moving  giving problems
                    // This rebuilds the knobs and buttons from the restored variables, which must
                    // all be loaded before this call.
                    SetupAllKnobsButtons();                                        // important
                    // Lays out the data area from the restored window size.
                    CalcDataAreaSize(Width, Height);
                }
                catch
                {
                    // One message box covers every failure. Reading stops where the failure
                    // happened, so settings read before that point stay applied.
                    MessageBox.Show("Error opening file [" + fname + "]");
                }

                // Marks the units whose data the file holds ([MultipleUnits] Total, else one) and
                // that are connected.
                if (ext == ".msd")
                    for (m = 0; m < Math.Min(Math.Max(TotalMSOOld, 1), HW.vars.TotalMSO); m++)
                        HW.vars.DSOD[m].DataValid = true;

                // The data log step buttons are shown only while a data log file is open.
                btnDataLogMinus.Visible = btnDataLogPlus.Visible = Disp.DataLogFileOpen;
            }

            // limit final form size based on our virtual monitor size
            if (Width > SystemInformation.VirtualScreen.Width)
            {
                // Width and Top are compared against the virtual screen's size, not its far edge.
                // On layouts with a negative origin this can snap the window to the left or top
                // edge even when it fits.
                Left = SystemInformation.VirtualScreen.Left;
                Width = SystemInformation.VirtualScreen.Width;
            }

            // A window that starts left of the virtual screen is moved to its left edge.
            if (Left < SystemInformation.VirtualScreen.Left)
                Left = SystemInformation.VirtualScreen.Left;

            // For example, on a virtual screen at 0 that is 1920 wide, a Left of 2500 moves back
            // to 0.
            if (Left > SystemInformation.VirtualScreen.Width)
                Left = SystemInformation.VirtualScreen.Left;

            // For example, Left 1500 with Width 600 on a screen 1920 wide ends past 1920, so the
            // window moves to the left edge and takes the full width.
            if (Left + Width > SystemInformation.VirtualScreen.Width)
            {
                Left = SystemInformation.VirtualScreen.Left;
                Width = SystemInformation.VirtualScreen.Width;
            }

            if (Height > SystemInformation.VirtualScreen.Height)
            {
                // A window taller than the virtual screen moves to its top and is cut to its
                // height.
                Top = SystemInformation.VirtualScreen.Top;
                Height = SystemInformation.VirtualScreen.Height;
            }

            // Top is reset to 0 here rather than to VirtualScreen.Top, unlike the other checks.
            if (Top > SystemInformation.VirtualScreen.Height)
            {
                Top = 0;
            }

            // For example, Top 700 with Height 500 on a screen 1080 high ends past 1080, so the
            // window moves to the top and takes the full height.
            if (Top + Height > SystemInformation.VirtualScreen.Height)
            {
                Top = SystemInformation.VirtualScreen.Top;
                Height = SystemInformation.VirtualScreen.Height;
            }

            // This also runs when no file was read, because versionFromFile is still 0; curAVolts
            // and curBVolts are then 0.
            if (versionFromFile < 4)
            {
                // Old voltage cursors are converted to raw positions using channel 1 of the active
                // unit, minus its offset, so the same value as a new file's "curavoltsraw" is
                // produced.
                Disp.CurAVoltsPosDbl = CalcRawCursorValueFromVoltage(curAVolts, 0, ActiveMSO) - HW.vars.DSOD[ActiveMSO].OffsetDbl[0];
                // Cursor B is converted with channel 1 and its offset as well, not channel 2.
                Disp.CurBVoltsPosDbl = CalcRawCursorValueFromVoltage(curBVolts, 0, ActiveMSO) - HW.vars.DSOD[ActiveMSO].OffsetDbl[0];
            }

            // A SmallChange of 0 would stop the arrow buttons from moving the cursor scroll bars,
            // so it is raised to at least 1.
            if (sbVoltCurA.SmallChange < 1)
                sbVoltCurA.SmallChange = 1;
            if (sbVoltCurB.SmallChange < 1)
                sbVoltCurB.SmallChange = 1;

            // The raw cursor positions are truncated to int. A value outside the scroll bar's
            // range throws here, outside the try block.
            sbVoltCurA.Value = (int)Disp.CurAVoltsPosDbl;
            sbVoltCurB.Value = (int)Disp.CurBVoltsPosDbl;


            if (sbVoltCurA.SmallChange < 1)
                sbVoltCurA.SmallChange = 1;
            if (sbVoltCurB.SmallChange < 1)
                sbVoltCurB.SmallChange = 1;

            // The probe menus follow the active unit only. Attenuations other than 1 and 10 leave
            // the menu unchanged.
            if (HW.vars.DSOD[ActiveMSO].ProbeAttn[0] == 1)
                toolStripProb1x.PerformClick();
            else if (HW.vars.DSOD[ActiveMSO].ProbeAttn[0] == 10)
                toolStripProb10x.PerformClick();
            // The second channel's probe menu is set only on units with more than one analog
            // channel.
            if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1)
            {
                // The same rule of 1 or 10 applies to the second channel's probe menu.
                if (HW.vars.DSOD[ActiveMSO].ProbeAttn[1] == 1)
                    toolStripProb1x2.PerformClick();
                else if (HW.vars.DSOD[ActiveMSO].ProbeAttn[1] == 10)
                    toolStripProb10x2.PerformClick();
            }

            // The channel display menus show the active unit's flags as paired on and off checks.
            if (HW.vars.DSOD[ActiveMSO].Display[0] == true)
            {
                // The On and Off items are set as opposite checks, so only one of each pair shows
                // as selected.
                CH1DispOn.Checked = true;
                CH1DispOff.Checked = false;
            }
            else
            {
                CH1DispOn.Checked = false;
                CH1DispOff.Checked = true;
            }
            if (HW.vars.DSOD[ActiveMSO].Display[1] == true)
            {
                CH2DispOn.Checked = true;
                CH2DispOff.Checked = false;
            }
            else
            {
                CH2DispOn.Checked = false;
                CH2DispOff.Checked = true;
            }

            // Runs last, after every color has been loaded.
            Setup.AreColorsGood();
        }
    }
}
