/*
 * Locates Revit.exe of the newest Revit recorded under Software/Autodesk/Revit in the local
 * machine hive, returning null when the key or the file is missing. Year subkeys that parse as
 * integers are tried from the highest down, and each product subkey's InstallationLocation is
 * read. A year without the file falls back to the next, so 2025 without Revit.exe yields 2024.
 */
using System.IO;
using System.Linq;
using Brimeto.Utils;
using Microsoft.Win32;

namespace OwnACCL
{
    internal static class RevitFinder
    {
        // Revit records each installation under Software/Autodesk/Revit/<year>/REVIT-<id>:<language>
        internal static RevitInstallation GetLatest()
        {
            var hk = RegistryHelper.GetRegistryKey("Software/Autodesk/Revit", false, RegistryHive.LocalMachine);
            if (hk is null) return null;

            string revit = hk.GetSubKeyNames()
                .Where(y => int.TryParse(y, out _))
                .OrderByDescending(y => int.Parse(y))
                .SelectMany(y => hk.OpenSubKey(y).GetSubKeyNames().Select(p => hk.OpenSubKey($"{y}\\{p}").GetValue("InstallationLocation") as string))
                .Where(d => d is not null)
                .Select(d => Path.Combine(d, "Revit.exe"))
                .FirstOrDefault(File.Exists);
            return revit is null ? null : new RevitInstallation { RevitExe = revit };
        }
    }
}
