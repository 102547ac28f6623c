using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSO1800
{
    /// <summary>
    /// Pattern generator editor. It edits a copy of the active unit's 1024 pattern bytes and PG
    /// settings; Accept writes them back, Cancel leaves them as they were. The callers send the
    /// pattern to the unit once ShowDialog returns.
    /// </summary>
    public partial class PGEdit : Form
    {
        public frmDSO frm1;     // main form, set before ShowDialog
        private byte[] PGData = new byte[1024];
        // The PG intervals (ns) that CalcPGRateMSBLSB turns into a rate setting.
        private int[] Rates = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000,
            100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000,
            100000000, 200000000, 500000000 };
        // ScrollPos is the address in the top row. The selected block is addresses
        // SelStart..SelEnd-1, bits SelFirstCh..SelLastCh. A drag starts at AnchorAddr/AnchorCh;
        // AnchorCh -1 selects whole bytes.
        private int ScrollPos, SelStart, SelEnd, SelFirstCh, SelLastCh, AnchorAddr, AnchorCh;
        // Pattern view: a header row, then one row per address with its number and hex value in
        // the first AddrW pixels and bits 7..0 to the right of it.
        private const int RowH = 16, AddrW = 70, BitW = 20;

        public PGEdit()
        {
            InitializeComponent();
            foreach (int r in Rates) cbRate.Items.Add(r.ToString());
        }

        private void PGEdit_Load(object sender, EventArgs e)
        {
            int m = frmDSO.ActiveMSO;
            Array.Copy(frm1.HW.vars.DSOD[m].PGData, PGData, 1024);
            nudStart.Value = frm1.HW.vars.DSOD[m].PGStart;
            nudEnd.Value = frm1.HW.vars.DSOD[m].PGEnd;
            cbRate.SelectedIndex = Array.IndexOf(Rates, frm1.HW.vars.DSOD[m].PGsampleInterval);
            cbStartMode.SelectedIndex = frm1.HW.vars.DSOD[m].PGStartMode;
            cbLoop.Checked = (frm1.HW.vars.DSOD[m].PGLoopMode == 1);
            nudLoopCnt.Value = frm1.HW.vars.DSOD[m].PGLoopCnt;
            for (int ch = 0; ch < 8; ch++)
                clbOutputEnable.SetItemChecked(ch, ((frm1.HW.vars.DSOD[m].PGOutputEnable >> ch) & 1) == 1);

            ScrollPos = vsbPattern.Value = frmDSO.Disp.PGScrollPos;
            SelStart = frmDSO.Disp.PGSelectionStartAddr;
            SelEnd = frmDSO.Disp.PGSelectionEndAddr;
            SelFirstCh = frmDSO.Disp.PGSelectionFirstCh;
            SelLastCh = frmDSO.Disp.PGSelectionLastCh;
        }

        private int ChX(int ch)
        {
            return AddrW + (7 - ch) * BitW;
        }

        private int AddrAt(int y)
        {
            return Math.Min(1023, ScrollPos + Math.Max(0, y / RowH - 1));
        }

        private int ChAt(int x)
        {
            return Math.Min(7, Math.Max(0, 7 - (x - AddrW) / BitW));
        }

        private void pbPattern_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            for (int ch = 0; ch < 8; ch++)
                g.DrawString(ch.ToString(), Font, Brushes.Black, ChX(ch) + 5, 1);
            for (int y = RowH, a = ScrollPos; (y < pbPattern.Height) && (a < 1024); y += RowH, a++)
            {
                g.DrawString(a.ToString() + "  " + PGData[a].ToString("X2"), Font, Brushes.Black, 2, y + 1);
                for (int ch = 0; ch < 8; ch++)
                {
                    Rectangle r = new Rectangle(ChX(ch), y, BitW, RowH);
                    if ((a >= SelStart) && (a < SelEnd) && (ch >= SelFirstCh) && (ch <= SelLastCh))
                        g.FillRectangle(Brushes.LightSkyBlue, r);
                    g.DrawRectangle(Pens.Gray, r);
                    g.DrawString(((PGData[a] >> ch) & 1).ToString(), Font, Brushes.Black, r.X + 5, y + 1);
                }
            }
        }

        private void vsbPattern_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollPos = e.NewValue;
            pbPattern.Invalidate();
        }

        // A click or drag selects a block of bits; in the address column it selects whole bytes.
        private void pbPattern_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Y < RowH) return;
            AnchorAddr = AddrAt(e.Y);
            AnchorCh = (e.X < AddrW) ? -1 : ChAt(e.X);
            pbPattern_MouseMove(sender, e);
        }

        private void pbPattern_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            int a = AddrAt(e.Y);
            SelStart = Math.Min(AnchorAddr, a);
            SelEnd = Math.Max(AnchorAddr, a) + 1;
            if (AnchorCh < 0)
            {
                SelFirstCh = 0;
                SelLastCh = 7;
            }
            else
            {
                SelFirstCh = Math.Min(AnchorCh, ChAt(e.X));
                SelLastCh = Math.Max(AnchorCh, ChAt(e.X));
            }
            pbPattern.Invalidate();
        }

        // A double click on a bit toggles it.
        private void pbPattern_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((e.Y >= RowH) && (e.X >= AddrW))
            {
                PGData[AddrAt(e.Y)] ^= (byte)(1 << ChAt(e.X));
                pbPattern.Invalidate();
            }
        }

        // Op: 0 clear, 1 set, 2 invert the selected bits.
        private void ChangeSelection(int Op)
        {
            int mask = 0;
            for (int ch = SelFirstCh; ch <= SelLastCh; ch++) mask |= 1 << ch;
            for (int a = SelStart; a < SelEnd; a++)
            {
                if (Op == 0) PGData[a] = (byte)(PGData[a] & ~mask);
                else if (Op == 1) PGData[a] = (byte)(PGData[a] | mask);
                else PGData[a] = (byte)(PGData[a] ^ mask);
            }
            pbPattern.Invalidate();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ChangeSelection(0);
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            ChangeSelection(1);
        }

        private void btnInvert_Click(object sender, EventArgs e)
        {
            ChangeSelection(2);
        }

        // The box's value, read from its text: Mono's NumericUpDown does not parse the first text
        // typed after its value was set to the value it already held.
        private static int Typed(NumericUpDown Box)
        {
            decimal v;
            if (!decimal.TryParse(Box.Text, out v)) return (int)Box.Value;
            return (int)Math.Max(Box.Minimum, Math.Min(Box.Maximum, v));
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            int m = frmDSO.ActiveMSO;
            Array.Copy(PGData, frm1.HW.vars.DSOD[m].PGData, 1024);
            frm1.HW.vars.DSOD[m].PGStart = Typed(nudStart);
            frm1.HW.vars.DSOD[m].PGEnd = Typed(nudEnd);
            if (cbRate.SelectedIndex >= 0)
                frm1.HW.vars.DSOD[m].PGsampleInterval = Rates[cbRate.SelectedIndex];
            frm1.HW.vars.DSOD[m].PGStartMode = (byte)cbStartMode.SelectedIndex;
            frm1.HW.vars.DSOD[m].PGLoopMode = (byte)(cbLoop.Checked ? 1 : 0);
            frm1.HW.vars.DSOD[m].PGLoopCnt = (byte)Typed(nudLoopCnt);
            byte OutputEnable = 0;
            for (int ch = 0; ch < 8; ch++)
                if (clbOutputEnable.GetItemChecked(ch)) OutputEnable |= (byte)(1 << ch);
            frm1.HW.vars.DSOD[m].PGOutputEnable = OutputEnable;

            frmDSO.Disp.PGScrollPos = ScrollPos;
            frmDSO.Disp.PGSelectionStartAddr = SelStart;
            frmDSO.Disp.PGSelectionEndAddr = SelEnd;
            frmDSO.Disp.PGSelectionFirstCh = SelFirstCh;
            frmDSO.Disp.PGSelectionLastCh = SelLastCh;
        }
    }
}
