/*
 * Exercises per-product settings. Setting a value and then null clears it. Deleting a setting key
 * succeeds once, after which the key is gone and a second delete returns false.
 */
using Brimeto.Utils;
using Xunit;

namespace Brimeto.Launcher.Tests
{
    public class RegistryHelperTests
    {
        [Fact]
        public void ProductSettings_AreSetReadAndRemoved()
        {
            var settings = new RegistryHelper("Elrovan");

            settings.SetProductSetting("Options/Color", "blue");
            Assert.Equal("blue", settings.GetProductSetting("Options/Color"));
            settings.SetProductSetting("Options/Color", null);
            Assert.Null(settings.GetProductSetting("Options/Color"));

            Assert.True(settings.DeleteProductSetting("Options"));
            Assert.Null(settings.GetSettingKey("Options"));
            Assert.False(settings.DeleteProductSetting("Options"));
        }
    }
}
