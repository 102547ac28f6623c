using System;
using System.Windows.Forms;
using System.Drawing;

namespace MSO1800
{
    public partial class Statelist : Form
    {
        public frmDSO frm1;  //reference to the main form so that it is easy to update the main screen from this class

        public Statelist()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //enable double buffering of controls
            InitializeComponent();
        }

        private void Statelist_Load(object sender, EventArgs e)
        {
            vScrollBar1.Minimum = 0;
            // DisplayLAStateList lists the first 1000 samples of the record.
            vScrollBar1.Maximum = 1000;
        }

        public void RefreshScreen()
        {
            try
            {
                // Draws straight onto the window outside a Paint event, and any exception while
                // drawing is ignored, as in the SPI window.
                System.Drawing.Graphics grfx = this.CreateGraphics();
                frm1.DisplayLAStateList(grfx, 0, 0, this.Width, this.Height, frmDSO.Disp.StatelistScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, frmDSO.ActiveMSO);
                // The position may come from a loaded file, so the bar follows it.
                vScrollBar1.Value = frmDSO.Disp.StatelistScrollPos;
            }
            catch { }
        }

        private void Statelist_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unchecks the main form's state list button so it matches the closed window.
            frm1.btnStatelist.Checked = false;
        }

        private void Statelist_Paint(object sender, PaintEventArgs e)
        {
            frm1.DisplayLAStateList(e.Graphics, 0, 0, this.Width, this.Height, frmDSO.Disp.StatelistScrollPos, frm1.HW.vars.DSOD[frmDSO.ActiveMSO].LogicData, false, frmDSO.ActiveMSO);
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            frmDSO.Disp.StatelistScrollPos = e.NewValue;
            RefreshScreen();
        }
    }
}
