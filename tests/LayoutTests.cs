/*
 * Clicks the GO button, two timing-mode buttons and the falling-edge trigger item, and checks that
 * the state each one sets has changed. GoStat goes 1 then 0, and the button reads STOP while
 * running. DisplayMode follows each mode button, and unit 0's channel-0 TrigSlope becomes 1.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// Fails with a NullReferenceException when no private instance field has this name.
        /// </summary>
        static T Field<T>(frmDSO form, string name)
        {
            return (T)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void GoModeAndTriggerItemsReachTheirHandlers()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();

                form.GoCap.PerformClick();
                Assert.Equal(1, form.HW.vars.GoStat);
                Assert.Equal("STOP", form.GoCap.Text);
                form.GoCap.PerformClick();
                Assert.Equal(0, form.HW.vars.GoStat);

                Field<ToolStripButton>(form, "btnTimingDSO").PerformClick();
                Assert.Equal((byte)frmDSO.DispModes.DISP_DSO_TIMING, frmDSO.Disp.DisplayMode);
                Field<ToolStripButton>(form, "btnTimingLA").PerformClick();
                Assert.Equal((byte)frmDSO.DispModes.DISP_LA_TIMING, frmDSO.Disp.DisplayMode);

                // The DSO trigger source is chosen before the edge item, and the slope is then
                // read from unit 0, channel 0.
                form.TrigSourceDSO.PerformClick();
                Field<ToolStripMenuItem>(form, "TrigEdgeFalling").PerformClick();
                Assert.Equal(1, form.HW.vars.DSOD[0].TrigSlope[0]);
                form.Close();
            }
        }
    }
}
