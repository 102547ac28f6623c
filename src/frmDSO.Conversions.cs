/*
 * Handles the channel-2 volts/div knob and the file-open button on the scope form, and provides
 * parsing helpers that turn bad input into defaults instead of exceptions. The knob handler
 * updates the active unit's entry in HW.vars.DSOD, re-fits the offset and trigger level to the new
 * range, then marks the hardware for reconfiguration.
 */
using System;
using System.Windows.Forms;
using System.DirectoryServices;


namespace MSO1800
{
    public partial class frmDSO : Form
    {
        private void knobVDiv2_ValueChanged(Object Sender)
        {

            helpProvider1.SetHelpKeyword(tbTrigWord, "1017");

            // Index 1 is the second channel; the knob position indexes that channel's list of
            // volts/div choices.
            HW.vars.DSOD[ActiveMSO].vDiv[1] = HW.vars.DSOD[ActiveMSO].VDivList[1][knobVDiv2.Value];

            SetupKnobOffset(1);      // a change to VDiv needs a change to the offsets
            // The offset knob is rebuilt for the new range first, so the stored offset can be
            // snapped to its nearest allowed value.
            HW.vars.DSOD[ActiveMSO].OffsetDbl[1] = FindNearestOffset(HW.vars.DSOD[ActiveMSO].OffsetDbl[1], 1);


            // The trigger level depends on the triggered channel's scale, so it is rebuilt only
            // when channel 2 is the trigger source.
            if (HW.vars.DSOD[ActiveMSO].TrigChan == 1)
                SetupknobTriggerLevel();

            knobVDiv2.Invalidate();
            RefreshScreen();
            // Set last, after all settings for the active unit are final.
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;

        }
        private void btnFileOpen_Click(object sender, EventArgs e)
        {

            helpProvider1.SetHelpKeyword(tbTrigWord, "1018");

            openFileDialog1.InitialDirectory = "";
            openFileDialog1.Title = "Load a data file";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "Data & settings (*.MSD)|*.MSD|Settings only(*.MSS)|*.MSS";
            openFileDialog1.FilterIndex = 1;

            // Any result other than Cancel loads the chosen file.
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                FileOpenBody(openFileDialog1.FileName);
                RefreshScreen();       // Fix to screen overflows
            }
        }

        void ValidateTrigWord(ref string stg)
        {
            int i;
            if (stg.Length < 8)
            {
                string str = "XXXXXXXX";
                // For example, "101" becomes "XXXXX101".
                stg = str.Substring(0, (8 - stg.Length)) + stg;    // pad left out with X's
            }
            if (stg.Length > 8)
            {
                stg = stg.Substring(0, 8);
            }

            for (i = 0; i < 8; i++)     // ensure acceptable characters
            {
                if (stg[i] != '1')
                    if (stg[i] != '0')
                        stg = stg.Replace(stg[i], 'X');
            }
        }
        int GetUnitNumFromSectionStg(string stg)
        {
            int sect = 0;
            try
            {
                // Takes the three characters before the last one, for example "Unit012]" gives 12;
                // the result is clamped to 0..TotalMSO, and a short or non-numeric string gives 0.
                sect = Convert.ToInt32(stg.Substring(stg.Length - 4, 3));

                if (sect > HW.vars.TotalMSO)
                    sect = HW.vars.TotalMSO;

                if (sect < 0)
                    sect = 0;
            }
            catch 
            {
                sect = 0;
            }

            return sect;
        }

        // conversions to avoid using try all the time

        public int ConvertStringToInt(string stg)
        {
            int x = 0;
            try
            {
                x = Convert.ToInt32(stg);
            }
            catch
            {
                // A parse failure returns 0, which cannot be told apart from a real "0".
                x = 0;
            }

            return x;
        }

        public ushort ConvertStringToUshort(string stg)
        {
            ushort x = 0;
            try
            {
                x = Convert.ToUInt16(stg);
            }
            catch 
            {
                x = 0;
            }

            return x;
        }


        public byte ConvertStringToByte(string stg)
        {
            byte x = 0;
            try
            {
                x = Convert.ToByte(stg);
            }
            catch
            {
                x = 0;
            }

            return x;
        }

        public bool ConvertStringToBoolean(string stg)
        {
            bool x = false;
            try
            {
                x = Convert.ToBoolean(stg);
            }
            catch
            {
                x = false;
            }

            return x;
        }
        public char ConvertStringToChar(string stg)
        {
            // Convert.ToChar needs a one-character string; anything else throws and yields 'T'.
            char x = 'T';
            try
            {
                x = Convert.ToChar(stg);
            }
            catch
            {
                x = 'T';
            }

            return x;
        }


        public double ConvertStringToDouble(string stg)
        {
            double x = 0;
            try
            {
                // Parsing uses cultureUSFmt rather than the current culture.
                x = Convert.ToDouble(stg, cultureUSFmt);
            }
            catch
            {
                x = 0;
            }

            return x;
        }
    }
}
