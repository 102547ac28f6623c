/*
 * Opens the main window, gives the active unit AC coupling and known PGStart, PGEnd and PGData
 * values, then clicks the probe calibration button and drives the dialog through Dialogs
 * callbacks. While the dialog is open, they record its title, coupling and capture count, wait for
 * more than two further captures, then click OK. The assertions then check that calibration used
 * DC coupling, kept capturing, and put every earlier setting back.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class CalibrateTests
    {
        [Fact]
        public void ProbeCalibrationKeepsCapturingAndRestoresSettings()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                u.ACDCMode[0] = 0;      // AC
                u.PGStart = 5;
                u.PGEnd = 100;
                u.PGData[3] = 0x55;
                string Title = "";
                byte CouplingOpen = 0;
                int CapturesOpen = u.TriggerCnt, CapturesLater = 0;
                // The callbacks are registered before the click, because the assertions after
                // PerformClick expect the dialog to have been handled already.
                Dialogs.WhenOpen<frmCalibrate>(f =>
                {
                    Title = f.Text;
                    CouplingOpen = u.ACDCMode[0];
                    CapturesOpen = u.TriggerCnt;
                    Dialogs.When(() => u.TriggerCnt > CapturesOpen + 2, () =>
                    {
                        CapturesLater = u.TriggerCnt;
                        Dialogs.Click(f, "btnOK");
                    });
                });
                ((ToolStripItem)typeof(frmDSO).GetField("btnCalibrateProbe", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(form)).PerformClick();

                Assert.Equal("Calibrate Scope Ch", Title);
                Assert.Equal(0x80, CouplingOpen);           // DC while calibrating
                Assert.True(CapturesLater > CapturesOpen + 2);
                Assert.Equal(0, u.ACDCMode[0]);
                Assert.Equal(5, u.PGStart);
                Assert.Equal(100, u.PGEnd);
                Assert.Equal(0x55, u.PGData[3]);
                form.Close();
            }
        }
    }
}
