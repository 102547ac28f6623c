/*
 * Checks that the key handler, invoked through reflection with a 'v' or 'V' KeyPressEventArgs,
 * moves the V/div knob one step. The active unit's channel-0 vDiv must equal VDivList at the
 * knob's new position.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class KnobTests
    {
        [Fact]
        public void VKeyTurnsTheVDivKnobAndSetsTheVDivTheCaptureUses()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var knob = (KnobControl.KnobControl)typeof(frmDSO).GetField("knobVDiv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var keyPress = typeof(frmDSO).GetMethod("frmDSO_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                var unit = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                int before = knob.Value;

                // 'v' is one step down, 'V' one step up (used when already at the bottom).
                keyPress.Invoke(form, new object[] { form, new KeyPressEventArgs(before > 0 ? 'v' : 'V') });

                // At position 0 the test uses 'V' instead, so the knob is expected to go from 0 to
                // 1.
                Assert.Equal(before > 0 ? before - 1 : 1, knob.Value);
                Assert.Equal(unit.VDivList[0][knob.Value], unit.vDiv[0]);
                form.Close();
            }
        }
    }
}
