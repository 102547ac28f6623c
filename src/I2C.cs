using System;
using System.Windows.Forms;
using System.Drawing;

// I2C lines on the logic channels: the clock SCL is bit 0x02, the SPI decoder's clock bit, and the
// data line SDA is bit 0x01. The program names no I2C lines, so the decoder takes these two.

namespace MSO1800
{
    /// <summary>
    /// The per-sample codes that Translate writes into I2CDecodedData and DisplayI2C lists. 0 means
    /// nothing happened at that sample. ADDR0 is the first address bit, ADDR1 the next six and ADDR2
    /// the read/write bit; DATA0 is the first bit of a data byte and DATABIT the other seven.
    /// WACKNOWLEDGE is an acknowledge bit read low (ACK) and ACKNOWLEDGE one read high (NACK).
    /// ERROR0/1 replace the bits of a byte cut short by a start or stop condition. The transfer kind
    /// (BYTEWRITE ... SEQUENTIALREAD) goes on the sample after the transfer's start. ACKBIT0/1 are
    /// listed by DisplayI2C but not written by Translate.
    /// </summary>
    public enum _I2CSTATES : byte
    {
        START = 1,
        STOP,
        DATABIT0,
        DATABIT1,
        DATA0BIT0,
        DATA0BIT1,
        ADDR0BIT0,
        ADDR0BIT1,
        ADDR1BIT0,
        ADDR1BIT1,
        ADDR2BIT0,
        ADDR2BIT1,
        ACKBIT0,
        ACKBIT1,
        ACKNOWLEDGE,
        WACKNOWLEDGE,
        BYTEWRITE,
        PAGEWRITE,
        CURRENTREAD,
        RANDOMREAD,
        SEQUENTIALREAD,
        ERROR0,
        ERROR1
    }

    public partial class I2C : Form
    {
        public frmDSO frm1;  //reference to the main form so that it is easy to update the main screen from this class

        public I2C()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //enable double buffering of controls
            InitializeComponent();
        }

        private void I2C_Load(object sender, EventArgs e)
        {
            vScrollBar1.Minimum = 0;
            // The range covers 1024 samples, the size of the decoded buffer.
            vScrollBar1.Maximum = 1024;
        }

        public void RefreshScreen()
        {
            bits7ToolStripMenuItem.Checked = (frmDSO.Disp.I2CAddressDecodeBits == 7);
            bits8ToolStripMenuItem.Checked = (frmDSO.Disp.I2CAddressDecodeBits == 8);
            int pTop = toolStrip1.Bottom;
            try
            {
                // Draws straight onto the window outside a Paint event, and any exception while
                // drawing is ignored, as in the SPI window.
                System.Drawing.Graphics grfx = this.CreateGraphics();
                frm1.DisplayI2C(grfx, 0, pTop, this.Width, this.Height, frmDSO.Disp.I2CScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, frmDSO.ActiveMSO);
            }
            catch { pTop = 2; }
        }

        private void I2C_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unchecks the main form's I2C button so it matches the closed window.
            frm1.btnI2C.Checked = false;
        }

        private void I2C_Paint(object sender, PaintEventArgs e)
        {
            int pTop = toolStrip1.Bottom;
            frm1.DisplayI2C(e.Graphics, 0, pTop, this.Width, this.Height, frmDSO.Disp.I2CScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, frmDSO.ActiveMSO);
        }

        /// <summary>
        /// Decodes the 1024 logic samples into one _I2CSTATES code per sample (0 where nothing
        /// happens). A start is SDA falling while SCL stays high, a stop SDA rising while SCL stays
        /// high; each bit is SDA read at the first sample of a high clock. After a start come eight
        /// address bits (the last is R/W) and the acknowledge bit, then bytes of eight data bits and
        /// an acknowledge until a stop or a repeated start. Clock edges and stops outside a
        /// transfer are not I2C traffic and get no code. Sets I2CFirstCommand / I2CLastCommand to
        /// the first and last coded sample.
        /// </summary>
        public void Translate(byte[] LogicData, ref byte[] I2CDecodedData)
        {
            byte SCL = 0x02;
            byte SDA = 0x01;
            int Idx, j;
            bool InTransfer = false;
            bool AddressByte = false;
            int BitCount = 0;
            int[] BitIdx = new int[8];      // the samples holding the current byte's bits
            int TransferStart = 0;
            bool AddressDone = false, WriteSeen = false, ReadSeen = false, Reading = false;
            int WriteBytes = 0, ReadBytes = 0;

            for (Idx = 0; Idx < 1024; Idx++)
            {
                I2CDecodedData[Idx] = 0;
            }
            for (Idx = 1; Idx < 1024; Idx++)
            {
                bool SclHigh = (LogicData[Idx] & SCL) == SCL;
                bool SclWasHigh = (LogicData[Idx - 1] & SCL) == SCL;
                bool SdaHigh = (LogicData[Idx] & SDA) == SDA;
                bool SdaWasHigh = (LogicData[Idx - 1] & SDA) == SDA;

                bool Start = SclHigh && SclWasHigh && SdaWasHigh && !SdaHigh;
                bool Stop = SclHigh && SclWasHigh && !SdaWasHigh && SdaHigh && InTransfer;
                if (Start || Stop)
                {
                    // The clock has stayed high since the last bit's rising edge (any later rise
                    // would have been another bit or the acknowledge), so that rise belongs to
                    // this start or stop and was no bit.
                    if (BitCount > 0)
                    {
                        I2CDecodedData[BitIdx[--BitCount]] = 0;
                    }
                    // Bits left over are a byte cut short, so they become errors.
                    for (j = 0; j < BitCount; j++)
                    {
                        I2CDecodedData[BitIdx[j]] = ((LogicData[BitIdx[j]] & SDA) == SDA) ? (byte)_I2CSTATES.ERROR1 : (byte)_I2CSTATES.ERROR0;
                    }
                    BitCount = 0;
                }
                if (Start)
                {
                    I2CDecodedData[Idx] = (byte)_I2CSTATES.START;
                    if (!InTransfer)
                    {
                        // A new transfer; a repeated start keeps the current one.
                        InTransfer = true;
                        TransferStart = Idx;
                        AddressDone = WriteSeen = ReadSeen = false;
                        WriteBytes = ReadBytes = 0;
                    }
                    AddressByte = true;
                }
                else if (Stop)
                {
                    I2CDecodedData[Idx] = (byte)_I2CSTATES.STOP;
                    InTransfer = false;
                    // The transfer kind, named as for serial EEPROMs: a write of up to two bytes
                    // (word address and data) is a byte write, a longer one a page write; one
                    // byte read is a current read, or a random read after a write (repeated
                    // start); more bytes read are a sequential read. The sample after a start
                    // never holds a bit, as the clock is high at the start.
                    if (AddressDone)
                    {
                        _I2CSTATES Kind;
                        if (!ReadSeen)
                            Kind = (WriteBytes <= 2) ? _I2CSTATES.BYTEWRITE : _I2CSTATES.PAGEWRITE;
                        else if (ReadBytes > 1)
                            Kind = _I2CSTATES.SEQUENTIALREAD;
                        else
                            Kind = WriteSeen ? _I2CSTATES.RANDOMREAD : _I2CSTATES.CURRENTREAD;
                        I2CDecodedData[TransferStart + 1] = (byte)Kind;
                    }
                }
                else if (SclHigh && !SclWasHigh && InTransfer)
                {
                    bool Bit = SdaHigh;
                    if (BitCount < 8)
                    {
                        _I2CSTATES Code;
                        if (AddressByte)
                            Code = (BitCount == 0) ? (Bit ? _I2CSTATES.ADDR0BIT1 : _I2CSTATES.ADDR0BIT0) :
                                   (BitCount == 7) ? (Bit ? _I2CSTATES.ADDR2BIT1 : _I2CSTATES.ADDR2BIT0) :
                                                     (Bit ? _I2CSTATES.ADDR1BIT1 : _I2CSTATES.ADDR1BIT0);
                        else
                            Code = (BitCount == 0) ? (Bit ? _I2CSTATES.DATA0BIT1 : _I2CSTATES.DATA0BIT0) :
                                                     (Bit ? _I2CSTATES.DATABIT1 : _I2CSTATES.DATABIT0);
                        I2CDecodedData[Idx] = (byte)Code;
                        BitIdx[BitCount++] = Idx;
                    }
                    else
                    {
                        // The ninth bit: low is ACK, high is NACK.
                        I2CDecodedData[Idx] = Bit ? (byte)_I2CSTATES.ACKNOWLEDGE : (byte)_I2CSTATES.WACKNOWLEDGE;
                        if (AddressByte)
                        {
                            // The R/W bit (the address byte's last bit) sets the direction.
                            Reading = (LogicData[BitIdx[7]] & SDA) == SDA;
                            if (Reading) ReadSeen = true; else WriteSeen = true;
                            AddressDone = true;
                        }
                        else if (Reading)
                            ReadBytes++;
                        else
                            WriteBytes++;
                        AddressByte = false;
                        BitCount = 0;
                    }
                }
            }

            frmDSO.Disp.I2CFirstCommand = frmDSO.Disp.I2CLastCommand = 0;
            for (Idx = 0; Idx < 1024 && I2CDecodedData[Idx] == 0; Idx++) ;
            if (Idx < 1024)
            {
                frmDSO.Disp.I2CFirstCommand = Idx;
                for (Idx = 1023; I2CDecodedData[Idx] == 0; Idx--) ;
                frmDSO.Disp.I2CLastCommand = Idx;
            }
        }

        /// <summary>
        /// Adds up the bits coded before the acknowledge at Index, first bit as MSB, into ShowStr
        /// as hex. For an address the value is the top AddressDecodeBits bits of the address byte
        /// (8 keeps the R/W bit in it, 7 gives the 7-bit address), followed by R or W.
        /// </summary>
        public void I2CSubtotalBits(byte[] I2CDecodedData, int Index, ref string ShowStr, bool Address, int AddressDecodeBits)
        {
            int Value = 0;
            int Bits = 0;
            for (int i = Index - 1; (i >= 0) && (Bits < 8); i--)
            {
                if (I2CDecodedData[i] == 0)
                    continue;
                switch ((_I2CSTATES)I2CDecodedData[i])
                {
                    case _I2CSTATES.DATABIT1:
                    case _I2CSTATES.DATA0BIT1:
                    case _I2CSTATES.ADDR0BIT1:
                    case _I2CSTATES.ADDR1BIT1:
                    case _I2CSTATES.ADDR2BIT1:
                        Value |= 1 << Bits;
                        Bits++;
                        continue;
                    case _I2CSTATES.DATABIT0:
                    case _I2CSTATES.DATA0BIT0:
                    case _I2CSTATES.ADDR0BIT0:
                    case _I2CSTATES.ADDR1BIT0:
                    case _I2CSTATES.ADDR2BIT0:
                        Bits++;
                        continue;
                }
                break;  // any other code comes before the byte
            }
            if (Address)
            {
                int AddrValue = (AddressDecodeBits < 8) ? (Value >> (8 - AddressDecodeBits)) : Value;
                ShowStr = string.Format("{0:X2}", AddrValue) + (((Value & 0x01) == 0x01) ? " R" : " W");
            }
            else
            {
                ShowStr = string.Format("{0:X2}", Value);
            }
        }

        /// <summary>
        /// Snaps the list to a coded sample. Scrolling down searches forward up to 1000, and
        /// scrolling up searches back to 0.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            byte[] Decoded = frm1.HW.vars.DSOD[frmDSO.ActiveMSO].I2CDecodedData;
            int NewPos = e.NewValue;
            // The bar still holds the old position here; Mono leaves e.OldValue at -1.
            int OldPos = vScrollBar1.Value;
            if (OldPos < e.NewValue)
            {
                while ((Decoded[NewPos] == 0) && (NewPos < 1000))
                {
                    NewPos++;
                }
            }
            else if (OldPos > e.NewValue)
            {
                while ((Decoded[NewPos] == 0) && (NewPos > 0))
                {
                    NewPos--;
                }
            }
            // If no coded sample is found, the position is left as it was.
            if (Decoded[NewPos] != 0)
            {
                vScrollBar1.Value = e.NewValue = frmDSO.Disp.I2CScrollPos = NewPos;
            }
            RefreshScreen();
        }

        private void bits7ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDSO.Disp.I2CAddressDecodeBits = 7;
            RefreshScreen();
        }

        private void bits8ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDSO.Disp.I2CAddressDecodeBits = 8;
            RefreshScreen();
        }
    }
}
