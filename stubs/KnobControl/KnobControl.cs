using System.Drawing;
using System.Windows.Forms;

namespace KnobControl
{
    public delegate void ValueChangedEventHandler(object Sender);

    public class KnobControl : UserControl
    {
        public int Value, Minimum, Maximum;
        public string[] ItemStgList = new string[64];
        public bool ShowSmallScale, ShowLargeScale, ShowValue;
        public Image bKnob;
        public event ValueChangedEventHandler ValueChanged;
        public void setDimensions() { }
        public void SetKnobBodyColor(Color c, int i) { }
    }
}
