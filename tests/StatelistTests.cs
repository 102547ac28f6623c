using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class StatelistTests
    {
        [Fact]
        public void StatelistButtonOpensAListThatScrollsAndUnchecksTheButtonOnClose()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The settings saved by an earlier run may have reopened the window at start.
                if (form.btnStatelist.Checked) form.btnStatelist.PerformClick();
                form.btnStatelist.PerformClick();
                Assert.True(form.btnStatelist.Checked);
                var dlg = Application.OpenForms.OfType<Statelist>().Single();

                // The scroll bar's own handler, as a drag of its thumb to sample 120 runs it.
                typeof(Statelist).GetMethod("vScrollBar1_Scroll", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(dlg, new object[] { dlg.vScrollBar1, new ScrollEventArgs(ScrollEventType.ThumbTrack, 0, 120) });
                Assert.Equal(120, frmDSO.Disp.StatelistScrollPos);
                Assert.Equal(120, dlg.vScrollBar1.Value);

                dlg.Close();
                Assert.False(form.btnStatelist.Checked);
                form.Close();
            }
        }
    }
}
