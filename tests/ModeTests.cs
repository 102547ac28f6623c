/*
 * Steps through the mode buttons. For each one it starts a capture, runs one timer tick and stops.
 * It then checks DisplayMode, the button's checked state, that only FFT mode shows the FFT strip
 * and only TDR mode the TDR strip, and whether the painted image holds the channel-0 trace colour.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class ModeTests
    {
        [Fact]
        public void EachModeButtonSwitchesTheViewAndDrawsIt()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The rising-edge trigger and Auto are set before the first capture, and the trace
                // colour is read from the pen the paint check looks for.
                Ui.ScopeEdgeTrigger(form, "TrigEdgeRising");
                Ui.Click(form, "btnAuto");
                Color trace = form.Setup.GetPen(0, 0, 9).Color;

                var modes = new[]
                {
                    new { Button = "btnTimingDSO", Mode = frmDSO.DispModes.DISP_DSO_TIMING, Trace = true },
                    new { Button = "btnTimingLA", Mode = frmDSO.DispModes.DISP_LA_TIMING, Trace = false },
                    new { Button = "btnTimingMSO", Mode = frmDSO.DispModes.DISP_MSO_TIMING, Trace = true },
                    new { Button = "btnFFT", Mode = frmDSO.DispModes.DISP_FFT, Trace = false },
                    new { Button = "btnTDR", Mode = frmDSO.DispModes.DISP_TDR, Trace = true },
                    new { Button = "btnTimingMSO", Mode = frmDSO.DispModes.DISP_MSO_TIMING, Trace = true },
                };
                foreach (var m in modes)
                {
                    Ui.Click(form, m.Button);
                    form.GoCap.PerformClick();
                    Ui.Tick(form);
                    form.GoCap.PerformClick();
                    Assert.Equal((byte)m.Mode, frmDSO.Disp.DisplayMode);
                    Assert.True(Ui.Get<ToolStripButton>(form, m.Button).Checked, m.Button);
                    Assert.Equal(m.Mode == frmDSO.DispModes.DISP_FFT, form.toolStripFFTSetup.Visible);
                    Assert.Equal(m.Mode == frmDSO.DispModes.DISP_TDR, Ui.Get<ToolStrip>(form, "toolStripTDR").Visible);
                    // A non-negative first entry from Rows counts as the trace being drawn, and it
                    // is expected only in the modes with Trace set.
                    Assert.True(m.Trace == Ui.Rows(Ui.Paint(form), trace)[0] >= 0, m.Button + " draws the scope trace: " + m.Trace);
                }
                form.Close();
            }
        }
    }
}
