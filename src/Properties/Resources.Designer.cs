namespace MSO1800.Properties
{
    internal class Resources
    {
        internal static System.Drawing.Bitmap R_EDGE { get { return null; } }
        internal static System.Drawing.Bitmap F_EDGE { get { return null; } }
        internal static System.Drawing.Bitmap btnWGE { get { return null; } }
        internal static System.Drawing.Bitmap btnWGEneg { get { return null; } }
        internal static System.Drawing.Bitmap btnWLT { get { return null; } }
        internal static System.Drawing.Bitmap btnWLTneg { get { return null; } }
        internal static System.Drawing.Bitmap btnFT { get { return null; } }
        internal static System.Drawing.Bitmap btnTF { get { return null; } }
        internal static System.Drawing.Bitmap zoomfit { get { return null; } }
        internal static System.Drawing.Bitmap zoom100 { get { return null; } }
        internal static System.Drawing.Bitmap zoom200 { get { return null; } }
        internal static System.Drawing.Bitmap zoom500 { get { return null; } }
        internal static System.Drawing.Bitmap zoom1000 { get { return null; } }
        internal static System.Drawing.Bitmap Black_and_white_camera_icon { get { return null; } }
    }
}
