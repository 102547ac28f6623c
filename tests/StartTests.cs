using System;
using Xunit;

namespace MSO1800.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsInDemoModeWithoutAUnit()
        {
            using (var form = Program.NewMainWindow())
            {
                form.Show();
                // With no unit attached, the first unit's status is the demo mode value.
                Assert.Equal(form.HW.vars.HARDWARE_DEMO_MODE, form.HW.vars.DSOD[0].HardwareStatus);
                form.Close();
            }
        }
    }
}
