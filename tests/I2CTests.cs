/*
 * Checks the I2C decoder against logic records built sample by sample. Bus appends SDA/SCL
 * patterns, Record pads them to 1024 samples, and I2C.Translate writes one state code per sample
 * into a parallel 1024-byte array. Helpers reduce that array to its non-bit events in order, find
 * the acknowledge samples, and ask I2CSubtotalBits for the text of the byte that ends at a given
 * acknowledge. One test goes through the main window's I2C button and its unit's records; the
 * others decode directly with a fresh I2C each time. The static I2CFirstCommand and I2CLastCommand
 * on frmDSO.Disp are read as the last decode left them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace MSO1800.Tests
{
    public class I2CTests
    {
        // Logic samples on the decoder's lines: SDA is bit 0x01, SCL bit 0x02.
        class Bus
        {
            /// <summary>
            /// Four idle samples with both lines high come before anything is appended.
            /// </summary>
            public List<byte> S = new List<byte> { 3, 3, 3, 3 };
            /// <summary>
            /// SDA falls (3 to 2) while SCL is high, which is a start condition, and then both
            /// lines go low.
            /// </summary>
            public Bus Start() { S.AddRange(new byte[] { 1, 3, 2, 0 }); return this; }
            /// <summary>
            /// SDA rises (2 to 3) while SCL is high, which is a stop condition, and the bus is then
            /// left idle.
            /// </summary>
            public Bus Stop() { S.AddRange(new byte[] { 0, 2, 3, 3 }); return this; }
            /// <summary>
            /// SDA is set while SCL is low and held for the two high-SCL samples, so a bit never
            /// looks like a start or stop. b must be 0 or 1.
            /// </summary>
            public Bus Bit(int b) { S.AddRange(new byte[] { (byte)b, (byte)(2 | b), (byte)(2 | b), (byte)b }); return this; }
            /// <summary>
            /// Eight bits go out most significant first, then the ninth bit: 0 is an acknowledge, 1
            /// a not-acknowledge. Each byte takes 36 samples.
            /// </summary>
            public Bus Byte(int v, bool ack = true)
            {
                for (int i = 7; i >= 0; i--) Bit((v >> i) & 1);
                return Bit(ack ? 0 : 1);
            }
            /// <summary>
            /// Samples past 1024 are dropped, and the rest is padded with idle (3). A start, three
            /// bytes and a stop fill 4 + 4 + 108 + 4 = 120 samples.
            /// </summary>
            public byte[] Record() { var r = new byte[1024]; for (int i = 0; i < 1024; i++) r[i] = i < S.Count ? S[i] : (byte)3; return r; }
        }

        /// <summary>
        /// These are the per-bit codes, which Events removes so that only framing, transfer-type
        /// and acknowledge codes remain.
        /// </summary>
        static readonly byte[] BitCodes = new[] {
            _I2CSTATES.DATABIT0, _I2CSTATES.DATABIT1, _I2CSTATES.DATA0BIT0, _I2CSTATES.DATA0BIT1,
            _I2CSTATES.ADDR0BIT0, _I2CSTATES.ADDR0BIT1, _I2CSTATES.ADDR1BIT0, _I2CSTATES.ADDR1BIT1,
            _I2CSTATES.ADDR2BIT0, _I2CSTATES.ADDR2BIT1 }.Select(c => (byte)c).ToArray();

        static byte[] Decode(byte[] record)
        {
            var decoded = new byte[1024];
            // The method returns whatever array Translate leaves in the ref argument.
            using (var dlg = new I2C()) dlg.Translate(record, ref decoded);
            return decoded;
        }

        // The codes other than bits, in order.
        static _I2CSTATES[] Events(byte[] decoded) =>
            decoded.Where(c => c != 0 && !BitCodes.Contains(c)).Select(c => (_I2CSTATES)c).ToArray();

        static string Subtotal(byte[] decoded, int ackIndex, bool address, int addressBits)
        {
            string s = "";
            using (var dlg = new I2C()) dlg.I2CSubtotalBits(decoded, ackIndex, ref s, address, addressBits);
            return s;
        }

        /// <summary>
        /// In these tests a low ninth bit decodes as WACKNOWLEDGE and a high one as ACKNOWLEDGE, so
        /// both kinds are collected in sample order.
        /// </summary>
        static int[] Acks(byte[] d) => Enumerable.Range(0, d.Length)
            .Where(i => d[i] == (byte)_I2CSTATES.WACKNOWLEDGE || d[i] == (byte)_I2CSTATES.ACKNOWLEDGE).ToArray();

        [Fact]
        public void I2CButtonDecodesATwoByteWriteOfTheCapture()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The settings saved by an earlier run may have reopened the window at start.
                if (form.btnI2C.Checked) form.btnI2C.PerformClick();
                // ActiveMSO picks the unit whose logic record is replaced and whose decoded data
                // is read back.
                int m = frmDSO.ActiveMSO;
                var record = new Bus().Start().Byte(0xA0).Byte(0x12).Byte(0x34).Stop().Record();
                // The record is written before the click, because the click decodes the unit's
                // current record.
                record.CopyTo(form.HW.vars.DSOD[m].LogicData, 0);

                form.btnI2C.PerformClick();

                Assert.True(form.btnI2C.Checked);
                byte[] d = form.HW.vars.DSOD[m].I2CDecodedData;
                // An address plus two bytes decodes as BYTEWRITE, the code that comes right after
                // START.
                Assert.Equal(new[] { _I2CSTATES.START, _I2CSTATES.BYTEWRITE, _I2CSTATES.WACKNOWLEDGE, _I2CSTATES.WACKNOWLEDGE,
                                     _I2CSTATES.WACKNOWLEDGE, _I2CSTATES.STOP }, Events(d));
                int[] acks = Acks(d);
                // 0xA0 has a low bit of 0, so the address reads "A0 W". Data bytes show as plain
                // hex.
                Assert.Equal(new[] { "A0 W", "12", "34" },
                    new[] { Subtotal(d, acks[0], true, 8), Subtotal(d, acks[1], false, 8), Subtotal(d, acks[2], false, 8) });
                Assert.Equal((byte)_I2CSTATES.START, d[frmDSO.Disp.I2CFirstCommand]);
                Assert.Equal((byte)_I2CSTATES.STOP, d[frmDSO.Disp.I2CLastCommand]);

                // Closing the dialog must clear the button's checked state.
                frmDSO.I2CDlg.Close();
                Assert.False(form.btnI2C.Checked);
                form.Close();
            }
        }

        [Fact]
        public void ReadBitAndNackAreDecodedAndTheAddressShownIn7Or8Bits()
        {
            // The low bit of 0xA1 is 1, so this is a read with no write before it (CURRENTREAD).
            // The last byte is not acknowledged.
            byte[] d = Decode(new Bus().Start().Byte(0xA1).Byte(0x5A, ack: false).Stop().Record());

            Assert.Contains((byte)_I2CSTATES.ADDR2BIT1, d);
            Assert.Equal(new[] { _I2CSTATES.START, _I2CSTATES.CURRENTREAD, _I2CSTATES.WACKNOWLEDGE,
                                 _I2CSTATES.ACKNOWLEDGE, _I2CSTATES.STOP }, Events(d));
            int[] acks = Acks(d);
            Assert.Equal("A1 R", Subtotal(d, acks[0], true, 8));
            // With 7 address bits, 0xA1 shifted right once is 0x50, so the text is "50 R".
            Assert.Equal("50 R", Subtotal(d, acks[0], true, 7));
            Assert.Equal("5A", Subtotal(d, acks[1], false, 8));
        }

        [Theory]
        [InlineData(1, _I2CSTATES.RANDOMREAD)]
        [InlineData(2, _I2CSTATES.SEQUENTIALREAD)]
        public void RepeatedStartKeepsOneTransferUntilTheStop(int bytesRead, _I2CSTATES kind)
        {
            // This is a write of word address 0x00, then a repeated start and read address 0xA1,
            // then bytes 0x41 and on, with only the last left unacknowledged. One byte read
            // expects RANDOMREAD and two expect SEQUENTIALREAD.
            var bus = new Bus().Start().Byte(0xA0).Byte(0x00).Start().Byte(0xA1);
            for (int i = 1; i <= bytesRead; i++) bus.Byte(0x40 + i, ack: i < bytesRead);
            byte[] d = Decode(bus.Stop().Record());

            var expected = new List<_I2CSTATES> { _I2CSTATES.START, kind, _I2CSTATES.WACKNOWLEDGE, _I2CSTATES.WACKNOWLEDGE,
                                                  _I2CSTATES.START, _I2CSTATES.WACKNOWLEDGE };
            for (int i = 1; i <= bytesRead; i++) expected.Add(i < bytesRead ? _I2CSTATES.WACKNOWLEDGE : _I2CSTATES.ACKNOWLEDGE);
            expected.Add(_I2CSTATES.STOP);
            Assert.Equal(expected.ToArray(), Events(d));
            int[] acks = Acks(d);
            // acks[0] and acks[1] follow 0xA0 and 0x00, so acks[2] ends the read address.
            Assert.Equal("A1 R", Subtotal(d, acks[2], true, 8));
        }

        [Fact]
        public void WriteOfMoreThanTwoBytesIsAPageWrite()
        {
            // An address plus three bytes is expected to decode as PAGEWRITE.
            byte[] d = Decode(new Bus().Start().Byte(0xA0).Byte(0x00).Byte(0x11).Byte(0x22).Stop().Record());
            Assert.Equal(_I2CSTATES.PAGEWRITE, Events(d)[1]);
        }

        [Fact]
        public void ByteCutShortByAStopBecomesErrors()
        {
            // Three bits follow the address, and then a stop. The errors must come in bit order:
            // 1, 0, 1.
            var bus = new Bus().Start().Byte(0xA0).Bit(1).Bit(0).Bit(1);
            byte[] d = Decode(bus.Stop().Record());

            Assert.Equal(new byte[] { (byte)_I2CSTATES.ERROR1, (byte)_I2CSTATES.ERROR0, (byte)_I2CSTATES.ERROR1 },
                d.Where(c => c == (byte)_I2CSTATES.ERROR0 || c == (byte)_I2CSTATES.ERROR1).ToArray());
            Assert.DoesNotContain((byte)_I2CSTATES.DATA0BIT1, d);
            Assert.Equal(_I2CSTATES.STOP, Events(d).Last());
        }

        [Fact]
        public void RecordWithoutAStartDecodesToNothing()
        {
            // The demo's counting pattern toggles both lines and has stop-like edges but no start.
            var record = Enumerable.Range(0, 1024).Select(i => (byte)(i % 0x100)).ToArray();
            byte[] d = Decode(record);

            // With no start, every sample stays 0 and both command positions are reset to 0.
            Assert.All(d, c => Assert.Equal(0, c));
            Assert.Equal(0, frmDSO.Disp.I2CFirstCommand);
            Assert.Equal(0, frmDSO.Disp.I2CLastCommand);
        }
    }
}
