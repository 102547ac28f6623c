namespace MSO1800
{
    public class frmCalibrate : System.Windows.Forms.Form
    {
    }
}
