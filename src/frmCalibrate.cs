using System;
using System.Windows.Forms;

namespace MSO1800
{
    /// <summary>
    /// Probe calibration dialog. frmDSO sets up the calibration signal and starts capture before
    /// ShowDialog, and restores its settings once the user closes this dialog with OK. The main
    /// window keeps capturing and drawing while it is open.
    /// </summary>
    public partial class frmCalibrate : Form
    {
        public frmCalibrate()
        {
            InitializeComponent();
        }
    }
}
