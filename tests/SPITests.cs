using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class SPITests
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        // Logic samples on the decoder's lines: CS 0x01, CLK 0x02, MISO 0x04, MOSI 0x08. Each byte
        // is sent MSB first after four samples with CS high; the data is set while CLK is low.
        static byte[] Record(params int[] mosi)
        {
            var s = new List<byte>();
            foreach (int b in mosi)
            {
                s.AddRange(new byte[] { 1, 1, 1, 1 });
                for (int i = 7; i >= 0; i--)
                {
                    byte v = (byte)((((b >> i) & 1) << 3) | ((((0xFF - b) >> i) & 1) << 2));
                    s.Add(v);
                    s.Add((byte)(v | 2));
                }
            }
            var r = new byte[1024];
            for (int i = 0; i < 1024; i++) r[i] = i < s.Count ? s[i] : (byte)1;
            return r;
        }

        // The rows the list shows: sample index, SI and SO of each complete byte.
        static (int, int, int)[] Rows(hwvarType.MSO_1800_TYPE u) => Enumerable.Range(0, 1000)
            .Where(i => (u.SPIDecodedSIData[i] & 0x100) != 0)
            .Select(i => (i, u.SPIDecodedSIData[i] & 0xFF, u.SPIDecodedSOData[i] & 0xFF)).ToArray();

        static SPI OpenWith(frmDSO form, byte[] record)
        {
            // The settings saved by an earlier run may have reopened the window at start.
            if (form.btnSPI.Checked) form.btnSPI.PerformClick();
            var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
            u.TrigSPIMode = 0;
            frmDSO.Disp.SPIBitOrderLSBMSB = false;
            frmDSO.Disp.SPIScrollPos = 0;
            record.CopyTo(u.LogicData, 0);
            form.btnSPI.PerformClick();
            return frmDSO.SPIDlg;
        }

        // Scrolls as Mono's bar does: it raises Scroll with only the type and the new value.
        static void Scroll(SPI dlg, ScrollEventType type, int newValue)
        {
            typeof(ScrollBar).GetMethod("OnScroll", Hidden)
                .Invoke(dlg.vScrollBar1, new object[] { new ScrollEventArgs(type, newValue) });
        }

        static void Mouse(SPI dlg, string handler, MouseButtons button, int row)
        {
            int lh = frmDSO.Disp.FontLA.Height;
            int y = dlg.Controls.Find("toolStrip1", true)[0].Bottom + lh * row + lh / 2;
            typeof(Control).GetMethod(handler, Hidden).Invoke(dlg, new object[] { new MouseEventArgs(button, 1, 20, y, 0) });
        }

        [Fact]
        public void SPIButtonListsTheBytesOfTheCaptureThatTheToolStripAndMouseWorkOn()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                var dlg = OpenWith(form, Record(0x12, 0x34, 0xA5));

                Assert.True(form.btnSPI.Checked);
                Assert.Equal(new[] { (4, 0xED, 0x12), (24, 0xCB, 0x34), (44, 0x5A, 0xA5) }, Rows(u));

                ((ToolStripMenuItem)typeof(SPI).GetField("lSBMSBToolStripMenuItem", Hidden).GetValue(dlg)).PerformClick();
                Assert.Equal(new[] { (4, 0xB7, 0x48), (24, 0xD3, 0x2C), (44, 0x5A, 0xA5) }, Rows(u));

                Scroll(dlg, ScrollEventType.SmallIncrement, 5);
                Assert.Equal(24, frmDSO.Disp.SPIScrollPos);
                Assert.Equal(24, dlg.vScrollBar1.Value);

                // Cursor A on the first row shown is dragged two rows down.
                frmDSO.Disp.CurAPos = 24;
                Mouse(dlg, "OnMouseDown", MouseButtons.Left, 1);
                Mouse(dlg, "OnMouseMove", MouseButtons.Left, 2);
                Mouse(dlg, "OnMouseUp", MouseButtons.Left, 2);
                Assert.Equal(44, frmDSO.Disp.CurAPos);

                // Printing from 4 (as the print button sets cursors A..B) at two rows a page: to 44
                // takes a second page, and to 14 leaves the byte at 24 off the page.
                frmDSO.Disp.ScreenDisplay = false;
                foreach (var (end, pages, next) in new[] { (44, 2, 45), (14, 1, 15) })
                {
                    frmDSO.Disp.SPIScrollPos = frmDSO.Disp.PrintStartAddr = 4;
                    frmDSO.Disp.PrintEndAddr = end;
                    int printed = 0;
                    using (var page = new Bitmap(850, 1100))
                    using (var g = Graphics.FromImage(page))
                    {
                        var e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 2 * frmDSO.Disp.FontLA.Height), new Rectangle(0, 0, 850, 1100), null);
                        do
                        {
                            printed++;
                            typeof(SPI).GetMethod("Doc_PrintPage", Hidden).Invoke(dlg, new object[] { null, e });
                        } while (e.HasMorePages && printed < 5);
                    }
                    Assert.Equal((pages, next), (printed, frmDSO.Disp.SPIScrollPos));
                }
                frmDSO.Disp.ScreenDisplay = true;

                dlg.Close();
                Assert.False(form.btnSPI.Checked);
                form.Close();
            }
        }

        [Fact]
        public void ScrollingUpMovesTheListBackToTheByteBefore()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var dlg = OpenWith(form, Record(1, 2, 3, 4));
                Scroll(dlg, ScrollEventType.LargeIncrement, 50);
                Assert.Equal(64, frmDSO.Disp.SPIScrollPos);

                Scroll(dlg, ScrollEventType.SmallDecrement, 63);
                Assert.Equal(44, frmDSO.Disp.SPIScrollPos);
                Scroll(dlg, ScrollEventType.LargeDecrement, 34);
                Assert.Equal(24, frmDSO.Disp.SPIScrollPos);
                Assert.Equal(24, dlg.vScrollBar1.Value);
                dlg.Close();
                form.Close();
            }
        }

        [Fact]
        public void BitsCutShortByChipSelectMakeNoByte()
        {
            // The demo's logic data counts up, so CS (bit 0) goes high every other sample.
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var dlg = OpenWith(form, Enumerable.Range(0, 1024).Select(i => (byte)(i % 0x100)).ToArray());
                Assert.Empty(Rows(form.HW.vars.DSOD[frmDSO.ActiveMSO]));
                Assert.Equal(0, frmDSO.Disp.SPIFirstCommand);
                dlg.Close();

                // Four bits of 0xF0, then CS goes high: they take no part in the next byte.
                dlg = OpenWith(form, Record(0xF0).Take(12).Concat(Record(0x12)).Take(1024).ToArray());
                Assert.Equal(new[] { (16, 0xED, 0x12) }, Rows(form.HW.vars.DSOD[frmDSO.ActiveMSO]));
                dlg.Close();
                form.Close();
            }
        }
    }
}
