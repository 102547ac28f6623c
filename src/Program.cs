using System;
using System.Windows.Forms;

namespace MSO1800
{
    static class Program
    {
        /// <summary>
        /// The program's start. frmDSO's constructor and frmDSO_Load search for units and read the
        /// command-line options through Environment.GetCommandLineArgs().
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmDSO());
        }
    }
}
