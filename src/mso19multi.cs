/*
 * Drives up to eight serial-attached acquisition units. SearchReg finds and probes their ports and
 * reads EEPROM calibration over a bit-banged SPI link, and GoHit and DSOGoLoop reset, configure
 * and arm each unit. ReadSerial handles the replies: on status 6 it requests the sample buffer,
 * and it decodes a full buffer into AnalogData and LogicData before alignment, RIS merging and
 * volt conversion. Every command is a frame of four fixed bytes and 0x7e, register pairs from
 * BufTransUpper and BufTransLower, and a closing 0x7e, built in shared scratch arrays and sent by
 * SerialWrite. Per-unit state lives in vars.DSOD, so calls must not overlap. Without hardware, the
 * Simulate methods fill the same buffers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MSO1800
{
    public class mso19multi : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared hardware state. vars.DSOD[0..7] holds each unit's settings, calibration and
        /// capture buffers, and vars.serialPort1 holds its port. Fields such as sampleInterval,
        /// TrigPosition and RisFactor apply to every unit. Almost every method reads and writes
        /// through it, so a setting changed for one call is seen by the next.
        /// </summary>
        public hwvarType vars;

        byte[] HexBuf46, HexBuf48;
        string Buf8 = "  ", Buf10, Buf40 = "  ", Buf74 = "  ", Buf12;
        /// <summary>
        /// Scratch frames reused by several methods: HexBuf8 by ResetFSM, LEDOff,
        /// CheckTriggerStatus, SPI_CH and SPI_CL; HexBuf10 by ForceCaptureForAutoMode, ClkRate_Out,
        /// ConfigureHardwareMSO, ResetADC, SPI_Start and SPI_Stop. Each builder turns its array
        /// into a string before returning, so a later builder overwriting the array does not change
        /// text already produced. Two builders running at the same time would corrupt each other.
        /// </summary>
        byte[] HexBuf8, HexBuf10, HexBuf12, SerTrigWd8, HexBuf40, HexBuf74;
        string[] tmpTrigWordStgs;

        /// <summary>
        /// Turns the byte frames into strings for SerialPort.Write(string). The fixed frame bytes
        /// are below 0x80 and BufTransUpper/BufTransLower only produce 0x20 to 0x5F, so
        /// ASCIIEncoding passes every frame byte through unchanged.
        /// </summary>
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();

        /// <summary>
        /// Main form. The constructor does not set it, so it must be assigned before SearchReg,
        /// ReadEpromPage, InvertLAData, the Simulate methods or the calibration methods run. They
        /// read or write its controls and call SetupRateList, CalcFFT and RefreshScreen on it.
        /// </summary>
        public frmDSO frm1;

        /// <summary>
        /// Static, so it is shared by all instances. The first failed SerialWrite sets it, so the
        /// lost-connection warning is shown once even though later writes fail the same way.
        /// </summary>
        public static bool USBError;
        /// <summary>
        /// Bit 0x40 of the most recent status reply, stored by ReadSerial.
        /// </summary>
        public static byte Mem_bit;
        public static byte[] MemBuf;

        public double CenterADCValue = 511;
        /// <summary>
        /// One flag per 16-byte EEPROM page of the 128-byte image. It is indexed by page only, so
        /// all units share it. ReadEpromPage sets a page's flag once it has applied that page.
        /// GetVbit, GetOffsetVBit and GetOffsetCenterVal call ReadEpromPage only while the flag is
        /// false, so each slow SPI page read happens on first use only.
        /// </summary>
        public bool[] ReadEpromPageStat;
        /// <summary>
        /// WriteEprom writes this value to EEPROM byte 0. ReadEpromPage decodes calibration only
        /// when byte 0 equals it. Any other value, such as the 0 left by EraseEprom, takes the
        /// short path that keeps only model and serial number.
        /// </summary>
        byte EEPromFileFormat = 2;

        /// <summary>
        /// FineTuneTriggerPosition starts its search this many samples before TrigPosition, and its
        /// fixed shift is AdjAddrDefault - 1 (3 with the default 4).
        /// </summary>
        public ushort AdjAddrDefault = 4;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Allocates the scratch frames and the per-page flags. Assigning frm1 and running the
        /// hardware search are left to the caller.
        /// </summary>
        public mso19multi()
        {
            InitializeComponent();

            vars = new hwvarType();
            // Each length matches the frame its builders fill. 8 is the five-byte prefix, one
            // register pair and the closing 0x7e; 10 holds two pairs and 12 three. 40 holds the
            // eight clocked bits of SPI_Mem_Out, 48 the trigger setup, and 74 the sixteen clocked
            // bits of SPI_Out_DAC.
            HexBuf8 = new byte[8];
            HexBuf74 = new byte[74];
            HexBuf40 = new byte[40];
            // Four serial trigger word strings, each forced to exactly eight characters by
            // ConfigureTriggerHardware.
            tmpTrigWordStgs = new string[4];
            // Four serial trigger words stored as pairs: the even entry holds a word's '1' bit
            // mask and the following odd entry its 'X' mask.
            SerTrigWd8 = new byte[8];
            HexBuf12 = new byte[12];
            HexBuf10 = new byte[10];
            HexBuf46 = new byte[46];
            HexBuf48 = new byte[48];
            // No EEPROM page is applied at first, so the first calibration lookup for each page
            // reads it from the device.
            ReadEpromPageStat = new bool[8];
            for (int UnitNum = 0; UnitNum < 8; UnitNum++)
            {
                ReadEpromPageStat[UnitNum] = false;
            }
        }

        /// <summary>
        /// Sets this model's capabilities for one unit: one analog channel, eight logic channels,
        /// no pattern-generator channels, model 8 and its settings file name. SearchReg calls it
        /// before the EEPROM read, so a model byte stored in page 0 replaces the 8. With NumDSOCh
        /// at 1, SearchReg hides the second DSO trigger source and Filter1 processes channel 0
        /// only.
        /// </summary>
        public void SetupHardwareParms( int UnitNum )
        {
            vars.DSOD[ UnitNum ].NumDSOCh = 1;
            vars.DSOD[ UnitNum ].NumLACh = 8;
            vars.DSOD[ UnitNum ].NumPGCh = 0;
            vars.FileSettingsLoad = "MSO19B_Settings";
            vars.DSOD[ UnitNum ].Model = 8;
        }

        /// <summary>
        /// Reads one 16-byte EEPROM page over SPI and applies it to the unit's model, serial number
        /// and calibration. Page 0 holds model, serial number and the Div10 calibration set; page 1
        /// holds the plain set; pages 3, 5 and 6 are only marked as read. Without hardware, or when
        /// byte 0 is not EEPromFileFormat, only model and serial number are kept and pages 0 to 6
        /// are marked read, so the SearchReg defaults stay in use and no further reads happen.
        /// </summary>
        public void ReadEpromPage(SerialPort SerialP1, Timer timer1, int UnitNum, int PageNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                int i, j, k;
                UInt16 w;
                int EpromPageSize = 16;
                bool earlyEramReadExit = false;
                // Zeroed 128-byte image. SPI_Read_Buf_Page fills only bytes Page*16 to Page*16+15,
                // and the decoding below reads from that same window.
                byte[] SPI_Mem_Buf = new byte[128];
                for (i = 0; i < 128; i++)
                {
                    SPI_Mem_Buf[i] = 0;
                }

                // The SPI helpers receive unit number 0, so their writes are gated by unit 0's
                // HardwareStatus, while the bytes go to the SerialP1 passed in.
                SPI_Read_Buf_Page(SerialP1, timer1, 2, 0, SPI_Mem_Buf, Convert.ToByte(PageNum));
                if (PageNum == 0)
                {
                    // Recognised format: the serial number is shown now. Case 0 below reassigns it
                    // with byte 2 as the low byte, the order WriteEprom stores it in, so the value
                    // decoded here is replaced.
                    if (SPI_Mem_Buf[0] == EEPromFileFormat)
                    {
                        vars.DSOD[UnitNum].SerialNumber = (SPI_Mem_Buf[2] << 8) + SPI_Mem_Buf[3];
                        frm1.ebSerialNum.Text = vars.DSOD[UnitNum].SerialNumber.ToString();
                    }
                    else if (SPI_Mem_Buf[0] != EEPromFileFormat)
                    {
                        // Unrecognised format, for example an erased EEPROM. Model comes from byte
                        // 1 and the serial number from bytes 2 and 3 with byte 2 as the high byte
                        // (0x01, 0x2C give 300). earlyEramReadExit skips the calibration decode,
                        // and marking pages 0 to 6 read stops the lazy getters from asking again.
                        vars.DSOD[UnitNum].Model = SPI_Mem_Buf[1];
                        vars.DSOD[UnitNum].SerialNumber = (SPI_Mem_Buf[2] << 8) + SPI_Mem_Buf[3];
                        frm1.ebSerialNum.Text = vars.DSOD[UnitNum].SerialNumber.ToString();
                        vars.DSOD[UnitNum].FullSerialNumberString = vars.DSOD[UnitNum].SerialNumber.ToString();
                        earlyEramReadExit = true;
                        ReadEpromPageStat[0] = true;
                        ReadEpromPageStat[1] = true;
                        ReadEpromPageStat[2] = true;
                        ReadEpromPageStat[3] = true;
                        ReadEpromPageStat[4] = true;
                        ReadEpromPageStat[5] = true;
                        ReadEpromPageStat[6] = true;
                    }
                }

                if (!earlyEramReadExit)
                {
                    // Dispatches on the page just read; each decoding case sets its own
                    // ReadEpromPageStat flag.
                    switch (PageNum)
                    {
                        case 0:
                            {
                                j = PageNum * EpromPageSize;
                                ReadEpromPageStat[0] = true;
                                // Little-endian serial number, byte 2 low and byte 3 high,
                                // matching WriteEprom's Byte0/Byte1 order: 300 is stored as 0x2C,
                                // 0x01.
                                vars.DSOD[UnitNum].Model = SPI_Mem_Buf[1];
                                vars.DSOD[UnitNum].SerialNumber = (SPI_Mem_Buf[3] << 8) + SPI_Mem_Buf[2];
                                // A zero serial number sets frmDSO.Disp.CalFirstTimeCal, calls
                                // frm1.FileLoadLastSNFile and then increments SerialNumber before
                                // it is shown.
                                if (vars.DSOD[UnitNum].SerialNumber == 0)
                                {
                                    frmDSO.Disp.CalFirstTimeCal = true;
                                    frm1.FileLoadLastSNFile("c:\\mso28cal\\lastsn28.ini");
                                    vars.DSOD[UnitNum].SerialNumber++;
                                }
                                frm1.ebSerialNum.Text = vars.DSOD[UnitNum].SerialNumber.ToString();
                                // FullSerialNumberString is SNString, a space and the serial text
                                // zero-padded to five digits, with the padding chosen by the text
                                // length. "300" (length 3) gets " 00", giving SNString + " 00300".
                                // Text of six or more characters matches no case and leaves
                                // FullSerialNumberString unchanged.
                                if (vars.DSOD[UnitNum].SerialNumber != 0)
                                {
                                    string SNString = "604100"; 
                                    switch (frm1.ebSerialNum.TextLength)
                                    {
                                        case 0: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " 00000" + frm1.ebSerialNum.Text; break;
                                        case 1: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " 0000" + frm1.ebSerialNum.Text; break;
                                        case 2: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " 000" + frm1.ebSerialNum.Text; break;
                                        case 3: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " 00" + frm1.ebSerialNum.Text; break;
                                        case 4: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " 0" + frm1.ebSerialNum.Text; break;
                                        case 5: vars.DSOD[UnitNum].FullSerialNumberString = SNString + " " + frm1.ebSerialNum.Text; break;
                                        default: break;

                                    }
                                }
                                // Page 0 calibration is three groups of two little-endian 16-bit
                                // words: bytes 4-7 vbitDiv10[0..1], 8-11 OffsetVBitDiv10[0..1] and
                                // 12-15 OffsetCenterValDiv10[0..1]. For example, bytes 0xD4, 0x12
                                // give 0x12D4 = 4820, which becomes 0.482 after the division
                                // below.
                                k = 4;
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[k + 1] << 8) + SPI_Mem_Buf[k]);
                                    // Dividing by 10000 undoes ByteFromDouble0/1, which stored the
                                    // value times 10000 truncated, so four decimal places survive
                                    // the round trip.
                                    vars.DSOD[UnitNum].vbitDiv10[i] = (double)w / 10000;
                                    k += 2;
                                }
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[k + 1] << 8) + SPI_Mem_Buf[k]);
                                    vars.DSOD[UnitNum].OffsetVBitDiv10[i] = (double)w / 10000;
                                    k += 2;
                                }
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[k + 1] << 8) + SPI_Mem_Buf[k]);
                                    // Center values are raw DAC counts and are stored without
                                    // scaling.
                                    vars.DSOD[UnitNum].OffsetCenterValDiv10[i] = w;
                                    k += 2;
                                }
                                break;
                            }
                        case 1:
                            {
                                // Page 1 starts at byte 16: bytes 16-19 hold vbit, 20-23
                                // OffsetVBit and 24-27 OffsetCenterVal, in the same little-endian
                                // word format as page 0.
                                j = PageNum * EpromPageSize;
                                ReadEpromPageStat[1] = true;
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[j + 1] << 8) + SPI_Mem_Buf[j]);
                                    vars.DSOD[UnitNum].vbit[i] = (double)w / 10000;
                                    j += 2;
                                }
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[j + 1] << 8) + SPI_Mem_Buf[j]);
                                    vars.DSOD[UnitNum].OffsetVBit[i] = (double)w / 10000;
                                    j += 2;
                                }
                                for (i = 0; i < 2; i++)
                                {
                                    w = (UInt16)((SPI_Mem_Buf[j + 1] << 8) + SPI_Mem_Buf[j]);
                                    vars.DSOD[UnitNum].OffsetCenterVal[i] = w;
                                    j += 2;
                                }
                                
                                break;
                            }
                        case 2:
                            {
                                break;
                            }
                        case 3:
                            {
                                j = PageNum * EpromPageSize;
                                ReadEpromPageStat[3] = true;
                                break;
                            }
                        case 4:
                            {
                                break;
                            }
                        case 5:
                            {
                                j = PageNum * EpromPageSize;
                                ReadEpromPageStat[5] = true;
                                break;
                            }
                        case 6:
                            {
                                j = PageNum * EpromPageSize;
                                ReadEpromPageStat[6] = true;
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            else
            {
                // No hardware: fixed model 7 and serial 0. Pages 0 to 6 are marked read, so
                // GetVbit and the other getters keep the SearchReg defaults without touching the
                // port.
                vars.DSOD[UnitNum].Model = 7;
                vars.DSOD[UnitNum].SerialNumber = 0;
                ReadEpromPageStat[0] = true;
                ReadEpromPageStat[1] = true;
                ReadEpromPageStat[2] = true;
                ReadEpromPageStat[3] = true;
                ReadEpromPageStat[4] = true;
                ReadEpromPageStat[5] = true;
                ReadEpromPageStat[6] = true;
            }
        }

        /// <summary>
        /// Reads pages 0 and then 1 into unit 0's settings.
        /// </summary>
        public void ReadEprom(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            ReadEpromPage(SerialP1, timer1, 0, 0);
            ReadEpromPage(SerialP1, timer1, 0, 1);
        }

        /// <summary>
        /// Low byte of the lower 16 bits. Masking first keeps Convert.ToByte from overflowing; 300
        /// gives 0x2C.
        /// </summary>
        public byte Byte0(int Val)
        {
            return Convert.ToByte(Val & 0xff);
        }

        /// <summary>
        /// High byte of the lower 16 bits; bits above 15 are dropped. 300 gives 0x01.
        /// </summary>
        public byte Byte1(int Val)
        {
            return Convert.ToByte((Val & 0xff00) >> 8);
        }

        /// <summary>
        /// Stores a calibration value as a 16-bit fixed-point count of 1/10000 units, truncated
        /// toward zero. 0.482 becomes 4820 = 0x12D4, and this returns the low byte 0xD4. Values of
        /// 6.5536 or more lose everything above bit 15.
        /// </summary>
        public byte ByteFromDouble0(double Val)
        {
            int iVal = (int)(Val * 10000);
            return Convert.ToByte(iVal & 0xff);
        }

        /// <summary>
        /// High byte of the same count: 0.482 gives 0x12, and ReadEpromPage rebuilds 0x12D4 / 10000
        /// = 0.482.
        /// </summary>
        public byte ByteFromDouble1(double Val)
        {
            int iVal = (int)(Val * 10000);
            return Convert.ToByte((iVal & 0xff00) >> 8);
        }

        /// <summary>
        /// Overwrites all 128 EEPROM bytes with zero through the eight-page write. Byte 0 then no
        /// longer equals EEPromFileFormat, so the next page-0 read takes the short path and reports
        /// model 0 and serial number 0.
        /// </summary>
        public void EraseEprom(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            int i;
            byte[] Buf = new byte[128];
            for (i = 0; i < 128; i++)
            {
                Buf[i] = 0;
            }
            SPI_Write_Buf(SerialP1, timer1, 2, 0, Buf);
        }

        /// <summary>
        /// Builds the whole 128-byte EEPROM image in memory and writes it with one SPI_Write_Buf
        /// call. Pages 0 and 1 are laid out exactly as ReadEpromPage decodes them, and every other
        /// byte stays 0.
        /// </summary>
        public void WriteEprom(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            // Section: page 0

            int i, j, k;
            byte[] Buf = new byte[128];
            for (i = 0; i < 128; i++)
            {
                Buf[i] = 0;
            }
            // The format marker goes first so that ReadEpromPage accepts the image; the model byte
            // comes from this unit.
            Buf[0] = EEPromFileFormat;
            Buf[1] = vars.DSOD[UnitNum].Model;
            // The serial number bytes come from the unit selected by frmDSO.ActiveMSO, low byte
            // first.
            Buf[2] = Byte0(vars.DSOD[frmDSO.ActiveMSO].SerialNumber);
            Buf[3] = Byte1(vars.DSOD[frmDSO.ActiveMSO].SerialNumber);
            // Bytes 4 to 15 hold the Div10 calibration set, each value as a little-endian
            // fixed-point word.
            k = 4;
            for (i = 0; i < 2; i++)
            {
                Buf[k] = ByteFromDouble0(vars.DSOD[UnitNum].vbitDiv10[i]);
                Buf[k + 1] = ByteFromDouble1(vars.DSOD[UnitNum].vbitDiv10[i]);
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                Buf[k] = ByteFromDouble0(vars.DSOD[UnitNum].OffsetVBitDiv10[i]);
                Buf[k + 1] = ByteFromDouble1(vars.DSOD[UnitNum].OffsetVBitDiv10[i]);
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                // Center values are already raw counts, so they are split without scaling. The
                // masks keep both bytes within Convert.ToByte's range.
                Buf[k] = Convert.ToByte(vars.DSOD[UnitNum].OffsetCenterValDiv10[i] & 0xff);
                Buf[k + 1] = Convert.ToByte((vars.DSOD[UnitNum].OffsetCenterValDiv10[i] & 0xff00) >> 8);
                k += 2;
            }

            // Section: page 1

            int EpromPageSize = 16;
            k = 10;
            // Page 1 begins at byte 16, where ReadEpromPage case 1 starts decoding vbit,
            // OffsetVBit and OffsetCenterVal.
            k = 1 * EpromPageSize;
            for (i = 0; i < 2; i++)
            {
                Buf[k] = ByteFromDouble0(vars.DSOD[UnitNum].vbit[i]);
                Buf[k + 1] = ByteFromDouble1(vars.DSOD[UnitNum].vbit[i]);
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                Buf[k] = ByteFromDouble0(vars.DSOD[UnitNum].OffsetVBit[i]);
                Buf[k + 1] = ByteFromDouble1(vars.DSOD[UnitNum].OffsetVBit[i]);
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                Buf[k] = Convert.ToByte(vars.DSOD[UnitNum].OffsetCenterVal[i] & 0xff);
                Buf[k + 1] = Convert.ToByte((vars.DSOD[UnitNum].OffsetCenterVal[i] & 0xff00) >> 8);
                k += 2;
            }

            // Section: page 2

            k = 2 * EpromPageSize;
            for (i = 0; i < 2; i++)
            {
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                k += 2;
            }
            for (i = 0; i < 2; i++)
            { 
                k += 2;
            }

            // Section: page 4
            // Unused zone

            k = 4 * EpromPageSize;
            for (i = 0; i < 2; i++)
            {
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                k += 2;
            }
            for (i = 0; i < 2; i++)
            {
                k += 2;
            }

            // SPI_Write_Buf sends the image page by page; unit number 0 gates the writes on unit
            // 0's HardwareStatus.
            SPI_Write_Buf(SerialP1, timer1, 2, 0, Buf);
        }

        /// <summary>
        /// Detects hardware at startup. It first loads default calibration into all eight unit
        /// slots, then checks ten numbered entries of the registry's serial-port map. For each port
        /// whose USB device entry matches, it tests, opens and probes the port, reads EEPROM page 0
        /// and labels the slot's selector on the form. Units that answer fill slots from 0 upward
        /// and raise vars.TotalMSO; a missing entry puts the next free slot in demo mode.
        /// </summary>
        public void SearchReg(Timer timer1)
        {
            int UnitNum = 0;
            byte i;

            // Section: Set default values, to be changed by Eprom data if saved cal present

            for (; UnitNum < 8; UnitNum++)
            {
                // Defaults for both calibration sets. The loop gives both channels a common value
                // and the lines below override it per channel. The defaults stay in effect when no
                // EEPROM page is applied, which covers demo mode and an EEPROM with an
                // unrecognised format.
                for (i = 0; i < 2; i++)
                {
                    vars.DSOD[UnitNum].vbit[i] = 4.1; 
                    vars.DSOD[UnitNum].OffsetVBit[i] = 0.9;
                    vars.DSOD[UnitNum].OffsetCenterVal[i] = 1408;
                    vars.DSOD[UnitNum].vbitDiv10[i] = 4.1; 
                    vars.DSOD[UnitNum].OffsetVBitDiv10[i] = 0.9; 
                    vars.DSOD[UnitNum].OffsetCenterValDiv10[i] = 1408;
                }
                vars.DSOD[UnitNum].vbit[0] = 0.482; 
                vars.DSOD[UnitNum].vbit200[0] = 0.482;
                vars.DSOD[UnitNum].OffsetVBit[0] = 0.145; 
                vars.DSOD[UnitNum].OffsetVBit200[0] = 0.145;
                vars.DSOD[UnitNum].OffsetCenterVal[0] = 2092; 
                vars.DSOD[UnitNum].OffsetCenterVal200[0] = 2092;
                vars.DSOD[UnitNum].vbit[1] = 0.483; 
                vars.DSOD[UnitNum].vbit200[1] = 0.483;
                vars.DSOD[UnitNum].OffsetVBit[1] = 0.145; 
                vars.DSOD[UnitNum].OffsetVBit200[1] = 0.145;
                vars.DSOD[UnitNum].OffsetCenterVal[1] = 2072; 
                vars.DSOD[UnitNum].OffsetCenterVal200[1] = 2072;
                vars.DSOD[UnitNum].vbitDiv10[0] = 4.83; 
                vars.DSOD[UnitNum].vbit200Div10[0] = 4.83;
                vars.DSOD[UnitNum].OffsetVBitDiv10[0] = 1.45; 
                vars.DSOD[UnitNum].OffsetVBit200Div10[0] = 1.45;
                vars.DSOD[UnitNum].OffsetCenterValDiv10[0] = 2072; 
                vars.DSOD[UnitNum].OffsetCenterVal200Div10[0] = 2072;
                vars.DSOD[UnitNum].vbitDiv10[1] = 4.825; 
                vars.DSOD[UnitNum].vbit200Div10[1] = 4.825;
                vars.DSOD[UnitNum].OffsetVBitDiv10[1] = 1.45; 
                vars.DSOD[UnitNum].OffsetVBit200Div10[1] = 1.45;
                vars.DSOD[UnitNum].OffsetCenterValDiv10[1] = 2082; 
                vars.DSOD[UnitNum].OffsetCenterVal200Div10[1] = 2082;
            }
            // Registry key listing the active serial ports: each value name is a device path and
            // its data is the port name.
            String RK = "HKEY_LOCAL_MACHINE\\HARDWARE\\DEVICEMAP\\SERIALCOMM";
            string portstg = "                           ";
            string keystg = "                                                                    ";
            // TotalMSO counts units that reached HARDWARE_FOUND; UnitNum is the next free slot.
            vars.TotalMSO = 0;
            UnitNum = 0;
            int MSOnum, j;

            bool MsoSelected = false;
            // USB enumeration key whose subkeys are matched against each port found below. PIDm
            // holds the same hex digits as the Pid part of this name.
            string RKT = @"SYSTEM\CurrentControlSet\Enum\USB\" + @"Vid_3195&Pid_f190";


            // Recorded in USBPID for each unit that passes the probe.
            int PIDm = 0xF190; // 61840, Dec
            // The outer loop repeats the whole scan until a unit is selected; the exit test
            // follows the scan.
            while (!MsoSelected)
            {
                MSOnum = 0;
                UnitNum = 0;
                // Scans ten value names, the fixed prefix followed by MSOnum 0 to 9.
                while (MSOnum < 10)
                {
                    keystg = string.Format("\\Device\\Silabser" + MSOnum.ToString());
                    // Registry.GetValue returns the supplied default "not found" when the value is
                    // absent and null when the key itself is absent; both count as no port.
                    portstg = (string)Microsoft.Win32.Registry.GetValue(RK, keystg, "not found");
                    if (portstg != null && portstg != "not found")
                    {
                        if (vars.ShowDetectionMessages)
                        {
                            System.Windows.Forms.MessageBox.Show("portstg found");
                        }
                        vars.DSOD[UnitNum].HWDetectStatus = "key1,";
                        
                        // The port name is assigned to the slot before the device match is known;
                        // a later match for the same slot overwrites it.
                        vars.serialPort1[UnitNum].PortName = portstg;
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(RKT);
                        string[] keyval = new string[2];
                        string keyvalstg;
                        if (rk != null)
                        {
                            // A port belongs to this device when a subkey's FriendlyName contains
                            // the port name and the subkey has the fixed name checked here. A
                            // subkey without FriendlyName reads as "not found".
                            foreach (string skName in rk.GetSubKeyNames())
                            {
                                string RKTS = @"HKEY_LOCAL_MACHINE\" + RKT + "\\" + skName;
                                keyvalstg = (string)Microsoft.Win32.Registry.GetValue(RKTS, "FriendlyName", "not found");
                                keyval = (string[])Microsoft.Win32.Registry.GetValue(RKTS, "HardwareID", "not found");
                                vars.DSOD[UnitNum].CommPortStg = portstg;
                                if (keyvalstg.Contains(portstg) && skName == "00005A5A")
                                {
                                   vars.DSOD[UnitNum].HWDetectStatus +=" key2,";

                                   // Rebuilds the form's sample-rate list for 21 rates before the
                                   // unit is opened.
                                   vars.NumSampleRates = 21;
                                   frm1.SetupRateList();
                                   // A zero vbit would make every raw/volt conversion divide by
                                   // zero, so a fallback value is put in. The defaults set above
                                   // are nonzero.
                                   if (vars.DSOD[UnitNum].vbit[0] == 0)
                                   {
                                       vars.DSOD[UnitNum].vbit[0] = 4.19195;
                                   }
                                   if (vars.DSOD[UnitNum].vbit[1] == 0)
                                   {
                                       vars.DSOD[UnitNum].vbit[1] = 4.19195;
                                   }
                                   // Temporary label until the EEPROM serial number is known.
                                   vars.DSOD[UnitNum].SerialNumberStg = "mso(" + UnitNum.ToString() + ")";
                                   // TrySerialPort opens and closes the port first, so a port that
                                   // cannot be opened is skipped. OpenSerialPort itself ends the
                                   // process on an open failure.
                                   if (TrySerialPort(vars.serialPort1[UnitNum]))
                                   {
                                       OpenSerialPort(vars.serialPort1[UnitNum], timer1,
                                              ref vars.DSOD[UnitNum].HardwareStatus, vars.DSOD[UnitNum].DSOCtlBase, UnitNum);

                                       // Only a unit that passed the probe records the product id.
                                       if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
                                       {
                                           vars.DSOD[UnitNum].USBPID = PIDm;
                                       }
                                       // Capabilities are set before the EEPROM read so that the
                                       // model byte from page 0 replaces the default model 8.
                                       SetupHardwareParms(UnitNum);
                                       // Only page 0 is read here; the calibration getters read
                                       // page 1 later, on demand.
                                       ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 0);
                                       vars.DSOD[UnitNum].SerialNumberStg = vars.DSOD[UnitNum].SerialNumber.ToString();

                                       // FpgaVer is derived from the serial number: 9999 gives 0
                                       // and 10000 or more gives 1.
                                       if (vars.DSOD[UnitNum].SerialNumber >= 10000)
                                       {
                                           vars.DSOD[UnitNum].FpgaVer = 1;
                                       }
                                       else
                                       {
                                           vars.DSOD[UnitNum].FpgaVer = 0;
                                       }
                                       // A nonzero FixedSerialNumber keeps only the unit with that
                                       // serial number. LEDOff runs before HardwareStatus is
                                       // lowered because it only writes to a unit marked
                                       // HARDWARE_FOUND. The status change then keeps the slot
                                       // from being counted, so the next matching port reuses it.
                                       if (vars.FixedSerialNumber != 0)
                                       {
                                           if (vars.FixedSerialNumber != vars.DSOD[UnitNum].SerialNumber)
                                           {
                                               LEDOff(vars.serialPort1[UnitNum], timer1, UnitNum);
                                               vars.DSOD[UnitNum].HardwareStatus = vars.HARDWARE_NOT_FOUND;
                                               CloseSerialPort(vars.serialPort1[UnitNum]);
                                           }
                                           else
                                           {
                                               MsoSelected = true;
                                           }
                                       }
                                       // Labels the slot's selector with the serial number; a slot
                                       // outside 0 to 7 has no control.
                                       switch (UnitNum )
                                       {
                                           case (0):
                                               frm1.rdMSO0.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (1):
                                               frm1.rdMSO1.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (2):
                                               frm1.rdMSO2.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (3):
                                               frm1.rdMSO3.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (4):
                                               frm1.rdMSO4.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (5):
                                               frm1.rdMSO5.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (6):
                                               frm1.rdMSO6.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           case (7):
                                               frm1.rdMSO7.Text = vars.DSOD[UnitNum].SerialNumberStg + "        ";
                                               break;
                                           default:
                                               break;
                                       }
                                   }
                                }
                            }
                            // Advances to the next slot only for a unit that is HARDWARE_FOUND and
                            // only while UnitNum is below 7. A unit found while UnitNum is 7 stays
                            // in slot 7 without raising TotalMSO, and the next one found
                            // overwrites it.
                            if (UnitNum < 7)
                            {
                                if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
                                {
                                    UnitNum = UnitNum + 1;
                                    vars.TotalMSO++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No port under this name: unit 0's capabilities are set and the current
                        // free slot is put in demo mode, so a slot with no hardware is still
                        // usable by the demo code.
                        SetupHardwareParms(0);
                        vars.DSOD[UnitNum].HardwareStatus = vars.HARDWARE_DEMO_MODE;
                        vars.DSOD[UnitNum].HWDetectStatus = " reg value not found";
                    }
                    MSOnum += 1;
                }

                // Any unit found ends the search.
                if (UnitNum > 0)
                {
                    MsoSelected = true;
                }
                else
                {
                    // RKT is not reassigned in this method, so this comparison holds and the outer
                    // loop ends after one scan even when no unit answered.
                    if (RKT == @"SYSTEM\CurrentControlSet\Enum\USB\Vid_3195&Pid_f190")
                    {
                        MsoSelected = true;
                    }
                }
            }  // end of while (!MsoSelected)
            // The second DSO trigger source is shown only when unit 0 reports more than one analog
            // channel. SetupHardwareParms sets 1, so the source is hidden once it has run for unit
            // 0.
            if (vars.DSOD[0].NumDSOCh > 1)
            {
                frm1.TrigSourceDSO.Text = "DSO (A1)";
                frm1.TrigSourceDSO2.Text = "DSO (A2)";
                frm1.toolStripFFTSetup2.Top = frm1.toolStripFFTSetup.Bottom;
                frm1.toolStripFFTSetup2.Left = frm1.toolStripFFTSetup.Left;
            }
            else
            {
                frm1.TrigSourceDSO2.Visible = false;
            }
            // At least one slot is reported, so per-unit loops bounded by TotalMSO still process
            // unit 0 in demo mode.
            if (vars.TotalMSO == 0)
            {
                vars.TotalMSO = 1;
            }
        }

        /// <summary>
        /// Appends a check digit to a 12-digit string using weights 1 and 3 alternating from the
        /// left. For "123456789012" the weighted sum is 92, 10 - 92 % 10 = 8, and the result is
        /// "1234567890128". A sum ending in 0 gives 10, which is turned into 0 at the end.
        /// </summary>
        public String BarcodeStgCalc(string stg12)
        {
            string multStg = "1313131313131313";
            int arrIn, mult;
            int CheckSum;
            if ((stg12.Length >= 12) && (multStg.Length >= 12))
            {
                int i = 0;
                CheckSum = 0;
                for (; i < 12; i++)
                {
                    arrIn = Convert.ToInt32(stg12[i]) - Convert.ToInt32('0');
                    mult = Convert.ToInt32(multStg[i]) - Convert.ToInt32('0');
                    CheckSum += (arrIn * mult);
                }
                if (CheckSum > 0)
                {
                    CheckSum = 10 - CheckSum % 10;
                }
            }
            else
            {
                CheckSum = 0;
            }
            // The returned digit comes from this second pass, which reads twelve characters
            // without the length check above, so stg12 must have at least twelve characters.
            // Characters other than digits are not rejected; each simply adds its code minus '0'.
            int j = 0;
            CheckSum = 0;
            for (; j < 12; j++)
            {
                arrIn = Convert.ToInt32(stg12[j]) - Convert.ToInt32('0');
                mult = Convert.ToInt32(multStg[j]) - Convert.ToInt32('0');
                CheckSum += (arrIn * mult);
            }
            if (CheckSum > 0)
            {
                CheckSum = 10 - CheckSum % 10;
            }
            if (CheckSum == 10)
            {
                CheckSum = 0;
            }

            return (stg12 + CheckSum.ToString());
        }

        public void BarcodeCalc()
        {

            string multStg = "31313131313131313";
            string[] SNarray = new String[50];
            SNarray[0] = "6031000013282";
            SNarray[1] = "6291041500210";
            SNarray[2] = "6031000013213";
            SNarray[3] = "6031000013244";
            SNarray[4] = "6031000013206";
            SNarray[5] = "6031000013275";
            SNarray[6] = "6031000013268";
            SNarray[7] = "6031000013251";
            SNarray[8] = "6031000013220";

            int i, arrIn, mult, CheckSum;
            int j = 0;
            j = 0;
            for (; j < 8; j++)
            {
                i = 0;
                CheckSum = 0;
                for (; i < 12; i++)
                {
                    arrIn = Convert.ToInt32(SNarray[j][i]) - Convert.ToInt32('0');
                    mult = Convert.ToInt32(multStg[i]) - Convert.ToInt32('0');
                    CheckSum += (arrIn * mult);
                }
                CheckSum = (10 - (CheckSum % 10));
            }
        }

        /// <summary>
        /// Returns whether the port can be opened right now. Any exception, such as the port being
        /// absent or in use, gives false. The port is closed again at once, so OpenSerialPort
        /// starts from a closed port.
        /// </summary>
        public bool TrySerialPort(SerialPort SerialP1)
        {
            try
            {
                SerialP1.Open();
            }
            catch
            {
                return false;
            }
            SerialP1.Close();
            return true;
        }
        /// <summary>
        /// A failure to close is fatal: the message is shown and the process exits with code 1.
        /// </summary>
        public void CloseSerialPort(SerialPort SerialP1)
        {
            try
            {
                SerialP1.Close();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error (3.0)");
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Opens a unit's port and checks that it answers. HardwareStatus is set to HARDWARE_FOUND,
        /// then lowered to HARDWARE_DEMO_MODE unless the first status query returns 0x21 or 0x31
        /// (low six bits). On success both offset DACs are written, the ADC is reset and a second
        /// status query must pass the same test within 3000 ms of method entry.
        /// </summary>
        public void OpenSerialPort(SerialPort SerialP1, Timer timer1,
           ref int HardwareStatus, byte DSOCtlBase, int UnitNum)
        {
            bool LocalTrigDone;
            int TickCountOnEntry;
            int TriggerStatus = -1;
            int LEDTriggerStatus = -1;

            try
            {
                // An open failure ends the process; SearchReg calls TrySerialPort first, so a port
                // that cannot be opened does not get here.
                SerialP1.Open();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error (2.0)");
                Environment.Exit(1);
            }
            try
            {
                // Drops bytes left from earlier traffic, so the first reply read below belongs to
                // the status query.
                SerialP1.DiscardInBuffer();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error(2.1)");
            }
            try
            {
                SerialP1.DiscardOutBuffer();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error(2.2)");
            }
            HardwareStatus = vars.HARDWARE_FOUND;
            vars.DSOD[UnitNum].HWDetectStatus += " HW found,";
            LocalTrigDone = false;

            // Sends the status query; CheckTriggerStatus writes only when the status passed in is
            // HARDWARE_FOUND, which was just set.
            CheckTriggerStatus(SerialP1, timer1, HardwareStatus);
            TickCountOnEntry = Environment.TickCount;
            while (!LocalTrigDone)
            {
                // Each poll waits vars.DSOD[0].ReadRawWait inside ReadSerialRAW and then 100 ms
                // here. Only the low six bits of the reply are compared.
                TriggerStatus = ReadSerialRAW(SerialP1);
                TriggerStatus = TriggerStatus & 0x3f;
                System.Threading.Thread.Sleep(100);
                if ((TriggerStatus == 0x21) || (TriggerStatus == 0x31))
                {
                    LocalTrigDone = true;
                }
                else if (TriggerStatus == -1)
                {
                    if (Environment.TickCount > (TickCountOnEntry + 3000))
                    {
                        LocalTrigDone = true;
                        HardwareStatus = vars.HARDWARE_DEMO_MODE;
                        vars.DSOD[UnitNum].HWDetectStatus += " open port err1";
                    }
                }
                else
                {
                    // Any other reply puts the unit in demo mode, with the reason appended to
                    // HWDetectStatus.
                    LocalTrigDone = true;
                    HardwareStatus = vars.HARDWARE_DEMO_MODE;
                    vars.DSOD[UnitNum].HWDetectStatus += " open port err2";
                }
            }
            try
            {
                SerialP1.DiscardInBuffer();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error(2.3)");
            }

            // Runs only after a good reply. Both offset DACs are set to 2048, the middle of the 0
            // to 4095 range CalcOffsetRawValueFromVoltage clamps to, and are written before the
            // ADC reset. The 500 ms and 1000 ms pauses come before the second query.
            if ((LocalTrigDone) && (HardwareStatus == vars.HARDWARE_FOUND))
            {
                vars.DSOD[UnitNum].OffsetDacVal[0] = 2048;
                vars.DSOD[UnitNum].OffsetDacVal[1] = 2048;
                DAC_Out_SPI(SerialP1, timer1, UnitNum);
                System.Threading.Thread.Sleep(500);
                ResetADC(SerialP1, timer1, HardwareStatus, DSOCtlBase, UnitNum);
                System.Threading.Thread.Sleep(1000);
                CheckTriggerStatus(SerialP1, timer1, HardwareStatus);
                LocalTrigDone = false;
                while (!LocalTrigDone)
                {
                    LEDTriggerStatus = ReadSerialRAW(SerialP1);
                    // ReadSerialRAW returns -1 when nothing arrived, which becomes 0x3f after
                    // masking, so 0x3f means no reply yet. The deadline still counts from
                    // TickCountOnEntry, so the 1.5 s of pauses above and the first probe's time
                    // are part of the 3000 ms.
                    LEDTriggerStatus = LEDTriggerStatus & 0x3f;
                    System.Threading.Thread.Sleep(100);
                    if ((LEDTriggerStatus == 0x21) || (LEDTriggerStatus == 0x31))
                    {
                        LocalTrigDone = true;
                    }
                    else if (LEDTriggerStatus == 0x3f)
                    {
                        if (Environment.TickCount > (TickCountOnEntry + 3000))
                        {
                            LocalTrigDone = true;
                            HardwareStatus = vars.HARDWARE_DEMO_MODE;
                            vars.DSOD[UnitNum].HWDetectStatus += " open port err3";
                        }
                    }
                    else
                    {
                        LocalTrigDone = true;
                        HardwareStatus = vars.HARDWARE_DEMO_MODE;
                        vars.DSOD[UnitNum].HWDetectStatus += " open port err4";
                    }
                }
            }
            // Leaves the input buffer empty for the first real command exchange.
            try
            {
                SerialP1.DiscardInBuffer();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("serial error(2.4)");
            }
        }

        /// <summary>
        /// Forces a capture: one frame writes control register 14 with bit 3 set and then with the
        /// plain DSOCtlBase, pulsing that bit. ReadSerial calls it once per arm, when CaptureMode
        /// is 1 and the status reply is 4.
        /// </summary>
        public void ForceCaptureForAutoMode(SerialPort SerialP1, Timer timer1, int HardwareStatus, byte DSOCtlBase, int UnitNum)
        {
            if (HardwareStatus == vars.HARDWARE_FOUND)
            {
                HexBuf10[0] = 0x40;
                HexBuf10[1] = 0x4c;
                HexBuf10[2] = 0x44;
                HexBuf10[3] = 0x53;
                HexBuf10[4] = 0x7e;
                HexBuf10[5] = BufTransUpper(14, Convert.ToByte(DSOCtlBase | 0x08));
                HexBuf10[6] = BufTransLower(14, Convert.ToByte(DSOCtlBase | 0x08));
                HexBuf10[7] = BufTransUpper(14, Convert.ToByte(DSOCtlBase));
                HexBuf10[8] = BufTransLower(14, Convert.ToByte(DSOCtlBase));
                HexBuf10[9] = 0x7e;
                Buf10 = enc.GetString(HexBuf10);
                SerialWrite(SerialP1, timer1, Buf10, HardwareStatus);
            }
        }

        /// <summary>
        /// Arms one unit for a capture. With RisFactor above 1, SetupRISParms first gets the chance
        /// to start a new RIS series. The frame writes control register 14 three times: DSOCtlBase
        /// with bit 0, with bit 1, then DSOCtlBase again, or DSOCtlBase | 0x80 when unit 0's
        /// AdcBypass is set. With DSOCtlBase 0x10 that is 0x11, 0x12, 0x10.
        /// </summary>
        public void ArmMSO(SerialPort SerialP1, Timer timer1, int HardwareStatus, byte DSOCtlBase, int RisFactor, int UnitNum)
        {
            if (RisFactor > 1)
            {
                SetupRISParms();
            }


            HexBuf12[0] = 0x40;
            HexBuf12[1] = 0x4c;
            HexBuf12[2] = 0x44;
            HexBuf12[3] = 0x53;
            HexBuf12[4] = 0x7e;
            HexBuf12[5] = BufTransUpper(14, Convert.ToByte(DSOCtlBase | 0x01));
            HexBuf12[6] = BufTransLower(14, Convert.ToByte(DSOCtlBase | 0x01));
            HexBuf12[7] = BufTransUpper(14, Convert.ToByte(DSOCtlBase | 0x02));
            HexBuf12[8] = BufTransLower(14, Convert.ToByte(DSOCtlBase | 0x02));
            if (vars.DSOD[0].AdcBypass)
            {
                HexBuf12[9] = BufTransUpper(14, Convert.ToByte(DSOCtlBase | 0x80));
                HexBuf12[10] = BufTransLower(14, Convert.ToByte(DSOCtlBase | 0x80));
            }
            else
            {
                HexBuf12[9] = BufTransUpper(14, Convert.ToByte(DSOCtlBase));
                HexBuf12[10] = BufTransLower(14, Convert.ToByte(DSOCtlBase));
            }
            HexBuf12[11] = 0x7e;
            Buf12 = enc.GetString(HexBuf12);
            SerialWrite(SerialP1, timer1, Buf12, HardwareStatus);
        }

        /// <summary>
        /// Encodes the low six bits of Val into one frame byte. Bit 6 is set whenever bit 5 is
        /// clear, so the result lies in 0x20-0x3F or 0x40-0x5F and can never be the 0x7e frame
        /// marker. Val 0x81 gives 0x01 | 0x40 = 0x41.
        /// </summary>
        byte BufTransLower(byte Addr, byte Val)
        {
            byte Out = Convert.ToByte(Val & 0x3f);
            if ((Out & 0x20) != 0x20)
            {
                Out = Convert.ToByte(Out | 0x40);
            }
            return Out;
        }

        /// <summary>
        /// Encodes the low four bits of Addr and the top two bits of Val (moved to bits 4-5) into
        /// one frame byte, with the same bit-6 rule as BufTransLower. Addr 14 and Val 0x81 give
        /// 0x0E | 0x20 = 0x2E, which already has bit 5 set. Together with BufTransLower's 0x41 this
        /// carries address 14 and all eight bits of 0x81. Addresses above 15 lose their upper bits.
        /// </summary>
        byte BufTransUpper(byte Addr, byte Val)
        {
            byte Addr1 = Convert.ToByte(Addr & 0x0f);
            byte Useful = Convert.ToByte(Val & 0xC0);
            Useful = Convert.ToByte(Useful >> 2);
            byte Out = Convert.ToByte(Addr1 | Useful);
            if ((Out & 0x20) != 0x20)
            {
                Out = Convert.ToByte(Out | 0x40);
            }
            return Out;
        }

        /// <summary>
        /// The single path for every command write. Nothing is sent unless HardwareStatus is
        /// HARDWARE_FOUND, which lets demo mode run the same code without a port. A write exception
        /// shows the warning once (USBError), stops the form timer and calls Application.Exit. Exit
        /// returns to the caller, so the remaining writes of the current sequence still come
        /// through here without a second message.
        /// </summary>
        public void SerialWrite(SerialPort SerialP1, Timer timer1, String Buf, int HardwareStatus)
        {

            if (HardwareStatus == vars.HARDWARE_FOUND)
            {

                try
                {
                    SerialP1.Write(Buf);
                }
                catch
                {
                    if (!USBError)
                    {
                        USBError = true;
                        System.Windows.Forms.MessageBox.Show("USB connection lost.\n\nCheck USB cable \n\nor\n\nPotentially dangerous MSO Ground connection problem\n\ncode(W1)", "Warning");
                    }
                    if (frmDSO.timer1.Enabled)
                    {
                        frmDSO.timer1.Stop();
                    }
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Stops acquisition on every counted unit. The timer is stopped before any port traffic,
        /// then calibration flags are cleared, the state machine is reset, input is discarded, and
        /// a looping pattern generator is rewritten with loop mode 0.
        /// </summary>
        public void StopHit(Timer timer1)
        {
            int vni;
            timer1.Stop();
            for (vni = 0; vni < vars.TotalMSO; vni++)
            {
                // Any offset calibration in progress is abandoned.
                vars.DSOD[vni].CalibrateDSOOffset = vars.DSOD[vni].CalibrateDSOOffsetDiv10 = false;

                // Pending data is discarded before the reset only for a unit that has hardware and
                // has not triggered yet.
                if ((vars.DSOD[vni].TriggerCnt <= 0) && (vars.DSOD[vni].HardwareStatus == vars.HARDWARE_FOUND))
                {
                    vars.serialPort1[vni].DiscardInBuffer();
                }
                // ResetFSM writes control register 14 with bit 0 before the input is flushed
                // again.
                ResetFSM(vars.serialPort1[vni], timer1, vars.DSOD[vni].HardwareStatus, vars.DSOD[vni].DSOCtlBase, vni);
                try
                {
                    vars.serialPort1[vni].DiscardInBuffer();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("serial error (3)");
                }

                // A pattern generator in loop mode 1 and not in start mode 3 is rewritten with
                // loop mode 0 and start mode 0, keeping its loop count. It is then flagged so that
                // the next Go resends its full configuration.
                if ((vars.DSOD[vni].PGLoopMode == 1) && (vars.DSOD[vni].PGStartMode != 3))
                {
                    ConfigureHardwarePGBody(vars.serialPort1[vni], timer1,
                        0, vars.DSOD[vni].PGLoopCnt, 0, vni);
                    vars.DSOD[vni].HardwareNeedsConfiguringPG = true;
                }
            }
        }

        /// <summary>
        /// Starts acquisition on all counted units. GoStat is set first because DSOGoLoop does
        /// nothing unless it is 1. Each unit's trigger count, data flag and active FFT averages are
        /// reset, its input discarded, and the unit armed in turn. The timer starts only after the
        /// loop over units.
        /// </summary>
        public void GoHit(Timer timer1)
        {

            vars.GoStat = 1;
            ushort ii;

            for (ii = 0; ii < vars.TotalMSO; ii++)
            {
                vars.DSOD[ii].TriggerCnt = 0;
            }
            for (ii = 0; ii < vars.TotalMSO; ii++)
            {
                vars.DSOD[ii].DataValid = false;
                vars.DSOD[ii].TriggerCnt = 0;
                if (vars.DSOD[ii].FFTAvgStat[0])
                {
                    vars.DSOD[ii].FFTAVGCaptureCount[0] = 0;
                    vars.FFTResetBuffer(vars.DSOD[ii].FFTAvgRe[0]);
                }
                if (vars.DSOD[ii].FFTAvgStat[1])
                {
                    vars.DSOD[ii].FFTAVGCaptureCount[1] = 0;
                    vars.FFTResetBuffer(vars.DSOD[ii].FFTAvgRe[1]);
                }
                try
                {
                    vars.serialPort1[ii].DiscardInBuffer();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("serial error (5)");
                }
                // Start mode 3 keeps its pattern-generator setup; other modes are rewritten on
                // this Go.
                if (vars.DSOD[ii].PGStartMode != 3)
                {
                    vars.DSOD[ii].HardwareNeedsConfiguringPG = true;
                }
                DSOGoLoop(vars.serialPort1[ii], timer1, ii);
            }
            // Polling starts once every counted unit has been sent its arm sequence.
            timer1.Start();
        }

        public void DSOGoLoop(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            if (vars.GoStat == 1)
            {
                // Section: To save time, only update hardware if necessary
                if (vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO ||  vars.DSOD[UnitNum].HardwareNeedsConfiguringDAC)
                {
                      ResetFSM(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus, vars.DSOD[UnitNum].DSOCtlBase, UnitNum);
                      try
                      {
                         SerialP1.DiscardInBuffer();
                      }
                      catch
                      {
                          System.Windows.Forms.MessageBox.Show("serial error(6)");
                      }
                      ConfigureHardwareMSO(SerialP1, timer1, UnitNum);
                }
                if (vars.DSOD[UnitNum].HardwareNeedsConfiguringPG)
                {
                    ConfigureHardwarePG(SerialP1, timer1, UnitNum);
                }

                // Section: Arm the MSO
                ArmMSO(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus, vars.DSOD[UnitNum].DSOCtlBase, vars.RisFactor, UnitNum );
                vars.TriggerStatVal = 0;
                vars.CaptureDone[UnitNum] = 0;
                vars.ForceCaptureCalled = 0;
                vars.NotTriggeredCnt = 0;
                // Section: Check for trigger
                CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            }
        }

        public void ResetFSM(SerialPort SerialP1, Timer timer1, int HardwareStatus, byte DSOCtlBase, int UnitNum)
        {
            if (HardwareStatus == vars.HARDWARE_FOUND)
            {
                HexBuf8[0] = 0x40;
                HexBuf8[1] = 0x4c;
                HexBuf8[2] = 0x44;
                HexBuf8[3] = 0x53;
                HexBuf8[4] = 0x7e;
                HexBuf8[5] = BufTransUpper(14, Convert.ToByte(DSOCtlBase | 0x01));
                HexBuf8[6] = BufTransLower(14, Convert.ToByte(DSOCtlBase | 0x01));
                HexBuf8[7] = 0x7e;
                Buf8 = enc.GetString(HexBuf8);
                SerialWrite(SerialP1, timer1, Buf8, HardwareStatus);
            }
        }

        public void ConfigureHardwareMSO(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            byte MSB = 0, LSB = 0;
            byte wrMSB, wrLSB;
            bool trigTimerStatus = false;
            if (frmDSO.timer1.Enabled)
            {
                trigTimerStatus = false;
                frmDSO.timer1.Stop();
            }
            if ((vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND) )
            {
                vars.DSOD[UnitNum].DSOCtlBase = Convert.ToByte(vars.DSOD[UnitNum].DSOCtlBase & 0x7F);
                string Buf = "";
                CalcRateMSBLSB(vars.sampleInterval, ref MSB, ref LSB, UnitNum);
                ClkRate_Out(MSB, LSB, ref Buf);
                if ((!vars.DSOD[UnitNum].CalibrateDSOOffset) && (!vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10))
                {
                    vars.DSOD[UnitNum].OffsetDacVal[0] = CalcOffsetRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[0], 0, UnitNum);
                    vars.DSOD[UnitNum].OffsetDacVal[1] = CalcOffsetRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[1], 1, UnitNum);
                }
                String BufB = "";
                String BufC = "";
                DAC_Out_SPI(SerialP1, timer1, UnitNum);

                ConfigureTriggerHardware(timer1, ref BufC, UnitNum);
                
                ushort configSPIWord;
                if (vars.TrigPosition >= 0)
                    {
                        configSPIWord = (ushort)vars.TrigPosition;
                        configSPIWord = (ushort)(configSPIWord & 0x7fff);
                    }
                    else
                    {
                        configSPIWord = (ushort)(vars.TrigPosition * -1);
                        configSPIWord = (ushort)(configSPIWord | 0x8000);
                    }

                if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_TDR)
                {
                    if (vars.sampleInterval == 5)
                    {
                        configSPIWord = (ushort)(configSPIWord + 11);
                    }
                    else if (vars.sampleInterval == 10)
                    {
                        configSPIWord = (ushort)(configSPIWord + 10);
                    }
                    else if (vars.sampleInterval == 20)
                    {
                        configSPIWord = (ushort)(configSPIWord + 7);
                    }
                    else if (vars.sampleInterval == 50)
                    {
                        configSPIWord = (ushort)(configSPIWord + 6);
                    }
                    else
                    {
                        configSPIWord = (ushort)(configSPIWord + 5);
                    }
                }
                else
                {
                    if (vars.sampleInterval == 5)
                    {
                        configSPIWord = (ushort)(configSPIWord + 11);
                    }
                    else if (vars.sampleInterval == 10)
                    {
                        configSPIWord = (ushort)(configSPIWord + 9);
                    }
                    else if (vars.sampleInterval == 20)
                    {
                        configSPIWord = (ushort)(configSPIWord + 9);
                    }
                    else
                    {
                        configSPIWord = (ushort)(configSPIWord + 3);
                    }
                }
                wrLSB = Convert.ToByte(configSPIWord & 0xff);
                wrMSB = Convert.ToByte(((configSPIWord) & 0xff00) >> 8);

                HexBuf10[0] = 0x40;
                HexBuf10[1] = 0x4c;
                HexBuf10[2] = 0x44;
                HexBuf10[3] = 0x53;
                HexBuf10[4] = 0x7e;
                HexBuf10[5] = BufTransUpper(7, wrLSB);
                HexBuf10[6] = BufTransLower(7, wrLSB);
                HexBuf10[7] = BufTransUpper(8, wrMSB);
                HexBuf10[8] = BufTransLower(8, wrMSB);
                HexBuf10[9] = 0x7e;
                Buf10 = enc.GetString(HexBuf10);

                SerialWrite(SerialP1, timer1, Buf + BufB + BufC + Buf10, vars.DSOD[UnitNum].HardwareStatus);
            }
            vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = false;
            vars.DSOD[UnitNum].HardwareNeedsConfiguringDAC = false;
            if (trigTimerStatus) frmDSO.timer1.Start();

        }

        public void ConfigureHardwarePG(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            bool tr = false; ;
            if (timer1.Enabled)
            {
                tr = false;
                timer1.Stop();
            }
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                ConfigureHardwarePGBody(SerialP1, timer1,
                     vars.DSOD[UnitNum].PGLoopMode, vars.DSOD[UnitNum].PGLoopCnt,
                    vars.DSOD[UnitNum].PGStartMode, UnitNum);
            }
            vars.DSOD[UnitNum].HardwareNeedsConfiguringPG = false;
            if (tr) timer1.Start();
        }

        public void TrigWordCharToByte(char ch, byte ShiftVal, ref byte wd01, ref byte wdX)
        {
            if (ch == '1')
            {
                wd01 = (byte)(wd01 | Convert.ToByte(1 << ShiftVal));
            }
            if ((ch == 'x') || (ch == 'X'))
            {
                wdX = (byte)(wdX | Convert.ToByte(1 << ShiftVal));
            }
        }

        public void DAC_Out(UInt16 DacVal, ref String Buf, byte DSOCtlBase)
        {
        }

        public void DAC_Out_SPI(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            byte MSB, LSB;
            LSB = Convert.ToByte(vars.DSOD[UnitNum].OffsetDacVal[0] & 0xff);
            MSB = Convert.ToByte((vars.DSOD[UnitNum].OffsetDacVal[0] & 0xff00) >> 8);
            MSB = (byte)(MSB | 0x80);       // set od1
            SPI_Out_DAC(SerialP1, timer1, 2, MSB, LSB, UnitNum);
            LSB = Convert.ToByte(vars.DSOD[UnitNum].OffsetDacVal[1] & 0xff);
            MSB = Convert.ToByte((vars.DSOD[UnitNum].OffsetDacVal[1] & 0xff00) >> 8);
            MSB = (byte)(MSB | 0x40);       // set od2		
            SPI_Out_DAC(SerialP1, timer1, 2, MSB, LSB, UnitNum);

            LSB = (byte)0xc0;
            MSB = (byte)0x3f;
            short TrigThr;
            switch (vars.DSOD[UnitNum].LAThreshold)
            {
                case 0: TrigThr = (Int16)((0x5F << 6) & 0x3fff); break;
                case 1: TrigThr = (Int16)((0x76 << 6) & 0x3fff); break;
                case 2: TrigThr = (Int16)((0x8E << 6) & 0x3fff); break;
                case 3: TrigThr = (Int16)((0xC5 << 6) & 0x3fff); break;
                case 4: TrigThr = (Int16)((0xEC << 6) & 0x3fff); break;
                case 5: 
                default: TrigThr = (Int16)((0xFF << 6) & 0x3fff); break;
            }
            LSB = Convert.ToByte(TrigThr & 0xff);
            MSB = Convert.ToByte(((TrigThr) & 0xff00) >> 8);

            SPI_Out_DAC(SerialP1, timer1, 1, MSB, LSB, UnitNum);
        }


        public void ConfigureTriggerHardware(Timer timer1, ref String Buf, int UnitNum)
        {
            byte SPIWord1L, SPIWord1H;
            UInt16[] TrigThreshold;
            byte ChTrigCon;
            int i;
            byte TW_01 = 0x00;
            byte TW_Xs = 0x00;
            String TrigWd = vars.DSOD[UnitNum].TrigLAWord;
            TrigWd = TrigWd.PadLeft(8, 'X');
            for (i = 0; i < 8; i++)
            {
                TrigWordCharToByte((char)(TrigWd[i]), (byte)(7 - i), ref TW_01, ref TW_Xs);
            }
            TW_01 = 0;
            TW_Xs = 0x00;

            i = 0;
            for (; i < 8; i++)
            {
                if (TrigWd[i] == '1')
                {
                    TW_01 = (byte)(TW_01 | Convert.ToByte(1 << 7 - i));
                }
                if ((TrigWd[i] == 'x') || (TrigWd[i] == 'X'))
                {
                    TW_Xs = (byte)(TW_Xs | Convert.ToByte(1 << 7 - i));
                }
            }

            
            TrigThreshold = new UInt16[2];
            ChTrigCon = 0x00;
            TrigThreshold[0] = CalcRawValueFromVoltage_old(timer1, vars.DSOD[UnitNum].TrigLevel[0] + vars.DSOD[UnitNum].OffsetDbl[0], 0, UnitNum);
            TrigThreshold[1] = CalcRawValueFromVoltage_old(timer1, vars.DSOD[UnitNum].TrigLevel[1] + vars.DSOD[UnitNum].OffsetDbl[1], 1, UnitNum);

            if ((vars.DSOD[UnitNum].TrigChan == 0) || (vars.DSOD[UnitNum].TrigChan == 1) || (vars.DSOD[UnitNum].TrigChan == 2)
                || (vars.DSOD[UnitNum].TrigChan == 3) || (vars.DSOD[UnitNum].TrigChan == 4))
            {
                if (vars.DSOD[UnitNum].TrigChan == 0)
                {
                    ChTrigCon = (byte)(ChTrigCon | 0x00);
                }
                else if (vars.DSOD[UnitNum].TrigChan == 1)
                {
                    ChTrigCon = (byte)(ChTrigCon | 0x01);
                }
                else if (vars.DSOD[UnitNum].TrigChan == 2)
                {
                    ChTrigCon = (byte)(ChTrigCon | 0x02); // LA combo
                }
                else if (vars.DSOD[UnitNum].TrigChan == 3)
                {
                    ChTrigCon = (byte)(ChTrigCon | 0x05); // I2C
                }
                else if (vars.DSOD[UnitNum].TrigChan == 4)
                {
                    ChTrigCon = (byte)(ChTrigCon | 0x04); // SPI
                }

                TrigThreshold[0] = (ushort)(TrigThreshold[0] & 0x9fff);
                TrigThreshold[1] = (ushort)(TrigThreshold[1] & 0x9fff);
                if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                {
                    TrigThreshold[0] = (ushort)(TrigThreshold[0] | 0x4000);
                    TrigThreshold[1] = (ushort)(TrigThreshold[1] | 0x4000);
                }
                else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                {
                    TrigThreshold[0] = (ushort)(TrigThreshold[0] | 0x2000);
                    TrigThreshold[1] = (ushort)(TrigThreshold[1] | 0x2000);
                }

                if (vars.DSOD[UnitNum].TrigSlope[0] == 1)
                {
                    TrigThreshold[0] = (ushort)(TrigThreshold[0] | 0x400);
                }
                else
                {
                    TrigThreshold[0] = (ushort)(TrigThreshold[0] & 0xfbff);
                }
                if (vars.DSOD[UnitNum].TrigSlope[1] == 1)
                {
                    TrigThreshold[1] = (ushort)(TrigThreshold[1] | 0x400);
                }
                else
                {
                    TrigThreshold[1] = (ushort)(TrigThreshold[1] & 0xfbff);
                }
                TrigThreshold[0] = (ushort)(TrigThreshold[0] | 0x0);
                TrigThreshold[1] = (ushort)(TrigThreshold[1] | 0x0800);
            }

            HexBuf48[0] = 0x40;
            HexBuf48[1] = 0x4c;
            HexBuf48[2] = 0x44;
            HexBuf48[3] = 0x53;
            HexBuf48[4] = 0x7e;
            i = (byte)(vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval); // in ticks
            if (i > 4)
            {
                i = i - 1;
            }
            else
            {
                i = 3;
            }
            HexBuf48[5] = BufTransUpper(11, (byte)i);
            HexBuf48[6] = BufTransLower(11, (byte)i);
            SPIWord1L = Convert.ToByte(TrigThreshold[0] & 0xff);
            SPIWord1H = Convert.ToByte(((TrigThreshold[0] & 0xff00) >> 8));
            HexBuf48[7] = BufTransUpper(3, SPIWord1L);
            HexBuf48[8] = BufTransLower(3, SPIWord1L);
            HexBuf48[9] = BufTransUpper(4, SPIWord1H);
            HexBuf48[10] = BufTransLower(4, SPIWord1H);
            i = (byte)(vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval); // in ticks
            if (i > 3)
            {
                i = i - 3;
            }
            else
            {
                i = 3;
            }
            HexBuf48[11] = BufTransUpper(11, (byte)i);
            HexBuf48[12] = BufTransLower(11, (byte)i);
            SPIWord1L = Convert.ToByte(TrigThreshold[1] & 0xff);
            SPIWord1H = Convert.ToByte(((TrigThreshold[1] & 0xff00) >> 8));
            HexBuf48[13] = BufTransUpper(3, SPIWord1L);
            HexBuf48[14] = BufTransLower(3, SPIWord1L);
            HexBuf48[15] = BufTransUpper(4, SPIWord1H);
            HexBuf48[16] = BufTransLower(4, SPIWord1H);
            if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 1)
            {
                ChTrigCon = (byte)(ChTrigCon | 0x08);
            }
            else
            {
                ChTrigCon = (byte)(ChTrigCon & 0xf7);
            }
            if (vars.DSOD[UnitNum].ACDCMode[0] != 0)
            {
                ChTrigCon = (byte)(ChTrigCon | 0x10);
            }
            else
            {
                ChTrigCon = (byte)(ChTrigCon & 0xef);
            }
            if (vars.DSOD[UnitNum].ACDCMode[1] != 0)
            {
                ChTrigCon = (byte)(ChTrigCon | 0x20);
            }
            else
            {
                ChTrigCon = (byte)(ChTrigCon & 0xdf);
            }
            if (vars.DSOD[UnitNum].vDiv[0] > (50 * vars.DSOD[UnitNum].ProbeAttn[0]))
            {
                ChTrigCon = (byte)(ChTrigCon & 0xbf);
            }
            else
            {
                ChTrigCon = (byte)(ChTrigCon | 0x40);
            }
            if (vars.DSOD[UnitNum].vDiv[1] > (50 * vars.DSOD[UnitNum].ProbeAttn[1]))
            {
                ChTrigCon = (byte)(ChTrigCon & 0x7f);
            }
            else
            {
                ChTrigCon = (byte)(ChTrigCon | 0x80);
            }
            HexBuf48[17] = BufTransUpper(5, ChTrigCon);
            HexBuf48[18] = BufTransLower(5, ChTrigCon);
            HexBuf48[19] = BufTransUpper(12, TW_01);
            HexBuf48[20] = BufTransLower(12, TW_01);
            HexBuf48[21] = BufTransUpper(13, TW_Xs);
            HexBuf48[22] = BufTransLower(13, TW_Xs);

            HexBuf48[23] = BufTransUpper(6, 0);
            HexBuf48[24] = BufTransLower(6, 0);
            HexBuf48[25] = BufTransUpper(15, 
                (byte)(0x02 | vars.DSOD[UnitNum].SlowMode ));
            HexBuf48[26] = BufTransLower(15, 
                (byte)(0x02 | vars.DSOD[UnitNum].SlowMode ));

            int tcnt = 0;
            int si = 0;
            i = 0;
            for (; i < 4; i++)
            {
                tmpTrigWordStgs[i] = "XXXXXXXX";
            }

            si = 0;
            for (; si < 8; si += 2)
            {
                SerTrigWd8[si] = (Byte)0;
                SerTrigWd8[si + 1] = (Byte)0xff;
            }
            if (vars.DSOD[UnitNum].TrigChan == 4)
            {
                // SPI mode
                i = 0;
                while (i < 4)
                {
                    if (vars.DSOD[UnitNum].TrigSpiTrigWords[i].Length < 8)
                    {
                        tmpTrigWordStgs[i] = tmpTrigWordStgs[i].Substring(0, 8 - (vars.DSOD[UnitNum].TrigSpiTrigWords[i].Length));
                        tmpTrigWordStgs[i] = tmpTrigWordStgs[i] + (vars.DSOD[UnitNum].TrigSpiTrigWords[i]);
                    }
                    else if (vars.DSOD[UnitNum].TrigSpiTrigWords[i].Length == 8)
                    {
                        tmpTrigWordStgs[i] = vars.DSOD[UnitNum].TrigSpiTrigWords[i];
                    }
                    else
                    {
                        tmpTrigWordStgs[i] = (vars.DSOD[UnitNum].TrigSpiTrigWords[i]).Substring(0, 8);
                    }
                    i++;
                }
                bool use1Word = true;
                tcnt = 5;
                for (i = 3; (i >= 0) && use1Word; i--)
                {
                    if ((tmpTrigWordStgs[i].Contains("1")) || (tmpTrigWordStgs[i].Contains("0")))
                    {
                        use1Word = false;
                    }
                    tcnt--;
                }
                if (tcnt > 4)
                {
                    tcnt = 4;
                }
                if (tcnt < 1)
                {
                    tcnt = 1;
                }
                     
                si = 0;
                for (; si < 8; si += 2)
                {
                    SerTrigWd8[si] = (Byte)0;
                    SerTrigWd8[si + 1] = (Byte)0xff;
                }
                int nameoffset = (8 - (2 * tcnt));
                i = 0;
                for (; i < tcnt; i++)
                { // propagate bits
                    SerTrigWd8[nameoffset+0]=0;
                    si = 0;
                    for (; si < 8; si++)
                    {
                        if (tmpTrigWordStgs[i][si] == '1')
                        {
                            SerTrigWd8[nameoffset + 0] |= (Byte)(0x80 >> si );
                        }
                    }
                    nameoffset += 2;
                }
                nameoffset = (9 - (2 * tcnt));

                for (i=0; i < tcnt; i++)
                {

                    SerTrigWd8[nameoffset + 0] = 0;
                    si = 0;
                    for (; si < 8; si++)
                    {
                        if ((tmpTrigWordStgs[i][si] == 'X') || (tmpTrigWordStgs[i][si] == 'x'))
                        {
                            SerTrigWd8[nameoffset + 0] |= (Byte)(0x80 >> si);
                        }
                    }
                    nameoffset += 2;
                }
            }
            else if (vars.DSOD[UnitNum].TrigChan == 3)
            {
                i = 0;
                while (i < 4)
                {
                    if (vars.DSOD[UnitNum].TrigI2CTrigWords[i].Length < 8)
                    {
                        tmpTrigWordStgs[i] = tmpTrigWordStgs[i].Substring(0, 8 - (vars.DSOD[UnitNum].TrigI2CTrigWords[i].Length));
                        tmpTrigWordStgs[i] = tmpTrigWordStgs[i] + (vars.DSOD[UnitNum].TrigI2CTrigWords[i]);
                    }
                    else if (vars.DSOD[UnitNum].TrigI2CTrigWords[i].Length == 8)
                    {
                        tmpTrigWordStgs[i] = vars.DSOD[UnitNum].TrigI2CTrigWords[i];
                    }
                    else
                    {
                        tmpTrigWordStgs[i] = (vars.DSOD[UnitNum].TrigI2CTrigWords[i]).Substring(0, 8);
                    }
                    i++;
                }
                bool use1 = true;
                tcnt = 5;
                for (i = 3; (i >= 0) && use1; i--)
                {
                    if ((tmpTrigWordStgs[i].Contains("1")) || (tmpTrigWordStgs[i].Contains("0")))
                    {
                        use1 = false;
                    }
                    tcnt--;
                }
                if (tcnt > 4)
                {
                    tcnt = 4;
                }
                if (tcnt < 1)
                {
                    tcnt = 1;
                }
                si = 0;
                for (; si < 8; si += 2)
                {
                    SerTrigWd8[si] = (Byte)0;
                    SerTrigWd8[si + 1] = (Byte)0xff;
                }
                int nameoffset = (8 - (2 * tcnt));
                i = 0;
                for (; i < tcnt; i++)
                { // propagate bits
                    SerTrigWd8[nameoffset + 0] = 0;
                    si = 0;
                    for (; si < 8; si++)
                    {
                        if (tmpTrigWordStgs[i][si] == '1')
                        {
                            SerTrigWd8[nameoffset + 0] |= (Byte)(0x80 >> si);
                        }
                    }
                    nameoffset += 2;
                }
                nameoffset = (9 - (2 * tcnt));

                for (i = 0; i < tcnt; i++)
                {

                    SerTrigWd8[nameoffset + 0] = 0;
                    si = 0;
                    for (; si < 8; si++)
                    {
                        if ((tmpTrigWordStgs[i][si] == 'X') || (tmpTrigWordStgs[i][si] == 'x'))
                        {
                            SerTrigWd8[nameoffset + 0] |= (Byte)(0x80 >> si);
                        }
                    }
                    nameoffset += 2;
                }
            }
            HexBuf48[27] = BufTransUpper(0, SerTrigWd8[0]);
            HexBuf48[28] = BufTransLower(0, SerTrigWd8[0]);
            HexBuf48[29] = BufTransUpper(1, SerTrigWd8[2]);
            HexBuf48[30] = BufTransLower(1, SerTrigWd8[2]);
            HexBuf48[31] = BufTransUpper(2, SerTrigWd8[4]);
            HexBuf48[32] = BufTransLower(2, SerTrigWd8[4]);
            HexBuf48[33] = BufTransUpper(3, SerTrigWd8[6]);
            HexBuf48[34] = BufTransLower(3, SerTrigWd8[6]);
            HexBuf48[35] = BufTransUpper(4, SerTrigWd8[1]);
            HexBuf48[36] = BufTransLower(4, SerTrigWd8[1]);
            HexBuf48[37] = BufTransUpper(5, SerTrigWd8[3]);
            HexBuf48[38] = BufTransLower(5, SerTrigWd8[3]);
            HexBuf48[39] = BufTransUpper(6, SerTrigWd8[5]);
            HexBuf48[40] = BufTransLower(6, SerTrigWd8[5]);
            HexBuf48[41] = BufTransUpper(7, SerTrigWd8[7]);
            HexBuf48[42] = BufTransLower(7, SerTrigWd8[7]);
            HexBuf48[43] = BufTransUpper(8, vars.DSOD[UnitNum].TrigSPIMode);
            HexBuf48[44] = BufTransLower(8, vars.DSOD[UnitNum].TrigSPIMode);

            byte tw2 = 0;
            if (vars.DSOD[UnitNum].TrigOutSrc == 0)
            {
                tw2 = (byte)( tw2 & ~(0x1c));
            }
            else if (vars.DSOD[UnitNum].TrigOutSrc == 1)
            {
                tw2 = (byte)(tw2 |0x10);
            }
            else if (vars.DSOD[UnitNum].TrigOutSrc == 2)
            {
                tw2 = (byte)(tw2 | 0x14);
            }
            else if ((vars.DSOD[UnitNum].TrigOutSrc == 3) 
                || (vars.DSOD[UnitNum].ProbeCalibrate ))
            {
                tw2 = (byte)(tw2 | 0x18);
            }
            else if ((vars.DSOD[UnitNum].TrigOutSrc == 4))
            {
                tw2 = (byte)(tw2 | 0x1c);
            }
            tw2 = (byte)(tw2 | vars.DSOD[UnitNum].SlowMode);


            HexBuf48[45] = BufTransUpper(15, (byte)(0x00 | tw2));
            HexBuf48[46] = BufTransLower(15, (byte)(0x00 | tw2));
            HexBuf48[47] = 0x7e;
            Buf = enc.GetString(HexBuf48);
        }

        public void ConfigureHardwarePGBody(SerialPort SerialP1, Timer timer1, byte LoopMode, byte LoopCnt, byte StartMode, int UnitNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                string BufPG;
                byte[] HexBufPG;
                byte LoopBit = 0;
                if (LoopMode == 1)
                {
                    LoopBit = 1;
                }
                else
                {
                    LoopBit = 0;
                }
                byte PGLoopW = 0;
                UInt16 PGStart, PGEnd;
                if (vars.DSOD[UnitNum].PGStart <= vars.DSOD[UnitNum].PGEnd)
                {
                    PGStart = (ushort)vars.DSOD[UnitNum].PGStart;
                    PGEnd = (ushort)vars.DSOD[UnitNum].PGEnd;
                }
                else
                {
                    PGEnd = (ushort)vars.DSOD[UnitNum].PGStart;
                    PGStart = (ushort)vars.DSOD[UnitNum].PGEnd;
                }
                if (vars.DSOD[UnitNum].PGsampleInterval < 50)
                {
                    PGEnd = (ushort)(PGEnd - 3);
                }
                HexBufPG = new byte[28];
                HexBufPG[0] = 0x40;
                HexBufPG[1] = 0x4c;
                HexBufPG[2] = 0x44;
                HexBufPG[3] = 0x53;
                HexBufPG[4] = 0x7e;
                byte MSB = 0;
                byte LSB = 0;
                CalcPGRateMSBLSB(vars.DSOD[UnitNum].PGsampleInterval, ref MSB, ref LSB);
                HexBufPG[5] = BufTransUpper(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufPG[6] = BufTransLower(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufPG[7] = BufTransUpper(2, MSB);
                HexBufPG[8] = BufTransLower(2, MSB);
                HexBufPG[9] = BufTransUpper(3, LSB);
                HexBufPG[10] = BufTransLower(3, LSB);
                HexBufPG[11] = BufTransUpper(4, Convert.ToByte(PGStart & 0xff));
                HexBufPG[12] = BufTransLower(4, Convert.ToByte(PGStart & 0xff));
                HexBufPG[13] = BufTransUpper(5, Convert.ToByte((PGStart & 0xff00) >> 8));
                HexBufPG[14] = BufTransLower(5, Convert.ToByte((PGStart & 0xff00) >> 8));
                HexBufPG[15] = BufTransUpper(6, Convert.ToByte(PGEnd & 0xff));
                HexBufPG[16] = BufTransLower(6, Convert.ToByte(PGEnd & 0xff));
                HexBufPG[17] = BufTransUpper(7, Convert.ToByte((PGEnd & 0xff00) >> 8));
                HexBufPG[18] = BufTransLower(7, Convert.ToByte((PGEnd & 0xff00) >> 8));
                HexBufPG[19] = BufTransUpper(12, LoopCnt);
                HexBufPG[20] = BufTransLower(12, LoopCnt);
                byte PGLoopW1 = Convert.ToByte((StartMode << 2) | (PGLoopW << 1) | LoopBit);
                HexBufPG[21] = BufTransUpper(8, PGLoopW1);
                HexBufPG[22] = BufTransLower(8, PGLoopW1);
                if (StartMode == 0)
                {
                    HexBufPG[23] = BufTransUpper(13, 0);
                    HexBufPG[24] = BufTransLower(13, 0);
                }
                else
                {
                    HexBufPG[23] = BufTransUpper(13, vars.DSOD[UnitNum].PGOutputEnable);
                    HexBufPG[24] = BufTransLower(13, vars.DSOD[UnitNum].PGOutputEnable);
                }
                byte TrigOutBits = 0;
                if (vars.DSOD[UnitNum].TrigOutSrc == 0)
                {
                    TrigOutBits = (byte)(TrigOutBits & ~(0x1c));
                }
                else if (vars.DSOD[UnitNum].TrigOutSrc == 1)
                {
                    TrigOutBits = (byte)(TrigOutBits | 0x10);
                }
                else if (vars.DSOD[UnitNum].TrigOutSrc == 2)
                {
                    TrigOutBits = (byte)(TrigOutBits | 0x14);
                }
                else if ((vars.DSOD[UnitNum].TrigOutSrc == 3)
                    || (vars.DSOD[UnitNum].ProbeCalibrate))
                {
                    TrigOutBits = (byte)(TrigOutBits | 0x18);
                }
                else if ((vars.DSOD[UnitNum].TrigOutSrc == 4))
                {
                    TrigOutBits = (byte)(TrigOutBits | 0x1c);
                }
                TrigOutBits = (byte)(TrigOutBits | vars.DSOD[UnitNum].SlowMode);
                HexBufPG[25] = BufTransUpper(15, (byte)(0x00 | TrigOutBits));
                HexBufPG[26] = BufTransLower(15, (byte)(0x00 | TrigOutBits));
                HexBufPG[27] = 0x7e;
                BufPG = enc.GetString(HexBufPG);
                SerialWrite(SerialP1, timer1, BufPG, vars.DSOD[UnitNum].HardwareStatus);
                vars.DSOD[UnitNum].HardwareNeedsConfiguringPG = false;
            }
        }

        public void ConfigureThresholdLevel(ref String Buf, int UnitNum)
        {
            UInt16 TrigThr = 0x87ff;
            switch (vars.DSOD[UnitNum].LAThreshold)
            {
                case 0: TrigThr = 0x8600; break;
                case 1: TrigThr = 0x8770; break;
                case 2: TrigThr = 0x88ff; break;
                case 3: TrigThr = 0x8c70; break;
                case 4: TrigThr = 0x8eff; break;
                case 5: 
                default: TrigThr = 0x8fff; break;
            }
            DAC_Out(TrigThr, ref Buf, vars.DSOD[UnitNum].DSOCtlBase);
        }

        public void PGSendDataToMSO(SerialPort SerialP1, Timer timer1, int UnitNum)
        {

            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                byte[] HexBufL;
                byte LoopMode;
                byte StartMode;
                byte PGLoopW, PGLoopW1;
                byte PGOut;
                PGOut = 0x00;
                LoopMode = 0;
                StartMode = 3;
                PGLoopW = 1;
                PGLoopW1 = 0;
                HexBufL = new byte[4130];
                int i, j;
                int PGStart = 0;
                int PGEnd = 1023;


                HexBufL[0] = 0x40;
                HexBufL[1] = 0x4c;
                HexBufL[2] = 0x44;
                HexBufL[3] = 0x53;
                HexBufL[4] = 0x7e;
                HexBufL[5] = BufTransUpper(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[6] = BufTransLower(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[7] = BufTransUpper(2, 0x00);
                HexBufL[8] = BufTransLower(2, 0x00);
                HexBufL[9] = BufTransUpper(3, 0x03);
                HexBufL[10] = BufTransLower(3, 0x03);


                HexBufL[11] = BufTransUpper(4, Convert.ToByte(PGStart & 0xff));
                HexBufL[12] = BufTransLower(4, Convert.ToByte(PGStart & 0xff));
                HexBufL[13] = BufTransUpper(5, Convert.ToByte((PGStart & 0xff00) >> 8));
                HexBufL[14] = BufTransLower(5, Convert.ToByte((PGStart & 0xff00) >> 8));
                HexBufL[15] = BufTransUpper(6, Convert.ToByte(PGEnd & 0xff));
                HexBufL[16] = BufTransLower(6, Convert.ToByte(PGEnd & 0xff));
                HexBufL[17] = BufTransUpper(7, Convert.ToByte((PGEnd & 0xff00) >> 8));
                HexBufL[18] = BufTransLower(7, Convert.ToByte((PGEnd & 0xff00) >> 8));
                HexBufL[19] = BufTransUpper(12, 0x01);
                HexBufL[20] = BufTransLower(12, 0x01);
                PGLoopW1 = Convert.ToByte((StartMode << 2) | (PGLoopW << 1) | LoopMode);
                HexBufL[21] = BufTransUpper(8, PGLoopW1);
                HexBufL[22] = BufTransLower(8, PGLoopW1);
                HexBufL[23] = BufTransUpper(13, PGOut);
                HexBufL[24] = BufTransLower(13, PGOut);

                HexBufL[25] = BufTransUpper(9, 0x01);
                HexBufL[26] = BufTransLower(9, 0x01);

                HexBufL[27] = BufTransUpper(9, 0x00);
                HexBufL[28] = BufTransLower(9, 0x00);

                int Ptrns = PGEnd - PGStart;

                for (i = 0; i < Ptrns + 1; i++)
                {
                    j = i * 4 + 29;
                    HexBufL[j] = BufTransUpper(10, Convert.ToByte(vars.DSOD[UnitNum].PGData[i + PGStart]));
                    HexBufL[j + 1] = BufTransLower(10, Convert.ToByte(vars.DSOD[UnitNum].PGData[i + PGStart]));
                    HexBufL[j + 2] = BufTransUpper(11, Convert.ToByte(vars.DSOD[UnitNum].PGIOMode[i + PGStart] & 0x01));
                    HexBufL[j + 3] = BufTransLower(11, Convert.ToByte(vars.DSOD[UnitNum].PGIOMode[i + PGStart] & 0x01));
                }
                j = ((Ptrns + 1) * 4) + 29;
                HexBufL[j] = BufTransUpper(8, Convert.ToByte(PGLoopW1 & 0xfd));
                HexBufL[j + 1] = BufTransLower(8, Convert.ToByte(PGLoopW1 & 0xfd));
                HexBufL[j + 2] = BufTransUpper(15, (byte)(0x00 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[j + 3] = BufTransLower(15, (byte)(0x00 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[j + 4] = 0x7e;

                string BufL;
                BufL = enc.GetString(HexBufL);
                SerialWrite(SerialP1, timer1, BufL, vars.DSOD[UnitNum].HardwareStatus);
                vars.DSOD[UnitNum].HardwareNeedsConfiguringPG = true;
            }
        }

        public void PatternManualGO(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                vars.OutputPGDataNow = false;
                string BufL;
                byte[] HexBufL;
                HexBufL = new byte[14];
                HexBufL[0] = 0x40;
                HexBufL[1] = 0x4c;
                HexBufL[2] = 0x44;
                HexBufL[3] = 0x53;
                HexBufL[4] = 0x7e;
                HexBufL[5] = BufTransUpper(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[6] = BufTransLower(15, (byte)(0x01 | vars.DSOD[UnitNum].SlowMode));
                HexBufL[7] = BufTransUpper(9, 0x01);
                HexBufL[8] = BufTransLower(9, 0x01);
                HexBufL[9] = BufTransUpper(9, 0x00);
                HexBufL[10] = BufTransLower(9, 0x00);
                byte Continue_Here = 0;
                if (vars.DSOD[UnitNum].TrigOutSrc == 0)
                {
                    Continue_Here = (byte)(Continue_Here & ~(0x1c));
                }
                else if (vars.DSOD[UnitNum].TrigOutSrc == 1)
                {
                    Continue_Here = (byte)(Continue_Here | 0x10);
                }
                else if (vars.DSOD[UnitNum].TrigOutSrc == 2)
                {
                    Continue_Here = (byte)(Continue_Here | 0x14);
                }
                else if ((vars.DSOD[UnitNum].TrigOutSrc == 3)
                    || (vars.DSOD[UnitNum].ProbeCalibrate ))
                {
                    Continue_Here = (byte)(Continue_Here | 0x18);
                }
                else if ((vars.DSOD[UnitNum].TrigOutSrc == 4))
                {
                    Continue_Here = (byte)(Continue_Here | 0x1c);
                }


                Continue_Here = (byte)(Continue_Here | vars.DSOD[UnitNum].SlowMode);
                HexBufL[11] = BufTransUpper(15, (byte)(0x00 | Continue_Here));
                HexBufL[12] = BufTransLower(15, (byte)(0x00 | Continue_Here));
                HexBufL[13] = 0x7e;
                BufL = enc.GetString(HexBufL);
                SerialWrite(SerialP1, timer1, BufL, vars.DSOD[UnitNum].HardwareStatus);
            }
        }

        public void LEDOff(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                HexBuf8[0] = 0x40;
                HexBuf8[1] = 0x4c;
                HexBuf8[2] = 0x44;
                HexBuf8[3] = 0x53;
                HexBuf8[4] = 0x7e;
                vars.DSOD[UnitNum].DSOCtlBase = Convert.ToByte(vars.DSOD[UnitNum].DSOCtlBase & 0xef);
                HexBuf8[5] = BufTransUpper(14, vars.DSOD[UnitNum].DSOCtlBase);
                HexBuf8[6] = BufTransLower(14, vars.DSOD[UnitNum].DSOCtlBase);
                HexBuf8[7] = 0x7e;
                Buf8 = enc.GetString(HexBuf8);
                SerialWrite(SerialP1, timer1, Buf8, vars.DSOD[UnitNum].HardwareStatus);
            }
        }

        public bool CalcRateMSBLSB(int nsRate, ref byte MSB, ref byte LSB, int UnitNum)
        {
            bool RetVal = true;
            vars.DSOD[UnitNum].SlowMode = 0x00;
            switch (nsRate)
            {
                case (1):
                case (5):
                    MSB = 0x02;
                    LSB = 0x05;
                    break;
                case (10):
                    MSB = 0x01;
                    LSB = 0x03;
                    break;
                case (20):
                    MSB = 0x03;
                    LSB = 0x02;
                    break;
                case (50):
                    MSB = 0x03;
                    LSB = 0x08;
                    break;
                case (100):
                    MSB = 0x03;
                    LSB = 0x12;
                    break;
                case (200):
                    MSB = 0x03;
                    LSB = 0x26;
                    break;
                case (500):
                    MSB = 0x03;
                    LSB = 0x62;
                    break;
                case (1000):
                    MSB = 0x03;
                    LSB = 0xc6;
                    break;
                case (2000):
                    MSB = 0x07;
                    LSB = 0x8e;
                    break;
                case (5000):
                    MSB = 0x0F;
                    LSB = 0xe6;
                    break;
                case (10000):
                    MSB = 0x1F;
                    LSB = 0xce;
                    break;
                case (20000):
                    MSB = 0x3F;
                    LSB = 0x9e;
                    break;
                case (50000):
                    MSB = 0x9F;
                    LSB = 0x0E;
                    break;
                case (100000):
                    MSB = 0x03;
                    LSB = 0xc6;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (200000):
                    MSB = 0x07;
                    LSB = 0x8e;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (500000):
                    MSB = 0x0f;
                    LSB = 0xe6;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (1000000):
                    MSB = 0x1f;
                    LSB = 0xce;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (2000000):
                    MSB = 0x3f;
                    LSB = 0x9e;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (5000000):
                    MSB = 0x9f;
                    LSB = 0x0e;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                case (10000000):
                    MSB = 0x9f;
                    LSB = 0x0F;
                    vars.DSOD[UnitNum].SlowMode = 0x20;
                    break;
                default:
                    RetVal = false;
                    break;
            }
            return RetVal;
        }

        public void ClkRate_Out(byte MSB, byte LSB, ref String Buf)
        {
            HexBuf10[0] = 0x40;
            HexBuf10[1] = 0x4c;
            HexBuf10[2] = 0x44;
            HexBuf10[3] = 0x53;
            HexBuf10[4] = 0x7e;
            HexBuf10[5] = BufTransUpper(9, MSB);
            HexBuf10[6] = BufTransLower(9, MSB);
            HexBuf10[7] = BufTransUpper(10, LSB);
            HexBuf10[8] = BufTransLower(10, LSB);
            HexBuf10[9] = 0x7e;
            Buf = enc.GetString(HexBuf10);
        }

        public bool CalcPGRateMSBLSB(int nsRate, ref byte MSB, ref byte LSB)
        {
            
            bool RetVal = true;
            switch (nsRate)
            {
                case (1):
                case (5):
                case (10):
                    MSB = 0x01;
                    LSB = 0x05;
                    break;
                case (20):
                    MSB = 0x00;
                    LSB = 0x05;
                    break;
                case (50):
                    MSB = 0x03;
                    LSB = 0x03;
                    break;
                case (100):
                    MSB = 0x03;
                    LSB = 0x08;
                    break;
                case (200):
                    MSB = 0x03;
                    LSB = 0x12;
                    break;
                case (500):
                    MSB = 0x03;
                    LSB = 0x30;
                    break;
                case (1000):
                    MSB = 0x03;
                    LSB = 0x62;
                    break;
                case (2000):
                    MSB = 0x03;
                    LSB = 0xc6;
                    break;
                case (5000):
                    MSB = 0x07;
                    LSB = 0xf2;
                    break;
                case (10000):
                    MSB = 0x0f;
                    LSB = 0xe6;
                    break;
                case (20000):
                    MSB = 0x1f;
                    LSB = 0xce;
                    break;
                case (50000):
                    MSB = 0x4f;
                    LSB = 0x86;
                    break;
                case (100000):
                    MSB = 0x9f;
                    LSB = 0x0e;
                    break;
                case (200000):
                    MSB = 0x02;
                    LSB = 0x02;
                    break;
                case (500000):
                    MSB = 0x02;
                    LSB = 0x05;
                    break;
                case (1000000):
                    MSB = 0x02;
                    LSB = 0x0a;
                    break;
                case (2000000):
                    MSB = 0x02;
                    LSB = 0x14;
                    break;
                case (5000000):
                    MSB = 0x02;
                    LSB = 0x32;
                    break;
                case (10000000):
                    MSB = 0x02;
                    LSB = 0x64;
                    break;
                case (20000000):
                    MSB = 0x02;
                    LSB = 0xc8;
                    break;
                case (50000000):
                    MSB = 0x06;
                    LSB = 0xf4;
                    break;
                case (100000000):
                    MSB = 0x0E;
                    LSB = 0xe8;
                    break;
                case (200000000):
                    MSB = 0x1E;
                    LSB = 0xd0;
                    break;
                case (500000000):
                    MSB = 0x4E;
                    LSB = 0x88;
                    break;
                default:
                    RetVal = false;
                    break;
            }
            return RetVal;
        }

        public void CheckTriggerStatus(SerialPort SerialP1, Timer timer1, int HardwareStatus)
        {
            if (HardwareStatus == vars.HARDWARE_FOUND)
            {
                HexBuf8[0] = 0x40;
                HexBuf8[1] = 0x4c;
                HexBuf8[2] = 0x44;
                HexBuf8[3] = 0x53;
                HexBuf8[4] = 0x7e;
                HexBuf8[5] = BufTransUpper(2, 0x00);
                HexBuf8[6] = BufTransLower(2, 0x00);
                HexBuf8[7] = 0x7e;
                Buf8 = enc.GetString(HexBuf8);
                try
                {
                    int RBT = SerialP1.ReceivedBytesThreshold;
                }
                catch
                {
                    // Mono's SerialPort does not implement ReceivedBytesThreshold; no DataReceived handler needs it.
                }
                try
                {
                    SerialP1.ReceivedBytesThreshold = 1;
                }
                catch
                {
                    // Mono's SerialPort does not implement ReceivedBytesThreshold; no DataReceived handler needs it.
                }

                SerialWrite(SerialP1, timer1, Buf8, HardwareStatus);
                vars.DSOD[0].ReadSerialTrigStatBusy = true;
            }
        }

        public void ResetADC(SerialPort SerialP1, Timer timer1, int HardwareStatus, byte DSOCtlBase, int UnitNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                HexBuf10[0] = 0x40;
                HexBuf10[1] = 0x4c;
                HexBuf10[2] = 0x44;
                HexBuf10[3] = 0x53;
                HexBuf10[4] = 0x7e;
                vars.DSOD[UnitNum].DSOCtlBase = (byte) (vars.DSOD[UnitNum].DSOCtlBase | 0x10);
                HexBuf10[5] = BufTransUpper(14, Convert.ToByte(vars.DSOD[UnitNum].DSOCtlBase | 0x40));
                HexBuf10[6] = BufTransLower(14, Convert.ToByte(vars.DSOD[UnitNum].DSOCtlBase | 0x40));
                HexBuf10[7] = BufTransUpper(14, vars.DSOD[UnitNum].DSOCtlBase);
                HexBuf10[8] = BufTransLower(14, vars.DSOD[UnitNum].DSOCtlBase);
                HexBuf10[9] = 0x7e;
                Buf10 = enc.GetString(HexBuf10);
                SerialWrite(SerialP1, timer1, Buf10, vars.DSOD[UnitNum].HardwareStatus);
                try
                {
                    SerialP1.DiscardInBuffer();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("serial error(7)");
                }
            }
        }

        public void InvertLAData(int UnitNum)
        {
            byte InvMask = 0;
            if (frm1.Setup.InvertLA[UnitNum][0])
            {
                InvMask = (byte)(InvMask | 0x01);
            }
            if (frm1.Setup.InvertLA[UnitNum][1])
            {
                InvMask = (byte)(InvMask | 0x02);
            }
            if (frm1.Setup.InvertLA[UnitNum][2])
            {
                InvMask = (byte)(InvMask | 0x04);
            }
            if (frm1.Setup.InvertLA[UnitNum][3])
            {
                InvMask = (byte)(InvMask | 0x08);
            }
            if (frm1.Setup.InvertLA[UnitNum][4])
            {
                InvMask = (byte)(InvMask | 0x10);
            }
            if (frm1.Setup.InvertLA[UnitNum][5])
            {
                InvMask = (byte)(InvMask | 0x20);
            }
            if (frm1.Setup.InvertLA[UnitNum][6])
            {
                InvMask = (byte)(InvMask | 0x40);
            }
            if (frm1.Setup.InvertLA[UnitNum][7])
            {
                InvMask = (byte)(InvMask | 0x80);
            }
            for (int i = 0; i < 1024; i++)
            {
                frm1.HW.vars.DSOD[UnitNum].LogicData[i] = (byte)(frm1.HW.vars.DSOD[UnitNum].LogicData[i] ^ InvMask);
            }
        }

        public bool SimulateDataDSOTrig(Timer timer1, ref String StatusStg, int UnitNum )
        {
            bool DSOSimDone;
            double SamplesPerFullCycle;
            double SamplesOfACCoupling;
            SamplesPerFullCycle = Convert.ToDouble(vars.sampleInterval);
            SamplesOfACCoupling = Math.PI / (50 * (1000 / Convert.ToDouble(SamplesPerFullCycle)));
            if (SamplesOfACCoupling > 1)
            {
                SamplesOfACCoupling = (UInt16)SamplesOfACCoupling;
            }
            int i;
            int clip;
            int TrigDataNum = 0;
            int x = 0;
            int xm1 = 0;
            StatusStg = "";
            DSOSimDone = false;
            double VbitCheck;
            double CVSum1;
            CVSum1 = 125;

            if (AnalogTrigChan(UnitNum))
            {
                xm1 = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[vars.DSOD[UnitNum].TrigChan],
                  Convert.ToByte(vars.DSOD[UnitNum].TrigChan), UnitNum);
                x = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].TrigLevel[vars.DSOD[UnitNum].TrigChan] + vars.DSOD[UnitNum].OffsetDbl[vars.DSOD[UnitNum].TrigChan],
                  Convert.ToByte(vars.DSOD[UnitNum].TrigChan), UnitNum);
            }
            if (vars.CaptureMode == 1)
            {
                DSOSimDone = true;
            }
            else
            {
                int XMin1 = xm1;
                for (i = 0; (i < 20480) && !DSOSimDone; i++)
                {
                    VbitCheck = Math.Sin((Convert.ToDouble(i)) * SamplesOfACCoupling);
                    clip = (int)(xm1 + CVSum1 * VbitCheck);
                    if (clip > 1024)
                    {
                        clip = 1024;
                    }
                    else if (clip < 0)
                    {
                        clip = 0;
                    }
                    if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 0)
                    {
                        if ((x >= clip) && (x < XMin1))
                        {
                            TrigDataNum = i;
                            DSOSimDone = true;
                        }
                    }
                    else if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 1)
                    { if ((x <= clip) && (x > XMin1))
                        {
                            TrigDataNum = i;
                            DSOSimDone = true;
                        }
                    }
                    XMin1 = clip;
                }
                if (DSOSimDone)
                {
                    TrigDataNum = TrigDataNum - vars.TrigPosition;
                    StatusStg = "Demo data: Sine wave";
                }
                else
                {
                    if (AnalogTrigChan(UnitNum))
                    {
                        if (vars.DSOD[UnitNum].TrigLevel[vars.DSOD[UnitNum].TrigChan] > 0)
                        {
                            StatusStg = "Not triggered: Trigger level higher than demo data stream";
                        }
                        else
                        {
                            StatusStg = "Not triggered: Trigger level lower than demo data stream";
                        }
                    }
                }
            }
            if (DSOSimDone)
            {
                int AnalogTrigChMask;
                int AnalogDispChMask = 1;
                int SinSrcx;
                if (vars.DSOD[UnitNum].TrigChan == 0)
                {
                    AnalogTrigChMask = 0;
                    AnalogDispChMask = 1;
                    SinSrcx = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[1], 1, UnitNum);
                }
                else
                {
                    AnalogTrigChMask = 1;
                    AnalogDispChMask = 0;
                    SinSrcx = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[0], 0, UnitNum);
                }
                for (i = 0; i < 1024; i++)
                {
                    VbitCheck = Math.Sin((Convert.ToDouble(i + TrigDataNum)) * SamplesOfACCoupling);
                    clip = (int)(xm1 + CVSum1 * VbitCheck);
                    if (clip > 1024)
                    {
                        clip = 1024;
                    }
                    else if (clip < 0)
                    {
                        clip = 0;
                    }
                    vars.DSOD[UnitNum].AnalogData[AnalogTrigChMask][i] = (UInt16)clip;
                }
                if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_XY)
                {
                    for (i = 0; i < 1024; i++)
                    {
                        if ((i % 50) < 25)
                        {
                            vars.DSOD[UnitNum].AnalogData[AnalogDispChMask][i] =
                              712;
                        }
                        else
                        {
                            vars.DSOD[UnitNum].AnalogData[AnalogDispChMask][i] =
                              312;
                        }
                    }
                }
                else
                {
                    for (i = 0; i < 1024; i++)
                    {
                        VbitCheck = Math.Sin((Convert.ToDouble(i + TrigDataNum)) * SamplesOfACCoupling);
                        VbitCheck = VbitCheck / 2;
                        clip = (int)(SinSrcx + CVSum1 * VbitCheck);
                        if (clip > 1024)
                        {
                            clip = 1024;
                        }
                        else if (clip < 0)
                        {
                            clip = 0;
                        }
                        vars.DSOD[UnitNum].AnalogData[AnalogDispChMask][i] = (UInt16)clip;
                    }
                }
                VoltageConvert(timer1, UnitNum);
                for (i = 0; i < 1024; i++)
                {
                    vars.DSOD[UnitNum].LogicData[i] = (byte)((i + TrigDataNum) % 0x100);
                }
                InvertLAData(UnitNum);
                if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_FFT)
                {
                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[0] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[0] >= vars.DSOD[UnitNum].FFTAvgResetCount[0]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[0] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[0]);
                    }

                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[1] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[1] >= vars.DSOD[UnitNum].FFTAvgResetCount[1]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[1] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[1]);
                    }
                    frm1.CalcFFT(UnitNum);
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[0]++;
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[1]++;
                }
                vars.DSOD[UnitNum].DataValid = true;
            }

            return DSOSimDone;
        }

        public bool SimulateDataPulseWidthTrig(Timer timer1, ref String StatusStg, int UnitNum )    
        {
            bool DSOSimDone;
            double SamplesOfACCoupling;
            int SampleRate = vars.sampleInterval;
            SamplesOfACCoupling = Math.PI / (50 * (1000 / Convert.ToDouble(SampleRate)));
            if (SamplesOfACCoupling > 1)
            {
                SamplesOfACCoupling = (UInt16)SamplesOfACCoupling;
            }
            int i;
            int TrigDataNum = 0;
            int x = 0;
            StatusStg = "";
            DSOSimDone = false;

            if (AnalogTrigChan(UnitNum))
            {
                x = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[vars.DSOD[UnitNum].TrigChan],
                  Convert.ToByte(vars.DSOD[UnitNum].TrigChan), UnitNum);
            }
            if (vars.CaptureMode == 1)
            {
                DSOSimDone = true;
            }
            else
            {
                DSOSimDone = true;
                StatusStg = "Demo data: Pulse width trigger";
            }
            if (DSOSimDone)
            {
                UInt16 xmin = (ushort)(x - 50);
                byte trigmode = vars.DSOD[UnitNum].TrigModeDSO;
                switch (trigmode)
                {
                    case (0):
                    case (1):
                    case (2):
                        for (i = 0; i < 1024; i++)
                        {
                            vars.DSOD[UnitNum].AnalogData[0][i] = (ushort)x;
                        }

                        int Index = 0;
                        int jj = 0;
                        int TrigPosOffset = vars.TrigPosition;
                        int ToggleTicks = 0;
                        int PulseOffset = 50;
                        int NextPulseStart = 0;

                        if (TrigPosOffset < 20)
                        {
                            TrigPosOffset = TrigPosOffset + 20;
                        }
                        if (TrigPosOffset < 0)
                        {
                            TrigPosOffset = 0;
                        }
                        if (TrigPosOffset > 1000)
                        {
                            TrigPosOffset = 999;
                        }

                        // pulse widths and the gaps that follow them, in samples
                        int wid1 = 1, wid5 = 5, wid50 = 50, wid150 = 150, wid300 = 300;
                        int gap1 = 34, gap5 = 60, gap50 = 50, gap150 = 150, gap300 = 200;

                        int MinPosWidth = 20;
                        int wx0 = MinPosWidth, wx1 = MinPosWidth, wx2 = MinPosWidth, wx3 = MinPosWidth, wx4 = MinPosWidth;
                        if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 0)
                        {
                            if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                            {  // find fastest pulse
                                wx0 = wid1;
                                wx1 = wid5;
                                wx2 = wid50;
                                wx3 = wid150;
                                wx4 = wid300;
                            }
                            else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                            { // greater than
                                wx0 = wid5;
                                wx1 = wid50;
                                wx2 = wid150;
                                wx3 = wx4 = wid300;
                            }
                        }
                        else if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 1)
                        {
                            if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                            {  // find fastest pulse
                                wx0 = gap1;
                                wx1 = gap5;
                                wx2 = gap50;
                                wx3 = gap150;
                                wx4 = gap300;
                            }
                            else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                            { // greater than
                                wx0 = gap5;
                                wx1 = gap50;
                                wx2 = gap150;
                                wx3 = wx4 = gap300;
                            }
                        }
                        if ((vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval) < wx0)
                        {
                            Index = 0;
                        }
                        else if ((vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval) < wx1)
                        {
                            Index = 1;
                        }
                        else if ((vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval) < wx2)
                        {
                            Index = 2;
                        }
                        else if ((vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval) < wx3)
                        {
                            Index = 3;
                        }
                        else if ((vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval) > wx4)
                        {
                            Index = 4;
                        }
                        else
                        {
                            Index = 0;
                        }

                        switch (Index % 5)
                        {
                            case (0):
                                ToggleTicks = wid1;
                                PulseOffset = wid1 + gap1;
                                break;
                            case (1):
                                ToggleTicks = wid5;
                                PulseOffset = wid5 + gap5;
                                break;
                            case (2):
                                ToggleTicks = wid50;
                                PulseOffset = wid50 + gap50;
                                break;
                            case (3):
                                ToggleTicks = wid150;
                                PulseOffset = wid150 + gap150;
                                break;
                            case (4):
                                ToggleTicks = wid300;
                                PulseOffset = wid300 + gap300;
                                break;
                        }

                        if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 0)
                        {
                            if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                            {  // find fastest pulse
                                if (ToggleTicks > (vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval))
                                {
                                    TrigPosOffset = TrigPosOffset - (vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval);
                                }
                                else
                                {
                                    TrigPosOffset = TrigPosOffset - ToggleTicks;
                                }
                            }
                            else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                            { // greater than
                                TrigPosOffset = TrigPosOffset - ToggleTicks;
                            }
                        }
                        else if (vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] == 1)
                        {
                            if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                            {  // find fastest pulse
                                TrigPosOffset = TrigPosOffset - (ToggleTicks + vars.DSOD[UnitNum].TrigWidth / vars.sampleInterval);
                            }
                            else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                            { // greater than
                                TrigPosOffset = TrigPosOffset + PulseOffset;
                            }
                        }


                        i = 0;
                        jj = 0;
                        while (NextPulseStart < 1000)
                        {
                            switch (Index % 5)
                            {
                                case (0):
                                    ToggleTicks = wid1;
                                    PulseOffset = wid1 + gap1;
                                    break;
                                case (1):
                                    ToggleTicks = wid5;
                                    PulseOffset = wid5 + gap5;
                                    break;
                                case (2):
                                    ToggleTicks = wid50;
                                    PulseOffset = wid50 + gap50;
                                    break;
                                case (3):
                                    ToggleTicks = wid150;
                                    PulseOffset = wid150 + gap150;
                                    break;
                                case (4):
                                    ToggleTicks = wid300;
                                    PulseOffset = wid300 + gap300;
                                    break;
                            }
                            jj = NextPulseStart;
                            i = 0;
                            for (; ((NextPulseStart < 1000) && (i < ToggleTicks)); i++)
                            {
                                vars.DSOD[UnitNum].AnalogData[0][((NextPulseStart + TrigPosOffset) % 1000 + 1000) % 1000] = xmin;
                                NextPulseStart++;
                            }
                            NextPulseStart = jj + PulseOffset;
                            Index++;
                        }
                        break;
                }
                VoltageConvert(timer1, UnitNum);
                i = 0;
                for (; i < 1024; i++)
                {
                    vars.DSOD[UnitNum].LogicData[i] = (byte)((i + TrigDataNum) % 0x100);
                }
                InvertLAData(UnitNum);
                if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_FFT)
                {
                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[0] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[0] >= vars.DSOD[UnitNum].FFTAvgResetCount[0]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[0] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[0]);
                    }

                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[1] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[1] >= vars.DSOD[UnitNum].FFTAvgResetCount[1]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[1] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[1]);
                    }
                    frm1.CalcFFT(UnitNum);
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[0]++;
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[1]++;
                }

                vars.DSOD[UnitNum].DataValid = true;
            }

            return DSOSimDone;
        }

        public bool SimulateData(Timer timer1, ref String StatusStg, int UnitNum)
        {
            bool DSOSimDone;
            DSOSimDone = false;

            switch (vars.DSOD[UnitNum].TrigChan)
            {
                case (0):
                    if (vars.DSOD[UnitNum].TrigModeDSO == 1)
                    {
                        DSOSimDone = SimulateDataPulseWidthTrig(timer1, ref StatusStg, UnitNum);
                        StatusStg = "Demo data: Pulse width trigger";
                    }
                    else if (vars.DSOD[UnitNum].TrigModeDSO == 2)
                    {
                        DSOSimDone = SimulateDataPulseWidthTrig(timer1, ref StatusStg, UnitNum);
                        StatusStg = "Demo data: Pulse width trigger";
                    }
                    else
                    {
                        DSOSimDone = SimulateDataDSOTrig(timer1, ref StatusStg, UnitNum);
                    }
                    break;
                case (2):
                    DSOSimDone = SimulateDataLATrig(timer1, ref StatusStg, UnitNum); 
                    break;
                case (3):
                    DSOSimDone = true;    // i2c 
                    StatusStg = "Note: I2C data not simulated in demo.";
                    break;
                case (4):
                    DSOSimDone = true;    // SPI 
                    StatusStg = "Note: SPI data not simulated in demo.";
                    break;
                default: break;
            }
            return DSOSimDone;
        }

        public bool SimulateDataLATrig(Timer timer1, ref String StatusStg, int UnitNum)
        {
            bool DSOSimDone;
            double SamplesOfACCoupling;
            double VbitCheck;
            double CVSum1;
            CVSum1 = 125;
            SamplesOfACCoupling = Math.PI / (50 * (1000 / Convert.ToDouble(vars.sampleInterval)));
            if (SamplesOfACCoupling > 1)
            {
                SamplesOfACCoupling = (UInt16)(SamplesOfACCoupling);
            }
            int i;
            int clip;
            int TrigDataNum = 0;
            int x = 0;
            StatusStg = "";
            DSOSimDone = false;

            if (AnalogTrigChan(UnitNum))
            {
                x = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].OffsetDbl[vars.DSOD[UnitNum].TrigChan],
                  Convert.ToByte(vars.DSOD[UnitNum].TrigChan), UnitNum);
            }
            DSOSimDone = true;
            StatusStg = "Demo data: Logic Analyzer trigger";

            if (DSOSimDone)
            {
                byte WordIn = 0;
                byte WordXIn = 0;
                byte k = 1;
                int l;
                bool earlyLAExit = false;
                String tmpTrigWord;

                tmpTrigWord = vars.DSOD[UnitNum].TrigLAWord;
                tmpTrigWord = tmpTrigWord.PadLeft(8, 'X');
                tmpTrigWord = tmpTrigWord.ToUpper();
                l = 7;
                for (; l >= 0; l--)
                {
                    if ((tmpTrigWord[l] == '1') || (tmpTrigWord[l] == 'X')
                      || (tmpTrigWord[l] == 'x'))
                    {
                        WordIn = (byte)(WordIn | k);
                    }
                    if ((tmpTrigWord[l] == 'X') || (tmpTrigWord[l] == 'x'))
                    {
                        WordXIn = (byte)(WordXIn | k);
                    }

                    k = (byte)(k * 2);
                }
                l = 0;
                for (; (l < 256) && !earlyLAExit; l++)
                {
                    if (((l & WordIn) == l) && ((l | WordXIn) == WordIn))
                    {
                        if ((l - vars.TrigPosition) < 0)
                        {
                            TrigDataNum = l + (vars.TrigPosition / 256 + 256) - vars.TrigPosition;
                        }
                        else
                        {
                            TrigDataNum = l - vars.TrigPosition;
                        }
                        earlyLAExit = true;
                    }
                }


                for (i = 0; i < 1024; i++)
                {
                    VbitCheck = Math.Sin((Convert.ToDouble(i + TrigDataNum)) * SamplesOfACCoupling);
                    clip = (int)(x + CVSum1 * VbitCheck);
                    if (clip > 1024)
                    {
                        clip = 1024;
                    }
                    else if (clip < 0)
                    {
                        clip = 0;
                    }
                    vars.DSOD[UnitNum].AnalogData[0][i] = (UInt16)clip;
                }
                VoltageConvert(timer1, UnitNum);
                double Per5V;
                int pt;
                int wbstart;
                // Per5V is the number of samples each counter value is held: interval 100 gives
                // 10. Below 1 the step branch is used, e.g. interval 5000 gives 0.2, a step of 5
                // per sample. The counter starts at WordIn at TrigPosition and runs both ways;
                // with a trigger delay (TrigPosition below 0) the samples before index 0 are skipped.
                Per5V = 1000 / (Convert.ToDouble(vars.sampleInterval));
                if (Per5V >= 1)
                {
                    // each pattern value is held for several samples
                    pt = vars.TrigPosition;
                    wbstart = WordIn;
                    while (pt < 1024)
                    {
                        int m = Math.Max(0, -pt);
                        for (; (m < Per5V) && ((pt + m) < 1024); m++)
                        {
                            vars.DSOD[UnitNum].LogicData[pt + m] = (byte)(wbstart % 256);
                        }
                        pt = pt + (int)Per5V;
                        wbstart++;
                    }
                    pt = vars.TrigPosition;
                    wbstart = WordIn;
                    while (pt >= 0)
                    {
                        int m = 0;
                        for (; ((m < Per5V) && ((pt + m) < 1024)); m++)
                        {
                            vars.DSOD[UnitNum].LogicData[pt + m] = (byte)(wbstart % 256);
                        }
                        if (wbstart == 0)
                        {
                            wbstart = 255;
                        }
                        pt = pt - (int)Per5V;
                        wbstart--;
                    }
                }
                else
                {
                    // several pattern values per sample
                    int QuickCompVal;
                    QuickCompVal = (int)(1 / Per5V);
                    pt = vars.TrigPosition;
                    wbstart = WordIn;
                    while (pt < 1024)
                    {
                        if (pt >= 0) vars.DSOD[UnitNum].LogicData[pt] = (byte)(wbstart % 256);
                        pt++;
                        wbstart = wbstart + QuickCompVal;
                    }
                    pt = vars.TrigPosition;
                    wbstart = WordIn;
                    while (pt >= 0)
                    {
                        vars.DSOD[UnitNum].LogicData[pt] = (byte)(wbstart % 256);
                        if (wbstart < QuickCompVal)
                        {
                            wbstart = 255;
                        }
                        pt--;
                        wbstart = wbstart - QuickCompVal;
                    }
                }
                if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_FFT)
                {
                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[0] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[0] >= vars.DSOD[UnitNum].FFTAvgResetCount[0]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[0] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[0]);
                    }

                    if ((vars.DSOD[UnitNum].FFTAvgResetCount[1] > 0) &&
                      (vars.DSOD[UnitNum].FFTAVGCaptureCount[1] >= vars.DSOD[UnitNum].FFTAvgResetCount[1]))
                    {
                        vars.DSOD[UnitNum].FFTAVGCaptureCount[1] = 0;
                        vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[1]);
                    }
                    frm1.CalcFFT(UnitNum);
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[0]++;
                    vars.DSOD[UnitNum].FFTAVGCaptureCount[1]++;
                }
                InvertLAData(UnitNum);
                vars.DSOD[UnitNum].DataValid = true;
            }
            
            return DSOSimDone;
        }


        public void Filter1(int Chan, int UnitNum)
        {
            int j;

            if (frmDSO.Disp.AnalogDataFilter)
            {
                j = 0;
                if (Chan < vars.DSOD[UnitNum].NumDSOCh)
                {
                    j = 0;
                    vars.TempVoltageData[j] = vars.DSOD[UnitNum].AnalogVoltageData[Chan][j];
                    double Evenn1 = (double)(vars.DSOD[UnitNum].AnalogVoltageData[Chan][j]);
                    j = 1;
                    for (; j < 1023; j++)
                    {
                        double Eveno = (double)(vars.DSOD[UnitNum].AnalogVoltageData[Chan][j]);
                        double Evenn = (double)(vars.DSOD[UnitNum].AnalogVoltageData[Chan][j + 1]);
                        vars.TempVoltageData[j]
                            = ((1 * Eveno) + Evenn + Evenn1) / 3;
                        Evenn1 = Eveno;
                        Eveno = Evenn;
                    }

                    j = 0;
                    for (; j < 1024; j++)
                    {
                        vars.DSOD[UnitNum].AnalogVoltageData[Chan][j] = vars.TempVoltageData[j];
                    }
                }
            }
        }

        public void VoltageConvertFilter1(Timer timer1, int UnitNum)
        {
            int j = 0;
            vars.DSOD[UnitNum].AnalogVoltageData[0][j] = CalcVoltageFromRawValue(
              vars.DSOD[UnitNum].AnalogData[0][j], GetVbit(timer1, 0, UnitNum), vars.DSOD[UnitNum].ProbeAttn[0]);
            vars.DSOD[UnitNum].AnalogVoltageData[1][j] = CalcVoltageFromRawValue(
              vars.DSOD[UnitNum].AnalogData[1][j], GetVbit(timer1, 1, UnitNum), vars.DSOD[UnitNum].ProbeAttn[1]);
            UInt16 Eveno = vars.DSOD[UnitNum].AnalogData[0][j];
            UInt16 Evenn;
            UInt16 Eveno1;
            UInt16 Cured = vars.DSOD[UnitNum].AnalogData[1][j];
            j = 1;
            for (; j < 1023; j++)
            {
                Evenn = vars.DSOD[UnitNum].AnalogData[0][j];
                Eveno1 = vars.DSOD[UnitNum].AnalogData[0][j + 1];
                UInt16 EvenAvg;
                EvenAvg = (UInt16)((2 * Evenn + Eveno1 + Eveno) / 4);
                vars.DSOD[UnitNum].AnalogVoltageData[0][j] = CalcVoltageFromRawValue(
                  EvenAvg, GetVbit(timer1, 0, UnitNum), vars.DSOD[UnitNum].ProbeAttn[0]);
                Evenn = vars.DSOD[UnitNum].AnalogData[1][j];
                Eveno1 = vars.DSOD[UnitNum].AnalogData[1][j + 1];
                UInt16 Chan1mid;
                Chan1mid = (UInt16)((2 * Evenn + Eveno1 + Cured) / 4);
                vars.DSOD[UnitNum].AnalogVoltageData[1][j] = CalcVoltageFromRawValue(
                  Chan1mid, GetVbit(timer1, 1, UnitNum), vars.DSOD[UnitNum].ProbeAttn[1]);
            }
        }




        public void VoltageConvert(Timer timer1, int UnitNum)
        {

            int Count;
            double VData;
            int VDataFilterSelect1, VDataFilterSelect2;
            VDataFilterSelect1 = 1;
            VDataFilterSelect2 = 1;
            if (vars.DSOD[UnitNum].AverageResetAfterNum[0] > 0)
            {
                if ((vars.DSOD[UnitNum].TriggerCnt %
                  vars.DSOD[UnitNum].AverageResetAfterNum[0]) == 0)
                {
                    VDataFilterSelect1 = 0;
                }
                else
                {
                    VDataFilterSelect1 =
                      vars.DSOD[UnitNum].TriggerCnt % vars.DSOD[UnitNum].AverageResetAfterNum[0];
                }
            }
            if (vars.DSOD[UnitNum].AverageResetAfterNum[1] > 0)
            {
                if ((vars.DSOD[UnitNum].TriggerCnt %
                  vars.DSOD[UnitNum].AverageResetAfterNum[1]) == 0)
                {
                    VDataFilterSelect2 = 0;
                }
                else
                {
                    VDataFilterSelect2 =
                      vars.DSOD[UnitNum].TriggerCnt % vars.DSOD[UnitNum].AverageResetAfterNum[1];
                }
            }
            if (vars.DSOD[UnitNum].Average[0])
            {
                for (Count = 0; Count < 1024; Count++)
                {
                    VData = CalcVoltageFromRawValue(vars.DSOD[UnitNum].AnalogData[0][Count],
                      GetVbit(timer1, 0, UnitNum), vars.DSOD[UnitNum].ProbeAttn[0]);
                    vars.DSOD[UnitNum].AnalogVoltageData[0][Count] =
                      ((VDataFilterSelect1 * (vars.DSOD[UnitNum].AnalogVoltageData[0][Count]))
                      + VData) / (VDataFilterSelect1 + 1);

                }
            }
            else
            {
                int Chan = 0;

                for (Count = 0; Count < 1024; Count++)
                {
                    vars.DSOD[UnitNum].AnalogVoltageData[Chan][Count] =
                      CalcVoltageFromRawValue(vars.DSOD[UnitNum].AnalogData[Chan][Count],
                      GetVbit(timer1, 0, UnitNum), vars.DSOD[UnitNum].ProbeAttn[0]);
                }
            }
            if (vars.DSOD[UnitNum].Average[1])
            {
                for (Count = 0; Count < 1024; Count++)
                {
                    VData = CalcVoltageFromRawValue(vars.DSOD[UnitNum].AnalogData[1][Count],
                      GetVbit(timer1, 1, UnitNum), vars.DSOD[UnitNum].ProbeAttn[1]);
                    vars.DSOD[UnitNum].AnalogVoltageData[1][Count] =
                      ((VDataFilterSelect2 * (vars.DSOD[UnitNum].AnalogVoltageData[1][Count]))
                      + VData) / (VDataFilterSelect2 + 1);
                }
            }
            else
            {
                int Chan = 1;

                for (Count = 0; Count < 1024; Count++)
                {
                    vars.DSOD[UnitNum].AnalogVoltageData[Chan][Count] =
                      CalcVoltageFromRawValue(vars.DSOD[UnitNum].AnalogData[Chan][Count],
                      GetVbit(timer1, 1, UnitNum), vars.DSOD[UnitNum].ProbeAttn[1]);
                }
            }
        }

        private double CalcVoltageFromRawValue(UInt16 pt, double vbit, int ProbeAttn)
        {
            double pt1;
            pt1 = Convert.ToDouble(pt);
            return ((1023 - pt1 - 511) * vbit * ProbeAttn);

        }

        public UInt16 CalcOffsetRawValueFromVoltage(Timer timer1, double volts, byte Chan, int UnitNum)
        {
            UInt16 RetVal1;
            int n = (int)(GetOffsetCenterVal(timer1, Chan, UnitNum) * 1 -
              (volts / vars.DSOD[UnitNum].ProbeAttn[Chan] / GetOffsetVBit(timer1, Chan, UnitNum)));
            if (n < 0)
            {
                RetVal1 = 0;
            }
            else if (n > 4095)
            {
                RetVal1 = 4095;
            }
            else
            {
                RetVal1 = (UInt16)(n);
            }
            return RetVal1;
        }

        public UInt16 CalcRawValueFromVoltage(Timer timer1, double val, byte Chan, int UnitNum)
        {
            UInt16 RetVal;
            RetVal = (UInt16)(512 - (UInt16)(val / vars.DSOD[UnitNum].ProbeAttn[Chan] /
              GetVbit(timer1, Chan, UnitNum)));
            return RetVal;
        }

        private UInt16 CalcRawValueFromVoltage_old(Timer timer1, double val, byte Chan, int UnitNum)
        {
            UInt16 RetVal;
            RetVal = (UInt16)(512 - (UInt16)(val / vars.DSOD[UnitNum].ProbeAttn[Chan] /
              GetVbit(timer1, Chan, UnitNum)));
            return RetVal;
        }

        public double GetOffsetVBit(Timer timer1, byte Chan, int UnitNum)
        {
            double RetVal;
            if (vars.DSOD[UnitNum].vDiv[Chan] > (50 * vars.DSOD[UnitNum].ProbeAttn[Chan]))
            {
                if (!ReadEpromPageStat[1])
                {
                    ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 1);
                }
                RetVal = vars.DSOD[UnitNum].OffsetVBitDiv10[Chan];
            }
            else
            {
                if (!ReadEpromPageStat[0])
                {
                    ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 0);
                }
                RetVal = vars.DSOD[UnitNum].OffsetVBit[Chan];
            }
            return RetVal;

        }

        public double GetOffsetCenterVal(Timer timer1, byte Chan, int UnitNum)
        {
            double RetVal;
            if (vars.DSOD[UnitNum].vDiv[Chan] > (50 * vars.DSOD[UnitNum].ProbeAttn[Chan]))
            {
                if (!ReadEpromPageStat[1])
                {
                    ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 1);
                }
                RetVal = vars.DSOD[UnitNum].OffsetCenterValDiv10[Chan];
            }
            else
            {
                if (!ReadEpromPageStat[0])
                {
                    ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 0);
                }
                RetVal = vars.DSOD[UnitNum].OffsetCenterVal[Chan];
            }
            return RetVal;
        }

        public double GetVbit(Timer timer1, byte Chan, int UnitNum)
        {
            double RetVal;
            if (vars.DSOD[UnitNum].vDiv[Chan] > (50 * vars.DSOD[UnitNum].ProbeAttn[Chan]))
            {
                if (!ReadEpromPageStat[1])
                {
                    ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 1);
                }
                RetVal = vars.DSOD[UnitNum].vbitDiv10[Chan];
            }
            else
            {
                    if (!ReadEpromPageStat[0])
                    {
                        ReadEpromPage(vars.serialPort1[UnitNum], timer1, UnitNum, 0);
                    }
                RetVal = vars.DSOD[UnitNum].vbit[Chan];
            }
            return RetVal;

        }

        public void ReadSerial(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            if (SerialP1.IsOpen)
            {
                UInt16 AnalogDataA1, AnalogData2, AnalogData1, AnalogDataA2, AnalogDataD1, AnalogDataD2;
                int x;
                int PacketSize = 0;
                byte[] HexConvert2;

                int xc = -1;
                try
                {
                    if (SerialP1.IsOpen)
                    {
                        if ((SerialP1.BytesToRead == 1)
                        || (SerialP1.BytesToRead == 2))
                        {
                            xc = 1;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(10);
                            if ((SerialP1.BytesToRead > 4094))
                            {
                                PacketSize = SerialP1.BytesToRead;
                                xc = 0;
                            }
                            else
                            {

                                vars.NotTriggeredCnt = vars.NotTriggeredCnt + 1;
                            }
                        }
                    }
                }
                catch 
                {
                    xc = -1;
                }
                if (xc != -1)
                {
                    try
                    {
                        PacketSize = SerialP1.BytesToRead;
                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }

                    HexConvert2 = new Byte[4102];

                    try
                    {
                        PacketSize = SerialP1.BytesToRead;
                        if (PacketSize >= 4096)
                        {
                            PacketSize = 4096;
                        }
                        if (xc == 0)
                        {
                            SerialP1.Read(HexConvert2, 0, PacketSize);
                            if (SerialP1.BytesToRead > 0)
                            {
                                SerialP1.DiscardInBuffer();
                            }
                        }
                        else if (xc == 1)
                        {
                            while (SerialP1.BytesToRead > 0)
                            {
                                SerialP1.Read(HexConvert2, 0, 1);
                            }
                        }

                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }
                    if (xc == 1)
                    {
                        vars.TriggerStatVal = Convert.ToByte(HexConvert2[0] & 0x0f);
                        vars.DSOD[UnitNum].ReadSerialTrigStatBusy = false;
                        Mem_bit = Convert.ToByte(HexConvert2[0] & 0x40);
                        if (vars.TriggerStatVal == 0x6)
                        {
                            ReadBuffer(SerialP1, timer1, UnitNum);
                        }
                        else if ((vars.TriggerStatVal == 4) && (vars.CaptureMode == 1))
                        {
                            if (vars.ForceCaptureCalled == 0)
                            {
                                vars.ForceCaptureCalled = 1;
                                ForceCaptureForAutoMode(SerialP1, timer1,
                                    vars.DSOD[UnitNum].HardwareStatus, vars.DSOD[UnitNum].DSOCtlBase, UnitNum);
                                CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
                                vars.NotTriggeredCnt = vars.NotTriggeredCnt + 1;
                            }
                        }
                        else
                        {
                            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
                            vars.NotTriggeredCnt = vars.NotTriggeredCnt + 1;
                        }
                    }
                    else if (xc == 0)
                    {
                        x = 1;

                        for (; x < (PacketSize / 4); x++)
                        {
                            AnalogData1 = Convert.ToUInt16(HexConvert2[x * 4]);
                            AnalogDataA1 = Convert.ToUInt16((HexConvert2[x * 4 + 1] & 0x03) << 8);
                            AnalogDataD1 = Convert.ToUInt16((HexConvert2[x * 4 + 1] & 0xfc) >> 2);
                            AnalogData2 = Convert.ToUInt16((HexConvert2[x * 4 + 2] & 0x0f) << 6);
                            AnalogDataA2 = Convert.ToUInt16((HexConvert2[x * 4 + 2] & 0xf0) >> 4);
                            AnalogDataD2 = Convert.ToUInt16((HexConvert2[x * 4 + 3] & 0x0f) << 4);

                            if (vars.RisFactor > 1)
                            {
                                if (vars.DSOD[UnitNum].TrigChan == 0)
                                {
                                    vars.DSOD[UnitNum].RisCalData[x - 1] = (UInt16)(AnalogDataA1 | AnalogData1);
                                    vars.DSOD[UnitNum].RisData2[x - 1] = (UInt16)(AnalogData2 | AnalogDataD1); //ch2
                                }
                                else if (vars.DSOD[UnitNum].TrigChan == 1)
                                {
                                    vars.DSOD[UnitNum].RisCalData[x - 1] = (UInt16)(AnalogData2 | AnalogDataD1);
                                    vars.DSOD[UnitNum].RisData2[x - 1] = (UInt16)(AnalogDataA1 | AnalogData1);
                                }
                            }
                            else
                            {
                                vars.DSOD[UnitNum].AnalogData[0][x - 1] = (UInt16)(AnalogDataA1 | AnalogData1);
                                vars.DSOD[UnitNum].AnalogData[1][x - 1] = (UInt16)(AnalogData2 | AnalogDataD1); //ch2
                                vars.DSOD[UnitNum].LogicData[x - 1] = Convert.ToByte(AnalogDataA2 | AnalogDataD2);
                            }
                        }
                        x = 1022;
                        for (; x < (PacketSize / 4); x++)
                        {
                            vars.DSOD[UnitNum].AnalogData[0][x] = vars.DSOD[UnitNum].AnalogData[0][1021];
                            vars.DSOD[UnitNum].AnalogData[1][x] = vars.DSOD[UnitNum].AnalogData[1][1021];
                        }
                        FineTuneTriggerPosition(timer1, vars.TrigPosition, vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan],
                            vars.DSOD[UnitNum].TrigChan, UnitNum);
                        vars.DSOD[UnitNum].ReadSerialBufferBusy = false;
                        vars.TriggerStatVal = 0;
                        vars.CaptureDone[UnitNum] = 1;
                        vars.NotTriggeredCnt = 0;
                        if ((vars.CaptureDone[UnitNum] == 1) &&
                                (vars.RisFactor > 1) && (vars.RIS.trigtimes > 0))
                        {
                            int BufLen = 1024;
                            Repeat(timer1, BufLen, vars.DSOD[UnitNum].TrigChan, vars.TrigPosition, vars.RisFactor, UnitNum);
                            if (vars.RIS.trigtimes <= 0)
                            {
                                Repatch(BufLen, vars.TrigPosition, vars.RisFactor, UnitNum);
                                Filter(BufLen, UnitNum);
                            }
                            else
                            {   // continue collecting RIS data 
                                vars.RIS.Reppos = vars.TrigPosition / vars.RisFactor + vars.RisFactor;
                                vars.CaptureDone[UnitNum] = 0;
                                DSOGoLoop(SerialP1, timer1, UnitNum);
                            }
                        }
                        VoltageConvert(timer1, UnitNum);
                        InvertLAData(UnitNum);
                        if (((vars.DSOD[UnitNum].ProbeAttn[0] == 1) && ((vars.DSOD[UnitNum].vDiv[0] == 100) || (vars.DSOD[UnitNum].vDiv[0] == 5))) ||
                          ((vars.DSOD[UnitNum].ProbeAttn[0] == 10) && ((vars.DSOD[UnitNum].vDiv[0] == 1000) || (vars.DSOD[UnitNum].vDiv[0] == 50))))
                        {
                            Filter1(0, UnitNum);
                        }
                        if (((vars.DSOD[UnitNum].ProbeAttn[1] == 1) && ((vars.DSOD[UnitNum].vDiv[1] == 100) || (vars.DSOD[UnitNum].vDiv[1] == 5))) ||
                          ((vars.DSOD[UnitNum].ProbeAttn[1] == 10) && ((vars.DSOD[UnitNum].vDiv[1] == 1000) || (vars.DSOD[UnitNum].vDiv[1] == 50))))
                        {
                            Filter1(1, UnitNum);
                        }
                        if (frmDSO.Disp.DisplayMode == (byte)frmDSO.DispModes.DISP_FFT)
                        {
                            if ((vars.DSOD[UnitNum].FFTAvgResetCount[0] > 0) &&
                              (vars.DSOD[UnitNum].FFTAVGCaptureCount[0] >= vars.DSOD[UnitNum].FFTAvgResetCount[0]))
                            {
                                vars.DSOD[UnitNum].FFTAVGCaptureCount[0] = 0;
                                vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[0]);
                            }

                            if ((vars.DSOD[UnitNum].FFTAvgResetCount[1] > 0) &&
                              (vars.DSOD[UnitNum].FFTAVGCaptureCount[1] >= vars.DSOD[UnitNum].FFTAvgResetCount[1]))
                            {
                                vars.DSOD[UnitNum].FFTAVGCaptureCount[1] = 0;
                                vars.FFTResetBuffer(vars.DSOD[UnitNum].FFTAvgRe[1]);
                            }
                            frm1.CalcFFT(UnitNum);
                            vars.DSOD[UnitNum].FFTAVGCaptureCount[0]++;
                            vars.DSOD[UnitNum].FFTAVGCaptureCount[1]++;
                        }
                        vars.DSOD[UnitNum].TriggerCnt = (ushort)(vars.DSOD[UnitNum].TriggerCnt + 1);
                        vars.DSOD[UnitNum].CaptureTimeDT = DateTime.Now;
                        vars.DSOD[UnitNum].CaptureTime = vars.DSOD[UnitNum].CaptureTimeDT.ToString();
                    }
                }
            }
        }

        public int ReadSerialRAW(SerialPort SerialP1)
        {
            int TrigStat = -1;

            if (SerialP1.IsOpen)
            {
                System.Threading.Thread.Sleep(vars.DSOD[0].ReadRawWait);
                char[] s1 = new Char[4096];

                int xc = -1;
                try
                {
                    if (SerialP1.IsOpen)
                    {
                        if ((SerialP1.BytesToRead > 0))
                        {
                            xc = 1;
                        }
                        else
                        {
                            xc = -1;
                        }
                    }
                }
                catch
                {
                    xc = -1;
                }
                if (xc != -1)
                {
                    try
                    {
                        int PacketSize = SerialP1.BytesToRead;
                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }

                    try
                    {
                        SerialP1.Read(s1, 0, SerialP1.BytesToRead);
                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }
                    String tmpRetArr;
                    tmpRetArr = new string(s1);
                    TrigStat = tmpRetArr[0];
                }
            }
            return TrigStat;
        }

        public int ReadSerialRAWShort(SerialPort SerialP1)
        {
            int TrigStat = -1;

            if (SerialP1.IsOpen)
            {
                System.Threading.Thread.Sleep(vars.DSOD[0].ReadRawWait);
                char[] s1 = new Char[4096];

                int xc = -1;
                try
                {
                    if (SerialP1.IsOpen)
                    {
                        if ((SerialP1.BytesToRead > 0))
                        {
                            xc = 1;
                        }
                        else
                        {
                            xc = -1;
                        }
                    }
                }
                catch
                {
                    xc = -1;
                }
                if (xc != -1)
                {
                    try
                    {
                        int PacketSize = SerialP1.BytesToRead;
                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }

                    try
                    {
                        SerialP1.Read(s1, 0, SerialP1.BytesToRead);
                    }
                    catch (TimeoutException)
                    {
                        System.Windows.Forms.MessageBox.Show("serial read error");
                    }
                    String tmpRetArr;
                    tmpRetArr = new string(s1);
                    TrigStat = tmpRetArr[0];
                }
            }
            return TrigStat;
        }

        public void ReadBuffer(SerialPort SerialP1, Timer timer1, int UnitNum)
        {
            if (vars.DSOD[UnitNum].HardwareStatus == vars.HARDWARE_FOUND)
            {
                vars.DSOD[UnitNum].DataValid = true;

                Byte[] HexBuf8;
                HexBuf8 = new Byte[8];

                HexBuf8[0] = 0x40;
                HexBuf8[1] = 0x4c;
                HexBuf8[2] = 0x44;
                HexBuf8[3] = 0x53;
                HexBuf8[4] = 0x7e;
                HexBuf8[5] = BufTransUpper(1, 0x00);
                HexBuf8[6] = BufTransLower(1, 0x00);
                HexBuf8[7] = 0x7e;
                String Buf8;
                Buf8 = enc.GetString(HexBuf8);

                try
                {
                    SerialP1.ReceivedBytesThreshold = 3071;

                }
                catch
                {
                    // Mono's SerialPort does not implement ReceivedBytesThreshold; no DataReceived handler needs it.
                }
                SerialWrite(SerialP1, timer1, Buf8, vars.DSOD[UnitNum].HardwareStatus);
                vars.DSOD[UnitNum].ReadSerialBufferBusy = true;
            }
        }

        public int Repeat(Timer timer1, int BufLen, int TrigChan, int TrigPos, int RisFactor, int UnitNum)
        {
            uint Count = 0, x0;   
            uint SmpPos = 0;

            if (RisFactor < 1)
            {
                RisFactor = 1;
            }
            int RepEndBoundary = BufLen - ((BufLen - TrigPos) / RisFactor) - RisFactor;

            UInt16 data, MSKchw2;
            UInt16 level = 0x1FF;
            int StaPosT, StaPosP;
            byte ChPage;
            if (TrigChan == 0)
            {
                ChPage = 0;
            }
            else
            {
                ChPage = 1;
            }

            while ((vars.RIS.Reppos < RepEndBoundary) && (vars.RIS.trigtimes > 0))
            {
                data = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos];
                if (AnalogTrigChan(UnitNum))
                {
                    level = CalcRawValueFromVoltage(timer1, vars.DSOD[UnitNum].TrigLevel[TrigChan], ChPage, UnitNum);
                }

                if (vars.DSOD[UnitNum].TrigSlope[TrigChan] == 0)
                {
                    while ((vars.RIS.Reppos < RepEndBoundary) &&
                      (data < level))
                    {
                        data = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos];
                        vars.RIS.Reppos = vars.RIS.Reppos + 1;
                    }
                    while ((vars.RIS.Reppos < RepEndBoundary) &&
                      (data >= level))
                    {
                        data = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos];
                        vars.RIS.Reppos = vars.RIS.Reppos + 1;
                    }
                    if (vars.RIS.Reppos < RepEndBoundary)
                    {
                        MSKchw2 = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos - 2];
                        MSKchw2 = (ushort)(MSKchw2 - data);
                        data = (UInt16)(data * RisFactor);
                        Count = 0;
                        while ((Count < RisFactor) && (data <= (level * RisFactor)))
                        {
                            data = (UInt16)(data + MSKchw2);
                            Count++;
                        }
                    }
                }
                else
                {
                    while ((vars.RIS.Reppos < RepEndBoundary) &&
                      (data >= level))
                    {
                        data = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos];
                        vars.RIS.Reppos = vars.RIS.Reppos + 1;
                    }
                    while ((vars.RIS.Reppos < RepEndBoundary) &&
                      (data < level))
                    {
                        data = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos];
                        vars.RIS.Reppos = vars.RIS.Reppos + 1;
                    }
                    if (vars.RIS.Reppos < RepEndBoundary)
                    {
                        MSKchw2 = vars.DSOD[UnitNum].RisCalData[vars.RIS.Reppos - 2];
                        MSKchw2 = (ushort)(data - MSKchw2);
                        data = (UInt16)(data * RisFactor);
                        Count = 0;
                        while ((Count < RisFactor) && (data > (level * RisFactor)))
                        {
                            data = (UInt16)(data - MSKchw2);
                            Count++;
                        }

                    }
                }

                Count--;

                ushort[] TrigSrc, Disp0;

                if (TrigChan == 0)
                {
                    TrigSrc = vars.DSOD[UnitNum].AnalogData[0];
                    Disp0 = vars.DSOD[UnitNum].AnalogData[1];
                }
                else
                {
                    TrigSrc = vars.DSOD[UnitNum].AnalogData[1];
                    Disp0 = vars.DSOD[UnitNum].AnalogData[0];
                }
                if ((vars.RIS.Reppos < RepEndBoundary) && (Count < RisFactor))
                {
                    vars.RIS.mk00[Count]++;
                    StaPosT = vars.RIS.Reppos - (TrigPos / RisFactor) - 2;
                    StaPosP = (int)(Count + TrigPos - ((TrigPos / RisFactor) * RisFactor));
                    for (x0 = 0; x0 < (BufLen / RisFactor) + (2); x0++)
                    {
                        SmpPos = (uint)(StaPosP + x0 * RisFactor);
                        if (vars.RIS.mk00[Count] == 1)
                        {
                            if ((SmpPos >= 0) && (((int)(StaPosT + x0)) > (0)))
                            {
                                TrigSrc[SmpPos] = vars.DSOD[UnitNum].RisCalData[StaPosT + x0];
                                Disp0[SmpPos] = vars.DSOD[UnitNum].RisData2[StaPosT + x0];
                            }
                        }
                        else
                        {
                            if (SmpPos >= 0 && (((int)(StaPosT + x0)) > 0))
                            {
                                data = (UInt16)((vars.DSOD[UnitNum].AnalogData[0][SmpPos]
                                  + vars.DSOD[UnitNum].RisCalData[StaPosT + x0]) / 2);
                                TrigSrc[SmpPos] = data;
                                data = (UInt16)((vars.DSOD[UnitNum].AnalogData[1][SmpPos]
                                  + vars.DSOD[UnitNum].RisData2[StaPosT + x0]) / 2);
                                Disp0[SmpPos] = data;
                            }
                        }
                    }
                    vars.RIS.Reppos = vars.RIS.Reppos + 10;
                }
                vars.RIS.trigtimes -= 1;
            }
            return vars.RIS.trigtimes;
        }   // end subRepeat()

        //*************************************************************
        //   define noise
        public void SetupRISParms()
        {

            if (vars.RisFactor > 1)
            {
                if (vars.RisFactor == 5)
                {
                    vars.RIS.noise = 5;
                }
                else if (vars.RisFactor == 10)
                {
                    vars.RIS.noise = 5;
                }
                if ((vars.RIS.trigtimes == 0) && (vars.RisFactor != 0))
                {
                    vars.RIS.trigtimes = (vars.RisFactor * 8) + 20;
                    vars.RIS.Reppos = vars.TrigPosition / vars.RisFactor + vars.RisFactor;

                    int j = 0;
                    for (; j < vars.RisFactor; j++)
                    {
                        vars.RIS.mk00[j] = 0;
                    }
                }
            }
        }

        public void Repatch(int TrigPos, int BufLen, int RisFactor, int UnitNum)
        {
            UInt16[] TrigMain = new UInt16[4];   //local array
            UInt16[] Disp1 = new UInt16[4];
            int MSKg_Rs;
            MSKg_Rs = RisFactor;

            if (RisFactor > 4)
            {
                {
                    int i;
                    for (ushort j = 0; j < RisFactor; j++)
                    {
                        if (vars.RIS.mk00[j] == 0)
                        {

                            int LAD_Rs = j + TrigPos - ((TrigPos / RisFactor) * RisFactor);
                            MSKg_Rs = RisFactor;
                            for (; MSKg_Rs < ((BufLen / RisFactor) + 1); MSKg_Rs++)
                            {
                                i = LAD_Rs + (MSKg_Rs * RisFactor);
                                if (i > 2)
                                {
                                    TrigMain[0] = vars.DSOD[UnitNum].AnalogData[0][i - 2];
                                    Disp1[0] = vars.DSOD[UnitNum].AnalogData[1][i - 2];
                                }
                                if (i > 1)
                                {
                                    TrigMain[1] = vars.DSOD[UnitNum].AnalogData[0][i - 1];
                                    Disp1[1] = vars.DSOD[UnitNum].AnalogData[1][i - 1];
                                }
                                TrigMain[2] = vars.DSOD[UnitNum].AnalogData[0][i + 1];
                                TrigMain[3] = vars.DSOD[UnitNum].AnalogData[0][i + 2];
                                Disp1[2] = vars.DSOD[UnitNum].AnalogData[1][i + 1];
                                Disp1[3] = vars.DSOD[UnitNum].AnalogData[1][i + 2];
                                if (vars.RIS.mk00[j + 1] != 0)
                                {
                                    vars.DSOD[UnitNum].AnalogData[0][i] = (UInt16)((TrigMain[1] + TrigMain[2]) / 2);
                                    vars.DSOD[UnitNum].AnalogData[1][i] = (UInt16)((Disp1[1] + Disp1[2]) / 2);
                                }
                                else
                                {
                                    vars.DSOD[UnitNum].AnalogData[0][i] = (UInt16)((TrigMain[0] + TrigMain[3]) / 2);
                                    vars.DSOD[UnitNum].AnalogData[1][i] = (UInt16)((Disp1[0] + Disp1[3]) / 2);

                                }
                            }
                        }
                    }
                }
            }
        }

        private void Filter(int BufLen, int UnitNum)
        {
            int i, ch1;
            UInt16 MidPoint, M2mM1, PlsMnus1;

            int noise = vars.RIS.noise;
            int noise_tmp = noise * -1;

            for (ch1 = 0x0; ch1 < 0x2; ch1++)
            {
                for (i = 1; i < (BufLen - 1); i++)
                {
                    MidPoint = vars.DSOD[UnitNum].AnalogData[ch1][i];
                    M2mM1 = vars.DSOD[UnitNum].AnalogData[ch1][i - 1];
                    PlsMnus1 = vars.DSOD[UnitNum].AnalogData[ch1][i + 1];
                    if (((MidPoint - M2mM1) > noise) || ((MidPoint - M2mM1) < noise_tmp)
                      || ((MidPoint - PlsMnus1) > noise) || ((MidPoint - PlsMnus1) < noise_tmp))
                    {
                        MidPoint = (ushort)(((M2mM1 + PlsMnus1) / 2 + MidPoint) / 2);
                        vars.DSOD[UnitNum].AnalogData[ch1][i] = MidPoint;
                    }
                }
            }
        }

        /*******************************************************/
        /**********************SPIFUNCTIONS*********************/
        /*******************************************************/
        public byte SPI_Read_Gut82(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum)
        {
            byte Buf = 0x00;
            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            int Dat = ReadSerialRAWShort(SerialP1) & 0x40;             
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x80);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x40);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x20);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x10);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x08);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x04);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x02);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);

            SPI_CH(SerialP1, timer1, Device, UnitNum);
            CheckTriggerStatus(SerialP1, timer1, vars.DSOD[UnitNum].HardwareStatus);
            Dat = ReadSerialRAWShort(SerialP1) & 0x40;
            if (Dat != 0)
            {
                Buf = (byte)(Buf | 0x01);
            }
            SPI_CL(SerialP1, timer1, Device, UnitNum);
            return Buf;
        }

        public void SPI_Read_Buf(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum, byte[] Buf)
        {
            MemBuf = new byte[128];
            byte i, j;
            byte c1;
            byte k;
            c1 = 0;
            for (; c1 <= 7; c1 = (byte)(c1 + 1))
            {
                SPI_Start(SerialP1, timer1, Device, UnitNum);
                SPI_Start(SerialP1, timer1, Device, UnitNum);
                i = 0x03;
                SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
                j = Convert.ToByte(c1 * 16);
                SPI_Mem_Out(SerialP1, timer1, j, UnitNum);
                k = 0;
                for (; k <= 0x0f; k = (byte)(k + 1))
                {
                    Buf[j + k] = SPI_Read_Gut82(SerialP1, timer1, Device, UnitNum);
                }
                SPI_Stop(SerialP1, timer1, Device, UnitNum);
            }
        }

        public void SPI_Read_Buf_Page(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum, byte[] Buf, byte Page)
        {
            MemBuf = new byte[128];
            byte i, j;
            byte c1;
            c1 = 0;
            SPI_Start(SerialP1, timer1, Device, UnitNum);
            SPI_Start(SerialP1, timer1, Device, UnitNum);
            i = 0x03;
            SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
            j = Convert.ToByte(Page * 16);
            SPI_Mem_Out(SerialP1, timer1, j, UnitNum);
            c1 = 0;
            for (; c1 <= 0x0f; c1 = (byte)(c1 + 1))
            {
                Buf[j + c1] = SPI_Read_Gut82(SerialP1, timer1, Device, UnitNum);
            }
            SPI_Stop(SerialP1, timer1, Device, UnitNum);
        }

        public void SPI_Write_Buf(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum, byte[] Buf)
        {
            byte i, j;
            byte c1;
            byte k;
            c1 = 0;
            for (; c1 <= 7; c1 = (byte)(c1 + 1))
            {
                SPI_Start(SerialP1, timer1, Device, UnitNum);
                i = 0x6;
                SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
                SPI_Stop(SerialP1, timer1, Device, UnitNum);
                SPI_Start(SerialP1, timer1, Device, UnitNum);
                i = 0x02;
                SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
                j = Convert.ToByte(c1 * 16);
                SPI_Mem_Out(SerialP1, timer1, j, UnitNum);
                k = 0;
                for (; k <= 0x0f; k = (byte)(k + 1))
                {
                    SPI_Mem_Out(SerialP1, timer1, Buf[j + k], UnitNum);
                }
                SPI_Stop(SerialP1, timer1, Device, UnitNum);
                System.Threading.Thread.Sleep(10);
            }
        }

        public void SPI_Write(SerialPort SerialP1, Timer timer1, byte Device, byte Addr, byte Data, int UnitNum)
        {
            SPI_Start(SerialP1, timer1, Device, UnitNum);
            byte i = 0x6;
            SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
            SPI_Stop(SerialP1, timer1, Device, UnitNum);
            SPI_Start(SerialP1, timer1, Device, UnitNum);
            i = 0x02;
            SPI_Mem_Out(SerialP1, timer1, i, UnitNum);
            SPI_Mem_Out(SerialP1, timer1, Addr, UnitNum);
            SPI_Mem_Out(SerialP1, timer1, Data, UnitNum);
            SPI_Stop(SerialP1, timer1, Device, UnitNum);
        }

        public void SPI_Mem_Out(SerialPort SerialP1, Timer timer1, byte mode, int UnitNum)
        {
            int uClock = 32;
            HexBuf40[0] = 0x40;
            HexBuf40[1] = 0x4c;
            HexBuf40[2] = 0x44;
            HexBuf40[3] = 0x53;
            HexBuf40[4] = 0x7e;
            byte i;
            byte Buf = (byte)uClock;
            for (i = 0; i <= 7; i = (byte)(i + 1))
            {
                if ((mode & (0x80 >> i)) != 0x00)
                {
                    Buf = (byte)(Buf | 0x02);
                }
                else
                {
                    Buf = (byte)(Buf & 0xfd);
                }
                HexBuf40[(i * 4) + 5] = BufTransUpper(6, Buf);
                HexBuf40[(i * 4) + 6] = BufTransLower(6, Buf);
                Buf = (byte)(Buf ^ 0x01);
                HexBuf40[(i * 4) + 7] = BufTransUpper(6, Buf);
                HexBuf40[(i * 4) + 8] = BufTransLower(6, Buf);
                Buf = (byte)(Buf ^ 0x01);
            }
            Buf = (byte)(Buf & 0xfd);
            HexBuf40[37] = BufTransUpper(6, Buf);
            HexBuf40[38] = BufTransLower(6, Buf);
            HexBuf40[39] = 0x7e;
            Buf40 = enc.GetString(HexBuf40);
            SerialWrite(SerialP1, timer1, Buf40, vars.DSOD[UnitNum].HardwareStatus);
        }

        public void SPI_CH(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum)
        {
            byte Buf = 0x00;

            HexBuf8[0] = 0x40;
            HexBuf8[1] = 0x4c;
            HexBuf8[2] = 0x44;
            HexBuf8[3] = 0x53;
            HexBuf8[4] = 0x7e;
            byte Data;
            if (Device == 0x02)
            {
                Data = (byte)(Buf | 0x20);
            }
            else if (Device == 0x01)
            {
                Data = (byte)(Buf | 0x04);
            }
            else
            {
                Data = Buf;
            }
            Data = (byte)(Data ^ 0x01);
            HexBuf8[5] = BufTransUpper(6, Data);
            HexBuf8[6] = BufTransLower(6, Data);
            HexBuf8[7] = 0x7e;
            Buf8 = enc.GetString(HexBuf8);
            SerialWrite(SerialP1, timer1, Buf8, vars.DSOD[UnitNum].HardwareStatus);
        }

        public void SPI_CL(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum)
        {
            byte Buf = 0x00;

            HexBuf8[0] = 0x40;
            HexBuf8[1] = 0x4c;
            HexBuf8[2] = 0x44;
            HexBuf8[3] = 0x53;
            HexBuf8[4] = 0x7e;
            byte Data;
            if (Device == 0x02)
            {
                Data = (byte)(Buf | 0x20);
            }
            else if (Device == 0x01)
            {
                Data = (byte)(Buf | 0x04);
            }
            else
            {
                Data = Buf;
            }
            HexBuf8[5] = BufTransUpper(6, Data);
            HexBuf8[6] = BufTransLower(6, Data);
            HexBuf8[7] = 0x7e;
            Buf8 = enc.GetString(HexBuf8);
            SerialWrite(SerialP1, timer1, Buf8, vars.DSOD[UnitNum].HardwareStatus);
        }

        public void SPI_Start(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum)
        {
            byte Buf = 0x00;

            HexBuf10[0] = 0x40;
            HexBuf10[1] = 0x4c;
            HexBuf10[2] = 0x44;
            HexBuf10[3] = 0x53;
            HexBuf10[4] = 0x7e;
            byte Data;
            if (Device == 0x02)
            {
                Data = (byte)(Buf | 0x20);
            }
            else if (Device == 0x01)
            {
                Data = (byte)(Buf | 0x04);
            }
            else
            {
                Data = Buf;
            }
            HexBuf10[5] = BufTransUpper(6, 0x00);
            HexBuf10[6] = BufTransLower(6, 0x00);
            HexBuf10[7] = BufTransUpper(6, Data);
            HexBuf10[8] = BufTransLower(6, Data);
            HexBuf10[9] = 0x7e;
            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            Buf10 = enc.GetString(HexBuf10);
            SerialWrite(SerialP1, timer1, Buf10, vars.DSOD[UnitNum].HardwareStatus);
        }

        public void SPI_Stop(SerialPort SerialP1, Timer timer1, byte Device, int UnitNum)
        {
            byte Buf = 0x00;

            HexBuf10[0] = 0x40;
            HexBuf10[1] = 0x4c;
            HexBuf10[2] = 0x44;
            HexBuf10[3] = 0x53;
            HexBuf10[4] = 0x7e;
            byte Data;
            if (Device == 0x02)
            {
                Data = (byte)(Buf | 0x20);
            }
            else if (Device == 0x01)
            {
                Data = (byte)(Buf | 0x04);
            }
            else
            {
                Data = Buf;
            }
            HexBuf10[5] = BufTransUpper(6, Data);
            HexBuf10[6] = BufTransLower(6, Data);
            HexBuf10[7] = BufTransUpper(6, 0x00);
            HexBuf10[8] = BufTransLower(6, 0x00);
            HexBuf10[9] = 0x7e;
            Buf10 = enc.GetString(HexBuf10);
            SerialWrite(SerialP1, timer1, Buf10, vars.DSOD[UnitNum].HardwareStatus);
        }

        public void SPI_Out_DAC(SerialPort SerialP1, Timer timer1, byte DAC, byte MSB, byte LSB, int UnitNum)
        {
            byte Buf = 0x00;

            HexBuf74[0] = 0x40;
            HexBuf74[1] = 0x4c;
            HexBuf74[2] = 0x44;
            HexBuf74[3] = 0x53;
            HexBuf74[4] = 0x7e;
            byte Clock;
            if (DAC == 0x02)
            {
                Clock = (byte)(Buf | 0x10);
            }
            else if (DAC == 0x01)
            {
                Clock = (byte)(Buf | 0x08);
            }
            else
            {
                Clock = Buf;
            }
            HexBuf74[5] = BufTransUpper(6, Clock);
            HexBuf74[6] = BufTransLower(6, Clock);
            byte i;
            for (i = 0; i <= 7; i = (byte)(i + 1))
            {
                if ((MSB & (0x80 >> i)) != 0x00)
                {
                    Clock = (byte)(Clock | 0x02);
                }
                else
                {
                    Clock = (byte)(Clock & 0xfd);
                }
                Clock = (byte)(Clock ^ 0x01);
                HexBuf74[(i * 4) + 7] = BufTransUpper(6, Clock);
                HexBuf74[(i * 4) + 8] = BufTransLower(6, Clock);
                Clock = (byte)(Clock ^ 0x01);
                HexBuf74[(i * 4) + 9] = BufTransUpper(6, Clock);
                HexBuf74[(i * 4) + 10] = BufTransLower(6, Clock);
            }
            for (i = 0; i <= 7; i = (byte)(i + 1))
            {
                if ((LSB & (0x80 >> i)) != 0x00)
                {
                    Clock = (byte)(Clock | 0x02);
                }
                else
                {
                    Clock = (byte)(Clock & 0xfd);
                }
                Clock = (byte)(Clock ^ 0x01);
                HexBuf74[(i * 4) + 39] = BufTransUpper(6, Clock);
                HexBuf74[(i * 4) + 40] = BufTransLower(6, Clock);
                Clock = (byte)(Clock ^ 0x01);
                HexBuf74[(i * 4) + 41] = BufTransUpper(6, Clock);
                HexBuf74[(i * 4) + 42] = BufTransLower(6, Clock);
            }
            Clock = (byte)(Buf);
            HexBuf74[71] = BufTransUpper(6, Clock);
            HexBuf74[72] = BufTransLower(6, Clock);
            HexBuf74[73] = 0x7e;
            Buf74 = enc.GetString(HexBuf74);
            SerialWrite(SerialP1, timer1, Buf74, vars.DSOD[UnitNum].HardwareStatus);
        }

        /*******************************************************/
        /*******************MISC FUNCTIONS**********************/
        /*******************************************************/
        private void FineTuneTriggerPosition(Timer timer1, int TrigPosition, byte TrigSlope, int TrigChan, int UnitNum)
        {

            bool TrigFound = false;
            int TmpTGFine = AdjAddrDefault;
            byte LA8chTrigWord = 0, LA8chTrigWordMask = 0;
            int BufPos = 0, FT_TIndstrt;
            bool CalUpflag = false, FT_DnFlag = false;
            if ((TrigPosition - AdjAddrDefault) >= 0)
            {
                FT_TIndstrt = (TrigPosition - AdjAddrDefault);
            }
            else
            {
                FT_TIndstrt = 0;
            }

            if (vars.CaptureMode == 1)
            {
                TrigFound = true;
                TmpTGFine = AdjAddrDefault - 1;
            }
            else
            {
                if (TrigChan == 2)
                {
                    String TempTrigWord;
                    TempTrigWord = vars.DSOD[UnitNum].TrigLAWord;
                    TempTrigWord = TempTrigWord.PadLeft(8, 'X');
                    TempTrigWord = TempTrigWord.ToUpper();
                    byte chk = 0x80;
                    for (byte xi = 0; xi < 8; xi++)
                    {
                        if (TempTrigWord[xi] == '1' || TempTrigWord[xi] == 'X')
                        {
                            LA8chTrigWord = (byte)(LA8chTrigWord + chk);
                        }
                        if (TempTrigWord[xi] == 'X')
                        {
                            LA8chTrigWordMask = (byte)(LA8chTrigWordMask + chk);
                        }
                        chk = (byte)(chk / 2);
                    }
                    if (TrigSlope == 0)
                    {
                        BufPos = FT_TIndstrt;
                        FT_DnFlag = false;
                        while ((BufPos < (FT_TIndstrt + (AdjAddrDefault + 10))) && !CalUpflag)
                        {
                            if ((vars.DSOD[UnitNum].LogicData[BufPos] & LA8chTrigWord) != vars.DSOD[UnitNum].LogicData[BufPos] ||
                              (vars.DSOD[UnitNum].LogicData[BufPos] | LA8chTrigWordMask) != LA8chTrigWord)
                            {
                                CalUpflag = true;
                            }
                            BufPos++;
                        }
                        if (CalUpflag)
                        {
                            while ((BufPos < (FT_TIndstrt + (AdjAddrDefault + 20))) && !FT_DnFlag)
                            {
                                if ((vars.DSOD[UnitNum].LogicData[BufPos] & LA8chTrigWord) == vars.DSOD[UnitNum].LogicData[BufPos] &&
                                  (vars.DSOD[UnitNum].LogicData[BufPos] | LA8chTrigWordMask) == LA8chTrigWord)
                                {
                                    FT_DnFlag = true;
                                    BufPos--;
                                }
                                BufPos++;
                            }
                        }
                    }
                    else if (TrigSlope == 1)
                    {
                        BufPos = FT_TIndstrt;
                        CalUpflag = false;
                        while ((BufPos < (FT_TIndstrt + (AdjAddrDefault + 20))) && !CalUpflag)
                        {
                            if ((vars.DSOD[UnitNum].LogicData[BufPos] & LA8chTrigWord) == vars.DSOD[UnitNum].LogicData[BufPos]
                              && (vars.DSOD[UnitNum].LogicData[BufPos] | LA8chTrigWordMask) == LA8chTrigWord)
                            {
                                CalUpflag = true;
                            }
                            BufPos++;
                        }

                        if (CalUpflag)
                        {
                            FT_DnFlag = false;
                            while ((BufPos < (FT_TIndstrt + (AdjAddrDefault + 20))) && !FT_DnFlag)
                            {
                                if ((vars.DSOD[UnitNum].LogicData[BufPos] & LA8chTrigWord) != vars.DSOD[UnitNum].LogicData[BufPos]
                                  || (vars.DSOD[UnitNum].LogicData[BufPos] | LA8chTrigWordMask) != LA8chTrigWord)
                                {
                                    FT_DnFlag = true;
                                    BufPos--;
                                }
                                BufPos++;
                            }
                        }
                    }
                    TmpTGFine = BufPos - TrigPosition;
                    if (FT_DnFlag)
                    {
                        TrigFound = true;
                    }

                }
                else if (TrigChan == 0 || TrigChan == 1)
                {
                    UInt16 LrgVolTrigLevelVlu = CalcRawValueFromVoltage(timer1,
                      vars.DSOD[UnitNum].TrigLevel[TrigChan] + vars.DSOD[UnitNum].OffsetDbl[vars.DSOD[UnitNum].ActiveCh],
                      vars.DSOD[UnitNum].ActiveCh, UnitNum);

                    if (TrigSlope == 0)
                    {
                        BufPos = FT_TIndstrt;
                        FT_DnFlag = false;
                        while ((BufPos < (FT_TIndstrt + (AdjAddrDefault + 20))) && !CalUpflag)
                        {
                            if (!FT_DnFlag)
                            {
                                if (vars.DSOD[UnitNum].AnalogData[TrigChan][BufPos] >= LrgVolTrigLevelVlu)
                                {
                                    FT_DnFlag = true;
                                }
                            }
                            else
                            {
                                if (!(CalUpflag))
                                {
                                    if (vars.DSOD[UnitNum].AnalogData[TrigChan][BufPos] < LrgVolTrigLevelVlu)
                                    {
                                        CalUpflag = true;
                                        if ((vars.DSOD[UnitNum].AnalogData[0][BufPos - 1] - LrgVolTrigLevelVlu) <
                                          (LrgVolTrigLevelVlu - vars.DSOD[UnitNum].AnalogData[0][BufPos]))
                                        {
                                            TmpTGFine = BufPos - 1 - TrigPosition;
                                        }
                                        else
                                        {
                                            TmpTGFine = BufPos - TrigPosition;
                                        }
                                        TrigFound = true;
                                    }
                                }
                            }
                            BufPos++;
                        }
                    }
                    else if (TrigSlope == 1)
                    {
                        BufPos = FT_TIndstrt;
                        FT_DnFlag = false;
                        while (BufPos < (FT_TIndstrt + (AdjAddrDefault + 20)) && !CalUpflag)
                        {
                            if (!FT_DnFlag)
                            {
                                if (vars.DSOD[UnitNum].AnalogData[TrigChan][BufPos] <= LrgVolTrigLevelVlu)
                                {
                                    FT_DnFlag = true;
                                }
                            }
                            else
                            {
                                if (!CalUpflag)
                                {
                                    if (vars.DSOD[UnitNum].AnalogData[TrigChan][BufPos] > LrgVolTrigLevelVlu)
                                    {
                                        CalUpflag = true;
                                        if ((LrgVolTrigLevelVlu - vars.DSOD[UnitNum].AnalogData[0][BufPos - 1]) <
                                          (vars.DSOD[UnitNum].AnalogData[0][BufPos] - LrgVolTrigLevelVlu))
                                        {
                                            TmpTGFine = BufPos - 1 - TrigPosition;
                                        }
                                        else
                                        {
                                            TmpTGFine = BufPos - TrigPosition;
                                        }
                                        TrigFound = true;
                                    }
                                }
                            }
                        BufPos++;
                        }
                    }
                }
                else
                {
                    TmpTGFine = AdjAddrDefault - 1;
                    TrigFound = true;
                }
            }
            if (TrigFound)
            {
                if (TmpTGFine > 0)
                {
                    BufPos = 0;
                    while (BufPos < 1024 - TmpTGFine)
                    {
                        vars.DSOD[UnitNum].AnalogData[0][BufPos] = vars.DSOD[UnitNum].AnalogData[0][BufPos + TmpTGFine];
                        vars.DSOD[UnitNum].AnalogData[1][BufPos] = vars.DSOD[UnitNum].AnalogData[1][BufPos + TmpTGFine];
                        vars.DSOD[UnitNum].LogicData[BufPos] = vars.DSOD[UnitNum].LogicData[BufPos + TmpTGFine];
                        BufPos = BufPos + 1;
                    }
                }
                else if (TmpTGFine < 0)
                {
                    BufPos = 1000;
                    while (BufPos >= 0)
                    {
                        int sval;
                        sval = BufPos + TmpTGFine < 0? 0: BufPos + TmpTGFine;
                        vars.DSOD[UnitNum].AnalogData[0][BufPos] = vars.DSOD[UnitNum].AnalogData[0][sval];
                        vars.DSOD[UnitNum].AnalogData[1][BufPos] = vars.DSOD[UnitNum].AnalogData[1][sval];
                        vars.DSOD[UnitNum].LogicData[BufPos] = vars.DSOD[UnitNum].LogicData[sval];
                        BufPos = BufPos - 1;
                    }
                }
            }
        }

        //Calibration

        public double CalVBit(byte Chan, int UnitNum)
        {
            double Top, Bottom, VData1, VbitVal;
            double AvgSum = 0;
            int ii;
            for (ii = 200; ii < 450; ii++)
            {
                AvgSum = AvgSum + vars.DSOD[UnitNum].AnalogData[Chan][ii];
            }
            Top = AvgSum / 250;
            VData1 = 0;
            for (ii = 650; ii < 900; ii++)
            {
                VData1 = VData1 + vars.DSOD[UnitNum].AnalogData[Chan][ii];
            }
            Bottom = VData1 / 250;
            VbitVal = Math.Abs(Top - Bottom);
            return (2000 / VbitVal);
        }

        public void CalBody(Timer timer1, byte Chan, int UnitNum)
        {
            UInt16 Top = 512, TopHi = 510;
            int i;
            bool DacValDone = false;

            int ii;
            double AvgSum;
            UInt16 CalOffsetDac;
            UInt16 LowBound = 0;
            UInt16 UppBound = 0x0fff;
            UInt16 decMediumStep = 0x0004;
            UInt16 decSmallStep = 0x0001;
            double MaxDiff = 2;
            double voltageCalFactor;
            double VbitVal;
            if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
            {
                voltageCalFactor = 1;
                VbitVal = vars.DSOD[UnitNum].vbitDiv10[Chan];
            }
            else
            {
                voltageCalFactor = 10;
                VbitVal = vars.DSOD[UnitNum].vbit[Chan];
            }

            if (vars.DSOD[UnitNum].CalType == 'T')
            {
                MaxDiff = 2;
                TopHi = Convert.ToUInt16(-1500 / voltageCalFactor / VbitVal + 511);
                TopHi = (ushort)(TopHi - 1);
                Top = (ushort)(TopHi + 2);
                CalOffsetDac = vars.DSOD[UnitNum].CalOffsetDacTop[Chan];
            }
            else if (vars.DSOD[UnitNum].CalType == 'B')
            {
                MaxDiff = 2;
                TopHi = Convert.ToUInt16(1500 / voltageCalFactor / VbitVal + 511);
                TopHi = (ushort)(TopHi - 1);
                Top = (ushort)(TopHi + 2);
                CalOffsetDac = vars.DSOD[UnitNum].CalOffsetDacBottom[Chan];
            }
            else if (vars.DSOD[UnitNum].CalType == 'C')
            {
                MaxDiff = 0.5;
                TopHi = Convert.ToUInt16(0 / VbitVal + 511);
                TopHi = (ushort)(TopHi - 1);
                Top = (ushort)(TopHi + 2);
                CalOffsetDac = vars.DSOD[UnitNum].CalOffsetDacCenter[Chan];
            }
            else
            {
                CalOffsetDac = vars.DSOD[UnitNum].OffsetDacVal[Chan];
            }
            AvgSum = vars.DSOD[UnitNum].AnalogData[Chan][8];
            i = 1;
            for (ii = 9; ii < 992; ii++)
            {
                AvgSum = ((AvgSum * i) + vars.DSOD[UnitNum].AnalogData[Chan][ii]) / (i + 1);
                i = i + 1;
            }
            UInt16 OffsetDacValTemp = CalOffsetDac;
            if (AvgSum < TopHi)
            {
                if (((TopHi - AvgSum) > MaxDiff) && (CalOffsetDac < (UppBound - decMediumStep)))
                {
                    OffsetDacValTemp = (UInt16)(CalOffsetDac + decMediumStep);
                }
                else
                {
                    if (CalOffsetDac < UppBound - decSmallStep)
                    {
                        OffsetDacValTemp = (UInt16)(CalOffsetDac + decSmallStep);
                    }
                    else
                    {
                        DacValDone = true;
                    }
                }
            }
            else if (AvgSum > Top)
            {
                if (((AvgSum - Top) > MaxDiff) && (CalOffsetDac > LowBound + decMediumStep))
                {
                    OffsetDacValTemp = (UInt16)(CalOffsetDac - decMediumStep);
                }
                else
                {
                    if (CalOffsetDac > (LowBound + decSmallStep))
                    {
                        OffsetDacValTemp = (UInt16)(CalOffsetDac - decSmallStep);
                    }
                    else 
                    {
                        DacValDone = true;
                    }
                }
            }
            else
            {
                DacValDone = true;
            }

            if (!DacValDone)
            {
                if (vars.DSOD[UnitNum].CalType == 'B')
                {
                    vars.DSOD[UnitNum].OffsetDacVal[Chan] = vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] = OffsetDacValTemp;
                    vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
                }
                else if (vars.DSOD[UnitNum].CalType == 'C')
                {
                    vars.DSOD[UnitNum].OffsetDacVal[Chan] = vars.DSOD[UnitNum].CalOffsetDacCenter[Chan] = OffsetDacValTemp;
                    if (vars.DSOD[UnitNum].CalibrateDSOOffset)
                    {
                        vars.DSOD[UnitNum].OffsetCenterVal[Chan] = OffsetDacValTemp;
                    }
                    else if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
                    {
                        vars.DSOD[UnitNum].OffsetCenterValDiv10[Chan] = OffsetDacValTemp;
                    }
                    vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
                }
                else if (vars.DSOD[UnitNum].CalType == 'T')
                {
                    vars.DSOD[UnitNum].OffsetDacVal[Chan] = vars.DSOD[UnitNum].CalOffsetDacTop[Chan] = OffsetDacValTemp;
                    vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
                }
            }

            frm1.RefreshScreen();

            if (DacValDone)
            {
                vars.DSOD[UnitNum].CalStage += 1;
                CalVdivBody(timer1, 2000, 10, vars.DSOD[UnitNum].ActiveCh, UnitNum);
            }
            if (vars.GoStat == 0)
            {
                if (vars.DSOD[UnitNum].CalibrateDSOOffset || vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
                {
                    frm1.GoCap.PerformClick();
                    vars.ForceCaptureCalled = 1;
                    ForceCaptureForAutoMode(vars.serialPort1[UnitNum], timer1,
                              vars.DSOD[UnitNum].HardwareStatus, vars.DSOD[UnitNum].DSOCtlBase, UnitNum);
                }
            }
        }

        public String CalBody200(Timer timer1, int UnitNum)
        {
            return "done";
        }

        public String CalVdivBody(Timer timer1, Int16 r1, int Rate, byte Chan, int UnitNum)
        {
            String StatusStg = "";
            String OffsetStg;

            byte AbortTests = 0;

            if (vars.DSOD[UnitNum].CalStage == 1)
            {
                vars.DSOD[UnitNum].vDiv[Chan] = 50;
                vars.DSOD[UnitNum].CalibrateDSOOffset = true;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = false;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('C', ref AbortTests, UnitNum);
                }
            }
            else if (vars.DSOD[UnitNum].CalStage == 2)
            {
                vars.DSOD[UnitNum].CalibrateDSOOffset = true;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = false;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('B', ref AbortTests, UnitNum);
                }
            }
            else if (vars.DSOD[UnitNum].CalStage == 3)
            {
                vars.DSOD[UnitNum].CalibrateDSOOffset = true;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = false;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('T', ref AbortTests, UnitNum);
                }
            }
            double voltageCalFactor;
            if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
            {
                voltageCalFactor = 1;
            }
            else
            {
                voltageCalFactor = 10;
            }

            if (vars.DSOD[UnitNum].CalStage == 4)
            {
                vars.DSOD[UnitNum].OffsetCenterVal[Chan] = vars.DSOD[UnitNum].CalOffsetDacCenter[Chan];
                if (vars.DSOD[UnitNum].CalibrateDSOOffset)
                {
                    vars.DSOD[UnitNum].OffsetVBit[Chan]
                      = Convert.ToDouble(3000 / voltageCalFactor / (vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] -
                      vars.DSOD[UnitNum].CalOffsetDacTop[Chan]));
                    vars.DSOD[UnitNum].OffsetVBit[Chan] = Math.Round(vars.DSOD[UnitNum].OffsetVBit[Chan], 4);
                }
                OffsetStg = "OVB=" + vars.DSOD[UnitNum].OffsetVBit[Chan] + " OC=" + vars.DSOD[UnitNum].OffsetCenterVal[Chan] +
                  " C=" + vars.DSOD[UnitNum].CalOffsetDacCenter[Chan] + " T=" + vars.DSOD[UnitNum].CalOffsetDacTop[Chan] + " B=" +
                  vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] + " R=" + (vars.DSOD[UnitNum].CalOffsetDacTop[Chan] - vars.DSOD[UnitNum].CalOffsetDacBottom[Chan]);
                if (Chan == 0)
                {
                    frm1.tbCalOffset_CH1.Text = OffsetStg;
                }
                else
                {
                    frm1.tbCalOffset_CH2.Text = OffsetStg;
                }
                vars.DSOD[UnitNum].vDiv[Chan] = 500;

                vars.DSOD[UnitNum].CalibrateDSOOffset = false;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = true;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('C', ref AbortTests, UnitNum);
                }
            }
            else if (vars.DSOD[UnitNum].CalStage == 5)
            {
                vars.DSOD[UnitNum].CalibrateDSOOffset = false;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = true;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('B', ref AbortTests, UnitNum);
                }
            }
            else if (vars.DSOD[UnitNum].CalStage == 6)
            {
                vars.DSOD[UnitNum].CalibrateDSOOffset = false;
                vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = true;
                if (vars.DSOD[UnitNum].MeasureOnly == 0)
                {
                    CalBodySetup('T', ref AbortTests, UnitNum);
                }
            }

            if (vars.DSOD[UnitNum].CalStage > 6)
            {
                if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
                {
                    vars.DSOD[UnitNum].OffsetVBitDiv10[Chan] = Convert.ToDouble(3000 / voltageCalFactor /
                      (vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] - vars.DSOD[UnitNum].CalOffsetDacTop[Chan]));
                    vars.DSOD[UnitNum].OffsetVBitDiv10[Chan] = Math.Round(vars.DSOD[UnitNum].OffsetVBitDiv10[Chan], 4);
                }
                else if (vars.DSOD[UnitNum].CalibrateDSOOffset)
                {
                    vars.DSOD[UnitNum].OffsetVBit[Chan]
                      = Convert.ToDouble(3000 / voltageCalFactor / (vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] -
                      vars.DSOD[UnitNum].CalOffsetDacTop[Chan]));
                    vars.DSOD[UnitNum].OffsetVBit[Chan] = Math.Round(vars.DSOD[UnitNum].OffsetVBit[Chan], 4);
                }
                int chnDex = Convert.ToInt32(vars.DSOD[UnitNum].ProbeAttn[0]);
                if (vars.DSOD[UnitNum].ProbeAttn[0] == 1)
                {
                    chnDex = 0;
                }
                else
                {
                    chnDex = 1;
                }
                if (vars.DSOD[UnitNum].MeasureOnly == 1)
                {
                    vars.DSOD[UnitNum].CalStatus[chnDex] = 0;
                }
                else
                {
                    vars.DSOD[UnitNum].CalStatus[chnDex] = 1;
                }
                frm1.tbCalData.Text = "C=" + vars.DSOD[UnitNum].CalOffsetDacCenter[Chan] + " T=" +
                  vars.DSOD[UnitNum].CalOffsetDacTop[Chan] + " B=" + vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] + " R=" +
                  (vars.DSOD[UnitNum].CalOffsetDacTop[Chan] - vars.DSOD[UnitNum].CalOffsetDacBottom[Chan]);
                if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
                {
                    OffsetStg = "OVB=" + vars.DSOD[UnitNum].OffsetVBitDiv10[Chan] + " OC=" + vars.DSOD[UnitNum].OffsetCenterValDiv10[Chan] +
                      " C=" + vars.DSOD[UnitNum].CalOffsetDacCenter[Chan] + " T=" + vars.DSOD[UnitNum].CalOffsetDacTop[Chan] + " B=" +
                      vars.DSOD[UnitNum].CalOffsetDacBottom[Chan] + " R=" + (vars.DSOD[UnitNum].CalOffsetDacTop[Chan] - vars.DSOD[UnitNum].CalOffsetDacBottom[Chan]);
                    if (Chan == 0)
                    {
                        frm1.tbCalOffset10_CH1.Text = OffsetStg;
                    }
                    else
                    {
                        frm1.tbCalOffset10_CH2.Text = OffsetStg;
                    }
                }
                if (vars.DSOD[UnitNum].CalibrateDSOOffset)
                {
                    vars.DSOD[UnitNum].CalStage = 1;
                    vars.DSOD[UnitNum].CalibrateDSOOffset = false;
                    vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = true;
                }
                else if (vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10)
                {
                    vars.DSOD[UnitNum].CalibrateDSOOffsetDiv10 = false;
                    if (vars.GoStat == 1)
                    {
                        frm1.GoCap.PerformClick();
                    }
                }
            }
            return StatusStg;
        } // end CalVdivBody

        private void CalBodySetup(char CalType, ref byte AbortTests, int UnitNum)
        {
            vars.DSOD[UnitNum].CalType = CalType;
            int chnDex;
            chnDex = 0;
            if (vars.DSOD[UnitNum].ProbeAttn[0] == 1)
            {
                chnDex = 0;
            }
            else
            {
                chnDex = 1;
            }

            if (CalType == 'T')
            {
                vars.DSOD[UnitNum].TrigChan = 0;
                vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] = 0;
                vars.sampleInterval = 10;
                vars.NumDataPointsPerDivision = 100;
                vars.TrigPosition = 500;
                vars.DSOD[UnitNum].OffsetDbl[0] = 0;
                vars.DSOD[UnitNum].TrigLevel[0] = 0;
                vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            }
            else if (CalType == 'B')
            {
                vars.DSOD[UnitNum].TrigChan = 0;
                vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] = 0;
                vars.sampleInterval = 10;
                vars.NumDataPointsPerDivision = 100;
                vars.TrigPosition = 500;
                vars.DSOD[UnitNum].OffsetDbl[0] = 0;
                vars.DSOD[UnitNum].TrigLevel[vars.DSOD[UnitNum].TrigChan] = 0;
            }
            else if (CalType == 'C')
            {
                vars.DSOD[UnitNum].TrigChan = 0;
                vars.DSOD[UnitNum].TrigSlope[vars.DSOD[UnitNum].TrigChan] = 0;
                vars.sampleInterval = 10;
                vars.NumDataPointsPerDivision = 100;
                vars.TrigPosition = 500;
                vars.DSOD[UnitNum].TrigLevel[vars.DSOD[UnitNum].TrigChan] = 0;
                vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            }
        }

        private bool AnalogTrigChan(int UnitNum)
        {
            if (vars.DSOD[UnitNum].TrigChan == 0 || vars.DSOD[UnitNum].TrigChan == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        private void InitializeComponent() {            
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "mso19multi";
        }
        #endregion
    }
}
