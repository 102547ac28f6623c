namespace MSO1800
{
    public class PGEdit : System.Windows.Forms.Form
    {
        public frmDSO frm1;
    }
}
