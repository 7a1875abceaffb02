/*
 * Supplies test paths: the stubs directory four levels above the test binaries, and new temporary
 * folders with random names.
 */
using System;
using System.IO;

namespace Brimeto.Launcher.Tests
{
    internal static class TestFolders
    {
        internal static string Stubs => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        internal static string New()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
