/*
 * Tests AutoCAD and Revit discovery and the Revit launcher by planting fake installations under
 * Autodesk keys in the local machine hive. The Revit start is checked through a record file whose
 * path goes in an environment variable. The test polls that file until a whole line appears.
 */
using System;
using System.IO;
using System.Threading;
using Brimeto.Utils;
using Microsoft.Win32;
using OwnACCL;
using Xunit;

namespace Brimeto.Launcher.Tests
{
    public class OwnACCLTests
    {
        /// <summary>
        /// key is the path below Software/Autodesk, value is the location value name, and stub is a
        /// path under the stubs folder; only its file name is kept.
        /// </summary>
        static string InstallHost(string key, string value, string stub)
        {
            string dir = TestFolders.New();
            File.Copy(Path.Combine(TestFolders.Stubs, stub), Path.Combine(dir, Path.GetFileName(stub)));
            RegistryHelper.GetRegistryKey("Software/Autodesk/" + key, true, RegistryHive.LocalMachine).SetValue(value, dir);
            return dir;
        }

        [Fact]
        public void AutoCADFinder_AnswersTheNewestReleaseWithTheVariant()
        {
            // Passing false means no error when the tree is absent, and the empty registry must
            // give null.
            Registry.LocalMachine.DeleteSubKeyTree("Software\\Autodesk\\AutoCAD", false);
            Assert.Null(AutoCADFinder.GetLatest(""));

            string older = InstallHost("AutoCAD/R24.3/ACAD-7101:409", "AcadLocation", "AutoCAD/acad.exe");
            string newer = InstallHost("AutoCAD/R25.0/ACAD-8101:409", "AcadLocation", "AutoCAD/acad.exe");
            // Only the older R24.3 folder gets the Civil3D subfolder, so a launcher with that
            // variant must skip R25.0, while XYT gets R25.0.
            Directory.CreateDirectory(Path.Combine(older, AutoCADInstallation.Variants.Civil3D));

            var xyt = (AbstractCADAppLauncher)AbstractAppLauncher.GetAppLauncher("XYT");
            var psed = (AbstractCADAppLauncher)AbstractAppLauncher.GetAppLauncher("PSED");
            Assert.Equal(Path.Combine(newer, "acad.exe"), AutoCADFinder.GetLatest(xyt.AcadVariant).AcadExe);
            Assert.Equal(Path.Combine(older, "acad.exe"), AutoCADFinder.GetLatest(psed.AcadVariant).AcadExe);
        }

        [Fact]
        public void RevitLauncher_StartsTheNewestRevit()
        {
            InstallHost("Revit/2023/REVIT-23:0409", "InstallationLocation", "Revit/Revit.exe");
            string newest = InstallHost("Revit/2024/REVIT-24:0409", "InstallationLocation", "Revit/Revit.exe");
            // This entry points at an empty folder, so the finder must fall back to 2024.
            RegistryHelper.GetRegistryKey("Software/Autodesk/Revit/2025/REVIT-25:0409", true, RegistryHive.LocalMachine).SetValue("InstallationLocation", TestFolders.New());
            string record = Path.Combine(TestFolders.New(), "record");
            Environment.SetEnvironmentVariable("ELROVAN_STUB_RECORD", record);

            Assert.True(AbstractAppLauncher.GetAppLauncher("NORRALINHolmes-2024").Start(new[] { "model.rvt" }));
            // Waits up to about ten seconds (100 × 100 ms) until the stub has written its
            // newline-terminated line.
            for (int i = 0; i < 100 && !(File.Exists(record) && File.ReadAllText(record).EndsWith("\n")); i++)
                Thread.Sleep(100);
            Assert.Equal($"{Path.Combine(newest, "Revit.exe")} model.rvt -- /NORRALINRun:Holmes\n", File.ReadAllText(record));
        }

        [Fact]
        public void RevitLauncher_AnswersFalseWithoutRevit()
        {
            Registry.LocalMachine.DeleteSubKeyTree("Software\\Autodesk\\Revit", false);
            Assert.False(AbstractAppLauncher.GetAppLauncher("Holmes").Start(new[] { "model.rvt" }));
        }
    }
}
