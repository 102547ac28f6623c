/*
 * Checks that changes made in the setup dialog reach the main window, the unit state and the saved
 * settings. The first test queues its dialog actions, then opens the dialog from the Setup menu
 * item. A nested timer answers the colour dialog with magenta, and the actions cover channel
 * names, an inverted logic channel, measurements, print colours, the output connector and the
 * function generator. A second window built with a plain new frmDSO keeps the settings the first
 * window saved on close, and checks that showing the dialog again does not flip the samples a
 * second time. The last test flips a channel in a window that was never shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class SetupTests
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void SettingsChangedInTheSetupDialogReachTheMainWindow()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                int m = frmDSO.ActiveMSO;
                var u = form.HW.vars.DSOD[m];
                u.LogicData[0] = 0x00;
                // Any exception from the actions is stored and asserted after the dialog has
                // closed, because a throw inside the tick would skip the closing click and leave
                // the modal dialog open.
                Exception err = null;
                Dialogs.WhenOpen<frmSetup>(f =>
                {
                    try
                    {
                        // The DSO colour button's colour dialog is answered OK with magenta.
                        var colours = (ColorDialog)typeof(frmSetup).GetField("colorDlgDSO", Hidden).GetValue(f);
                        // A third open form, after the main window and the setup dialog, is taken
                        // to be the colour dialog that btnColorDSO opens.
                        Dialogs.When(() => Application.OpenForms.Count > 2, () =>
                        {
                            Form dlg = Application.OpenForms.Cast<Form>().Last();
                            colours.Color = Color.Magenta;
                            dlg.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        });
                        Dialogs.Click(f, "btnColorDSO");
                        // Index 2 gives a pen 3 pixels wide, as the width assert shows.
                        Dialogs.Find<ComboBox>(f, "cbLineThickness").SelectedIndex = 2;
                        Dialogs.Find<TextBox>(f, "tbLAName1").Text = "CS";
                        // Invert5 flips bit 0x10 of every logic sample, so sample 0 goes from 0x00
                        // to 0x10.
                        Dialogs.Find<CheckBox>(f, "Invert5").Checked = true;
                        // The frequency checkbox turns on Measurements[3], and the print
                        // black-and-white box sets PrintColorScheme to 1.
                        Dialogs.Find<CheckBox>(f, "chkFreq").Checked = true;
                        Dialogs.Find<CheckBox>(f, "cbPrnBW").Checked = true;
                        Dialogs.Find<TabControl>(f, "tabSetup").SelectedTab = Dialogs.Find<TabPage>(f, "tabMisc");
                        // Connector mode index 2 becomes TrigOutSrc 2.
                        Dialogs.Find<ComboBox>(f, "cgOutConnectorMode").SelectedIndex = 2;
                        Dialogs.Click(f, "btnFuncSine");
                    }
                    catch (Exception x) { err = x; }
                    // This click is outside the try block, so the dialog closes even when an
                    // action failed.
                    Dialogs.Click(f, "button1");
                });
                ((ToolStripItem)typeof(frmDSO).GetField("menuDropDownSetup", Hidden).GetValue(form)).PerformClick();

                Assert.Null(err);
                // GetPen takes the DSO entry of the colour list for unit m; its colour must match
                // the channel 1 button's back colour.
                Pen trace = form.Setup.GetPen(0, m, (byte)frmSetup.ColorListDef.DSO);
                Assert.Equal(Color.Magenta.ToArgb(), trace.Color.ToArgb());
                Assert.Equal(3, trace.Width);
                Assert.Equal(Color.Magenta.ToArgb(), ((Button)typeof(frmDSO).GetField("btnCH1", Hidden).GetValue(form)).BackColor.ToArgb());
                Assert.Equal("CS", form.Setup.NameLA[m][0]);
                Assert.Equal(0x10, u.LogicData[0]);
                Assert.True(frmDSO.Disp.Measurements[3]);
                Assert.Equal(1, frmDSO.Disp.PrintColorScheme);
                Assert.Equal(2, u.TrigOutSrc);
                Assert.True(((Button)typeof(frmDSO).GetField("btnPG_GO_STOP", Hidden).GetValue(form)).Visible);
                form.Close();
            }

            // The next start reads the inverted channel from the settings; showing the dialog
            // again leaves the samples and the trigger word as they are.
            using (var form = new frmDSO())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                u.LogicData[0] = 0x10;
                u.TrigLAWord = "XXXX1XXX";
                Dialogs.WhenOpen<frmSetup>(f => Dialogs.Click(f, "button1"));
                Ui.Click(form, "menuDropDownSetup");
                Assert.Equal(0x10, u.LogicData[0]);
                Assert.Equal("XXXX1XXX", u.TrigLAWord);
                form.Close();
            }
        }

        [Fact]
        public void InvertingAChannelAtFirstStartFlipsItsSamples()
        {
            // At first start no settings file has set the LA trigger word; the invert handler reads
            // it by channel number.
            using (var form = Program.NewMainWindow())
            {
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                u.LogicData[5] = 0x81;

                // Setting Checked runs the invert handler even though the form was never shown:
                // 0x81 becomes 0x01, so Invert8 flips bit 0x80 and leaves bit 0 alone.
                Dialogs.Find<CheckBox>(form.Setup, "Invert8").Checked = true;

                Assert.Equal(0x01, u.LogicData[5]);
                // Never shown, so not closed either: closing saves the settings to the folder
                // that showing (frmDSO_Load) finds.
            }
        }
    }
}
