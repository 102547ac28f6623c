/*
 * Checks cursors, scroll bars and zoom with real input: xdotool sends mouse and key events to the
 * display the tests run on, and Pump runs the window's message loop so they arrive before the
 * assertions read the static frmDSO.Disp state and the bars. ShowMsoFit starts each cursor test
 * from the MSO view zoomed to fit, because these display settings are static and carry over
 * between tests. SampleAt turns a window x into the sample index cursor A is expected to take.
 */
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class CursorTests
    {
        static T Field<T>(frmDSO form, string name)
        {
            // Only non-public instance fields are searched; a public field's name gives null and
            // GetValue then throws.
            return (T)typeof(frmDSO).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the window's messages for a while, so input from the display reaches it.</summary>
        static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            // DoEvents with short sleeps keeps the window handling input for the whole period
            // instead of blocking the thread.
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static void Xdotool(string args)
        {
            // WaitForExit ensures xdotool has sent its events before the caller pumps messages.
            Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>The mouse goes to (x, y) of the control on the test's display, then args run there.</summary>
        static void Mouse(Control control, int x, int y, string args)
        {
            // xdotool works in screen coordinates, so the client point is converted first; args
            // run after the move in the same xdotool call, followed by 400 ms of pumping.
            Point p = control.PointToScreen(new Point(x, y));
            Xdotool("mousemove " + p.X + " " + p.Y + " " + args);
            Pump(400);
        }

        /// <summary>Clicks the lower (or right-hand) arrow of a scroll bar.</summary>
        static void StepDown(ScrollBar bar)
        {
            // Four pixels from the end, centred across the bar, lands on the arrow button; button
            // 1 is the left button.
            if (bar is VScrollBar) Mouse(bar, bar.Width / 2, bar.Height - 4, "click 1");
            else Mouse(bar, bar.Width - 4, bar.Height / 2, "click 1");
        }

        /// <summary>
        /// The MSO display with the whole record on screen, as the program starts: the display
        /// settings are static and earlier tests change them.
        /// </summary>
        static void ShowMsoFit(frmDSO form)
        {
            form.Show();
            Field<ToolStripButton>(form, "btnTimingMSO").PerformClick();
            Field<ToolStripMenuItem>(form, "ZoomFit").PerformClick();
            Pump(300);
        }

        static int SampleAt(int x)
        {
            // Pixels from the area's left edge divided by HorzZoomFactor give samples after
            // ScrollPos, truncated; e.g. ScrollPos 0, zoom 0.5 and x 200 pixels right of
            // DataDSOArea.X give sample 400.
            return frmDSO.Disp.ScrollPos + (int)((x - frmDSO.Disp.DataDSOArea.X) / frmDSO.Disp.HorzZoomFactor);
        }

        [Fact]
        public void CursorAFollowsAClickWithAHeldAndADrag()
        {
            using (var form = Program.NewMainWindow())
            {
                ShowMsoFit(form);
                Rectangle area = frmDSO.Disp.DataDSOArea;
                int y = area.Top + area.Height / 4;

                int x = area.X + area.Width * 3 / 4;
                // The a key is held down across the click by separate keydown and keyup calls.
                Xdotool("keydown a");
                Mouse(form, x, y, "click 1");
                Xdotool("keyup a");
                Assert.Equal(SampleAt(x), frmDSO.Disp.CurAPos);
                Assert.Equal(frmDSO.Disp.CurAPos, form.sbTimeCurA.Value);

                int to = area.X + area.Width / 2;
                // The drag starts on cursor A's new place; -- makes xdotool read the negative
                // offset as a number rather than an option.
                Mouse(form, x, y, "mousedown 1 mousemove_relative -- " + (to - x) + " 0 mouseup 1");
                Assert.Equal(SampleAt(to), frmDSO.Disp.CurAPos);
                Assert.Equal(frmDSO.Disp.CurAPos, form.sbTimeCurA.Value);
                form.Close();
            }
        }

        [Fact]
        public void TimeCursorsPlacedPastTheRecordStayOnTheirBars()
        {
            using (var form = Program.NewMainWindow())
            {
                ShowMsoFit(form);
                Rectangle area = frmDSO.Disp.DataDSOArea;

                // The readouts left of the traces are part of the data area.
                Xdotool("keydown a");
                Mouse(form, area.X - 20, area.Top + area.Height / 4, "click 1");
                Xdotool("keyup a");
                // A point left of the first sample maps to sample 0, not to a negative one.
                Assert.Equal(0, frmDSO.Disp.CurAPos);
                Assert.Equal(0, form.sbTimeCurA.Value);

                // The record scrolled to its end: Window is then past the last sample.
                Field<ToolStripMenuItem>(form, "Zoom1to2").PerformClick();
                var record = Field<HScrollBar>(form, "hScrollBar1");
                // Starting 22 pixels in, past the left arrow, and dragging further than the bar's
                // width pushes the thumb to the end, where a WinForms scroll bar's value is
                // Maximum - LargeChange + 1.
                Mouse(record, 22, record.Height / 2, "mousedown 1 mousemove_relative " + (record.Width + 50) + " 0 mouseup 1");
                Assert.Equal(record.Maximum - record.LargeChange + 1, frmDSO.Disp.ScrollPos);
                var menu = Field<ContextMenuStrip>(form, "contextMenuStripCurATime");
                // Button 3 is the right button, opening the bar's context menu; its Window item is
                // then clicked at the centre of its bounds.
                Mouse(form.sbTimeCurA, form.sbTimeCurA.Width / 2, form.sbTimeCurA.Height / 2, "click 3");
                Rectangle window = menu.Items["windowToolStripMenuItem"].Bounds;
                Mouse(menu, window.X + window.Width / 2, window.Y + window.Height / 2, "click 1");
                // Window from the record's end would lie past the last sample; cursor and bar both
                // stop at 1000.
                Assert.Equal(1000, frmDSO.Disp.CurAPos);
                Assert.Equal(1000, form.sbTimeCurA.Value);
                form.Close();
            }
        }

        [Fact]
        public void ScrollBarArrowsMoveVoltageCursorsAndLATracesOneStep()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // TotalMSO is set before the LA timing view is chosen, so that view lays out four
                // units.
                form.HW.vars.TotalMSO = 4;
                Field<ToolStripButton>(form, "btnTimingLA").PerformClick();
                Pump(300);

                var barB = Field<VScrollBar>(form, "sbVoltCurB");
                double a = frmDSO.Disp.CurAVoltsPosDbl, b = frmDSO.Disp.CurBVoltsPosDbl;
                StepDown(form.sbVoltCurA);
                StepDown(barB);
                // One arrow click raises each bar's value by SmallChange, and each voltage cursor
                // follows by the same amount.
                Assert.Equal(a + form.sbVoltCurA.SmallChange, frmDSO.Disp.CurAVoltsPosDbl);
                Assert.Equal(b + barB.SmallChange, frmDSO.Disp.CurBVoltsPosDbl);

                // Four units' traces make the LA bar taller than the window, so its track is clicked:
                // a page is one unit too.
                var la = form.vScrollBarLA;
                Mouse(la, la.Width / 2, la.Height / 2, "click 1");
                Mouse(la, la.Width / 2, la.Height / 2, "click 1");
                // Two page clicks of one unit each bring the position to 2.
                Assert.Equal(2, frmDSO.Disp.VertScrollPosLA);
                form.Close();
            }
        }

        [Fact]
        public void ZoomStepsSetTheScaleAndTheRecordScrolls()
        {
            using (var form = Program.NewMainWindow())
            {
                ShowMsoFit(form);
                foreach (var zoom in new[] { new { Item = "Zoom1to1", Factor = 1.0 }, new { Item = "Zoom1to2", Factor = 2.0 }, new { Item = "Zoom1to5", Factor = 5.0 }, new { Item = "Zoom1to10", Factor = 10.0 } })
                {
                    Field<ToolStripMenuItem>(form, zoom.Item).PerformClick();
                    // Each item sets HorzZoomFactor to exactly its ratio; the last, 10, leaves the
                    // record wider than the window, so its scroll bar shows.
                    Assert.Equal(zoom.Factor, frmDSO.Disp.HorzZoomFactor);
                }

                var record = Field<HScrollBar>(form, "hScrollBar1");
                Assert.True(record.Visible);
                int before = frmDSO.Disp.ScrollPos;
                StepDown(record);
                // One arrow click moves ScrollPos by exactly SmallChange from where it was.
                Assert.Equal(before + record.SmallChange, frmDSO.Disp.ScrollPos);

                Field<ToolStripMenuItem>(form, "ZoomFit").PerformClick();
                Assert.Equal(0, frmDSO.Disp.ScrollPos);
                Assert.False(record.Visible);
                // Fit makes the zoom one division's width over the samples per division, e.g. 50
                // pixels over 100 samples is 0.5, so the whole record is on screen and the bar
                // hides.
                Assert.Equal((double)frmDSO.Disp.DivWidth / form.HW.vars.NumDataPointsPerDivision, frmDSO.Disp.HorzZoomFactor);
                form.Close();
            }
        }
    }
}
