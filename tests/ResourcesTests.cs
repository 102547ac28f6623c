using Xunit;

namespace MSO1800.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void SpiWindowAndSetupDialogLoadTheirResources()
        {
            using (var spi = new SPI())
                Assert.NotNull(spi.Icon);
            using (var setup = new frmSetup())
                Assert.NotNull(setup.Icon);
        }
    }
}
