namespace MSO1800
{
    public partial class frmDSO
    {
        private void InitializeComponent()
        {
        }
    }
}
