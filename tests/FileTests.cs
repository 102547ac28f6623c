/*
 * Tests the main window's file features through its private members: saving and reopening .msd and
 * .mss files, dropping a file, printing a page onto a bitmap, capturing the screen, closing while
 * a capture runs, a serial port error, and logging captures to files. Field and Call use
 * reflection to reach frmDSO's fields and handlers, and they run the handlers a user's click would
 * run. AnswerMessage polls for mono's message box and answers it, so code that opens a modal box
 * can run to its end inside a test. frmDSO.Disp is static and outlives each window, so a test that
 * changes its printing or logging flags sets them back before it ends. DataLogTests shares one
 * UnitStandIn among its tests, and its captures come from that instead of demo data.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Holds every file these tests save, and CloseStopsCaptureAndTheNextStartLoadsTheSettings
        /// also uses it as the data log folder.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "mso-file-tests");

        /// <summary>
        /// Finds public and non-public instance fields. GetField returns null for a name that is
        /// not there, so a misspelt name fails the test with a NullReferenceException.
        /// </summary>
        internal static T Field<T>(frmDSO form, string name)
        {
            return (T)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Finds only non-public instance methods, so a public handler's name would not be found.
        /// An exception thrown inside the handler comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        internal static void Call(frmDSO form, string name, params object[] args)
        {
            typeof(frmDSO).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        internal static string NewFile(string name)
        {
            // Removes any file left by an earlier run, so a test cannot pass on a file it did not
            // write. File.Delete does nothing when the file is missing.
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, name);
            File.Delete(file);
            return file;
        }

        // As btnSaveFile_Click saves a file whose name ends in .msd, .mss or .csv.
        static void Save(frmDSO form, string file)
        {
            // The second argument is the extension with its dot, for example ".msd".
            Call(form, "FileSaveBody", file, Path.GetExtension(file), false);
        }

        // Answers the next message box (mono's MessageBoxForm) and keeps its text; reading the
        // text stops the wait.
        internal static Func<string> AnswerMessage(string button)
        {
            // Stays null until a box is found, so a null result means no message box was shown
            // while the timer ran.
            string text = null;
            // A WinForms timer ticks on the UI thread's message loop, so it still ticks while a
            // modal message box runs its own loop.
            var t = new Timer { Interval = 20 };
            t.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                // No box yet, so the timer keeps polling every 20 ms.
                if (box == null) return;
                // The timer stops before the click, so a later box is not answered by this call.
                t.Stop();
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // If no button has the given text, the box stays open.
                box.Controls.OfType<Button>().FirstOrDefault(c => c.Text == button)?.PerformClick();
            };
            t.Start();
            // Stopping the timer here means a box that appears after the result is read gets no
            // answer.
            return () => { t.Stop(); return text; };
        }

        [Fact]
        public void SavedFileOpensBackToTheSameState()
        {
            string file = NewFile("roundtrip.msd");
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // This is the active unit's data, the same object the form reads and writes, so
                // changes made here are the ones that get saved.
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                Field<ToolStripItem>(form, "btnTimingDSO").PerformClick();
                Field<KnobControl.KnobControl>(form, "knobVDiv").Value = 5;
                Field<KnobControl.KnobControl>(form, "knobOffset").Value = 20;
                Field<ToolStripItem>(form, "TrigEdgeFalling").PerformClick();
                Field<KnobControl.KnobControl>(form, "knobTriggerLevel").Value = 22;
                ComboBox delay = Field<ComboBox>(form, "cbTrigDelay");
                delay.SelectedIndex = 1;
                // Builds a sine wave of amplitude 100 around the offset. Logic sample i is i cast
                // to a byte, so sample 200 holds 200.
                for (int i = 0; i < 1000; i++)
                {
                    u.AnalogVoltageData[0][i] = u.OffsetDbl[0] + 100 * Math.Sin(i / 10.0);
                    u.LogicData[i] = (byte)i;
                }
                // Keeps the values from before the save. The checks after opening compare against
                // them.
                double vDiv = u.vDiv[0], offset = u.OffsetDbl[0], level = u.TrigLevel[0], sample = u.AnalogVoltageData[0][123];
                // A nonzero level makes sure that a level reset to zero cannot pass the check
                // after opening.
                Assert.NotEqual(0, level);
                Save(form, file);

                Field<ToolStripItem>(form, "newToolStripButton").PerformClick();
                // The sample is cleared here, so the matching value checked later can only have
                // come from the file.
                Assert.Equal(0, u.AnalogVoltageData[0][123]);
                // Changes the mode, volts per division and trigger slope away from the saved ones,
                // so each check after opening shows the file set it back.
                Field<ToolStripItem>(form, "btnTimingLA").PerformClick();
                Field<KnobControl.KnobControl>(form, "knobVDiv").Value = 8;
                Field<ToolStripItem>(form, "TrigEdgeRising").PerformClick();

                // As btnFileOpen_Click opens the chosen file; a blank line that ends a section is
                // passed over.
                File.WriteAllText(file, File.ReadAllText(file).Replace("[Hardware]", "\r\n[Hardware]"));
                var message = AnswerMessage("OK");
                form.FileOpenBody(file);
                // No message box appeared while the file was opened.
                Assert.Null(message());
                Assert.Equal((byte)frmDSO.DispModes.DISP_DSO_TIMING, frmDSO.Disp.DisplayMode);
                Assert.Equal(vDiv, u.vDiv[0]);
                Assert.Equal(offset, u.OffsetDbl[0]);
                Assert.Equal(1, u.TrigSlope[0]);
                Assert.Equal(level, u.TrigLevel[0]);
                // The sample is compared to nine decimal places, not exactly.
                Assert.Equal(sample, u.AnalogVoltageData[0][123], 9);
                Assert.Equal(200, u.LogicData[200]);
                Assert.True(u.DataValid);
                Assert.Equal(1, delay.SelectedIndex);
                Assert.Equal(-1024, form.HW.vars.TrigPosition);
                Assert.EndsWith("File opened: roundtrip.msd", form.Text);
                form.Close();
            }
        }

        [Fact]
        public void DroppedSettingsFileSetsTheSettingsAndKeepsTheSamples()
        {
            string file = NewFile("dropped.mss");
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                Field<KnobControl.KnobControl>(form, "knobVDiv").Value = 5;
                double vDiv = u.vDiv[0];
                Save(form, file);
                // A settings file saves no samples.
                Assert.DoesNotContain("[Data]", File.ReadAllText(file));

                Field<KnobControl.KnobControl>(form, "knobVDiv").Value = 8;
                // Marks one sample, so the test can show that the dropped settings file leaves the
                // samples alone.
                u.LogicData[10] = 77;
                // The event starts with an effect of None, so the check below shows that DragOver
                // set it to All.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Call(form, "frmDSO_DragOver", form, drop);
                Call(form, "frmDSO_DragDrop", form, drop);
                Assert.Equal(DragDropEffects.All, drop.Effect);
                Assert.Equal(vDiv, u.vDiv[0]);
                Assert.Equal(77, u.LogicData[10]);
                form.Close();
            }
        }

        [Fact]
        public void SetupChoicesComeBackFromTheFile()
        {
            string file = NewFile("setup.msd");
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The trigger cursor and vertical grid colours, the fall time measurement and the
                // scroll position of a zoomed record.
                form.Setup.SetColor(0, (byte)frmSetup.ColorListDef.Trig, Color.Magenta);
                form.Setup.SetColor(0, (byte)frmSetup.ColorListDef.vGrid, Color.Cyan);
                frmDSO.Disp.Measurements[11] = true;
                Field<ToolStripItem>(form, "Zoom1to10").PerformClick();
                // Sets the scroll bar and ScrollPos together on the zoomed record. The ZoomFit
                // click below moves them away before the file is opened.
                Field<HScrollBar>(form, "hScrollBar1").Value = frmDSO.Disp.ScrollPos = 300;
                Save(form, file);

                form.Setup.SetColor(0, (byte)frmSetup.ColorListDef.Trig, Color.Red);
                form.Setup.SetColor(0, (byte)frmSetup.ColorListDef.vGrid, Color.Gray);
                frmDSO.Disp.Measurements[11] = false;
                Field<ToolStripItem>(form, "ZoomFit").PerformClick();

                form.FileOpenBody(file);
                Assert.Equal(Color.Magenta.ToArgb(), form.Setup.GetColor(0, 0, (byte)frmSetup.ColorListDef.Trig).ToArgb());
                Assert.Equal(Color.Cyan.ToArgb(), form.Setup.GetColor(0, 0, (byte)frmSetup.ColorListDef.vGrid).ToArgb());
                Assert.True(frmDSO.Disp.Measurements[11]);
                Assert.Equal(300, frmDSO.Disp.ScrollPos);
                form.Close();
            }
        }

        [Fact]
        public void PrintedPageHasTheSettingsAndTheTrace()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                // Draws a sine wave two divisions high around the offset, so the page has a trace
                // to print.
                for (int i = 0; i < 1000; i++)
                    u.AnalogVoltageData[0][i] = u.OffsetDbl[0] + 2 * u.vDiv[0] * Math.Sin(i / 20.0);
                // As printToolStripButton_Click sets up one page before Doc.Print(); under Xvfb
                // there is no printer, so the page is drawn on a bitmap.
                frmDSO.Disp.ScreenDisplay = false;
                frmDSO.Disp.PrintPageCount = 0;
                frmDSO.Disp.PrintNumPages = 1;
                frmDSO.Disp.PrintPointsPerPage = 1000;
                using (var page = new Bitmap(850, 1100))
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // Draws a 750 by 1000 margin area on an 850 by 1100 page, as the print handler
                    // would be given for the whole sheet.
                    var e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
                    Call(form, "Doc_PrintPage", null, e);
                    // One page was set up, so the handler must not ask for another.
                    Assert.False(e.HasMorePages);
                    int inked = 0;
                    // Checks every second pixel each way, which is a quarter of the page. At least
                    // 501 of those pixels must be inked.
                    for (int x = 0; x < page.Width; x += 2)
                        for (int y = 0; y < page.Height; y += 2)
                            if (page.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) inked++;
                    Assert.True(inked > 500);
                }
                // Disp is shared with later tests, so screen drawing is turned back on.
                frmDSO.Disp.ScreenDisplay = true;
                form.Close();
            }
        }

        [Fact]
        public void ScreenCaptureSavesTheTraceArea()
        {
            string file = NewFile("capture.png");
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The capture reads the screen: the window goes back to its first size and
                // place, so that the trace area is on screen whatever earlier windows left.
                form.Bounds = new Rectangle(22, 22, 1193, 825);
                // Lets the move and resize take effect before the capture reads the screen.
                Application.DoEvents();
                Dialogs.When(() => Application.OpenForms.OfType<Form>().Any(f => f.Visible && f.Text == "Save screen image"), () =>
                {
                    Form f = Application.OpenForms.OfType<Form>().FirstOrDefault(d => d.Text == "Save screen image");
                    if (f == null) return;
                    // Keeps only plain ComboBoxes and leaves out any subclass of ComboBox. The
                    // type box is the one that lists the PNG item, and the other box takes the
                    // file name.
                    var boxes = f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                    ComboBox type = boxes.First(c => c.Items.Contains("PNG File(*.PNG)"));
                    type.SelectedIndex = 1;     // PNG
                    boxes.First(c => c != type).Text = file;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                Field<ToolStripItem>(form, "btnScreenCapture").PerformClick();

                // Choosing item 1 in the dialog gives file type 2.
                Assert.Equal(2, frmDSO.Disp.ScreenShotFileType);
                using (var shot = Image.FromFile(file))
                    Assert.Equal(new Size(frmDSO.Disp.DataArea.Width, frmDSO.Disp.DataArea.Height), shot.Size);
                form.Close();
            }
        }

        [Fact]
        public void CloseStopsCaptureAndTheNextStartLoadsTheSettings()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                Field<ToolStripItem>(form, "btnTimingDSO").PerformClick();
                Field<KnobControl.KnobControl>(form, "knobVDiv").Value = 5;
                Field<ToolStripItem>(form, "TrigEdgeFalling").PerformClick();
                // Data logging goes into Dir under the name RUN, so the settings saved on close
                // have values the next start can be checked against.
                frmDSO.Disp.DataLog = true;
                frmDSO.Disp.DataLogFolderName = Dir;
                frmDSO.Disp.DataLogFileName = "RUN";
                form.GoCap.PerformClick();
                Assert.Equal(1, form.HW.vars.GoStat);
                form.Close();
                // Closing the window stops the capture and the shared timer.
                Assert.Equal(0, form.HW.vars.GoStat);
                Assert.False(frmDSO.timer1.Enabled);
            }
            // Clears the logging values in Disp, so the second window can only get them back from
            // the settings the close saved.
            frmDSO.Disp.DataLog = false;
            frmDSO.Disp.DataLogFolderName = frmDSO.Disp.DataLogFileName = "";

            // The next start, without clearing what the close saved, with NOLOGWARN: data logging
            // is not to be confirmed again.
            using (var form = new frmDSO())
            {
                // NoLogWarn is set before Show, and the checks after Show find the settings
                // already loaded.
                frmDSO.Disp.NoLogWarn = true;
                form.Show();
                var u = form.HW.vars.DSOD[frmDSO.ActiveMSO];
                Assert.True(frmDSO.Disp.DataLog);
                Assert.Equal(Dir, frmDSO.Disp.DataLogFolderName);
                Assert.Equal("RUN", frmDSO.Disp.DataLogFileName);
                Assert.Equal((byte)frmDSO.DispModes.DISP_DSO_TIMING, frmDSO.Disp.DisplayMode);
                // Knob value 5 chooses entry 5 of the volts per division list.
                Assert.Equal(u.VDivList[0][5], u.vDiv[0]);
                Assert.Equal(1, u.TrigSlope[0]);
                Assert.EndsWith("File opened: MSO19B_Settings.msd", form.Text);
                frmDSO.Disp.DataLog = frmDSO.Disp.NoLogWarn = false;
                form.Close();
            }
        }

        [Fact]
        public void PortErrorShowsAWarning()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // The handler frmDSO's constructor hooks to each serial port's ErrorReceived.
                var message = AnswerMessage("OK");
                // Passes the first unit's port as the sender and null event arguments. The handler
                // still shows its warning.
                Call(form, "serialPort1_ErrorReceived", form.HW.vars.serialPort1[0], null);
                Assert.Equal("Serial port error", message());
                form.Close();
            }
        }
    }

    /// <summary>
    /// xUnit makes one UnitStandIn for this class's tests, and this test expects the unit to be
    /// found with it.
    /// </summary>
    public class DataLogTests : IClassFixture<UnitStandIn>
    {
        [Fact]
        public void CapturesAreLoggedAndTheLogButtonsStepThroughThem()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mso-data-log");
            // Starts from an empty folder, so the count of files covers only this run's captures.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                Assert.Equal(form.HW.vars.HARDWARE_FOUND, form.HW.vars.DSOD[0].HardwareStatus);
                frmDSO.Disp.DataLog = true;
                frmDSO.Disp.DataLogFolderName = dir;
                frmDSO.Disp.DataLogFileName = "DL";
                form.GoCap.PerformClick();
                try
                {
                    var sw = Stopwatch.StartNew();
                    // Runs the message loop until three logged files exist, or until 20 seconds
                    // have passed.
                    while (Directory.GetFiles(dir).Length < 3 && sw.ElapsedMilliseconds < 20000)
                        Application.DoEvents();
                }
                finally
                {
                    // The finally block stops the capture and logging even if the wait throws.
                    form.GoCap.PerformClick();
                    frmDSO.Disp.DataLog = false;
                }
                // Sorted by name, the order in which the test expects the plus and minus buttons
                // to step through the files.
                string[] files = Directory.GetFiles(dir).OrderBy(f => f).ToArray();
                Assert.True(files.Length >= 3);
                Assert.Contains("DataLogMode=True", File.ReadAllLines(files[0]));

                // Opening a logged file makes the plus and minus buttons available. Opening the
                // middle file leaves one file on each side.
                form.FileOpenBody(files[1]);
                var plus = FileTests.Field<ToolStripItem>(form, "btnDataLogPlus");
                var minus = FileTests.Field<ToolStripItem>(form, "btnDataLogMinus");
                Assert.True(plus.Available && minus.Available);
                // Plus moves to the next file, and two presses of minus then reach the first file.
                plus.PerformClick();
                Assert.Equal(files[2], frmDSO.Disp.DataLogFileLastOpened);
                minus.PerformClick();
                minus.PerformClick();
                Assert.Equal(files[0], frmDSO.Disp.DataLogFileLastOpened);
                Assert.EndsWith("File opened: " + Path.GetFileName(files[0]), form.Text);
                var message = FileTests.AnswerMessage("OK");
                // Pressing minus on the first file shows a message and opens nothing.
                minus.PerformClick();
                Assert.Equal("First file reached.", message());
                form.Close();
            }
        }
    }
}
