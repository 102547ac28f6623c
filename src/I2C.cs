namespace MSO1800
{
    public enum _I2CSTATES : byte
    {
            ACKBIT0 = 1,
            ACKBIT1 = 2,
            ACKNOWLEDGE = 3,
            ADDR0BIT0 = 4,
            ADDR0BIT1 = 5,
            ADDR1BIT0 = 6,
            ADDR1BIT1 = 7,
            ADDR2BIT0 = 8,
            ADDR2BIT1 = 9,
            BYTEWRITE = 10,
            CURRENTREAD = 11,
            DATA0BIT0 = 12,
            DATA0BIT1 = 13,
            DATABIT0 = 14,
            DATABIT1 = 15,
            ERROR0 = 16,
            ERROR1 = 17,
            PAGEWRITE = 18,
            RANDOMREAD = 19,
            SEQUENTIALREAD = 20,
            START = 21,
            STOP = 22,
            WACKNOWLEDGE = 23
    }

    public class I2C : System.Windows.Forms.Form
    {
        public frmDSO frm1;
        public System.Windows.Forms.VScrollBar vScrollBar1 = new System.Windows.Forms.VScrollBar();
        public void RefreshScreen() { }
        public void Translate(byte[] LogicData, ref byte[] Decoded) { }
        public void I2CSubtotalBits(byte[] Decoded, int Index, ref string ShowStr, bool Address, int AddressDecodeBits) { }
    }
}
