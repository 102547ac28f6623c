/*
 * Walks the main window's trigger sources and DSO trigger modes through their menu items. For each
 * step it checks which entry controls are visible and that what is typed or chosen lands in the
 * unit's state. Along the way it checks that SPI and I2C keep separate words in one shared text
 * box, and that a pulse width and a falling width mode survive a switch to LA and back. It then
 * checks that the trigger delay holds its time when the rate changes, and that the OR source stays
 * unchecked on this unit. The steps share one unit state, so each step starts from what the step
 * before it left.
 */
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class TriggerTests
    {
        [Fact]
        public void EachTriggerSourceShowsItsSettingsAndKeepsThemInTheUnitState()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var unit = form.HW.vars.DSOD[0];
                TextBox word = Ui.Get<TextBox>(form, "tbTrigWord"), serial1 = Ui.Get<TextBox>(form, "tbSerialWd1");
                ComboBox width = Ui.Get<ComboBox>(form, "cbPulseWidth");

                // The sources set TrigChan as follows: DSO 0, LA 2, I2C 3, SPI 4, OR 5.
                Ui.Click(form, "TrigSourceLA");
                Assert.Equal(2, unit.TrigChan);
                Assert.True(word.Visible && !serial1.Visible);
                // The LA word is copied to TrigLAWord as it is typed, with no separate apply step.
                word.Text = "1X0";
                Assert.Equal("1X0", unit.TrigLAWord);

                Ui.Click(form, "TrigSourceSPI");
                Assert.Equal(4, unit.TrigChan);
                Assert.True(serial1.Visible && form.cbSPIMode.Visible && !word.Visible);
                serial1.Text = "10101010";
                form.cbSPIMode.SelectedIndex = 2;
                Assert.Equal("10101010", unit.TrigSpiTrigWords[0]);
                Assert.Equal(2, unit.TrigSPIMode);

                Ui.Click(form, "TrigSourceI2C");
                Assert.Equal(3, unit.TrigChan);
                Assert.False(form.cbSPIMode.Visible);
                // I2C uses the same text box as SPI but keeps its own word list, so returning to
                // SPI shows the SPI word again.
                serial1.Text = "1111XXXX";
                Assert.Equal("1111XXXX", unit.TrigI2CTrigWords[0]);
                Ui.Click(form, "TrigSourceSPI");
                Assert.Equal("10101010", serial1.Text);

                form.TrigSourceDSO.PerformClick();
                Assert.Equal(0, unit.TrigChan);
                // Falling less-than-width sets mode 2 and slope 1; falling greater-or-equal sets
                // mode 1 with the same slope; rising sets mode 0 and slope 0 and hides the width
                // list.
                Ui.Click(form, "TrigEdgeFallingWLT");
                Assert.Equal(2, unit.TrigModeDSO);
                Assert.Equal(1, unit.TrigSlope[0]);
                Assert.True(width.Visible && width.Enabled);
                // Width index 7 stands for 10 samples, and index 0 for 3 samples, each multiplied
                // by sampleInterval.
                width.SelectedIndex = 7;
                Assert.Equal(10 * form.HW.vars.sampleInterval, unit.TrigWidth);
                // The first width (3 samples) is shown again when the source comes back to DSO.
                width.SelectedIndex = 0;
                Ui.Click(form, "TrigSourceLA");
                form.TrigSourceDSO.PerformClick();
                Assert.Equal(0, width.SelectedIndex);
                Assert.Equal(3 * form.HW.vars.sampleInterval, unit.TrigWidth);
                // A falling width trigger stays falling through LA and back, and through DSO again.
                Ui.Click(form, "TrigEdgeFallingWGE");
                width.SelectedIndex = 7;
                Ui.Click(form, "TrigSourceLA");
                form.TrigSourceDSO.PerformClick();
                form.TrigSourceDSO.PerformClick();
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "TrigEdgeFallingWGE").Checked);
                Assert.Equal(1, unit.TrigModeDSO);
                Assert.Equal(1, unit.TrigSlope[0]);
                Assert.Equal(7, width.SelectedIndex);
                Ui.Click(form, "TrigEdgeRising");
                Assert.Equal(0, unit.TrigModeDSO);
                Assert.Equal(0, unit.TrigSlope[0]);
                Assert.False(width.Visible);

                // A delay entry puts the trigger before the record: 1024 samples plus a division per entry after the first.
                Ui.Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 3;
                Assert.Equal(-2 * form.HW.vars.NumDataPointsPerDivision - 1024, form.HW.vars.TrigPosition);
                // The next slower rate keeps the delay's time: two divisions become one at twice the
                // sample interval.
                var rate = Ui.Get<KnobControl.KnobControl>(form, "knobRate");
                rate.Value = System.Array.IndexOf(frmDSO.Disp.TimeDivList, 100000);
                Ui.Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 3;
                // TrigPosition + 1024 is minus the number of samples before the record, so this
                // product is the delay as a time; comparing products rather than indexes checks
                // that the time is kept when the rate changes.
                int delay = (form.HW.vars.TrigPosition + 1024) * form.HW.vars.sampleInterval;
                rate.Value--;
                Assert.Equal(delay, (form.HW.vars.TrigPosition + 1024) * form.HW.vars.sampleInterval);
                Assert.Equal(2, Ui.Get<ComboBox>(form, "cbTrigDelay").SelectedIndex);
                Ui.Get<ComboBox>(form, "cbTrigDelay").SelectedIndex = 0;
                // Index 0 turns the delay off and puts the trigger at sample 500, inside the
                // record.
                Assert.Equal(500, form.HW.vars.TrigPosition);

                // The unit has no OR trigger (FpgaVer 0): the item stays unchecked.
                Ui.Click(form, "TrigSourceOR");
                // TrigChan becomes 5 even though the menu item stays unchecked.
                Assert.Equal(5, unit.TrigChan);
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "TrigSourceOR").Checked);
                form.TrigSourceDSO.PerformClick();
                form.Close();
            }
        }
    }
}
