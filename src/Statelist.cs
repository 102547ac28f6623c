namespace MSO1800
{
    public class Statelist : System.Windows.Forms.Form
    {
        public frmDSO frm1;
        public void RefreshScreen() { }
    }
}
