/*
 * Checks that registering a ZwCAD command writes an Applications entry only for versions the
 * bundle holds a folder for. It then checks that the XYT launcher picks that version and reads its
 * install location.
 */
using System.IO;
using Brimeto.AuthAPI;
using Brimeto.Utils;
using Microsoft.Win32;
using Xunit;

namespace Brimeto.Launcher.Tests
{
    public class ZwCADUpdaterTests
    {
        [Fact]
        public void RegisterZwCADCommand_RegistersTheVersionsTheBundleHolds()
        {
            RegistryHelper.GetRegistryKey("Software/ZWSOFT/ZWCAD/2023/en-US", true);
            RegistryHelper.GetRegistryKey("Software/ZWSOFT/ZWCAD/2024/en-US", true);
            string bundle = TestFolders.New();
            // Only a zwcad2024 folder exists, so 2024 is registered, and 2023 gets no Applications
            // key although it is in the registry.
            string dll = Path.Combine(bundle, "Contents", "Windows", "zwcad2024", "XYT.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dll));
            File.WriteAllText(dll, "");

            ZwCADUpdater.RegisterZwCADCommand(bundle, "XYT", "XYT.dll", "XY Tools");

            var app = RegistryHelper.GetRegistryKey("Software/ZWSOFT/ZWCAD/2024/en-US/Applications/XYT");
            Assert.Equal(2, app.GetValue("LOADCTRLS"));
            Assert.Equal(1, app.GetValue("MANAGED"));
            Assert.Equal(dll, app.GetValue("LOADER"));
            Assert.Equal("XY Tools", app.GetValue("DESCRIPTION"));
            Assert.Null(RegistryHelper.GetRegistryKey("Software/ZWSOFT/ZWCAD/2023/en-US/Applications"));

            var launcher = (AbstractCADAppLauncher)AbstractAppLauncher.GetAppLauncher("XYT");
            string ver = launcher.GetCompatibleZwCAD();
            Assert.Equal("2024/en-US", ver, ignoreCase: true);
            // The location goes under the local machine hive in different letter case, which the
            // registry ignores in key names.
            RegistryHelper.GetRegistryKey("Software/ZwSoft/ZwCAD/2024/en-US", true, RegistryHive.LocalMachine).SetValue("Location", bundle);
            Assert.Equal(bundle, launcher.GetZwCADPath(ver));
        }
    }
}
