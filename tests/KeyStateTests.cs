using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace MSO1800.Tests
{
    public class KeyStateTests
    {
        [Fact]
        public void KeyHeldOnTheDisplayIsReportedDown()
        {
            using (var form = Program.NewMainWindow())
            {
                Assert.False(form.GetKeyStateTds(Keys.A));

                // xdotool holds A for two seconds on the test's display, then lets it go.
                var xdotool = Process.Start(new ProcessStartInfo("xdotool", "keydown a sleep 2 keyup a") { UseShellExecute = false });
                var watch = Stopwatch.StartNew();
                bool held = false;
                while (!held && watch.ElapsedMilliseconds < 1500)
                    held = form.GetKeyStateTds(Keys.A);
                Assert.True(held);
                Assert.False(form.GetKeyStateTds(Keys.B));

                xdotool.WaitForExit();
                Assert.False(form.GetKeyStateTds(Keys.A));
            }
        }
    }
}
