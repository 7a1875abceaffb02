/*
 * Tests Office template handling against Excel option keys in the registry. Each test points the
 * 16.0 PersonalTemplates value at a fresh folder. It then checks the reported folder list, and
 * that installing a template from a file URI copies it there and turns on network trusted
 * locations.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Brimeto.AuthAPI;
using Brimeto.Utils;
using Xunit;

namespace Brimeto.Launcher.Tests
{
    public class OfficeUpdaterTests
    {
        static string TemplateFolder()
        {
            string dir = TestFolders.New();
            RegistryHelper.GetRegistryKey("Software/Microsoft/Office/16.0/Excel/Options", true).SetValue("PersonalTemplates", dir);
            // The Common options key gets a different folder, and the expected list holds only the
            // 16.0 one, so that folder must not be reported.
            RegistryHelper.GetRegistryKey("Software/Microsoft/Office/Common/Excel/Options", true).SetValue("PersonalTemplates", TestFolders.New());
            return dir;
        }

        [Fact]
        public void GetOfficeTemplateLocations_GivesEachVersionsFolder()
        {
            string dir = TemplateFolder();

            Assert.Equal(new[] { dir }, OfficeUpdater.GetOfficeTemplateLocations());
            Assert.False(AbstractAppLauncher.GetAppLauncher("AttMan").Start());
        }

        [Fact]
        public async Task InstallRemoteOfficeTemplate_PutsTheTemplateIntoTheFolder()
        {
            string dir = TemplateFolder();
            string template = Path.Combine(TestFolders.New(), "attman.xltx");
            File.WriteAllText(template, "template");

            await OfficeUpdater.InstallRemoteOfficeTemplate(new Uri(template).AbsoluteUri);

            Assert.Equal("template", File.ReadAllText(Path.Combine(dir, "attman.xltx")));
            // The flag must be stored as the integer 1, not as a string.
            Assert.Equal(1, RegistryHelper.GetRegistryKey("Software/Microsoft/Office/16.0/Excel/Security/Trusted Locations").GetValue("AllowNetworkLocations"));
        }
    }
}
